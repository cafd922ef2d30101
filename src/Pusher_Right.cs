/*
 * Each trigger entry by a collider not tagged kill1, startTrigger or DestTrigger increments the
 * Pusher's rigt and records that object.
 */
using UnityEngine;

public class Pusher_Right : MonoBehaviour {

	public GameObject Pusher;
	public GameObject temp_right;
	void OnTriggerEnter2D(Collider2D coll){
		if(coll.tag != "kill1" && coll.tag != "startTrigger" && coll.tag != "DestTrigger"){ // escape catch iskros and Dest

			Pusher.GetComponent<Pusher>().rigt++;
			temp_right = coll.gameObject;
		}
	}
	
}
