/*
 * On a click, spawns GlobalGO.Seffect at the object, and GlobalGO.SNulls at the object's x and a
 * fixed y, then destroys the object.
 */
using UnityEngine;

public class Touch : MonoBehaviour {

	void OnMouseDown(){
		Debug.Log ("ss");
		Instantiate(GlobalGO.Seffect, new Vector2(transform.position.x, transform.position.y), Quaternion.identity);
		Instantiate(GlobalGO.SNulls, new Vector2(transform.position.x, -2.815f), Quaternion.identity);
		Destroy(gameObject);
	}
}
