/*
 * On click, connects to the game service if it is not connected and submits the saved best score.
 * It then opens the leaderboard UI.
 */
using UnityEngine;

public class UIButtonLeaderboard : UIButtonAction
{
	#region Private Methods

	protected override void OnClick()
	{
		string leaderboardId = "Leaderboard";
		
		if(SA_Singleton<UM_GameServiceManager>.instance.ConnectionSate != UM_ConnectionState.CONNECTED)
		{
			SA_Singleton<UM_GameServiceManager>.instance.Connect ();
		}
		
		// The cast to long drops the fraction, so a best of 12.7 is submitted as 12.
		SA_Singleton<UM_GameServiceManager>.instance.SubmitScore(leaderboardId, (long)PlayerManager.Instance.bestScore);
		SA_Singleton<UM_GameServiceManager>.instance.ShowLeaderBoardUI(leaderboardId);
	}

	#endregion Private Methods
}
