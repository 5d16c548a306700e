/*
 * Animates a camera's background colour, reading the start colour from it and writing each frame's
 * colour back.
 */
using UnityEngine;

public class LerpCameraBackgroundColor : LerpColor 
{
	public Camera target;

	protected override Color startValueGetter {
		get {
			return target.backgroundColor;
		}
	}

	protected override void OnSetColor (Color color)
	{
		target.backgroundColor = color;
	}
}
