/*
 * On click, plays the Fadeout animation and loads the Title scene once that state has ended, so
 * the scene switch follows the fade.
 */
using DalreLin.Basic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class UIButtonQuit : UIButtonAction
{
	[SerializeField]
	private Animator anim;

	protected override void OnClick ()
	{
		anim.Play("Fadeout");
		
		CoroutineUtility.WaitForStateEnd (anim, this, "Fadeout", ()=>
		{
			Application.LoadLevel("Title");
		});
	}
}
