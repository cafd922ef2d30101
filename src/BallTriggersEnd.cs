/*
 * Destroys the assigned Dest object when a collider tagged "ball" enters.
 */
using UnityEngine;

public class BallTriggersEnd : MonoBehaviour {

	public GameObject Dest;

	void OnTriggerEnter2D(Collider2D other){

		if (other.tag == "ball") {
			Destroy(Dest);
		}
	}

}
