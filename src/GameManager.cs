/*
 * Singleton that holds the game state and raises events when it changes. Restarting reloads the
 * level, resets the score and re-runs plugin setup. Once the level counts as loaded, it creates a
 * new main player, raises the restart event and switches the state to Gaming.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using System.Xml.Serialization;
using System;

public class GameManager : Singleton<GameManager>
{
	/// <summary>
	/// Events start with empty handlers so they can be invoked without null checks.
	/// </summary>
	public event System.Action onGameRestart = ()=>{};
	public event System.Action onGameOver    = ()=>{};
	public event System.Action<GameState> onGameStateChanged = (x)=>{};

	private GameState m_gameState;

	public GameState gameState
	{
		get
		{
			return m_gameState;
		}
		set
		{
			// Assigning the same state does nothing, so events fire once per real change. Handlers
			// run before m_gameState is updated, so reading gameState inside them still returns
			// the previous state.
			if(m_gameState != value)
			{
				onGameStateChanged(value);

				if(value == GameState.GameOver)
				{
					onGameOver();
				}
				
				m_gameState = value;
			}
		}
	}
	
	public void RestartGame()
	{
		string sceneName = "Level01";
		Application.LoadLevel(sceneName);

		PlayerManager.Instance.score = 0f;
		MobilePluginManager.Init();
		
		// The new player is created in this callback, after the reload has taken effect.
		CoroutineHelper.StopAndStartCoroutine(this, CoroutineUtility.WaitForLevelLoaded( ()=>
		{
			PlayerManager.Instance.CreateMainPlayer ();
			onGameRestart();
			gameState = GameState.Gaming;
		}));
	}
}
