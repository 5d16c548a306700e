using UnityEngine;

/// <summary>
/// Animates a SpriteRenderer's colour, starting from its current colour.
/// </summary>
public class LerpSpriteColor : LerpColor 
{
	public SpriteRenderer sr;

	protected override Color startValueGetter {
		get {
			return sr.color;
		}
	}

	protected override void OnSetColor (Color color)
	{
		sr.color = color;
	}
}
