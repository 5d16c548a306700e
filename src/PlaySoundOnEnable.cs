/*
 * Plays the clip at this object's position every time the component is enabled.
 */
using UnityEngine;

public class PlaySoundOnEnable : MonoBehaviour
{
	[SerializeField]
	private AudioClip clip;

	void OnEnable ()
	{
		AudioManager.Instance.PlaySound (clip, transform.position);
	}
}
