/*
 * Runs one randomly picked action with the arguments; Random.Range's int form excludes
 * actions.Count, and a null or busy pick means nothing runs.
 */
using UnityEngine;

public class DoGameActionsRandom : DoGameActions 
{
	public override void Do(params object[] args)
	{
		if(actions != null && actions.Count > 0)
		{
			int index = Random.Range(0, actions.Count);

			if(actions[index] != null && !actions[index].isDoing)
				actions[index].Do(args);
		}
	}

}
