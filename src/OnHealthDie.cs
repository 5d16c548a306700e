/*
 * Forwards the Health death callback to a UnityEvent, so responses can be wired in the Inspector.
 */
using UnityEngine;
using UnityEngine.Events;

public class OnHealthDie : MonoBehaviour
{
	public Health health;
	public UnityEvent onDie = new UnityEvent();

	void Awake ()
	{
		health.onDie += () => 
		{
			onDie.Invoke();
		};
	}
}
