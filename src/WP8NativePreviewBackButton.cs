/*
 * Draws a green Back button whenever the loaded scene differs from the one active at creation, and
 * reloads that first scene when pressed.
 */
using UnityEngine;

public class WP8NativePreviewBackButton : WPNFeaturePreview {
	
	private string initalSceneName = "scene";
	
	//--------------------------------------
	// INITIALIZE
	//--------------------------------------
	
	public static WP8NativePreviewBackButton Create() {
		
		return new GameObject("BackButton").AddComponent<WP8NativePreviewBackButton>();
	}
	
	private void Awake() {
		// Surviving scene loads keeps the first scene name and the button across later scenes.
		DontDestroyOnLoad(gameObject);
		initalSceneName = Application.loadedLevelName;
	}
	
	void OnGUI () {
		int bWidth = 120;
		// With width 120, the 120 by 48 button sits 144 pixels from the right edge and 24 from the
		// top.
		float xPos = Screen.width - bWidth * 1.2f;
		float yPos = bWidth * 0.2f;
		
		
		
		if(!Application.loadedLevelName.Equals(initalSceneName)) {
			Color defaultColor = GUI.color;
			GUI.color = Color.green;
			if (GUI.Button (new Rect (xPos,yPos,bWidth, bWidth * 0.4f), "Back")) {
				Application.LoadLevel(initalSceneName);
			}
			GUI.color = defaultColor;
		}
	}
	
}
