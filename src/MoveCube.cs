using UnityEngine;

public class MoveCube : MonoBehaviour {

	// Use this for initialization
	
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		transform.Translate (moveblock.speed * Time.deltaTime, 0, 0);
	}
}
