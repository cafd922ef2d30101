using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// money and moneyMultiplyer are static, so every instance shares them; money keeps its value when
/// scenes load, and Start puts moneyMultiplyer back to 1, as a doubling ends with its scene.
/// </summary>
public class CoinsGameController : MonoBehaviour {
   private Vector3 nextCoinPosition;
   private GameObject goCoin;
   static public int money = 0;
   public static int moneyMultiplyer = 1;
   private Transform targetPosToLerp;

   private List<GameObject> list_coins = new List<GameObject>();
   private List<GameObject> list_coins_toLerp = new List<GameObject>();
   private int activeCoinsX2;

	void Start () {
      moneyMultiplyer = 1;
      // On the level table no coins spawn and the balance is not loaded.
      if(Menu.menu_status!="LvlTable"){
      goCoin=Resources.Load("Coin") as GameObject;
      nextCoinPosition=new Vector3(15,5,-0.5f);
      StartCoroutine(CheckerDistance());
     money = PlayerPrefs.GetInt("money");
     targetPosToLerp=GameObject.Find("CoinsTargetLerp").transform;
      }
	}
	
	// Update is called once per frame
	void Update () {
      foreach(var i in list_coins_toLerp){
         if(!i){list_coins_toLerp.Remove(i);break;}
         i.transform.position=Vector2.Lerp(i.transform.position,targetPosToLerp.position,Time.deltaTime*3);
         i.transform.localScale=Vector2.Lerp(i.transform.localScale,new Vector2(0.4f,0.4f),Time.deltaTime*3);
         // A coin within 1 unit of the counter is destroyed. Because of break, at most one coin is
         // removed per frame.
         if(Vector2.Distance(i.transform.position,targetPosToLerp.position)<1){
            list_coins_toLerp.Remove(i);
            Destroy(i);
            break;
         }
      }
	}

   /// <summary>
   /// Each coin adds moneyMultiplyer (1, or 2 while doubled) and is saved straight away.
   /// </summary>
   public void GetCoin(Collider2D coll){
      list_coins.Remove(coll.gameObject);
      money+=moneyMultiplyer;
      PlayerPrefs.SetInt("money",money);
      PlayerPrefs.Save();
      list_coins_toLerp.Add(coll.gameObject);
   }
   IEnumerator CheckerDistance(){
      while(true){
         yield return new WaitForSeconds(0.5f);
      // Once this object is within 9 units of the next spawn x, three coins are laid out. Each is
      // 6 to 14 units past the previous one (the integer Range excludes 15) at a height of 2 to 3.
      if(gameObject.transform.position.x>nextCoinPosition.x-9){
                 for (int i = 0; i <3; i++) {
            nextCoinPosition.x+=Random.Range(6,15);
            nextCoinPosition.y=Random.Range(2.0f,3.0f);
            list_coins.Add(Instantiate(goCoin, nextCoinPosition, Quaternion.identity) as GameObject);
         }
      }
      // Coins more than 15 units behind are destroyed, at most one per 0.5 s tick.
      foreach(var i in list_coins){
         if(i.transform.position.x<gameObject.transform.position.x-15){
            Destroy(i);
            list_coins.Remove(i);
            break;
         }
      }
      }
   }

   //БОНУСЫ 
   public void Activate2XCoins(){
      StartCoroutine(DelayActivate2XCoins());
   }

    /// <summary>
    /// The doubling lasts as many seconds as PlayerPrefs "CoinsX2" holds, counted from the last
    /// pickup. A missing key reads as 0.
    /// </summary>
    public IEnumerator DelayActivate2XCoins(){
     moneyMultiplyer=2;
     activeCoinsX2++;
     yield return new WaitForSeconds(PlayerPrefs.GetInt("CoinsX2"));
     if(--activeCoinsX2==0) moneyMultiplyer=1;
     yield return null;
   }

   
}
