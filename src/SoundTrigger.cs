/*
 * Plays the clip at this object's position when a collider enters its trigger. It can be limited
 * to colliders carrying the given tag.
 */
using UnityEngine;

public class SoundTrigger : MonoBehaviour
{
    public AudioClip clip;
    public bool useTagFliter = false;

	[FoldoutItem("useTagFliter", true)]
    public string tagFliter = "Player";

    void OnTriggerEnter(Collider co)
    {
        // With the filter off, every entering collider plays the sound.
        if (useTagFliter && co.tag != tagFliter)
        {
            return;
        }

        if (clip == null)
        {
            return;
        }
        
        AudioManager.Instance.PlaySound(clip, transform.position);
    }
}
