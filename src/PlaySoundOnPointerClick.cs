/*
 * Plays the clip through the audio manager when the UI element is clicked, and does nothing if no
 * clip is assigned.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class PlaySoundOnPointerClick : MonoBehaviour, IPointerClickHandler 
{
	public AudioClip clip;

	public void OnPointerClick(PointerEventData data)
	{
		if(clip)
		{
			AudioManager.Instance.PlaySound(clip);
		}
	}
}
