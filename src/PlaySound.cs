/*
 * Asks the AudioManager singleton to play clip at this object's position.
 */
using UnityEngine;

public class PlaySound : GameAction 
{
	public AudioClip clip;
	public override void Do(params object[] args)
	{
		Singleton<AudioManager>.Instance.PlaySound(clip, transform.position );
	}

}
