/*
 * On enable, shows the saved best score. When the current score equals it, the text takes the
 * highlight colour and a sound plays one second later; otherwise the colour captured in Awake is
 * restored.
 */
using UnityEngine;
using UnityEngine.UI;
using DalreLin.Basic;

public class UITextPlayerBestScore : MonoBehaviour
{
	[SerializeField]
	private Text text;

	[SerializeField]
	private Color colorOnBreakTheScore;

	[SerializeField]
	private AudioClip soundOnBreakTheScore;

	private Color initialColor;
	
	private void Awake ()
	{
		// Captured once so later enables can undo the highlight.
		initialColor = text.color;
	}
	
    private void OnEnable()
    {
    	float bestScore = PlayerManager.Instance.bestScore;
    	float score = PlayerManager.Instance.score;
        // Equality is read as a new record because the score setter raises bestScore whenever the
        // score exceeds it. It also holds when both values are 0.
        if (bestScore == score)
        {
        	CoroutineUtility.StartWaitForSecends(this, 1f, ()=>	AudioManager.Instance.PlaySound(soundOnBreakTheScore));
        	text.color = this.colorOnBreakTheScore;
        }
        else
        {
            text.color = this.initialColor;
        }
        text.text = PlayerManager.Instance.bestScore.ToString();
    }
}
