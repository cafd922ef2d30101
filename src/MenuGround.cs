/*
 * Once moveblock.start is set, spawns Zero at a fixed point, destroys this object and enables
 * block movement.
 */
using UnityEngine;
using UnityEngine.UI;

public class MenuGround : MonoBehaviour {

	public GameObject Zero;

	void StartGame () {
		if(moveblock.start == true){
			Instantiate(Zero, new Vector2(-8.5f,-2.035f), Quaternion.identity);
			Destroy(gameObject);
			moveblock.startmove = true;
		}

	}
	
}
