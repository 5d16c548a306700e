/*
 * Drives the game with no engine but Host. Main registers the scenes, installs the watches, loads
 * Title and clicks Start, then plays two runs with one tap each, clicking Restart after the first
 * game over and Quit after the second. Frames advance only in Step, which after each frame polls
 * every watch in order and prints a line only when it differs from what that watch gave last.
 * Errors and exceptions logged at any point are counted, and the count decides the exit code.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;

/// <summary>
/// The example host: does the engine's part and no more. It loads the Title scene, steps frames at
/// 30 a second, taps and clicks as a player would, and prints what the player sees; everything that
/// happens is computed by the game's scripts.
/// </summary>
public static class Program
{
	/// <summary>
	/// Parallel to m_last: entry w of m_last is the line watch w gave on the previous frame, and
	/// Watch appends to both lists so their counts stay equal.
	/// </summary>
	static List<Func<string>> m_watches = new List<Func<string>>();
	static List<string> m_last = new List<string>();
	static int m_problems;

	public static int Main()
	{
		// Hooked before anything is loaded, so errors raised while scenes build are counted too;
		// warnings and plain logs are not.
		Application.logMessageReceived += (message, stackTrace, type) => { if (type == LogType.Exception || type == LogType.Error) m_problems++; };
		// Registers the scene builders and Resources assets that the loads below rely on.
		Scenes.Register();
		// Installed before the first Step, so the first frame's lines are printed.
		WatchWhatThePlayerSees();

		Application.LoadLevel("Title");
		Step(2);
		// PlayerPrefs.GetFloat gives 0 when no best score has been saved.
		Print("Title: " + Object.FindObjectsOfType<Text>().First(t => t.name == "Title").text + ", best score so far " + PlayerPrefs.GetFloat("bestScore"));
		Click(Object.FindObjectsOfType<Button>().First(b => b.name == "StartButton").gameObject);
		// Run 1 ends on Restart and plays again; run 2 ends on Quit, which the wait after the loop
		// expects to lead back to Title.
		for (int run = 1; run <= 2; run++)
		{
			StepUntil(() => State() == GameState.Gaming);
			// The jelly runs over the score triggers, then a tap turns it toward the edge.
			Step(36);
			Print("Tap");
			Host.Tap();
			StepUntil(() => State() == GameState.GameOver);
			// 45 frames is 1.5 seconds at 30 frames a second.
			Step(45);
			Click(Panel(run == 1 ? "RestartButton" : "QuitButton"));
		}
		StepUntil(() => Application.loadedLevelName == "Title");
		Host.Quit();
		Print("Quit: OnApplicationQuit sent and every object destroyed");
		Print(m_problems == 0 ? "No error logged" : m_problems + " errors logged");
		// 0 when nothing was logged as an error, 1 otherwise.
		return m_problems == 0 ? 0 : 1;
	}

	#region Host
	static void Print(string line) { Console.WriteLine(line); }

	static void Click(GameObject go)
	{
		Print("Click " + go.name);
		Host.Click(go);
	}

	static void Step(int frames)
	{
		for (int i = 0; i < frames; i++)
		{
			Host.Step();
			for (int w = 0; w < m_watches.Count; w++)
			{
				string line = m_watches[w]();
				// A null is still stored, so the same text after a null prints again: "Screen
				// shown", null, "Screen shown" prints twice.
				if (line != null && line != m_last[w]) Print(line);
				m_last[w] = line;
			}
		}
	}

	static void StepUntil(Func<bool> condition)
	{
		// The condition is checked before each frame, so one already true steps nothing; after 900
		// frames (30 seconds) it returns without failing and Main carries on.
		for (int i = 0; i < 900 && !condition(); i++) Step(1);
	}
	#endregion

	#region What the player sees
	static GameState State()
	{
		var manager = Object.FindObjectOfType<GameManager>();
		// None also covers scenes with no GameManager, such as Title.
		return manager == null ? GameState.None : manager.gameState;
	}

	static PlayerUIController UI() { return Object.FindObjectOfType<PlayerUIController>(); }

	/// <summary>
	/// Button objects are named label plus "Button" by MakeButton, so "RestartButton" is the
	/// Restart button under the game-over panel.
	/// </summary>
	static GameObject Panel(string name) { return UI().ui_GameOver.transform.Find(name).gameObject; }

	static Player Jelly() { return Object.FindObjectOfType<Player>(); }

	/// <summary>
	/// Each watch gives a line for the current frame (null when it has nothing to say); a line is
	/// printed when it changes.
	/// </summary>
	static void WatchWhatThePlayerSees()
	{
		Watch(() => "Scene loaded: " + Application.loadedLevelName);
		// A changed hash prints a new line, which marks a new Player after a restart.
		Watch(() => Jelly() == null ? null : "Player created: " + Jelly().GetHashCode().ToString("x"));
		Watch(() => UI() == null || State() == GameState.None ? null : "State: " + State() + ", HUD " + (UI().ui_HUD.activeSelf ? "shown" : "hidden") + ", game-over panel " + (UI().ui_GameOver.activeSelf ? "shown" : "hidden"));
		Watch(() => UI() == null || !UI().ui_HUD.activeSelf ? null : "Score: " + UI().ui_HUD.transform.Find("Score").GetComponent<Text>().text);
		Watch(() =>
		{
			if (Jelly() == null) return null;
			// Shifting by half a degree moves the range to [-0.5, 359.5), so an angle just below
			// 360 reads near 0; 270 gives 270.5, then 270.5, then 270, and 270 % 90 = 0 prints
			// "Heading: 270 degrees". Angles between the quarter turns give null and print
			// nothing.
			float y = Mathf.Repeat(Jelly().transform.localEulerAngles.y + 0.5f, 360) - 0.5f;
			return Math.Abs(y % 90) < 0.01f ? "Heading: " + Math.Round(y) + " degrees" : null;
		});
		// Grounded is checked first; above y = 0 and not grounded gives null, since the ground's
		// top is at 0.
		Watch(() => Jelly() == null ? null : Jelly().character.controller.isGrounded ? "On the ground" : Jelly().transform.position.y < 0 ? "Off the ground, falling" : null);
		// The Die check is part of the line, so the line prints again if the Animator's state
		// changes while the jelly is dead.
		Watch(() => Jelly() == null ? null : Jelly().health.isDied ? "The jelly died, its Animator plays Die: " + Jelly().GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("Die") : "The jelly is alive");
		Watch(() => UI() != null && UI().ui_GameOver.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("Enable") ? "Game-over panel plays Enable" : null);
		Watch(() =>
		{
			if (UI() == null || !UI().ui_GameOver.activeSelf) return null;
			var best = UI().ui_GameOver.transform.Find("BestScore").GetComponent<Text>();
			// The colour is added only when it is not white, which shows the panel coloured the
			// text for a new best.
			return "Best score: " + best.text + (best.color == Color.white ? "" : ", coloured " + best.color);
		});
		// Distinct and OrderBy keep the line the same whatever order the sources are found in;
		// DefaultIfEmpty turns no playing source into "none".
		Watch(() => "Sounds playing: " + string.Join(", ", Object.FindObjectsOfType<AudioSource>().Where(s => s.isPlaying).Select(s => s.clip.name).Distinct().OrderBy(n => n).DefaultIfEmpty("none")));
		// Either the Fade animator of the level's canvas or the title's UITitle animator in
		// Fadeout counts as a fade.
		Watch(() => Object.FindObjectsOfType<Animator>().Any(a => a.name == "Fade" && a.GetCurrentAnimatorStateInfo(0).IsName("Fadeout")) || Object.FindObjectsOfType<UITitle>().Any(t => t.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("Fadeout")) ? "Screen fades out" : "Screen shown");
	}

	static void Watch(Func<string> line)
	{
		m_watches.Add(line);
		// Starts at null, so a watch's first non-null line always prints.
		m_last.Add(null);
	}
	#endregion
}
