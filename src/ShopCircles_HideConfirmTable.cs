using UnityEngine;

/// <summary>
/// Hides the confirm panel and brings back the level text that the Buy click hid. Hide is the
/// animation event at the end of ConfirmAnim_end.
/// </summary>
public class ShopCircles_HideConfirmTable : MonoBehaviour {
   
   void Hide ()
   {
        gameObject.SetActive (false);
       
        // Needs an active object named "ShopCircles" that carries the controller.
        GameObject.Find("ShopCircles").GetComponent<ShopCirclesController>().textBonusShopLevel.gameObject.SetActive(true);
    }

}
