/*
 * Each time it is enabled, waits for the end of the frame and captures the main camera into a
 * half-resolution render texture that is reused across enables. A blurred copy of it is then shown
 * in the RawImage.
 */
using UnityEngine;
using UnityEngine.UI;

public class SetRawImageToBluredScreenTexOnEnable : MonoBehaviour
{
	public RawImage target;
	
	private RenderTexture rt;
	
	void OnEnable ()
	{
		// Waiting for the end of the frame lets rendering finish before the capture.
		CoroutineUtility.StartWaitForEndOfFrame (this, () => 
        {
            if (this.rt == null)
            {
                this.rt = new RenderTexture (Screen.width / 2, Screen.height / 2, 24);
            }
            this.rt.ReadPixels (Camera.main);
        
            target.texture = TextureEffector.instance.Blur (rt, 0.1f);
        });
		
	}
}
