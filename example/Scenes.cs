using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// What the game's scenes and prefabs hold, built as the engine would load them: objects with the
/// game's components, fields set as the scene sets them, blank placeholders for art and sound.
/// </summary>
public static class Scenes
{
	/// <summary>
	/// Registers the Title and Level01 scenes and the assets that the game loads from Resources.
	/// </summary>
	public static void Register()
	{
		Host.RegisterScene("Title", BuildTitle);
		Host.RegisterScene("Level01", BuildLevel01);
		if (Resources.Load("Player", typeof(Player)) == null)
		{
			Host.RegisterResource("Player", BuildPlayerPrefab());
			Host.RegisterResource("AudioMixer", new UnityEngine.Audio.AudioMixer());
			Host.RegisterResource("TextureEffector", BuildTextureEffectorPrefab());
		}
	}

	#region Helpers
	/// <summary>
	/// A new object under parent (none for a root) at a local position.
	/// </summary>
	public static GameObject Make(string name, Transform parent = null, Vector3 position = default(Vector3))
	{
		var go = new GameObject(name);
		go.transform.SetParent(parent, false);
		go.transform.localPosition = position;
		return go;
	}

	/// <summary>
	/// Sets serialized fields, public or private, by name, as a scene file does.
	/// </summary>
	public static T Set<T>(T target, params object[] namesAndValues)
	{
		for (int i = 0; i < namesAndValues.Length; i += 2)
			for (Type t = target.GetType(); t != null; t = t.BaseType)
			{
				var f = t.GetField((string)namesAndValues[i], System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic);
				if (f == null) continue;
				f.SetValue(target, namesAndValues[i + 1]);
				break;
			}
		return target;
	}

	public static AudioClip Clip(string name, float seconds)
	{
		return AudioClip.Create(name, (int)(seconds * 44100), 1, 44100, false);
	}

	public static Collider Box(GameObject go, Vector3 size, bool isTrigger)
	{
		var co = go.AddComponent<Collider>();
		co.size = size;
		co.isTrigger = isTrigger;
		return co;
	}

	public static Button MakeButton(string label, Transform parent)
	{
		var go = Make(label + "Button", parent);
		go.AddComponent<Text>().text = label;
		return go.AddComponent<Button>();
	}

	static Camera MakeCamera(Vector3 position)
	{
		var go = Make("Main Camera", null, position);
		go.tag = "MainCamera";
		return go.AddComponent<Camera>();
	}
	#endregion

	#region Prefabs
	/// <summary>
	/// The jelly: Player, Health, CharacterController, Animator and Jelly, referring to each other.
	/// </summary>
	public static GameObject BuildPlayerPrefab()
	{
		var go = Host.CreateAsset("Player");
		go.tag = "Player";
		go.transform.localEulerAngles = new Vector3(0, 270, 0);
		var controller = go.AddComponent<CharacterController>();
		controller.height = 1;
		controller.center = new Vector3(0, 0.5f, 0);
		var health = go.AddComponent<Health>();
		var jelly = Set(go.AddComponent<Jelly>(), "anim", go.AddComponent<Animator>());
		jelly.health = health;
		var player = go.AddComponent<Player>();
		player.health = health;
		player.character = jelly;
		return go;
	}

	static GameObject BuildTextureEffectorPrefab()
	{
		var go = Host.CreateAsset("TextureEffector");
		go.AddComponent<Camera>().enabled = false;
		go.AddComponent<UnityStandardAssets.ImageEffects.Blur>();
		go.AddComponent<TextureEffector>();
		return go;
	}
	#endregion

	#region Scenes
	static void BuildTitle()
	{
		MakeCamera(new Vector3(0, 0, -10));
		var canvas = Make("Canvas");
		Make("Title", canvas.transform).AddComponent<Text>().text = Application.productName;
		var sound = Make("StartSound", canvas.transform).AddComponent<AudioSource>();
		sound.clip = Clip("start", 0.5f);
		Set(canvas.AddComponent<UITitle>(), "anim", canvas.AddComponent<Animator>(), "gameStartButton", MakeButton("Start", canvas.transform), "gameStartSound", sound);
	}

	/// <summary>
	/// Ground 10 long toward -x and 4 wide toward -z, its top at 0; score triggers at x = -1, -2,
	/// -3; the seasons' trigger around the start; the lava below; the HUD and the game-over panel.
	/// </summary>
	static void BuildLevel01()
	{
		MakeCamera(new Vector3(0, 8, -8));
		var ground = Make("Ground", null, new Vector3(-4, -0.5f, -1));
		ground.layer = LayerMask.NameToLayer("Environment");
		Box(ground, new Vector3(10, 1, 4), false);
		for (int i = 1; i <= 3; i++)
		{
			var trigger = Make("ScoreTrigger" + i, null, new Vector3(-i, 0.5f, 0));
			Box(trigger, new Vector3(0.2f, 1, 2), true);
			var onEnter = trigger.AddComponent<DoGameActionsOnEventObsoleted>();
			onEnter.eventID = EventIDs.MonoBehaviour.OnTriggerEnterPlayerOnly;
			onEnter.actions.Add(trigger.AddComponent<IncreasePlayerScore>());
		}
		var lava = Make("Lava", null, new Vector3(0, -20, 0));
		Box(lava, new Vector3(50, 1, 50), true);
		lava.AddComponent<Lava>().colliderListener = lava.AddComponent<ColliderEventListener>();
		BuildAmbient(new Vector3(0, 0.5f, 0));
		BuildUI();
	}

	/// <summary>
	/// An Ambient whose trigger of 2 x 2 x 2 stands at triggerPosition, with 16 seasons.
	/// </summary>
	public static Ambient BuildAmbient(Vector3 triggerPosition)
	{
		var trigger = Make("SeasonTrigger", null, triggerPosition);
		Box(trigger, new Vector3(2, 2, 2), true);
		var go = Make("Ambient");
		var bgm = go.AddComponent<AudioSource>();
		bgm.clip = Clip("music", 240);
		Func<int, Color> color = i => new Color(i / 15f, 1 - i / 15f, 0.5f);
		var steps = Enumerable.Range(0, 16).ToArray();
		return Set(go.AddComponent<Ambient>(),
			"seasonChangeEventListener", trigger.AddComponent<ColliderEventListener>(),
			"bgImage", Make("Background").AddComponent<Image>(),
			"bgm", bgm,
			"sun", Make("Sun").AddComponent<Light>(),
			"bgColors", steps.Select(color).ToArray(),
			"skyColors", steps.Select(color).ToArray(),
			"equtorColors", steps.Select(color).ToArray(),
			"groundColors", steps.Select(color).ToArray(),
			"sunDirections", steps.Select(i => new Vector3(50, i * 22.5f, 0)).ToArray(),
			"sunIntensitys", steps.Select(i => 0.5f + i / 30f).ToArray());
	}

	static void BuildUI()
	{
		var canvas = Make("Canvas");
		var fade = Make("Fade", canvas.transform).AddComponent<Animator>();

		var hud = Make("HUD", canvas.transform);
		hud.SetActive(false);
		Set(hud.AddComponent<UIHUD>(), "anim", hud.AddComponent<Animator>());
		var score = Make("Score", hud.transform);
		score.AddComponent<UITextPlayerScore>().text = score.AddComponent<Text>();

		var gameOver = Make("GameOver", canvas.transform);
		gameOver.SetActive(false);
		gameOver.AddComponent<UIGameOver>().anim = gameOver.AddComponent<Animator>();
		var best = Make("BestScore", gameOver.transform);
		Set(best.AddComponent<UITextPlayerBestScore>(), "text", best.AddComponent<Text>(), "colorOnBreakTheScore", new Color(1, 0.8f, 0), "soundOnBreakTheScore", Clip("best", 1));
		Set(gameOver.AddComponent<UIButtonRestartGame>(), "button", MakeButton("Restart", gameOver.transform), "anim", fade);
		Set(gameOver.AddComponent<UIButtonQuit>(), "button", MakeButton("Quit", gameOver.transform), "anim", fade);
		gameOver.AddComponent<UIButtonLeaderboard>().button = MakeButton("Leaderboard", gameOver.transform);
		gameOver.AddComponent<UIButtonShare>().button = MakeButton("Share", gameOver.transform);
		gameOver.AddComponent<UIButtonRate>().button = MakeButton("Rate", gameOver.transform);

		var controller = canvas.AddComponent<PlayerUIController>();
		controller.ui_HUD = hud;
		controller.ui_GameOver = gameOver;
	}
	#endregion
}
