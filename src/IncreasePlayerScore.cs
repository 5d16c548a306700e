using UnityEngine;

/// <summary>
/// Raises the player score held by the manager.
/// </summary>
public class IncreasePlayerScore : GameAction 
{
	public float value;
	public override void Do(params object[] args)
	{
		// Always adds 1; the value field is not read.
		Singleton<PlayerManager>.Instance.score +=1;
	}

}
