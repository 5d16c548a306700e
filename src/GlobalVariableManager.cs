/*
 * Stores game-wide values by name as objects: Define only adds new keys, Set only changes existing
 * ones and raises onValueChanged, and Get calls back only when the key exists.
 */
using UnityEngine;
using System.Collections.Generic;

public class GlobalVariableManager : Singleton<GlobalVariableManager>
{
	public Dictionary<string, object> variables = new Dictionary<string, object>();

	public event System.Action<string, object> onValueChanged = (s,o) => {};

	public void Define(string key, object value)
	{
		if(!variables.ContainsKey(key))
			variables.Add(key, value);
	}

	public void Set(string key, object value)
	{
		// The != compares object references, so a boxed float set again counts as a change:
		// setting 2 twice fires onValueChanged both times.
		if(variables.ContainsKey(key) && variables[key] != value)
		{
			variables[key] = value;
			onValueChanged(key, value);
		}
	}

	public void Get<T>(string key, System.Action<T> result)
	{
		// A stored value that is not a T skips the callback; a float asked for as int gives
		// nothing.
		if(variables.ContainsKey(key) && variables[key] is T && result !=null)
			result( (T)variables[key] );
	}

	public void Get(string key, System.Action<object> result)
	{
		if(variables.ContainsKey(key) && result != null)
			result(variables[key]);
	}
}
