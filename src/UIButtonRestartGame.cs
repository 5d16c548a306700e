/*
 * On click, plays Fadeout and restarts the game through GameManager once that animation state has
 * ended, so the reload follows the finished fade.
 */
using DalreLin.Basic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class UIButtonRestartGame : UIButtonAction 
{
	[SerializeField]
	private Animator anim;

	protected override void OnClick ()
	{
		anim.Play("Fadeout");

		CoroutineUtility.WaitForStateEnd (anim, this, "Fadeout", ()=>
		{
			GameManager.Instance.RestartGame();
		});
	}
}
