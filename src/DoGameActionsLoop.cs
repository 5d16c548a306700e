using UnityEngine;
using System.Collections;

/// <summary>
/// Repeats the action list a fixed number of times or forever.
/// </summary>
public class DoGameActionsLoop : DoGameActions 
{
	public enum Option
	{
		Finite,
		Infinity
	}

	[OptionItem("option", Option.Finite)]
	public int loopCount = 1;

	public Option option;

	int curLoopCount = 0;

	protected override IEnumerator DoQueueCoroutine(object[] args)
	{
		// Busy for the whole loop; cleared just before each pass only so that the base's guard lets
		// the pass run.
		isDoing = true;

		if(option == Option.Finite)
		{
			// A loopCount of zero or less runs nothing.
			while(curLoopCount < loopCount)
			{
				isDoing = false;
				Coroutine pass = StartCoroutine(base.DoQueueCoroutine(args));
				isDoing = true;
				yield return pass;

				curLoopCount ++;
			}
		}

		if(option == Option.Infinity)
		{
			// Never ends on its own; only stopping the coroutines breaks out.
			while(true)
			{
				isDoing = false;
				Coroutine pass = StartCoroutine(base.DoQueueCoroutine(args));
				isDoing = true;
				yield return pass;
			}
		}

		// Reset so the next Do counts from zero again.
		curLoopCount = 0;
		isDoing = false;
	}
}
