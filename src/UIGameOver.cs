/*
 * Each time the panel is enabled, plays its Enable animation after a one-second delay.
 */
using DalreLin.Basic;
using UnityEngine;

public class UIGameOver : MonoBehaviour
{
	public Animator anim;

	void OnEnable ()
	{
		CoroutineUtility.StartWaitForSecends(this, 1f, ()=>
        {
            anim.Play("Enable");
        });
	}
}
