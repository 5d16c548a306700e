/*
 * Runs its actions when the Unity message named by eventID arrives: each lifecycle, visibility,
 * update, left-click and trigger message becomes an EventIDs string, which is compared with
 * eventID. A trigger by a collider tagged Player sends the PlayerOnly id instead of the plain one,
 * so a plain trigger selection never reacts to the player. eventID still loads data saved under
 * the field name eventName.
 */
using UnityEngine;

public class DoGameActionsOnEventObsoleted : DoGameActions 
{
	[HideInInspector]
	[UnityEngine.Serialization.FormerlySerializedAs("eventName")]
	public string eventID;

	protected void Awake()
	{
		OnEventReceivedObsoleted(EventIDs.MonoBehaviour.OnAwake);
	}

	protected void Start()
	{
		OnEventReceivedObsoleted(EventIDs.MonoBehaviour.OnStart);
	}

	protected override void OnEnable()
	{
		base.OnEnable();

		OnEventReceivedObsoleted(EventIDs.MonoBehaviour.OnEnable);
	}

	protected override void OnDisable()
	{
		base.OnDisable();

		OnEventReceivedObsoleted(EventIDs.MonoBehaviour.OnDisable);
	}

	protected void OnBecameVisible()
	{
		OnEventReceivedObsoleted(EventIDs.MonoBehaviour.OnBecameVisible);
	}

	protected void OnBecameInvisible()
	{
		OnEventReceivedObsoleted(EventIDs.MonoBehaviour.OnBecameInvisible);
	}

	protected void Update()
	{
		OnEventReceivedObsoleted(EventIDs.MonoBehaviour.OnUpdate);

		if(Input.GetMouseButtonDown(0))
		{
			OnEventReceivedObsoleted(EventIDs.Input.OnLMBDown);
		}
	}

	protected void OnTriggerEnter(Collider co)
	{
		if( co.tag != "Player")
		{
			OnEventReceivedObsoleted(EventIDs.MonoBehaviour.OnTriggerEnter, co);
		}else{
			OnEventReceivedObsoleted(EventIDs.MonoBehaviour.OnTriggerEnterPlayerOnly, co);
		}
	}

	protected void OnTriggerStay(Collider co)
	{
		if( co.tag != "Player")
		{
			OnEventReceivedObsoleted(EventIDs.MonoBehaviour.OnTriggerStay, co);
		}else{
			OnEventReceivedObsoleted(EventIDs.MonoBehaviour.OnTriggerStayPlayerOnly, co);
		}
	}

	protected void OnTriggerExit(Collider co)
	{
		if( co.tag != "Player")
		{
			OnEventReceivedObsoleted(EventIDs.MonoBehaviour.OnTriggerExit, co);
		}else{
			OnEventReceivedObsoleted(EventIDs.MonoBehaviour.OnTriggerExitPlayerOnly, co);
		}
	}

	/// <summary>
	/// The comparison is exact, case-sensitive string equality, so eventID must equal an EventIDs
	/// value such as OnTriggerEnter character for character.
	/// </summary>
	protected virtual void OnEventReceivedObsoleted(string eventName, params object[] args)
	{
		// Args such as the collider are passed to Do, which hands them on to the actions.
		if(eventID == eventName)
		{
			Do(args);
		}
	}
}
