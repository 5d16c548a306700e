/*
 * Sets target's active state to value on each call, ignoring the arguments.
 */
using UnityEngine;

public class SetActive : GameAction 
{
	public GameObject target;

	public bool value;

	public override void Do (params object[] args)
	{
		target.SetActive(value);
	}
}
