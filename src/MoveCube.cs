using UnityEngine;

public class MoveCube : MonoBehaviour {

	// Use this for initialization
	
	float zero;
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		// zero is never assigned and stays 0, so only x moves.
		transform.Translate (moveblock.speed * Time.deltaTime, zero, zero);
	}
}
