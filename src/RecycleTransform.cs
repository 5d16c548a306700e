/*
 * Calls Recycle on target and ignores the arguments.
 */
using UnityEngine;

public class RecycleTransform : GameAction 
{
	public Transform target;

	public override void Do(params object[] args)
	{
		target.Recycle();
	}

}
