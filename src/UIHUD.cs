/*
 * Subscribes to score changes while enabled and unsubscribes when disabled. The handler has an
 * empty body, so the subscription has no visible effect.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIHUD : MonoBehaviour
{
    [SerializeField]
    private Animator anim;

    #region Private Methods

    private void OnEnable()
    {
        PlayerManager.Instance.onScoreChanged += OnScoreChanged;
    }

    private void OnDisable()
    {
        // Skips unsubscribing when no manager instance is available, such as during teardown.
        if (PlayerManager.Instance != null)
        {
            PlayerManager.Instance.onScoreChanged -= OnScoreChanged;
        }
    }

    private void OnScoreChanged(float score)
    {
    }
    #endregion Private Methods
}
