/*
 * Runs the actions list in order inside a coroutine, giving each the same arguments and waiting
 * frame by frame while it reports isDoing. Its own isDoing stays true for the whole pass, so a
 * call made during a pass stops at once.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class DoGameActions : GameAction
{
	[HideInInspector]
	public List<GameAction> actions = new List<GameAction>();

	public override void Do(params object[] args)
	{
		DoQueue(args);
	}

	protected void DoQueue(params object[] args )
	{
		if(!gameObject.activeInHierarchy)
			return;

		StartCoroutine(DoQueueCoroutine(args));
	}

	protected virtual IEnumerator DoQueueCoroutine(params object[] args)
	{
		if(isDoing)
			yield break;

		if(!enabled)
			yield break;

		isDoing = true;

		for(int i=0; i<actions.Count; i++)
		{
			// An entry that is this object ends the pass and starts a fresh one through Do without
			// the arguments, so the list repeats; isDoing is cleared first so the new pass gets
			// past the guard.
			if(actions[i] == this)
			{
				isDoing = false;
				Do();
				yield break;
			}

			if(actions[i] != null)
			{
				actions[i].Do(args);

				while(actions[i].isDoing)
					yield return null;
			}
		}

		isDoing = false;
	}
}
