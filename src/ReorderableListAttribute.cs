/*
 * A PropertyAttribute with no data that marks a serialized field for a matching property drawer.
 */
using UnityEngine;

public class ReorderableListAttribute : PropertyAttribute 
{
	public ReorderableListAttribute()
	{
		
	}

}
