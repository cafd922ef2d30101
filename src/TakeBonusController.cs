/*
 * Handles bonus pickups. Timed ScoreX2, CoinsX2 and Slow bonuses are parked in a row under the
 * BonusHolder object and removed when their time runs out. FreezeTime, Bomb, Laser and Shield are
 * handed to BonusActivator instead. Update slides the holder and its bonuses into place on each
 * frame. Overlapping Slow bonuses share a counter, so the speed saved by the first one is restored
 * only when the last one expires.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class TakeBonusController : MonoBehaviour {

	/// <summary>
	/// Bonuses currently parked in the holder, in pickup order; each one's index sets its slot.
	/// </summary>
	List<Transform> list_takenBonuses = new List<Transform> ();
	float shiftBetween = 9;
	Transform transformBonusHolder;
	float targetShift;
	int activeSlows;
	float speedBeforeSlow;


	void Start () {
		transformBonusHolder = GameObject.Find ("BonusHolder").transform;
	}

	void Update () {

		if (list_takenBonuses.Count != 0) {

			for (int i = 0; i < list_takenBonuses.Count; i++) {
				
				// This step runs once per listed bonus, so the holder moves toward -(count * 0.03)
				// faster as more bonuses are held. With 3 bonuses the target is -0.09, and slot 2
				// settles at -0.09 * 9 * 2 = -1.62.
				targetShift = Mathf.Lerp (targetShift, -(list_takenBonuses.Count * 0.03f), Time.deltaTime);

				transformBonusHolder.localPosition = new Vector3(targetShift, transformBonusHolder.localPosition.y, transformBonusHolder.localPosition.z);
				
				list_takenBonuses [i].transform.localPosition = Vector3.Lerp (list_takenBonuses [i].transform.localPosition, new Vector3 (transformBonusHolder.localPosition.x * shiftBetween * (i), transformBonusHolder.localPosition.y, transformBonusHolder.localPosition.z), Time.deltaTime * 3f);

				list_takenBonuses [i].transform.localScale = Vector3.Lerp (list_takenBonuses [i].transform.localScale, new Vector3(0.6f,0.6f,1f), Time.deltaTime * 3f);

			}
		}
	}

	public void TakeBonus(GameObject coll)
	{
		
		bool isShownInHolder = false;
		if (coll.tag == "Bonus")
		{
			// The bonus type is the part of the name before the first underscore; a name with no
			// underscore makes Substring throw.
			string str = coll.name.Substring(0,coll.name.IndexOf("_"));
			switch (str)
			{
					case "ScoreX2":
					SoundController.Play(AuType.bonusScoreX2);
					isShownInHolder = true;
					// ScoreX2 and CoinsX2 stay shown for as many seconds as their saved upgrade
					// level.
					StartCoroutine (RemoveBonusFromLerp (coll.gameObject.transform, PlayerPrefs.GetInt("ScoreX2")));
					GameObject.Find("Controller").GetComponent<ScoreController>().ActivateScoreX2();
					break;

				case "CoinsX2":
					SoundController.Play(AuType.bonusCoinsX2);

					isShownInHolder = true;
					StartCoroutine (RemoveBonusFromLerp (coll.gameObject.transform, PlayerPrefs.GetInt("CoinsX2")));
					GameObject.Find("background").GetComponent<CoinsGameController>().Activate2XCoins();
					break;
				case "Slow":
					isShownInHolder = true;
					SoundController.Play(AuType.bonusSlow);

					int DelayTimeSlow = 0;

					// Upgrade levels 1 to 7 give 10 to 23 seconds. Any other level leaves 0, so
					// the bonus is removed and the speed is restored after a zero-second wait.
					switch(PlayerPrefs.GetInt("Slow")){
						case 1: 
							DelayTimeSlow = 10;
							break;
						case 2: 
							DelayTimeSlow = 13;
							break;
						case 3: 
							DelayTimeSlow = 15;
							break;
						case 4: 
							DelayTimeSlow = 17;
							break;
						case 5: 
							DelayTimeSlow = 19;
							break;
						case 6: 
							DelayTimeSlow = 21;
							break;
						case 7: 
							DelayTimeSlow = 23;
							break;
					}	

					moveblock Scr = GameObject.Find("background").GetComponent<moveblock>();

					// Only the first of several overlapping Slows saves the speed. Each Slow
					// lowers the multiplier by 1, with a floor of 0.6: for example, 2.5 becomes
					// 1.5, and a second Slow then gives 0.6.
					if (activeSlows++ == 0) speedBeforeSlow = Scr.speedMultiplyer;

					Scr.speedMultiplyer -= 1;
					if(Scr.speedMultiplyer < 0.6f){ 
						Scr.speedMultiplyer = 0.6f;
					}
				
					StartCoroutine (RemoveBonusFromLerp (coll.gameObject.transform, DelayTimeSlow));
					StartCoroutine(ReturnPlayerSpeed(DelayTimeSlow, speedBeforeSlow));
					break;
				case "FreezeTime":
					isShownInHolder = false;
					GameObject.Find("BonusActivation").GetComponent<BonusActivator>().RefreshButtons("FreezeTime", coll.gameObject.transform);
					break;
				case "Bomb":
					isShownInHolder = false;
					GameObject.Find("BonusActivation").GetComponent<BonusActivator>().RefreshButtons("Bomb", coll.gameObject.transform);
					break;
				case "Laser":
					isShownInHolder = false;
					GameObject.Find("BonusActivation").GetComponent<BonusActivator>().RefreshButtons("Laser", coll.gameObject.transform);
					break;
				case "Shield":
					isShownInHolder = false;
					GameObject.Find("BonusActivation").GetComponent<BonusActivator>().RefreshButtons("Shield", coll.gameObject.transform);
					break;
				default: 
					break;
			}

			//add to our list

			if(isShownInHolder) {
				// Turning off the colliders and gravity stops a parked bonus from being picked up
				// again or falling while it moves into its slot.
				foreach (var _colider in coll.gameObject.GetComponents<Collider2D> ()) {
					_colider.enabled = false;
				}

				coll.gameObject.GetComponent<Rigidbody2D>().gravityScale = 0;

				coll.gameObject.transform.parent = transformBonusHolder.transform;

				list_takenBonuses.Add (coll.gameObject.transform);
			}
		}
	}

	private IEnumerator RemoveBonusFromLerp(Transform _transObject, int _delay)
	{
		yield return new WaitForSeconds(_delay);
		list_takenBonuses.Remove(_transObject);
		Destroy(_transObject.gameObject);
	}

	IEnumerator ReturnPlayerSpeed(int _delay, float _defaultSpeed)
	{
		yield return new WaitForSeconds(_delay);
		// The speed is restored only when the last active Slow expires.
		if (--activeSlows == 0) GameObject.Find("background").GetComponent<moveblock>().speedMultiplyer = _defaultSpeed;
	}
}
