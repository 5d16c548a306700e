/*
 * Turns the playback time into a Vector3: FormTo samples the path curve, Form lerps from from to
 * the start value, To lerps from the start value to to. The start value is Vector3.zero unless a
 * subclass overrides startValueGetter, as the local position and angle lerps do.
 */
using UnityEngine;

public abstract class LerpVector3 : LerpValue<Vector3>
{
	[OptionItem("option", AnimatePropertyOption.FormTo)]
	public Vector3AnimationCurve path;

	[OptionItem("option", AnimatePropertyOption.Form)]
	public Vector3 from;

	[OptionItem("option", AnimatePropertyOption.To)]
	public Vector3 to;

	protected override Vector3 startValueGetter {
		get {
			return Vector3.zero;
		}
	}

	protected override void OnPlaying(float time)
	{
		if(option == AnimatePropertyOption.FormTo)
			OnSetValue(path.Evaluate(time));

		if(option == AnimatePropertyOption.Form)
			OnSetValue(Vector3.Lerp(from, startValue , time));

		if(option == AnimatePropertyOption.To)
			OnSetValue(Vector3.Lerp(startValue, to, time));
	}

	protected abstract void OnSetValue(Vector3 value);
}
