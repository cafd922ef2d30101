/*
 * Builds the opening track when a run starts. Outside the level table it lays five generated
 * pieces 18 units apart from x 9.5; otherwise it builds the fixed layout of the chosen level from
 * StaticParams.list_AllTracks. Each level case sets the piece count, the piece indices, the
 * moveblock speed and the action target kept in countForBestResult, which BallTriggers uses to
 * award stars. Levels 1, 2, 4, 11, 15, 21 and 31 open with a tutorial track while that tutorial's
 * PlayerPrefs key is still 0, and they then get a lower target.
 */
using System.Collections.Generic;
using UnityEngine;

public class BallTriggersOne : MonoBehaviour {
	public GameObject[] Lvls;
	public GameObject[] Cubs;
	/// <summary>
	/// Holds the level number, set outside this class; Start reads it to pick the layout when the
	/// menu status is "LvlTable".
	/// </summary>
	public static int Lvl;

	private GameObject controller_lvl;
	private StaticParams staticParams;
	private moveblock mblock;

	/// <summary>
	/// Holds the action target for the current layout, read by BallTriggers at the finish;
	/// generated runs do not set it.
	/// </summary>
	public static int countForBestResult;

	// Use this for initialization
	void Start () {
		mblock = GameObject.Find ("background").GetComponent<moveblock> ();
		// The Controller object must exist when Start runs, because staticParams and the layout
		// code read from it.
		controller_lvl = GameObject.Find("Controller");
		staticParams = controller_lvl.GetComponent<StaticParams> ();
		if (Menu.menu_status != "LvlTable") {
			GenerateFirstTrackPart ();
		} else {
			LoadLvl (Lvl);
		}
	}

	private void GenerateFirstTrackPart(){
		
		// Starting at 9.5 puts the pieces at 9.5, 27.5, 45.5, 63.5 and 81.5, the same slots the
		// fixed levels use.
		float x = 9.5f;
		int ran = Random.Range (0, 5);
		List<GameObject> list_tracksQuest = new List<GameObject> ();
		for (int i = 0; i < 5; i++) {

			// Only the first piece can be a tutorial, so any tutorial whose key still reads 0
			// opens the run.
			Tutoval tut_returned = CheckTutorial (staticParams.DefineAvailableTracks (), i);
			GameObject go = Instantiate (tut_returned.goToInst, new Vector2 (x, -2.035f), Quaternion.identity) as GameObject;
			go.name = tut_returned.name;
			x += 18;

			if (i == ran) {
				foreach (var item in go.GetComponentsInChildren<Transform>()) {
					if (item.tag == "0") {
						list_tracksQuest.Add (item.gameObject);
					}
				}
				// A bonus goes on the chosen piece only when it has more than two children tagged
				// "0"; with 3 children the index is 0 or 1, because Random.Range excludes its top
				// value, and that child is destroyed.
				if(list_tracksQuest.Count > 2) {
					GameObject goBonus = DefineAvailableBonuses.GetRandomBonus ();
					int randomNum = Random.Range (0, list_tracksQuest.Count - 1);
					GameObject instantiatedBonus = Instantiate (goBonus, list_tracksQuest [randomNum].transform.position, Quaternion.identity) as GameObject;
					instantiatedBonus.name = goBonus.name;
					Destroy (list_tracksQuest [randomNum]);

				}
			}
		}

	}

	/// <summary>
	/// Uses the same selection as in BallTriggers: cycle 0 returns the first tutorial whose
	/// PlayerPrefs key, its name, still reads 0; otherwise the given track is wrapped.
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

	delegate GameObject RandomTrack ();

	/// <summary>
	/// Levels 1 to 40 set a layout and a speed: 0.7 for 1 to 3, 0.85 for 4 to 10, 0.8 for 11 to 20
	/// and 0.9 for 21 to 40. Any other number builds nothing and leaves the target and speed
	/// unchanged.
	/// </summary>
	private void LoadLvl(int Lvl){

		switch (Lvl) {

		case 1:
			if(PlayerPrefs.GetInt(staticParams.list_goTutorials[0].name) == 0){
				// The arguments are piece count, action target and up to five indices into
				// list_AllTracks; an eighth argument picks the tutorial form.
				ConstructionLvl (2, 11, 1, 2, 0,0,0, 0);
			} else { ConstructionLvl (2, 13, 1, 2, 0,0,0); }
			mblock.speedMultiplyer = 0.7f;
			break;
		case 2:
			if(PlayerPrefs.GetInt(staticParams.list_goTutorials[1].name) == 0){
				ConstructionLvl (2, 11, 3, 4,0,0,0, 1);
			} else { ConstructionLvl (2, 18, 3, 4,0,0,0); }
			mblock.speedMultiplyer = 0.7f;
			break;
		case 3:
			ConstructionLvl (3, 31, 5, 6, 7,0,0);
			mblock.speedMultiplyer = 0.7f;
			break;
		case 4:
			if(PlayerPrefs.GetInt(staticParams.list_goTutorials[3].name) == 0){
				ConstructionLvl (2, 8, 8, 9,0,0,0, 3);
			} else { ConstructionLvl (2, 14, 8, 9,0,0,0); }
			mblock.speedMultiplyer = 0.85f;
			break;
		case 5:
			ConstructionLvl (2, 16, 10, 11,0, 0, 0);
			mblock.speedMultiplyer = 0.85f;
			break;
		case 6:
			ConstructionLvl (3, 21, 12, 13, 14,0,0);
			mblock.speedMultiplyer = 0.85f;
			break;
		case 7:
			ConstructionLvl (3, 27, 15, 16, 17,0,0);
			mblock.speedMultiplyer = 0.85f;
			break;
		case 8:
			ConstructionLvl (4, 31, 18, 19, 20, 21,0);
			mblock.speedMultiplyer = 0.85f;
			break;
		case 9:
			ConstructionLvl (5, 46, 22, 23, 24, 25, 26);
			mblock.speedMultiplyer = 0.85f;
			break;
		case 10:
			ConstructionLvl (5, 32, 27, 28, 29, 30, 31);
			mblock.speedMultiplyer = 0.85f;
			break;

		case 11:
			if(PlayerPrefs.GetInt(staticParams.list_goTutorials[2].name) == 0){
				ConstructionLvl (2, 11, 32, 33,0,0,0, 2);
			} else { ConstructionLvl (2, 17, 32, 33,0,0,0); }
			mblock.speedMultiplyer = 0.8f;
			break;
		case 12:
			ConstructionLvl (2, 20, 34, 35,0, 0, 0);
			mblock.speedMultiplyer = 0.8f;
			break;
		case 13:
			ConstructionLvl (2, 13, 36, 37,0, 0, 0);
			mblock.speedMultiplyer = 0.8f;
			break;
		case 14:
			ConstructionLvl (3, 36, 38, 39, 40,0,0);
			mblock.speedMultiplyer = 0.8f;
			break;
		case 15:
			if(PlayerPrefs.GetInt(staticParams.list_goTutorials[4].name) == 0){
				ConstructionLvl (2, 7, 41, 42,0,0,0, 4);
			} else { ConstructionLvl (2, 12, 41, 42,0,0,0); }
			mblock.speedMultiplyer = 0.8f;
			break;
		case 16:
			ConstructionLvl (3, 21, 43, 44, 45,0,0);
			mblock.speedMultiplyer = 0.8f;
			break;
		case 17:
			ConstructionLvl (3, 24, 46, 47, 48,0,0);
			mblock.speedMultiplyer = 0.8f;
			break;
		case 18:
			ConstructionLvl (4, 31, 49, 50, 51, 52,0);
			mblock.speedMultiplyer = 0.8f;
			break;
		case 19:
			ConstructionLvl (4, 35, 53, 54, 55, 56,0);
			mblock.speedMultiplyer = 0.8f;
			break;
		case 20:
			ConstructionLvl (5, 38, 57, 58, 59, 60, 61);
			mblock.speedMultiplyer = 0.8f;
			break;

		case 21:
			if(PlayerPrefs.GetInt(staticParams.list_goTutorials[5].name) == 0){
				ConstructionLvl (2, 8, 62, 63,0,0,0, 5);
			} else { ConstructionLvl (2, 14, 62, 63,0,0,0); }
			mblock.speedMultiplyer = 0.9f;
			break;
		case 22:
			ConstructionLvl (3, 19, 64, 65, 66,0,0);
			mblock.speedMultiplyer = 0.9f;
			break;
		case 23:
			ConstructionLvl (3, 21, 67, 68, 69,0, 0);
			mblock.speedMultiplyer = 0.9f;
			break;
		case 24:
			ConstructionLvl (4, 25, 70, 71, 72, 73,0);
			mblock.speedMultiplyer = 0.9f;
			break;
		case 25:
			ConstructionLvl (4, 23, 74, 75, 76, 77,0);
			mblock.speedMultiplyer = 0.9f;
			break;
		case 26:
			ConstructionLvl (4, 23, 78, 79, 80, 81,0);
			mblock.speedMultiplyer = 0.9f;
			break;
		case 27:
			ConstructionLvl (3, 19, 82, 83, 84,0, 0);
			mblock.speedMultiplyer = 0.9f;
			break;
		case 28:
			ConstructionLvl (4, 29, 85, 86, 87, 88,0);
			mblock.speedMultiplyer = 0.9f;
			break;
		case 29:
			ConstructionLvl (5, 38, 89, 90, 91, 92, 93);
			mblock.speedMultiplyer = 0.9f;
			break;
		case 30:
			ConstructionLvl (5, 41, 94, 95, 96, 97, 98);
			mblock.speedMultiplyer = 0.9f;
			break;

		case 31:
			if(PlayerPrefs.GetInt(staticParams.list_goTutorials[6].name) == 0){
				ConstructionLvl (2, 17, 99, 100,0,0,0, 6);
			} else { ConstructionLvl (2, 22, 99, 100,0,0,0); }
			mblock.speedMultiplyer = 0.9f;
			break;
		case 32:
			ConstructionLvl (3, 25, 101, 102, 103,0,0);
			mblock.speedMultiplyer = 0.9f;
			break;
		case 33:
			ConstructionLvl (3, 26, 104, 105, 106,0, 0);
			mblock.speedMultiplyer = 0.9f;
			break;
		case 34:
			ConstructionLvl (3, 15, 107, 108, 109,0, 0);
			mblock.speedMultiplyer = 0.9f;
			break;
		case 35:
			ConstructionLvl (4, 27, 110, 111, 112, 113,0);
			mblock.speedMultiplyer = 0.9f;
			break;
		case 36:
			ConstructionLvl (4, 29, 114, 115, 116, 117,0);
			mblock.speedMultiplyer = 0.9f;
			break;
		case 37:
			ConstructionLvl (4, 27, 118, 119, 120, 121,0);
			mblock.speedMultiplyer = 0.9f;
			break;
		case 38:
			ConstructionLvl (4, 30, 122, 123, 124, 125,0);
			mblock.speedMultiplyer = 0.9f;
			break;
		case 39:
			ConstructionLvl (5, 41, 126, 127, 128, 129, 130);
			mblock.speedMultiplyer = 0.9f;
			break;
		case 40:
			ConstructionLvl (5, 36, 131, 132, 133, 134, 135);
			mblock.speedMultiplyer = 0.9f;
			break;
		}



	}

	/// <summary>
	/// Places kol pieces from num1 onward at 9.5, 27.5, 45.5 and so on, then list_AllTracks[0] at
	/// 9.5 + 18 * kol, so slots past kol are never read. For level 3 (kol 3) that gives pieces 5, 6
	/// and 7, then piece 0 at 63.5.
	/// </summary>
	private void ConstructionLvl(int kol,  int otv, int num1, int num2, int num3, int num4, int num5){
		countForBestResult = otv;


		for (int i = 0; i <= kol; i++) {
			if (i == kol) {
				Instantiate (controller_lvl.GetComponent<StaticParams>().list_AllTracks[0], new Vector2 (9.5f + 18 * kol, -2.035f), Quaternion.identity);
			} else if (i == 0) {
				Instantiate (controller_lvl.GetComponent<StaticParams>().list_AllTracks[num1], new Vector2 (9.5f, -2.035f), Quaternion.identity);
			} else if (i == 1) {
				Instantiate (controller_lvl.GetComponent<StaticParams>().list_AllTracks[num2], new Vector2 (27.5f, -2.035f), Quaternion.identity);
			} else if (i == 2) {
				Instantiate (controller_lvl.GetComponent<StaticParams>().list_AllTracks[num3], new Vector2 (45.5f, -2.035f), Quaternion.identity);
			} else if (i == 3) {
				Instantiate (controller_lvl.GetComponent<StaticParams>().list_AllTracks[num4], new Vector2 (63.5f, -2.035f), Quaternion.identity);
			} else if (i == 4) {
				Instantiate (controller_lvl.GetComponent<StaticParams>().list_AllTracks[num5], new Vector2 (81.5f, -2.035f), Quaternion.identity);
			}
		}

	}
	/// <summary>
	/// In the tutorial form, slot 0 holds the tutorial track and num1 is not read. There is no
	/// separate closing step: piece 0 comes from the 0 passed for the slot after the last piece, so
	/// kol 2 reads num3 = 0 at 45.5.
	/// </summary>
	private void ConstructionLvl(int kol,  int otv, int num1, int num2, int num3, int num4, int num5, int tutorialNumber){
		countForBestResult = otv;
		for (int i = 0; i <= kol; i++) {
			if(i == 0) {
				// Instantiate appends "(Clone)"; restoring the prefab name gives the instance the
				// same name that serves as its PlayerPrefs key.
				GameObject go = Instantiate(staticParams.list_goTutorials[tutorialNumber], new Vector2(9.5f, -2.035f), Quaternion.identity) as GameObject;
				go.name = staticParams.list_goTutorials [tutorialNumber].name;
			} else if (i == 1) {
				Instantiate (controller_lvl.GetComponent<StaticParams>().list_AllTracks[num2], new Vector2 (27.5f, -2.035f), Quaternion.identity);
			} else if (i == 2) {
				Instantiate (controller_lvl.GetComponent<StaticParams>().list_AllTracks[num3], new Vector2 (45.5f, -2.035f), Quaternion.identity);
			} else if (i == 3) {
				Instantiate (controller_lvl.GetComponent<StaticParams>().list_AllTracks[num4], new Vector2 (63.5f, -2.035f), Quaternion.identity);
			} else if (i == 4) {
				Instantiate (controller_lvl.GetComponent<StaticParams>().list_AllTracks[num5], new Vector2 (81.5f, -2.035f), Quaternion.identity);
			}
		}

	}


}
