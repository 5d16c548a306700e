using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts on an empty engine world at time zero, with the game's scenes and assets
/// registered, PlayerPrefs in a file of its own, and the errors logged collected.
/// </summary>
public abstract class World : IDisposable
{
	protected List<string> errors = new List<string>();
	protected List<string> logs = new List<string>();

	protected World()
	{
		Environment.SetEnvironmentVariable("PLAYERPREFS_FILE", Path.Combine(Path.GetTempPath(), "standin-tests-" + Environment.ProcessId, "PlayerPrefs.txt"));
		PlayerPrefs.DeleteAll();
		Host.Reset();
		Scenes.Register();
		Application.logMessageReceived += OnLog;
	}

	void OnLog(string message, string stackTrace, LogType type)
	{
		(type == LogType.Log ? logs : errors).Add(message);
	}

	public void Dispose()
	{
		Application.logMessageReceived -= OnLog;
	}

	/// <summary>
	/// Builds objects as a scene load does and returns what build made.
	/// </summary>
	protected static T Build<T>(Func<T> build)
	{
		T made = default(T);
		Host.Build(() => made = build());
		return made;
	}

	protected static void Steps(float seconds)
	{
		Host.Step((int)Math.Round(seconds * 30));
	}

	/// <summary>
	/// Steps until the condition holds, 30 seconds at the most; false if it never did.
	/// </summary>
	protected static bool StepUntil(Func<bool> condition)
	{
		for (int i = 0; i < 900; i++)
		{
			if (condition()) return true;
			Host.Step();
		}
		return condition();
	}

	/// <summary>
	/// Restarts the game as the title does and returns the main player once Level01 is loaded.
	/// </summary>
	protected static Player StartLevel()
	{
		GameManager.Instance.RestartGame();
		Host.Step();
		return PlayerManager.Instance.mainPlayer;
	}

	protected static GameObject Named(string name)
	{
		return UnityEngine.Object.FindObjectsOfType<Transform>().First(t => t.name == name).gameObject;
	}
}
