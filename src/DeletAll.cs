/*
 * Collects, in rotation, every object tagged "5" that enters this trigger into five shared static
 * slots. NumberPref goes 0→1→2→3→4→0, so the sixth hit overwrites Prefab, the seventh Prefab1, and
 * so on. The counter belongs to each instance, but the slots are shared by all instances.
 */
using UnityEngine;

public class DeletAll : MonoBehaviour
{
    public static GameObject Prefab;
    public static GameObject Prefab1;
    public static GameObject Prefab2;
    public static GameObject Prefab3;
    public static GameObject Prefab4;

    private int NumberPref;

	void OnTriggerEnter2D(Collider2D coll) {
        if (coll.tag == "5") {
            if(NumberPref == 0)
            {
                Prefab = coll.gameObject;
                NumberPref = 1;
            }
            else if(NumberPref == 1)
            {
                Prefab1 = coll.gameObject;
                NumberPref = 2;
            }
            else if (NumberPref == 2)
            {
                Prefab2 = coll.gameObject;
                NumberPref = 3;
            }
            else if (NumberPref == 3)
            {
                Prefab3 = coll.gameObject;
                NumberPref = 4;
            }
            else if (NumberPref == 4)
            {
                Prefab4 = coll.gameObject;
                NumberPref = 0;
            }
        }
      
    }
}
