/*
 * Turns the playback time into a float: FormTo reads the formTo curve at that time, Form lerps
 * from form to the start value, To lerps from the start value to to. With To, a start of 0, a to
 * of 10 and a time of 0.25 give 2.5.
 */
using UnityEngine;

public abstract class LerpFloat : LerpValue<float>
{
	[OptionItem("option", AnimatePropertyOption.FormTo)]
	public AnimationCurve formTo;

	[OptionItem("option", AnimatePropertyOption.Form)]
	public float form;

	[OptionItem("option", AnimatePropertyOption.To)]
	public float to;

	protected override void OnPlaying(float time)
	{
		if(option == AnimatePropertyOption.FormTo)
			OnSetValue(formTo.Evaluate(time));

		if(option == AnimatePropertyOption.Form)
			OnSetValue(Mathf.Lerp(form, startValue , time));

		if(option == AnimatePropertyOption.To)
			OnSetValue(Mathf.Lerp(startValue, to, time));
	}

	protected abstract void OnSetValue(float value);
}
