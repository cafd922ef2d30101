/*
 * Reacts to hits on this object. A trigger tagged "kill1" freezes game time. A collision with any
 * tag other than the four listed clears the static PlayTru, which nothing here sets back.
 */
using UnityEngine;

public class Finish : MonoBehaviour {

    public static bool PlayTru = true;

    private Camera cam;

    void OnTriggerEnter2D(Collider2D other)
    {
        if(other.tag == "kill1")
        {
            Time.timeScale = 0;
        }

        if(other.tag == "lightningkill")
        {
            Debug.Log("loh");
        }
    }

    void OnCollisionEnter2D(Collision2D coll)
    { 
        if(coll.collider.tag != "5" && coll.collider.tag != "slider" && coll.collider.tag != "dontDest" && coll.collider.tag != "Double")
        PlayTru = false;
    }
}
