/*
 * Runs the main-menu scene as a small state machine keyed by the static string menu_status
 * ("OneMenu", "TwoMenu", "LvlTable", "Shope"). Update turns each mouse release into a 2D raycast
 * and acts on the hit collider's name, and Escape steps back one screen. In the level table and
 * shop, press and release positions decide between a tap and a swipe. Swipes page level packs
 * through Left/Right, unlocking a pack once enough stars are saved, or rotate a five-slot robot
 * carousel through LeftShope/RightShope. Progress, stars, money and the chosen robot live in
 * PlayerPrefs, and OnGUI draws the star and money counters.
 */
using UnityEngine;
using System.Collections;
using System;
using GooglePlayGames;
using GooglePlayGames.BasicApi;
using System.Collections.Generic;



public class Menu : MonoBehaviour
{    
	GameObject OneMenu;		
	GameObject TwoMenu;

	GameObject AutoFade;

    GameObject ShopeGoRobots;
    GameObject ShopMenu;
	GameObject ButtonBuy;
	GameObject Skills;
	GameObject goTextBonusShopLevel;
	GameObject goShopCoins;

	public GameObject ButtonLvls;
	public GameObject UnlockLvl;

    /// <summary>
    /// Static copies of the two prefab fields below, assigned in Start.
    /// </summary>
    public static GameObject sButtonLvls;
	public static GameObject sUnlockLvl;

	/// <summary>
	/// Values used are "OneMenu", "TwoMenu", "LvlTable" and "Shope". Update and the Escape handler
	/// branch on exact string equality, so a misspelt value matches no branch.
	/// </summary>
	public static string menu_status;

	/// <summary>
	/// World-space press position; comparing it with the release x gives the swipe direction.
	/// </summary>
	Vector3 OnePos;
	
	Animator ShopRobots;
	Animator ShopSkills;
	Animator ShopCoins;

    public static int NummerLvl;
	/// <summary>
	/// Index of the level pack on screen. Left and Right keep it within 0..3, and the arrow logic
	/// only handles those four values.
	/// </summary>
	public static int Packs;
	public static int RobotStyle;

	/// <summary>
	/// Page-turn lock, set by Left/Right and cleared by EndSwipeLock.
	/// </summary>
	public static bool swipe;

	public static GameObject ArrowR;
	public static GameObject ArrowL;

	/// <summary>
	/// Robot prefabs in index order. LeftShope/RightShope parse the text before '(' in a clone's
	/// name as its index, and DefineActiveRobot reads the first character, so prefab names must
	/// start with their index.
	/// </summary>
	public  GameObject[] Robots;
	/// <summary>
	/// The single robot shown outside the shop tabs, at x -5, the same spot as the carousel's
	/// centre slot.
	/// </summary>
	GameObject temp_robot;
	/// <summary>
	/// Carousel slots spaced 3.25 apart. Slot 2 is the centre at full opacity, slots 1 and 3 use
	/// alpha 170, and slots 0 and 4 use alpha 80.
	/// </summary>
	GameObject[]temp_Robots = new GameObject[5];

	/// <summary>
	/// 0 outside the shop, 1 robots tab, 2 skills tab, 3 coins tab. Only state 1 lets the carousel
	/// swipe and drift.
	/// </summary>
	private int Shop_state;

	/// <summary>
	/// Carousel x goal, shifted by ±3.25 per shop swipe. Update eases ShopeGoRobots toward it.
	/// </summary>
	float targetPosition; float PosX;

	public static string numberActiveRobot;

	public GUIStyle star;
	public GUIStyle gold;
	public GUIStyle starText;
	public GUIStyle goldText;


	/// <summary>
	/// x1 is the left edge of the counter labels in OnGUI.
	/// </summary>
	float x; float x1;

	/// <summary>
	/// Cleared when the fade into a level starts, which hides the OnGUI counters.
	/// </summary>
	private bool isShowTexts = true;

	/// <summary>
	/// Both flags are read once in Start and reset there, so the shop or level table opens directly
	/// only on the scene load that follows setting them.
	/// </summary>
	public static bool isNeedShowShopInStart;
	public static bool isNeedShowLevels;

	private AdmobVNTIS_Interstitial interstital;

	/// <summary>
	/// Viewport x at press, from 0 to 1. Taps and swipes are told apart by the change in this
	/// value, not in world units.
	/// </summary>
	private float onePosView;


    void Start()
    {
		// A missing key reads as 0, so this seeds the next-pack star target at 28 the first time
		// only.
		if (PlayerPrefs.GetInt ("NexPack")==0) {
			PlayerPrefs.SetInt("NexPack",28);		
		}

		Skills = GameObject.Find ("ShopCircles");
		goShopCoins = GameObject.Find ("ShopCoins");
		goTextBonusShopLevel = GameObject.Find ("TextBonusShopLevel");

        // GameObject.Find does not see inactive objects, so every lookup here has to come before
        // the SetActive(false) calls below. A missing name gives null and a
        // NullReferenceException.
        ShopRobots = GameObject.Find("Robots").GetComponent <Animator>();
		ShopSkills = GameObject.Find ("Skills").GetComponent <Animator>();
		ShopCoins = GameObject.Find ("Coins").GetComponent <Animator>();
        ShopMenu = GameObject.Find("ShopMenu");

		ButtonBuy = GameObject.Find("ButtonBuy");
		ShopeGoRobots = GameObject.Find ("ShopeGoRobots");

		RobotStyle = PlayerPrefs.GetInt("RobotStyle");

		ArrowL = GameObject.Find ("ArrowLeft");
		ArrowR = GameObject.Find ("ArrowRight");
		ArrowL.SetActive (false);
		ArrowR.SetActive (false);

		Packs = PlayerPrefs.GetInt ("LvlPacks");

		menu_status = "OneMenu";

		AutoFade = GameObject.Find ("AutoFade");
		OneMenu = GameObject.Find ("OneMenu");
		TwoMenu = GameObject.Find ("TwoMenu");

		ShopMenu.SetActive (false);
		TwoMenu.SetActive (false);
		ButtonBuy.SetActive (false);
		Skills.SetActive (false);
		goTextBonusShopLevel.SetActive (false);
		goShopCoins.SetActive (false);
		ShopeGoRobots.SetActive (false);


		sButtonLvls = ButtonLvls;
		sUnlockLvl = UnlockLvl;


        // Spawns only Robots[RobotStyle]. If the saved style is outside the array, no robot
        // appears.
        for (int i = 0; i < Robots.Length; i++)
		{
            if (i == RobotStyle)
			{
                temp_robot = Instantiate(Robots[i], new Vector3(-5f, -2.05f, -3f), Quaternion.identity) as GameObject;
			}
		}

        targetPosition = ShopeGoRobots.transform.position.x;

		InitNotification ();
		// Integer division throughout. For a width of 1280: 1280/20/3 = 21, 1280/28 = 45, 45/4 =
		// 11, so x1 = 77, just right of the 45-pixel icon drawn at x 21.
		x = Screen.width - Screen.width/10 - Screen.width / 20/3 - Screen.width/28 - Screen.width/28/4;
		x1 = 0 + Screen.width / 20/3 + Screen.width/28 + Screen.width/28/4;
		// Label font scales with screen height, e.g. 720/22 = 32.
		starText.fontSize = Screen.height / 22;
		goldText.fontSize = Screen.height / 22;

		if (isNeedShowShopInStart) {
			isNeedShowShopInStart = false;

			menu_status = "Shope";
			Shop_state = 1;

			ShopMenu.SetActive (true);
			ButtonBuy.SetActive (true);

			ShopRobots.Play ("ShopMenu_Robot");

			OneMenu.GetComponent<Animator> ().Play ("OneMenuPlayBack");
            ShopMenu.GetComponent<Animator>().Play("ShopMenu 1");
			ButtonBuy.GetComponent<Animator> ().Play ("buttonBuy 1");
            ShopeStart();
		}

		// Opens the table one pack past the highest saved unlocked pack, using the UnlockLvl page.
		// This matches the LvlTable case of Escape, which picks UnlockLvl when LvlPacks < Packs.
		if (isNeedShowLevels) {
			isNeedShowLevels = false;

			Packs++;
			Debug.Log ("Packs "+Packs);
			OneMenu.GetComponent<Animator> ().Play ("OneMenuPlayBack");

			menu_status = "LvlTable";

			Instantiate (UnlockLvl);

			TwoMenu.GetComponent<Animator>().Play("TwoMenuAnimBack");

			// Arrows: pack 0 shows only the right arrow, 1–2 show both, 3 only the left. Any other
			// value leaves them hidden as set above.
			if (Packs == 0){
				ArrowL.SetActive(false);
				ArrowR.SetActive(true);
			}else if (Packs >0 && Packs <3){
				ArrowL.SetActive (true);
				ArrowR.SetActive (true);
			}else if (Packs == 3){

				ArrowL.SetActive (true);
				ArrowR.SetActive (false);	
			}
		}

		// interstital is looked up only when ads are enabled, so it stays null otherwise. Ads
		// checks the same key before using it.
		if (PlayerPrefs.GetInt ("remove_ads") == 0) {

			interstital = (AdmobVNTIS_Interstitial) GameObject.Find ("AdmobVNTISInterstitialObject").GetComponent ("AdmobVNTIS_Interstitial");
			// Loads, shows, then loads again so the next interstitial is ready.
			interstital.prepareInterstitial ();
			interstital.showInterstitial ();
			interstital.prepareInterstitial ();

		}
	}

	/// <summary>
	/// After a two-second wait, shows the loaded interstitial and preloads the next one, provided
	/// ads are still enabled.
	/// </summary>
	IEnumerator Ads(){

		yield return new WaitForSeconds (2f);
		if (PlayerPrefs.GetInt ("remove_ads") == 0) {

			interstital.showInterstitial ();
			interstital.prepareInterstitial ();
		}

		yield return null;
	}


	void Update ()
    {
		

		// Pointer input is gated by GiftRandomCoinsInStart.canUseOtherButtons, but the Escape
		// handling further down is not.
		if (GiftRandomCoinsInStart.canUseOtherButtons) {			
		
			if (Input.GetMouseButtonDown(0))
			{
                // Press positions are only recorded where a release can be a swipe.
                if (menu_status == "LvlTable" || menu_status == "Shope")
                {
                    OnePos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
                    onePosView = Camera.main.ScreenToViewportPoint(Input.mousePosition).x;
                }

			}	

			if (Input.GetMouseButtonUp(0))
			{							
                // A zero-direction ray returns the collider under the pointer, if any.
                RaycastHit2D hit = Physics2D.Raycast(Camera.main.ScreenToWorldPoint(Input.mousePosition), Vector2.zero);
				// On the two menu screens every release counts as a tap. Names from both menus are
				// tested in one chain.
				if (menu_status != "LvlTable" && menu_status != "Shope") 
				{
				
					if (hit.collider != null) {
						
						if (hit.collider.name == "start") {
			
							menu_status = "TwoMenu";

							TwoMenu.SetActive (true);
							OneMenu.GetComponent<Animator> ().Play ("OneMenuPlayBack");
							TwoMenu.GetComponent<Animator> ().Play ("TwoMenuAnim");
	
						} else if (hit.collider.name == "Shope") {

							menu_status = "Shope";

							Shop_state = 1;
							ShopMenu.SetActive (true);
							ButtonBuy.SetActive (true);

							ShopRobots.Play ("ShopMenu_Robot");

							OneMenu.GetComponent<Animator> ().Play ("OneMenuPlayBack");
							ShopMenu.GetComponent<Animator> ().Play ("ShopMenu 1");
							ButtonBuy.GetComponent<Animator> ().Play ("buttonBuy 1");
							ShopeStart ();
					
						}else if (hit.collider.name == "Rating") {

                            // The leaderboard UI is requested from the report callback whatever
                            // signedIn and success are.
                            GooglePlayGames.PlayGamesPlatform.Activate();

                            Social.localUser.Authenticate((bool signedIn) => {

                              Social.ReportScore(ScoreController.BestScore(), "YOUR_LEADERBOARD_ID", (bool success) => {
                                GooglePlayGames.PlayGamesPlatform.Instance.ShowLeaderboardUI("YOUR_LEADERBOARD_ID");
                                });
                            });

						}else if (hit.collider.name == "volume") {
                            SoundController.SwitchOnOffSound();
                        }
						else if (hit.collider.name == "Adventure") {

							menu_status = "LvlTable";
							Instantiate (ButtonLvls);

							TwoMenu.GetComponent<Animator>().Play("TwoMenuAnimBack");

							// The table reopens at the highest saved unlocked pack.
							Packs = PlayerPrefs.GetInt ("LvlPacks");
							if (Packs == 0){
								ArrowL.SetActive(false);
								ArrowR.SetActive(true);
							}else if (Packs >0 && Packs <3){
								ArrowL.SetActive (true);
								ArrowR.SetActive (true);
							}else if (Packs == 3){

								ArrowL.SetActive (true);
								ArrowR.SetActive (false);	
							}
						}
						else if (hit.collider.name == "Free Run") {

							TwoMenu.GetComponent<Animator>().Play("TwoMenuAnimBack");
							AutoFade.GetComponent<Animator> ().Play ("AutoFade2");
							// Unlike level buttons, this path sets no BallTriggersOne.Lvl.
							isShowTexts = false;
						
						}				               
					}

				} else if (menu_status == "LvlTable") 
				{					

					// A release within 5% of the screen width of the press is a tap. For example,
					// 0.40 to 0.43 is a tap, while 0.40 to 0.50 is a swipe.
					if (Mathf.Abs (onePosView - Camera.main.ScreenToViewportPoint (Input.mousePosition).x) < 0.05f)
					 {
						if (hit.collider != null) {
							// The right arrow calls Left, which advances Packs, because the page
							// slides left.
							if (hit.collider.name == "ArrowRight") {
								
									Left();
								
							} else if (hit.collider.name == "ArrowLeft") {
								
									Right();
								
							}else if (hit.collider.name == "Buy5") {
                                Debug.Log("Buy5");
								// Needs a ShopCoinsController on this same GameObject.
								this.gameObject.GetComponent<ShopCoinsController>().SwitchPurchase("star5",true); 

							}else if (hit.collider.name == "Buy10") {                                    
								this.gameObject.GetComponent<ShopCoinsController>().SwitchPurchase("star10",true); 

							}else if (hit.collider.name == "Buy20") {                                    
								this.gameObject.GetComponent<ShopCoinsController>().SwitchPurchase("star20",true); 
								}
							else {
								// The level number is the pack digit followed by the button name:
								// pack 1 and button "5" give "15", and pack 0 and button "10" give
								// "010", which is 10. int.Parse throws if the name is not numeric.
								NummerLvl = int.Parse(Packs + hit.collider.name); 

								// Button "10" of packs 1–3 would read 110, 210 or 310. These are
								// mapped to 20, 30 and 40, so pack p holds levels 10p+1 to 10p+10.
								if (NummerLvl == 110) { 
									NummerLvl = 20;
								}else if(NummerLvl == 210){ 
									NummerLvl = 30;
								}else if(NummerLvl == 310){ 
									NummerLvl = 40;
								}
								
								// The level number is used as a PlayerPrefs key. Any stored value
								// below 1, including an absent key, is written back as 0, so the
								// key exists from here on.
								if (PlayerPrefs.GetInt (NummerLvl.ToString()) < 1){ 
									PlayerPrefs.SetInt (NummerLvl.ToString(),0);
								}
								
	
								// The level goes into BallTriggersOne.Lvl before the fade
								// animation starts.
								BallTriggersOne.Lvl = NummerLvl;								
								AutoFade.GetComponent<Animator> ().Play ("AutoFade2");
								isShowTexts = false;

							}

						}
					} else{

							// The swipe flag blocks another page turn until EndSwipeLock clears it 0.5
							// s later.
							if (Camera.main.ScreenToWorldPoint (Input.mousePosition).x < OnePos.x && !swipe) {
								// Release left of the press advances to the next pack; release
								// right goes back.
								if (Mathf.Abs(onePosView - Camera.main.ScreenToViewportPoint(Input.mousePosition).x)>0.05f){

									Left ();
								}
							}
							if (Camera.main.ScreenToWorldPoint (Input.mousePosition).x > OnePos.x && !swipe) {
								if (Mathf.Abs(onePosView - Camera.main.ScreenToViewportPoint(Input.mousePosition).x)>0.05f){

									Right ();
								}
							}
						
					}
					
				}else if (menu_status == "Shope"){

					if (Mathf.Abs (onePosView - Camera.main.ScreenToViewportPoint (Input.mousePosition).x) < 0.05f){
						
						if (hit.collider != null) {
							// Switching to robots plays the end animation of the tab being left,
							// then rebuilds the carousel from the saved style at x 0. Tapping it
							// while already on robots also rebuilds it, so an unsaved rotation is
							// dropped.
							if (hit.collider.name == "Robots") {
			
								if (Shop_state == 2){

									Skills.SetActive (false);
									ShopRobots.Play ("ShopMenu_Robot");
									ShopSkills.Play ("ShopMenu_Skills_end");
	
								}else if (Shop_state == 3){
		
									ShopRobots.Play ("ShopMenu_Robot");
									ShopCoins.Play ("ShopMenu_Coins_end");
									goShopCoins.SetActive(false);
		
								}
	
								ButtonBuy.GetComponent<Animator> ().Play ("buttonBuy 1");
			
								targetPosition = 0f;
								ShopeGoRobots.SetActive (true);
								ShopeGoRobots.transform.position = new Vector3 (0f, 0f, 0f);
								foreach (GameObject robot in temp_Robots) {
									Destroy (robot);
								}
                                ShopeStart();
			
								Shop_state = 1;
			
							} else if (hit.collider.name == "Skills") {

								if (Shop_state == 1) {

									// Leaving the robots tab removes the carousel and restores the
									// standalone robot, which ShopeStart destroyed.
									foreach (GameObject robot in temp_Robots) {
										Destroy (robot);
									}

									for (int q = 0; q < Robots.Length; q++) {
                                        if (q == PlayerPrefs.GetInt("RobotStyle")) {
                                            temp_robot = Instantiate(Robots[q], new Vector3(-5f, -2.05f, -3f), Quaternion.identity) as GameObject;
											
										}
									}

                                    ShopeGoRobots.transform.position = new Vector3(0f, 0f, 0f);
									ShopeGoRobots.SetActive (false);
									ShopSkills.Play ("ShopMenu_Skills");
									ShopRobots.Play ("ShopMenu_Robot_end");					
	
								}else if (Shop_state == 3) {
		
									ShopSkills.Play ("ShopMenu_Skills");
									ShopCoins.Play ("ShopMenu_Coins_end");
									goShopCoins.SetActive(false);
		
								}
	
								// The buy button is hidden on the skills and coins tabs.
								ButtonBuy.GetComponent<Animator> ().Play ("buttonBuy 1 End");
                                goTextBonusShopLevel.SetActive (true);
			
								Skills.SetActive (true);
			
			
								Shop_state = 2;
			
							} else if (hit.collider.name == "Coins") {

								if (Shop_state == 1) {

									foreach (GameObject robot in temp_Robots) {
										Destroy (robot);
									}

									for (int q = 0; q < Robots.Length; q++)
									{
                                        if (q == PlayerPrefs.GetInt("RobotStyle")) {
                                            temp_robot = Instantiate(Robots[q], new Vector3(-5f, -2.05f, -3f), Quaternion.identity) as GameObject;
										}
									}
									ShopeGoRobots.transform.position = new Vector3 (0f, 0f, 0f);
									ShopeGoRobots.SetActive (false);
									ShopCoins.Play ("ShopMenu_Coins");
									ShopRobots.Play ("ShopMenu_Robot_end");									
	
								}else if (Shop_state == 2){
	
									Skills.SetActive (false);
									ShopCoins.Play ("ShopMenu_Coins");
									ShopSkills.Play ("ShopMenu_Skills_end");
	
								}
	
								ButtonBuy.GetComponent<Animator> ().Play ("buttonBuy 1 End");
								goTextBonusShopLevel.SetActive (false);
								goShopCoins.SetActive(true);
			
								Shop_state = 3;
							}

						}
					} else {

						// Carousel swipes work only on the robots tab. Each one moves
						// targetPosition by one slot spacing in the swipe's direction.
						if (Camera.main.ScreenToWorldPoint(Input.mousePosition).x < OnePos.x && !swipe && Shop_state == 1)
						{
							if (Mathf.Abs(onePosView - Camera.main.ScreenToViewportPoint(Input.mousePosition).x)>0.05f){
								
								LeftShope();
								targetPosition = targetPosition - 3.25f;							
							}
						}

						if (Camera.main.ScreenToWorldPoint(Input.mousePosition).x > OnePos.x && !swipe && Shop_state == 1)
						{
							if (Mathf.Abs(onePosView - Camera.main.ScreenToViewportPoint(Input.mousePosition).x)>0.05f){
				
								RightShope();
								targetPosition = targetPosition + 3.25f;
							}
						}

					}

				}
			}

			if (Shop_state == 1) {
					// Each frame closes 5×deltaTime of the remaining gap, about 8% at 60 fps, so
					// motion eases out. Assigning a Vector2 sets z to 0.
					ShopeGoRobots.transform.position = Vector2.Lerp(ShopeGoRobots.transform.position, new Vector2(targetPosition, ShopeGoRobots.transform.position.y), Time.deltaTime * 5f);
			}
		}

        // Escape is handled even while the gift gate blocks pointer input.
        if (Input.GetKeyDown(KeyCode.Escape))
		{

			if (menu_status == "OneMenu")
			{

				Application.Quit();
			} else if (menu_status == "Shope")
			{
				OneMenu.GetComponent<Animator>().Play ("OneMenuPlay");
				ShopMenu.GetComponent<Animator>().Play ("ShopMenu 1_end");
				ButtonBuy.GetComponent<Animator>().Play ("buttonBuy 1 End");
				goTextBonusShopLevel.SetActive (false);
                ShopeGoRobots.SetActive(false);

                // Leaving from the robots tab swaps the carousel back for the standalone saved
                // robot.
                if (Shop_state == 1) {
                    foreach (GameObject robot in temp_Robots) {
                        Destroy(robot);
                    }

                    for (int q = 0; q < Robots.Length; q++) {
                        if (q == PlayerPrefs.GetInt("RobotStyle")) {
                            temp_robot = Instantiate(Robots[q], new Vector3(-5f, -2.05f, -3f), Quaternion.identity) as GameObject;

                        }
                    }

                    ShopeGoRobots.transform.position = new Vector3(0f, 0f, 0f);

                } else if (Shop_state == 2){
					Skills.SetActive (false);

				} else if (Shop_state == 3){

					goShopCoins.SetActive(false);
				}

				menu_status = "OneMenu";
				targetPosition = 0f;
				// State 0 stops the carousel drift in Update.
				Shop_state = 0;
							
			} else if (menu_status == "TwoMenu") {				
			
				TwoMenu.GetComponent<Animator> ().Play("TwoMenuAnimBack");
				OneMenu.GetComponent<Animator> ().Play("OneMenuPlay");
				menu_status = "OneMenu";			

			}  else if (menu_status == "LvlTable") 
			{
				// When LvlPacks >= Packs the page on screen is a ButtonLvls instance tagged
				// "ButtonLvl"; otherwise it is an UnlockLvl. The one-second delay lets the exit
				// animation play.
				if (PlayerPrefs.GetInt("LvlPacks") >= Packs){
					GameObject.FindWithTag("ButtonLvl") .GetComponent<Animator>().Play("ButtonLvlBack");
					Destroy (GameObject.FindWithTag("ButtonLvl"),1f);
				}else {
					GameObject.FindWithTag("UnlockLvl") .GetComponent<Animator>().Play("unlockleft");
					Destroy (GameObject.FindWithTag("UnlockLvl"),1f);
				}

				TwoMenu.GetComponent<Animator>().Play ("TwoMenuAnim");

				menu_status = "TwoMenu";
				ArrowR.SetActive(false);
				ArrowL.SetActive(false);
			} 
		}


	}

	void LeftShope()
	{
		// Rotates the carousel one slot left. The leftmost robot is destroyed, the rest shift down
		// and take their new slot's alpha, and a new robot spawns 3.25 right of the old slot 4.
		// That robot is the successor of the new slot 3, wrapping past the last index to 0.
		PosX = temp_Robots[4].transform.position.x;
		float posX = PosX + 3.25f;
		Destroy(temp_Robots[0]);
		temp_Robots[0] = temp_Robots[1];
		temp_Robots[0].GetComponent<SpriteRenderer>().color = new Color32(255, 255, 255, 80);
		temp_Robots[1] = temp_Robots[2];
		temp_Robots[1].GetComponent<SpriteRenderer>().color = new Color32(255, 255, 255, 170);
		temp_Robots[2] = temp_Robots[3];
		temp_Robots[2].GetComponent<SpriteRenderer>().color = new Color32(255, 255, 255, 255);
		temp_Robots[3] = temp_Robots[4];
		temp_Robots[3].GetComponent<SpriteRenderer>().color = new Color32(255, 255, 255, 170);

		string[] words = temp_Robots[3].name.Split('(');
		
		// With six prefabs, slot 3 named "5(Clone)" gives 5 − 5 = 0, so Robots[0] is appended.
		if (int.Parse(words[0]) - (Robots.Length - 1) == 0)
		{
			temp_Robots[4] = Instantiate(Robots[0], new Vector3(posX, -2.05f, -5f), Quaternion.identity) as GameObject;
			// Reparenting keeps the world position, so posX stays consistent with the moving
			// container.
			temp_Robots[4].transform.parent = ShopeGoRobots.transform;
			temp_Robots[4].GetComponent<SpriteRenderer>().color = new Color32(255, 255, 255, 80);
		}
		else if (int.Parse(words[0]) < Robots.Length - 1)
		{

			temp_Robots[4] = Instantiate(Robots[int.Parse(words[0]) + 1], new Vector3(posX, -2.05f, -5f), Quaternion.identity) as GameObject;
			temp_Robots[4].transform.parent = ShopeGoRobots.transform;
			temp_Robots[4].GetComponent<SpriteRenderer>().color = new Color32(255, 255, 255, 80);
		
		}

        DefineActiveRobot();
	}

	void RightShope()
	{
		// Mirror of LeftShope. It drops slot 4, shifts the rest up, and prepends the predecessor
		// of the new slot 1 at 3.25 left of the old slot 0, wrapping from index 0 to the last
		// prefab.
		PosX = temp_Robots[0].transform.position.x;
		float posX = PosX - 3.25f;
		Destroy(temp_Robots[4]);
		temp_Robots[4] = temp_Robots[3];
		temp_Robots[4].GetComponent<SpriteRenderer>().color = new Color32(255, 255, 255, 80);
		temp_Robots[3] = temp_Robots[2];
		temp_Robots[3].GetComponent<SpriteRenderer>().color = new Color32(255, 255, 255, 170);
		temp_Robots[2] = temp_Robots[1];
		temp_Robots[2].GetComponent<SpriteRenderer>().color = new Color32(255, 255, 255, 255);
		temp_Robots[1] = temp_Robots[0];
		temp_Robots[1].GetComponent<SpriteRenderer>().color = new Color32(255, 255, 255, 170);

		string[] words = temp_Robots[1].name.Split('(');

		if (int.Parse(words[0]) == 0)
		{
			temp_Robots[0] = Instantiate(Robots[(Robots.Length - 1)], new Vector3(posX, -2.05f, -5f), Quaternion.identity) as GameObject;
            temp_Robots[0].transform.parent = ShopeGoRobots.transform;
			temp_Robots[0].GetComponent<SpriteRenderer>().color = new Color32(255, 255, 255, 80);
		}
		else if (int.Parse(words[0]) > 0)
		{
			temp_Robots[0] = Instantiate(Robots[int.Parse(words[0]) - 1], new Vector3(posX, -2.05f, -5f), Quaternion.identity) as GameObject;
            temp_Robots[0].transform.parent = ShopeGoRobots.transform;
			temp_Robots[0].GetComponent<SpriteRenderer>().color = new Color32(255, 255, 255, 80);
		}
        DefineActiveRobot();
    }

	void ShopeStart()
	{
        

        // Builds all five slots around the saved style at x -11.5, -8.25, -5, -1.75 and 1.5. The
        // centre keeps the prefab's own colour. The branches below wrap indices at both ends of
        // Robots.
        RobotStyle = PlayerPrefs.GetInt("RobotStyle");
        ShopeGoRobots.SetActive(true);

        Destroy(temp_robot);

        temp_Robots[2] = Instantiate(Robots[RobotStyle], new Vector3(-5f, -2.05f, -5f), Quaternion.identity) as GameObject;
		temp_Robots[2].transform.parent = ShopeGoRobots.transform;



		// The right side wraps. With six prefabs, style 5 fills slots 3 and 4 with 0 and 1, and
		// style 4 fills them with 5 and 0.
		if (RobotStyle + 2 < Robots.Length)
		{
            temp_Robots[3] = Instantiate(Robots[RobotStyle + 1], new Vector3(-1.75f, -2.05f, -5f), Quaternion.identity) as GameObject;
			temp_Robots[3].transform.parent = ShopeGoRobots.transform;
			temp_Robots[3].GetComponent<SpriteRenderer>().color = new Color32(255, 255, 255, 170);

            temp_Robots[4] = Instantiate(Robots[RobotStyle + 2], new Vector3(1.5f, -2.05f, -5f), Quaternion.identity) as GameObject;
			temp_Robots[4].transform.parent = ShopeGoRobots.transform;
			temp_Robots[4].GetComponent<SpriteRenderer>().color = new Color32(255, 255, 255, 80);
		
		}
		else if (RobotStyle + 2 - Robots.Length == 1) {

            temp_Robots[3] = Instantiate(Robots[0], new Vector3(-1.75f, -2.05f, -5f), Quaternion.identity) as GameObject;
			temp_Robots[3].GetComponent<SpriteRenderer>().color = new Color32(255, 255, 255, 170);
			temp_Robots[3].transform.parent = ShopeGoRobots.transform;

            temp_Robots[4] = Instantiate(Robots[1], new Vector3(1.5f, -2.05f, -5f), Quaternion.identity) as GameObject;
			temp_Robots[4].transform.parent = ShopeGoRobots.transform;
			temp_Robots[4].GetComponent<SpriteRenderer>().color = new Color32(255, 255, 255, 80);

		}
		else if (RobotStyle + 2 == Robots.Length) {

            temp_Robots[3] = Instantiate(Robots[RobotStyle + 1], new Vector3(-1.75f, -2.05f, -5f), Quaternion.identity) as GameObject;
			temp_Robots[3].transform.parent = ShopeGoRobots.transform;
			temp_Robots[3].GetComponent<SpriteRenderer>().color = new Color32(255, 255, 255, 170);
			
            temp_Robots[4] = Instantiate(Robots[0], new Vector3(1.5f, -2.05f, -5f), Quaternion.identity) as GameObject;
			temp_Robots[4].transform.parent = ShopeGoRobots.transform;
			temp_Robots[4].GetComponent<SpriteRenderer>().color = new Color32(255, 255, 255, 80);
	
		}

		// The left side wraps. Style 1 gives 0 and then the last prefab; style 0 gives the last
		// and the second-to-last.
		if (RobotStyle - 2 >= 0)
		{
            temp_Robots[1] = Instantiate(Robots[RobotStyle - 1], new Vector3(-8.25f, -2.05f, -5f), Quaternion.identity) as GameObject;
			temp_Robots[1].transform.parent = ShopeGoRobots.transform;
			temp_Robots[1].GetComponent<SpriteRenderer>().color = new Color32(255, 255, 255, 170);

            temp_Robots[0] = Instantiate(Robots[RobotStyle - 2], new Vector3(-11.5f, -2.05f, -5f), Quaternion.identity) as GameObject;
			temp_Robots[0].transform.parent = ShopeGoRobots.transform;
			temp_Robots[0].GetComponent<SpriteRenderer>().color = new Color32(255, 255, 255, 80);
		
		}
		else if (RobotStyle - 2 == -1) {

            temp_Robots[1] = Instantiate(Robots[RobotStyle - 1], new Vector3(-8.25f, -2.05f, -5f), Quaternion.identity) as GameObject;
			temp_Robots[1].transform.parent = ShopeGoRobots.transform;
			temp_Robots[1].GetComponent<SpriteRenderer>().color = new Color32(255, 255, 255, 170);

            temp_Robots[0] = Instantiate(Robots[Robots.Length - 1], new Vector3(-11.5f, -2.05f, -5f), Quaternion.identity) as GameObject;
			temp_Robots[0].transform.parent = ShopeGoRobots.transform;
			temp_Robots[0].GetComponent<SpriteRenderer>().color = new Color32(255, 255, 255, 80);

		}
		else if (RobotStyle - 2 == -2) {

            temp_Robots[1] = Instantiate(Robots[Robots.Length - 1], new Vector3(-8.25f, -2.05f, -5f), Quaternion.identity) as GameObject;
			temp_Robots[1].transform.parent = ShopeGoRobots.transform;
			temp_Robots[1].GetComponent<SpriteRenderer>().color = new Color32(255, 255, 255, 170);

            temp_Robots[0] = Instantiate(Robots[Robots.Length - 2], new Vector3(-11.5f, -2.05f, -5f), Quaternion.identity) as GameObject;
			temp_Robots[0].transform.parent = ShopeGoRobots.transform;
		    temp_Robots[0].GetComponent<SpriteRenderer>().color = new Color32(255, 255, 255, 80);

        }

        DefineActiveRobot();
    }

	void Left()
	{
		// Advances one pack, up to pack 3. Stars needed to unlock the next pack are (Packs+1)×28,
		// e.g. 28 from pack 0 and 84 from pack 2.
		if (Packs < 3)
		{
			ArrowL.SetActive(false);
			ArrowR.SetActive(false);
			int starsForNextPack = (Packs + 1) * 28;
			swipe = true;

			// Viewing the highest unlocked pack: with enough MaxStar the next pack is unlocked on
			// the spot. LvlPacks is incremented and NexPack grows by 28. Without enough stars, the
			// locked UnlockLvl page is shown instead.
			if (PlayerPrefs.GetInt("LvlPacks") == Packs)
			{
				if (PlayerPrefs.GetInt("MaxStar") >= starsForNextPack)
				{

					GameObject.FindWithTag("ButtonLvl").GetComponent<Animator>().Play("ButtonLvlSwipeLeft");
					Destroy(GameObject.FindWithTag("ButtonLvl"), 0.4f);

                    GameObject go = Instantiate(ButtonLvls) as GameObject;
                    go.GetComponent<Animator>().Play("Right-Left");

                    PlayerPrefs.SetInt("LvlPacks", PlayerPrefs.GetInt("LvlPacks") + 1);
					PlayerPrefs.SetInt("NexPack", PlayerPrefs.GetInt("NexPack") + 28);
				}
				else
				{

					Instantiate(UnlockLvl);

					GameObject.FindWithTag("ButtonLvl").GetComponent<Animator>().Play("ButtonLvlSwipeLeft");
					Destroy(GameObject.FindWithTag("ButtonLvl"), 0.4f);

				}
			}
			else if (PlayerPrefs.GetInt("LvlPacks") > Packs)
			{


				GameObject.FindWithTag("ButtonLvl").GetComponent<Animator>().Play("ButtonLvlSwipeLeft");
				Destroy(GameObject.FindWithTag("ButtonLvl"), 0.4f);

                GameObject go = Instantiate(ButtonLvls) as GameObject;
                go.GetComponent<Animator>().Play("Right-Left");

            }
			else if (PlayerPrefs.GetInt("LvlPacks") < Packs)
			{

				if (PlayerPrefs.GetInt("MaxStar") >= starsForNextPack)
				{
					GameObject.FindWithTag("UnlockLvl").GetComponent<Animator>().Play("unlockleft");
					Destroy(GameObject.FindWithTag("UnlockLvl"), 0.4f);

                    Instantiate(UnlockLvl);
				}
				else
				{
					GameObject.FindWithTag("UnlockLvl").GetComponent<Animator>().Play("unlockleft");
					Destroy(GameObject.FindWithTag("UnlockLvl"), 0.4f);

                    Instantiate(UnlockLvl);
				}


			}
            // The old page is destroyed after 0.4 s and the lock clears after 0.5 s, so a new page
            // turn cannot start while the old page is still present.
            Packs++;
			StartCoroutine(EndSwipeLock(0.5f));           
		}
	}

	void Right()
	{
		// Goes back one pack, down to pack 0. The page that slides in is a level page if that pack
		// is unlocked, otherwise another UnlockLvl.
		if (Packs > 0)
		{
			ArrowL.SetActive(false);
			ArrowR.SetActive(false);
			swipe = true;
			if (PlayerPrefs.GetInt("LvlPacks") == Packs)
			{
				GameObject.FindWithTag("ButtonLvl").GetComponent<Animator>().Play("ButtonLvlSwipeRight");
				Destroy(GameObject.FindWithTag("ButtonLvl"), 0.4f);

                GameObject go = Instantiate(ButtonLvls) as GameObject;
                go.GetComponent<Animator>().Play("Left-Right");

            }
            else if (PlayerPrefs.GetInt("LvlPacks") > Packs)
			{
				GameObject.FindWithTag("ButtonLvl").GetComponent<Animator>().Play("ButtonLvlSwipeRight");
				Destroy(GameObject.FindWithTag("ButtonLvl"), 0.4f);

                GameObject go = Instantiate(ButtonLvls) as GameObject;
                go.GetComponent<Animator>().Play("Left-Right");

            }

			else if (PlayerPrefs.GetInt("LvlPacks") < Packs)
			{


				// Stepping back from the first locked page lands on the highest unlocked pack,
				// which uses ButtonLvls.
				if (Packs == PlayerPrefs.GetInt("LvlPacks") + 1)
				{
					GameObject.FindWithTag("UnlockLvl").GetComponent<Animator>().Play("Mid-Left");
					Destroy(GameObject.FindWithTag("UnlockLvl"), 0.4f);

                    GameObject go = Instantiate(ButtonLvls) as GameObject;
                    go.GetComponent<Animator>().Play("Left-Right");

                }
				else
				{
					GameObject.FindWithTag("UnlockLvl").GetComponent<Animator>().Play("Mid-Left");
					Destroy(GameObject.FindWithTag("UnlockLvl"), 0.4f);


                    GameObject go = Instantiate(UnlockLvl) as GameObject;
                    go.GetComponent<Animator>().Play("Left-Mid");
                }
			}
			
			StartCoroutine(EndSwipeLock(0.5f));
			// Decremented after starting the coroutine, which only reads the wait time.
			Packs--;     
		}
	}

	IEnumerator EndSwipeLock(float waitTime)
	{

		yield return new WaitForSeconds(waitTime);
		swipe = false;
	}

    /// <summary>
    /// Publishes the centre slot's robot number as its name's first character, then asks
    /// ShopRobotsController to refresh its button. ShopeGoRobots must be active for the Find to
    /// succeed.
    /// </summary>
    public void DefineActiveRobot()
    {
        char[] nums = temp_Robots[2].name.ToCharArray();
        numberActiveRobot = nums[0].ToString();
        GameObject.Find("ShopeGoRobots").GetComponent<ShopRobotsController>().RefreshButton();
    }

    void InitNotification()
    {       
        // Registers HandleNotification as the callback for incoming push notifications.
        OneSignal.Init("YOUR_ONESIGNAL_APP_ID", "YOUR_GOOGLE_PROJECT_NUMBER", HandleNotification);
    }

    /// <summary>
    /// Credits coins from a push payload. If the extra data has a "money" entry, its value is
    /// parsed as an int and added to the saved money: 150 plus "50" gives 200. A non-integer value
    /// makes int.Parse throw.
    /// </summary>
    private static void HandleNotification(string message, Dictionary<string, object> additionalData, bool isActive)
    {

        bool isAdditionalData = additionalData != null && additionalData.ContainsKey("money");

        if (isAdditionalData)
        {
            foreach (KeyValuePair<string, object> keyValuePair in additionalData)
            {             
                if (keyValuePair.Key != "money")
                    continue;

                string str = keyValuePair.Value.ToString();

                int money = PlayerPrefs.GetInt("money");
                money += int.Parse(str);
                PlayerPrefs.SetInt("money",money);
                PlayerPrefs.Save();

            }
        }
    }
		

	void OnGUI(){

		// The four GUI.Button calls act as labels, since their return values are ignored. At a
		// width of 1280, the icons sit at x 21 with size 45, on rows y 12 and 69 (12×2 + 45). Text
		// starts at x1 = 77 and is 128 wide.
		if (isShowTexts) {

			GUI.Button (new Rect (0 + Screen.width / 20/3, 0 + Screen.width / 20/5, Screen.width / 28, Screen.width / 28), string.Empty, star);
			GUI.Button (new Rect (x1, 0 + Screen.width / 20/5, Screen.width / 10, Screen.width / 28), PlayerPrefs.GetInt ("MaxStar").ToString(), starText);

			GUI.Button (new Rect (0 + Screen.width / 20/3, 0 + Screen.width / 20/5 *2 + Screen.width/28, Screen.width / 28, Screen.width / 28), string.Empty, gold);
			GUI.Button (new Rect (x1, 0 + Screen.width / 20/5 *2 + Screen.width/28, Screen.width / 10,  Screen.width / 28), PlayerPrefs.GetInt ("money").ToString(), goldText);
		}

	}


}
