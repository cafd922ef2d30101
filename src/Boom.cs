/*
 * An explosion that destroys the blocks it overlaps in its first frame, replacing low ones with a
 * ground piece from DownBlock and turning sliders into plain blocks through a BonusLaserPost.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Boom : MonoBehaviour {
   public GameObject effect;
	public GameObject one;
	public GameObject[] DownBlock;
   public bool AllTru;
   private bool go;
   
	void Start () {
      // The collider is turned off at the end of the first frame, so only contacts found before
      // then count.
      StartCoroutine(TurnOffColl());
	}
    IEnumerator TurnOffColl(){
      yield return new WaitForEndOfFrame();
            GetComponent<Collider2D>().enabled=false;
    }
	void Update () {
    // With AllTru set, the first time this object is below y -2 it spawns one DownBlock at y -2.8;
    // go blocks repeats until BoomM clears it.
    if(AllTru){
    if(!go){
    if(transform.position.y<-2){
            // Random.Range(0,2) picks index 0 or 1, so DownBlock needs at least two entries.
            Instantiate(DownBlock[Random.Range(0,2)], new Vector2(transform.position.x,-2.8f), Quaternion.identity);
            go=true;
            }
            }
    }
	}
	void OnTriggerEnter2D(Collider2D coll){
    if(coll.tag=="0"){
            Destroy(coll.gameObject);
            }
			// These tags get a ground piece only when they were below y -2.
			if(coll.tag=="Double" || coll.tag=="DoubleTwo" || coll.tag=="shield" || coll.tag=="pusher"){
            Destroy(coll.gameObject);
            if(coll.gameObject.transform.position.y<-2){
            Instantiate(DownBlock[Random.Range(0,2)], new Vector2(coll.gameObject.transform.position.x,-2.8f), Quaternion.identity);
            }
            }
            // Tags "1" and "2" always get a ground piece at their x.
            if(coll.tag=="1"){
            Destroy(coll.gameObject);
            Instantiate(DownBlock[Random.Range(0,2)], new Vector2(coll.gameObject.transform.position.x,-2.8f), Quaternion.identity);
            }
            if(coll.tag=="2"){
            Destroy(coll.gameObject);
            Instantiate(DownBlock[Random.Range(0,2)], new Vector2(coll.gameObject.transform.position.x,-2.8f), Quaternion.identity);
            }
                       // A slider hit places a 30 by 30 BonusLaserPost trigger at this position,
                       // covering nearby sliders as well.
                       if(coll.gameObject.tag=="slider" || coll.gameObject.tag=="slider1" || coll.gameObject.tag=="slider2" || coll.gameObject.tag=="slider3"){
             var laser=new GameObject();
						laser.AddComponent<BoxCollider2D>();
						laser.GetComponent<BoxCollider2D>().size=new Vector2(30,30);
						laser.GetComponent<BoxCollider2D>().isTrigger=true;
						laser.AddComponent<Rigidbody2D>();
						laser.GetComponent<Rigidbody2D>().gravityScale=0;
						laser.transform.position=gameObject.transform.position;
						laser.transform.localPosition=new Vector2(laser.transform.localPosition.x,laser.transform.localPosition.y);
					    laser.name="BonusLaserPost";
						laser.AddComponent<BonusLaserPost>();

         }
	}
   /// <summary>
   /// Destroys one and clears go, letting Update spawn another ground piece.
   /// </summary>
   public void BoomM(){
      Destroy(one);
      go=false;
   }
   public void Effects(){
   Instantiate(effect, new Vector2(gameObject.transform.position.x,gameObject.transform.position.y), Quaternion.identity);   
   }
}
