/*
 * Test setup: initializes the game and player managers and replaces any Player objects in the
 * scene with a freshly created main player. Pressing T clears all PlayerPrefs.
 */
using UnityEngine;

public class Tester : MonoBehaviour
{
	void Awake ()
	{
		GameManager.Init ();
		PlayerManager.Init ();
	}

	void Update ()
	{
		if(Input.GetKeyDown(KeyCode.T))
		{
			PlayerPrefs.DeleteAll();
			Debug.Log ("PlayerPrefs.DeleteAll ();");
		}
		
	}

    void Start()
    {
		Player[] players = FindObjectsOfType<Player> ();
		
		foreach(var player in players)
		{
			// DestroyImmediate removes the players at once, before CreateMainPlayer runs.
			DestroyImmediate(player.gameObject);
		}	

		PlayerManager.Instance.CreateMainPlayer ();
    }
}
