// Stand-in for the engine's animation and sound: an Animator state lasts one second (there are no
// clips); a legacy Animation plays a clip for the length of its curves and writes each curve's value
// into the member it is bound to; curves and gradients evaluate for real; sound is not played, an
// AudioSource plays for its clip's length.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Animator : Behaviour
	{
		string m_state = "";
		float m_stateTime;
		Dictionary<int, bool> m_bools = new Dictionary<int, bool>();

		/// <summary>
		/// Unity hashes with its own function, so ids differ from Unity's; here they are .NET
		/// string hashes.
		/// </summary>
		public static int StringToHash(string name) { return name.GetHashCode(); }
		public void Play(string stateName) { m_state = stateName; m_stateTime = 0; }
		/// <summary>
		/// The blend is not modelled: the state starts at once.
		/// </summary>
		public void CrossFade(string stateName, float transitionDuration) { Play(stateName); }
		public void SetBool(int id, bool value) { m_bools[id] = value; }
		public bool GetBool(string name) { bool v; return m_bools.TryGetValue(StringToHash(name), out v) && v; }
		/// <summary>
		/// layerIndex is ignored: every layer reports the one state, while Unity keeps a state per
		/// layer.
		/// </summary>
		public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) { return new AnimatorStateInfo { m_name = m_state, normalizedTime = m_stateTime }; }
		internal override void EngineUpdate(float deltaTime) { m_stateTime += deltaTime; }
	}

	public struct AnimatorStateInfo
	{
		internal string m_name;
		public float normalizedTime;
		/// <summary>
		/// Only the bare state name matches here; Unity's IsName also accepts the layer-qualified
		/// path such as "Base Layer.Die".
		/// </summary>
		public bool IsName(string name) { return name == m_name; }
	}

	[Serializable]
	public struct Keyframe
	{
		public float time, value, inTangent, outTangent;
		public Keyframe(float time, float value) { this.time = time; this.value = value; inTangent = outTangent = 0; }
		public Keyframe(float time, float value, float inTangent, float outTangent) { this.time = time; this.value = value; this.inTangent = inTangent; this.outTangent = outTangent; }
	}

	[Serializable]
	public class AnimationCurve
	{
		Keyframe[] m_keys;
		public AnimationCurve(params Keyframe[] keys) { this.keys = keys; }
		public Keyframe[] keys { get { return (Keyframe[])m_keys.Clone(); } set { m_keys = value.OrderBy(k => k.time).ToArray(); } }

		public static AnimationCurve Linear(float timeStart, float valueStart, float timeEnd, float valueEnd)
		{
			float slope = (valueEnd - valueStart) / (timeEnd - timeStart);
			return new AnimationCurve(new Keyframe(timeStart, valueStart, 0, slope), new Keyframe(timeEnd, valueEnd, slope, 0));
		}

		/// <summary>
		/// Hermite interpolation between the keys around time; held at the first and last key.
		/// </summary>
		public float Evaluate(float time)
		{
			if (m_keys.Length == 0) return 0;
			if (time <= m_keys[0].time) return m_keys[0].value;
			if (time >= m_keys[m_keys.Length - 1].time) return m_keys[m_keys.Length - 1].value;
			int i = 1;
			while (m_keys[i].time < time) i++;
			Keyframe a = m_keys[i - 1], b = m_keys[i];
			float dt = b.time - a.time, s = (time - a.time) / dt, s2 = s * s, s3 = s2 * s;
			return (2 * s3 - 3 * s2 + 1) * a.value + (s3 - 2 * s2 + s) * dt * a.outTangent + (-2 * s3 + 3 * s2) * b.value + (s3 - s2) * dt * b.inTangent;
		}

		/// <summary>
		/// Gives the key one tangent: the slope between its neighbours (the one neighbour at an end).
		/// </summary>
		public void SmoothTangents(int index, float weight)
		{
			// weight is ignored in this stub; Unity uses it to weight the smoothed tangents.
			if (index < 0 || index >= m_keys.Length || m_keys.Length < 2) return;
			Keyframe a = m_keys[Math.Max(0, index - 1)], b = m_keys[Math.Min(m_keys.Length - 1, index + 1)];
			float slope = b.time == a.time ? 0 : (b.value - a.value) / (b.time - a.time);
			m_keys[index].inTangent = m_keys[index].outTangent = slope;
		}
	}

	[Serializable]
	public struct GradientColorKey
	{
		public Color color;
		public float time;
		public GradientColorKey(Color color, float time) { this.color = color; this.time = time; }
	}

	[Serializable]
	public class Gradient
	{
		public GradientColorKey[] colorKeys = { new GradientColorKey(Color.white, 0), new GradientColorKey(Color.white, 1) };
		public Color Evaluate(float time)
		{
			var keys = colorKeys.OrderBy(k => k.time).ToArray();
			if (time <= keys[0].time) return keys[0].color;
			for (int i = 1; i < keys.Length; i++)
				if (time <= keys[i].time) return Color.Lerp(keys[i - 1].color, keys[i].color, (time - keys[i - 1].time) / (keys[i].time - keys[i - 1].time));
			return keys[keys.Length - 1].color;
		}
	}

	public class AnimationClip : Object
	{
		internal List<Tuple<string, Type, string, AnimationCurve>> m_curves = new List<Tuple<string, Type, string, AnimationCurve>>();
		public bool legacy;
		public float length { get { return m_curves.Select(c => c.Item4.keys.Select(k => k.time).DefaultIfEmpty(0).Max()).DefaultIfEmpty(0).Max(); } }

		/// <summary>
		/// Binds the curve to a member of the component of that type on the object at relativePath
		/// ('/'-separated, empty for the animated object itself); "pos.x" names a vector's part.
		/// </summary>
		public void SetCurve(string relativePath, Type type, string propertyName, AnimationCurve curve)
		{
			m_curves.RemoveAll(c => c.Item1 == relativePath && c.Item2 == type && c.Item3 == propertyName);
			m_curves.Add(Tuple.Create(relativePath, type, propertyName, curve));
		}
	}

	public class Animation : Behaviour
	{
		Dictionary<string, AnimationClip> m_clips = new Dictionary<string, AnimationClip>();
		AnimationClip m_playing;
		float m_time;

		public bool isPlaying { get { return m_playing != null; } }
		public void AddClip(AnimationClip clip, string newName) { m_clips[newName] = clip; }
		public AnimationClip GetClip(string name) { AnimationClip c; return m_clips.TryGetValue(name, out c) ? c : null; }
		public bool Play(string animation)
		{
			m_playing = GetClip(animation);
			m_time = 0;
			return m_playing != null;
		}

		internal override void EngineUpdate(float deltaTime)
		{
			if (m_playing == null) return;
			float length = m_playing.length;
			foreach (var c in m_playing.m_curves) Write(c.Item1, c.Item2, c.Item3, c.Item4.Evaluate(Math.Min(m_time, length)));
			if (m_time >= length) m_playing = null;
			else m_time += deltaTime;
		}

		void Write(string path, Type type, string property, float value)
		{
			Transform t = path.Length == 0 ? transform : transform.Find(path);
			Component target = t == null ? null : t.GetComponent(type);
			if (target == null) return;
			string[] parts = property.Split('.');
			const BindingFlags all = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
			string name = parts[0].StartsWith("m_") && type.GetMember(parts[0], all).Length == 0 ? char.ToLower(parts[0][2]) + parts[0].Substring(3) : parts[0];
			var member = type.GetMember(name, all).FirstOrDefault(m => m is FieldInfo || m is PropertyInfo && ((PropertyInfo)m).CanWrite);
			if (member == null) return;
			Func<object> get = () => member is FieldInfo f ? f.GetValue(target) : ((PropertyInfo)member).GetValue(target);
			Action<object> set = v => { if (member is FieldInfo f) f.SetValue(target, v); else ((PropertyInfo)member).SetValue(target, v); };
			Type memberType = member is FieldInfo fi ? fi.FieldType : ((PropertyInfo)member).PropertyType;
			if (parts.Length == 1) { set(Convert.ChangeType(value, memberType)); return; }
			object boxed = get();
			memberType.GetField(parts[1]).SetValue(boxed, value);
			set(boxed);
		}
	}

	public class AudioClip : Object
	{
		public float length { get; private set; }
		public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
		{
			return new AudioClip { name = name, length = (float)lengthSamples / frequency };
		}
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1, pitch = 1;
		float m_time;
		public bool isPlaying { get; private set; }
		public void Play() { isPlaying = clip != null; m_time = 0; }
		internal override void EngineUpdate(float deltaTime)
		{
			if (!isPlaying) return;
			// pitch is ignored and there is no looping: the source stops after the clip's length,
			// while in Unity pitch changes the playing rate.
			m_time += deltaTime;
			if (m_time >= clip.length) isPlaying = false;
		}
	}
}

namespace UnityEngine.Audio
{
	public class AudioMixer : Object { }
}
