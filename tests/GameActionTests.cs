/*
 * Drives the game's action blocks on objects stepped by the Host: each test makes components with
 * Add, wires them into sequences with Chain, fires Do and then advances frames with Host.Step or
 * Steps before asserting. Probe sits at the end of a chain and keeps every argument array it
 * receives, so a test reads what a block handed on from its calls list. Walker makes a tagged
 * CharacterController, and its overlap with a trigger box gives the trigger messages that the
 * event, sound and recycle tests wait for.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using Object = UnityEngine.Object;

/// <summary>
/// Records the arguments of each call, as the next block in a chain would receive them.
/// </summary>
public class Probe : GameAction
{
	/// <summary>
	/// One entry per Do, in call order; a Do with no arguments adds an empty array.
	/// </summary>
	public List<object[]> calls = new List<object[]>();
	/// <summary>
	/// Throws when no call has been made yet, and throws IndexOutOfRangeException when the latest
	/// call had no arguments.
	/// </summary>
	public object last { get { return calls.Last()[0]; } }
	public override void Do(params object[] args) { calls.Add(args); }
}

public class TestLerpFloat : LerpFloat
{
	public float value;
	/// <summary>
	/// The lerp's start reads the current value, which is 0 until a frame writes it, so a To
	/// animation runs from what is already there.
	/// </summary>
	protected override float startValueGetter { get { return value; } }
	/// <summary>
	/// Each frame's interpolated value lands here, so a test reads the animation through value.
	/// </summary>
	protected override void OnSetValue(float value) { this.value = value; }
}

/// <summary>
/// The GameAction kit, events, health and sound, on objects stepped by the host.
/// </summary>
public class GameActionTests : World
{
	/// <summary>
	/// Without a go, each block gets a fresh GameObject named after its type.
	/// </summary>
	static T Add<T>(GameObject go = null) where T : Component { return (go ?? new GameObject(typeof(T).Name)).AddComponent<T>(); }

	/// <summary>
	/// The given blocks are added to actions in order, which is the order the sequence runs them.
	/// </summary>
	static T Chain<T>(params GameAction[] actions) where T : DoGameActions
	{
		var chain = Add<T>();
		chain.actions.AddRange(actions);
		return chain;
	}

	/// <summary>
	/// The string is both name and tag. The position is set before the controller is added, so the
	/// controller appears already standing there. With the default height 2 and radius 0.5, its box
	/// at the origin spans -0.5 to 0.5 in x and z and -1 to 1 in y.
	/// </summary>
	static CharacterController Walker(string tag, Vector3 position)
	{
		var go = new GameObject(tag) { tag = tag };
		go.transform.position = position;
		return go.AddComponent<CharacterController>();
	}

	#region Sequences
	[Fact]
	public void DoGameActions_RunsTheNextActionOnlyAfterTheBusyOneEnds()
	{
		var wait = Add<Wait>();
		wait.time = 0.5f;
		var probe = Add<Probe>();
		var sequence = Chain<DoGameActions>(wait, probe);

		sequence.Do();
		// These asserts hold only if 14 frames fall short of the 0.5 s wait and 16 frames reach
		// it. Until then, the probe behind the busy Wait is not reached.
		Host.Step(14);
		Assert.Empty(probe.calls);
		Assert.True(sequence.isDoing);
		Host.Step(2);
		Assert.Single(probe.calls);
		Assert.False(sequence.isDoing);
	}

	[Fact]
	public void DoGameActions_HandsArgumentsOnAndRestartsWhenItMeetsItself()
	{
		var wait = Add<Wait>();
		wait.time = 0.1f;
		var probe = Add<Probe>();
		var sequence = Chain<DoGameActions>(probe, wait);
		sequence.actions.Add(sequence);

		sequence.Do("go");
		Assert.Equal("go", probe.last);
		// The sequence ends by running itself, so it keeps cycling: probe, then a 0.1 s wait, then
		// a restart.
		Steps(0.5f);
		// The first call comes at Do, then one follows each 0.1 s wait, at about 0.1, 0.2, 0.3 and
		// 0.4 s, which makes 5. Frame rounding can push the last one past 0.5 s, so 4 is also
		// accepted.
		Assert.InRange(probe.calls.Count, 4, 5);
		// A restart made by the chain reaching itself carries no arguments.
		Assert.Empty(probe.calls.Last());
	}

	[Fact]
	public void DoGameActionsLoop_RunsFiniteTimesOrUntilStoppedBusyWhileLooping()
	{
		var probe = Add<Probe>();
		var finite = Chain<DoGameActionsLoop>(probe);
		finite.loopCount = 3;
		var infinite = Chain<DoGameActionsLoop>(Add<Probe>());
		infinite.option = DoGameActionsLoop.Option.Infinity;

		finite.Do(1f);
		infinite.Do();
		Assert.True(finite.isDoing);
		Host.Step(5);
		// The loop count of 3 is used up within 5 frames, and each pass keeps the 1f given to Do.
		Assert.Equal(3, probe.calls.Count);
		Assert.Equal(1f, probe.last);
		Assert.False(finite.isDoing);
		Assert.True(infinite.isDoing);
		// The assert expects one call at Do and one per stepped frame: 1 + 5 = 6.
		Assert.Equal(6, ((Probe)infinite.actions[0]).calls.Count);
		infinite.StopAllCoroutines();
		Host.Step(2);
		// After StopAllCoroutines, two more frames add no call.
		Assert.Equal(6, ((Probe)infinite.actions[0]).calls.Count);
	}

	[Fact]
	public void DoGameActionsRandomAndToggle_RunOneActionPerCall()
	{
		var busy = Add<Wait>();
		var probe = Add<Probe>();
		// The Wait is started first, so the first random chain meets an already busy action;
		// nothing is asserted about that chain.
		busy.Do();
		Chain<DoGameActionsRandom>(busy).Do();
		Chain<DoGameActionsRandom>(probe).Do(2f);
		Assert.Equal(2f, probe.last);

		var off = Add<Probe>();
		var toggle = Add<DoGameActionToggle>();
		toggle.on = probe;
		toggle.off = off;
		toggle.Do();
		toggle.Do();
		// The probe already has one call from the random chain. The toggle's first Do adds the
		// probe's second call, and the next Do goes to off, so the toggle alternates, starting
		// with on.
		Assert.Equal(2, probe.calls.Count);
		Assert.Single(off.calls);
	}
	#endregion

	#region Conditions
	[Fact]
	public void CompareFloat_RunsItsListWhenTheOptionHoldsWithValuesFromTheCallOrFields()
	{
		var options = new[] { "Equal", "NotEqual", "Greater", "GreaterOrEqual", "Less", "LessOrEqual" };
		// Each string has one digit for a = 1, 2, 3 compared with b = 2, and a digit is 1 when the
		// list ran. For example, Less gives "100" because only 1 < 2, and GreaterOrEqual gives
		// "011".
		var expected = new[] { "010", "101", "001", "011", "100", "110" };
		for (int o = 0; o < options.Length; o++)
		{
			var probe = Add<Probe>();
			var compare = Chain<CompareFloat>(probe);
			compare.option = (CompareFloat.Option)o;
			compare.b = 2;
			string results = "";
			foreach (float a in new[] { 1f, 2f, 3f })
			{
				compare.Do(a);
				results += probe.calls.Count;
				probe.calls.Clear();
			}
			Assert.Equal(expected[o], results);
		}

		var fields = Chain<CompareFloat>(Add<Probe>());
		fields.option = CompareFloat.Option.Less;
		fields.b = 1;
		// With two arguments, the second takes the place of b: 5 < 9 holds even though 5 < 1 would
		// not. The whole argument array is handed on. The bare Do compares the fields, and the
		// count of 2 needs that comparison to hold with b = 1.
		fields.Do(5f, 9f);
		fields.Do();
		Assert.Equal(2, ((Probe)fields.actions[0]).calls.Count);
		Assert.Equal(new object[] { 5f, 9f }, ((Probe)fields.actions[0]).calls[0]);
	}

	[Fact]
	public void CompareString_MatchesOrDiffersWithOneOrTwoArguments()
	{
		var probe = Add<Probe>();
		var equal = Chain<CompareString>(probe);
		equal.b = "b";
		equal.Do("a");
		equal.Do("x", "x");
		var notEqual = Chain<CompareString>(probe);
		notEqual.option = CompareString.Option.NotEqual;
		notEqual.Do("x", "y");
		// "a" against the field "b" fails, ("x", "x") matches, and NotEqual on ("x", "y") passes,
		// so there are two calls. The second call keeps both arguments.
		Assert.Equal(2, probe.calls.Count);
		Assert.Equal("y", probe.calls[1][1]);
	}
	#endregion

	#region Events
	[Fact]
	public void DoGameActionOnSelfMonoBehaviourEvent_RunsOnLifecycleClickAndTriggerWithTheCollider()
	{
		var probes = Build(() => new[] { "onAwake", "onLMBDown", "onTriggerEnter" }.Select(id =>
		{
			var self = Chain<DoGameActionOnSelfMonoBehaviourEvent>(Add<Probe>());
			Scenes.Box(self.gameObject, Vector3.one, true);
			self.selectedEventID = id;
			return (Probe)self.actions[0];
		}).ToArray());
		Host.Step();
		Host.Tap();
		Host.Step();
		var walker = Walker("Enemy", Vector3.zero);
		Host.Step();

		// Each id fires exactly once: awake when the objects are built, the left-button id on
		// Host.Tap, and the trigger id when the walker overlaps the box. The trigger call passes
		// the walker's controller.
		Assert.Equal(new[] { 1, 1, 1 }, probes.Select(p => p.calls.Count));
		Assert.Same(walker, probes[2].last);
	}

	[Fact]
	public void DoGameActionOnTargetAndGlobalEvent_ListenToAnotherHandlersEvent()
	{
		var filter = Add<FiltrateComponentByTag>();
		filter.targetTag = "Player";
		var listener = Add<AnimationEventListenerObsoleted>();
		// The key is the same string the global block is given in eventHandlerTypeName below.
		Singleton<SingletonManager>.Instance.singletons["AnimationEventListenerObsoleted"] = listener;
		var onTarget = Build(() =>
		{
			var global = Chain<DoGameActionOnGlobalEvent>(Add<Probe>());
			global.eventHandlerTypeName = "AnimationEventListenerObsoleted";
			global.selectedEventID = "onEventReceived";
			var target = Chain<DoGameActionOnTargetEvent>(Add<Probe>(), global);
			target.targetEventHandler = filter;
			target.selectedEventID = "onFiltrated";
			return target;
		});

		filter.Do(Walker("Enemy", Vector3.zero));
		var player = Walker("Player", Vector3.zero);
		filter.Do(player);
		listener.gameObject.SendMessage("OnEventReceived", "jump");

		var onFiltrated = (Probe)onTarget.actions[0];
		Assert.Same(player, onFiltrated.last);
		// The Enemy walker fails the Player tag filter, so only the player's call reaches
		// onFiltrated.
		Assert.Single(onFiltrated.calls);
		// The message to the registered listener reaches the nested global chain with its
		// argument.
		Assert.Equal("jump", ((Probe)((DoGameActions)onTarget.actions[1]).actions[0]).last);
	}

	[Fact]
	public void DoGameActionsOnEventObsoleted_SplitsTriggersOfThePlayerFromOthers()
	{
		var chains = Build(() => new[] { EventIDs.MonoBehaviour.OnTriggerEnter, EventIDs.MonoBehaviour.OnTriggerEnterPlayerOnly, EventIDs.MonoBehaviour.OnBecameVisible, EventIDs.MonoBehaviour.OnStart }.Select(id =>
		{
			var chain = Chain<DoGameActionsOnEventObsoleted>(Add<Probe>());
			chain.eventID = id;
			Scenes.Box(chain.gameObject, Vector3.one, true);
			return chain;
		}).ToArray());
		// Both walkers start at x = 9, away from the boxes at the origin, and are moved in on
		// separate frames so that each entry comes in its own step.
		var enemy = Walker("Enemy", new Vector3(9, 0, 0));
		var player = Walker("Player", new Vector3(9, 0, 0));
		Host.Step();
		enemy.transform.position = Vector3.zero;
		Host.Step();
		player.transform.position = Vector3.zero;
		Host.Step();
		chains[2].gameObject.SendMessage("OnBecameVisible");

		var probes = chains.Select(c => (Probe)c.actions[0]).ToArray();
		// The plain trigger id counts the Enemy and not the Player, the player-only id counts only
		// the Player, the visibility id fires from its message, and the start id fires once.
		Assert.Equal(new[] { 1, 1, 1, 1 }, probes.Select(p => p.calls.Count));
		Assert.Same(enemy, probes[0].last);
		Assert.Same(player, probes[1].last);
	}
	#endregion

	#region Health, sound, listeners
	[Fact]
	public void ApplyDamage_HurtsTheHealthOfTheGivenComponentOrItsTarget()
	{
		var target = Add<Health>();
		target.maxHp = 10;
		target.curHp = 10;
		var other = Add<Health>();
		other.maxHp = 10;
		other.curHp = 10;
		int deaths = 0;
		Build(() => Scenes.Set(Add<OnHealthDie>(), "health", other)).onDie.AddListener(() => deaths++);
		var damage = Add<ApplyDamage>();
		damage.target = target;
		damage.damage = 4;

		damage.Do();
		damage.Do(Scenes.Box(other.gameObject, Vector3.one, true));
		damage.Do();
		damage.Do();

		// The first Do hurts target from 10 to 6. The call with other's collider hurts other from
		// 10 to 6, and the two bare calls after it also land on other (6 to 2, then to 0, since
		// the test expects no lower than 0). So target stays at 6.
		Assert.Equal(6, target.curHp);
		Assert.Equal(0, other.curHp);
		// other reaches 0 once, which gives one onDie.
		Assert.Equal(1, deaths);
	}

	static AudioSource[] Playing(string clip)
	{
		// All AudioSources are searched, and only those currently playing a clip with this name
		// are kept.
		return Object.FindObjectsOfType<AudioSource>().Where(s => s.isPlaying && s.clip.name == clip).ToArray();
	}

	[Fact]
	public void AudioManager_PlaysClipsForTheirLengthForEachSoundComponent()
	{
		var clip = Scenes.Clip("beep", 0.5f);
		AudioManager.Instance.PlaySound(clip, new Vector3(1, 2, 3));
		// The 0.5 s clip plays from a source placed at the given point, and by 0.6 s no source is
		// playing it.
		Assert.Equal(new Vector3(1, 2, 3), Playing("beep").Single().transform.position);
		Steps(0.6f);
		Assert.Empty(Playing("beep"));

		var listener = Add<AnimationEventListener>();
		Build(() =>
		{
			Scenes.Set(Add<PlaySoundOnAnimationEvent>(), "listener", listener, "eventID", "step", "clip", Scenes.Clip("step", 1));
			var pair = new PlaySoundsOnAnimationEvent.EventSoundPair { eventID = "land", clip = Scenes.Clip("land", 1) };
			Scenes.Set(Add<PlaySoundsOnAnimationEvent>(), "listener", listener, "sounds", new List<PlaySoundsOnAnimationEvent.EventSoundPair> { pair });
			Scenes.Set(Add<PlaySoundOnEnable>(), "clip", Scenes.Clip("enable", 1));
			Add<PlaySoundOnPointerClick>().clip = Scenes.Clip("click", 1);
			var onlyPlayer = Add<SoundTrigger>();
			onlyPlayer.clip = Scenes.Clip("player", 1);
			onlyPlayer.useTagFliter = true;
			Scenes.Box(onlyPlayer.gameObject, Vector3.one, true);
			return 0;
		});
		listener.gameObject.SendMessage("OnEventReceived", "step");
		listener.gameObject.SendMessage("OnEventReceived", "land");
		Host.Click(Object.FindObjectOfType<PlaySoundOnPointerClick>().gameObject);
		Walker("Enemy", Vector3.zero);
		Host.Step();
		// The trigger uses a tag filter, so the Enemy walker starts no sound; the Player walker
		// that follows does.
		Assert.Empty(Playing("player"));
		Walker("Player", Vector3.zero);
		Host.Step();

		// Each of the five sound components starts exactly one source. The click sound plays from
		// the AudioManager's own object.
		Assert.Equal(new[] { 1, 1, 1, 1, 1 }, new[] { "step", "land", "enable", "click", "player" }.Select(c => Playing(c).Length));
		Assert.Same(AudioManager.Instance.gameObject, Playing("click")[0].gameObject);
	}

	[Fact]
	public void Listeners_ForwardVisibilityTriggersAndInvisibleSeconds()
	{
		var visibility = Add<VisibilityListener>();
		var seen = new List<string>();
		visibility.onBecameVisible += () => seen.Add("visible");
		visibility.onBecameInvisible += () => seen.Add("invisible");
		var obsoleted = Add<VisibilityListenerObsoleted>();
		obsoleted.onBecameInvisibleAfterAFewSeconds.AddListener(args => seen.Add("after " + ((float)args[0]).ToString("0.0")));
		var colliders = Add<ColliderEventListener>();
		Scenes.Box(colliders.gameObject, Vector3.one, true);
		colliders.onTriggerEnter += co => seen.Add("enter " + co.name);

		visibility.gameObject.SendMessage("OnBecameVisible");
		visibility.gameObject.SendMessage("OnBecameInvisible");
		obsoleted.gameObject.SendMessage("OnBecameInvisible");
		Walker("Player", Vector3.zero);
		Steps(0.5f);
		obsoleted.gameObject.SendMessage("OnBecameVisible");
		Host.Step();

		// The trigger entry is reported before the first invisible-seconds report, which reads
		// 0.0. After 0.5 s of stepping and the visible message, the last report reads 0.5.
		Assert.Equal(new[] { "visible", "invisible", "enter Player", "after 0.0" }, seen.Take(4));
		Assert.Equal("after 0.5", seen.Last());
	}
	#endregion

	#region Global variables
	[Fact]
	public void GlobalVariables_DefineSetAndIncreaseReachEveryListener()
	{
		var text = Add<Text>();
		var size = new GameObject("Size");
		var changes = new List<object>();
		var listeners = Build(() =>
		{
			var onChanged = Add<OnGlobalVariableChanged>();
			onChanged.key = "hp";
			onChanged.onChanged.AddListener(changes.Add);
			var showText = Add<SetTextOnGlocalVariableChanged>();
			showText.key = "hp";
			showText.text = text;
			var showSize = Add<SetTransformSizeOnGlobalVariableChanged>();
			showSize.key = "hp";
			showSize.target = size.transform;
			return new Component[] { onChanged, showText, showSize };
		});
		var define = Add<DefineGlobalVariableFloat>();
		define.key = "hp";
		define.value = 1;
		var increase = Add<IncreaseGlobalVariableFloat>();
		increase.key = "hp";
		increase.value = 2;
		var set = Add<SetGlobalVariableFloat>();
		set.key = "hp";
		set.floatValue = 5;

		increase.Do();
		define.Do();
		define.value = 9;
		define.Do();
		increase.Do();
		// Only one order of effects gives 3: the early increase does nothing because hp is not yet
		// defined, the second define leaves the 1 in place, and 1 + 2 = 3.
		Assert.Equal("3", text.text);
		Assert.Equal(Vector3.one * 3, size.transform.localScale);
		set.Do();
		set.Do();
		foreach (var listener in listeners)
			Object.Destroy(listener.gameObject);
		// The destroyed listeners are gone after this step, so set's 7 reaches none of them.
		Host.Step();
		set.floatValue = 7;
		set.Do();

		// The defines add no entries. Set reports 5 both times, even though the second write does
		// not change the value. The text and the scale keep the last value the listeners saw.
		Assert.Equal(new object[] { 3f, 5f, 5f }, changes);
		Assert.Equal("5", text.text);
		Assert.Equal(Vector3.one * 5, size.transform.localScale);
	}

	[Fact]
	public void ConvertToStringAndVariableSettings_GiveTextAndValues()
	{
		var convert = Add<ConvertToString>();
		var texts = new List<string>();
		convert.onConverted.AddListener(texts.Add);
		convert.Do(2.5f);
		convert.Do("no");
		// Only the float argument is converted; the string argument raises nothing.
		Assert.Equal(new[] { "2.5" }, texts);

		var settings = ScriptableObject.CreateInstance<VariableSettings>();
		settings.variables.Add(new Variable { name = "name", type = VariableType.String, stringValue = "jelly" });
		settings.variables.Add(new Variable { name = "speed", type = VariableType.Float, floatValue = 3 });
		settings.variables.Add(new Variable { name = "where", type = VariableType.Vector3, vector3Value = Vector3.one });
		var values = settings.ToDictionary();
		Assert.Equal("jelly", values["name"]);
		Assert.Equal(3f, values["speed"]);
		// A Vector3 variable comes out as null, unlike the string and float ones.
		Assert.Null(values["where"]);
	}
	#endregion

	#region Timed animation
	[Fact]
	public void LerpValue_KeepsASequenceWaitingUntilPlayingEnds()
	{
		var image = Add<Image>();
		var lerp = Add<LerpImageColor>(image.gameObject);
		lerp.image = image;
		lerp.option = AnimatePropertyOption.To;
		lerp.targetColor = Color.black;
		var probe = Add<Probe>();
		Chain<DoGameActions>(lerp, probe).Do();

		Assert.True(lerp.isDoing);
		Steps(0.5f);
		// The red channel is halfway from white (r = 1) to black (r = 0) after 0.5 s, which fits a
		// lerp lasting one second.
		Assert.Equal(0.5f, image.color.r, 1);
		Assert.Empty(probe.calls);
		Steps(0.6f);
		Assert.Equal(Color.black, image.color);
		Assert.False(lerp.isPlaying || lerp.isDoing);
		// The probe runs only once the lerp is neither playing nor busy.
		Assert.Single(probe.calls);
	}

	[Fact]
	public void LerpValue_RewindsBackwardsPlaysBackForwardsAndWrapsLoopAndPingPong()
	{
		var lerp = Add<TestLerpFloat>();
		lerp.option = AnimatePropertyOption.To;
		lerp.to = 10;
		lerp.Rewind();
		Steps(0.3f);
		// Rewind plays from the end back towards the start: 0.3 s back from 10 leaves 7, which
		// fits a one-second lerp from 0.
		Assert.Equal(7, lerp.value, 3);
		lerp.PlayBack();
		Steps(0.25f);
		Assert.True(lerp.isPlaying && lerp.normalizedTime > 0.2f);

		lerp.wrapMode = WrapMode.Loop;
		Steps(1);
		Assert.True(lerp.isPlaying);
		// After PlayBack, the lerp runs from the 7 it started at towards 10. With Loop,
		// normalizedTime keeps counting past 1, so at 1.4 the value is 7 + 3 × 0.4 = 8.2.
		Assert.Equal(7 + 3 * (lerp.normalizedTime - 1), lerp.value, 3);
		lerp.wrapMode = WrapMode.PingPong;
		Host.Step();
		// PingPong runs the second pass backwards, so at 1.4 the value is 7 + 3 × 0.6 = 8.8.
		Assert.Equal(7 + 3 * (2 - lerp.normalizedTime), lerp.value, 3);
		lerp.Stop();
		Host.Step();
		Assert.False(lerp.isPlaying);
	}

	[Fact]
	public void LerpFamily_AnimatesColoursPositionsAnglesAndPaths()
	{
		var camera = Add<Camera>();
		var background = Add<LerpCameraBackgroundColor>(camera.gameObject);
		background.target = camera;
		background.gradient = new Gradient { colorKeys = new[] { new GradientColorKey(Color.black, 0), new GradientColorKey(Color.green, 1) } };
		var sprite = Add<SpriteRenderer>();
		var spriteLerp = Add<LerpSpriteColor>(sprite.gameObject);
		spriteLerp.sr = sprite;
		spriteLerp.option = AnimatePropertyOption.Form;
		spriteLerp.fromColor = Color.black;
		var target = new GameObject("Target").transform;
		var position = Add<LerpLocalPosition>();
		position.target = target;
		position.path = new Vector3AnimationCurve();
		position.path.AddPoint(Vector3.zero);
		position.path.AddPoint(new Vector3(4, 0, 0));
		var angles = Add<LerpLocalEulerAngles>();
		angles.target = target;
		angles.option = AnimatePropertyOption.To;
		angles.to = new Vector3(0, 90, 0);

		foreach (var lerp in new GameAction[] { background, spriteLerp, position, angles }) lerp.Do();
		Steps(0.5f);
		// Halfway through, the gradient from black to green gives g ≈ 0.5, and the sprite lerping
		// from black gives r ≈ 0.5.
		Assert.Equal(0.5f, camera.backgroundColor.g, 1);
		Assert.Equal(0.5f, sprite.color.r, 1);
		Steps(0.6f);
		Assert.Equal(Color.green, camera.backgroundColor);
		// The From lerp ends at the sprite's own starting colour, white.
		Assert.Equal(Color.white, sprite.color);
		Assert.Equal(new Vector3(4, 0, 0), target.localPosition);
		Assert.Equal(90, target.localEulerAngles.y, 2);
	}
	#endregion

	#region Transforms
	[Fact]
	public void TransformActions_MoveTurnScaleAndShowTheirTarget()
	{
		var target = new GameObject("Target").transform;
		target.localEulerAngles = new Vector3(0, 90, 0);
		var translate = Add<Translate>();
		translate.target = target;
		translate.translation = Vector3.forward;
		// Translate moves along the target's own axes: turned 90° about y, local forward (0, 0, 1)
		// becomes world (1, 0, 0).
		translate.Do();
		Assert.Equal(new Vector3(1, 0, 0), target.position);
		var rotate = Add<Rotate>();
		rotate.target = target;
		rotate.eularAngles = new Vector3(0, 90, 0);
		rotate.Do();
		Assert.Equal(180, target.localEulerAngles.y, 2);
		var angles = Add<SetLocalEularAngles>();
		angles.target = target;
		// The action runs without any angles being set, and the yaw returns from 180 to 0.
		angles.Do();
		Assert.Equal(0, target.localEulerAngles.y, 2);

		var position = Add<SetLocalPosition>();
		position.target = target;
		position.option = SetVector3.Option.Y;
		// Option Y puts the float argument into y alone, so x keeps the 1 from the translate.
		position.Do(5f);
		Assert.Equal(new Vector3(1, 5, 0), target.localPosition);
		var scale = Add<SetLocalScale>();
		scale.target = target;
		scale.Do(new Vector3(1, 2, 3));
		Assert.Equal(new Vector3(1, 2, 3), target.localScale);
		var size = Add<SetTransformSize>();
		size.target = target;
		size.size = 2;
		size.Do();
		Assert.Equal(Vector3.one * 2, target.localScale);
		var hide = Add<SetActive>();
		hide.target = target.gameObject;
		// The action is given no value and still hides the target.
		hide.Do();
		Assert.False(target.gameObject.activeSelf);
	}

	[Fact]
	public void SetFollowTarget_TakesAColliderAndFollowEasesByItsOption()
	{
		var followers = new[] { Follow.Option.Normal, Follow.Option.HorizontalPlane, Follow.Option.Vertical }.Select(o =>
		{
			var follow = Add<Follow>();
			follow.option = o;
			// This speed makes the ease reach the target within the two stepped frames, so the
			// asserts can compare exact positions.
			follow.lerpSpeed = 1000;
			var set = Add<SetFollowTarget>();
			set.follow = follow;
			set.Do(Scenes.Box(new GameObject("Goal"), Vector3.one, true));
			// The follow target taken from the collider is the Goal's transform, and it is moved
			// after being set.
			set.follow.target.position = new Vector3(1, 2, 3);
			return follow.transform;
		}).ToArray();
		Host.Step(2);

		Assert.Equal(new Vector3(1, 2, 3), followers[0].position);
		Assert.Equal(new Vector3(1, 0, 3), followers[1].position);
		// HorizontalPlane follows x and z only, and Vertical follows y only; the other axes stay
		// at the origin.
		Assert.Equal(new Vector3(0, 2, 0), followers[2].position);
	}

	[Fact]
	public void GetActions_HandOnATransformAHitPointAndTheTimeSinceLoad()
	{
		var probe = Add<Probe>();
		var wall = Scenes.Box(new GameObject("Wall"), new Vector3(1, 1, 1), false);
		wall.transform.position = new Vector3(0, 0, 5);
		Chain<GetComponentTransform>(probe).Do(wall);
		Assert.Same(wall.transform, probe.last);
		var ray = Chain<GetRaycastHitPoint>(probe);
		ray.Do();
		// From the origin along +z, the ray meets the wall's near face. For a box of size 1
		// centred at z = 5, that face is at z = 4.5.
		Assert.Equal(new Vector3(0, 0, 4.5f), probe.last);
		ray.transform.localEulerAngles = new Vector3(0, 90, 0);
		ray.Do();
		// Turned to face +x, the ray misses the wall and nothing is handed on, so the count stays
		// at 2.
		Assert.Equal(2, probe.calls.Count);
		Steps(1);
		Chain<GetTimeSinceLevelLoad>(probe).Do();
		// After one second of stepping, the time since load is about 1.
		Assert.Equal(1f, (float)probe.last, 2);

		var jelly = Build(() => Object.Instantiate(GameResources.player).GetComponent<Jelly>());
		jelly.enabled = false;
		var forward = Add<CharacterMoveForward>();
		forward.character = jelly;
		forward.speed = 30;
		Host.Step();
		forward.Do();
		// One Do at speed 30, a frame after the player is made, leaves it one unit along -x.
		Assert.Equal(new Vector3(-1, 0, 0), jelly.transform.position);
	}
	#endregion

	#region Pool
	[Fact]
	public void Spwan_ReusesRecycledInstancesInWorldOrLocalSpace()
	{
		var prefab = Host.CreateAsset("Crate").transform;
		var spawner = Add<Spwan>();
		spawner.prefab = prefab;
		spawner.transform.position = new Vector3(0, 10, 0);
		spawner.option = Spwan.Option.WorldSpace;
		spawner.Do(new Vector3(1, 2, 3));
		var first = Object.FindObjectsOfType<Transform>().Single(t => t.name == "Crate");
		// In WorldSpace, the argument is used as the world position as given.
		Assert.Equal(new Vector3(1, 2, 3), first.position);

		var recycle = Add<RecycleTransform>();
		recycle.target = first;
		recycle.Do();
		Assert.False(first.gameObject.activeSelf);
		spawner.option = Spwan.Option.LocalSpace;
		spawner.Do(Vector3.up);
		Assert.True(first.gameObject.activeSelf);
		// LocalSpace offsets from the spawner: (0, 10, 0) + (0, 1, 0) = (0, 11, 0). The recycled
		// instance is reactivated instead of a new one being made.
		Assert.Equal(new Vector3(0, 11, 0), first.position);

		var onEnter = Build(() =>
		{
			var recycler = Add<WaitAndRecycleOnTriggerEnter>(first.gameObject);
			recycler.target = first;
			recycler.waitTime = 0.5f;
			Scenes.Box(first.gameObject, Vector3.one, true);
			return recycler;
		});
		Walker("Player", first.position);
		Steps(0.4f);
		Assert.True(first.gameObject.activeSelf);
		Steps(0.2f);
		// The walker entering the trigger starts the 0.5 s wait. At 0.4 s the instance is still
		// active, and by 0.6 s it has been recycled.
		Assert.False(first.gameObject.activeSelf);
		recycle.target = spawner.transform;
		recycle.Do();
		Host.Step();
		// Recycling the spawner's own transform destroys it by the next step, so spawner compares
		// equal to null.
		Assert.True(spawner == null);
	}
	#endregion

	#region Animation actions
	[Fact]
	public void AnimateProperties_PlaysScaledCurvesOnBoundMembersAndStaysBusy()
	{
		var root = new GameObject("Root").transform;
		var body = new GameObject("Body").transform;
		body.parent = root;
		var hand = new GameObject("Hand").transform;
		hand.parent = body;
		var animate = Add<AnimateProperties>();
		animate.root = root;
		animate.properties = new[] {
			new AnimateProperties.Property { name = "m_LocalPosition.y", comp = body, curve = AnimationCurve.Linear(0, 0, 1, 1), durationMultiplier = 2, valueMultiplier = 3 },
			new AnimateProperties.Property { name = "m_LocalPosition.x", comp = hand, curve = AnimationCurve.Linear(0, 0, 1, 2), durationMultiplier = 3, valueMultiplier = 0.5f } };
		animate.Do();
		Steps(0.75f);
		// The hand's curve goes from 0 to 2 over a duration stretched to 3 s and is scaled by 0.5.
		// At 0.75 s that gives 0.25 × 2 × 0.5 = 0.25.
		Assert.InRange(hand.localPosition.x, 0.2f, 0.3f);
		Assert.True(animate.isDoing);
		Steps(2.5f);
		Assert.Equal(3, body.localPosition.y, 3);
		Assert.Equal(1, hand.localPosition.x, 3);
		// The body ends at 1 × 3 = 3 after 2 s, and the hand at 2 × 0.5 = 1 after 3 s. The action
		// is busy until the longer of the two, 3 s, has passed.
		Assert.False(animate.isDoing);
	}

	[Fact]
	public void SetPropertyVector3_AndItsRandomFormSetAVectorMember()
	{
		var target = new GameObject("Target").transform;
		var set = Add<SetPropertyVector3>();
		set.comp = target;
		set.propertyName = "localScale";
		Scenes.Set(set, "m_value", new Vector3(2, 2, 2));
		set.Do();
		Host.Step();
		Assert.Equal(new Vector3(2, 2, 2), target.localScale);

		var random = Add<SetPropertyVector3Random>();
		random.comp = target;
		random.propertyName = "localPosition";
		Scenes.Set(random, "m_value", new Vector3(2, 2, 2));
		random.maxValue = new Vector3(4, 4, 4);
		random.Do();
		Host.Step();
		// Each component falls between m_value (2) and maxValue (4).
		Assert.True(new[] { target.localPosition.x, target.localPosition.y, target.localPosition.z }.All(v => v >= 2 && v <= 4));
	}

	[Fact]
	public void PlayAnimatorStateAndWait_StayBusyUntilTheStateOrTimeEnds()
	{
		var play = Add<PlayAnimatorState>();
		play.target = Add<Animator>();
		play.stateName = "Jump";
		play.option = PlayAnimatorState.Option.CrossFade;
		var wait = Add<Wait>();
		wait.time = 2;
		play.Do();
		wait.Do();
		Assert.True(play.target.GetCurrentAnimatorStateInfo(0).IsName("Jump"));
		Steps(0.9f);
		Assert.True(play.isDoing);
		Steps(0.2f);
		// The state keeps the action busy at 0.9 s and has ended by 1.1 s.
		Assert.False(play.isDoing);
		Assert.True(wait.isDoing);
		wait.StopDoing();
		// The 2 s Wait is still busy at 1.1 s, and StopDoing ends it at once.
		Assert.False(wait.isDoing);
	}

	[Fact]
	public void InvokeActions_CallTheirEventsByChanceAndRestartTheGame()
	{
		int calls = 0;
		var invoke = Add<Invoke>();
		invoke.entry.AddListener(() => calls++);
		invoke.DoWithoutArgs();
		var never = Add<InvokeProbability>();
		never.probability = 0;
		never.callback.AddListener(() => calls += 10);
		var always = Add<InvokeProbability>();
		always.probability = 1;
		always.callback.AddListener(() => calls += 100);
		for (int i = 0; i < 5; i++) { never.Do(); always.Do(); }
		// Invoke adds 1. Probability 0 never fires and probability 1 always fires, so 1 + 5 × 100
		// = 501.
		Assert.Equal(501, calls);

		Add<RestartGame>().Do();
		Host.Step();
		Assert.Equal("Level01", Application.loadedLevelName);
		// After one step, the restart has loaded Level01 and a main player exists.
		Assert.NotNull(PlayerManager.Instance.mainPlayer);
	}
	#endregion
}
