using UnityEngine;

/// <summary>
/// Animates a Transform's local Euler angles, starting from the angles it has when playback begins.
/// </summary>
public class LerpLocalEulerAngles : LerpVector3 
{
	public Transform target;

	protected override Vector3 startValueGetter {
		get {
			return target.localEulerAngles;
		}
	}

	protected override void OnSetValue(Vector3 value)
	{
		target.localEulerAngles = value;
	}
}
