/*
 * On Awake, starts the ad manager and shows a banner anchored at the top centre. It then starts
 * analytics with the platform name as the channel and logging off, and enables the rating
 * component.
 */
using DalreLin.Basic;
using UnityEngine;

public class MobilePluginManager : Singleton<MobilePluginManager>
{
    #region Private Methods

    private void Awake()
    {
        SA_Singleton<UM_AdManager>.instance.Init();
        // The banner id returned here is what ShowBanner takes.
        int adBannerID = SA_Singleton<UM_AdManager>.instance.CreateAdBanner (TextAnchor.UpperCenter);
        SA_Singleton<UM_AdManager>.instance.ShowBanner (adBannerID);

        Umeng.Analytics.StartWithAppKeyAndChannelId("YOUR_UMENG_APP_KEY", Application.platform.ToString());
        Umeng.Analytics.SetLogEnabled(false);
        UniRate.Instance.enabled = true;
    }

    #endregion Private Methods
}
