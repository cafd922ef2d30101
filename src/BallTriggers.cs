/*
 * Handles the player object's run. In the "restartLvl" scene, Start caches the controller, camera,
 * end menu and three background animators in fields that the trigger handlers use. Every fifth
 * "startTrigger" hit, except in the level table, spawns five more track pieces 18 units apart
 * ahead of the trigger. The first piece may be an unseen tutorial track, and one randomly chosen
 * piece may carry a bonus. Kill triggers and any collision stop the controller, freeze the
 * background, play a death animation and show the end menu. The "Finish" trigger scores stars
 * against BallTriggersOne.countForBestResult and saves them to PlayerPrefs.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class BallTriggers : MonoBehaviour {

	public Animator animRobot;
	public GameObject[] Cubs;
	public static GameObject CamPos;

	public static GameObject GO;

	/// <summary>
	/// Counts startTrigger hits in the current run and is reset to 0 in Start for "restartLvl", so
	/// the five-piece rounds restart with each run.
	/// </summary>
	public static int counts = 0;

	public GameObject end;

	private GameObject EndMenuS;

	private StaticParams staticParams;
	private moveblock goMoveblock;

	public static GameObject controller;

	/// <summary>
	/// Index 0 holds bushes, 1 hills and 2 clouds; each death path slows the clouds to 0.3 and
	/// stops the other two animators.
	/// </summary>
	public static Animator[] backgroundLayers = new Animator[3];

	// Use this for initialization
	void Start () {
		staticParams = GameObject.Find ("Controller").GetComponent<StaticParams>();
		goMoveblock = GameObject.Find ("background").GetComponent<moveblock> ();

		// The references used by the trigger handlers are refreshed only in the "restartLvl"
		// scene, where the run is also marked alive again.
		if (Application.loadedLevelName == "restartLvl") {
			GameSceneAnimFirst.RobotAnim = animRobot;
			EndMenuS = moveblock.EndMenu_tempS;
			moveblock.dead = false;
			controller = GameObject.Find ("Controller");
			CamPos = GameObject.Find ("Main Camera");
			counts = 0;
			backgroundLayers [0] = GameObject.Find ("bushes").GetComponent<Animator> ();
			backgroundLayers [1] = GameObject.Find ("hills").GetComponent<Animator> ();
			backgroundLayers [2] = GameObject.Find ("clouds").GetComponent<Animator> ();
		}
	}
	void OnTriggerEnter2D(Collider2D other){
		if (other.tag == "startTrigger" && Menu.menu_status != "LvlTable") {
			counts++;
			// Each round spawns five pieces, so generation fires on hits 5, 10, 15 and so on.
			if (counts % 5 == 0) {
				GenerateFirstTrackPart (other.gameObject.transform.position.x);
			}
		}
		else if (other.tag == "DestTrigger") {
			Destroy (other.gameObject);
		}
		else if (other.tag == "kill1") {
			controller.SetActive (false);
			moveblock.dead = true;
			backgroundLayers [2].speed = 0.3f;
			backgroundLayers [0].enabled = false;
			backgroundLayers [1].enabled = false;
			// This death also raises gravity to 8 so the body drops quickly; the lightning death
			// below leaves gravity as it is.
			this.gameObject.GetComponent<Rigidbody2D> ().gravityScale = 8;
			animRobot.SetBool ("Dead2", true);
			moveblock.startmove = false;
			EndMenuS.SetActive (true);
		}
		else if (other.tag == "lightningkill") {
			controller.SetActive (false);
			moveblock.dead = true;
			backgroundLayers [2].speed = 0.3f;
			backgroundLayers [0].enabled = false;
			backgroundLayers [1].enabled = false;
			animRobot.SetBool ("Dead3", true);
			moveblock.startmove = false;
			EndMenuS.SetActive (true);
		}
		else if (other.tag == "Finish") {
			// Stored progress only moves up, so replaying an earlier level keeps the higher
			// number.
			int LvlComleted = PlayerPrefs.GetInt ("LvlCompleted");
			if(Menu.NummerLvl > LvlComleted) {
				PlayerPrefs.SetInt ("LvlCompleted", Menu.NummerLvl);
			}

			// Stars compare the actions used with the level's target: with a target of 11, 11 or
			// fewer gives 3, 12 to 14 gives 2, and 15 or more gives 1.
			if (Controller.contActionsDone <= BallTriggersOne.countForBestResult) {
				EndMenu.StarCount = 3;
				if (PlayerPrefs.GetInt (Menu.NummerLvl.ToString ()) < 3) {
					// MaxStar grows only by the stars newly earned for this level, whose key is
					// its number as text; a level stored at 1 that now earns 3 adds 2.
					PlayerPrefs.SetInt ("MaxStar", (PlayerPrefs.GetInt ("MaxStar") + 3) - PlayerPrefs.GetInt (Menu.NummerLvl.ToString ()));
					PlayerPrefs.SetInt (Menu.NummerLvl.ToString (), 3);
				}
			} else if (Controller.contActionsDone > BallTriggersOne.countForBestResult && Controller.contActionsDone <= BallTriggersOne.countForBestResult + 3) {
				EndMenu.StarCount = 2;
				if (PlayerPrefs.GetInt (Menu.NummerLvl.ToString ()) < 2) {
					PlayerPrefs.SetInt ("MaxStar", (PlayerPrefs.GetInt ("MaxStar") + 2) - PlayerPrefs.GetInt (Menu.NummerLvl.ToString ()));
					PlayerPrefs.SetInt (Menu.NummerLvl.ToString (), 2);
				}
			} else if (Controller.contActionsDone >= BallTriggersOne.countForBestResult + 4) {
				EndMenu.StarCount = 1;
				// This is reached only when the level has no stars stored, so MaxStar simply grows
				// by one.
				if (PlayerPrefs.GetInt (Menu.NummerLvl.ToString ()) < 1) {
					PlayerPrefs.SetInt (Menu.NummerLvl.ToString (), 1);
					PlayerPrefs.SetInt ("MaxStar", PlayerPrefs.GetInt ("MaxStar") + 1);
				}
			}
			// A single save after the branches writes progress, level stars and MaxStar together.
			PlayerPrefs.Save ();

			controller.SetActive (false);
			CamPos.GetComponent<Animator> ().Play ("cameramain");
			// The end piece goes 18 units past the trigger at track height, and the menu appears
			// 2.5 s later.
			Instantiate (end, new Vector2 (other.gameObject.transform.position.x + 18, -2.035f), Quaternion.identity);
			StartCoroutine (ShowEndMenuAfter (2.5f));

		} else if (other.tag == "Finish1") {
			// Finish1 only places the end piece, without scoring, stopping the controller or
			// showing the menu.
			Instantiate (end, new Vector2 (other.gameObject.transform.position.x + 18, -2.035f), Quaternion.identity);
		}
	}

	/// <summary>
	/// Lays pieces at the trigger's x plus 18, 36, 54, 72 and 90, all at y -2.035, and counts the
	/// round on the shared moveblock.
	/// </summary>
	private void GenerateFirstTrackPart(float _otherPosition){
		goMoveblock.counterInstantBlocks += 1;


		float x = 18;
		// Picks the index, 0 to 4, of the piece that may receive a bonus.
		int ran = Random.Range (0, 5);
		List<GameObject> list_tracksQuest = new List<GameObject> ();
		for (int i = 0; i < 5; i++) {
			

			// Only the first piece of a round can be a tutorial track, but DefineAvailableTracks
			// is still called for every piece.
			Tutoval tut_returned = CheckTutorial (staticParams.DefineAvailableTracks (), i);
			GameObject go = Instantiate (tut_returned.goToInst, new Vector2 (_otherPosition + x, -2.035f), Quaternion.identity) as GameObject;
			go.name = tut_returned.name;
			x += 18;

			if (i == ran) {
				foreach (var item in go.GetComponentsInChildren<Transform>()) {
					// Children tagged "0" are the candidates; the bonus takes the position of one
					// of them, and that child is destroyed.
					if (item.tag == "0") {
						list_tracksQuest.Add (item.gameObject);
					}
				}
				// A bonus is placed only when the chosen piece has at least three such children.
				if(list_tracksQuest.Count > 2) {
					GameObject goBonus = DefineAvailableBonuses.GetRandomBonus ();
					// The integer Random.Range excludes its upper bound, so the last collected
					// child is never picked: with 4 children the index is 0 to 2.
					int randomNum = Random.Range (0, list_tracksQuest.Count - 1);
					GameObject instantiatedBonus = Instantiate (goBonus, list_tracksQuest [randomNum].transform.position, Quaternion.identity) as GameObject;
					instantiatedBonus.name = goBonus.name;

					//удаление обозначения пропуска
					Destroy (list_tracksQuest [randomNum]);

				}
			}
		}

	}

	IEnumerator ShowEndMenuAfter(float waitTime) { yield return new WaitForSeconds(waitTime); EndMenuS.SetActive(true); }

	private void OnCollisionEnter2D(Collision2D coll){
		// The dead flag lets only the first collision of a run end it; later contacts do nothing.
		if (!moveblock.dead) {
			controller.SetActive (false);
			moveblock.dead = true;
			backgroundLayers [2].speed = 0.3f;
			backgroundLayers [0].enabled = false;
			backgroundLayers [1].enabled = false;
			moveblock.startmove = false;
			animRobot.SetBool ("Dead1", true);
			EndMenuS.SetActive (true);
		}
	}
		
	/// <summary>
	/// For cycle 0, returns the first tutorial whose PlayerPrefs key, its name, still reads 0
	/// (unset keys read 0), together with its index. For other cycles, or when every tutorial key
	/// is nonzero, it wraps _randomTrack and leaves tutorialNumber at 0.
	/// </summary>
	public Tutoval CheckTutorial (GameObject _randomTrack, int cycle){
		//чекаем может ли быть вставлен первый обучающийся трек
		Tutoval tut = new Tutoval ();
		if(cycle == 0){
			//если равно нулю, проверяем, была ли уже создана прошлая подсказка
			for(int i =0; i < staticParams.list_goTutorials.Length; i++){
				//считываем сохраненные данные в плеере, был ли вставлен этот трек. В цикле проверяем все трекери из обучения
				if(PlayerPrefs.GetInt(staticParams.list_goTutorials[i].name) == 0){
					tut.goToInst = staticParams.list_goTutorials [i];
					tut.tutorialNumber = i;
					tut.name = staticParams.list_goTutorials [i].name;
					return tut;
				}
			}
		}
		tut.goToInst = _randomTrack;
		tut.name = _randomTrack.name;
		return tut;
	}

	void Update () {
	
	}
}
