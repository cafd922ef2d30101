/*
 * Sells in-game goods through OpenIAB on the Google store and writes each successful purchase into
 * PlayerPrefs. Start maps every SKU and then starts billing. Awake and OnDestroy attach and detach
 * the billing event handlers. Taps on named colliders, or outside calls to SwitchPurchase, choose
 * a product and start a purchase. The SKU field is shared state: SwitchPurchase records the
 * requested product there, and OnPurchaseSucceded grants goods only when the store's reported SKU
 * matches it. Robot 4 is the exception, because it is paid from the saved coin balance instead of
 * the store.
 */
using UnityEngine;
using UnityEngine.UI;
using OnePF;

public class ShopCoinsController : MonoBehaviour {

	public const string googleKey = "YOUR_GOOGLE_PLAY_PUBLIC_KEY";

	/// <summary>
	/// Holds the product most recently requested. Start leaves it as "rob4", and each buying branch
	/// of SwitchPurchase overwrites it before calling Buy so that the success handler can match it.
	/// </summary>
	private string SKU;
	private string robotNumber;
	/// <summary>
	/// Set on every SwitchPurchase call, and read after a successful purchase to decide whether the
	/// level-pack unlock step runs.
	/// </summary>
	private bool isInLevelsCall;

	void Start () {

		SKU = "remove_ads";
		OpenIAB.mapSku(SKU, OpenIAB_Android.STORE_GOOGLE, SKU);

		SKU = "star_5";
		OpenIAB.mapSku(SKU, OpenIAB_Android.STORE_GOOGLE, SKU);

		SKU = "star_10";
		OpenIAB.mapSku(SKU, OpenIAB_Android.STORE_GOOGLE, SKU);

		SKU = "star_20";
		OpenIAB.mapSku(SKU, OpenIAB_Android.STORE_GOOGLE, SKU);

		SKU = "coin_50";
		OpenIAB.mapSku(SKU, OpenIAB_Android.STORE_GOOGLE, SKU);

		SKU = "coin_100";
		OpenIAB.mapSku(SKU, OpenIAB_Android.STORE_GOOGLE, SKU);

		SKU = "coin_500";
		OpenIAB.mapSku(SKU, OpenIAB_Android.STORE_GOOGLE, SKU);

		SKU = "rob1";
		OpenIAB.mapSku(SKU, OpenIAB_Android.STORE_GOOGLE, SKU);

		SKU = "rob2";
		OpenIAB.mapSku(SKU, OpenIAB_Android.STORE_GOOGLE, SKU);

		SKU = "rob3";
		OpenIAB.mapSku(SKU, OpenIAB_Android.STORE_GOOGLE, SKU);

		SKU = "rob4";
		OpenIAB.mapSku(SKU, OpenIAB_Android.STORE_GOOGLE, SKU);

		// Every SKU is mapped to the same Google store id above, and init is called only after all
		// the mappings and the store key are registered.
		Options options = new Options();
		options.storeKeys.Add(OpenIAB_Android.STORE_GOOGLE, googleKey);
		OpenIAB.init(options);
	}

	void Update () {

	if (Input.GetMouseButtonUp(0))
		{
			// A 2D raycast with zero direction acts as a point test at the touch position. The
			// name of the collider it hits becomes the product name, and isInLevelsCall is passed
			// as false.
			RaycastHit2D hit = Physics2D.Raycast(Camera.main.ScreenToWorldPoint(Input.mousePosition), Vector2.zero);

			if(hit.collider != null){
				
				SwitchPurchase(hit.collider.name, false);
			}
		}
	}

	private void Awake()
	{
		// These are static events, so each instance subscribes here and unsubscribes in OnDestroy;
		// this stops callbacks from reaching a destroyed controller.
		OpenIABEventManager.billingSupportedEvent 			+= OnBillingSupported;
		OpenIABEventManager.billingNotSupportedEvent 		+= OnBillingNotSupported;
		OpenIABEventManager.purchaseSucceededEvent 			+= OnPurchaseSucceded;
		OpenIABEventManager.purchaseFailedEvent 			+= OnPurchaseFailed;
		OpenIABEventManager.consumePurchaseSucceededEvent 	+= OnConsumePurchaseSucceeded;
		OpenIABEventManager.consumePurchaseFailedEvent 		+= OnConsumePurchaseFailed;
		OpenIABEventManager.transactionRestoredEvent 		+= OnTransactionRestored;
		OpenIABEventManager.restoreSucceededEvent 			+= OnRestoreSucceeded;
		OpenIABEventManager.restoreFailedEvent 				+= OnRestoreFailed;
	}

	private void OnDestroy()
	{
		// Remove event handlers
		OpenIABEventManager.billingSupportedEvent 			-= OnBillingSupported;
		OpenIABEventManager.billingNotSupportedEvent 		-= OnBillingNotSupported;
		OpenIABEventManager.purchaseSucceededEvent 			-= OnPurchaseSucceded;
		OpenIABEventManager.purchaseFailedEvent 			-= OnPurchaseFailed;
		OpenIABEventManager.consumePurchaseSucceededEvent 	-= OnConsumePurchaseSucceeded;
		OpenIABEventManager.consumePurchaseFailedEvent 		-= OnConsumePurchaseFailed;
		OpenIABEventManager.transactionRestoredEvent 		-= OnTransactionRestored;
		OpenIABEventManager.restoreSucceededEvent 			-= OnRestoreSucceeded;
		OpenIABEventManager.restoreFailedEvent 				-= OnRestoreFailed;
	}
	/// <summary>
	/// Turns a button name into an SKU and starts the purchase. Names that are not listed do
	/// nothing, but isInLevelsCall is still stored.
	/// </summary>
	public void SwitchPurchase(string _purchaseName, bool _isInLevelsCall){

		isInLevelsCall = _isInLevelsCall;

		switch(_purchaseName){

			case "star5":
				SKU = "star_5";
				Buy("star_5");
				break;

			case "star10":
				SKU = "star_10";
				Buy("star_10");
				break;

			case "star20":
				SKU = "star_20";
				Buy("star_20");
				break;

			case "Coin50":
				SKU = "coin_50";
				Buy("coin_50");
				break;

			case "Coins100":
				SKU = "coin_100";
				Buy("coin_100");
				break;

			case "Coins500":
				SKU = "coin_500";
				Buy("coin_500");
				break;

			case "AD":
				// GetInt returns 0 when the key is absent, so remove-ads can be bought until a
				// successful purchase sets the key to 1.
				if (PlayerPrefs.GetInt("remove_ads") == 0)
				{
					SKU = "remove_ads";
					Buy("remove_ads");
				}
			break;

			case "ButtonBuyRobot":
				robotNumber = Menu.numberActiveRobot.ToString();

				// Robot 4 is paid from saved coins at list_price[4]. For example, money 3000 and a
				// price of 2000 leaves 1000 and marks robot_4 as owned. With too few coins,
				// nothing happens.
				if(robotNumber == "4"){

					int haveBucks = PlayerPrefs.GetInt("money");

					int itemPrice = GameObject.Find("ShopeGoRobots").GetComponent<ShopRobotsController>().list_price[int.Parse(robotNumber)];

					if(haveBucks >= itemPrice){

						PlayerPrefs.SetInt("robot_" + robotNumber, 1);
						PlayerPrefs.SetInt("money", haveBucks -= itemPrice);
						PlayerPrefs.Save();

						GameObject.Find("ShopeGoRobots").GetComponent<ShopRobotsController>().RefreshButton();

						PlayerPrefs.SetInt("RobotStyle", 4);
						Menu.RobotStyle = 4;
					}

				}else{
					
					// The other robots go through the store as "rob" plus their number, for
					// example "rob2", and only while robot_N is 0. ShopRobotsController.Start sets
					// robot_0 to 1.
					if(PlayerPrefs.GetInt("robot_" + robotNumber) == 0){
						SKU = "rob" + robotNumber;
						Buy(SKU);
					}
				}
				break;

		}
	}
	private void Buy(string _sku)
	{	
		Debug.Log("Try to buy " + _sku);
		OpenIAB.purchaseProduct(_sku, string.Empty);
	}

	private void OnBillingSupported() {
		// Queries inventory for whatever the SKU field holds at the moment billing is reported as
		// supported.
		OpenIAB.queryInventory(new []{SKU});
	}

	private void OnBillingNotSupported(string error)
	{
		Debug.Log("Billing not supported: " + error);
	}

	private void OnQueryInventoryFailed(string error)
	{
		Debug.Log("Query inventory failed: " + error);
	}

	private void OnPurchaseSucceded(Purchase purchase)
	{
		// Purchases whose SKU differs from the last requested one grant nothing.
		if (purchase.Sku == SKU)
		{
			switch(SKU){
				case "star_5":
					PlayerPrefs.SetInt("MaxStar", PlayerPrefs.GetInt("MaxStar") + 5);
					PlayerPrefs.Save();
					// Star and coin packs are consumed after the reward is saved so that they can
					// be bought again. The remove_ads and robot purchases are not consumed.
					OpenIAB.consumeProduct(purchase);

					break;

				case "star_10":
					PlayerPrefs.SetInt("MaxStar", PlayerPrefs.GetInt("MaxStar") + 10);
					PlayerPrefs.Save();
					OpenIAB.consumeProduct(purchase);

					break;

				case "star_20":
					PlayerPrefs.SetInt("MaxStar", PlayerPrefs.GetInt("MaxStar") + 20);
					PlayerPrefs.Save();
					OpenIAB.consumeProduct(purchase);

					break;

				case "coin_50":
					// coin_50 adds 1000 to "money", coin_100 adds 2500 and coin_500 adds 5000.
					PlayerPrefs.SetInt("money", PlayerPrefs.GetInt("money") + 1000);
					PlayerPrefs.Save();
					OpenIAB.consumeProduct(purchase);

					break;

				case "coin_100":
					PlayerPrefs.SetInt("money", PlayerPrefs.GetInt("money") + 2500);
					PlayerPrefs.Save();
					OpenIAB.consumeProduct(purchase);

					break;

				case "coin_500":
					PlayerPrefs.SetInt("money", PlayerPrefs.GetInt("money") + 5000);
					PlayerPrefs.Save();
					OpenIAB.consumeProduct(purchase);

					break;

				case "remove_ads":
					PlayerPrefs.SetInt("remove_ads", 1);
					PlayerPrefs.Save();

					break;

				case "rob1":

					// A bought robot is marked as owned, becomes the current style in both
					// PlayerPrefs and Menu, and the robot shop button is refreshed to its select
					// sprite.
					PlayerPrefs.SetInt("robot_1", 1);
					PlayerPrefs.SetInt("RobotStyle", 1);
					PlayerPrefs.Save();

					GameObject.Find("ShopeGoRobots").GetComponent<ShopRobotsController>().RefreshButton();

					Menu.RobotStyle = 1;

					break;

				case "rob2":

					PlayerPrefs.SetInt("robot_2", 1);
					PlayerPrefs.SetInt("RobotStyle", 2);
					PlayerPrefs.Save();

					GameObject.Find("ShopeGoRobots").GetComponent<ShopRobotsController>().RefreshButton();

					Menu.RobotStyle = 2;

					break;

				case "rob3":

					PlayerPrefs.SetInt("robot_3", 1);
					PlayerPrefs.SetInt("RobotStyle", 3);
					PlayerPrefs.Save();

					GameObject.Find("ShopeGoRobots").GetComponent<ShopRobotsController>().RefreshButton();

					Menu.RobotStyle = 3;

					break;

				case "rob4":

					PlayerPrefs.SetInt("robot_4", 1);
					PlayerPrefs.SetInt("RobotStyle", 4);
					PlayerPrefs.Save();

					GameObject.Find("ShopeGoRobots").GetComponent<ShopRobotsController>().RefreshButton();

					Menu.RobotStyle = 4;

					break;

			}

			// For example, MaxStar 30 against NexPack 28 unlocks one more pack and raises NexPack
			// to 56. Otherwise a fresh unlock prompt replaces the old one, which is destroyed
			// after one second in both branches.
			if(isInLevelsCall){
				if (PlayerPrefs.GetInt("MaxStar") >= PlayerPrefs.GetInt("NexPack"))
				{
					PlayerPrefs.SetInt("LvlPacks", PlayerPrefs.GetInt("LvlPacks") + 1);
					GameObject.FindWithTag("UnlockLvl").GetComponent<Animator>().Play("UnlockStart");
					Destroy(GameObject.FindWithTag("UnlockLvl"), 1.0f);
					Instantiate(Menu.sButtonLvls);
					Menu.Packs = PlayerPrefs.GetInt("LvlPacks");
					PlayerPrefs.SetInt("NexPack", PlayerPrefs.GetInt("NexPack") + 28);
				}
				else
				{
					GameObject.FindWithTag("UnlockLvl").GetComponent<Animator>().Play("UnlockStart");
					Destroy(GameObject.FindWithTag("UnlockLvl"), 1.0f);
					GameObject g2 = Instantiate(Menu.sUnlockLvl);
					g2.GetComponent<Animator>().Play("UnlockSt");
				}
			}
		}
	}

	/// <summary>
	/// Failures and restore results are only logged; they make no change to PlayerPrefs.
	/// </summary>
	private void OnPurchaseFailed(int errorCode, string error)
	{
		Debug.Log("Purchase failed: " + error);
	}

	private void OnConsumePurchaseSucceeded(Purchase purchase)
	{
		Debug.Log("Consume purchase succeded: " + purchase.ToString());
	}

	private void OnConsumePurchaseFailed(string error)
	{
		Debug.Log("Consume purchase failed: " + error);
	}

	private void OnTransactionRestored(string sku)
	{
		Debug.Log("Transaction restored: " + sku);
	}


	private void OnRestoreSucceeded()
	{
		Debug.Log("Transactions restored successfully");
	}

	private void OnRestoreFailed(string error)
	{
		Debug.Log("Transaction restore failed: " + error);
	}

	}//* Class end
