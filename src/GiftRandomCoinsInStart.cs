/*
 * Offers a daily coin gift when the scene first opens. Two seconds in, Laucher blocks other
 * buttons, shows the table and picks the prize from the range for how many times it was shown
 * today. The table's event calls StartRandom, which shows the take button and a random number that
 * Update keeps changing. At 4.5 s, StopRandom freezes the text on the real prize. Taking it saves
 * the coins, sets isGamePlayNow so later loads skip the gift, and re-enables other buttons a
 * second later.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class GiftRandomCoinsInStart : MonoBehaviour {

	public static bool isGamePlayNow;
    public static bool canUseOtherButtons = true;

	private int money;
	private int randomCoinsToGet;

	public int[] masMinValueToGet;
	public int[] masMaxValueToGet;

	public GameObject goTableWithAnim;
	public GameObject goButtonTakeBonus;

	public Text textGiftCoins;

	/// <summary>
	/// The date is read once, when the component is created, so the day key stays fixed for this
	/// instance.
	/// </summary>
	private System.DateTime dt = System.DateTime.Now;

	private bool isVisualTextRandom = true; 

    void Awake()
    {
        goTableWithAnim.SetActive(false);
        goButtonTakeBonus.SetActive(false);
        textGiftCoins.gameObject.SetActive(false);
    }

	void Start () 
    {
		money = PlayerPrefs.GetInt ("money");  
		textGiftCoins.fontSize = Screen.width / 21;
		goButtonTakeBonus.GetComponent<Button>().onClick.AddListener (() => 
		{
			isGamePlayNow = true;
			GetCoins ();
		});

		if (!isGamePlayNow) 
		{
			StartCoroutine (Laucher ());
			StartCoroutine (StopRandom ());
		}
	}

	void Update () 
	{
		if (isVisualTextRandom) 
		{
			// The integer Range excludes its maximum, so the placeholder runs from 10 to 98.
			textGiftCoins.text = UnityEngine.Random.Range (10, 99).ToString ();
		}
	}

	IEnumerator Laucher()
	{
		yield return new WaitForSeconds (2f);

        canUseOtherButtons = false;
        goTableWithAnim.SetActive (true);

        int k = dt.DayOfYear;
		// Today's show count is stored under the day-of-year number as the key, for example "45".
		int timesShownToday = PlayerPrefs.GetInt (k.ToString ());

		// Counts 0 to 8 pick the matching pair of ranges, and any higher count reuses pair 8, so
		// both arrays need at least nine entries. For example, a count of 12 draws from index 8.
		// The maximum is excluded from the draw.
		switch(timesShownToday)
		{
		case 0:
			randomCoinsToGet = UnityEngine.Random.Range(masMinValueToGet[0], masMaxValueToGet[0]);
			break;
		case 1:
			randomCoinsToGet = UnityEngine.Random.Range(masMinValueToGet[1], masMaxValueToGet[1]);
			break;
		case 2:
			randomCoinsToGet = UnityEngine.Random.Range(masMinValueToGet[2], masMaxValueToGet[2]);
			break;
		case 3:
			randomCoinsToGet = UnityEngine.Random.Range(masMinValueToGet[3], masMaxValueToGet[3]);
			break;
		case 4:
			randomCoinsToGet = UnityEngine.Random.Range(masMinValueToGet[4], masMaxValueToGet[4]);
			break;
		case 5:
			randomCoinsToGet = UnityEngine.Random.Range(masMinValueToGet[5], masMaxValueToGet[5]);
			break;
		case 6:
			randomCoinsToGet = UnityEngine.Random.Range(masMinValueToGet[6], masMaxValueToGet[6]);
			break;
		case 7:
			randomCoinsToGet = UnityEngine.Random.Range(masMinValueToGet[7], masMaxValueToGet[7]);
			break;
		case 8:
			randomCoinsToGet = UnityEngine.Random.Range(masMinValueToGet[8], masMaxValueToGet[8]);
			break;
		default:
			randomCoinsToGet = UnityEngine.Random.Range(masMinValueToGet[8], masMaxValueToGet[8]);
			break;
		}

		k = dt.DayOfYear;
		// The count is incremented as soon as the table appears, whether or not the gift is taken.
		PlayerPrefs.SetInt (k.ToString (), PlayerPrefs.GetInt (dt.DayOfYear.ToString ()) + 1);

		yield return null;
	}

	public void StartRandom()
	{
		textGiftCoins.gameObject.SetActive (true);
		isVisualTextRandom = true;
		goButtonTakeBonus.SetActive (true);
	}

	IEnumerator StopRandom()
	{
		yield return new WaitForSeconds (4.5f);	
		// Clearing the flag stops Update from overwriting the text, so the final value written
		// below stays.
		isVisualTextRandom = false;
		yield return new WaitForEndOfFrame ();
		textGiftCoins.text = randomCoinsToGet.ToString ();
		yield return null;
	}

	private void GetCoins()
	{
		// Coins are added to the balance read in Start and saved right away.
		money += randomCoinsToGet;
		PlayerPrefs.SetInt ("money", money);
		PlayerPrefs.Save ();
		goTableWithAnim.GetComponent<Animator>().Play("Bonus_table_close");
		goButtonTakeBonus.SetActive (false);
		textGiftCoins.gameObject.SetActive (false);
        StartCoroutine(CanUseOtherButtons());
    }

    IEnumerator CanUseOtherButtons()
    {
        yield return new WaitForSeconds(1);
        canUseOtherButtons = true;
    }
}
