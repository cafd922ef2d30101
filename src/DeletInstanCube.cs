using System.Collections;
using UnityEngine;

public class DeletInstanCube : MonoBehaviour {
    private GameObject empty;
    void Start()
    {
        // Assumes an object named "background" exists when this starts; if it doesn't, the first
        // check throws.
        empty = GameObject.Find("background");
        StartCoroutine(Carutine());
    }

    /// <summary>
    /// Checks once per second rather than every frame; objects more than 10 units left of
    /// "background" are destroyed.
    /// </summary>
    IEnumerator Carutine()
    {
        while (true)
        {
            yield return new WaitForSeconds(1);
            if(gameObject.transform.position.x < empty.transform.position.x - 10)
            {
                Destroy(gameObject);
            }
        }
    }
}
