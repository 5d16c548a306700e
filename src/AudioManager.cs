using UnityEngine;

/// <summary>
/// Plays one-off sounds on sources that are removed when their clip ends.
/// </summary>
public class AudioManager : Singleton<AudioManager>
{
	/// <summary>
	/// Plays the clip from a new object at position.
	/// </summary>
	public void PlaySound(AudioClip clip, Vector3 position)
	{
		GameObject go = new GameObject("Sound " + clip.name);
		go.transform.position = position;
		Play(go, clip);
	}

	/// <summary>
	/// Plays the clip from the manager itself, with no position of its own.
	/// </summary>
	public void PlaySound(AudioClip clip)
	{
		Play(gameObject, clip);
	}

	void Play(GameObject go, AudioClip clip)
	{
		AudioSource source = go.AddComponent<AudioSource>();
		source.clip = clip;
		source.Play();
		Destroy(go == gameObject ? (Object)source : go, clip.length);
	}
}
