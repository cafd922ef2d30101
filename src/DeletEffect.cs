using UnityEngine;

public class DeletEffect : MonoBehaviour
{
	/// <summary>
	/// Animation event at the end of an effect: destroys this object.
	/// </summary>
	public void Delet()
    {
        Destroy(gameObject);
    }
}
