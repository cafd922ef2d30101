/*
 * Forwards each trigger entry to the parent's Controller, flagged as the first touch point only
 * when this object is named TouchPoint1.
 */
using UnityEngine;

public class TouchPointController : MonoBehaviour {

	bool _isFirstTouch;

	void OnTriggerEnter2D(Collider2D coll){
		
		if(gameObject.name == "TouchPoint1") 
		{
			_isFirstTouch = true;

		}else 
		{
			_isFirstTouch = false;
		}
		gameObject.transform.parent.GetComponent<Controller>().OnTriggerCommon(coll, _isFirstTouch);
	}
}
