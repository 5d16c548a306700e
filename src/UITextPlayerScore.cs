/*
 * Shows the current score: it is written on enable, then updated from onScoreChanged until the
 * component is disabled.
 */
using UnityEngine;
using UnityEngine.UI;

public class UITextPlayerScore : MonoBehaviour
{
	public Text text;
    #region Private Methods

    private void OnEnable()
    {
        // Writing the value first covers changes made while the component was disabled.
        text.text = PlayerManager.Instance.score.ToString();
        PlayerManager.Instance.onScoreChanged += OnScoreChanged;
    }

    private void OnDisable()
    {
        if (PlayerManager.Instance != null)
        {
            PlayerManager.Instance.onScoreChanged -= OnScoreChanged;
        }
    }

    private void OnScoreChanged(float score)
    {
        // Stops the handler from writing once the Text is destroyed or unassigned while still
        // subscribed.
        if(text == null)
        {
            return;
        }

        text.text = score.ToString();
    }
    #endregion Private Methods
}
