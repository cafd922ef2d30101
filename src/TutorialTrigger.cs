using UnityEngine;

/// <summary>
/// Sits in a tutorial section: when the robot reaches it the run pauses with the next hint, and the
/// section's flag (PlayerPrefs named after the section) is set, so the generators stop placing it.
/// </summary>
public class TutorialTrigger : MonoBehaviour {

	void OnTriggerEnter2D(Collider2D other){
		if (other.tag == "Player") {
			PlayerPrefs.SetInt (transform.parent.name, 1);
			GameSceneAnimFirst.StarTutorial ();
		}
	}
}
