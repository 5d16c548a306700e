/*
 * Acts as its own event handler: each Unity lifecycle, update, left-click and trigger message
 * raises the matching GameEvent, and the base class subscribes Do to the one that selectedEventID
 * names. Trigger events pass the Collider as their argument, so the chained actions can read it.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class DoGameActionOnSelfMonoBehaviourEvent : DoGameActionsOnEvent, IEventHandler
{
	public GameEvent onAwake 					= new GameEvent("onAwake");
	public GameEvent onStart					= new GameEvent("onStart");
	public GameEvent onEnable 					= new GameEvent("onEnable");
	public GameEvent onDisable					= new GameEvent("onDisable");
	public GameEvent onUpdate					= new GameEvent("onUpdate");
	public GameEvent onLMBDown					= new GameEvent("onLMBDown");
	public GameEvent onTriggerEnter				= new GameEvent("onTriggerEnter", "Collider");
	public GameEvent onTriggerStay				= new GameEvent("onTriggerStay", "Collider");
	public GameEvent onTriggerExit				= new GameEvent("onTriggerExit", "Collider");

	public override MonoBehaviour eventHandler {
		get {
			return this;
		}
	}
		
	/// <summary>
	/// GetSelectedEvent searches this array for the event whose id equals selectedEventID; a
	/// subclass can override it to offer more events.
	/// </summary>
	public virtual GameEvent[] GetEvents()
	{
		return new GameEvent[]{onAwake, onStart, onEnable, onDisable, onUpdate, onLMBDown, onTriggerEnter, onTriggerStay, onTriggerExit, onTriggerStay};
	}
		
	protected override void Awake()
	{
		base.Awake();

		onAwake.Invoke();
	}
		
	protected void Start()
	{
		onStart.Invoke();
	}
	protected override void OnEnable()
	{
		base.OnEnable();

		onEnable.Invoke();
	}
	protected override void OnDisable()
	{
		base.OnDisable();

		onDisable.Invoke();
	}
	
	protected void Update()
	{
		onUpdate.Invoke();

		// Button 0 is the left mouse button; onLMBDown fires once, on the frame it goes down,
		// after onUpdate.
		if(Input.GetMouseButtonDown(0))
            onLMBDown.Invoke();


    }
    protected void OnTriggerEnter(Collider co)
	{
		onTriggerEnter.Invoke(co);
	}
	protected void OnTriggerStay(Collider co)
	{
		onTriggerStay.Invoke(co);
	}
	protected void OnTriggerExit(Collider co)
	{
		onTriggerExit.Invoke(co);
	}
}
