/*
 * Each frame, moves this object to the main player's horizontal position while keeping its own
 * height, so it stays beneath the player.
 */
using UnityEngine;

public class Lava : MonoBehaviour
{
    #region Public Fields

    public ColliderEventListener colliderListener;
    private Transform tsm;

    #endregion Public Fields

    private void Awake()
    {
        tsm = transform;
    }
    #region Public Methods
    private void Update()
    {
        // Requires PlayerManager to already hold a main player with a character, since this is
        // read every frame.
        tsm.position = PlayerManager.Instance.mainPlayer.character.tsm.position.Change(y: tsm.position.y);
    }
    #endregion Public Methods
}
