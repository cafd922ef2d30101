/*
 * Sets up the game scene. Start spawns the chosen robot under the camera and holds bushes and
 * hills still while clouds drift slowly. The "startplay" clip then calls StartPlay, which moves
 * the robot to the background and starts the parallax and movement. The static StarTutorial and
 * EndTutorial pause and resume the same layers, the robot animator and moveblock.startmove, so
 * Start must have run and filled the statics first. StarTutorial saves the robot's animation speed
 * in speedRob, and EndTutorial restores it.
 */
using UnityEngine;

public class GameSceneAnimFirst : MonoBehaviour {

    public static GameObject Rob;
    public static GameObject bg;
    public static Animator[] backgroundLayers = new Animator[3];

    public GameObject[] Robots;

    public static Animator RobotAnim;

    public GameObject[] tutorial;
    public static GameObject[] tutorialS;

    public static float speedRob;

    private void Start()
    {
        Rob = GameObject.Find("robot");
        for (int i = 0; i < Robots.Length; i++)
        {
            // Only the prefab whose index equals RobotStyle is spawned. If the stored style is out
            // of range, Rob stays the scene object named "robot".
            if(i == PlayerPrefs.GetInt("RobotStyle"))
            {
                Rob = Instantiate(Robots[i], new Vector3(-9.5f, -2.05f, 1), Quaternion.identity) as GameObject;
                Rob.transform.parent = GameObject.Find("Cam").transform;
            }
        }

        tutorialS = tutorial;

        moveblock.startmove = false;

        gameObject.GetComponent<Animator>().Play("startplay");

        bg = GameObject.Find("background");

        backgroundLayers[0] = GameObject.Find("bushes").GetComponent<Animator>();
        backgroundLayers[1] = GameObject.Find("hills").GetComponent<Animator>();
        backgroundLayers[2] = GameObject.Find("clouds").GetComponent<Animator>();

        backgroundLayers[2].speed = 0.3f;
        backgroundLayers[0].speed = 0f;
        backgroundLayers[1].speed = 0f;
    }

    /// <summary>
    /// Animation event of the "startplay" clip; it starts parallax and movement.
    /// </summary>
    void StartPlay()
    {
        // Reparenting from the camera to the background makes the robot follow the background from
        // here on.
        Rob.transform.parent = bg.transform;
        backgroundLayers[2].speed = 1;
        backgroundLayers[0].speed = 1;
        backgroundLayers[1].speed = 0.5f;
        moveblock.startmove = true;
    }

    public static void StarTutorial()
    {
        // Each call shows the tutorial at the saved index and advances the index. Once the index
        // passes the array's end, nothing is spawned, but the game still pauses.
        int i = PlayerPrefs.GetInt("Tutorial");

        for (int z = 0; z < tutorialS.Length; z++)
        {
            if (z == i)
            {
                Instantiate(tutorialS[z], new Vector2(0,3.25f), Quaternion.identity);
                PlayerPrefs.SetInt("Tutorial", i + 1);
            }
        }

        BallTriggers.controller.SetActive(false);
        backgroundLayers[2].speed = 0.3f;
        backgroundLayers[0].speed = 0;
        backgroundLayers[1].speed = 0;
        speedRob = RobotAnim.speed;
        RobotAnim.speed = 0;
        moveblock.startmove = false;
    }

    public static void EndTutorial()
    {
        BallTriggers.controller.SetActive(true);
        backgroundLayers[2].speed = 1;
        backgroundLayers[0].speed = 1;
        backgroundLayers[1].speed = 0.5f;
        RobotAnim.speed = speedRob;
        moveblock.startmove = true;
    }
}
