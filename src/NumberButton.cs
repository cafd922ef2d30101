/*
 * Builds a ten-button level grid for the current pack, Menu.Packs, when the object starts. It
 * first turns on the pack arrows. It then sets each button's star sprite from saved PlayerPrefs
 * values and locks buttons past the saved completed-level count. Last, it lays out the number
 * sprites for that pack.
 */
using UnityEngine;

public class NumberButton : MonoBehaviour {
	public Sprite[] SpriteNumer;
	[HideInInspector]
	public Sprite[] SpriteButton;
	public Sprite[] SpriteStar;
	public SpriteRenderer[] SpriteRenderButton;
	public GameObject[] SpriteRenderCloseButton;
	[HideInInspector]
	public SpriteRenderer[] SpriteRenderNumber;
	public SpriteRenderer[] SpriteRenderStar;
	void Start () {
		// Pack 0 activates only the right arrow and pack 3 only the left; any other pack activates
		// both.
		if(Menu.Packs == 0){
			Menu.ArrowR.SetActive(true);
		}else if(Menu.Packs == 3){
			Menu.ArrowL.SetActive(true);
		}else{
			Menu.ArrowL.SetActive(true);
			Menu.ArrowR.SetActive(true);
		}




		ConstruktorButtonsLevels();
	}
	
	void ConstruktorButtonsLevels(){


		for(int i = 0;i<10; i++){
				// value is the level index across all packs, e.g. pack 2, slot 4 gives 24.
				int value = i+Menu.Packs*10;
			// Indices 0, 10, 20 and 30 read their stars from key value+10, so level 10 reads key
			// "20". Stars 1–3 map to SpriteStar[0..2] and 0 clears the sprite; any other value
			// leaves it as it was.
			if(value == 0 || value == 10 || value == 20 || value == 30){
				if(PlayerPrefs.GetInt((value+10).ToString()) == 0){
						SpriteRenderStar[i].sprite = null;
				}else if(PlayerPrefs.GetInt((value+10).ToString()) == 1){
						SpriteRenderStar[i].sprite = SpriteStar[0];
				}else if(PlayerPrefs.GetInt((value+10).ToString()) == 2){
						SpriteRenderStar[i].sprite = SpriteStar[1];
				}else if(PlayerPrefs.GetInt((value+10).ToString()) == 3){
						SpriteRenderStar[i].sprite = SpriteStar[2];
				}
			}else{
				if(PlayerPrefs.GetInt(value.ToString()) == 0){
						SpriteRenderStar[i].sprite = null;
				}else if(PlayerPrefs.GetInt(value.ToString()) == 1){
						SpriteRenderStar[i].sprite = SpriteStar[0];
				}else if(PlayerPrefs.GetInt(value.ToString()) == 2){
						SpriteRenderStar[i].sprite = SpriteStar[1];
				}else if(PlayerPrefs.GetInt(value.ToString()) == 3){
						SpriteRenderStar[i].sprite = SpriteStar[2];
				}
			}

		}
		// e.g. LvlCompleted 23 in pack 2 gives 3, so slots 0–3 open and slots 4–9 show the lock
		// object with their colliders off.
		int totalLvlCompletedValue = PlayerPrefs.GetInt("LvlCompleted")-Menu.Packs*10;
		for(int j = 9; j>=0;j--){
			if(j > totalLvlCompletedValue){
				
				SpriteRenderCloseButton[j].SetActive(true);
				SpriteRenderButton[j].gameObject.GetComponent<BoxCollider2D>().enabled = false;
			}else{
				SpriteRenderCloseButton[j].SetActive(false);
				SpriteRenderButton[j].gameObject.GetComponent<BoxCollider2D>().enabled = true;
			}
			// Slot 0 stays open even when the count is negative because the player has not reached
			// this pack.
			if(j==0){
				SpriteRenderCloseButton[j].SetActive(false);
				SpriteRenderButton[j].gameObject.GetComponent<BoxCollider2D>().enabled = true;
			}
		}

		// Pack 0 hides the renderers named "1" among the first 18 and centres those named "2";
		// renderers at index 18 and above are left unchanged.
		if(Menu.Packs == 0){
			for(int i = 0; i<SpriteRenderNumber.Length;i++){
				if(SpriteRenderNumber[i].name == "1" && i<18){
					SpriteRenderNumber[i].gameObject.SetActive(false);
				}else if(SpriteRenderNumber[i].name == "2" && i<18){
					SpriteRenderNumber[i].gameObject.transform.localPosition = new Vector3(0f,0f,-1f);
				}
			}
		}else{
			// Renderers named "1" take tens digit SpriteNumer[Packs] and shift left. All others
			// take units SpriteNumer[1], [2] and so on in order, and shift right.
			int ind =1;
			for(int i = 0; i<SpriteRenderNumber.Length;i++){
				if(SpriteRenderNumber[i].name == "1"){
					SpriteRenderNumber[i].gameObject.transform.localPosition = new Vector3(-0.2f,0f,-1f);
					SpriteRenderNumber[i].sprite = SpriteNumer[Menu.Packs];
					// If the second-to-last renderer is named "1", it gets Packs+1 instead, and
					// the last renderer gets digit 0.
					if(i==SpriteRenderNumber.Length-2){
						SpriteRenderNumber[i].sprite = SpriteNumer[Menu.Packs+1];
					}
				}else{
					SpriteRenderNumber[i].gameObject.transform.localPosition = new Vector3(0.2f,0f,-1f);
					if(i!=SpriteRenderNumber.Length-1){
						SpriteRenderNumber[i].sprite = SpriteNumer[ind];
					}else{
						SpriteRenderNumber[i].sprite = SpriteNumer[0];
					}
					ind++;
				}
			}
		}
	}

	// Update is called once per frame
	void Update () {

	}
}
