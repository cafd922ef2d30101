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

			GameObject player = new GameObject();
			player.transform.parent = goPlayer.transform;

			player.AddComponent<BoxCollider2D>();
			player.GetComponent<BoxCollider2D>().size = new Vector2(0.1f, 0.1f);
			player.GetComponent<BoxCollider2D>().isTrigger = true;
			player.AddComponent<Rigidbody2D>();
			player.GetComponent<Rigidbody2D>().gravityScale = 0;
			player.transform.localPosition = Vector2.zero;
			player.transform.localPosition = new Vector2(player.transform.localPosition.x + 5, player.transform.localPosition.y + 1);
			player.name = "BonusLaser";

			player.AddComponent<BonusLaser>();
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
