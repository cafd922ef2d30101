using UnityEngine;
using System.Collections;

public class ScoreController : MonoBehaviour {

	public static float score;
	public float scoreMultiplyer=1;
	int activeScoreX2;
	// Use this for initialization
	void Start () {
		score = 0;
	}
	
	// Update is called once per frame
	void Update () {
		// Score grows 2 per second while blocks move, or 4 when doubled.
		if(moveblock.startmove)
	    score+=UnityEngine.Time.deltaTime*2*scoreMultiplyer;


	}

	public void ActivateScoreX2(){
		StartCoroutine (DelayScoreX2());
	}

	public IEnumerator DelayScoreX2(){
		scoreMultiplyer=2;
		activeScoreX2++;
		// Doubling lasts ScoreX2 seconds from the last pickup.
		yield return new WaitForSeconds(PlayerPrefs.GetInt("ScoreX2"));
		if(--activeScoreX2==0) scoreMultiplyer=1;
	}

	public static int  BestScore(){
		int score_m = PlayerPrefs.GetInt ("score");
		// The record is saved only when beaten, truncated to int.
		if(score_m<score){
			PlayerPrefs.SetInt ("score",(int)score);
			PlayerPrefs.Save ();
			return (int)score;
		}else{
			return PlayerPrefs.GetInt ("score");
		}
	}
}
