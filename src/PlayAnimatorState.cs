/*
 * Plays or cross-fades to stateName on the target Animator and stays isDoing until that state
 * ends, so that action queues wait for the animation.
 */
using UnityEngine;

public class PlayAnimatorState : GameAction 
{
	public enum Option{Play, CrossFade}

	public Animator target;

	public string stateName;

	public Option option;

	[OptionItem("option", Option.CrossFade)]
	public float crossFadeDuration = 0.5f;

	public override void Do(params object[] args)
	{	
		isDoing = true;

		if(option==Option.Play)
		{
			target.Play(stateName);
		}

		if (option == Option.CrossFade)
		{
			target.CrossFade(stateName, crossFadeDuration);
		}

		// The end check is started one frame later, inside the callback of the first wait.
		CoroutineHelper.StopAndStartCoroutine(this, CoroutineUtility.WaitForNextFrame(()=> {
			CoroutineHelper.StopAndStartCoroutine(this, CoroutineUtility.WaitForAnimatorStateEnd(target, stateName, ()=> {
				isDoing = false;
			}));
		}));
	}

	public override void StopDoing()
	{
		// StopAllCoroutines drops the pending waits as well; GameAction.OnDisable calls this when
		// the component is disabled.
		isDoing = false;
		StopAllCoroutines();
	}
}
