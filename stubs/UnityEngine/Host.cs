// Stand-in for the engine's player loop: the host (the example, a test) builds scenes and steps
// frames; messages go out by name as the engine sends them. No renderer, no native code.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	/// <summary>
	/// The engine's part as a host: the world of objects, the frame loop, scenes, resources and
	/// input given by the host.
	/// </summary>
	public static class Host
	{
		internal static List<GameObject> s_objects = new List<GameObject>();
		static List<Coroutine> s_coroutines = new List<Coroutine>();
		static List<Object> s_destroyQueue = new List<Object>();
		static List<Tuple<double, Object>> s_timedDestroys = new List<Tuple<double, Object>>();
		static Dictionary<string, Action> s_scenes = new Dictionary<string, Action>();
		internal static Dictionary<string, Object> s_resources = new Dictionary<string, Object>();
		static Dictionary<Tuple<Type, string>, MethodInfo> s_methods = new Dictionary<Tuple<Type, string>, MethodInfo>();
		static List<Component> s_deferred;
		internal static double s_time, s_levelLoadTime;
		internal static string s_pendingLevel, s_guiPress, s_pendingGuiPress;

		#region Host API
		public static void RegisterScene(string name, Action build) { s_scenes[name] = build; }
		/// <summary>
		/// An asset for Resources.Load; a GameObject asset gets no messages until instantiated.
		/// </summary>
		public static void RegisterResource(string name, Object asset)
		{
			if (asset is GameObject go) go.m_asset = true;
			s_resources[name] = asset;
		}
		/// <summary>
		/// Makes a prefab: an asset GameObject whose scripts wake only in its clones.
		/// </summary>
		public static GameObject CreateAsset(string name) { return new GameObject(name) { m_asset = true }; }

		/// <summary>
		/// Runs build as a scene is loaded: Awake and OnEnable go out once every object and
		/// field is in place.
		/// </summary>
		public static void Build(Action build)
		{
			var outer = s_deferred;
			s_deferred = new List<Component>();
			try { build(); }
			finally
			{
				var built = s_deferred;
				s_deferred = outer;
				foreach (var c in built) Wake(c);
			}
		}

		public static void Tap() { Input.s_pending.Add(KeyCode.Mouse0); }
		public static void PressKey(KeyCode key) { Input.s_pending.Add(key); }
		public static void PressGuiButton(string text) { s_pendingGuiPress = text; }
		/// <summary>
		/// A pointer click on the object: its click handlers (a Button among them) are called.
		/// </summary>
		public static void Click(GameObject go)
		{
			foreach (var handler in go.GetComponents<EventSystems.IPointerClickHandler>())
				handler.OnPointerClick(new EventSystems.PointerEventData());
		}

		public static void Step(int frames = 1, float deltaTime = 1 / 30f)
		{
			for (int i = 0; i < frames; i++) Frame(deltaTime);
		}

		/// <summary>
		/// OnApplicationQuit goes out, then every object is destroyed.
		/// </summary>
		public static void Quit()
		{
			foreach (var c in Live()) Send(c, "OnApplicationQuit");
			foreach (var go in s_objects.ToArray()) if (go.transform.parent == null && !go.m_asset) DestroyNow(go);
		}

		/// <summary>
		/// An empty world at time zero; assets stay registered.
		/// </summary>
		public static void Reset()
		{
			foreach (var go in s_objects.Where(o => !o.transform.root.gameObject.m_asset).ToArray()) Forget(go);
			s_coroutines.Clear(); s_destroyQueue.Clear(); s_timedDestroys.Clear(); s_scenes.Clear(); Physics.s_contacts.Clear();
			s_time = s_levelLoadTime = 0;
			s_pendingLevel = s_guiPress = s_pendingGuiPress = null;
			Time.frameCount = 0; Time.deltaTime = 0;
			Input.s_pending.Clear(); Input.s_down.Clear();
			Application.loadedLevelName = "";
			Application.systemLanguage = SystemLanguage.English;
		}
		#endregion

		#region Frame
		static void Frame(float dt)
		{
			Time.deltaTime = dt;
			s_time += dt;
			Time.frameCount++;
			Input.s_down = new HashSet<KeyCode>(Input.s_pending);
			Input.s_pending.Clear();
			s_guiPress = s_pendingGuiPress;
			s_pendingGuiPress = null;

			Physics.UpdateTriggers();
			foreach (var b in Live().OfType<MonoBehaviour>())
				if (!b.m_started && b.enabled && !b.m_destroyed) { b.m_started = true; Send(b, "Start"); }
			foreach (var b in Live()) if (b.enabled && !b.m_destroyed) Send(b, "Update");
			RunCoroutines(false);
			foreach (var c in Live()) if (!c.m_destroyed && (!(c is Behaviour b) || b.enabled)) c.EngineUpdate(dt);
			foreach (var b in Live()) if (b.enabled && !b.m_destroyed) Send(b, "OnGUI");

			foreach (var t in s_timedDestroys.Where(t => t.Item1 <= s_time + 1e-6).ToArray())
			{
				s_timedDestroys.Remove(t);
				Destroy(t.Item2, 0);
			}
			FlushDestroys();
			LoadPendingLevel();
			RunCoroutines(true);
			FlushDestroys();
		}

		/// <summary>
		/// Enabled-or-not behaviours of active scene objects, as a snapshot.
		/// </summary>
		static List<Behaviour> Live()
		{
			return s_objects.Where(o => o.isLive).SelectMany(o => o.m_components.OfType<Behaviour>()).ToList();
		}
		internal static IEnumerable<Component> Components()
		{
			return s_objects.Where(o => o.isLive).SelectMany(o => o.m_components).ToList();
		}

		static void LoadPendingLevel()
		{
			if (s_pendingLevel == null) return;
			string name = s_pendingLevel;
			s_pendingLevel = null;
			foreach (var go in s_objects.ToArray())
				if (go.transform.parent == null && !go.m_keep && !go.m_asset) DestroyNow(go);
			Application.loadedLevelName = name;
			s_levelLoadTime = s_time;
			Action build;
			if (s_scenes.TryGetValue(name, out build)) Build(build);
			else Debug.LogError("Scene '" + name + "' couldn't be loaded: the host registered no such scene.");
		}
		#endregion

		#region Messages
		/// <summary>
		/// Calls the named method, public or private, declared on the type or a base class; an
		/// exception it throws is logged and the loop goes on.
		/// </summary>
		internal static void Send(Component c, string name, object arg = null)
		{
			var key = Tuple.Create(c.GetType(), name);
			MethodInfo m;
			if (!s_methods.TryGetValue(key, out m))
			{
				for (Type t = c.GetType(); m == null && t != typeof(Component); t = t.BaseType)
					m = t.GetMethods(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
						.FirstOrDefault(x => x.Name == name && x.GetParameters().Length <= 1);
				s_methods[key] = m;
			}
			if (m == null) return;
			try { m.Invoke(c, m.GetParameters().Length == 0 ? null : new[] { arg }); }
			catch (TargetInvocationException e) { Debug.LogException(e.InnerException); }
		}

		/// <summary>
		/// Awake, then OnEnable when enabled, for a component of a live object; deferred while
		/// a scene is being built.
		/// </summary>
		internal static void Wake(Component c)
		{
			if (s_deferred != null) { s_deferred.Add(c); return; }
			if (c.m_destroyed || !c.gameObject.isLive) return;
			if (!c.m_awoken) { c.m_awoken = true; Send(c, "Awake"); }
			if (c is Behaviour b && b.enabled && !c.m_destroyed && c.gameObject.isLive) Send(c, "OnEnable");
		}

		internal static void Activate(GameObject go, bool active)
		{
			foreach (var c in go.m_components.ToArray())
			{
				if (active) Wake(c);
				else if (c is Behaviour b && b.enabled && c.m_awoken)
				{
					Send(c, "OnDisable");
					if (c is MonoBehaviour mb) StopCoroutines(mb);
				}
			}
			foreach (var child in go.transform.m_children.ToArray())
				if (child.gameObject.m_activeSelf) Activate(child.gameObject, active);
		}
		#endregion

		#region Destroy
		internal static void Destroy(Object obj, float t)
		{
			if (obj == null) return;
			if (t > 0) s_timedDestroys.Add(Tuple.Create(s_time + t, obj));
			else s_destroyQueue.Add(obj);
		}

		static void FlushDestroys()
		{
			while (s_destroyQueue.Count > 0)
			{
				var obj = s_destroyQueue[0];
				s_destroyQueue.RemoveAt(0);
				DestroyNow(obj);
			}
		}

		internal static void DestroyNow(Object obj)
		{
			if (obj == null) return;
			var go = obj as GameObject;
			if (go == null && obj is Component comp)
			{
				if (comp.gameObject.isLive && comp is Behaviour b && b.enabled && comp.m_awoken) Send(comp, "OnDisable");
				if (comp.m_awoken && comp.gameObject.isLive) Send(comp, "OnDestroy");
				comp.m_destroyed = true;
				comp.gameObject.m_components.Remove(comp);
				return;
			}
			if (go == null) { obj.m_destroyed = true; return; }
			if (go.isLive) Activate(go, false);
			foreach (var c in Hierarchy(go).SelectMany(o => o.m_components).ToList())
				if (c.m_awoken && !go.m_asset) Send(c, "OnDestroy");
			go.transform.parent = null;
			foreach (var o in Hierarchy(go).ToList()) Forget(o);
		}

		/// <summary>
		/// Marks the object and its components destroyed and drops it from the world, sending nothing.
		/// </summary>
		static void Forget(GameObject go)
		{
			go.m_destroyed = true;
			foreach (var c in go.m_components) c.m_destroyed = true;
			s_objects.Remove(go);
		}

		static IEnumerable<GameObject> Hierarchy(GameObject go)
		{
			yield return go;
			foreach (var child in go.transform.m_children.ToList())
				foreach (var o in Hierarchy(child.gameObject)) yield return o;
		}
		#endregion

		#region Coroutines
		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
		{
			if (!owner.gameObject.activeInHierarchy)
			{
				Debug.LogError("Coroutine couldn't be started because the game object '" + owner.name + "' is inactive!");
				return null;
			}
			var co = new Coroutine { m_owner = owner, m_routine = routine };
			s_coroutines.Add(co);
			Advance(co);
			return co;
		}

		internal static void StopCoroutines(MonoBehaviour owner)
		{
			foreach (var co in s_coroutines) if (co.m_owner == (object)owner) co.m_done = true;
		}

		static void Advance(Coroutine co)
		{
			bool more;
			try { more = co.m_routine.MoveNext(); }
			catch (Exception e) { Debug.LogException(e); more = false; }
			if (co.m_done) return;
			if (!more)
			{
				co.m_done = true;
				// A coroutine that waits on this one goes on at once.
				foreach (var waiter in s_coroutines.Where(w => w.m_wait == co && !w.m_done).ToList())
					if (waiter.m_owner != null) Advance(waiter);
				return;
			}
			co.m_wait = co.m_routine.Current;
			co.m_frame = Time.frameCount;
			var wait = co.m_wait as WaitForSeconds;
			co.m_until = wait != null ? s_time + wait.m_seconds : 0;
		}

		static void RunCoroutines(bool endOfFrame)
		{
			s_coroutines.RemoveAll(c => c.m_done);
			foreach (var co in s_coroutines.ToArray())
			{
				if (co.m_done) continue;
				if (co.m_owner == null) { co.m_done = true; continue; }
				object w = co.m_wait;
				bool ready;
				if (endOfFrame) ready = w is WaitForEndOfFrame;
				else if (w is WaitForEndOfFrame) ready = false;
				else if (w is WaitForSeconds) ready = s_time >= co.m_until - 1e-6;
				else if (w is Coroutine inner) ready = inner.m_done && co.m_frame < Time.frameCount;
				else if (w is CustomYieldInstruction custom) ready = !custom.keepWaiting;
				else ready = co.m_frame < Time.frameCount;
				if (ready) Advance(co);
			}
		}
		#endregion

		#region Cloning
		/// <summary>
		/// Copies an object; a GameObject or Component is copied with its whole hierarchy, its
		/// serialized fields copied and references inside the hierarchy pointed at the copies.
		/// </summary>
		internal static Object Clone(Object original, Tuple<Vector3, Quaternion> place)
		{
			var go = original as GameObject ?? (original as Component)?.gameObject;
			if (go == null) return original.CloneObject();
			var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
			Build(() =>
			{
				var copy = CopyHierarchy(go, map);
				foreach (var pair in map.ToList())
					if (pair.Key is Component from && !(from is Transform)) CopyFields(from, pair.Value, from.GetType(), map);
				if (place != null) { copy.transform.position = place.Item1; copy.transform.rotation = place.Item2; }
			});
			return (Object)map[original];
		}

		static GameObject CopyHierarchy(GameObject from, Dictionary<object, object> map)
		{
			var to = new GameObject(from.name) { tag = from.tag, layer = from.layer, m_activeSelf = from.m_activeSelf };
			map[from] = to;
			map[from.transform] = to.transform;
			to.transform.localPosition = from.transform.localPosition;
			to.transform.localRotation = from.transform.localRotation;
			to.transform.localScale = from.transform.localScale;
			foreach (var c in from.m_components.Skip(1))
			{
				var copy = (Component)Activator.CreateInstance(c.GetType(), true);
				copy.m_gameObject = to;
				copy.hideFlags = c.hideFlags;
				if (c is Behaviour b) ((Behaviour)copy).m_enabled = b.m_enabled;
				to.m_components.Add(copy);
				map[c] = copy;
				s_deferred.Add(copy);
			}
			foreach (var child in from.transform.m_children)
				CopyHierarchy(child.gameObject, map).transform.SetParent(to.transform, false);
			return to;
		}

		static void CopyFields(object from, object to, Type type, Dictionary<object, object> map)
		{
			for (Type t = type; t != null && t != typeof(Component) && t != typeof(object); t = t.BaseType)
				foreach (var f in t.GetFields(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
				{
					bool serialized = f.IsPublic || f.IsDefined(typeof(SerializeField)) || !(to is Component);
					if (!serialized || f.IsDefined(typeof(NonSerializedAttribute)) || typeof(Delegate).IsAssignableFrom(f.FieldType)) continue;
					object value;
					if (CopyValue(f.GetValue(from), map, out value)) f.SetValue(to, value);
				}
		}

		/// <summary>
		/// What the engine serializes: objects (remapped), values, arrays, lists and
		/// [Serializable] classes; other references keep the copy's own initial value.
		/// </summary>
		static bool CopyValue(object v, Dictionary<object, object> map, out object copy)
		{
			copy = v;
			if (v == null || v is string || v.GetType().IsValueType) return true;
			if (v is Object o) { object mapped; if (map.TryGetValue(o, out mapped)) copy = mapped; return true; }
			Type type = v.GetType();
			if (v is Array array)
			{
				var a = Array.CreateInstance(type.GetElementType(), array.Length);
				for (int i = 0; i < array.Length; i++) { object e; CopyValue(array.GetValue(i), map, out e); a.SetValue(e, i); }
				copy = a;
				return true;
			}
			if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
			{
				var list = (IList)Activator.CreateInstance(type);
				foreach (var item in (IList)v) { object e; CopyValue(item, map, out e); list.Add(e); }
				copy = list;
				return true;
			}
			if (!type.IsDefined(typeof(SerializableAttribute), false)) return false;
			copy = type.GetConstructor(Type.EmptyTypes) != null ? Activator.CreateInstance(type) : System.Runtime.CompilerServices.RuntimeHelpers.GetUninitializedObject(type);
			CopyFields(v, copy, type, map);
			return true;
		}
		#endregion
	}
}
