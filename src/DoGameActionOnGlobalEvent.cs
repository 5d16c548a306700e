/*
 * Runs its actions on an event of the instance that SingletonManager returns for
 * eventHandlerTypeName; with no manager the handler is null and no event is subscribed.
 */
using UnityEngine;

public class DoGameActionOnGlobalEvent : DoGameActionsOnEvent 
{
	[HideInInspector]
	public string eventHandlerTypeName;

	public override MonoBehaviour eventHandler {
		get {
			if(Singleton<SingletonManager>.Instance != null)
				return Singleton<SingletonManager>.Instance.GetInstanceByType(eventHandlerTypeName);
			else
				return null;
		}
	}
}
