using UnityEngine;

/// <summary>
/// One instance of T, found in the scene or created on a new GameObject kept through scene loads,
/// and registered in SingletonManager under its type's name.
/// </summary>
public class Singleton<T> : MonoBehaviour where T : Singleton<T>
{
	static T m_instance;
	static bool m_applicationIsQuitting;

	/// <summary>
	/// Null once the application quits, so shutdown code never creates a new instance.
	/// </summary>
	public static T Instance
	{
		get
		{
			if (m_applicationIsQuitting)
				return null;

			if (m_instance == null)
			{
				m_instance = FindObjectOfType<T>();
				if (m_instance == null)
					m_instance = new GameObject(typeof(T).Name).AddComponent<T>();
				DontDestroyOnLoad(m_instance.gameObject);
				Singleton<SingletonManager>.Instance.singletons[typeof(T).Name] = m_instance;
			}
			return m_instance;
		}
	}

	/// <summary>
	/// Creates the instance if there is none yet.
	/// </summary>
	public static T Init()
	{
		return Instance;
	}

	void OnApplicationQuit()
	{
		m_applicationIsQuitting = true;
	}
}
