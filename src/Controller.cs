/*
 * Turns mouse and touch input into block actions. Update moves up to two touch-point objects to
 * the pointer positions in world space. When a pointer is released, Update finishes the press: it
 * counts the action, switches off lightning and resolves any slider chain. OnTriggerCommon applies
 * the effect of whichever tagged block a pointer hits, keeping per-pointer flags so that a press
 * normally acts on one block. Coroutines find the player after a delay, settle a hit pusher a
 * moment after it is struck, and prune spawned blocks left behind the player.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Controller : MonoBehaviour
{
    
    /// <summary>
    /// Prefabs spawned by OnTriggerCommon. effect is placed where a block is destroyed or
    /// collected, DoubleBlock replaces a hit "Double" block, and Boom replaces a hit "Boom" block.
    /// </summary>
    public GameObject effect, DoubleBlock, Boom;
    /// <summary>
    /// Block is indexed with Random.Range(0, 5), so it needs at least five entries. nulls is
    /// indexed with Random.Range(0, 2), so it needs two, and these are placed at ground height y =
    /// -2.8.
    /// </summary>
    public GameObject[] Block, nulls;
    private Vector3 lastTouchPosition;
    /// <summary>
    /// Set once the first pointer (mouse or first finger) has acted on a block during the current
    /// press. It is cleared on release, so one press acts on one block rather than on every block
    /// the pointer sweeps over.
    /// </summary>
    private bool Click;
    /// <summary>
    /// Plays the role of Click for the second finger. It is cleared when that finger lifts or when
    /// all touches end.
    /// </summary>
    bool click2;
    /// <summary>
    /// True while a lightning object is held active. It guards lightB so that animLight is only
    /// used after it has been assigned.
    /// </summary>
    bool lightBool;
    /// <summary>
    /// Progress flags of the slider chain. Each is set only when the previous one is already set,
    /// and SliderUp reads them on release to decide whether the chain was completed.
    /// </summary>
    bool sliderTru;
    bool sliderTru1;
    bool sliderTru2;
    bool sliderTru3;
    /// <summary>
    /// The slider objects picked at each step of the chain, kept so that SliderUp can restore their
    /// tint or destroy them.
    /// </summary>
    GameObject sliderGO;
    GameObject sliderGO1;
    GameObject sliderGO2;
    GameObject sliderGO3;
    Animator animLight;


    //otobrajautsja koordinaty nashih nazatij
    private GameObject goTouchPoint1, goTouchPoint2;

    /// <summary>
    /// Pusher handed from OnTriggerCommon to the ResolvePusher coroutine, which reads this field
    /// after its delay.
    /// </summary>
    private GameObject temp_pusher;
    /// <summary>
    /// True while the first or second finger is down; used to detect the first frame after that
    /// finger ended.
    /// </summary>
    bool isClick1, isClick2;

    /// <summary>
    /// While false, hits still take effect but releases are not counted in contActionsDone.
    /// </summary>
    [HideInInspector]
    public bool isTutorialAllowClicks = true;
    

    /// <summary>
    /// Null until FindPlayer runs after its delay; the BonusBlock branch and DestroyChecker both
    /// dereference it.
    /// </summary>
    GameObject goPlayerRobot;


    /// <summary>
    /// Blocks spawned by the "2" branch, which DestroyChecker removes once they fall far behind the
    /// player.
    /// </summary>
    List<GameObject> list_AllBlocksInstantsted = new List<GameObject>();

    CoinsGameController coinsGameController;
    /// <summary>
    /// Counts releases that ended a press in which the released pointer had hit a block.
    /// </summary>
    public static int contActionsDone;
    void Start()
    {
        goTouchPoint1 = GameObject.Find("TouchPoint1");
        goTouchPoint2 = GameObject.Find("TouchPoint2");
        // Both touch points start at the rest position (0, 0, 10), the same position they return
        // to on every release.
        goTouchPoint1.transform.position = new Vector3(0, 0, 10);
        goTouchPoint2.transform.position = new Vector3(0, 0, 10);

        StartCoroutine(FindPlayer());
        //dlja schetchika
        coinsGameController = GameObject.Find("background").GetComponent<CoinsGameController>();
        // The reset is needed because a static field keeps its value when the scene is loaded
        // again.
        contActionsDone = 0;
    }
    /// <summary>
    /// The 0.7 s wait gives an object tagged "Player" time to exist. DestroyChecker is started only
    /// after the lookup because it reads goPlayerRobot on every tick.
    /// </summary>
    IEnumerator FindPlayer()
    {
        yield return new WaitForSeconds(0.7f);
        goPlayerRobot = GameObject.FindGameObjectWithTag("Player");
        // iniciiruem korutinu, kotoraja udaljaet starye bloki.
        StartCoroutine(DestroyChecker());
    }

    
    public GameObject goPause;
    public static bool isPause;

    void Update()
    {
        //vyvod na stranice pauzy
       
        if (Input.GetKeyDown(KeyCode.Escape)) {
            // Escape shows the pause object, plays its "pause" animation and sets the static
            // isPause flag.
            goPause.SetActive(true);
            goPause.GetComponent<Animator>().Play("pause");
            isPause = true;
        }

        // isClick1 stays true as long as any finger is down. A finger's point is moved only on
        // frames where that finger moved, so a finger that touches down without moving leaves its
        // point where it was.
        if (Input.touchCount > 0)
        {
            isClick1 = true;
            
            if(Input.touches[0].phase == TouchPhase.Moved)
            {
                goTouchPoint1.transform.position = Camera.main.ScreenToWorldPoint(Input.touches[0].position);
            }
            if (Input.touchCount > 1)
            {
                isClick2 = true;
                if (Input.touches[1].phase == TouchPhase.Moved)
                {
                    goTouchPoint2.transform.position = Camera.main.ScreenToWorldPoint(Input.touches[1].position);
                }
            } else if(isClick2)
            {
                // Reached on the first frame after the second finger lifts while the first is
                // still down. Point 2 is parked, the press counts as an action if that finger hit
                // a block, and lightB and SliderUp finish the press.
                isClick2 = false;
                goTouchPoint2.transform.position = new Vector3(0, 0, 10);

                if (click2 && isTutorialAllowClicks)
                {
                    contActionsDone++;
                }
                click2 = false;
                lightB();
                SliderUp();
            }
        }
        else if(isClick1)
        {
            // Reached on the first frame with no fingers down, so both pointers end here and both
            // points are parked. Only Click decides the count, so a second finger that was still
            // down until now is not counted.
            isClick1 = isClick2 = false;
            goTouchPoint1.transform.position = new Vector3(0, 0, 10);
            goTouchPoint2.transform.position = new Vector3(0, 0, 10);

            if (Click && isTutorialAllowClicks)
            {
                contActionsDone++;
            }
            Click = click2 = false;
            lightB();
            SliderUp();
        }


        // The mouse drives touch point 1 only, the same object the first finger drives.
        if (Input.GetMouseButton(0))
        {
            goTouchPoint1.transform.position = Camera.main.ScreenToWorldPoint(Input.mousePosition);
        }


        // A mouse release finishes the press in the same way as a touch release.
        if (Input.GetMouseButtonUp(0))
        {
            
            goTouchPoint1.transform.position = new Vector3(0, 0, 10);
            if (Click && isTutorialAllowClicks)
            {
                contActionsDone++;
            }
            Click = false;
            lightB();
            SliderUp();
        }
    }
    /// <summary>
    /// A tagged branch acts only if the pointer that hit has not yet acted in this press:
    /// _isFirstTouch selects Click, otherwise click2, and that flag is set first. Several branches
    /// then also set Click = true, whichever pointer hit. The slider1, slider2, slider3 and
    /// lightning branches ignore both flags and react to every contact during a press, which lets
    /// one drag trace a whole slider chain.
    /// </summary>
    public void OnTriggerCommon(Collider2D trigg, bool _isFirstTouch)
    {
        if (trigg.tag == "1" && !Click && _isFirstTouch || trigg.tag == "1" && !click2 && !_isFirstTouch)
        {
            SoundController.Play(AuType.simple);
            if (!Click && _isFirstTouch)
            {
                Click = true;
            }
            else
            {
                click2 = true;
            }
            // A "1" block is removed with an effect and replaced by one of the two nulls prefabs
            // at ground height under its x position.
            Instantiate(effect, new Vector2(trigg.gameObject.transform.position.x, trigg.gameObject.transform.position.y), Quaternion.identity);
            Instantiate(nulls[Random.Range(0, 2)], new Vector2(trigg.gameObject.transform.position.x, -2.8f), Quaternion.identity);
            Destroy(trigg.gameObject);

            
        } else if (trigg.tag == "0" && !Click && _isFirstTouch || trigg.tag == "0" && !click2 && !_isFirstTouch)
        {
            SoundController.Play(AuType.simple);
            if (!Click && _isFirstTouch)
            {
                Click = true;
            }
            else
            {
                click2 = true;
            }
            Instantiate(effect, new Vector2(trigg.gameObject.transform.position.x, trigg.gameObject.transform.position.y), Quaternion.identity);
            Destroy(trigg.gameObject);
            Click = true;
        }
        else if (trigg.tag == "Coin" && !Click && _isFirstTouch || trigg.tag == "Coin" && !click2 && !_isFirstTouch)
        {
            SoundController.Play(AuType.coin);
            if (!Click && _isFirstTouch)
            {
                Click = true;
            }
            else
            {
                click2 = true;
            }
            // The coin object goes to CoinsGameController.GetCoin and is not destroyed here.
            coinsGameController.GetCoin(trigg);
            
            Click = true;
        }
        else if (trigg.tag == "dontDest" && !Click && _isFirstTouch || trigg.tag == "dontDest" && !click2 && !_isFirstTouch)
        {
            SoundController.Play(AuType.coin);
            if (!Click && _isFirstTouch)
            {
                Click = true;
            }
            else
            {
                click2 = true;
            }
            // A "dontDest" block stays in place; the hit only plays two sounds and sets the flags.
            SoundController.Play(AuType.dontDest);
            Click = true;
        }

        else if (trigg.tag == "BonusBlock" && !Click && _isFirstTouch || trigg.tag == "BonusBlock" && !click2 && !_isFirstTouch)
        {
            SoundController.Play(AuType.simple);
            if (!Click && _isFirstTouch)
            {
                Click = true;
            }
            else
            {
                click2 = true;
            }
            Instantiate(effect, new Vector2(trigg.gameObject.transform.position.x, trigg.gameObject.transform.position.y), Quaternion.identity);


            // The bonus prefab is loaded from Resources/Bonuses under the hit object's name plus
            // "_bonus". The new instance is handed to the player's TakeBonusController, so
            // goPlayerRobot must already have been found.
            GameObject goBonus = (GameObject)Instantiate(
                    (Resources.Load("Bonuses/" + trigg.name + "_bonus") as GameObject),
                    new Vector2(trigg.gameObject.transform.position.x, trigg.gameObject.transform.position.y), Quaternion.identity
                    );

            goPlayerRobot.GetComponent<TakeBonusController>().TakeBonus(goBonus);

            Destroy(trigg.gameObject);
            Click = true;
        }

        else if (trigg.tag == "2" && !Click && _isFirstTouch || trigg.tag == "2" && !click2 && !_isFirstTouch)
        {
            SoundController.Play(AuType.simple);
            if (!Click && _isFirstTouch)
            {
                Click = true;
            }
            else
            {
                click2 = true;
            }
            // Spawns one of the first five Block prefabs at ground height and records it so that
            // DestroyChecker can remove it later.
            list_AllBlocksInstantsted.
                       Add((GameObject)Instantiate(Block[Random.Range(0, 5)], new Vector2(trigg.gameObject.transform.position.x, -2.8f), Quaternion.identity));
            Destroy(trigg.gameObject);
            Click = true;
        } else if (trigg.tag == "Double" && !Click && _isFirstTouch || trigg.tag == "Double" && !click2 && !_isFirstTouch)
        {
            SoundController.Play(AuType.double1);
            if (!Click && _isFirstTouch)
            {
                Click = true;
            }
            else
            {
                click2 = true;
            }
            // Destroy takes effect at the end of the frame, so trigg's transform can still be read
            // on the next line to place DoubleBlock.
            Destroy(trigg.gameObject);
            Instantiate(DoubleBlock, new Vector2(trigg.gameObject.transform.position.x, trigg.gameObject.transform.position.y), Quaternion.identity);

        } else if (trigg.tag == "DoubleTwo" && !Click && _isFirstTouch || trigg.tag == "DoubleTwo" && !click2 && !_isFirstTouch)
        {
            SoundController.Play(AuType.double2);
            if (!Click && _isFirstTouch)
            {
                Click = true;
            }
            else
            {
                click2 = true;
            }
            Destroy(trigg.gameObject);
            // The second stage of a double block leaves a ground null only if the block has come
            // down below y = -2.
            if (trigg.transform.position.y < -2) Instantiate(nulls[Random.Range(0, 2)], new Vector2(trigg.gameObject.transform.position.x, -2.8f), Quaternion.identity);
        } else if (trigg.tag == "shield" && !Click && _isFirstTouch || trigg.tag == "shield" && !click2 && !_isFirstTouch)
        {
            SoundController.Play(AuType.shield);
            if (!Click && _isFirstTouch)
            {
                Click = true;
            }
            else
            {
                click2 = true;
            }
            // A hit toggles ShieldEffect.click. The first hit switches the shield off: it plays
            // "cube 1_off", stops this object's animator, disables the parent collider, and gives
            // each object in Gocolls back its tag stored in GoTag with a white colour. The loop
            // runs to GoTag.Count but indexes Gocolls, so Gocolls needs at least as many entries.
            if (!trigg.gameObject.transform.parent.GetComponent<ShieldEffect>().click)
            {
                trigg.gameObject.transform.parent.GetComponent<ShieldEffect>().Efect.Play("cube 1_off");
                trigg.gameObject.GetComponent<Animator>().enabled = false;
                trigg.gameObject.transform.parent.GetComponent<ShieldEffect>().click = true;
                trigg.gameObject.transform.parent.GetComponent<BoxCollider2D>().enabled = false;

                for (int i = 0; i < trigg.gameObject.transform.parent.GetComponent<ShieldEffect>().GoTag.Count; i++)
                {
                    trigg.gameObject.transform.parent.GetComponent<ShieldEffect>().Gocolls[i].tag = trigg.gameObject.transform.parent.GetComponent<ShieldEffect>().GoTag[i];
                    trigg.gameObject.transform.parent.GetComponent<ShieldEffect>().Gocolls[i].GetComponent<SpriteRenderer>().color = Color.white;

                }

            }
            else
            {
                // The next hit empties both lists and turns the shield back on with "cube 1_3", so
                // the lists must be filled again before another switch-off restores anything.
                trigg.gameObject.transform.parent.GetComponent<ShieldEffect>().Gocolls.Clear();
                trigg.gameObject.transform.parent.GetComponent<ShieldEffect>().GoTag.Clear();
                trigg.gameObject.transform.parent.GetComponent<BoxCollider2D>().enabled = true;
                trigg.gameObject.transform.parent.GetComponent<ShieldEffect>().Efect.Play("cube 1_3");
                trigg.gameObject.GetComponent<Animator>().enabled = true;
                trigg.gameObject.transform.parent.GetComponent<ShieldEffect>().click = false;
            }
        } else if (trigg.tag == "pusher" && !Click && _isFirstTouch || trigg.tag == "pusher" && !click2 && !_isFirstTouch)
        {
            SoundController.Play(AuType.pusher);
            if (!Click && _isFirstTouch)
            {
                Click = true;
            }
            else
            {
                click2 = true;
            }
            // Both side probes are switched on. ResolvePusher reads what they found 0.1 s later
            // through temp_pusher.
            trigg.gameObject.GetComponent<Pusher>().GOleft.SetActive(true);
            trigg.gameObject.GetComponent<Pusher>().GOright.SetActive(true);

            temp_pusher = trigg.gameObject;
            StartCoroutine(ResolvePusher(0.1f));
        }
        else if (trigg.tag == "Boom" && !Click && _isFirstTouch || trigg.tag == "Boom" && !click2 && !_isFirstTouch)
        {
            SoundController.Play(AuType.boom);
            if (!Click && _isFirstTouch)
            {
                Click = true;
            }
            else
            {
                click2 = true;
            }
            Instantiate(Boom, new Vector2(trigg.gameObject.transform.position.x, trigg.gameObject.transform.position.y), Quaternion.identity);
            Destroy(trigg.gameObject);
        }
        else if (trigg.tag == "slider" && !Click && _isFirstTouch || trigg.tag == "slider" && !click2 && !_isFirstTouch)
        {
            SoundController.Play(AuType.slider0);
            if (!Click && _isFirstTouch)
            {
                Click = true;
            }
            else
            {
                click2 = true;
            }
            // The first slider opens the chain and is tinted to alpha 150 to mark it as selected.
            sliderGO = trigg.gameObject;
            sliderGO.GetComponent<SpriteRenderer>().color = new Color32(250, 250, 250, 150);
            sliderTru = true;
        }
        else if (trigg.tag == "slider1")
        {
            SoundController.Play(AuType.slider1);
            // A link is accepted only while the previous link is set; otherwise the whole chain is
            // reset and the earlier tints are restored to alpha 250. For example, reaching slider2
            // right after slider leaves sliderTru1 false, so the chain resets.
            if (sliderTru)
            {
                sliderGO1 = trigg.gameObject;
                sliderTru1 = true;
                sliderGO1.GetComponent<SpriteRenderer>().color = new Color32(250, 250, 250, 150);
            }
            else
            {
                if (sliderGO) sliderGO.GetComponent<SpriteRenderer>().color = new Color32(250, 250, 250, 250);
                sliderTru = false;
                sliderTru1 = false;
                sliderTru2 = false;
                sliderTru3 = false;
            }
        }
        else if (trigg.tag == "slider2")
        {
            SoundController.Play(AuType.slider2);
            if (sliderTru1)
            {
                sliderGO2 = trigg.gameObject;
                sliderTru2 = true;
                sliderGO2.GetComponent<SpriteRenderer>().color = new Color32(250, 250, 250, 150);
            }
            else
            {
                if (sliderGO) sliderGO.GetComponent<SpriteRenderer>().color = new Color32(250, 250, 250, 250);
                if (sliderGO1) sliderGO1.GetComponent<SpriteRenderer>().color = new Color32(250, 250, 250, 250);
                sliderTru = false;
                sliderTru1 = false;
                sliderTru2 = false;
                sliderTru3 = false;
            }
        }
        else if (trigg.tag == "slider3")
        {
            SoundController.Play(AuType.slider3);
            if (sliderTru2)
            {
                sliderGO3 = trigg.gameObject;
                sliderTru3 = true;
                sliderGO3.GetComponent<SpriteRenderer>().color = new Color32(250, 250, 250, 150);
            }
            else
            {
                if (sliderGO) sliderGO.GetComponent<SpriteRenderer>().color = new Color32(250, 250, 250, 250);
                if (sliderGO1) sliderGO1.GetComponent<SpriteRenderer>().color = new Color32(250, 250, 250, 250);
                if (sliderGO2) sliderGO2.GetComponent<SpriteRenderer>().color = new Color32(250, 250, 250, 250);
                sliderTru = false;
                sliderTru1 = false;
                sliderTru2 = false;
                sliderTru3 = false;
            }
        }else if (trigg.tag == "lightning")
        {
            // The lightning animator's "activ" bool stays on until the pointer is released and
            // lightB turns it off.
            lightBool = true;
            animLight = trigg.gameObject.GetComponent<Animator>();
            animLight.SetBool("activ", true);
        }
    }
    void lightB()
    {
        // Does nothing unless a lightning object was activated during the press; it clears the
        // flag so that the next release skips this.
        if (lightBool)
        {
            lightBool = false;
            animLight.SetBool("activ", false);
        }
    }
    void SliderUp()
    {
        // Runs on every release. A complete chain places effects at all four sliders, adds ground
        // nulls, and destroys all four. A partial chain only restores alpha 250 and clears the
        // flags, so a chain must be finished within one press.
        if (sliderTru && sliderTru1 && sliderTru2 && sliderTru3)
        {
            Instantiate(effect, new Vector2(sliderGO.transform.position.x, sliderGO.transform.position.y), Quaternion.identity);
            Instantiate(effect, new Vector2(sliderGO1.transform.position.x, sliderGO1.transform.position.y), Quaternion.identity);
            Instantiate(effect, new Vector2(sliderGO2.transform.position.x, sliderGO2.transform.position.y), Quaternion.identity);
            Instantiate(effect, new Vector2(sliderGO3.transform.position.x, sliderGO3.transform.position.y), Quaternion.identity);
            sliderTru = false;
            sliderTru1 = false;
            sliderTru2 = false;
            sliderTru3 = false;
            // Ground nulls are added for three height layouts only. If only sliderGO3 is below y =
            // -2, one null is added; if sliderGO2 and sliderGO3 are below, two; if all four are
            // below, four; any other layout adds none. For example, heights -1, -1, -3, -3 match
            // the second case.
            if (sliderGO3.transform.position.y < -2 && (sliderGO.transform.position.y > -2 && (sliderGO1.transform.position.y > -2 && sliderGO2.transform.position.y > -2)))
            {
                Instantiate(nulls[Random.Range(0, 2)], new Vector2(sliderGO3.transform.position.x, -2.8f), Quaternion.identity);
            }
            else if (sliderGO3.transform.position.y < -2 && (sliderGO2.transform.position.y < -2 && (sliderGO.transform.position.y > -2 && sliderGO1.transform.position.y > -2)))
            {
                Instantiate(nulls[Random.Range(0, 2)], new Vector2(sliderGO3.transform.position.x, -2.8f), Quaternion.identity);
                Instantiate(nulls[Random.Range(0, 2)], new Vector2(sliderGO2.transform.position.x, -2.8f), Quaternion.identity);
            }
            else if (sliderGO.transform.position.y < -2 && (sliderGO1.transform.position.y < -2 && (sliderGO2.transform.position.y < -2 && sliderGO3.transform.position.y < -2)))
            {
                Instantiate(nulls[Random.Range(0, 2)], new Vector2(sliderGO.transform.position.x, -2.8f), Quaternion.identity);
                Instantiate(nulls[Random.Range(0, 2)], new Vector2(sliderGO1.transform.position.x, -2.8f), Quaternion.identity);
                Instantiate(nulls[Random.Range(0, 2)], new Vector2(sliderGO2.transform.position.x, -2.8f), Quaternion.identity);
                Instantiate(nulls[Random.Range(0, 2)], new Vector2(sliderGO3.transform.position.x, -2.8f), Quaternion.identity);
            }
            Destroy(sliderGO);
            Destroy(sliderGO1);
            Destroy(sliderGO2);
            Destroy(sliderGO3);

        }
        else if (sliderTru && !sliderTru1 && !sliderTru2 && !sliderTru3)
        {
            sliderGO.GetComponent<SpriteRenderer>().color = new Color32(250, 250, 250, 250);
            sliderTru = false;
            sliderTru1 = false;
            sliderTru2 = false;
            sliderTru3 = false;
        }
        else if (sliderTru && sliderTru1 && !sliderTru2 && !sliderTru3)
        {
            sliderGO1.GetComponent<SpriteRenderer>().color = new Color32(250, 250, 250, 250);
            sliderGO.GetComponent<SpriteRenderer>().color = new Color32(250, 250, 250, 250);
            sliderTru = false;
            sliderTru1 = false;
            sliderTru2 = false;
            sliderTru3 = false;
        }
        else if (sliderTru && sliderTru1 && sliderTru2 && !sliderTru3)
        {
            sliderGO2.GetComponent<SpriteRenderer>().color = new Color32(250, 250, 250, 250);
            sliderGO1.GetComponent<SpriteRenderer>().color = new Color32(250, 250, 250, 250);
            sliderGO.GetComponent<SpriteRenderer>().color = new Color32(250, 250, 250, 250);
            sliderTru = false;
            sliderTru1 = false;
            sliderTru2 = false;
            sliderTru3 = false;
        }

    }

    IEnumerator ResolvePusher(float waitTime)
    {
        yield return new WaitForSeconds(waitTime);
        // Each side holds a state, and only 0, 1 and 2 are compared below. A 1 is promoted to 2
        // when the object recorded by that side's probe lies more than 2 units away horizontally.
        // For example, left = 1 with a neighbour 3 units away becomes 2.
        int left = temp_pusher.gameObject.GetComponent<Pusher>().left;
        int right = temp_pusher.gameObject.GetComponent<Pusher>().rigt;
        if (left == 1)
        {
            if (Mathf.Abs(temp_pusher.GetComponent<Pusher>().GOleft.GetComponent<Pusher_left>().temp_left.transform.position.x - temp_pusher.transform.position.x) > 2)
            {
                left = 2;

            }
        }
        if (right == 1)
        {
            if (Mathf.Abs(temp_pusher.GetComponent<Pusher>().GOright.GetComponent<Pusher_Right>().temp_right.transform.position.x - temp_pusher.transform.position.x) > 2)
            {
                right = 2;
            }
        }
        // Both sides 1 plays "Pusher-block". One side 1 with the other 2 or 0 plays that side's
        // animation, so left 2 with right 1 plays "pusher-block-right". Both 2, both 0, or a
        // pusher that has fallen to the ground turns off gravity and the collider and plays
        // "Pusher-block-null".
        if (left == 1 && right == 1)
        {
            temp_pusher.gameObject.GetComponent<Animator>().enabled = true;
            temp_pusher.gameObject.GetComponent<Animator>().Play("Pusher-block");
        }
        else if (left == 1 && right == 2 || left == 1 && right == 0)
        {
            temp_pusher.gameObject.GetComponent<Animator>().enabled = true;
            temp_pusher.gameObject.GetComponent<Animator>().Play("pusher-block-left");
        }
        else if (right == 1 && left == 2 || right == 1 && left == 0)
        {
            temp_pusher.gameObject.GetComponent<Animator>().enabled = true;
            temp_pusher.gameObject.GetComponent<Animator>().Play("pusher-block-right");
        }
        else if ((right == 2 && left == 2) || (right == 0 && left == 0)
            || temp_pusher.GetComponent<Pusher>().isPusherFallOnGround)
        {
            temp_pusher.gameObject.GetComponent<Rigidbody2D>().gravityScale = 0;
            temp_pusher.gameObject.GetComponent<BoxCollider2D>().enabled = false;
            temp_pusher.gameObject.GetComponent<Animator>().enabled = true;
            temp_pusher.gameObject.GetComponent<Animator>().Play("Pusher-block-null");

        }
        // The pusher is destroyed 0.8 s later whichever animation was chosen.
        Destroy(temp_pusher.gameObject, 0.8f);
    }
    IEnumerator DestroyChecker()
    {
        // budet rabotat poka igra ne zakonchitsja
        while (true)
        {
            // Every 0.5 s at most one entry is removed: a block more than 10 units left of the
            // player, which is also destroyed, or an entry whose object is already gone. The loop
            // must break right after Remove, because continuing a foreach over a List after
            // changing it throws InvalidOperationException.
            yield return new WaitForSeconds(0.5f);

            foreach (GameObject ins_obj in list_AllBlocksInstantsted)
            {
                //est' li ostavsheesja dannogo ob"ekta
                if (ins_obj!=null)
                {
                    //proverka na destroy
                    if (ins_obj.transform.position.x < (goPlayerRobot.transform.position.x -10))
                    {
                        Destroy(ins_obj);
                        list_AllBlocksInstantsted.Remove(ins_obj);
                        //cto by ne narushilos. 
                        break;
                    }
                }
                else
                {
                    list_AllBlocksInstantsted.Remove(ins_obj);
                    //cto by ne narushilos 
                    break;
                }

            }
        }
    }

}
