using UnityEngine;

/// <summary>
/// Hands the seconds since the scene loaded to Do.
/// </summary>
public class GetTimeSinceLevelLoad : DoGameActions 
{
	public override void Do(params object[] args)
	{
		// The base Do hands the time on to the actions.
		base.Do(Time.timeSinceLevelLoad);
	}
}
