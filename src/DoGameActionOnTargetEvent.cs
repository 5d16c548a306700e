/*
 * Runs its actions on the selected event of whichever MonoBehaviour targetEventHandler holds.
 */
using UnityEngine;

public class DoGameActionOnTargetEvent : DoGameActionsOnEvent 
{	
	[HideInInspector]
	public MonoBehaviour targetEventHandler;

	public override MonoBehaviour eventHandler {
		get {
			return targetEventHandler;
		}
	}
}
