using UnityEngine;

/// <summary>
/// The scene's active instance of T (or of a subclass of T), looked up when first asked for and
/// again once the scene that held it is gone; null when the scene has none.
/// </summary>
public class Singleton<T> : MonoBehaviour where T : MonoBehaviour
{
	private static T instance;

	public static T Instance
	{
		get
		{
			if(instance == null)
			{
				instance = (T)FindObjectOfType(typeof(T));
			}
			return instance;
		}
	}
}
