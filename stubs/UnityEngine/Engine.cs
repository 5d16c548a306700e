// Stand-in for the engine's static services (Time, Input, Application, Debug, PlayerPrefs, Screen,
// Resources, Random, GUI), its yield instructions, attributes and enums, as the game calls them.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public static class Time
	{
		public static float deltaTime { get; internal set; }
		public static int frameCount { get; internal set; }
		public static float timeSinceLevelLoad { get { return (float)(Host.s_time - Host.s_levelLoadTime); } }
	}

	public static class Input
	{
		internal static HashSet<KeyCode> s_pending = new HashSet<KeyCode>(), s_down = new HashSet<KeyCode>();
		/// <summary>
		/// True in the frame after the host's tap.
		/// </summary>
		public static bool GetMouseButtonDown(int button) { return s_down.Contains(KeyCode.Mouse0 + button); }
		public static bool GetKeyDown(KeyCode key) { return s_down.Contains(key); }
	}

	public delegate void LogCallback(string condition, string stackTrace, LogType type);

	public static class Application
	{
		public static bool isPlaying = true;
		public static RuntimePlatform platform = RuntimePlatform.LinuxPlayer;
		/// <summary>
		/// Set by the host as the device's language.
		/// </summary>
		public static SystemLanguage systemLanguage = SystemLanguage.English;
		public static string productName = "Game", bundleIdentifier = "com.example.game";
		public static string loadedLevelName { get; internal set; } = "";
		public static bool isLoadingLevel { get { return Host.s_pendingLevel != null; } }
		public static event LogCallback logMessageReceived = (c, s, t) => { };

		/// <summary>
		/// Loads the scene the host registered under this name at the end of the frame.
		/// </summary>
		public static void LoadLevel(string name) { Host.s_pendingLevel = name; }

		internal static void Log(LogType type, string message, string stackTrace)
		{
			(type == LogType.Log ? Console.Out : Console.Error).WriteLine(message);
			logMessageReceived(message, stackTrace, type);
		}
	}

	public enum LogType { Error, Assert, Warning, Log, Exception }

	public static class Debug
	{
		public static void Log(object message) { Application.Log(LogType.Log, Convert.ToString(message, CultureInfo.InvariantCulture), ""); }
		public static void LogError(object message) { Application.Log(LogType.Error, Convert.ToString(message, CultureInfo.InvariantCulture), ""); }
		public static void LogException(Exception exception) { Application.Log(LogType.Exception, exception.GetType().Name + ": " + exception.Message, exception.StackTrace); }
	}

	/// <summary>
	/// Kept in a file outside the checkout (PLAYERPREFS_FILE names another), so a later run still
	/// has what an earlier one saved.
	/// </summary>
	public static class PlayerPrefs
	{
		static Dictionary<string, float> s_values;
		static string s_path;

		static Dictionary<string, float> values
		{
			get
			{
				string path = Environment.GetEnvironmentVariable("PLAYERPREFS_FILE")
					?? Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "unity-standin", "PlayerPrefs.txt");
				if (s_values == null || path != s_path)
				{
					s_path = path;
					s_values = File.Exists(path)
						? File.ReadAllLines(path).Select(l => l.Split('\t')).ToDictionary(p => p[0], p => float.Parse(p[1], CultureInfo.InvariantCulture))
						: new Dictionary<string, float>();
				}
				return s_values;
			}
		}

		static void Save()
		{
			Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(s_path)));
			File.WriteAllLines(s_path, s_values.Select(p => p.Key + "\t" + p.Value.ToString("R", CultureInfo.InvariantCulture)));
		}

		public static float GetFloat(string key, float defaultValue = 0) { float v; return values.TryGetValue(key, out v) ? v : defaultValue; }
		/// <summary>
		/// Every call rewrites the whole file at once; Unity's SetFloat only changes the value in
		/// memory, and the value reaches disk on quit or on PlayerPrefs.Save.
		/// </summary>
		public static void SetFloat(string key, float value) { values[key] = value; Save(); }
		public static void DeleteAll() { values.Clear(); Save(); }
	}

	public static class Screen
	{
		/// <summary>
		/// These are fixed at 720 by 1280 in this stub, whereas Unity's read-only properties give
		/// the current screen or window size.
		/// </summary>
		public static int width = 720, height = 1280;
	}

	public static class Resources
	{
		/// <summary>
		/// The asset the host registered; a component type picks that component of a GameObject.
		/// </summary>
		public static Object Load(string path, Type systemTypeInstance)
		{
			Object asset;
			if (!Host.s_resources.TryGetValue(path, out asset)) return null;
			if (asset is GameObject go && typeof(Component).IsAssignableFrom(systemTypeInstance)) return go.GetComponent(systemTypeInstance);
			return systemTypeInstance.IsInstanceOfType(asset) ? asset : null;
		}
	}

	public static class Random
	{
		static System.Random s_random = new System.Random();
		public static int Range(int min, int max) { return min >= max ? min : s_random.Next(min, max); }
		/// <summary>
		/// max is never returned here, since NextDouble stays below 1, whereas Unity's float Range
		/// includes max.
		/// </summary>
		public static float Range(float min, float max) { return min + (float)s_random.NextDouble() * (max - min); }
	}

	public static class GUI
	{
		public static Color color = Color.white;
		/// <summary>
		/// Nothing is drawn; true in the frame the host pressed the button with this text.
		/// </summary>
		public static bool Button(Rect position, string text) { return Host.s_guiPress == text; }
	}

	public class YieldInstruction { }
	public sealed class WaitForEndOfFrame : YieldInstruction { }
	public sealed class WaitForSeconds : YieldInstruction
	{
		internal float m_seconds;
		public WaitForSeconds(float seconds) { m_seconds = seconds; }
	}
	/// <summary>
	/// Unity's CustomYieldInstruction implements IEnumerator, with MoveNext returning keepWaiting;
	/// this one offers only keepWaiting.
	/// </summary>
	public abstract class CustomYieldInstruction
	{
		public abstract bool keepWaiting { get; }
	}
	public sealed class Coroutine : YieldInstruction
	{
		internal MonoBehaviour m_owner;
		internal System.Collections.IEnumerator m_routine;
		internal object m_wait;
		internal bool m_done;
		internal int m_frame;
		internal double m_until;
	}

	[AttributeUsage(AttributeTargets.Field)] public sealed class SerializeField : Attribute { }
	[AttributeUsage(AttributeTargets.Field | AttributeTargets.Property)] public sealed class HideInInspector : Attribute { }
	[AttributeUsage(AttributeTargets.Class)] public sealed class ExecuteInEditMode : Attribute { }
	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public sealed class RequireComponent : Attribute { public RequireComponent(Type requiredComponent) { } }
	[AttributeUsage(AttributeTargets.Field, AllowMultiple = true)] public abstract class PropertyAttribute : Attribute { }
	/// <summary>
	/// min and max are dropped in this stub; Unity's RangeAttribute keeps them as public fields.
	/// </summary>
	public sealed class RangeAttribute : PropertyAttribute { public RangeAttribute(float min, float max) { } }

	public enum WrapMode { Default = 0, Once = 1, Loop = 2, PingPong = 4 }
	public enum HideFlags { None = 0, HideInHierarchy = 1, HideInInspector = 2, DontSave = 52, HideAndDontSave = 61 }
	public enum KeyCode { None = 0, T = 116, Mouse0 = 323 }
	public enum TextAnchor { UpperLeft, UpperCenter, UpperRight, MiddleLeft, MiddleCenter, MiddleRight, LowerLeft, LowerCenter, LowerRight }
	public enum TextureFormat { RGB24 = 3, RGBA32 = 4 }
	public enum SystemLanguage { Chinese = 6, English = 10 }
	public enum RuntimePlatform { LinuxPlayer = 13, Android = 11 }
}

namespace UnityEngine.Serialization
{
	[AttributeUsage(AttributeTargets.Field)]
	public sealed class FormerlySerializedAs : Attribute { public FormerlySerializedAs(string oldName) { } }
}

namespace UnityEngine.SceneManagement
{
	/// <summary>
	/// The game imports this namespace; scenes load through Application.LoadLevel.
	/// </summary>
	public static class SceneManager { }
}
