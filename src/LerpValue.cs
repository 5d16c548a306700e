/*
 * Drives a value over duration seconds from Update: normalizedTime moves by deltaTime over
 * duration, forwards or back, is mapped into 0 to 1 by wrapMode and is handed to OnPlaying. Do
 * captures the start value, plays from 0 and keeps isDoing true until playback stops, so queues
 * wait for it. Once and Default stop after passing either end; Loop and PingPong run until Stop.
 */
using UnityEngine;

public abstract class LerpValue<T> : GameAction 
{
	public float duration=1;
	public WrapMode wrapMode;
	public AnimatePropertyOption option;

	protected T startValue;

	protected abstract T startValueGetter{get;}

	protected virtual void Update()
	{
		if(isPlaying)
		{
			// This guards the division below; a duration of 0 becomes 0.001, so playback ends
			// within about a frame.
			if(duration <=0)
				duration = 0.001f;

			if(isRewinding)
				normalizedTime -= Time.deltaTime / duration;
			else
				normalizedTime += Time.deltaTime  / duration;

			float time = 0;

			if(wrapMode == WrapMode.Default || wrapMode == WrapMode.Once)
			{
				time = Mathf.Clamp(normalizedTime, 0, 1);
			}

			if(wrapMode == WrapMode.PingPong)
			{
				time = Mathf.PingPong(normalizedTime, 1);
			}

			if(wrapMode == WrapMode.Loop)
			{
				time = Mathf.Repeat(normalizedTime, 1);
			}

			OnPlaying(time);

			if(wrapMode == WrapMode.Default || wrapMode == WrapMode.Once)
			{
				// OnPlaying has already received the clamped end value, so the last frame lands
				// exactly on 0 or 1 before stopping.
				if(normalizedTime >1 || normalizedTime < 0)
				{
					Stop();
				}
			}
		}
	}

	public void PlayBack()
	{
		startValue = startValueGetter;
		normalizedTime = 0;
		isRewinding = false;

		PlayContinues();
	}

	public void Rewind()
	{
		normalizedTime = 1;
		// PlayBack clears isRewinding again.
		isRewinding = true;

		PlayContinues();
	}

	public void Stop()
	{
		isPlaying = false;
	}

	public void PlayContinues()
	{
		isPlaying = true;

		// Calling Update at once applies the first step in the same frame instead of the next one.
		Update();
	}

	public override void Do(params object[] args)
	{
		isDoing = true;

		PlayBack();

		CoroutineHelper.StopAndStartCoroutine(this, CoroutineUtility.WaitFor(()=>!isPlaying, ()=> {
			isDoing = false;
		}));
	}

	public bool isPlaying{get;set;}

	public bool isRewinding{get;set;}

	public float normalizedTime{get;set;}

	protected abstract void OnPlaying(float time);
}
