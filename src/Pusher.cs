/*
 * rigt and left are counters that Pusher_Right and Pusher_left increment. On destroy, if
 * isPusherFallOnGround is set, it spawns Controller.nulls[0] or [1] at trGrassPosition under this
 * object's parent.
 */
using UnityEngine;

public class Pusher : MonoBehaviour {

	public int rigt;
	public int left;
	public GameObject GOright;
	public GameObject GOleft;
	public bool isPusherFallOnGround;
	public Vector3 trGrassPosition;
	void OnDestroy() {
		if (isPusherFallOnGround){
			GameObject grass = (GameObject)Instantiate (GameObject.Find ("Controller").GetComponent<Controller> ().nulls [UnityEngine.Random.Range(0,2)], trGrassPosition, Quaternion.identity);
			grass.transform.parent = gameObject.transform.parent;}
	}
	
}
