/*
 * Each trigger entry by a collider not tagged kill1, startTrigger or DestTrigger increments the
 * Pusher's left and records that object.
 */
using UnityEngine;

public class Pusher_left : MonoBehaviour {

	public GameObject Pusher;
	public GameObject temp_left;
	void OnTriggerEnter2D(Collider2D coll){
		if(coll.tag != "kill1" && coll.tag != "startTrigger" && coll.tag != "DestTrigger"){ // escape catch iskros and Dest
			
			this.Pusher.GetComponent<Pusher>().left++;
			temp_left = coll.gameObject;
		}
	}
	
}
