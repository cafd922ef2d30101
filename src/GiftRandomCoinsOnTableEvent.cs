using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Passes the table's Done call on to the linked gift component, which reveals the number and the
/// take button.
/// </summary>
public class GiftRandomCoinsOnTableEvent : MonoBehaviour {

	public GiftRandomCoinsInStart giftRandomCoinsInStart;

	void Done()
	{
        giftRandomCoinsInStart.StartRandom ();
	}
}
