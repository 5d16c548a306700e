/*
 * Adds value, 1 by default, to the score kept by the PlayerManager singleton.
 */
using UnityEngine;

public class IncreasePlayerScore : GameAction 
{
	public float value = 1;
	public override void Do(params object[] args)
	{
		Singleton<PlayerManager>.Instance.score +=value;
	}

}
