/*
 * Once a second, this destroys its object when it is more than 10 units left of the object named
 * "background", for example at x = 4 with background at x = 15.
 */
using System.Collections;
using UnityEngine;

public class DeletInstanCube : MonoBehaviour {
    private GameObject background;
    void Start()
    {
        // Start looks up "background" once, so an object with that name must already exist in the
        // scene.
        background = GameObject.Find("background");
        StartCoroutine(DestroyWhenBehind());
    }

    IEnumerator DestroyWhenBehind()
    {
        while (true)
        {
            yield return new WaitForSeconds(1);
            if(gameObject.transform.position.x < background.transform.position.x - 10)
            {
                Destroy(gameObject);
            }
        }
    }
}
