/*
 * Shows the game-over panel only in the GameOver state and the HUD only in Gaming, updating both
 * whenever GameManager reports a state change.
 */
using UnityEngine;

public class PlayerUIController : MonoBehaviour
{
    #region Public Fields

    public GameObject ui_GameOver;
    public GameObject ui_HUD;

    #endregion Public Fields
    #region Private Methods

    private void Awake()
    {
        GameManager.Instance.onGameStateChanged += OnGameStateChanged; 
    }

    private void OnGameStateChanged(GameState state)
    {
        // If either panel is unassigned, neither one is toggled.
        if(ui_GameOver == null)
        {
            return;
        }

        if(ui_HUD == null)
        {
            return;
        }

        // Any other state hides both panels.
        ui_GameOver.SetActive(state == GameState.GameOver);
        ui_HUD.SetActive(state == GameState.Gaming);
    }

    #endregion Private Methods
}
