/*
 * Runs the end-of-round screen. Start picks the layout from moveblock.dead and Menu.menu_status,
 * sets the star sprite from StarCount and shows ads unless "remove_ads" is set. Update treats each
 * mouse release as a point hit test and acts on the collider's name. The Menu, Restart and Next
 * buttons set the shared static menu state that the next scene reads, and each of them leaves by
 * playing the "AutoFade2" fade. The GuiStart animation event turns on the OnGUI score button.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SocialPlatforms;
using GooglePlayGames;

public class EndMenu : MonoBehaviour
{

    public Sprite[] SpriteStar;
    private GameObject StarRender;

    private GameObject TextRender;

    private GameObject AutoFake;

    public GameObject[] ButtonRender;
    public Sprite[] Text;
    public Sprite[] Button;

    private Animator anim;

    /// <summary>
    /// StarCount is set from outside this class. Only the values 1 to 3 change the star sprite.
    /// </summary>
    public static int StarCount;

    int a;

    private bool GuiButtun;

    public GUIStyle styleButton;

    private string text;

    private GameObject goController;

    private AdmobVNTIS_Interstitial interstital;
    private AdmobVNTIS banner;

    /// <summary>
    /// The counter is static, so it keeps counting across end screens for as long as the app runs.
    /// </summary>
    public static int counterInterstital;

    void Start()
    {
        // The font scales with screen width using integer division. For example, a width of 1080
        // gives 43.
        styleButton.fontSize = Screen.width/25;

        TextRender = GameObject.Find("text");
        anim = gameObject.GetComponent<Animator>();
        
        // The score is cast to int, so fractions are dropped: 57.9 shows as 57.
        text = "Best score: " + ScoreController.BestScore() + "\nScore: " + ((int)ScoreController.score).ToString();

        if (moveblock.dead == true)
        {
            // In level mode ("LvlTable") the screen shows Text[1] and the levels clip. Otherwise
            // the text sprite is cleared and the third button uses Button[2]. Both dead layouts
            // center the panel at x 0, and a live finish shifts it to x -5.
            if(Menu.menu_status != "LvlTable")
            {
                TextRender.GetComponent<SpriteRenderer>().sprite = null;
                ButtonRender[2].GetComponent<SpriteRenderer>().sprite = Button[2];
                anim.Play("EndButtons_dead");
                gameObject.transform.localPosition = new Vector3(0, gameObject.transform.localPosition.y, gameObject.transform.localPosition.z);
            }
            else
            {
                ScoreController.BestScore();
                TextRender.GetComponent<SpriteRenderer>().sprite = Text[1];
                anim.Play("EndButtons_lvls");
                gameObject.transform.localPosition = new Vector3(0, gameObject.transform.localPosition.y, gameObject.transform.localPosition.z);
            }
        }
        else
        {
            anim.Play("EndButtons");
            gameObject.transform.localPosition = new Vector3(-5, gameObject.transform.localPosition.y, gameObject.transform.localPosition.z);
        }

       

        AutoFake = GameObject.Find("AutoFade");

        StarRender = GameObject.Find("Star");
        // StarCount 1, 2 or 3 maps to SpriteStar[0], [1] or [2]. Any other value leaves the sprite
        // as it is in the scene.
        if(StarCount == 1)
        {
            StarRender.GetComponent<SpriteRenderer>().sprite = SpriteStar[0];
        }
        else if(StarCount == 2)
        {
            StarRender.GetComponent<SpriteRenderer>().sprite = SpriteStar[1];
        }
        else if(StarCount == 3)
        {
            StarRender.GetComponent<SpriteRenderer>().sprite = SpriteStar[2];
        }


        // GetInt returns 0 for a missing key, so ads show until "remove_ads" is set to a non-zero
        // value. The banner is assigned only here, which is why Update hides it only under the
        // same check.
        if(PlayerPrefs.GetInt("remove_ads") == 0)
        {
            banner = (AdmobVNTIS) GameObject.Find("AdmobVNTISObject").GetComponent("AdmobVNTIS");
            banner.showBanner();
            counterInterstital++;

            // The interstitial shows on every third end screen: counts 3, 6, 9 and so on.
            if(counterInterstital % 3 == 0)
            {
                interstital = (AdmobVNTIS_Interstitial)GameObject.Find("AdmobVNTISInterstitialObject").GetComponent("AdmobVNTIS_Interstitial");
                interstital.prepareInterstitial();
                interstital.showInterstitialImmediately();
                interstital.prepareInterstitial();
            }
        }
    }

    void Update()
    {
        if (Input.GetMouseButtonUp(0))
        {
            // A ray with zero direction works as a point test at the clicked world position.
            RaycastHit2D hit = Physics2D.Raycast((Vector2)Camera.main.ScreenToWorldPoint(Input.mousePosition), Vector2.zero);

            if (hit.collider != null)
            {
                if (hit.collider.name == "Menu")
                {
                    Menu.menu_status = "OneMenu";
                    GuiButtun = false;

                    if(PlayerPrefs.GetInt("remove_ads") == 0)
                    {
                        banner.hideBanner();
                    }

                    AutoFake.GetComponent<Animator>().Play("AutoFade2");
                }

                else if (hit.collider.name == "Restart")
                {
                    AutoFake.GetComponent<Animator>().Play("AutoFade2");
                }

                else if (hit.collider.name == "Next")
                {
                    // Outside level mode, Next goes back to the menu and asks for the shop to open
                    // there. In level mode it moves to the next level if AllowNextLevel agrees.
                    if (Menu.menu_status != "LvlTable")
                    {
                        Menu.menu_status = "OneMenu";
                        Menu.isNeedShowShopInStart = true;

                        if (PlayerPrefs.GetInt("remove_ads") == 0)
                        {
                            banner.hideBanner();
                        }

                        AutoFake.GetComponent<Animator>().Play("AutoFade2");
                    }
                    else
                    {
                        if (AllowNextLevel())
                        {
                            // Both level counters must move together; otherwise the menu and the
                            // ball triggers disagree on the current level.
                            Menu.NummerLvl += 1;
                            BallTriggersOne.Lvl += 1;
                            Debug.Log(Menu.NummerLvl);
                            AutoFake.GetComponent<Animator>().Play("AutoFade2");
                        }
                        else
                        {
                            Debug.Log("Message");
                            Menu.menu_status = "OneMenu";
                            // When the level is refused, the menu opens on the level list.
                            Menu.isNeedShowLevels = true;
                            AutoFake.GetComponent<Animator>().Play("AutoFade2");
                        }
                    }
                }
                else if (hit.collider.name == "Rating")
                {
                    // Activating the Play Games platform makes it the Social backend before
                    // authentication is called.
                    PlayGamesPlatform.Activate();
                    // The score is reported once sign-in has answered; the leaderboard UI opens from
                    // the score report callback.
                    Social.localUser.Authenticate((bool signedIn) => {
                    Social.ReportScore(ScoreController.BestScore(), "LEADERBOARD_ID", (bool success) =>
                    { PlayGamesPlatform.Instance.ShowLeaderboardUI("LEADERBOARD_ID"); }); });
                }
            }
        }
    }

    private bool AllowNextLevel()
    {
        // Every tenth level (10, 20, …) is a pack boundary. Passing it needs MaxStar to be at
        // least NexPack. For example, level 20 with MaxStar 25 and NexPack 30 is refused, and
        // level 21 is always allowed.
        if (Menu.NummerLvl % 10 == 0)
        {
            if(PlayerPrefs.GetInt("MaxStar") >= PlayerPrefs.GetInt("NexPack"))
            {
                return true;
            }
            else
            {
                return false;
            }
        }
        else
        {
            return true;
        }
    }

    /// <summary>
    /// Animation event of the EndButtons clips; it shows the score button only outside level mode.
    /// </summary>
    private void GuiStart()
    {
        if (Menu.menu_status != "LvlTable")
        {
            GuiButtun = true;
        }
    }

    void OnGUI()
    {
        if (GuiButtun == true)
        {
            // The button is centered and half the screen wide. On a 1080×1920 screen: x = 270, y =
            // 960 − 216 = 744, width 540, height 135. Its click result is not used, so it only
            // displays the score text.
            GUI.Button(new Rect(Screen.width / 2 - Screen.width / 2/2, Screen.height/2 - Screen.width / 2/2.5f, Screen.width / 2, Screen.width/2/4), text, styleButton);
        }
    }
}
