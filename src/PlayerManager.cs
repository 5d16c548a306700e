/*
 * Singleton that owns the main player and the running score. Score writes raise onScoreChanged and
 * update the saved best score in PlayerPrefs when it is exceeded. Creating the main player
 * replaces any previous one and ties its death to switching the game to GameOver.
 */
using System;
using DalreLin.Basic;
using UnityEngine;

public class PlayerManager : Singleton<PlayerManager>
{
	#region Events

	public event Action<float> onScoreChanged = x=>{};
	public event Action<Player> onMainPlayerCreated  = x=>{};

	#endregion Events

	#region Fields

	public Player mainPlayer;
	private float m_score;

	#endregion Fields
	#region Properties

	public float score 
	{
		get 
		{
			return m_score;	
		} 
		set 
		{
			if (m_score != value)
			{
				// Handlers run before m_score and bestScore are updated, so reading them inside a
				// handler gives the old values.
				onScoreChanged(value);

				// Example: with a best of 10, a score of 12 saves 12, while a score of 8 leaves
				// 10.
				if (bestScore < value)
				{
					bestScore = value;
				}

				m_score = value;
			}
		}
	}

	public float bestScore
	{
		get
		{
			// PlayerPrefs returns 0 when nothing has been saved yet.
			return PlayerPrefs.GetFloat("bestScore");
		}
		set
		{
			PlayerPrefs.SetFloat("bestScore", value);
		}
	}
	#endregion Properties

	public void CreateMainPlayer()
	{
		if (this.mainPlayer != null)
		{
			GameObject.Destroy (this.mainPlayer.gameObject);
		}
		this.mainPlayer = Player.Create();

		onMainPlayerCreated(mainPlayer);

		// Each new player gets its own subscription, so only the current player's death ends the
		// game.
		mainPlayer.health.onDie +=()=>
		{
			GameManager.Instance.gameState = GameState.GameOver;
		};
	}
}
