using UnityEngine;

// Removes its object a moment after the component gets enabled (a collected cupcake, once its
// tweens have played). Keep it disabled on templates.
public class MyDestroyObject : MonoBehaviour
{
	public float delay = 0.5f;

	void OnEnable()
	{
		Destroy(gameObject, delay);
	}
}
