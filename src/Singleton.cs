using UnityEngine;

// Base for the scene's one-of-a-kind components. The instance is found in the loaded scene on
// first use and cached; it is looked up again once the cached one has been destroyed.
public class Singleton<T> : MonoBehaviour where T : MonoBehaviour
{
	private static T instance;

	public static T Instance
	{
		get
		{
			if (instance == null)
			{
				instance = FindObjectOfType<T>();
			}
			return instance;
		}
	}
}
