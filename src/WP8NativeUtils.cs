/*
 * Both preloader methods have empty bodies and do nothing when called.
 */
using UnityEngine;

public class WP8NativeUtils  {
		
	public static void ShowPreloader() {

	}
	
	public static void HidePreloader() {

	}
	
	
}
