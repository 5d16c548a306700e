// Stand-in for the engine's UnityEngine.Object, GameObject, Component, Behaviour, MonoBehaviour,
// ScriptableObject and Transform: plain C# objects that the Host (Host.cs) steps frame by frame.
// Written from the game's calls; no native engine behind them.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Object
	{
		internal bool m_destroyed;
		string m_name;
		public HideFlags hideFlags;

		public virtual string name { get { return m_name; } set { m_name = value; } }

		/// <summary>
		/// A destroyed object compares equal to null and counts as false, as in the engine.
		/// </summary>
		public static bool operator ==(Object a, Object b)
		{
			bool aNull = IsNull(a), bNull = IsNull(b);
			return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public static implicit operator bool(Object o) { return !IsNull(o); }
		static bool IsNull(Object o) { return ReferenceEquals(o, null) || o.m_destroyed; }
		public override bool Equals(object o) { return ReferenceEquals(this, o); }
		public override int GetHashCode() { return base.GetHashCode(); }

		/// <summary>
		/// Plain objects (a Mesh, a clip) are copied; GameObjects and Components through Host.Clone.
		/// </summary>
		internal protected virtual Object CloneObject() { return (Object)MemberwiseClone(); }

		public static Object Instantiate(Object original) { return Host.Clone(original, null); }
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) { return Host.Clone(original, Tuple.Create(position, rotation)); }
		public static T Instantiate<T>(T original) where T : Object { return (T)Instantiate((Object)original); }
		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object { return (T)Instantiate((Object)original, position, rotation); }

		public static void Destroy(Object obj, float t = 0) { Host.Destroy(obj, t); }
		public static void DestroyObject(Object obj, float t = 0) { Host.Destroy(obj, t); }
		public static void DestroyImmediate(Object obj) { Host.DestroyNow(obj); }

		/// <summary>
		/// Keeps the root of the object's GameObject through scene loads.
		/// </summary>
		public static void DontDestroyOnLoad(Object target)
		{
			// A child's root is marked here, so its whole hierarchy survives scene loads; Unity
			// keeps only a root GameObject, or a component on one, and for any other target it
			// warns and keeps nothing.
			GameObject go = target as GameObject ?? (target as Component)?.gameObject;
			if (go != null) go.transform.root.gameObject.m_keep = true;
		}

		public static T FindObjectOfType<T>() where T : Object { return FindObjectsOfType<T>().FirstOrDefault(); }
		public static T[] FindObjectsOfType<T>() where T : Object { return Host.Components().OfType<T>().ToArray(); }
	}

	public class GameObject : Object
	{
		internal List<Component> m_components = new List<Component>();
		internal bool m_activeSelf = true, m_asset, m_keep;
		/// <summary>
		/// Any string can be assigned as a tag here, while Unity throws when a tag that is not
		/// defined in the project is assigned.
		/// </summary>
		public string tag = "Untagged";
		public int layer;

		public GameObject(string name)
		{
			this.name = name;
			m_components.Add(new Transform { m_gameObject = this });
			Host.s_objects.Add(this);
		}

		public Transform transform { get { return (Transform)m_components[0]; } }
		public bool activeSelf { get { return m_activeSelf; } }
		public bool activeInHierarchy { get { return !m_destroyed && m_activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }
		/// <summary>
		/// Active, in a scene and not an asset: only such objects get messages.
		/// </summary>
		internal bool isLive { get { return activeInHierarchy && !transform.root.gameObject.m_asset; } }

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
		public Component AddComponent(Type type)
		{
			var c = (Component)Activator.CreateInstance(type, true);
			c.m_gameObject = this;
			m_components.Add(c);
			Host.Wake(c);
			return c;
		}
		public T GetComponent<T>() { return m_components.OfType<T>().FirstOrDefault(); }
		public Component GetComponent(Type type) { return m_components.FirstOrDefault(type.IsInstanceOfType); }
		public T[] GetComponents<T>() { return m_components.OfType<T>().ToArray(); }

		public void SetActive(bool value)
		{
			if (m_activeSelf == value) return;
			bool was = isLive;
			m_activeSelf = value;
			if (was != isLive) Host.Activate(this, !was);
		}

		/// <summary>
		/// Calls the named method on every script of an active object, as the engine does for
		/// animation and visibility events.
		/// </summary>
		public void SendMessage(string methodName, object value = null)
		{
			if (!activeInHierarchy) return;
			foreach (var c in m_components.ToArray()) Host.Send(c, methodName, value);
		}
	}

	public class Component : Object
	{
		internal GameObject m_gameObject;
		internal bool m_awoken;
		public GameObject gameObject { get { return m_gameObject; } }
		public Transform transform { get { return m_gameObject.transform; } }
		public override string name { get { return m_gameObject.name; } set { m_gameObject.name = value; } }
		public string tag { get { return m_gameObject.tag; } set { m_gameObject.tag = value; } }
		public T GetComponent<T>() { return m_gameObject.GetComponent<T>(); }
		public Component GetComponent(Type type) { return m_gameObject.GetComponent(type); }
		/// <summary>
		/// The engine's own per-frame work of a component (an Animator's clock, a playing sound).
		/// </summary>
		internal virtual void EngineUpdate(float deltaTime) { }
	}

	public class Behaviour : Component
	{
		internal bool m_enabled = true;
		public bool enabled
		{
			get { return m_enabled; }
			set
			{
				if (m_enabled == value) return;
				m_enabled = value;
				if (m_awoken && gameObject.isLive) Host.Send(this, value ? "OnEnable" : "OnDisable");
			}
		}
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool m_started;
		public Coroutine StartCoroutine(IEnumerator routine) { return Host.StartCoroutine(this, routine); }
		public void StopCoroutine(Coroutine routine) { if (routine != null) routine.m_done = true; }
		public void StopAllCoroutines() { Host.StopCoroutines(this); }
	}

	public class ScriptableObject : Object
	{
		/// <summary>
		/// The instance is named after its type here; Unity's CreateInstance leaves the name empty.
		/// </summary>
		public static T CreateInstance<T>() where T : ScriptableObject, new() { return new T { name = typeof(T).Name }; }
	}

	public class Transform : Component
	{
		Vector3 m_localPosition, m_localScale = Vector3.one;
		Quaternion m_localRotation = Quaternion.identity;
		Transform m_parent;
		internal List<Transform> m_children = new List<Transform>();

		public Transform parent { get { return m_parent; } set { SetParent(value, true); } }
		public Transform root { get { return m_parent == null ? this : m_parent.root; } }

		public void SetParent(Transform value, bool worldPositionStays)
		{
			Vector3 pos = position, scale = lossyScale;
			Quaternion rot = rotation;
			if (m_parent != null) m_parent.m_children.Remove(this);
			m_parent = value;
			if (value != null) value.m_children.Add(this);
			if (!worldPositionStays) return;
			position = pos;
			rotation = rot;
			Vector3 p = value == null ? Vector3.one : value.lossyScale;
			m_localScale = new Vector3(scale.x / p.x, scale.y / p.y, scale.z / p.z);
		}

		/// <summary>
		/// Finds a descendant by a path of names separated by '/'.
		/// </summary>
		public Transform Find(string path)
		{
			Transform t = this;
			foreach (string part in path.Split('/'))
			{
				t = t.m_children.FirstOrDefault(c => c.name == part);
				if (t == null) return null;
			}
			return t;
		}

		public Vector3 localPosition { get { return m_localPosition; } set { m_localPosition = value; } }
		public Quaternion localRotation { get { return m_localRotation; } set { m_localRotation = value; } }
		public Vector3 localScale { get { return m_localScale; } set { m_localScale = value; } }
		public Vector3 localEulerAngles { get { return m_localRotation.eulerAngles; } set { m_localRotation = Quaternion.Euler(value); } }
		public Vector3 lossyScale { get { return m_parent == null ? m_localScale : Vector3.Scale(m_parent.lossyScale, m_localScale); } }
		public Vector3 forward { get { return rotation * Vector3.forward; } }

		public Vector3 position
		{
			get { return m_parent == null ? m_localPosition : m_parent.TransformPoint(m_localPosition); }
			set { m_localPosition = m_parent == null ? value : m_parent.InverseTransformPoint(value); }
		}
		public Quaternion rotation
		{
			get { return m_parent == null ? m_localRotation : m_parent.rotation * m_localRotation; }
			set { m_localRotation = m_parent == null ? value : Quaternion.Inverse(m_parent.rotation) * value; }
		}

		public Vector3 TransformPoint(Vector3 point)
		{
			Vector3 p = m_localRotation * Vector3.Scale(point, m_localScale) + m_localPosition;
			return m_parent == null ? p : m_parent.TransformPoint(p);
		}
		public Vector3 InverseTransformPoint(Vector3 point)
		{
			if (m_parent != null) point = m_parent.InverseTransformPoint(point);
			Vector3 p = Quaternion.Inverse(m_localRotation) * (point - m_localPosition);
			return new Vector3(p.x / m_localScale.x, p.y / m_localScale.y, p.z / m_localScale.z);
		}
		public Vector3 TransformDirection(Vector3 direction) { return rotation * direction; }
		/// <summary>
		/// Moves along the transform's own axes.
		/// </summary>
		public void Translate(Vector3 translation) { position += rotation * translation; }
		public void Rotate(Vector3 eulerAngles) { m_localRotation = m_localRotation * Quaternion.Euler(eulerAngles); }
	}
}
