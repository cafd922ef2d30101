/*
 * A trigger that lives 0.4 seconds and replaces each slider it touches with a random simple block
 * under the same parent.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class BonusLaserPost : MonoBehaviour {
	void Start () {
      StartCoroutine(Hide());
	}
   IEnumerator Hide(){
      yield return new WaitForSeconds(0.4f);
      Destroy(gameObject);
      yield return null;
   }
	// Update is called once per frame
	void Update () {
		
	}
    void OnTriggerEnter2D(Collider2D coll){
         if(coll.gameObject.tag=="slider" || coll.gameObject.tag=="slider1" || coll.gameObject.tag=="slider2" || coll.gameObject.tag=="slider3"){
            // The int Random.Range excludes its maximum, so any index from 0 to Length-1 can be
            // chosen.
            var go = (GameObject)Instantiate(Resources.Load(StaticParams.list_SimplePlocks[Random.Range(0,StaticParams.list_SimplePlocks.Length)]),coll.transform.position,Quaternion.identity);
            go.transform.parent = coll.gameObject.transform.parent;
            if(coll.gameObject.transform.position.y<-2){
               // Below y -2, one of flow1 to flow3 is also placed at y -2.8.
               Instantiate(Resources.Load("Blocks/flow"+Random.Range(1,4).ToString()), new Vector2(coll.gameObject.transform.position.x,-2.8f), Quaternion.identity);
            }
              Destroy(coll.gameObject);
         }
    }
}
