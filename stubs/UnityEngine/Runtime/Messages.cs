// Stand-in of the Unity engine (UnityEngine): finds the message methods of a script by name (public or private,
// declared on the script's class or a base class) and calls them as the engine does.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	internal static class Messages
	{
		const BindingFlags Flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
		static readonly Dictionary<(Type, string), MethodInfo> s_Cache = new Dictionary<(Type, string), MethodInfo>();
		static readonly Dictionary<(Type, string), MethodInfo> s_CacheArg = new Dictionary<(Type, string), MethodInfo>();

		// The method named so with no parameter, or null.
		internal static MethodInfo Find(Type type, string name)
		{
			(Type, string) key = (type, name);
			MethodInfo m;
			if (s_Cache.TryGetValue(key, out m)) return m;
			m = null;
			for (Type t = type; t != null && t != typeof(object); t = t.BaseType)
			{
				foreach (MethodInfo candidate in t.GetMethods(Flags))
				{
					if (candidate.Name == name && candidate.GetParameters().Length == 0 && !candidate.IsGenericMethodDefinition)
					{
						m = candidate;
						break;
					}
				}
				if (m != null) break;
			}
			s_Cache[key] = m;
			return m;
		}

		// The method named so with one parameter, or null.
		internal static MethodInfo FindWithArgument(Type type, string name)
		{
			(Type, string) key = (type, name);
			MethodInfo m;
			if (s_CacheArg.TryGetValue(key, out m)) return m;
			m = null;
			for (Type t = type; t != null && t != typeof(object); t = t.BaseType)
			{
				foreach (MethodInfo candidate in t.GetMethods(Flags))
				{
					if (candidate.Name == name && candidate.GetParameters().Length == 1 && !candidate.IsGenericMethodDefinition)
					{
						m = candidate;
						break;
					}
				}
				if (m != null) break;
			}
			s_CacheArg[key] = m;
			return m;
		}

		static object Call(MethodInfo m, object target, object[] args)
		{
			try
			{
				return m.Invoke(target, args);
			}
			catch (TargetInvocationException e)
			{
				Debug.LogException(e.InnerException ?? e);
			}
			catch (Exception e)
			{
				Debug.LogException(e);
			}
			return null;
		}

		static object[] Arguments(MethodInfo m, object value)
		{
			Type p = m.GetParameters()[0].ParameterType;
			if (value == null && p.IsValueType) value = Activator.CreateInstance(p);
			return new[] { value };
		}

		// Calls a message with no argument (Awake, Start, Update...). A Start written as a coroutine is started.
		internal static bool Send(MonoBehaviour target, string name)
		{
			MethodInfo m = Find(target.GetType(), name);
			if (m == null) return false;
			IEnumerator routine = Call(m, target, null) as IEnumerator;
			if (routine != null && target && target.gameObject.activeInHierarchy) Coroutines.Start(target, routine, null);
			return true;
		}

		// Calls a message with one argument (OnApplicationPause, OnLevelWasLoaded...), or with none if so declared.
		internal static bool Send(MonoBehaviour target, string name, object value)
		{
			MethodInfo m = FindWithArgument(target.GetType(), name);
			if (m != null)
			{
				IEnumerator routine = Call(m, target, Arguments(m, value)) as IEnumerator;
				if (routine != null && target && target.gameObject.activeInHierarchy) Coroutines.Start(target, routine, null);
				return true;
			}
			return Send(target, name);
		}

		// Calls a method by name for Invoke, SendMessage and StartCoroutine(string): with the value when it takes one.
		internal static object Invoke(MonoBehaviour target, string name, object value, bool wantResult)
		{
			MethodInfo m = null;
			object[] args = null;
			if (value != null)
			{
				m = FindWithArgument(target.GetType(), name);
				if (m != null) args = Arguments(m, value);
			}
			if (m == null) m = Find(target.GetType(), name);
			if (m == null)
			{
				m = FindWithArgument(target.GetType(), name);
				if (m != null) args = Arguments(m, value);
			}
			if (m == null)
			{
				if (!wantResult) Debug.LogError("Trying to Invoke method: " + target.GetType().Name + "." + name + " couldn't be called.");
				return null;
			}
			return Call(m, target, args);
		}

		internal static bool SendToGameObject(GameObject go, string name, object value)
		{
			if (!go || go.m_IsAsset) return false;
			bool received = false;
			foreach (Component c in go.m_Components.ToArray())
			{
				MonoBehaviour mb = c as MonoBehaviour;
				if ((object)mb == null || mb.m_Destroyed) continue;
				MethodInfo m = value != null ? FindWithArgument(mb.GetType(), name) ?? Find(mb.GetType(), name) : Find(mb.GetType(), name) ?? FindWithArgument(mb.GetType(), name);
				if (m == null) continue;
				received = true;
				Call(m, mb, m.GetParameters().Length == 0 ? null : Arguments(m, value));
			}
			return received;
		}

		internal static void SendToSubtree(Transform root, string name)
		{
			if (root.gameObject.m_IsAsset) return;
			foreach (Transform t in SceneState.Subtree(root)) SendToGameObject(t.gameObject, name, null);
		}

		// Sends a message to every script of the active objects of the scene.
		internal static void Broadcast(string name, object value, bool withArgument)
		{
			foreach (MonoBehaviour mb in SceneState.Behaviours())
			{
				if (!mb || !mb.gameObject.activeInHierarchy) continue;
				if (withArgument) Send(mb, name, value);
				else Send(mb, name);
			}
		}
	}
}
