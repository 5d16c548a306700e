/*
 * Relays Unity's renderer visibility callbacks as assignable delegates, which start empty so they
 * can be called without null checks.
 */
using UnityEngine;
using System;

public class VisibilityListener : MonoBehaviour
{
    #region Public Fields
	public Action onBecameVisible = ()=>{};
	public Action onBecameInvisible = ()=>{};
	
	void OnBecameVisible()
	{
		onBecameVisible();
	}
	
	void OnBecameInvisible()
	{
		onBecameInvisible();
	}
    #endregion Public Fields
}
