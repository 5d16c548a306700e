/*
 * Holds an Animator, an object name and a factor, 1 by default, as inspector fields.
 */
using UnityEngine;

public class MultiplyAnimationClipValue : GameAction 
{
	public Animator animator;
	public string objectName;
	public float factor = 1;

	public override void Do(params object[] args)
	{
	
	}

}
