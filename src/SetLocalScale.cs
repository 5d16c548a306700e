/*
 * Supplies SetVector3 with target's local scale to read and to write.
 */
using UnityEngine;

public class SetLocalScale : SetVector3 
{
	public Transform target;

	protected override Vector3 valueGetter {
		get {
			return target.localScale;
		}
	}

	protected override void OnSetValue(Vector3 value)
	{
		target.localScale = value;
	}

}
