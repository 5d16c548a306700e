/*
 * Creates a titled message popup on a new GameObject; its callback runs OnComplete, dispatches
 * "complete" and destroys the object.
 */
using UnityEngine;

public class WP8Message : WP8PopupBase {

	/// <summary>
	/// The empty default delegate lets OnComplete be called with no subscribers.
	/// </summary>
	public System.Action OnComplete = delegate {};

	//--------------------------------------
	// INITIALIZE
	//--------------------------------------

	public static WP8Message Create(string title, string message) {
		WP8Message m = new GameObject("WP8Message").AddComponent<WP8Message>();
		m.title = title;
		m.message = message;
		m.init();

		return m;
	}

	public void init() {

	}

	public void onPopUpCallBack() {

		OnComplete();

		dispatch("complete");
		GameObject.Destroy(gameObject);
	}

}
