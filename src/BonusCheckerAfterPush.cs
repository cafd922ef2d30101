/*
 * Destroys this object's parent when its trigger touches a collider whose tag is in
 * StaticParams.list_Tags.
 */
using UnityEngine;

public class BonusCheckerAfterPush : MonoBehaviour {
   private GameObject go;
	void Start () {
		
	}
    void OnTriggerEnter2D(Collider2D coll){
       foreach(var i in StaticParams.list_Tags){
       if(coll.tag==i){
       Destroy(gameObject.transform.parent.gameObject);
       }
       }
   }
}
