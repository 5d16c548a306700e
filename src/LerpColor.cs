/*
 * Turns the playback time from LerpValue into a colour by option: FormTo samples the gradient,
 * Form blends from fromColor to the captured start colour, To blends from the start colour to
 * targetColor. With To, a time of 0.5 gives the halfway colour, and subclasses only say where it
 * goes.
 */
using UnityEngine;

public abstract class LerpColor : LerpValue<Color>
{
	[OptionItem("option", AnimatePropertyOption.FormTo)]
	public Gradient gradient;

	[OptionItem("option", AnimatePropertyOption.Form)]
	public Color fromColor;

	[OptionItem("option", AnimatePropertyOption.To)]
	public Color targetColor;

	protected override void OnPlaying(float time)
	{
		if(option == AnimatePropertyOption.FormTo)
			OnSetColor(gradient.Evaluate(time));

		if(option == AnimatePropertyOption.Form)
			OnSetColor(Color.Lerp(fromColor, startValue , time));

		if(option == AnimatePropertyOption.To)
			OnSetColor(Color.Lerp(startValue, targetColor, time));
	}

	protected abstract void OnSetColor(Color color);
}
