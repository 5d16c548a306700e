// Stand-ins for the game's mobile plugins (ads, game services, sharing, analytics, rating, the event
// dispatcher and the Windows Phone store): each logs what it was asked and answers as a device with
// no network and no purchases would. Nothing here reaches a service.
using System;
using System.Collections.Generic;
using UnityEngine;

public class SA_Singleton<T> : MonoBehaviour where T : MonoBehaviour
{
	static T s_instance;
	/// <summary>
	/// The one instance, found in the scene or made on a new object kept through loads.
	/// </summary>
	public static T instance
	{
		get
		{
			if (s_instance == null) s_instance = FindObjectOfType<T>();
			if (s_instance == null)
			{
				s_instance = new GameObject(typeof(T).Name).AddComponent<T>();
				DontDestroyOnLoad(s_instance.gameObject);
			}
			return s_instance;
		}
	}
}

public class UM_AdManager : SA_Singleton<UM_AdManager>
{
	int m_lastBannerId;
	public void Init() { Debug.Log("UM_AdManager: init"); }
	public int CreateAdBanner(TextAnchor anchor)
	{
		Debug.Log("UM_AdManager: banner " + ++m_lastBannerId + " created at " + anchor);
		return m_lastBannerId;
	}
	/// <summary>
	/// No network: the banner is shown empty.
	/// </summary>
	public void ShowBanner(int id) { Debug.Log("UM_AdManager: banner " + id + " shown (no network, no ad)"); }
}

public enum UM_ConnectionState { UNDEFINED, CONNECTING, CONNECTED, DISCONNECTED }

public class UM_GameServiceManager : SA_Singleton<UM_GameServiceManager>
{
	public UM_ConnectionState ConnectionSate { get; private set; }
	/// <summary>
	/// No network: the connection fails and the state is DISCONNECTED.
	/// </summary>
	public void Connect()
	{
		ConnectionSate = UM_ConnectionState.DISCONNECTED;
		Debug.Log("UM_GameServiceManager: connect failed (no network)");
	}
	public void SubmitScore(string leaderboardId, long score) { Debug.Log("UM_GameServiceManager: submit " + score + " to " + leaderboardId); }
	public void ShowLeaderBoardUI(string leaderboardId) { Debug.Log("UM_GameServiceManager: show " + leaderboardId); }
}

public static class UM_ShareUtility
{
	public static void ShareMedia(string caption, string message, Texture2D texture)
	{
		Debug.Log("UM_ShareUtility: " + caption + " [" + texture.width + "x" + texture.height + "] " + message);
	}
}

namespace Umeng
{
	public static class Analytics
	{
		public static void StartWithAppKeyAndChannelId(string appKey, string channelId) { Debug.Log("Umeng.Analytics: start " + appKey + " / " + channelId); }
		public static void SetLogEnabled(bool value) { Debug.Log("Umeng.Analytics: log " + (value ? "on" : "off")); }
	}
}

public class UniRate : SA_Singleton<UniRate>
{
	public static UniRate Instance { get { return instance; } }
	/// <summary>
	/// No network: no prompt is shown.
	/// </summary>
	public void PromptIfNetworkAvailable() { Debug.Log("UniRate: no network, no rating prompt"); }
}

public static class UniRatePlugin
{
	public static string GetPackageName() { return Application.bundleIdentifier; }
	public static string GetApplicationName() { return Application.productName; }
}

public class WPNFeaturePreview : MonoBehaviour { }

public class WP8ProductTemplate { }

public enum WP8PurchaseCodes { SUCCSESS, UNKNOWN }

/// <summary>
/// The store of a device with no purchases: it holds no product.
/// </summary>
public class WP8InAppPurchasesManager
{
	public static WP8InAppPurchasesManager instance { get; } = new WP8InAppPurchasesManager();
	public List<WP8ProductTemplate> products = new List<WP8ProductTemplate>();
}

namespace UnionAssets.FLE
{
	public class EventDispatcher : MonoBehaviour
	{
		Dictionary<string, Action<object>> m_listeners = new Dictionary<string, Action<object>>();
		public void addEventListener(string eventName, Action<object> listener)
		{
			Action<object> l;
			m_listeners[eventName] = m_listeners.TryGetValue(eventName, out l) ? l + listener : listener;
		}
		public void dispatch(string eventName) { dispatch(eventName, null); }
		public void dispatch(string eventName, object data)
		{
			Action<object> l;
			if (m_listeners.TryGetValue(eventName, out l)) l(data);
		}
	}
}
