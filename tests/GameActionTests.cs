using System.Linq;
using UnityEngine;
using Xunit;

public class GameActionTests : World
{
	[Fact]
	public void DoGameActions_RunsTheNextActionOnlyAfterTheBusyOneEnds()
	{
		int calls = 0;
		var sequence = Build(() =>
		{
			var go = new GameObject("Sequence");
			var wait = go.AddComponent<Wait>();
			wait.time = 0.5f;
			var invoke = go.AddComponent<Invoke>();
			invoke.entry.AddListener(() => calls++);
			var queue = go.AddComponent<DoGameActions>();
			queue.actions.AddRange(new GameAction[] { wait, invoke });
			return queue;
		});

		sequence.Do();
		Host.Step(14);
		Assert.Equal(0, calls);
		Assert.True(sequence.isDoing);
		Host.Step(2);
		Assert.Equal(1, calls);
		Assert.False(sequence.isDoing);
	}
}
