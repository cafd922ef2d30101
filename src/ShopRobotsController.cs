/*
 * Shows the robot shop's price text and its buy or select button, and saves the chosen robot.
 * OnEnable shows the text at once and the button after 1.8 seconds. RefreshButton sets the sprite
 * and price for Menu.numberActiveRobot. A tap on an owned robot's button saves it as RobotStyle.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class ShopRobotsController : MonoBehaviour {

	public Text textTextRobotsShop;
	public GameObject goButtonBuyRobot;

	public Sprite spriteBuy;
	public Sprite spriteSelect;

	public int[] list_price;

	void OnEnable ()
	{	
		textTextRobotsShop.gameObject.SetActive(true);
		// The font scales with screen height; for example, 1080 pixels gives size 72.
		textTextRobotsShop.fontSize = Screen.height/15;

		StartCoroutine(TurnOn());
	}

	private IEnumerator TurnOn()
	{
		yield return new WaitForSeconds(1.8f);
		goButtonBuyRobot.SetActive(true);
	}

	void OnDisable(){
		// Unity's object check skips the hiding when the Text reference is unassigned or
		// destroyed.
		if(textTextRobotsShop){
			textTextRobotsShop.gameObject.SetActive(false);
			goButtonBuyRobot.SetActive(false);
		}
	}

	private void Start(){
		// Robot 0 is marked as owned on every Start, which keeps it out of the store purchase
		// path.
		PlayerPrefs.SetInt("robot_0", 1);
		PlayerPrefs.Save();

		textTextRobotsShop.gameObject.SetActive(false);
		goButtonBuyRobot.SetActive(false);
	}

	public void RefreshButton(){

		string number = Menu.numberActiveRobot.ToString();

		if(PlayerPrefs.GetInt("robot_" + number) == 0){
			goButtonBuyRobot.GetComponent<SpriteRenderer>().sprite = spriteBuy;

			// Robot 4 is priced in coins to match its coin purchase in ShopCoinsController; the
			// other robots are priced in dollars.
			if(number == "4"){
				textTextRobotsShop.text = "Price: " + list_price[int.Parse(Menu.numberActiveRobot)].ToString() + " coins";
			}else{
				textTextRobotsShop.text = "Price: " + list_price[int.Parse(Menu.numberActiveRobot)].ToString() + "$";
			}

		}else{
			goButtonBuyRobot.GetComponent<SpriteRenderer>().sprite = spriteSelect;

			textTextRobotsShop.text = string.Empty;
		}
	}

	void Update () {
		if (Input.GetMouseButtonUp(0))
		{
			RaycastHit2D hit = Physics2D.Raycast(Camera.main.ScreenToWorldPoint(Input.mousePosition), Vector2.zero);

			if(hit.collider != null){
				if(hit.collider.name == "ButtonBuyRobot" && PlayerPrefs.GetInt("robot_" + Menu.numberActiveRobot) == 1){

					int selectedNumber;
					int.TryParse(Menu.numberActiveRobot, out selectedNumber);

					PlayerPrefs.SetInt("RobotStyle", selectedNumber);
					PlayerPrefs.Save ();

				}
			}
		}
	}
}
