using UnityEngine;

/// <summary>
/// Sits on "background" and moves the run: the robot and the camera ride on it. It moves right by
/// speed x speedMultiplyer per second while startmove is set.
/// </summary>
public class moveblock : MonoBehaviour {

	public static float speed = 5f;
	public static bool start;
	public static bool startmove;
	public static bool dead;
	public static GameObject EndMenu_tempS;

	public GameObject EndMenu_temp;
	public float speedMultiplyer = 1;
	public int counterInstantBlocks;

	// Copies the Inspector reference into the static before any Start reads it.
	void Awake () {
		EndMenu_tempS = EndMenu_temp;
	}

	void Start () {
		start = true;
	}

	void Update () {
		if (startmove) {
			transform.Translate (speed * speedMultiplyer * Time.deltaTime, 0, 0);
		}
	}
}
