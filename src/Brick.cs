using UnityEngine;

/// <summary>
/// The shaped brick under its current name, with the measures other pieces read.
/// </summary>
public class Brick : BrickObsoleted
{
	public float thickness
	{
		get { return topHeight - bottomHeight; }
	}

	public float slope
	{
		get { return slopeEndHeight - slopeStartHeight; }
	}

	public float widthDifference
	{
		get { return Mathf.Abs(widthEnd - widthStart); }
	}
}
