/*
 * A named event whose listeners take the argument array; argsInfo describes what Invoke passes,
 * such as Collider. onReceived starts with an empty lambda, so Invoke with no listeners still has
 * something to call.
 */
using UnityEngine;
using System.Linq;

public class GameEvent
{
	public string id;
	public string argsInfo;

	private event System.Action<object[]> onReceived = args => {};

	public GameEvent(string id)
	{
		this.id = id;
	}

	public GameEvent(string id, string argsInfo)
	{
		this.id = id;
		this.argsInfo = argsInfo;
	}

	public virtual string GetArgsInFo()
	{
		if(string.IsNullOrEmpty(argsInfo))
			return string.Empty;
		return argsInfo;
	}

	public virtual System.Delegate[] GetInvocationList()
	{
		return onReceived.GetInvocationList();
	}

	public virtual void AddListener(System.Action<object[]> action)
	{
		// Delegate equality compares target and method, so the same component's Do added a second
		// time is skipped.
		if(!GetInvocationList().Contains(action))
			onReceived += action;
	}

	public virtual void RemoveListener(System.Action<object[]> action)
	{
		onReceived -= action;
	}

	public void Invoke(params object[] args)
	{
		onReceived(args);
	}
}
