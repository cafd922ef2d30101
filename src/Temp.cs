/*
 * Maps debug keys to actions. Z clears all PlayerPrefs, Q attaches a shield instance to the
 * player, and W spawns the BonusBomb resource under the main camera. E builds a laser object on
 * the player, and A, S and D set the time scale to 1, 0.1 and 0.5.
 */
using UnityEngine;

public class Temp : MonoBehaviour {

	public GameObject goShield;
	GameObject goPlayer;

	void Start () {
		goPlayer = GameObject.FindGameObjectWithTag("Player");
	}
	
	void Update () {

		if(Input.GetKeyDown(KeyCode.Z)){
			PlayerPrefs.DeleteAll();
		}

		if(Input.GetKeyDown(KeyCode.Q)){
			goPlayer = GameObject.FindGameObjectWithTag("Player");
			GameObject shieldGo = (GameObject)Instantiate(goShield, goPlayer.transform.position, Quaternion.identity);
			shieldGo.transform.parent = goPlayer.transform;
		}

		if(Input.GetKeyDown(KeyCode.W)){  //Bomb
			GameObject mainCamera = GameObject.Find("Main Camera");
			GameObject effect = (GameObject)Instantiate(Resources.Load("BonusBomb") as GameObject, mainCamera.transform.position, Quaternion.identity);
			effect.transform.parent = mainCamera.transform;
		}

		if(Input.GetKeyDown(KeyCode.E)){
			 //Laser
			GameObject goPlayer = GameObject.FindGameObjectWithTag("Player");

			// The laser is a tiny trigger collider with a gravity-free Rigidbody2D, placed at
			// local position (5, 1) from the player and named BonusLaser before its BonusLaser
			// script is added.
			GameObject laser = new GameObject();
			laser.transform.parent = goPlayer.transform;

			laser.AddComponent<BoxCollider2D>();
			laser.GetComponent<BoxCollider2D>().size = new Vector2(0.1f, 0.1f);
			laser.GetComponent<BoxCollider2D>().isTrigger = true;
			laser.AddComponent<Rigidbody2D>();
			laser.GetComponent<Rigidbody2D>().gravityScale = 0;
			laser.transform.localPosition = Vector2.zero;
			laser.transform.localPosition = new Vector2(laser.transform.localPosition.x + 5, laser.transform.localPosition.y + 1);
			laser.name = "BonusLaser";

			laser.AddComponent<BonusLaser>();
		}

		if(Input.GetKeyDown(KeyCode.A)){
			Time.timeScale = 1;
		}
		if(Input.GetKeyDown(KeyCode.S)){
			Time.timeScale = 0.1f;
		}
		if(Input.GetKeyDown(KeyCode.D)){
			Time.timeScale = 0.5f;
		}
	}
}
