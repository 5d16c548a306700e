/*
 * When a collider with the filter tag enters the trigger (or any collider, when filtering is off),
 * recycles the target after waitTime seconds.
 */
using UnityEngine;

public class WaitAndRecycleOnTriggerEnter : MonoBehaviour
{
    public Component target;
    public float waitTime = 10;
    public bool useTagFliter = true;

	[FoldoutItem("useTagFliter", true)]
    public string tagFliter = "Player";

    void OnTriggerEnter(Collider co)
    {
        if (useTagFliter && co.tag != tagFliter)
        {
            return;
        }

        // Each entry starts its own timer, so several entries schedule several Recycle calls.
        CoroutineUtility.StartWaitForSecends(this, waitTime, () =>
        {
            target.Recycle();
        });
    }
}
