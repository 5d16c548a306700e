/*
 * Empty component whose Start and Update hooks run but have empty bodies.
 */
using UnityEngine;

public class FadeAudioOnEnable : MonoBehaviour
{
    #region Private Methods

    private void Start()
    {
    
    }

    private void Update()
    {
    
    }

    #endregion Private Methods
}
