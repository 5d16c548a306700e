using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Animates a UI Image's colour, starting from the colour it has when playback begins.
/// </summary>
public class LerpImageColor : LerpColor 
{
	public Image image;

	protected override Color startValueGetter {
		get {
			return image.color;
		}
	}

	protected override void OnSetColor (Color color)
	{
		image.color = color;
	}
}
