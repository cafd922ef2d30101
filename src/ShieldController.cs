/*
 * Timed shield. Start loads its duration and parents a shield animation to this object, and Update
 * counts that duration down until the shield destroys itself. A trigger hit tagged kill1 ends the
 * shield. A hit whose tag is in StaticParams.list_Tags destroys that object with an effect and
 * uses up the shield.
 */
using UnityEngine;

public class ShieldController : MonoBehaviour {
	// Use this for initialization
	GameObject player;
	GameObject shieldAnimation;
	float time;
	public GameObject effect;
	Vector2 vecDefSize;
	
	void Start () {
		// Duration is in seconds from ShieldTime, or 10 when that key is missing or not positive.
		time = PlayerPrefs.GetInt("ShieldTime")>0?PlayerPrefs.GetInt("ShieldTime"):10;
		player = GameObject.FindGameObjectWithTag("Player");

		shieldAnimation = Instantiate(Resources.Load("Bonuses/shildAnimation") as GameObject
		                              ,player.transform.position
		                              ,Quaternion.identity) as GameObject;
		shieldAnimation.transform.parent = this.transform;
		shieldAnimation.transform.localPosition = new Vector2(0.11f,1f);
	}
	
	// Update is called once per frame
	void Update () {


				time -= Time.deltaTime;
				if (time < 0) {
						Destroy (this.gameObject);
				}



	}
void OnTriggerEnter2D(Collider2D coll){
		if(coll.gameObject.tag == "kill1"){
			Destroy(this.gameObject);
		}
		for(int i = 0;i<StaticParams.list_Tags.Length;i++){
			if(coll.gameObject.tag == StaticParams.list_Tags[i]){
			
				// Slider hits also spawn a 15x15 trigger at +5 on the player's local x. Its
				// ShieldPostChecker removes slider1–3 objects it touches within one second.
				if(coll.gameObject.tag == "slider" || coll.gameObject.tag == "slider1" ||coll.gameObject.tag == "slider2" ||coll.gameObject.tag == "slider3" ){
				
					GameObject go = new GameObject();
					go.transform.parent = player.transform;
					go.AddComponent<BoxCollider2D>();
					go.GetComponent<BoxCollider2D>().size = new Vector2(15,15);
					go.GetComponent<BoxCollider2D>().isTrigger= true;

					go.AddComponent<Rigidbody2D>();
					go.GetComponent<Rigidbody2D>().gravityScale = 0;
					go.transform.position = player.transform.position;
					go.transform.localPosition = new Vector2(go.transform.localPosition.x+5,go.transform.localPosition.y);
					go.name = "ShiledPostChecker";
					go.AddComponent<ShieldPostChecker>();

				}
				// Stops the player's box collider from reacting to this collider before that
				// object is destroyed.
				Physics2D.IgnoreCollision(player.GetComponent<BoxCollider2D>(),coll);

				//destroy object
				Instantiate(effect,new Vector2(coll.gameObject.transform.position.x,coll.gameObject.transform.position.y), Quaternion.identity);
				Destroy(coll.gameObject);
				Destroy(this.gameObject);
			}
		}
	}
}
