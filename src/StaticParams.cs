/*
 * Holds shared track lists and static name tables, finds a named sprite inside a multi-sprite
 * resource, and picks a random track for the infinite run. Which tracks can be picked depends on
 * the first tutorial that PlayerPrefs does not yet mark as done.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

public class StaticParams : MonoBehaviour {

	public List<GameObject> List_sortedTracks = new List<GameObject>();
	public List<GameObject> list_AllTracks = new List<GameObject>();
	public List<GameObject> list_AllTracksInfiniteRun = new List<GameObject>();
	public GameObject[] list_goTutorials;
	private int rangeMin;
	private int rangeMax;
	public static string[] list_Tags = new string[]{"0", "1", "2", "Double", "DoubleTwo", "shield", "pusher", "Boom", "slider", "slider1", "slider2", "slider3", "dontDest", "BonusBlock"};
	public static string[] list_SimplePlocks = new string[]{"Blocks/Up1", "Blocks/Up2", "Blocks/Up3", "Blocks/Up4"};
	public static string[] list_BonusesNames = new string[]{"ScoreX2", "CoinsX2", "Shield", "Slow", "FreezeTime", "Bomb", "Laser"};
	public static bool isDebug =false;

	public static Sprite GetSpriteFromMultiple(string _multiSpriteName, string _textureName){
		Sprite[] spriteArray = Resources.LoadAll<Sprite>(_multiSpriteName);
		string[] all_blocks = new string[spriteArray.Length];

		for(int i = 0; i < all_blocks.Length; i++){
			all_blocks[i] = spriteArray[i].name;
		}
		// If no sprite has the requested name, IndexOf returns -1 and the array access throws.
		return spriteArray[Array.IndexOf(all_blocks, _textureName)];
	}

	public GameObject DefineAvailableTracks(){

		// Stays -1 when every tutorial's PlayerPrefs flag, keyed by the tutorial object's name, is
		// non-zero, and -1 selects the default range over all tracks.
		int index = -1;

		for (int s = 0; s < list_goTutorials.Length; s++) {

			if(PlayerPrefs.GetInt(list_goTutorials [s].name) == 0){
				index = s;
				break;
			}
		}
			
		switch(index){
			case 0: 
				rangeMin = 0;
				rangeMax = 3;
				break;
			case 1: 
				rangeMin = 44;
				rangeMax = 46;
				break;
			case 2: 
				rangeMin = 4;
				rangeMax = 14;
				break;
			case 3: 
				rangeMin = 16;
				rangeMax = 19;
				break;
			case 4: 
				rangeMin = 20;
				rangeMax = 24;
				break;
			case 5: 
				rangeMin = 109;
				rangeMax = 116;
				break;
			case 6: 
				rangeMin = 138;
				rangeMax = 147;
				break;

			default: 
				rangeMin = 0;
				rangeMax = list_AllTracksInfiniteRun.Count;
				break;
		}

		// Random.Range with ints excludes rangeMax; for example, index 2 picks one of tracks 4 to
		// 13.
		return list_AllTracksInfiniteRun[UnityEngine.Random.Range(rangeMin, rangeMax)];
	}
}
