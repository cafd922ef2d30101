/*
 * Runs a swipeable shop carousel in which six of the list_Bonuses objects sit in the window
 * list_Bonuses_ToLerp. Each frame, window slots 0 to 4 ease toward the marker objects Circle1 to
 * Circle5, and slot 2 is the selected, full-size item. A horizontal drag longer than 8% of the
 * viewport width shifts the window by one through ResortLeft or ResortRight; each rebuilds the
 * window from activeSliderPoint and then calls RefreshBonusData to make slot 2's name the active
 * bonus. GetNextPrice reads that bonus's saved level from PlayerPrefs and returns the next price,
 * and it also sets isActiveBonus and the value to store, which UpdateButtons, RefreshLevelIcon and
 * Buy read right after. A purchase passes through a confirm panel and writes money, value and
 * level back to PlayerPrefs.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ShopCirclesController : MonoBehaviour {
    /// <summary>
    /// Multiplier on Time.deltaTime for the position easing: each frame an item covers that
    /// fraction of its remaining distance to its circle, so higher values settle faster.
    /// </summary>
    public float swipeSpeed;

    /// <summary>
    /// Every shop item. Each GameObject's name is the PlayerPrefs key of its bonus and is matched
    /// against the cases in GetNextPrice and CorrctName. The list needs at least six entries
    /// because Start copies the first six.
    /// </summary>
    public List<GameObject> list_Bonuses = new List<GameObject> ();
    /// <summary>
    /// The six-item window shown in the carousel: indexes 0 to 4 follow Circle1 to Circle5, index 2
    /// is the selected item, and index 5 is the item entering or leaving at an edge.
    /// </summary>
    public List<GameObject> list_Bonuses_ToLerp = new List<GameObject> ();

    private GameObject      goCircle1;
    private GameObject      goCircle2;
    private GameObject      goCircle3;
    private GameObject      goCircle4;
    private GameObject      goCircle5;

    /// <summary>
    /// World and viewport x of the latest press. OnePos of 0 stands for no pending press, so it is
    /// reset to 0 after each swipe.
    /// </summary>
    private float           OnePos;
    private float           onePosView;
    /// <summary>
    /// True for 0.5 s after a swipe, which blocks a second swipe until ResetSwipe clears it.
    /// </summary>
    private bool            swipe;
    /// <summary>
    /// Index in list_Bonuses of the item in window slot 5. The selected slot 2 holds the item three
    /// places before it, wrapping around the list.
    /// </summary>
    private int             activeSliderPoint;

    /// <summary>
    /// Direction of the last swipe. Update uses it to decide which edge slot snaps into place and
    /// which item fades.
    /// </summary>
    private bool            isDirectionRight;
    /// <summary>
    /// Stays false until the first swipe, so before then slot 4 keeps the fixed alpha 50 instead of
    /// the fade value.
    /// </summary>
    private bool            isFirstSwipeWas;

    /// <summary>
    /// The fade alphas below run from 0 to 50 and are cast to byte. The resort methods set their
    /// start and target values, and Update moves them by Time.deltaTime * 35 * speedOfChangeColor;
    /// with speedOfChangeColor 1, a fade of 50 takes about 1.4 s.
    /// </summary>
    public float            speedOfChangeColor;
    private float           lerpColorUP;
    private float           lerpColorDown;
    private float           targetlerpColorUP;
    private float           targetlerpColorDown;
    /// <summary>
    /// The item that sat in slot 0 before a left swipe. It keeps fading out at Circle1 through
    /// lerpColorUP after the window has moved past it.
    /// </summary>
    private GameObject      goTempZeroOldObjLeftSwipe;

    /// <summary>
    /// Name of the selected item and the key for its PlayerPrefs entries; GetNextPrice,
    /// UpdateButtons, Buy and CorrctName all act on it.
    /// </summary>
    private string          nameActiveBonus;

    private GameObject      buttonBuyBonus;

    public Text             textBonusShopLevel;

    private int             money;
    /// <summary>
    /// Set by GetNextPrice to the value that Buy stores under the bonus name for the next level.
    /// </summary>
    private int             valueToAddPlaeyrPrefs;
    private string          maxPossibleUpgradeCurBonus;

    /// <summary>
    /// Set by GetNextPrice: true for levelled bonuses and false for one-time items, so it always
    /// reflects the last bonus GetNextPrice evaluated.
    /// </summary>
    private bool            isActiveBonus;

    public List<Sprite>     list_SpritesOfLevel;
    public Sprite           spriteLockedPassive;
    public Sprite           spriteUNLockedPassive;

    public GameObject       goConfirmTable;

    public Sprite           spriteBuy;
    public Sprite           spriteUpgrade;   

    /// <summary>
    /// Indexed by the level being bought: buying level n costs listPrice[n] and stores
    /// listValue[n]. For example, ScoreX2 at level 0 costs 50 and stores 9. The length of the value
    /// array sets the top level, 5.
    /// </summary>
    int[] listPrice_ScoreX2   = new int [] { 0, 50, 200, 500, 1000, 1500, 6 };
    int[] listValue_ScoreX2   = new int [] { 0, 9,   12,  16,   19,   25     };                                      

    int[] listPrice_CoinsX2   = new int [] { 0, 50, 200, 500, 1000, 1500, 6 };
    int[] listValue_CoinsX2   = new int [] { 0, 9,   12,  16,  19,   25     };

    int[] listPrice_Shield    = new int [] { 0, 50, 200, 500, 1000, 1500, 6 };
    int[] listValue_Shield    = new int [] { 0, 1,   2,   3,    4,    5  };

    int[] listPrice_Slow      = new int [] { 0, 50, 200, 500, 1000, 1500, 6 };
    int[] listValue_Slow      = new int [] { 0, 1,   2,   3,    4,    5  }; 

    /// <summary>
    /// Fixed unlock prices for the items GetNextPrice treats as one-time purchases.
    /// </summary>
    int   price_FreezeTime = 900;

    int   price_Bomb = 1000;

    int   price_Laser = 700;

    // Use this for initialization
	public void Start () {
        // Circle1 to Circle5 are the five anchor positions that Update eases window slots 0 to 4
        // toward each frame.
        goCircle1 = GameObject.Find("Circle1");
        goCircle2 = GameObject.Find("Circle2");
        goCircle3 = GameObject.Find("Circle3");
        goCircle4 = GameObject.Find("Circle4");
        goCircle5 = GameObject.Find("Circle5");

        foreach (GameObject go in list_Bonuses)
        {                      
          // Parks every item at (-15, -15), so only the items placed below appear at start.
          go.transform.position = new Vector2( -15 , -15);
        }

        for (int i = 0; i < list_Bonuses.Count; i++)
        {
           // GetNextPrice sets isActiveBonus for this item, so levelled items get their level icon.
           nameActiveBonus = list_Bonuses [i].name;
           GetNextPrice ();
           // A missing _level key reads as 0, which gives the level-0 sprite or the locked sprite.
           RefreshLevelIcon(list_Bonuses[i], PlayerPrefs.GetInt(list_Bonuses [i].name + "_level"));  
        }
        
        // Take the first 6 items from the list
        for (int i = 0; i < 6; i++)
        {
            list_Bonuses_ToLerp.Add(list_Bonuses [i]);
        }
        
        // Set bonuses pos, create offset
        list_Bonuses_ToLerp [0].transform.position = goCircle1.transform.position;
        list_Bonuses_ToLerp [1].transform.position = goCircle2.transform.position;
        list_Bonuses_ToLerp [2].transform.position = goCircle3.transform.position;
        list_Bonuses_ToLerp [3].transform.position = goCircle4.transform.position;
        list_Bonuses_ToLerp [4].transform.position = goCircle5.transform.position;
        
        // Update's left-swipe branch for slot 0 colours this object every frame, and
        // isDirectionRight starts false, so it must be set before the first Update.
        goTempZeroOldObjLeftSwipe = list_Bonuses_ToLerp [5];

        // The window starts as list_Bonuses[0..5], so slot 5 holds index 5.
        activeSliderPoint = 5;
        
        money = PlayerPrefs.GetInt("money");
        buttonBuyBonus = GameObject.Find("ButtonBuyBonus");               

        // Scales the label with screen height; for example, 1080 px gives a font size of 60.
        textBonusShopLevel.GetComponent<Text>().fontSize = Screen.height/18;        

        RefreshBonusData ();
        UpdateButtons ();       
    }
    
    // Update is called once per frame
    void Update () {
        // Q runs two left resorts and then clears every PlayerPrefs key, including money and all
        // levels.
        if (Input.GetKeyDown(KeyCode.Q))
        {
            ResortLeft();
            ResortLeft();
            PlayerPrefs.DeleteAll();
        }

        // MOVING
        for (int i = 0; i < 6; i++)
        {
            Vector2 vectorPos = list_Bonuses_ToLerp [i].transform.position;
            
            switch (i)
            {
                case 0:
                    lerpColorUP = Mathf.MoveTowards (lerpColorUP, targetlerpColorUP, Time.deltaTime * 35 * speedOfChangeColor);                    
                    
                    // Lerp by Time.deltaTime closes that fraction of the gap each frame, so scale
                    // approaches 0.8 gradually rather than at a fixed speed.
                    list_Bonuses_ToLerp [i].transform.localScale = Vector2.Lerp (list_Bonuses_ToLerp [i].transform.localScale, new Vector2 (0.8f, 0.8f), Time.deltaTime);
                    // On a right swipe, the new slot 0 item snaps to Circle1 and fades in with
                    // lerpColorUP (0 toward 50). On a left swipe, the item eases in from slot 1 at
                    // alpha 80 while the previous slot 0 item fades out at Circle1 with
                    // lerpColorUP (50 toward 0).
                    if (isDirectionRight)
                    {
                        vectorPos = goCircle1.transform.position;
                         
                        list_Bonuses_ToLerp [i].GetComponentInChildren<SpriteRenderer>().color = new Color32 (255, 255, 255, (byte)lerpColorUP);
                        list_Bonuses_ToLerp [i].transform.FindChild("Level").GetComponent<SpriteRenderer>().color = new Color32 (255, 255, 255, (byte)lerpColorUP);                          
                    } 
                    else
                    {
                        vectorPos = Vector2.Lerp (vectorPos, goCircle1.transform.position, Time.deltaTime * swipeSpeed);
                        
                        list_Bonuses_ToLerp [i].GetComponentInChildren<SpriteRenderer>().color = new Color32 (255, 255, 255, 80);
                        list_Bonuses_ToLerp [i].transform.FindChild("Level").GetComponent<SpriteRenderer>().color = new Color32 (255, 255, 255, 80);
                        
                        goTempZeroOldObjLeftSwipe.GetComponentInChildren<SpriteRenderer>().color = new Color32 (255, 255, 255, (byte)lerpColorUP);       
                        goTempZeroOldObjLeftSwipe.transform.FindChild("Level").GetComponent<SpriteRenderer>().color = new Color32 (255, 255, 255, (byte)lerpColorUP);
                    }
                    
                    break;
                case 1:
                    list_Bonuses_ToLerp [i].GetComponentInChildren<SpriteRenderer>().color = new Color32 (255, 255, 255, 140);
                    list_Bonuses_ToLerp [i].transform.FindChild("Level").GetComponent<SpriteRenderer>().color = new Color32 (255, 255, 255, 140);
                    
                    list_Bonuses_ToLerp [i].transform.localScale = Vector2.Lerp (list_Bonuses_ToLerp [i].transform.localScale, new Vector2 (0.8f, 0.8f), Time.deltaTime);                    
                    
                    vectorPos = Vector2.Lerp (vectorPos, goCircle2.transform.position, Time.deltaTime * swipeSpeed);
                   
                    break;
                case 2:
                    list_Bonuses_ToLerp [i].GetComponentInChildren<SpriteRenderer>().color = new Color32 (255, 255, 255, 255);
                    list_Bonuses_ToLerp [i].transform.FindChild("Level").GetComponent<SpriteRenderer>().color = new Color32 (255, 255, 255, 255);
                    
                    // The selected slot grows toward full scale three times faster than the side
                    // slots shrink.
                    list_Bonuses_ToLerp [i].transform.localScale = Vector2.Lerp (list_Bonuses_ToLerp [i].transform.localScale, new Vector2 (1f, 1f), Time.deltaTime * 3);
                    
                    vectorPos = Vector2.Lerp (vectorPos, goCircle3.transform.position, Time.deltaTime * swipeSpeed);
                    
                    break;
                case 3:
                    list_Bonuses_ToLerp [i].GetComponentInChildren<SpriteRenderer>().color = new Color32 (255, 255, 255, 140);
                    list_Bonuses_ToLerp [i].transform.FindChild("Level").GetComponent<SpriteRenderer>().color = new Color32 (255, 255, 255, 140);

                    vectorPos = Vector2.Lerp (vectorPos, goCircle4.transform.position, Time.deltaTime * swipeSpeed);
                                
                    list_Bonuses_ToLerp [i].transform.localScale = Vector2.Lerp (list_Bonuses_ToLerp [i].transform.localScale, new Vector2 (0.8f, 0.8f), Time.deltaTime);                  
                    
                    break;
                case 4:
                    list_Bonuses_ToLerp [i].GetComponentInChildren<SpriteRenderer>().color = new Color32 (255, 255, 255, 50);
                    list_Bonuses_ToLerp [i].transform.FindChild("Level").GetComponent<SpriteRenderer>().color = new Color32 (255, 255, 255, 50);
                    
                    list_Bonuses_ToLerp [i].transform.localScale = Vector2.Lerp (list_Bonuses_ToLerp [i].transform.localScale, new Vector2 (0.8f, 0.8f), Time.deltaTime);
                    
                    // On a left swipe, the new item snaps to Circle5 and fades in with
                    // lerpColorDown (0 toward 50), but only after the first swipe; before that it
                    // keeps the alpha 50 set above.
                    if (!isDirectionRight)
                    {
                        vectorPos = goCircle5.transform.position;

                        lerpColorDown = Mathf.MoveTowards (lerpColorDown, targetlerpColorDown, Time.deltaTime * 35 * speedOfChangeColor);
                        
                        if (isFirstSwipeWas)
                        {
                            list_Bonuses_ToLerp [i].GetComponentInChildren<SpriteRenderer>().color = new Color32 (255, 255, 255, (byte)lerpColorDown);
                            list_Bonuses_ToLerp [i].transform.FindChild("Level").GetComponent<SpriteRenderer>().color = new Color32 (255, 255, 255, (byte)lerpColorDown);
                        }
                    } else
                    {
                        vectorPos = Vector2.Lerp (vectorPos, goCircle5.transform.position, Time.deltaTime * swipeSpeed);
                    }
                    break;
                case 5:
                    list_Bonuses_ToLerp [i].transform.localScale = Vector2.Lerp (list_Bonuses_ToLerp [i].transform.localScale, new Vector2 (0.8f, 0.8f), Time.deltaTime);

                    // Slot 5 is never moved here, so it stays where it was. After a right swipe it
                    // holds the item that just left slot 4, which fades out in place with
                    // lerpColorDown (50 toward 0).
                    if (!isDirectionRight)
                    {
                       
                        
                    } else
                    {
                        lerpColorDown = Mathf.MoveTowards (lerpColorDown, targetlerpColorDown, Time.deltaTime * 35 * speedOfChangeColor);   
                        
                        list_Bonuses_ToLerp [i].GetComponentInChildren<SpriteRenderer>().color = new Color32 (255, 255, 255, (byte)lerpColorDown);
                        list_Bonuses_ToLerp [i].transform.FindChild("Level").GetComponent<SpriteRenderer>().color = new Color32 (255, 255, 255, (byte)lerpColorDown);
                    }
                    
                    break;
                default:
                    break;
            }
            
            // Writes the position back with z forced to 0.
            list_Bonuses_ToLerp [i].transform.position = new Vector3 (vectorPos.x, vectorPos.y, 0);
        }
        
        // CLICK & TOUCH EVERYWHERE
        if (Input.GetMouseButtonDown (0))
        {
            // Records the press position in world units, for direction, and in viewport units (0
            // to 1 across the screen), for distance.
            OnePos = Camera.main.ScreenToWorldPoint (Input.mousePosition).x;
            onePosView = Camera.main.ScreenToViewportPoint (Input.mousePosition).x;
        }
        
        if (Input.GetMouseButtonUp (0))
        {
            // A release left of the press counts as a leftward drag, but only if the viewport
            // distance exceeds 0.08 (8% of screen width) and no swipe happened in the last 0.5 s.
            if (Camera.main.ScreenToWorldPoint (Input.mousePosition).x < OnePos)
            {
                if (!swipe)
                {
                    // A release with no recorded press is ignored, and so is a press made exactly
                    // at world x 0.
                    if (OnePos != 0)
                    {
                        if (Mathf.Abs (onePosView - Camera.main.ScreenToViewportPoint (Input.mousePosition).x) > 0.08f)
                        {   
                            swipe = true;
                            StartCoroutine (ResetSwipe (0.5f));

                            if (swipe)
                            {
                                ResortLeft ();
                            }
                            // Set after ResortLeft because ResortLeft reads the previous direction
                            // to decide which old edge items to park.
                            isDirectionRight = false;

                            // Setting swipe and clearing OnePos keep the rightward branch below
                            // from also firing on the same release.
                            OnePos = 0;
                        }
                    }
                }
            }
            
            // Mirror of the branch above for a rightward drag, which calls ResortRight;
            // isDirectionRight is set afterwards for the same reason.
            if (Camera.main.ScreenToWorldPoint (Input.mousePosition).x > OnePos)
            {
                if (!swipe)
                {
                    if (OnePos != 0)
                    {
                        if (Mathf.Abs (onePosView - Camera.main.ScreenToViewportPoint (Input.mousePosition).x) > 0.08f)
                        {   
                            swipe = true;
                            StartCoroutine (ResetSwipe (0.5f));

                            if (swipe)
                            {
                                ResortRight ();
                            }
                            isDirectionRight = true;
                       
                            OnePos = 0;
                            onePosView = 0;
                        }
                    }
                }
            }                              
        }

        if (Input.GetMouseButtonUp (0)) // Buttons Listeners — Buy, YES, NO                          
        {
            // A zero-direction ray from the pointer's world point returns the 2D collider under
            // the pointer, if there is one.
            RaycastHit2D hit = Physics2D.Raycast (Camera.main.ScreenToWorldPoint (Input.mousePosition), Vector2.zero);
            
            if (hit.collider != null)
            {
                if (hit.collider.name == "ButtonBuyBonus")
                {
                    // The confirm panel opens only when there is something to buy: a levelled
                    // bonus below level 5 (the last index of the value arrays) or a one-time item
                    // still at level 0. Money is checked later, in Buy.
                    if ((isActiveBonus && PlayerPrefs.GetInt(nameActiveBonus + "_level") < listValue_Slow.Length - 1)
                      || (!isActiveBonus && PlayerPrefs.GetInt(nameActiveBonus + "_level") == 0))
                    {
                        buttonBuyBonus.SetActive(false);                      
                        
                        goConfirmTable.SetActive(true);
                        
                        textBonusShopLevel.gameObject.SetActive(false);
                    }
                } else if (hit.collider.name == "ConfirmButtonYES")
                {
                    buttonBuyBonus.SetActive(true);
                    
                    // Plays the closing animation; this code does not deactivate the panel.
                    goConfirmTable.GetComponent<Animator>().Play("ConfirmAnim_end");
                    
                    // Buy handles the case of too little money itself by showing a message instead
                    // of buying.
                    Buy ();
                } else if (hit.collider.name == "ConfirmButtonNO")
                {
                    buttonBuyBonus.SetActive(true);
                    
                    goConfirmTable.GetComponent<Animator>().Play("ConfirmAnim_end");
                    
                    buttonBuyBonus.SetActive(true);
                }
            }
        }
    }

    /// <summary>
    /// Moves the window one item forward through list_Bonuses, so the item that was in slot 3
    /// becomes the selected one. The first loop steps activeSliderPoint back five and the second
    /// steps it forward six, adding each item as it goes, for a net shift of +1. For example, with
    /// 7 items and activeSliderPoint 5, the index drops to 0 and the window becomes indexes 1 to 6.
    /// </summary>
    void ResortLeft ()
    {
        isFirstSwipeWas = true;
        
        // Fade setup for a left swipe: the item leaving slot 0 fades from 50 to 0, and the item
        // arriving in slot 4 fades from 0 to 50.
        lerpColorUP = 50;
        targetlerpColorUP = 0;
        lerpColorDown = 0;
        targetlerpColorDown = 50;
        
        // Keeps the old slot 0 item so Update can fade it at Circle1 after it has left the window.
        goTempZeroOldObjLeftSwipe = list_Bonuses_ToLerp [0];
        
        // After a right swipe both old edge items are parked offscreen. After a left swipe only
        // slot 5 is parked, because the old slot 0 item is still fading.
        if (isDirectionRight)
        {
            list_Bonuses_ToLerp [0].transform.position = new Vector2( -15 , -15);
            list_Bonuses_ToLerp [5].transform.position = new Vector2( -15 , -15);
        } else
        {
            list_Bonuses_ToLerp [5].transform.position = new Vector2( -15 , -15);
            if (goTempZeroOldObjLeftSwipe.GetComponentInChildren<SpriteRenderer>().color.a != 0)
            {
            }
        }       
        
        list_Bonuses_ToLerp.Clear ();
        
        for (int i = 1; i <= 5; i++)
        {
            // The wrap check runs before the decrement, so -1 is left as it is and becomes Count -
            // 1 at the next check. For example, from 2 with 7 items the sequence is 1, 0, -1, 5,
            // 4, and 4 equals 2 minus 5, wrapped.
            if (activeSliderPoint < 0)
            {
                activeSliderPoint = list_Bonuses.Count - 1;
            }
            
            activeSliderPoint--;
        }

        for (int i = 0; i < 6; i++)
        {
            // Advances with a wrap from the last index back to 0. A leftover -1 is below Count -
            // 1, so it steps to 0 as well.
            if (activeSliderPoint >= list_Bonuses.Count - 1)
            {
                activeSliderPoint = 0;
            } else
            {
                activeSliderPoint++;
            }
            
            list_Bonuses_ToLerp.Add (list_Bonuses [activeSliderPoint]);
        }

        // Makes the new slot 2 item the active bonus and redraws the text, button and icon.
        RefreshBonusData ();
    }

    /// <summary>
    /// Moves the window one item back. Only the forward loop runs, six steps from
    /// activeSliderPoint, so slot 0 gets the item after the old slot 5, wrapping around the list.
    /// For example, with 7 items and activeSliderPoint 5, the window becomes 6, 0, 1, 2, 3, 4, and
    /// the old slot 1 item becomes the selected one.
    /// </summary>
    void ResortRight ()
    {
        isFirstSwipeWas = true;
        
        // After a left swipe, the old edge items are parked offscreen before the window is
        // rebuilt.
        if (!isDirectionRight)
        {
            list_Bonuses_ToLerp [0].transform.position = new Vector2( -15 , -15);
            list_Bonuses_ToLerp [5].transform.position = new Vector2( -15 , -15);
        }

        // Fade setup for a right swipe: the new slot 0 item fades from 0 to 50, and the item
        // pushed to slot 5 fades from 50 to 0.
        lerpColorUP = 0;
        targetlerpColorUP = 50;
        lerpColorDown = 50;
        targetlerpColorDown = 0;
        
        list_Bonuses_ToLerp.Clear ();

        for (int i = 0; i < 6; i++)
        {
            if (activeSliderPoint >= list_Bonuses.Count - 1)
            {
                activeSliderPoint = 0;
            } else
            {
                activeSliderPoint++;
            }
            
            list_Bonuses_ToLerp.Add (list_Bonuses [activeSliderPoint]);
        }

        RefreshBonusData ();       
    }    

    /// <summary>
    /// Clears the swipe lock after waitTime seconds; each swipe starts it with 0.5.
    /// </summary>
    IEnumerator ResetSwipe (float waitTime)
    {
        yield return new WaitForSeconds (waitTime);
        swipe = false;
        yield return null;
    }

    void RefreshBonusData ()
    {                
       // Slot 2 is the selected item.
       nameActiveBonus = list_Bonuses_ToLerp [2].name;              
       
       UpdateButtons ();      
    }

    void OpenConfirmTable ()
    {               
    }       

    /// <summary>
    /// Re-reads money from PlayerPrefs and gets the price of the next level. On success it deducts
    /// the price, stores that level's value under the bonus name and increments the _level key; a
    /// negative price (-1 or -2) never passes the check. For example, Shield at level 2 costs 500,
    /// stores 3 and moves to level 3.
    /// </summary>
    void Buy ()
    {
        money = PlayerPrefs.GetInt("money");       
        int nextPrice = GetNextPrice();                
        
        if (nextPrice <= money && nextPrice >= 0)
        {
            // The second GetNextPrice call returns the same price because the level has not
            // changed yet, and the -= also updates the money field.
            PlayerPrefs.SetInt("money", money -= GetNextPrice());
                 
            PlayerPrefs.SetInt(nameActiveBonus, valueToAddPlaeyrPrefs);           
                                   
            PlayerPrefs.SetInt(nameActiveBonus + "_level", PlayerPrefs.GetInt(nameActiveBonus + "_level") + 1);
                  
            // Writes the changes to disk now, rather than leaving them until the application
            // exits.
            PlayerPrefs.Save();
                 
            UpdateButtons ();
            
        } 
        else
        {
            StartCoroutine(TextNotEnoughMoney());
        }
    }

    /// <summary>
    /// Shows the shortage message for 3 s, then restores the price line for whichever bonus is
    /// active at that moment.
    /// </summary>
    IEnumerator TextNotEnoughMoney()
    {
        textBonusShopLevel.text = CorrctName () + "\nNot enough money!";
        yield return new WaitForSeconds (3);
        textBonusShopLevel.text = CorrctName () + "\nPrice: " + GetNextPrice ().ToString ();
    }

    /// <summary>
    /// Returns the price of the next level of nameActiveBonus, -2 when a levelled bonus is at its
    /// top level, or -1 when a one-time item is already owned or the name is unknown. Each named
    /// case also sets isActiveBonus, valueToAddPlaeyrPrefs and maxPossibleUpgradeCurBonus, which
    /// callers read afterwards. A missing _level key reads as level 0.
    /// </summary>
    int GetNextPrice ()
    {
        int curLevel = PlayerPrefs.GetInt(nameActiveBonus + "_level");
        
        switch (nameActiveBonus)
        {
            case "ScoreX2":
                isActiveBonus = true;
                // The top level is the last index of the value array, 5. At level 4 this returns
                // the price for level 5 (1500, with a stored value of 25); at level 5 it returns
                // -2.
                if (curLevel < listValue_ScoreX2.Length - 1)
                {
                    valueToAddPlaeyrPrefs = listValue_ScoreX2 [curLevel + 1];
                    maxPossibleUpgradeCurBonus = (listValue_ScoreX2.Length - 1).ToString(); 

                    return listPrice_ScoreX2 [curLevel + 1];    
                }
                else return -2;

            case "CoinsX2":
                isActiveBonus = true;
                if (curLevel < listValue_CoinsX2.Length - 1)
                {
                    valueToAddPlaeyrPrefs = listValue_CoinsX2 [curLevel + 1];
                    maxPossibleUpgradeCurBonus = (listValue_CoinsX2.Length - 1).ToString(); 

                    return listPrice_CoinsX2 [curLevel + 1];    
                }
                else return -2;               

           case "Shield":
                isActiveBonus = true;
                if (curLevel < listValue_Shield.Length - 1)
                {
                    valueToAddPlaeyrPrefs = listValue_Shield [curLevel + 1];
                    maxPossibleUpgradeCurBonus = (listValue_Shield.Length - 1).ToString(); 

                    return listPrice_Shield [curLevel + 1];    
                }
                else return -2;              
            
           case "Slow":
                isActiveBonus = true;
                if (curLevel < listValue_Slow.Length - 1)
                {
                    valueToAddPlaeyrPrefs = listValue_Slow [curLevel + 1];
                    maxPossibleUpgradeCurBonus = (listValue_Slow.Length - 1).ToString(); 

                    return listPrice_Slow [curLevel + 1];    
                }
                else return -2;              

            case "FreezeTime":
                maxPossibleUpgradeCurBonus = string.Empty;
                
                isActiveBonus = false;
                
                // A one-time item stores 1 when bought and has a price only while its level is 0.
                valueToAddPlaeyrPrefs = 1;
                
                if (curLevel == 0) return price_FreezeTime;
                else return -1;                               

            case "Bomb":
                maxPossibleUpgradeCurBonus = string.Empty;
                
                isActiveBonus = false;
                
                valueToAddPlaeyrPrefs = 1;
                
                if (curLevel == 0) return price_Bomb;
                else return -1;              
            
            case "Laser":
                maxPossibleUpgradeCurBonus = string.Empty;
                
                isActiveBonus = false;
                
                valueToAddPlaeyrPrefs = 1;
                
                if (curLevel == 0) return price_Laser;
                else return -1;              
           
            default: return -1;
        }        
    }

    /// <summary>
    /// Redraws the label and button sprite for the selected item from its stored value, level and
    /// next price, then sets the level icon of slot 2. An item with a stored value of 0 shows its
    /// price with the buy sprite. An owned item shows Unlocked for -1, Max level! for -2, or
    /// otherwise the next price with the upgrade sprite.
    /// </summary>
    void UpdateButtons ()
    {
        int curValue = PlayerPrefs.GetInt(nameActiveBonus);
        int curLevel = PlayerPrefs.GetInt(nameActiveBonus + "_level");
        // This call must come before RefreshLevelIcon below, so that isActiveBonus matches this
        // item.
        int nextPrice = GetNextPrice ();
        
        if (curValue == 0)
        { 
            textBonusShopLevel.text = CorrctName() + "\nPrice: " + nextPrice.ToString();         
            buttonBuyBonus.GetComponent<SpriteRenderer>().sprite = spriteBuy;           
        } else
        {             
            if (nextPrice == -1)
            {
                textBonusShopLevel.text = CorrctName () + "\nUnlocked";
            
                buttonBuyBonus.GetComponent<SpriteRenderer>().sprite = spriteBuy;
            } else
                if (nextPrice == -2)
                {
                    textBonusShopLevel.text = CorrctName () + "\nMax level!";
                
                    buttonBuyBonus.GetComponent<SpriteRenderer>().sprite = spriteBuy;
                } else
                    {
                        textBonusShopLevel.text = CorrctName () + "\nPrice: " + GetNextPrice().ToString ();
                    
                        buttonBuyBonus.GetComponent<SpriteRenderer>().sprite = spriteUpgrade;
                    }
        }

        RefreshLevelIcon (list_Bonuses_ToLerp [2], curLevel);
   }

   /// <summary>
   /// Maps a bonus name to its display label; an unknown name gives an empty string.
   /// </summary>
   string CorrctName ()
   {
        switch (nameActiveBonus)
        {
            case "ScoreX2":
                return "Score x2";                               

            case "CoinsX2":
                return "Coins x2";                
                
            case "Shield":
                return "Shield";
                
            case "Slow":
                return "Slow";
                
            case "FreezeTime":
                return "Freeze Time";
                
            case "Bomb":
                return "Bomb";
                
            case "Laser":
                return "Laser";            
           
            default: return string.Empty;
        }
   }

   /// <summary>
   /// Sets the sprite of the Level child. A levelled bonus uses list_SpritesOfLevel[_curLevel], so
   /// that list needs an entry for every level from 0 to 5; a one-time item shows locked at level 0
   /// and unlocked otherwise. Depends on isActiveBonus having been set for this same item.
   /// </summary>
   void RefreshLevelIcon (GameObject _goWithIcon, int _curLevel)
   {        
        if (isActiveBonus)
        {
            _goWithIcon.transform.FindChild("Level").GetComponent<SpriteRenderer>().sprite = list_SpritesOfLevel [_curLevel]; 
        } else
        {
            _goWithIcon.transform.FindChild("Level").GetComponent<SpriteRenderer>().sprite = (_curLevel == 0) ? spriteLockedPassive : spriteUNLockedPassive; 
        }
   }

   /// <summary>
   /// The level label is a separate object, so it is shown whenever this component is enabled and
   /// hidden when it is disabled.
   /// </summary>
   void OnEnable()
   {
        textBonusShopLevel.gameObject.SetActive(true);
   }

   void OnDisable()
   {
        textBonusShopLevel.gameObject.SetActive(false);
   }

}
