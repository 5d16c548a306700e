/*
 * Shows the tutorial until the first click, then hides it. Each frame, the jelly and HUD are shown
 * only when the tutorial is inactive, and jellySubstitute only while it is active.
 */
using UnityEngine;

public class Tutorial : MonoBehaviour
{
	[SerializeField]
	private GameObject jellySubstitute;
	[SerializeField]
	private GameObject jelly;
	[SerializeField]
	private UIHUD uiHUD;

	private GameObject go;

	void Awake ()
	{
		go = this.gameObject;		
	}

	void OnEnable ()
	{

	}

	void Update ()
	{
		if(Input.GetMouseButtonDown(0))
		{
			go.SetActive(false);
		}


		// Once this object is inactive its Update stops running, so the states set on the click
		// frame are the ones that stay.
		jelly.SetActive(!go.activeSelf);
		jellySubstitute.SetActive(go.activeSelf);
		uiHUD.gameObject.SetActive(!go.activeSelf);
	}
}
