/*
 * Raises onChanged with the new value whenever Set changes the global variable named key. It
 * subscribes in Awake and unsubscribes in OnDestroy only while the manager still exists, so it
 * also hears changes while disabled.
 */
using UnityEngine;
using UnityEngine.Events;

public class OnGlobalVariableChanged : MonoBehaviour 
{
	[System.Serializable]
	public class ObjectEvent : UnityEvent<object>{}

	public string key;
	public ObjectEvent onChanged = new ObjectEvent();

	void Awake()
	{
		Singleton<GlobalVariableManager>.Instance.onValueChanged += OnChanged;
	}

	void OnDestroy()
	{
		if (Singleton<GlobalVariableManager>.Instance != null)
			Singleton<GlobalVariableManager>.Instance.onValueChanged -= OnChanged;
	}

	void OnChanged(string key, object obj)
	{
		if(this.key == key)
			onChanged.Invoke(obj);
	}
}
