// Stand-in of the Unity engine (UnityEngine): the calls asked by MonoBehaviour.Invoke and InvokeRepeating.
using System.Collections.Generic;

namespace UnityEngine
{
	internal static class Invokes
	{
		sealed class Entry
		{
			public MonoBehaviour target;
			public string method;
			public float time;
			public float repeatRate;
			public bool cancelled;
		}

		static readonly List<Entry> s_Entries = new List<Entry>();

		internal static void Add(MonoBehaviour target, string methodName, float time, float repeatRate)
		{
			Entry e = new Entry();
			e.target = target;
			e.method = methodName;
			e.time = Time.time + (time < 0f ? 0f : time);
			e.repeatRate = repeatRate;
			s_Entries.Add(e);
		}

		internal static void Cancel(MonoBehaviour target, string methodName)
		{
			foreach (Entry e in s_Entries.ToArray())
			{
				if ((object)e.target == target && (methodName == null || e.method == methodName))
				{
					e.cancelled = true;
					s_Entries.Remove(e);
				}
			}
		}

		internal static bool IsInvoking(MonoBehaviour target, string methodName)
		{
			foreach (Entry e in s_Entries)
				if ((object)e.target == target && (methodName == null || e.method == methodName)) return true;
			return false;
		}

		internal static void Run()
		{
			foreach (Entry e in s_Entries.ToArray())
			{
				if (e.cancelled) continue;
				if (!e.target)
				{
					s_Entries.Remove(e);
					continue;
				}
				if (Time.time < e.time) continue;
				// Here a negative repeatRate calls once and 0 calls every frame; in Unity a rate
				// of 0 calls once, and InvokeRepeating throws on other rates up to 0.00001.
				if (e.repeatRate < 0f) s_Entries.Remove(e);
				else e.time = e.repeatRate > 0f ? e.time + e.repeatRate : Time.time;
				if (!e.target.gameObject.activeInHierarchy) continue;
				Messages.Invoke(e.target, e.method, null, false);
			}
		}

		internal static void Clear() { s_Entries.Clear(); }
	}
}
