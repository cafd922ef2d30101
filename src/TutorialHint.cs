using UnityEngine;

/// <summary>
/// Sits on a hint that GameSceneAnimFirst.StarTutorial shows: a tap resumes the run and removes the hint.
/// </summary>
public class TutorialHint : MonoBehaviour {

	void OnMouseDown(){
		GameSceneAnimFirst.EndTutorial ();
		Destroy (gameObject);
	}
}
