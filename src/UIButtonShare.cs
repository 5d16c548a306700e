/*
 * On click, captures the screen once rendering has finished and shares it with a message naming
 * the app, the best score and its store page. The message is in Chinese when the system language
 * is Chinese. The captured texture is destroyed a frame after the share call.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class UIButtonShare : UIButtonAction
{
    #region Private Methods

    protected override void OnClick()
    {
        StartCoroutine(EntryCoroutine());
    }
    #endregion Private Methods

    private IEnumerator EntryCoroutine()
    {
        // ReadPixels needs the finished frame, so capture waits for the end of the frame.
        yield return new WaitForEndOfFrame();

		Texture2D texture = new Texture2D(Screen.width, Screen.height, TextureFormat.RGB24, false);
		texture.ReadPixels(new Rect(0, 0, Screen.width, Screen.height), 0, 0);
		// Apply uploads the pixels just read into the texture before it is shared.
		texture.Apply();

        yield return 0;

        // The store link is built from the app's package name.
        string site = "https://play.google.com/store/apps/details?id="
            + UniRatePlugin.GetPackageName();
        // Uses float ToString, so a best of 12 reads "12" and 12.5 reads "12.5".
        string scoreString = PlayerManager.Instance.bestScore.ToString();
        string applicationName = UniRatePlugin.GetApplicationName();
        string messageFormat = "#{0}# This is my score:{1}, Can you beat me? {2}";
        if (Application.systemLanguage == SystemLanguage.Chinese)
        {
            messageFormat = "#{0}# 这是我的分数:{1}, 你能打败我吗? {2}";
        }
        // Placeholders: {0} is the app name, {1} the score and {2} the store link.
        string message = string.Format(messageFormat, applicationName, scoreString, site);
       
        UM_ShareUtility.ShareMedia("Share", message, texture);

        yield return 0;

        DestroyObject(texture);
    }
}
