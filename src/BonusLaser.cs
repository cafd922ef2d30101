/*
 * Drives the laser trigger rightward from the player and removes each listed obstacle it touches.
 */
using UnityEngine;

public class BonusLaser : MonoBehaviour {

   private GameObject player;
   
	void Start () {
      player=GameObject.FindGameObjectWithTag("Player");
	}

	// Update is called once per frame
   void Update () {
      // Velocity is set again every frame, holding it at 25 units per second along x.
      GetComponent<Rigidbody2D>().velocity=new Vector2(25,0);
      float dist = Vector2.Distance(player.transform.position, gameObject.transform.position);
      // The laser is removed once it is more than 15 units from the player.
      if(dist>15){
      Destroy(gameObject);
      }
   }

    void OnTriggerEnter2D(Collider2D coll){
               foreach(var i in StaticParams.list_Tags){
       if(coll.gameObject.tag==i){
         // A lightningkill hit also removes the sibling named "lightning sprite 1_0".
         if(coll.gameObject.tag=="lightningkill"){
            Destroy(coll.gameObject.transform.parent.transform.FindChild("lightning sprite 1_0").gameObject);
            Destroy(coll.gameObject);
         }
         // A slider hit adds a 15 by 15 BonusLaserPost trigger 5 units ahead of the player, which
         // swaps sliders for plain blocks.
         if(coll.gameObject.tag=="slider" || coll.gameObject.tag=="slider1" || coll.gameObject.tag=="slider2" || coll.gameObject.tag=="slider3"){
             var laser=new GameObject();
						laser.transform.parent=player.transform;
						laser.AddComponent<BoxCollider2D>();
						laser.GetComponent<BoxCollider2D>().size=new Vector2(15,15);
						laser.GetComponent<BoxCollider2D>().isTrigger=true;
						laser.AddComponent<Rigidbody2D>();
						laser.GetComponent<Rigidbody2D>().gravityScale=0;
						laser.transform.position=player.transform.position;
						laser.transform.localPosition=new Vector2(laser.transform.localPosition.x+5,laser.transform.localPosition.y);
					    laser.name="BonusLaserPost";
						laser.AddComponent<BonusLaserPost>();
           Destroy(coll.gameObject);

         }
            // Every listed tag ends here: the player stops colliding with it, an "effect" spawns
            // at its position, and it is destroyed.
            Physics2D.IgnoreCollision(player.GetComponent<BoxCollider2D>(), coll);
            Instantiate((GameObject)Resources.Load("effect"), new Vector2(coll.gameObject.transform.position.x,coll.gameObject.transform.position.y), Quaternion.identity);
            Destroy(coll.gameObject);

         }
         }
   }

}
