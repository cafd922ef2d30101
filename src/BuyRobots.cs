using UnityEngine;
/// <summary>
/// Holds GUI styles assigned in the Inspector and has no behaviour of its own.
/// </summary>
public class BuyRobots : MonoBehaviour {
    public GUIStyle style;
    public GUIStyle star;
   public GUIStyle gold;
   public GUIStyle starText;
   public GUIStyle goldText;
   private float x;
   private float x1;
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	}
}
