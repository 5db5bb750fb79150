using UnityEngine;

/// <summary>
/// Base of the game's one-of-a-kind components. Instance is found on first use and cached; the
/// search takes inactive objects too, since a panel that hides itself is still called.
/// </summary>
public class Singleton<T> : MonoBehaviour where T : MonoBehaviour
{
	private static T instance;

	public static T Instance
	{
		get
		{
			if (instance == null)
			{
				instance = (T)FindObjectOfType(typeof(T));
				if (instance == null)
				{
					foreach (T found in Resources.FindObjectsOfTypeAll(typeof(T)))
					{
						instance = found;
						break;
					}
				}
			}
			return instance;
		}
	}
}
