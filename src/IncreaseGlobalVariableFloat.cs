/*
 * Adds value to the float stored under key; a missing key or a non-float value leaves it
 * unchanged.
 */
using UnityEngine;

public class IncreaseGlobalVariableFloat : GameAction 
{
	public string key;
	public float value;

	public override void Do(params object[] args)
	{
		Singleton<GlobalVariableManager>.Instance.Get<float>(
			key,
			x =>
			{
				Singleton<GlobalVariableManager>.Instance.Set(key, x+value);
			}	
		);
	}
}
