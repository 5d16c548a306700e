using UnityEngine;
using System;
using System.Collections;

/// <summary>
/// Small timed helpers built on coroutines.
/// </summary>
public static class CoroutineUtility
{
	/// <summary>
	/// Calls onLerp each frame with a value from from to to over seconds, ending on to.
	/// </summary>
	public static Coroutine StartLerpFloat(MonoBehaviour owner, float from, float to, float seconds, Action<float> onLerp)
	{
		return owner.StartCoroutine(LerpFloat(from, to, seconds, onLerp));
	}

	static IEnumerator LerpFloat(float from, float to, float seconds, Action<float> onLerp)
	{
		for (float time = 0; time < seconds; time += Time.deltaTime)
		{
			onLerp(Mathf.Lerp(from, to, time / seconds));
			yield return null;
		}
		onLerp(to);
	}

	public static Coroutine StartWaitForSecends(MonoBehaviour owner, float seconds, Action action)
	{
		return owner.StartCoroutine(WaitForSecends(seconds, action));
	}

	static IEnumerator WaitForSecends(float seconds, Action action)
	{
		yield return new WaitForSeconds(seconds);
		action();
	}

	public static Coroutine StartWaitForEndOfFrame(MonoBehaviour owner, Action action)
	{
		return owner.StartCoroutine(WaitForEndOfFrame(action));
	}

	static IEnumerator WaitForEndOfFrame(Action action)
	{
		yield return new WaitForEndOfFrame();
		action();
	}

	/// <summary>
	/// A level load finishes at the end of the frame, so the action runs then.
	/// </summary>
	public static IEnumerator WaitForLevelLoaded(Action action)
	{
		while (Application.isLoadingLevel)
			yield return new WaitForEndOfFrame();
		action();
	}

	public static IEnumerator WaitForNextFrame(Action action)
	{
		yield return null;
		action();
	}

	public static IEnumerator WaitFor(Func<bool> condition, Action action)
	{
		while (!condition())
			yield return null;
		action();
	}

	/// <summary>
	/// Waits while the state plays, until its normalized time reaches 1 or another state replaces
	/// it.
	/// </summary>
	public static IEnumerator WaitForAnimatorStateEnd(Animator animator, string state, Action action)
	{
		while (animator.GetCurrentAnimatorStateInfo(0).IsName(state) && animator.GetCurrentAnimatorStateInfo(0).normalizedTime < 1)
			yield return null;
		action();
	}

	public static Coroutine WaitForStateEnd(Animator animator, MonoBehaviour owner, string state, Action action)
	{
		return owner.StartCoroutine(WaitForAnimatorStateEnd(animator, state, action));
	}
}
