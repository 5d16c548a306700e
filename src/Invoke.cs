/*
 * Raises the inspector-set UnityEvent entry and ignores the arguments.
 */
using UnityEngine;
using UnityEngine.Events;

public class Invoke : GameAction 
{
	public UnityEvent entry = new UnityEvent();

	public override void Do(params object[] args)
	{
		entry.Invoke();
	}

}
