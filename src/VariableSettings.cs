/*
 * Defines a named, typed variable and an asset whose list flattens into a name-to-value
 * dictionary.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

[Serializable]
public class Variable
{
    public string name;
    public VariableType type;
    public string stringValue;
    public float floatValue;
    public Vector3 vector3Value;
    public UnityEngine.Object objectValue;

	/// <summary>
	/// Only String and Float yield a value; every other type gives null.
	/// </summary>
	public object value
	{
		get
		{
			if (type == VariableType.String) return stringValue;
			if (type == VariableType.Float) return floatValue;
			return null;
		}
	}

    public Variable Clone()
    {
        // objectValue is a reference, so the clone shares the same Unity object.
        return new Variable { name = name, type = type, stringValue = stringValue, floatValue = floatValue, vector3Value = vector3Value, objectValue = objectValue };
    }
}

public class VariableSettings : ScriptableObject
{
    [HideInInspector]
    public List<Variable> variables = new List<Variable>();

    public Dictionary<string, object> ToDictionary()
    {
        Dictionary<string, object> dict = new Dictionary<string, object>();
        for (int i = 0, count = variables.Count; i < count; i++)
        {
            // Dictionary.Add throws on a duplicate or null name.
            dict.Add(variables[i].name, variables[i].value);
        }
        return dict;
    }
}
