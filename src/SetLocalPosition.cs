/*
 * Supplies SetVector3 with target's local position to read and to write.
 */
using UnityEngine;

public class SetLocalPosition : SetVector3 
{
	public Transform target;

	protected override Vector3 valueGetter {
		get {
			return target.localPosition;
		}
	}

	protected override void OnSetValue(Vector3 value)
	{
		target.localPosition = value;
	}

}
