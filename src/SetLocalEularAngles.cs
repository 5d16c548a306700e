/*
 * Sets target's local Euler angles to value on each call.
 */
using UnityEngine;

public class SetLocalEularAngles : GameAction 
{
	public Transform target;
	public Vector3 value;

	public override void Do(params object[] args)
	{
		target.localEulerAngles = value;
	}
}
