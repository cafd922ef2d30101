/*
 * Takes a collected bonus through to its use. RefreshButtons receives the picked-up object, Update
 * pulls it toward this object's local origin each frame, and ShowButton waits for it to arrive,
 * destroys it and shows the activate button with the matching icon. A trigger contact from a
 * collider named TouchPoint1 or TouchPoint2 then calls UseBonus, which starts the effect for the
 * stored name and hides both buttons again. currentBonus links these steps and holds one bonus
 * name at a time.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class BonusActivator : MonoBehaviour {
   /// <summary>
   /// Objects being pulled toward this object's local origin; Update drops destroyed entries and
   /// ShowButton removes those that have arrived.
   /// </summary>
   private List<Transform> list_objectsToLerp = new List<Transform>();

   /// <summary>
   /// Set by RefreshButtons, read by ShowButton and UseBonus, and emptied by UseBonus after each
   /// activation.
   /// </summary>
   private string currentBonus;

   private BallTriggers playerBallTriggers;

   /// <summary>
   /// Loads a sprite by prefab name and sprite name; Start points it at
   /// StaticParams.GetSpriteFromMultiple.
   /// </summary>
   private delegate Sprite DelMultipleSprite(string namePrefab,string nameSprite);
   private DelMultipleSprite delMultipleSprite;

   private GameObject goButtonBase;
   private GameObject goButtonActivate;
   private GameObject freezeAnimation;

   private GameObject goBushes;
   private GameObject goHills;
   private GameObject goClouds;

   private GameObject goSourceLaserEffect;
   private GameObject goSourceShield;
   private GameObject goSourceBomb;



   private void Start () {
      delMultipleSprite = StaticParams.GetSpriteFromMultiple;
      goButtonBase=GameObject.Find("ButtonBase");
      goButtonActivate=GameObject.Find("BonusActivationButton");
      // Both buttons start hidden until a bonus is collected.
      goButtonBase.SetActive(false);
      goButtonActivate.SetActive(false);
      StartCoroutine(Pos());
   }

   /// <summary>
   /// Waits 0.9 s, then puts this object at the left screen edge at 62% of screen height, moved
   /// right by 0.7 of its collider's width.
   /// </summary>
   IEnumerator Pos(){
      yield return new WaitForSeconds(0.9f);
      Vector3 pos=Camera.main.ScreenToWorldPoint(new Vector3(0,Screen.height*0.62f,0));
      transform.position=new Vector3(pos.x+GetComponent<Collider2D>().bounds.size.x*0.7f,pos.y,transform.position.z);
   }

   private void Awake (){
      freezeAnimation=GameObject.Find("FreezeAnimation");
      goBushes=GameObject.Find("bushes");
      goHills=GameObject.Find("hills");
      goClouds=GameObject.Find("clouds");

      goSourceLaserEffect=Resources.Load("Bonuses/Laser_effect") as GameObject;
      goSourceShield=Resources.Load("BonusShield") as GameObject;
      goSourceBomb=Resources.Load("BonusBomb") as GameObject;
   }

   private void Update () {
      if(list_objectsToLerp.Count!=0){
         foreach(Transform i in list_objectsToLerp){
            if(i){
               // Each frame covers a deltaTime*3 share of the remaining distance, about 5% at 60
               // fps, so the object only approaches zero; ShowButton therefore accepts x below
               // 0.01 as arrival.
               i.transform.localPosition=Vector2.Lerp(i.transform.localPosition,Vector2.zero,Time.deltaTime*3);
            }else{
               // The break stops the foreach right after the list changes, so at most one
               // destroyed entry is removed per frame.
               list_objectsToLerp.Remove(i);
               break;
            }
         }
      }
   }

   /// <summary>
   /// Any name, including an empty or unknown one, still hides both buttons and clears the stored
   /// bonus.
   /// </summary>
   private void UseBonus(string _bonus){
      switch(_bonus){
         case "FreezeTime":
                        SoundController.Play(AuType.bonusFreezeTime);
                        StartCoroutine(FreezeTime());
                        break;

         case "Bomb":
                        SoundController.Play(AuType.bonusBomb);
                        var mainCam=GameObject.Find("Main Camera"); 
        	            var bonusBomb=Instantiate(goSourceBomb,mainCam.transform.position,Quaternion.identity) as GameObject;
						// Parenting to the camera keeps the bomb moving with the view.
						bonusBomb.transform.parent=mainCam.transform;
                        break;

         case "Laser":
                        SoundController.Play(AuType.bonusLaser);
                        var target=GameObject.FindGameObjectWithTag("Player");
						// Builds a zero-gravity 0.1 by 0.1 trigger as a child of the player, which
						// BonusLaser then drives forward.
						var laser=new GameObject();
						laser.transform.parent=target.transform;
						laser.AddComponent<BoxCollider2D>();
						laser.GetComponent<BoxCollider2D>().size=new Vector2(0.1f,0.1f);
						laser.GetComponent<BoxCollider2D>().isTrigger=true;
						laser.AddComponent<Rigidbody2D>();
						laser.GetComponent<Rigidbody2D>().gravityScale=0;
						laser.transform.localPosition=Vector2.zero;
						// Resetting to zero first makes the result exactly (5, 1) from the player.
						laser.transform.localPosition=new Vector2(laser.transform.localPosition.x+5,laser.transform.localPosition.y+1);
						laser.name="BonusLaser";
						laser.AddComponent<BonusLaser>();
						var effect=Instantiate(goSourceLaserEffect,target.transform.position,Quaternion.identity) as GameObject;
						effect.transform.parent=target.transform;
						// The laser effect sits at (0.65, 1.3) relative to the player and follows
						// it.
						effect.transform.localPosition=new Vector2(0.65f,1.3f);
                        break;

         case "Shield":
                        SoundController.Play(AuType.bonusShield);
                        var targetSh=GameObject.FindGameObjectWithTag("Player");
        	            var bonus=Instantiate(goSourceShield,targetSh.transform.position,Quaternion.identity) as GameObject;
                        bonus.transform.parent=targetSh.transform;
                        break;
      default:
      break;
      }
      goButtonActivate.SetActive(false);
      goButtonBase.SetActive(false);
      currentBonus=string.Empty;
   }


   /// <summary>
   /// Disables every collider on the collected object so it raises no more triggers, removes its
   /// gravity, and parents it here so its local position counts from this object, which Update
   /// pulls toward zero.
   /// </summary>
   public void RefreshButtons(string _bonus,Transform _transObject){
      currentBonus=_bonus;
      foreach(var col in _transObject.gameObject.GetComponents<Collider2D>()){
         col.enabled=false;
      }
      _transObject.gameObject.GetComponent<Rigidbody2D>().gravityScale=0;
      _transObject.gameObject.transform.parent=this.gameObject.transform;
      list_objectsToLerp.Add(_transObject.gameObject.transform);
      StartCoroutine(ShowButton(_bonus,_transObject));
   }


/// <summary>
/// Shows the base button at once, then polls every 0.1 s; an object coming from positive local x is
/// destroyed once x drops below 0.01, while one with negative local x passes on the first poll.
/// </summary>
private IEnumerator ShowButton(string _currentBonus,Transform _transObject){
  goButtonBase.SetActive(true);
  while(true){
      yield return new WaitForSeconds(0.1f);
      if(_transObject){
          if(_transObject.localPosition.x<0.01f){
             list_objectsToLerp.Remove(_transObject);
             Destroy(_transObject.gameObject);
             break;
          }
          }
  }
   // The icon follows the field currentBonus at arrival time; a name not listed keeps the button's
   // previous sprite.
   switch(currentBonus){
      case "FreezeTime":
                          goButtonActivate.GetComponent<SpriteRenderer>().sprite = delMultipleSprite("spriteSkills","freeze");
                          break;
      case "Bomb":
                          goButtonActivate.GetComponent<SpriteRenderer>().sprite = delMultipleSprite("spriteSkills","bomb");
                          break;
      case "Laser":
                          goButtonActivate.GetComponent<SpriteRenderer>().sprite = delMultipleSprite("Bonuses/laser_Icon","laser_Icon_1");
                          break;
      case "Shield":
                          goButtonActivate.GetComponent<SpriteRenderer>().sprite = delMultipleSprite("spriteSkills","shield");
                          break;
   }
   goButtonActivate.SetActive(true);
   yield return null;
}

   IEnumerator FreezeTime(){
       // The player's BallTriggers is looked up once and cached.
       if(!playerBallTriggers){
       playerBallTriggers=GameObject.FindGameObjectWithTag("Player").GetComponent<BallTriggers>();
       }
      
      // For 3 seconds the player's Dead2 bool is on, the static moveblock flags mark movement
      // stopped, and the bush, hill and cloud animators are off; afterwards each is set back.
      playerBallTriggers.animRobot.SetBool("Dead2",true);
      moveblock.startmove=false;
      moveblock.dead=true;

      freezeAnimation.GetComponent<SpriteRenderer>().enabled=true;
      freezeAnimation.GetComponent<Animator>().enabled=true;
      freezeAnimation.GetComponent<Animator>().Play("icing");

      goBushes.GetComponent<Animator>().enabled=false;
      goHills.GetComponent<Animator>().enabled=false;
      goClouds.GetComponent<Animator>().enabled=false;

      yield return new WaitForSeconds(3);

      freezeAnimation.GetComponent<Animator>().Play("icing_end");
      goBushes.GetComponent<Animator>().enabled=true;
      goHills.GetComponent<Animator>().enabled=true;
      goClouds.GetComponent<Animator>().enabled=true;
      playerBallTriggers.animRobot.SetBool("Dead2",false);
      moveblock.startmove=true;
      moveblock.dead=false;
   }

   void OnTriggerEnter2D(Collider2D coll){
      if(coll.name=="TouchPoint1" || coll.name=="TouchPoint2"){
         UseBonus(currentBonus);
      }
   }
}
