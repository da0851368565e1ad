// Stand-in of the Unity engine (UnityEngine): the objects of the running scene and the life of the scripts
// (Awake, OnEnable, Start, OnDisable, OnDestroy), the destroying of objects and the loading of named empty scenes.
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.ExceptionServices;

namespace UnityEngine
{
	internal static class SceneState
	{
		sealed class PendingDestroy
		{
			public Object target;
			public float time;
		}

		static readonly List<GameObject> s_GameObjects = new List<GameObject>();
		static readonly List<MonoBehaviour> s_Behaviours = new List<MonoBehaviour>();
		static readonly List<PendingDestroy> s_PendingDestroy = new List<PendingDestroy>();
		/// <summary>
		/// The first scene is called Main here; in Unity scene names come from the scenes added to
		/// the build settings.
		/// </summary>
		static readonly List<string> s_SceneNames = new List<string> { "Main" };
		static string s_PendingLoad;
		static AsyncOperation s_PendingLoadOperation;
		static bool s_PendingLoadAdditive;

		internal static int LoadedIndex { get; private set; }
		internal static string LoadedName { get { return s_SceneNames[LoadedIndex]; } }
		internal static bool IsLoading { get { return s_PendingLoad != null; } }
		internal static int SceneCount { get { return s_SceneNames.Count; } }

		internal static void Register(GameObject go)
		{
			if (!go.m_IsAsset) s_GameObjects.Add(go);
		}

		internal static GameObject[] AllGameObjects() { return s_GameObjects.ToArray(); }

		internal static MonoBehaviour[] Behaviours() { return s_Behaviours.ToArray(); }

		internal static List<GameObject> Roots()
		{
			List<GameObject> roots = new List<GameObject>();
			foreach (GameObject go in s_GameObjects)
				if ((object)go.m_Transform.m_Parent == null) roots.Add(go);
			return roots;
		}

		internal static int RootIndex(Transform t) { return Roots().IndexOf(t.gameObject); }

		// The transform and all below it, parents before children.
		internal static List<Transform> Subtree(Transform root)
		{
			List<Transform> list = new List<Transform>();
			if ((object)root == null) return list;
			Stack<Transform> stack = new Stack<Transform>();
			stack.Push(root);
			while (stack.Count > 0)
			{
				Transform t = stack.Pop();
				list.Add(t);
				for (int i = t.m_Children.Count - 1; i >= 0; i--) stack.Push(t.m_Children[i]);
			}
			return list;
		}

		// Makes a component the way the engine does: its GameObject is known before its constructor runs.
		internal static Component CreateComponent(GameObject go, Type type)
		{
			if (type == null || !typeof(Component).IsAssignableFrom(type))
				throw new ArgumentException("AddComponent asking for invalid type " + (type == null ? "null" : type.FullName));
			if (type.IsAbstract || type.IsGenericTypeDefinition)
				throw new ArgumentException("Cannot add component of abstract type " + type.FullName);
			ConstructorInfo ctor = type.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
			if (ctor == null) throw new ArgumentException(type.FullName + " has no parameterless constructor");
			Component c = (Component)RuntimeHelpers.GetUninitializedObject(type);
			c.m_GameObject = go;
			try
			{
				ctor.Invoke(c, null);
			}
			catch (TargetInvocationException e)
			{
				ExceptionDispatchInfo.Capture(e.InnerException ?? e).Throw();
			}
			return c;
		}

		internal static void OnComponentAdded(Component c)
		{
			MonoBehaviour mb = c as MonoBehaviour;
			if ((object)mb == null || c.gameObject.m_IsAsset) return;
			s_Behaviours.Add(mb);
			if (!c.gameObject.activeInHierarchy) return;
			Awake(mb);
			if (mb.m_Enabled && mb && mb.gameObject.activeInHierarchy) Enable(mb);
		}

		static void Awake(MonoBehaviour mb)
		{
			if (mb.m_Awoken) return;
			mb.m_Awoken = true;
			Messages.Send(mb, "Awake");
		}

		static void Enable(MonoBehaviour mb)
		{
			if (mb.m_OnEnableCalled || mb.m_Destroyed) return;
			mb.m_OnEnableCalled = true;
			Messages.Send(mb, "OnEnable");
		}

		static void Disable(MonoBehaviour mb)
		{
			if (!mb.m_OnEnableCalled) return;
			mb.m_OnEnableCalled = false;
			Messages.Send(mb, "OnDisable");
		}

		// Runs a change of the tree or of an active flag, then sends OnEnable/Awake or OnDisable to the scripts whose
		// object became active or inactive.
		internal static void ChangeActivation(GameObject go, Action change)
		{
			if (go.m_IsAsset)
			{
				change();
				return;
			}
			List<Transform> subtree = Subtree(go.m_Transform);
			bool[] before = new bool[subtree.Count];
			for (int i = 0; i < subtree.Count; i++) before[i] = subtree[i].gameObject.activeInHierarchy;
			change();
			for (int i = 0; i < subtree.Count; i++)
			{
				GameObject g = subtree[i].gameObject;
				bool now = g.activeInHierarchy;
				if (now == before[i]) continue;
				foreach (Component c in g.m_Components.ToArray())
				{
					MonoBehaviour mb = c as MonoBehaviour;
					if ((object)mb == null || mb.m_Destroyed) continue;
					if (now)
					{
						if (!g.activeInHierarchy) break;
						Awake(mb);
						if (mb.m_Enabled && g.activeInHierarchy) Enable(mb);
					}
					else
					{
						Disable(mb);
						Coroutines.StopAll(mb);
					}
				}
			}
		}

		internal static void ChangeEnabled(Behaviour b, bool value)
		{
			b.m_Enabled = value;
			MonoBehaviour mb = b as MonoBehaviour;
			if ((object)mb == null || (object)mb.m_GameObject == null || !mb.m_GameObject.activeInHierarchy) return;
			if (value)
			{
				Awake(mb);
				Enable(mb);
			}
			else Disable(mb);
		}

		// Calls Start on the scripts that are active and enabled and have not started.
		internal static void RunStarts()
		{
			bool any = true;
			int guard = 0;
			while (any && guard++ < 100)
			{
				any = false;
				foreach (MonoBehaviour mb in s_Behaviours.ToArray())
				{
					if (mb.m_Started || mb.m_Destroyed || !mb.m_Enabled || !mb.m_GameObject.activeInHierarchy) continue;
					mb.m_Started = true;
					any = true;
					Messages.Send(mb, "Start");
				}
			}
		}

		// Calls a per-frame message (FixedUpdate, Update, LateUpdate) on the started, active and enabled scripts.
		internal static void RunMessage(string name)
		{
			foreach (MonoBehaviour mb in s_Behaviours.ToArray())
			{
				if (!mb.m_Started || mb.m_Destroyed || !mb.m_Enabled || !mb.m_GameObject.activeInHierarchy) continue;
				if (Messages.Find(mb.GetType(), name) == null) continue;
				Messages.Send(mb, name);
			}
		}

		internal static void ScheduleDestroy(Object obj, float t)
		{
			PendingDestroy p = new PendingDestroy();
			p.target = obj;
			p.time = Time.time + (t < 0f ? 0f : t);
			s_PendingDestroy.Add(p);
		}

		// Destroys the objects whose time has come (Destroy acts at the end of the frame).
		internal static void RunDestroys()
		{
			foreach (PendingDestroy p in s_PendingDestroy.ToArray())
			{
				if (p.time > Time.time) continue;
				s_PendingDestroy.Remove(p);
				if ((object)p.target != null && !p.target.m_Destroyed) DestroyNow(p.target);
			}
		}

		internal static void DestroyNow(Object obj)
		{
			GameObject go = obj as GameObject;
			if ((object)go != null)
			{
				DestroyGameObject(go);
				return;
			}
			Component c = obj as Component;
			if ((object)c != null)
			{
				if (c is Transform)
				{
					Debug.LogError("Destroying the transform component is not allowed.");
					return;
				}
				DestroyComponent(c, true);
				if ((object)c.m_GameObject != null) c.m_GameObject.m_Components.Remove(c);
				return;
			}
			obj.m_Destroyed = true;
		}

		static void DestroyComponent(Component c, bool disable)
		{
			if (c.m_Destroyed) return;
			MonoBehaviour mb = c as MonoBehaviour;
			if ((object)mb != null)
			{
				if (disable) Disable(mb);
				if (mb.m_Awoken) Messages.Send(mb, "OnDestroy");
				Coroutines.StopAll(mb);
				Invokes.Cancel(mb, null);
				s_Behaviours.Remove(mb);
			}
			c.m_Destroyed = true;
		}

		static void DestroyGameObject(GameObject go)
		{
			if (go.m_Destroyed) return;
			List<Transform> subtree = Subtree(go.m_Transform);
			foreach (Transform t in subtree)
			{
				if (!t.gameObject.activeInHierarchy) continue;
				foreach (Component c in t.gameObject.m_Components.ToArray())
				{
					MonoBehaviour mb = c as MonoBehaviour;
					if ((object)mb != null && !mb.m_Destroyed) Disable(mb);
				}
			}
			for (int i = subtree.Count - 1; i >= 0; i--)
			{
				GameObject g = subtree[i].gameObject;
				if (g.m_Destroyed) continue;
				foreach (Component c in g.m_Components.ToArray()) DestroyComponent(c, false);
				g.m_Destroyed = true;
				s_GameObjects.Remove(g);
			}
			Transform parent = go.m_Transform.m_Parent;
			if ((object)parent != null) parent.m_Children.Remove(go.m_Transform);
		}

		internal static Object[] FindObjectsOfType(Type type, bool includeInactive, bool firstOnly)
		{
			List<Object> list = new List<Object>();
			bool wantGameObjects = type.IsAssignableFrom(typeof(GameObject));
			foreach (GameObject go in s_GameObjects)
			{
				if (go.m_Destroyed || (!includeInactive && !go.activeInHierarchy)) continue;
				if (wantGameObjects)
				{
					list.Add(go);
					if (firstOnly) return list.ToArray();
				}
				foreach (Component c in go.m_Components)
				{
					if ((object)c == null || c.m_Destroyed || !type.IsInstanceOfType(c)) continue;
					list.Add(c);
					if (firstOnly) return list.ToArray();
				}
			}
			return list.ToArray();
		}

		internal static GameObject FindGameObject(string name)
		{
			if (name == null) return null;
			if (name.IndexOf('/') < 0)
			{
				foreach (GameObject go in s_GameObjects)
					if (!go.m_Destroyed && go.name == name && go.activeInHierarchy) return go;
				return null;
			}
			bool fromRoot = name.StartsWith("/");
			string path = name.TrimStart('/');
			int slash = path.IndexOf('/');
			string first = slash < 0 ? path : path.Substring(0, slash);
			string rest = slash < 0 ? string.Empty : path.Substring(slash + 1);
			foreach (GameObject go in s_GameObjects)
			{
				if (go.m_Destroyed || go.name != first) continue;
				if (fromRoot && (object)go.m_Transform.m_Parent != null) continue;
				Transform t = rest.Length == 0 ? go.m_Transform : go.m_Transform.Find(rest);
				if ((object)t != null && t.gameObject.activeInHierarchy) return t.gameObject;
			}
			return null;
		}

		/// <summary>
		/// An index past the known names makes up a name from the index; Unity has no scene at an
		/// index outside the build settings.
		/// </summary>
		internal static string NameOfIndex(int index)
		{
			while (s_SceneNames.Count <= index) s_SceneNames.Add("Scene" + s_SceneNames.Count);
			return s_SceneNames[index];
		}

		internal static int IndexOfName(string name)
		{
			int index = s_SceneNames.IndexOf(name);
			// An unknown name becomes a new scene here; Unity refuses to load a scene that is not
			// in the build settings.
			if (index < 0)
			{
				s_SceneNames.Add(name);
				index = s_SceneNames.Count - 1;
			}
			return index;
		}

		// A scene load takes place at the end of the frame, as in the engine.
		internal static AsyncOperation RequestLoad(string name, bool additive)
		{
			s_PendingLoad = name ?? string.Empty;
			s_PendingLoadAdditive = additive;
			s_PendingLoadOperation = new AsyncOperation();
			return s_PendingLoadOperation;
		}

		internal static void RunPendingLoad()
		{
			if (s_PendingLoad == null) return;
			// A scene loaded by its path is named by its file, as in the engine.
			string name = System.IO.Path.GetFileNameWithoutExtension(s_PendingLoad);
			bool additive = s_PendingLoadAdditive;
			AsyncOperation op = s_PendingLoadOperation;
			s_PendingLoad = null;
			s_PendingLoadOperation = null;
			if (!additive)
			{
				// No scene file is read: a load that is not additive only destroys the roots not
				// kept by DontDestroyOnLoad and creates no objects, where Unity builds the objects
				// saved in the scene.
				foreach (GameObject root in Roots())
					if (!root.m_DontDestroyOnLoad && !root.m_Destroyed) DestroyGameObject(root);
			}
			LoadedIndex = IndexOfName(name);
			Time.LevelLoaded();
			// sceneLoaded first: what hooks it stands for the scene's own objects, there before its scripts hear of the load.
			SceneManagement.SceneManager.OnLoaded(name, LoadedIndex, additive);
			Messages.Broadcast("OnLevelWasLoaded", LoadedIndex, true);
			if (op != null) op.Finish();
		}

		// Empties the scene and forgets every pending destroy, load, coroutine and invoke.
		internal static void Reset()
		{
			foreach (GameObject root in Roots()) DestroyGameObject(root);
			s_GameObjects.Clear();
			s_Behaviours.Clear();
			s_PendingDestroy.Clear();
			s_PendingLoad = null;
			s_PendingLoadOperation = null;
			LoadedIndex = 0;
			Coroutines.Clear();
			Invokes.Clear();
		}
	}
}
