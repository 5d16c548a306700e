using UnityEngine;

/// <summary>
/// Subscribes Do to one chosen event of eventHandler while this component is enabled.
/// </summary>
public abstract class DoGameActionsOnEvent : DoGameActions 
{
	[HideInInspector]
	public string selectedEventID;

	[HideInInspector]
	public abstract MonoBehaviour eventHandler{get;}

	protected GameEvent GetSelectedEvent()
	{
		// Handlers that do not implement IEventHandler yield no event.
		if(eventHandler is IEventHandler)
		{
			IEventHandler handler = (IEventHandler)eventHandler;

			// The first event whose id matches selectedEventID wins.
			foreach(var e in handler.GetEvents())	
			{
				if(e.id == selectedEventID)
				{
					return e;
				}
			}
		}
		return null;
	}

	/// <summary>
	/// Subscribes the selected event as OnEnable does, so that a handler's own events raised in its
	/// Awake already reach Do.
	/// </summary>
	protected virtual void Awake()
	{
		GameEvent ev = GetSelectedEvent();

		if(ev != null)
		{
			// AddListener ignores repeats, so the OnEnable that follows adds nothing.
			ev.AddListener(Do);
		}
	}

	protected override void OnEnable()
	{
		base.OnEnable();

		GameEvent ev = GetSelectedEvent();

		if(ev != null)
		{
			// AddListener ignores repeats, so re-enabling never doubles calls.
			ev.AddListener(Do);
		}
	}
		
	protected override void OnDisable()
	{
		base.OnDisable();

		GameEvent ev = GetSelectedEvent();

		if(ev != null)
		{
			// The same lookup must find the same event here or the listener stays attached.
			ev.RemoveListener(Do);
		}
	}
}
