/*
 * Plays one clip at this object's position when the listener reports an animation event whose ID
 * equals the configured one. Other IDs are ignored.
 */
using UnityEngine;

public class PlaySoundOnAnimationEvent : MonoBehaviour
{
	[SerializeField]
	private AnimationEventListener listener;

	[SerializeField]
	private string eventID;

	[SerializeField]
	private AudioClip clip;
	
	void Awake()
	{
		listener.onEventReceived += OnEventReceived;
	}

	void OnEventReceived (string eventID)
	{
		if (eventID == this.eventID)
		{
			AudioManager.Instance.PlaySound (clip, transform.position);
		}
	}
}
