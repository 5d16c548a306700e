using UnityEngine;
using System.Collections;
using UnionAssets.FLE;

public class WPN_TextureLoader : EventDispatcher {

	private string _url;

	//--------------------------------------
	// INITIALIZE
	//--------------------------------------
	public static WPN_TextureLoader Create() {
		return new GameObject("WPN_TextureLoader").AddComponent<WPN_TextureLoader>();
	}

	public void LoadTexture(string url) {
		_url = url;
		StartCoroutine(LoadCoroutin());
	}

	/// <summary>
	/// Waits for the request to finish, then dispatches "loaded" with the downloaded texture as
	/// payload, or with null when the request failed, and destroys the loader.
	/// </summary>
	private IEnumerator LoadCoroutin() {
		WWW www = new WWW(_url);
		yield return www;

		dispatch("loaded", www.error == null ? www.texture : null);
		www.Dispose();
		Destroy(gameObject);
	}
	
}
