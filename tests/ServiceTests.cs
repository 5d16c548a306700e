/*
 * Checks that the game-over buttons reach the outside services by matching the lines those
 * services write to the captured logs, then covers helper classes one by one: polygon
 * triangulation, a path sampled by length, brick mesh shaping, screen blur, ground shadows, an
 * object switcher, the phone message, back button and texture loader, result types and resource
 * loading. GameOverButton starts a level and kills the player so the panel's buttons exist before
 * one is looked up. The World base supplies the host, logs and the Build helper.
 */
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using Object = UnityEngine.Object;

/// <summary>
/// Buttons to outside services, tools, and the Windows Phone parts, on the plugin stand-ins.
/// </summary>
public class ServiceTests : World
{
	static GameObject GameOverButton(string name)
	{
		// The buttons sit on the game-over panel, which appears only once the player dies.
		StartLevel().health.curHp = 0;
		return Named(name);
	}

	[Fact]
	public void LeaderboardButton_ConnectsSubmitsTheBestScoreAsAWholeNumberAndShows()
	{
		// 12.7 is submitted as 12, so the fraction is cut off, not rounded.
		PlayerPrefs.SetFloat("bestScore", 12.7f);
		Host.Click(GameOverButton("LeaderboardButton"));
		Assert.Contains("UM_GameServiceManager: connect failed (no network)", logs);
		Assert.Contains("UM_GameServiceManager: submit 12 to Leaderboard", logs);
		Assert.Contains("UM_GameServiceManager: show Leaderboard", logs);
	}

	[Fact]
	public void ShareButton_SharesTheCaptureWithTheNameBestScoreAndStoreInTheSystemLanguage()
	{
		PlayerPrefs.SetFloat("bestScore", 7);
		var share = GameOverButton("ShareButton");
		// Shares once in the default language, then again after switching the system language to
		// Chinese; stepping after each click lets the share complete before the logs are checked.
		Host.Click(share);
		Host.Step(3);
		Application.systemLanguage = SystemLanguage.Chinese;
		Host.Click(share);
		Host.Step(3);
		string store = "https://play.google.com/store/apps/details?id=com.example.game";
		Assert.Contains("UM_ShareUtility: Share [720x1280] #Game# This is my score:7, Can you beat me? " + store, logs);
		Assert.Contains("UM_ShareUtility: Share [720x1280] #Game# 这是我的分数:7, 你能打败我吗? " + store, logs);
	}

	[Fact]
	public void RateButtonAndMobilePluginManager_ReachTheirStandIns()
	{
		// The component is disabled first so the test can show that the click enables it again.
		UniRate.Instance.enabled = false;
		Host.Click(GameOverButton("RateButton"));
		Assert.Contains("UniRate: no network, no rating prompt", logs);
		Assert.Contains("UM_AdManager: banner 1 shown (no network, no ad)", logs);
		Assert.Contains("Umeng.Analytics: start YOUR_UMENG_APP_KEY / LinuxPlayer", logs);
		Assert.True(UniRate.Instance.enabled);
	}

	[Fact]
	public void Triangulator_SplitsASimplePolygonIntoTriangles()
	{
		var square = new[] { new Vector2(0, 0), new Vector2(1, 0), new Vector2(1, 1), new Vector2(0, 1) };
		var ell = new[] { new Vector2(0, 0), new Vector2(2, 0), new Vector2(2, 1), new Vector2(1, 1), new Vector2(1, 2), new Vector2(0, 2) };
		// Four corners give two triangles, six indices that use every vertex; the six-point L
		// shape gives four triangles, twelve indices, in either winding; two points give none.
		var squareIndices = new Triangulator(square).Triangulate();
		Assert.Equal(6, squareIndices.Length);
		Assert.Equal(new[] { 0, 1, 2, 3 }, squareIndices.Distinct().OrderBy(i => i));
		Assert.Equal(12, new Triangulator(ell).Triangulate().Length);
		Assert.Equal(12, new Triangulator(ell.Reverse().ToArray()).Triangulate().Length);
		Assert.Empty(new Triangulator(square.Take(2).ToArray()).Triangulate());
	}

	[Fact]
	public void Vector3AnimationCurve_EvaluatesPointsByCoveredLength()
	{
		var path = new Vector3AnimationCurve();
		path.AddPoint(Vector3.zero);
		path.AddPoint(new Vector3(3, 0, 0));
		path.AddPoint(new Vector3(3, 4, 0));
		// The legs are 3 and 4 long, 7 in all, so 3/7 lands on the middle point: the parameter is
		// a share of total length, not of the point count.
		Assert.Equal(new Vector3(3, 0, 0), path.Evaluate(3 / 7f));
		Assert.Equal(new Vector3(3, 4, 0), path.Evaluate(1));
		Assert.Equal(Vector3.zero, path.Evaluate(0));
	}

	[Fact]
	public void BrickObsoleted_ShapesItsOwnCloneOfTheMesh()
	{
		Mesh original = null;
		var brick = Build(() =>
		{
			var made = GameTests.MakeBrick("Brick");
			original = made.mf.sharedMesh;
			return made;
		});
		// Changing depth and widthEnd reshapes a clone, and the collider gets the same clone; the
		// original mesh keeps its half-unit x.
		brick.depth = 2;
		brick.widthEnd = 1;

		Assert.NotSame(original, brick.mf.sharedMesh);
		Assert.Same(brick.mf.sharedMesh, brick.mc.sharedMesh);
		Assert.All(original.vertices, v => Assert.Equal(0.5f, System.Math.Abs(v.x)));
		var v7 = brick.mf.sharedMesh.vertices;
		Assert.Equal(new Vector3(1, 0.01f, 1.5f), v7[7]);
		Assert.Equal(new Vector3(-0.499f, 0, -0.5f), v7[0]);
	}

	[Fact]
	public void BlurredScreen_TheRawImageShowsABlurOfTheCaptureSize()
	{
		var image = Build(() =>
		{
			new GameObject("Main Camera") { tag = "MainCamera" }.AddComponent<Camera>();
			var raw = new GameObject("Blurred").AddComponent<RawImage>();
			raw.gameObject.AddComponent<SetRawImageToBluredScreenTexOnEnable>().target = raw;
			return raw;
		});
		// One step gives the raw image a 360 by 640 texture that the effector's camera also
		// renders into.
		Host.Step();
		Assert.Equal(new[] { 360, 640 }, new[] { image.texture.width, image.texture.height });
		var effector = Object.FindObjectOfType<TextureEffector>();
		Assert.Same(effector.GetComponent<Camera>().targetTexture, image.texture);
		// The private m_target is replaced by reflection before Blur is called; the result keeps
		// the input's 30 by 20 size.
		typeof(TextureEffector).GetField("m_target", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(effector, new Texture2D(64, 64));

		var blurred = TextureEffector.instance.Blur(new Texture2D(30, 20), 0.25f);
		Host.Step();
		Assert.Equal(new[] { 30, 20 }, new[] { blurred.width, blurred.height });
		Assert.True(blurred != null);
	}

	[Fact]
	public void ShadowPlane_LiesOnTheGroundUnderItsParentAndHidesWithoutGround()
	{
		// The 4-by-1-by-4 box centred at y = -0.5 has its top at y = 0, below the parent at (1, 3,
		// 1).
		var ground = Scenes.Box(new GameObject("Ground") { layer = LayerMask.NameToLayer("Environment") }, new Vector3(4, 1, 4), false);
		ground.transform.position = new Vector3(0, -0.5f, 0);
		var shadow = Build(() =>
		{
			var parent = new GameObject("Jelly").transform;
			parent.position = new Vector3(1, 3, 1);
			var plane = Scenes.Make("Shadow", parent).AddComponent<ShadowPlane>();
			return plane.transform;
		});
		Host.Step();
		Assert.Equal(new Vector3(1, 0.01f, 1), shadow.position);
		Assert.InRange(shadow.localEulerAngles.x, 269.9f, 270.1f);
		// At x = 5 the parent is beyond the box's half-width of 2, so no ground is found and the
		// shadow scales to zero.
		shadow.parent.position = new Vector3(5, 3, 1);
		Host.Step();
		Assert.Equal(Vector3.zero, shadow.localScale);
	}

	[Fact]
	public void GameObjectSwitcher_KeepsOneObjectActive()
	{
		var switcher = new GameObject("Switcher").AddComponent<GameObjectSwitcher>();
		var objects = new[] { new GameObject("A"), new GameObject("B"), new GameObject("C") };
		switcher.gameObjects = objects;
		switcher.Switch(objects[1]);
		// Switching to an object not in the list leaves B active; an out-of-range index then
		// leaves none active.
		switcher.Switch(new GameObject("Other"));
		Assert.Equal(new[] { false, true, false }, objects.Select(o => o.activeSelf));
		switcher.curActiveIndex = 5;
		Assert.DoesNotContain(objects, o => o.activeSelf);
	}

	[Fact]
	public void WP8Message_CompletesToItsListenersThenIsGone()
	{
		var message = WP8Message.Create("Title", "Text");
		string seen = "";
		// OnComplete runs before the listener for the complete event; a step later the message is
		// destroyed.
		message.OnComplete += () => seen += "complete ";
		message.addEventListener("complete", data => seen += "dispatched");
		message.onPopUpCallBack();
		Host.Step();
		Assert.Equal("complete dispatched", seen);
		Assert.True(message == null);
	}

	[Fact]
	public void WP8NativePreviewBackButton_BackReturnsToTheFirstScene()
	{
		Application.LoadLevel("Title");
		Host.Step();
		WP8NativePreviewBackButton.Create();
		// Back on the first scene starts no load; from Level01 it loads Title.
		Host.PressGuiButton("Back");
		Host.Step();
		Assert.False(Application.isLoadingLevel);
		Application.LoadLevel("Level01");
		Host.Step();
		Host.PressGuiButton("Back");
		Host.Step();
		Assert.Equal("Title", Application.loadedLevelName);
	}

	[Fact]
	public void WPN_TextureLoader_LoadsAPngFromAFileOrALoopbackUrl()
	{
		var png = new byte[] { 137, 80, 78, 71, 13, 10, 26, 10, 0, 0, 0, 13, 73, 72, 68, 82, 0, 0, 0, 3, 0, 0, 0, 2, 8, 2, 0, 0, 0 };
		string file = Path.GetTempFileName();
		File.WriteAllBytes(file, png);
		// Binding port 0 picks a free port, which is then released for the HTTP listener.
		var port = new TcpListener(IPAddress.Loopback, 0);
		port.Start();
		string url = "http://127.0.0.1:" + ((IPEndPoint)port.LocalEndpoint).Port + "/";
		port.Stop();
		using (var server = new HttpListener())
		{
			server.Prefixes.Add(url);
			server.Start();
			// Only one request is answered, which is the one for the URL source.
			server.GetContextAsync().ContinueWith(t => { t.Result.Response.OutputStream.Write(png, 0, png.Length); t.Result.Response.Close(); });
			foreach (var source in new[] { file, url + "jelly.png", file + ".missing" })
			{
				object loaded = "none";
				var loader = WPN_TextureLoader.Create();
				loader.addEventListener("loaded", data => loaded = data);
				loader.LoadTexture(source);
				// The loader destroys itself after reporting; the sleep gives the background load
				// time between steps, and the missing file reports null.
				Assert.True(StepUntil(() => { System.Threading.Thread.Sleep(5); return loader == null; }));
				if (source.EndsWith(".missing"))
					Assert.Null(loaded);
				else
					Assert.Equal(new[] { 3, 2 }, new[] { ((Texture2D)loaded).width, ((Texture2D)loaded).height });
			}
		}
	}

	[Fact]
	public void ResultClasses_ReportSuccessAndFailureAndTheStoreHoldsNoProduct()
	{
		var init = new WP8_InAppsInitResult();
		Assert.True(init.IsSucceeded);
		Assert.Empty(init.products);
		Assert.True(new WP8_Result(false).IsFailed);
		Assert.False(new UM_BaseResult().IsFailed);
		// A success code keeps the text as receipt, and any other code keeps it as error.
		var bought = new WP8PurchseResponce(WP8PurchaseCodes.SUCCSESS, "receipt");
		var failed = new WP8PurchseResponce(WP8PurchaseCodes.UNKNOWN, "error");
		Assert.Equal(new[] { "receipt", null, null, "error" }, new[] { bought.receipt, bought.error, failed.receipt, failed.error });
		Assert.True(bought.IsSuccses && !failed.IsSuccses);
	}

	[Fact]
	public void GameResources_LoadsThePlayerPrefabAndTheMixerFromResources()
	{
		// GameResources holds the same objects that Resources.Load returns for these names.
		Assert.Same(Resources.Load("Player", typeof(Player)), GameResources.player);
		Assert.Same(Resources.Load("AudioMixer", typeof(UnityEngine.Audio.AudioMixer)), GameResources.AudioMixer);
		Assert.NotNull(GameResources.AudioMixer);
	}
}
