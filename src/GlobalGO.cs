/*
 * At Start, copies two inspector references into statics so other code can reach them without a
 * reference. The statics stay null until Start has run.
 */
using UnityEngine;


public class GlobalGO : MonoBehaviour
{
    public GameObject effect;
    public static GameObject Seffect;

    public GameObject Nulls;
    public static GameObject SNulls;


    void Start()
    {
        Seffect = effect;
        SNulls = Nulls;
    }
}
