using UnityEngine;

public class DeletEffect : MonoBehaviour
{
	/// <summary>
	/// Destroys this object; it has no caller here, which fits an animation event ending an effect.
	/// </summary>
	public void Delet()
    {
        Destroy(gameObject);
    }
}
