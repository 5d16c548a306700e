/*
 * Raises callback when a random number in [0, 1] falls below probability; 0.5 fires on about half
 * the calls.
 */
using UnityEngine;
using UnityEngine.Events;

public class InvokeProbability : GameAction 
{
	public float probability = 0.5f;

	public UnityEvent callback = new UnityEvent();

	public override void Do(params object[] args)
	{
		if(Random.Range(0f, 1f) < probability)
			callback.Invoke();
	}

}
