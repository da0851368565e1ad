// Stand-in of the Unity engine (UnityEngine): Animator and its controller, states and parameters: nothing moves;
// it keeps its parameters and the state last played.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public partial class Animator : Behaviour
	{
		readonly Dictionary<int, object> m_Values = new Dictionary<int, object>();
		RuntimeAnimatorController m_Controller;
		int m_StateHash;
		float m_StateTime;

		public float speed { get; set; } = 1f;
		public bool applyRootMotion { get; set; }
		public AnimatorCullingMode cullingMode { get; set; }
		public AnimatorUpdateMode updateMode { get; set; }
		public Avatar avatar { get; set; }
		public bool isInitialized { get { return true; } }
		public int layerCount { get { return 1; } }

		public RuntimeAnimatorController runtimeAnimatorController
		{
			get { return m_Controller; }
			set { m_Controller = value; }
		}

		public AnimatorControllerParameter[] parameters
		{
			get
			{
				RuntimeAnimatorController c = m_Controller;
				while (c is AnimatorOverrideController) c = ((AnimatorOverrideController)c).runtimeAnimatorController;
				return c == null ? new AnimatorControllerParameter[0] : c.m_Parameters.ToArray();
			}
		}

		public static int StringToHash(string name) { return name == null ? 0 : AnimatorStateInfo.Hash(name); }

		public void Play(string stateName) { Play(StringToHash(stateName), -1, 0f); }
		public void Play(string stateName, int layer) { Play(StringToHash(stateName), layer, 0f); }
		public void Play(string stateName, int layer, float normalizedTime) { Play(StringToHash(stateName), layer, normalizedTime); }
		public void Play(int stateNameHash) { Play(stateNameHash, -1, 0f); }
		public void Play(int stateNameHash, int layer) { Play(stateNameHash, layer, 0f); }

		public void Play(int stateNameHash, int layer, float normalizedTime)
		{
			m_StateHash = stateNameHash;
			m_StateTime = float.IsNegativeInfinity(normalizedTime) ? 0f : normalizedTime;
		}

		/// <summary>
		/// Cross-fades switch state at once with no transition, so IsInTransition is always false;
		/// Unity blends over transitionDuration.
		/// </summary>
		public void CrossFade(string stateName, float transitionDuration) { Play(stateName); }
		public void CrossFade(string stateName, float transitionDuration, int layer) { Play(stateName, layer); }
		public void CrossFade(string stateName, float transitionDuration, int layer, float normalizedTime) { Play(stateName, layer, normalizedTime); }
		public void CrossFade(int stateNameHash, float transitionDuration) { Play(stateNameHash); }
		public void CrossFade(int stateNameHash, float transitionDuration, int layer) { Play(stateNameHash, layer); }
		public void CrossFadeInFixedTime(string stateName, float transitionDuration) { Play(stateName); }

		public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) { return new AnimatorStateInfo(m_StateHash, m_StateTime); }
		public AnimatorStateInfo GetNextAnimatorStateInfo(int layerIndex) { return new AnimatorStateInfo(); }
		public bool IsInTransition(int layerIndex) { return false; }
		/// <summary>
		/// Only the state hash and normalized time are kept: the clip info array is empty and the
		/// next state is blank, unlike Unity.
		/// </summary>
		public AnimatorClipInfo[] GetCurrentAnimatorClipInfo(int layerIndex) { return new AnimatorClipInfo[0]; }

		T Get<T>(int id, T fallback)
		{
			object v;
			if (m_Values.TryGetValue(id, out v) && v is T) return (T)v;
			foreach (AnimatorControllerParameter p in parameters)
			{
				if (p.nameHash != id) continue;
				object d = p.type == AnimatorControllerParameterType.Float ? (object)p.defaultFloat : p.type == AnimatorControllerParameterType.Int ? (object)p.defaultInt : (object)p.defaultBool;
				if (d is T) return (T)d;
			}
			return fallback;
		}

		public void SetFloat(string name, float value) { m_Values[StringToHash(name)] = value; }
		/// <summary>
		/// The value is set at once, where Unity eases towards it over dampTime.
		/// </summary>
		public void SetFloat(string name, float value, float dampTime, float deltaTime) { SetFloat(name, value); }
		public void SetFloat(int id, float value) { m_Values[id] = value; }
		public float GetFloat(string name) { return Get(StringToHash(name), 0f); }
		public float GetFloat(int id) { return Get(id, 0f); }
		public void SetInteger(string name, int value) { m_Values[StringToHash(name)] = value; }
		public void SetInteger(int id, int value) { m_Values[id] = value; }
		public int GetInteger(string name) { return Get(StringToHash(name), 0); }
		public int GetInteger(int id) { return Get(id, 0); }
		public void SetBool(string name, bool value) { m_Values[StringToHash(name)] = value; }
		public void SetBool(int id, bool value) { m_Values[id] = value; }
		public bool GetBool(string name) { return Get(StringToHash(name), false); }
		public bool GetBool(int id) { return Get(id, false); }
		/// <summary>
		/// A trigger stays set until ResetTrigger or Rebind; Unity clears it once a transition
		/// consumes it.
		/// </summary>
		public void SetTrigger(string name) { m_Values[StringToHash(name)] = true; }
		public void SetTrigger(int id) { m_Values[id] = true; }
		public void ResetTrigger(string name) { m_Values.Remove(StringToHash(name)); }
		public void ResetTrigger(int id) { m_Values.Remove(id); }
		public void Rebind() { m_Values.Clear(); }
		/// <summary>
		/// Only the normalized time moves, by deltaTime times speed, with no clip length,
		/// transitions or pose; Unity evaluates the whole graph.
		/// </summary>
		public void Update(float deltaTime) { m_StateTime += deltaTime * speed; }
		/// <summary>
		/// Layer weights are not kept and always read as 1; Unity stores a weight for each layer.
		/// </summary>
		public void SetLayerWeight(int layerIndex, float weight) { }
		public float GetLayerWeight(int layerIndex) { return 1f; }
	}

	public partial class RuntimeAnimatorController : Object
	{
		internal readonly List<AnimatorControllerParameter> m_Parameters = new List<AnimatorControllerParameter>();
		public AnimationClip[] animationClips { get; set; } = new AnimationClip[0];
	}

	public partial class AnimatorOverrideController : RuntimeAnimatorController
	{
		readonly Dictionary<string, AnimationClip> m_Overrides = new Dictionary<string, AnimationClip>();

		public AnimatorOverrideController() { }
		public AnimatorOverrideController(RuntimeAnimatorController controller) { runtimeAnimatorController = controller; }

		public RuntimeAnimatorController runtimeAnimatorController { get; set; }

		public AnimationClip this[string name]
		{
			get { AnimationClip c; return m_Overrides.TryGetValue(name, out c) ? c : null; }
			set { m_Overrides[name] = value; }
		}

		public AnimationClip this[AnimationClip clip]
		{
			get { return this[clip.name]; }
			set { this[clip.name] = value; }
		}
	}

	public partial class Avatar : Object { }

	public partial struct AnimatorStateInfo
	{
		readonly int m_Hash;
		readonly float m_NormalizedTime;

		internal AnimatorStateInfo(int hash, float normalizedTime)
		{
			m_Hash = hash;
			m_NormalizedTime = normalizedTime;
		}

		internal static int Hash(string name)
		{
			uint h = 2166136261;
			foreach (char c in name)
			{
				h ^= c;
				h *= 16777619;
			}
			return (int)h;
		}

		public bool IsName(string name) { return name != null && Hash(name) == m_Hash; }
		public bool IsTag(string tag) { return false; }
		public int fullPathHash { get { return m_Hash; } }
		public int shortNameHash { get { return m_Hash; } }
		public int nameHash { get { return m_Hash; } }
		public float normalizedTime { get { return m_NormalizedTime; } }
		public float length { get { return 0f; } }
		public float speed { get { return 1f; } }
		public bool loop { get { return false; } }
		public int tagHash { get { return 0; } }
	}

	public partial struct AnimatorClipInfo
	{
		public AnimationClip clip { get { return null; } }
		public float weight { get { return 0f; } }
	}

	public partial class AnimatorControllerParameter
	{
		public string name { get; set; } = string.Empty;
		public int nameHash { get { return Animator.StringToHash(name); } }
		public AnimatorControllerParameterType type { get; set; }
		public float defaultFloat { get; set; }
		public int defaultInt { get; set; }
		public bool defaultBool { get; set; }
	}

	public enum AnimatorControllerParameterType
	{
		Float = 1,
		Int = 3,
		Bool = 4,
		Trigger = 9
	}

	public enum AnimatorCullingMode
	{
		AlwaysAnimate = 0,
		CullUpdateTransforms = 1,
		CullCompletely = 2
	}

	public enum AnimatorUpdateMode
	{
		Normal = 0,
		AnimatePhysics = 1,
		UnscaledTime = 2
	}
}
