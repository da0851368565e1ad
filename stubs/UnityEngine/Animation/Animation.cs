// Stand-in of the Unity engine (UnityEngine): the legacy Animation component, its clips, states, events and curves:
// nothing moves; the components keep what is set and report what was played.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public sealed partial class Animation : Behaviour, IEnumerable
	{
		readonly List<AnimationState> m_States = new List<AnimationState>();
		string m_Playing;

		public AnimationClip clip { get; set; }
		public bool playAutomatically { get; set; } = true;
		public WrapMode wrapMode { get; set; }
		public bool animatePhysics { get; set; }
		public AnimationCullingType cullingType { get; set; }
		public bool isPlaying { get { return m_Playing != null; } }

		public AnimationState this[string name] { get { return State(name, false); } }

		AnimationState State(string name, bool create)
		{
			foreach (AnimationState s in m_States) if (s.name == name) return s;
			if (!create) return null;
			AnimationState state = new AnimationState();
			state.name = name;
			m_States.Add(state);
			return state;
		}

		public bool Play() { return Play(clip != null ? clip.name : null); }
		public bool Play(PlayMode mode) { return Play(); }
		public bool Play(string animation) { return Play(animation, PlayMode.StopSameLayer); }

		/// <summary>
		/// Playing only enables the state at time 0 and records its name. Nothing advances, so
		/// isPlaying stays true until Stop, whereas Unity ends a non-looping clip by itself. The
		/// mode is ignored.
		/// </summary>
		public bool Play(string animation, PlayMode mode)
		{
			if (animation == null) return false;
			AnimationState s = State(animation, false);
			if (s == null && (clip == null || clip.name != animation)) return false;
			if (s == null) s = State(animation, true);
			s.enabled = true;
			s.time = 0f;
			m_Playing = animation;
			return true;
		}

		/// <summary>
		/// Fades and queued plays start the animation at once here, while Unity fades over
		/// fadeLength or waits for the current animation to finish; Blend changes no weight.
		/// </summary>
		public void CrossFade(string animation) { Play(animation); }
		public void CrossFade(string animation, float fadeLength) { Play(animation); }
		public void CrossFade(string animation, float fadeLength, PlayMode mode) { Play(animation); }
		public AnimationState CrossFadeQueued(string animation) { Play(animation); return State(animation, false); }
		public AnimationState PlayQueued(string animation) { Play(animation); return State(animation, false); }
		public void Blend(string animation) { }
		public void Blend(string animation, float targetWeight) { }
		public void Blend(string animation, float targetWeight, float fadeLength) { }

		public void Stop()
		{
			m_Playing = null;
			foreach (AnimationState s in m_States) s.enabled = false;
		}

		public void Stop(string name)
		{
			AnimationState s = State(name, false);
			if (s != null) s.enabled = false;
			if (m_Playing == name) m_Playing = null;
		}

		public void Rewind() { foreach (AnimationState s in m_States) s.time = 0f; }
		public void Rewind(string name) { AnimationState s = State(name, false); if (s != null) s.time = 0f; }
		public void Sample() { }
		public bool IsPlaying(string name) { return m_Playing == name; }
		public void SyncLayer(int layer) { }
		public int GetClipCount() { return m_States.Count; }

		public AnimationClip GetClip(string name)
		{
			AnimationState s = State(name, false);
			return s == null ? null : s.clip;
		}

		public void AddClip(AnimationClip clip, string newName)
		{
			AnimationState s = State(newName, true);
			s.clip = clip;
			s.length = clip != null ? clip.length : 0f;
		}

		public void RemoveClip(string clipName)
		{
			AnimationState s = State(clipName, false);
			if (s != null) m_States.Remove(s);
		}

		public IEnumerator GetEnumerator() { return m_States.ToArray().GetEnumerator(); }
	}

	public sealed partial class AnimationState
	{
		public string name { get; set; }
		public bool enabled { get; set; }
		public float weight { get; set; } = 1f;
		public WrapMode wrapMode { get; set; }
		public float time { get; set; }
		public float normalizedTime { get; set; }
		public float speed { get; set; } = 1f;
		public float normalizedSpeed { get; set; } = 1f;
		public float length { get; set; }
		public int layer { get; set; }
		public AnimationClip clip { get; set; }
		public AnimationBlendMode blendMode { get; set; }
	}

	public sealed partial class AnimationClip : Motion
	{
		readonly List<AnimationEvent> m_Events = new List<AnimationEvent>();

		public float length { get; set; }
		public float frameRate { get; set; } = 60f;
		public WrapMode wrapMode { get; set; }
		public bool legacy { get; set; }
		public Bounds localBounds { get; set; }

		public AnimationEvent[] events
		{
			get { return m_Events.ToArray(); }
			set { m_Events.Clear(); if (value != null) m_Events.AddRange(value); }
		}

		public void AddEvent(AnimationEvent evt) { m_Events.Add(evt); }
		/// <summary>
		/// Sampling and curve editing do nothing here, unlike Unity, which writes the sampled
		/// values to the object and edits the clip's curves.
		/// </summary>
		public void SampleAnimation(GameObject go, float time) { }
		public void SetCurve(string relativePath, Type type, string propertyName, AnimationCurve curve) { }
		public void ClearCurves() { }
	}

	public partial class Motion : Object { }

	public sealed partial class AnimationEvent
	{
		public string stringParameter { get; set; } = string.Empty;
		public float floatParameter { get; set; }
		public int intParameter { get; set; }
		public Object objectReferenceParameter { get; set; }
		public string functionName { get; set; } = string.Empty;
		public float time { get; set; }
		public SendMessageOptions messageOptions { get; set; }
		public AnimationState animationState { get { return null; } }
		public AnimatorStateInfo animatorStateInfo { get { return new AnimatorStateInfo(); } }
		public AnimatorClipInfo animatorClipInfo { get { return new AnimatorClipInfo(); } }
		public bool isFiredByLegacy { get { return false; } }
		public bool isFiredByAnimator { get { return false; } }
	}

	public partial struct Keyframe
	{
		public Keyframe(float time, float value)
		{
			this.time = time;
			this.value = value;
			inTangent = 0f;
			outTangent = 0f;
			tangentMode = 0;
		}

		public Keyframe(float time, float value, float inTangent, float outTangent)
		{
			this.time = time;
			this.value = value;
			this.inTangent = inTangent;
			this.outTangent = outTangent;
			tangentMode = 0;
		}

		public float time { get; set; }
		public float value { get; set; }
		public float inTangent { get; set; }
		public float outTangent { get; set; }
		public int tangentMode { get; set; }
	}

	// A curve through its keys, evaluated as Hermite segments with the keys' tangents, as the engine does.
	[Serializable]
	public partial class AnimationCurve
	{
		Keyframe[] m_Keys;

		public AnimationCurve() { m_Keys = new Keyframe[0]; }
		public AnimationCurve(params Keyframe[] keys) { this.keys = keys; }

		public Keyframe[] keys
		{
			get { return (Keyframe[])m_Keys.Clone(); }
			set
			{
				m_Keys = value == null ? new Keyframe[0] : (Keyframe[])value.Clone();
				Array.Sort(m_Keys, (a, b) => a.time.CompareTo(b.time));
			}
		}

		public int length { get { return m_Keys.Length; } }
		public Keyframe this[int index] { get { return m_Keys[index]; } }
		public WrapMode preWrapMode { get; set; }
		public WrapMode postWrapMode { get; set; }

		public int AddKey(float time, float value) { return AddKey(new Keyframe(time, value)); }

		/// <summary>
		/// A key at a time already taken is added as a second key, and the first index with that
		/// time is returned; Unity adds no key and returns -1.
		/// </summary>
		public int AddKey(Keyframe key)
		{
			List<Keyframe> list = new List<Keyframe>(m_Keys);
			list.Add(key);
			keys = list.ToArray();
			return Array.FindIndex(m_Keys, k => k.time == key.time);
		}

		/// <summary>
		/// Before the first key and after the last the value is held, whatever preWrapMode and
		/// postWrapMode say; Unity applies them, for example by looping or ping-ponging.
		/// </summary>
		public float Evaluate(float time)
		{
			if (m_Keys.Length == 0) return 0f;
			if (time <= m_Keys[0].time) return m_Keys[0].value;
			Keyframe last = m_Keys[m_Keys.Length - 1];
			if (time >= last.time) return last.value;
			for (int i = 0; i < m_Keys.Length - 1; i++)
			{
				Keyframe a = m_Keys[i], b = m_Keys[i + 1];
				if (time > b.time) continue;
				float dt = b.time - a.time;
				if (dt <= 0f) return b.value;
				float t = (time - a.time) / dt;
				float t2 = t * t, t3 = t2 * t;
				float h00 = 2f * t3 - 3f * t2 + 1f, h10 = t3 - 2f * t2 + t, h01 = -2f * t3 + 3f * t2, h11 = t3 - t2;
				return h00 * a.value + h10 * dt * a.outTangent + h01 * b.value + h11 * dt * b.inTangent;
			}
			return last.value;
		}

		public static AnimationCurve Linear(float timeStart, float valueStart, float timeEnd, float valueEnd)
		{
			float tangent = timeEnd == timeStart ? 0f : (valueEnd - valueStart) / (timeEnd - timeStart);
			return new AnimationCurve(new Keyframe(timeStart, valueStart, 0f, tangent), new Keyframe(timeEnd, valueEnd, tangent, 0f));
		}

		public static AnimationCurve EaseInOut(float timeStart, float valueStart, float timeEnd, float valueEnd)
		{
			return new AnimationCurve(new Keyframe(timeStart, valueStart, 0f, 0f), new Keyframe(timeEnd, valueEnd, 0f, 0f));
		}

		public static AnimationCurve Constant(float timeStart, float timeEnd, float value)
		{
			return new AnimationCurve(new Keyframe(timeStart, value, 0f, 0f), new Keyframe(timeEnd, value, 0f, 0f));
		}
	}

	public enum WrapMode
	{
		Once = 1,
		Loop = 2,
		PingPong = 4,
		Default = 0,
		ClampForever = 8,
		Clamp = 1
	}

	public enum PlayMode
	{
		StopSameLayer = 0,
		StopAll = 4
	}

	public enum AnimationBlendMode
	{
		Blend = 0,
		Additive = 1
	}

	public enum AnimationCullingType
	{
		AlwaysAnimate = 0,
		BasedOnRenderers = 1
	}

	public partial class Transform
	{
		[Obsolete("use GetComponent<Animation>()")]
		public Animation animation { get { return GetComponent<Animation>(); } }
	}
}
