/*
 * On click, asks the rating component to show its prompt if the network is available.
 */
using UnityEngine;

public class UIButtonRate : UIButtonAction
{
	#region Private Methods

	protected override void OnClick()
	{
		UniRate.Instance.PromptIfNetworkAvailable();
	}

	#endregion Private Methods
}
