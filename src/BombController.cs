/*
 * Runs one bomb bonus. On start it vibrates the device, plays the shared explosion animation and
 * slows the moveblock, then restores the speed and destroys itself. While its collider is on,
 * objects with tags from StaticParams.list_Tags are replaced by the effect, lightning hazards lose
 * their sprite, and touching a slider spawns a large trigger object carrying BonusLaserPost.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class BombController : MonoBehaviour {

	public GameObject effect;
	public static GameObject bombAnimation;
	/// <summary>
	/// This value is shared by every bomb instance.
	/// </summary>
	static float prevSpeed;
	public List<GameObject> list_Objects = new List<GameObject> ();

	private void Awake(){
		// The object is looked up by name only while unset, so the scene needs one named
		// "BombAnimation".
		if (!bombAnimation) {
			bombAnimation = GameObject.Find ("BombAnimation");
		}
	}

	// Use this for initialization
	void Start () {
		StartCoroutine(Hide());
	}

	IEnumerator Hide()
	{
		Handheld.Vibrate ();
		bombAnimation.GetComponent<Animator> ().Play ("explosion");
		moveblock mb = GameObject.Find ("background").GetComponent<moveblock> ();
		if (mb.speedMultiplyer != 0.3f) prevSpeed = mb.speedMultiplyer;
		// Gameplay slows to 0.3 for about 1.2 s, and the speed from before the bombs is put back
		// afterwards; a bomb that goes off while another has slowed the run keeps that speed.
		mb.speedMultiplyer = 0.3f;

		yield return new WaitForSeconds(0.2f);

		// The collider is off after 0.2 s, so only objects touched in that window are affected.
		this.gameObject.GetComponent<Collider2D> ().enabled = false;
		yield return new WaitForSeconds(1f);

		mb.speedMultiplyer = prevSpeed;
		yield return new WaitForSeconds(0.4f);

		Destroy (this.gameObject);
		yield return null;
	}


	private void OnTriggerEnter2D(Collider2D coll){
		if (coll.gameObject.tag == "slider" || coll.gameObject.tag == "slider1" || coll.gameObject.tag == "slider2" || coll.gameObject.tag == "slider3") {
			// The new object gets a 30 by 30 trigger and a gravity-free Rigidbody2D at the bomb's
			// position before BonusLaserPost is added.
			GameObject laserPoster = new GameObject();
			laserPoster.AddComponent<BoxCollider2D>();
			laserPoster.GetComponent<BoxCollider2D>().size = new Vector2(30, 30);
			laserPoster.GetComponent<BoxCollider2D>().isTrigger = true;
			laserPoster.AddComponent<Rigidbody2D>();
			laserPoster.GetComponent<Rigidbody2D>().gravityScale = 0;
			laserPoster.transform.position = this.gameObject.transform.position;
			laserPoster.transform.localPosition = new Vector2(laserPoster.transform.localPosition.x, laserPoster.transform.localPosition.y);
			laserPoster.name = "BonusLaserPost";
			laserPoster.AddComponent<BonusLaserPost> ();

		}

		foreach (var item in StaticParams.list_Tags) {
			if (coll.gameObject.tag == item) {
				Instantiate (effect, new Vector2 (coll.gameObject.transform.position.x, coll.gameObject.transform.position.y), Quaternion.identity);
				Destroy (coll.gameObject);
			}
		}



		if (coll.gameObject.tag == "lightningkill") {
			// The hazard's sibling named "lightning sprite 1_0" under the same parent is removed
			// along with the trigger.
			Destroy(coll.gameObject.transform.parent.transform.FindChild("lightning sprite 1_0").gameObject);
			Destroy (coll.gameObject);
		}
	}
}
