using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Reuses recycled instances of a prefab instead of instantiating new ones.
/// </summary>
public static class ObjectPool
{
	static Dictionary<Object, List<GameObject>> m_recycled = new Dictionary<Object, List<GameObject>>();
	static Dictionary<GameObject, Object> m_prefabOfSpawned = new Dictionary<GameObject, Object>();

	/// <summary>
	/// Takes a recycled instance of prefab, or instantiates one, at position and rotation.
	/// </summary>
	public static T Spawn<T>(this T prefab, Vector3 position, Quaternion rotation) where T : Component
	{
		List<GameObject> recycled;
		if (!m_recycled.TryGetValue(prefab, out recycled))
			m_recycled[prefab] = recycled = new List<GameObject>();
		// Instances destroyed since they were recycled, by a scene load for example, are dropped.
		recycled.RemoveAll(go => go == null);

		T instance;
		if (recycled.Count > 0)
		{
			GameObject go = recycled[recycled.Count - 1];
			recycled.RemoveAt(recycled.Count - 1);
			go.transform.position = position;
			go.transform.rotation = rotation;
			go.SetActive(true);
			instance = go.GetComponent<T>();
		}
		else
		{
			instance = Object.Instantiate(prefab, position, rotation);
		}
		m_prefabOfSpawned[instance.gameObject] = prefab;
		return instance;
	}

	/// <summary>
	/// Deactivates a spawned instance and keeps it for the next Spawn; any other object is
	/// destroyed.
	/// </summary>
	public static void Recycle(this Component component)
	{
		GameObject go = component.gameObject;
		Object prefab;
		if (m_prefabOfSpawned.TryGetValue(go, out prefab))
		{
			m_prefabOfSpawned.Remove(go);
			go.SetActive(false);
			m_recycled[prefab].Add(go);
		}
		else
		{
			Object.Destroy(go);
		}
	}
}
