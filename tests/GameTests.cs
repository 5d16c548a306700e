/*
 * Drives the game through the World base's host: each test loads or builds a scene, advances
 * simulated time with Host.Step, Steps or StepUntil, injects clicks, taps and key presses, then
 * asserts on scene objects, the singleton managers and saved preferences. Most tests take a player
 * from StartLevel and end the run by setting its health to zero, which the managers react to at
 * once. MakeBrick is also used by ServiceTests to build a small brick. The last test runs the
 * example host as two child processes that share one preferences file.
 */
using System.Diagnostics;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using Object = UnityEngine.Object;

/// <summary>
/// The game's own flow, in the scenes the example host builds.
/// </summary>
public class GameTests : World
{
	/// <summary>
	/// Reads only animator layer 0, so a state playing on another layer counts as not playing.
	/// </summary>
	static bool IsPlaying(Animator anim, string state) { return anim.GetCurrentAnimatorStateInfo(0).IsName(state); }

	[Fact]
	public void Title_StartButtonPlaysTheKeptSoundFadesOutThenRestarts()
	{
		Application.LoadLevel("Title");
		// Stepping after LoadLevel lets the load take effect before scene objects are looked up.
		Host.Step(2);
		var sound = Object.FindObjectOfType<AudioSource>();
		// Gives the scene's audio source a 1.5 s clip so the checks below can tell whether the
		// source survives the scene change and when it goes away.
		sound.clip = Scenes.Clip("start", 1.5f);
		Host.Click(Named("StartButton"));

		Assert.True(sound.isPlaying);
		Assert.True(IsPlaying(Object.FindObjectOfType<UITitle>().GetComponent<Animator>(), "Fadeout"));
		// Traced: still on Title after 0.9 s and on Level01 by 1.1 s, so the fade-out ends between
		// the two; the sound plays on after the load and is gone by 1.6 s, past its 1.5 s clip.
		Steps(0.9f);
		Assert.Equal("Title", Application.loadedLevelName);
		Steps(0.2f);
		Assert.Equal("Level01", Application.loadedLevelName);
		Assert.True(sound != null && sound.isPlaying);
		Steps(0.5f);
		// Unity's overloaded equality makes a destroyed object compare equal to null.
		Assert.True(sound == null);
	}

	[Fact]
	public void RestartGame_LoadsLevel01ThenCreatesAClonedPlayerAndStartsGaming()
	{
		// A nonzero score before the restart shows that the restart puts it back to 0.
		PlayerManager.Instance.score = 5;
		int restarts = 0;
		GameManager.Instance.onGameRestart += () => restarts++;

		var player = StartLevel();

		Assert.Equal(0, PlayerManager.Instance.score);
		Assert.NotNull(Object.FindObjectOfType<MobilePluginManager>());
		Assert.Equal(1, restarts);
		Assert.Equal(GameState.Gaming, GameManager.Instance.gameState);
		// The scene's player is a clone, not the prefab asset GameResources holds.
		Assert.NotSame(GameResources.player, player);
		var jelly = player.GetComponent<Jelly>();
		// These asserts pin the wiring: player, Jelly and Health refer to the same component
		// instances on the player object.
		Assert.Same(jelly, player.character);
		Assert.Same(player.GetComponent<Health>(), player.health);
		Assert.Same(player.health, jelly.health);
		Assert.Same(player.GetComponent<CharacterController>(), jelly.controller);
		// errors holds what World captured as logged errors during the test.
		Assert.Empty(errors);
	}

	[Fact]
	public void Jelly_RunsOnTheGroundTurnsOnTapFallsOffTheEndAndDies()
	{
		var jelly = (Jelly)StartLevel().character;
		var anim = jelly.GetComponent<Animator>();
		// After 0.5 s the jelly stands on the ground near x = -1.5, with y equal to 0 to three
		// decimals.
		Steps(0.5f);
		Assert.True(jelly.controller.isGrounded);
		Assert.True(anim.GetBool("isGrounding"));
		Assert.InRange(jelly.transform.position.x, -1.6f, -1.4f);
		Assert.Equal(0, jelly.transform.position.y, 3);

		// A tap turns the jelly; 0.3 s later its y rotation reads 180 degrees.
		Host.Tap();
		Steps(0.3f);
		Assert.Equal(180, jelly.transform.localEulerAngles.y, 2);
		// StepUntil returns true once the condition holds, so this asserts that the jelly does
		// leave the ground.
		Assert.True(StepUntil(() => !jelly.controller.isGrounded));
		Assert.False(anim.GetBool("isGrounding"));
		// Death comes between 0.9 s and 1.1 s after it leaves the ground.
		Steps(0.9f);
		Assert.False(jelly.health.isDied);
		Steps(0.2f);
		Assert.True(jelly.health.isDied);
		Assert.True(IsPlaying(anim, "Die"));
		var stopped = jelly.transform.position;
		// Once dead, the jelly no longer moves over further frames.
		Host.Step(3);
		Assert.Equal(stopped, jelly.transform.position);
	}

	[Fact]
	public void Death_TurnsToGameOverWithThePanelItsEnableTheBestScoreAndTheMusicFading()
	{
		var player = StartLevel();
		var ui = Object.FindObjectOfType<PlayerUIController>();
		var music = Object.FindObjectOfType<Ambient>().GetComponent<AudioSource>();
		// After 1.2 s of running the HUD score reads 3.
		Steps(1.2f);
		Assert.Equal("3", Named("Score").GetComponent<Text>().text);
		Assert.True(ui.ui_HUD.activeSelf);

		// No step follows, so the state change, panel swap and saved best below happen inside the
		// health setter's chain.
		player.health.curHp = 0;

		Assert.Equal(GameState.GameOver, GameManager.Instance.gameState);
		Assert.True(ui.ui_GameOver.activeSelf);
		Assert.False(ui.ui_HUD.activeSelf);
		var best = ui.ui_GameOver.transform.Find("BestScore").GetComponent<Text>();
		Assert.Equal("3", best.text);
		// A colour other than white marks the score as a new best.
		Assert.NotEqual(Color.white, best.color);
		Assert.Equal(3, PlayerPrefs.GetFloat("bestScore"));
		// After 1.1 s the panel's Enable state plays, a clip named best plays, and the music is at
		// volume 0.
		Steps(1.1f);
		Assert.True(IsPlaying(ui.ui_GameOver.GetComponent<Animator>(), "Enable"));
		Assert.Contains(Object.FindObjectsOfType<AudioSource>(), s => s.isPlaying && s.clip.name == "best");
		Assert.Equal(0, music.volume);
	}

	[Fact]
	public void BestScore_ShownUncolouredWhenThisRunIsBelowIt()
	{
		// A stored best of 10 is above the 3 this run reaches, so the text shows 10 in white and
		// the saved value stays.
		PlayerPrefs.SetFloat("bestScore", 10);
		var player = StartLevel();
		Steps(1.2f);
		player.health.curHp = 0;

		var best = Object.FindObjectOfType<UITextPlayerBestScore>().GetComponent<Text>();
		Assert.Equal("10", best.text);
		Assert.Equal(Color.white, best.color);
		Assert.Equal(10, PlayerPrefs.GetFloat("bestScore"));
	}

	[Fact]
	public void RestartAndQuitButtons_FadeOutThenRestartOrLoadTitle()
	{
		var first = StartLevel();
		first.health.curHp = 0;
		var fade = Named("Fade").GetComponent<Animator>();
		// The restart plays the Fadeout state first; after 1.1 s the old player is destroyed and a
		// new mainPlayer runs in the Gaming state.
		Host.Click(Named("RestartButton"));
		Assert.True(IsPlaying(fade, "Fadeout"));
		Steps(1.1f);
		var second = PlayerManager.Instance.mainPlayer;
		Assert.True(first == null && second != null);
		Assert.Equal(GameState.Gaming, GameManager.Instance.gameState);

		second.health.curHp = 0;
		// Quit also fades before loading Title.
		Host.Click(Named("QuitButton"));
		Steps(1.1f);
		Assert.Equal("Title", Application.loadedLevelName);
	}

	[Fact]
	public void Tester_ReplacesScenePlayersByANewMainPlayerAndTClearsPrefs()
	{
		// Build returns the lambda's result; here a Tester is added next to a stray player clone.
		var stray = Build(() =>
		{
			new GameObject("Tester").AddComponent<Tester>();
			return Object.Instantiate(GameResources.player);
		});
		PlayerPrefs.SetFloat("bestScore", 4);
		Host.Step();

		// After one step the stray is destroyed and only the manager's main player remains.
		Assert.True(stray == null);
		Assert.Same(PlayerManager.Instance.mainPlayer, Object.FindObjectsOfType<Player>().Single());
		// Pressing T resets the stored best score to 0.
		Host.PressKey(KeyCode.T);
		Host.Step();
		Assert.Equal(0, PlayerPrefs.GetFloat("bestScore"));
	}

	[Fact]
	public void Tutorial_ATapHidesItAndShowsTheJellyAndTheHUD()
	{
		GameObject tutorial = null, jelly = null, substitute = null;
		var hud = Build(() =>
		{
			tutorial = new GameObject("Tutorial");
			jelly = new GameObject("Jelly");
			substitute = new GameObject("Substitute");
			var ui = new GameObject("HUD").AddComponent<UIHUD>();
			// Scenes.Set takes name and value pairs for the Tutorial component, wiring its jelly,
			// jellySubstitute and uiHUD to these objects.
			Scenes.Set(tutorial.AddComponent<Tutorial>(), "jelly", jelly, "jellySubstitute", substitute, "uiHUD", ui);
			return ui.gameObject;
		});
		// Before a tap the jelly and HUD are hidden and the substitute shows; the tap swaps them
		// and hides the tutorial.
		Host.Step();
		Assert.False(jelly.activeSelf || hud.activeSelf);
		Assert.True(substitute.activeSelf);

		Host.Tap();
		Host.Step();
		Assert.False(tutorial.activeSelf || substitute.activeSelf);
		Assert.True(jelly.activeSelf && hud.activeSelf);
	}

	[Fact]
	public void Lava_FollowsTheMainPlayerHorizontallyAtItsOwnHeight()
	{
		var player = StartLevel();
		Steps(0.5f);
		// The lava stays within 0.15 of the player's x while its y is fixed at -20.
		var lava = Object.FindObjectOfType<Lava>().transform.position;
		Assert.InRange(lava.x - player.transform.position.x, -0.15f, 0.15f);
		Assert.Equal(-20, lava.y);
	}

	/// <summary>
	/// A brick of a unit cube's eight corners, its selectors picking the top, bottom, start and end.
	/// </summary>
	public static Brick MakeBrick(string name)
	{
		var go = new GameObject(name);
		// Bits of the index pick the corner: bit 0 gives x, bit 1 gives y, bit 2 gives z; for
		// example i = 6 (binary 110) gives (-0.5, 0.5, 0.5).
		var corners = Enumerable.Range(0, 8).Select(i => new Vector3((i & 1) - 0.5f, (i >> 1 & 1) - 0.5f, (i >> 2 & 1) - 0.5f)).ToArray();
		go.AddComponent<MeshFilter>().sharedMesh = new Mesh { vertices = corners };
		// Each call adds another VerticeSelector to the same object, holding the indices of the
		// corners that match its rule.
		System.Func<System.Func<Vector3, bool>, VerticeSelector> select = rule =>
		{
			var s = go.AddComponent<VerticeSelector>();
			s.selectedIndices = Enumerable.Range(0, 8).Where(i => rule(corners[i])).ToArray();
			return s;
		};
		var brick = go.AddComponent<Brick>();
		brick.mf = go.GetComponent<MeshFilter>();
		brick.mc = go.AddComponent<MeshCollider>();
		// Traced: top corners are 2, 3, 6 and 7, so the slope start holds 2 and 3 and the slope
		// end 6 and 7; bottom is 0, 1, 4 and 5; depth and width end both hold 4 to 7, width start
		// 0 to 3.
		brick.slopeStartVerticeSelector = select(v => v.y > 0 && v.z < 0);
		brick.slopeEndVerticeSelector = select(v => v.y > 0 && v.z > 0);
		brick.bottomVerticeSelector = select(v => v.y < 0);
		brick.depthVerticeSelector = select(v => v.z > 0);
		brick.widthStartVerticeSelector = select(v => v.z < 0);
		brick.widthEndVerticeSelector = select(v => v.z > 0);
		return brick;
	}

	[Fact]
	public void Spike_ShowsItsModelOnlyOnAThickFlatEvenBrick()
	{
		GameObject[] models = new GameObject[3];
		var bricks = Build(() => Enumerable.Range(0, 3).Select(i =>
		{
			var brick = MakeBrick("Brick" + i);
			models[i] = new GameObject("Model" + i);
			Scenes.Set(brick.gameObject.AddComponent<Spike>(), "model", models[i], "brick", brick);
			return brick;
		}).ToArray());
		// Three bricks: height 2 and flat, height 1.5, and height 2 with the slope end raised to
		// 2.5.
		bricks[0].topHeight = 2;
		bricks[1].topHeight = 1.5f;
		bricks[2].topHeight = 2;
		bricks[2].slopeEndHeight = 2.5f;
		// Straight after Build the model is still hidden.
		Assert.False(models[0].activeSelf);

		// After 0.2 s only the first brick shows its model, and its thickness reads 2.
		Steps(0.2f);
		Assert.Equal(2, bricks[0].thickness);
		Assert.Equal(new[] { true, false, false }, models.Select(m => m.activeSelf));
	}

	[Fact]
	public void Ambient_PlayerEnteringStartsTheMusicAndCyclesTheSeasons()
	{
		// The player starts at x = 5, where the music does not start; moved to the origin, it
		// starts within 0.2 s at volume 1.
		var ambient = Build(() => Scenes.BuildAmbient(Vector3.zero));
		var music = ambient.GetComponent<AudioSource>();
		var sun = Object.FindObjectOfType<Light>();
		var player = Build(() =>
		{
			var go = new GameObject("Player") { tag = "Player" };
			go.transform.position = new Vector3(5, 0, 0);
			return go.AddComponent<CharacterController>();
		});
		Host.Step();
		Assert.False(music.isPlaying);

		player.transform.position = Vector3.zero;
		Steps(0.2f);
		Assert.True(music.isPlaying);
		Assert.Equal(1, music.volume);
		// At 5 s the sun's angles are within 0.5 of (50, 11.25, 0).
		Steps(4.8f);
		Assert.InRange((sun.transform.localEulerAngles - new Vector3(50, 11.25f, 0)).magnitude, 0, 0.5f);
		Steps(6);
		Assert.Equal(new Color(1 / 15f, 14 / 15f, 0.5f), RenderSettings.ambientSkyColor);
		// curIndex is private, so it is read by reflection; it is still 0 at 11 s and 1 by 15.2 s.
		var curIndex = typeof(Ambient).GetField("curIndex", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic);
		Assert.Equal(0, curIndex.GetValue(ambient));
		Steps(4.2f);
		Assert.Equal(1, curIndex.GetValue(ambient));
	}

	[Fact]
	public void Health_ClampsReportsChangesAndDiesOncePerDeath()
	{
		var health = Build(() => new GameObject("Health").AddComponent<Health>());
		health.maxHp = 3;
		int deaths = 0;
		var changes = new System.Collections.Generic.List<float>();
		health.onDie += () => deaths++;
		health.onHealthChanged += changes.Add;

		// Traced with maxHp 3: 5 is clamped and reported as 3; -2 becomes 0, reported, first
		// death; decrementing at 0 stays 0 with no report and no death; IncreaseHp(1) reports 1;
		// setting 0 reports 0 and dies again.
		health.curHp = 5;
		health.curHp = -2;
		health.curHp--;
		health.IncreaseHp(1);
		health.curHp = 0;

		Assert.Equal(new[] { 3f, 0f, 1f, 0f }, changes);
		Assert.Equal(2, deaths);
	}

	[Fact]
	public void Score_ReportsBeforeStoringAndKeepsOnlyABetterBest()
	{
		var manager = PlayerManager.Instance;
		PlayerPrefs.SetFloat("bestScore", 2);
		var seen = new System.Collections.Generic.List<string>();
		// The handler records the new value with the score at call time, which shows the event
		// fires before the score is stored.
		manager.onScoreChanged += x => seen.Add(x + " after " + manager.score);

		manager.score = 1;
		// Setting the same score again is not reported.
		manager.score = 1;
		Assert.Equal(2, manager.bestScore);
		manager.score = 3;
		// IncreasePlayerScore adds its value to the current score, 3 + 2 = 5, which beats the
		// stored best of 2 and replaces it.
		var increase = new GameObject("Coin").AddComponent<IncreasePlayerScore>();
		increase.value = 2;
		increase.Do();

		Assert.Equal(new[] { "1 after 0", "3 after 1", "5 after 3" }, seen);
		Assert.Equal(5, manager.bestScore);
	}

	[Fact]
	public void GameState_ReportsOnlyRealChangesAndGameOverAfterTheChange()
	{
		var manager = GameManager.Instance;
		var seen = new System.Collections.Generic.List<string>();
		// Duplicate Gaming is not reported, and onGameOver fires after the GameOver change has
		// been reported.
		manager.onGameStateChanged += s => seen.Add(s + " from " + manager.gameState);
		manager.onGameOver += () => seen.Add("over");

		manager.gameState = GameState.Gaming;
		manager.gameState = GameState.Gaming;
		manager.gameState = GameState.GameOver;

		Assert.Equal(new[] { "Gaming from None", "GameOver from Gaming", "over" }, seen);
	}

	[Fact]
	public void Example_PlaysTwoRunsAndTheSecondStartKeepsTheBestScore()
	{
		// A fresh temp folder per test gives both runs one shared preferences file that no other
		// test touches.
		string prefs = Path.Combine(Path.GetTempPath(), "example-prefs-" + System.Guid.NewGuid(), "PlayerPrefs.txt");
		System.Func<string> run = () =>
		{
			// Runs this assembly's entry point under dotnet with both output streams captured.
			var start = new ProcessStartInfo("dotnet", typeof(Scenes).Assembly.Location) { RedirectStandardOutput = true, RedirectStandardError = true };
			start.Environment["PLAYERPREFS_FILE"] = prefs;
			using (var process = Process.Start(start))
			{
				string output = process.StandardOutput.ReadToEnd() + process.StandardError.ReadToEnd();
				process.WaitForExit();
				Assert.Equal(0, process.ExitCode);
				return output;
			}
		};

		string first = run();
		foreach (var line in new[] { "Title: Game, best score so far 0", "Click StartButton", "Scene loaded: Level01", "State: Gaming, HUD shown", "Score: 3", "Heading: 180 degrees", "The jelly died", "State: GameOver, HUD hidden, game-over panel shown", "Game-over panel plays Enable", "Best score: 3, coloured", "Click RestartButton", "Click QuitButton", "Quit: OnApplicationQuit sent", "No error logged" })
			Assert.Contains(line, first);
		// The second run's title reads the best score of 3 that the first run saved.
		Assert.Contains("best score so far 3", run());
	}
}
