/*
 * Sets the global float under key to floatValue; a key that has not been defined is left out.
 */
using UnityEngine;

public class SetGlobalVariableFloat : GameAction 
{
	public string key;
	public float floatValue;

	public override void Do(params object[] args)
	{
		Singleton<GlobalVariableManager>.Instance.Set(key, floatValue );
	}
}
