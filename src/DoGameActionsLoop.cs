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
		// Set before the base runs; the base sees it as already running and returns at once.
		isDoing = true;

		if(option == Option.Finite)
		{
			// A loopCount of zero or less runs nothing.
			while(curLoopCount < loopCount)
			{
				yield return StartCoroutine(base.DoQueueCoroutine(args));

				curLoopCount ++;
			}
		}

		if(option == Option.Infinity)
		{
			// Never ends on its own; only stopping the coroutines breaks out.
			while(true)
			{
				yield return StartCoroutine(base.DoQueueCoroutine(args));
			}
		}

		// Reset so the next Do counts from zero again.
		curLoopCount = 0;
		isDoing = false;
	}
}
