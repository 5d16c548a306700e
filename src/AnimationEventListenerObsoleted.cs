/*
 * Passes each string event ID given to OnEventReceived on to the one GameEvent that GetEvents
 * returns.
 */
using UnityEngine;

public class AnimationEventListenerObsoleted : MonoBehaviour, IEventHandler {

    public GameEvent onEventReceived = new GameEvent("onEventReceived", "string eventID");

    public GameEvent[] GetEvents()
    {
        return new[] {onEventReceived};
    }
    
    public void OnEventReceived(string eventID) {
        onEventReceived.Invoke(eventID);
    }
}
