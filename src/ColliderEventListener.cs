using UnityEngine;
using System;

/// <summary>
/// Re-raises the trigger entries of its object's collider.
/// </summary>
public class ColliderEventListener : MonoBehaviour
{
	public event Action<Collider> onTriggerEnter = co => { };

	void OnTriggerEnter(Collider co)
	{
		onTriggerEnter(co);
	}
}
