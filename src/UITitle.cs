/*
 * Title screen. The start button plays a start sound that survives the scene change and destroys
 * itself after the clip's length. It also fades the screen out and restarts the game once the fade
 * has finished.
 */
using DalreLin.Basic;
using UnityEngine;
using UnityEngine.UI;

public class UITitle : MonoBehaviour
{
	[SerializeField]
	private Animator anim;

	[SerializeField]
	private Button gameStartButton;

	[SerializeField]
	private AudioSource gameStartSound;

	void Start ()
	{
		gameStartButton.onClick.AddListener(GameStart);
	}

	void GameStart()
	{
		// The helper runs the cleanup coroutine on the sound object itself, since this object is
		// unloaded with the title scene.
		MonoBehaviourHelper helper = gameStartSound.gameObject.AddComponent<MonoBehaviourHelper> ();
		gameStartSound.Play ();
		// Unparenting is needed because DontDestroyOnLoad only applies to root objects.
		gameStartSound.transform.parent = null;
		DontDestroyOnLoad (gameStartSound);
		CoroutineUtility.StartWaitForSecends(helper, gameStartSound.clip.length, ()=>
		{
			Destroy (gameStartSound.gameObject);
		});

		anim.Play ("Fadeout");

		CoroutineUtility.WaitForStateEnd (anim, this, "Fadeout", ()=>
		{
			GameManager.Instance.RestartGame();
		});
	}

	void Update()
	{

	}
}
