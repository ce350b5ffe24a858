using UnityEngine;

public class ZSingleton<T> : MonoBehaviour where T : Component
{
	// The scene's T, or a new object holding one.
	public static T Instance
	{
		get
		{
			T found = FindObjectOfType<T>();
			if (found == null)
			{
				found = new GameObject(typeof(T).Name).AddComponent<T>();
			}
			return found;
		}
	}
}
