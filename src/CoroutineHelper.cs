using UnityEngine;
using System.Collections;
using System.Runtime.CompilerServices;

public static class CoroutineHelper
{
	static ConditionalWeakTable<MonoBehaviour, Coroutine> m_lastStarted = new ConditionalWeakTable<MonoBehaviour, Coroutine>();

	/// <summary>
	/// Stops the coroutine this helper last started on the behaviour, then starts routine.
	/// </summary>
	public static Coroutine StopAndStartCoroutine(this MonoBehaviour behaviour, IEnumerator routine)
	{
		Coroutine last;
		if (m_lastStarted.TryGetValue(behaviour, out last) && last != null)
			behaviour.StopCoroutine(last);

		Coroutine started = behaviour.StartCoroutine(routine);
		m_lastStarted.AddOrUpdate(behaviour, started);
		return started;
	}
}
