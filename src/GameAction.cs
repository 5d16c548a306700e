/*
 * Base of every action: Do runs it, and isDoing tells a waiting queue that it is still busy.
 * Disabling the component calls StopDoing, which clears that flag, and actionName falls back to
 * the class name when none is set.
 */
using UnityEngine;

public abstract class GameAction : MonoBehaviour 
{
	[SerializeField]
	[HideInInspector]
	string m_actionName;
	public string actionName{
		get{ return string.IsNullOrEmpty(m_actionName) ? (GetType().Name) : (m_actionName); }
		set{ m_actionName = value; }
	}
	public bool isDoing{get; protected set;}

	public abstract void Do(params object[] args);

	public void DoWithoutArgs()
	{
		this.Do(null);
	}

	public virtual void StopDoing()
	{
		isDoing = false;
	}

	protected virtual void OnEnable()
	{
		
	}

	protected virtual void OnDisable()
	{
		StopDoing();
	}
}
