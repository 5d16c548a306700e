/*
 * Adds the float under key to the global variables; a key that already exists keeps its old value.
 */
using UnityEngine;

public class DefineGlobalVariableFloat : GameAction
{
	public string key;
	public float value;

	public override void Do(params object[] args)
	{
		Singleton<GlobalVariableManager>.Instance.Define(key, value);
	}

}
