/*
 * Maps animation event IDs to clips. Each reported event plays, at this object's position, every
 * clip paired with that ID.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class PlaySoundsOnAnimationEvent : MonoBehaviour
{
	[Serializable]
	public class EventSoundPair
	{
		public string eventID;
		public AudioClip clip;
	}

	[SerializeField]
	private AnimationEventListener listener;

	[HideInInspector]
	public List<EventSoundPair> sounds;
	
	void Awake()
	{
		listener.onEventReceived += OnEventReceived;
	}

	void OnEventReceived (string eventID)
	{
		// Pairs are not deduplicated, so an ID listed twice plays both clips, and an ID with no
		// pair plays nothing.
		foreach(var pair in sounds)
		{
			if (eventID == pair.eventID)
			{
				AudioManager.Instance.PlaySound (pair.clip, transform.position);
			}
		}
	}
}
