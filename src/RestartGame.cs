/*
 * Asks the GameManager singleton to restart the game and ignores the arguments.
 */
using UnityEngine;

public class RestartGame : GameAction 
{
	public override void Do (params object[] args)
	{
		Singleton<GameManager>.Instance.RestartGame();
	}
}
