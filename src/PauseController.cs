/*
 * Pause screen. Enabling it freezes play. A mouse release over the Menu or Restart collider plays
 * a fade, and a release over Next resumes play by undoing each change OnEnable made. End
 * deactivates the pause object.
 */
using UnityEngine;

public class PauseController : MonoBehaviour {
	public GameObject goController;
	public GameObject AutoFake;
	bool Check_play;

	/// <summary>
	/// Pausing stops blocks, hides the controller and slows backgroundLayers[2] to 0.3 while stopping the
	/// other two.
	/// </summary>
	void OnEnable(){
		// Needs an object tagged Player that has a BallTriggers component, or this line throws.
		BallTriggers playerBallTriggers = GameObject.FindGameObjectWithTag ("Player").GetComponent <BallTriggers>();
		playerBallTriggers.animRobot.SetBool ("Dead2", true);
		moveblock.startmove = false;
		goController.SetActive(false);
		BallTriggers.backgroundLayers [2].speed = 0.3f;
		BallTriggers.backgroundLayers [0].speed = 0f;
		BallTriggers.backgroundLayers [1].speed = 0f;
	}
	
	void Update () {
		if(Input.GetMouseButtonUp(0)){
			// A zero-length ray at the cursor's world point hits only a collider lying under the
			// pointer.
			RaycastHit2D raycast = Physics2D.Raycast((Vector2)UnityEngine.Camera.main.ScreenToWorldPoint(Input.mousePosition), Vector2.zero);
			if(raycast.collider != null){
				if(raycast.collider.name == "Menu"){
					// Menu and Restart both play AutoFade2; only Menu first sets menu_status to
					// OneMenu.
					Menu.menu_status = "OneMenu";
					AutoFake.GetComponent<Animator>().Play("AutoFade2");
				}else if(raycast.collider.name == "Restart"){
						AutoFake.GetComponent<Animator>().Play("AutoFade2");
				}else if(raycast.collider.name == "Next"){
					// Resuming restores speed 1 on all three background layers.
					gameObject.GetComponent<Animator>().Play("pauseEnd");
					BallTriggers playerBallTriggers = GameObject.FindGameObjectWithTag ("Player").GetComponent <BallTriggers>();
					playerBallTriggers.animRobot.SetBool ("Dead2", false);
					moveblock.startmove = true;
					goController.SetActive(true);
					BallTriggers.backgroundLayers [2].speed = 1f;
					BallTriggers.backgroundLayers [0].speed = 1f;
					BallTriggers.backgroundLayers [1].speed = 1f;
				}
			}
		}
	}

	void End(){
		gameObject.SetActive(false);
	}
}
