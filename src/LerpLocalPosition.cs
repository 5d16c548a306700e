using UnityEngine;

/// <summary>
/// Animates a Transform's local position, starting from the position it has when playback begins.
/// </summary>
public class LerpLocalPosition : LerpVector3 
{
	public Transform target;

	protected override Vector3 startValueGetter {
		get {
			return target.localPosition;
		}
	}

	protected override void OnSetValue(Vector3 value)
	{
		target.localPosition = value;
	}
}
