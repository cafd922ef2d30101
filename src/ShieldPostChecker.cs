/*
 * Probe that destroys itself after one second. Meanwhile it destroys each slider1, slider2 or
 * slider3 object it touches and spawns the Resources "effect" prefab in its place.
 */
using UnityEngine;

public class ShieldPostChecker : MonoBehaviour {
	// Use this for initialization
	void Start () {
		Destroy (this.gameObject, 1);
	}
	
	void OnTriggerEnter2D(Collider2D coll){
		if(coll.gameObject.tag == "slider1" ||coll.gameObject.tag == "slider2" ||coll.gameObject.tag == "slider3"  ){
			Instantiate(Resources.Load("effect") as GameObject,new Vector2(coll.gameObject.transform.position.x,coll.gameObject.transform.position.y), Quaternion.identity);
			Destroy(coll.gameObject);

		}
	}
}
