// Stand-in of the Unity engine (UnityEngine): runs the coroutines of the scripts (yield null, WaitForSeconds,
// WaitForEndOfFrame, a nested IEnumerator, a Coroutine, an AsyncOperation, a WWW) as the frame loop goes.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	internal static class Coroutines
	{
		enum Wait { None, NextFrame, Seconds, EndOfFrame, Coroutine, Operation }

		sealed class State
		{
			public Wait wait;
			public int frame;
		}

		static readonly List<Coroutine> s_Running = new List<Coroutine>();
		static readonly Dictionary<Coroutine, State> s_States = new Dictionary<Coroutine, State>();

		internal static int Count { get { return s_Running.Count; } }

		internal static Coroutine Start(MonoBehaviour owner, IEnumerator routine, string methodName)
		{
			if (!owner) return null;
			if ((object)owner.gameObject == null || !owner.gameObject.activeInHierarchy)
			{
				Debug.LogError("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
				return null;
			}
			Coroutine c = new Coroutine();
			c.m_Owner = owner;
			c.m_Routine = routine;
			c.m_MethodName = methodName;
			c.m_Stack.Push(routine);
			s_Running.Add(c);
			s_States[c] = new State();
			Step(c);
			return c;
		}

		static void Finish(Coroutine c)
		{
			c.m_Finished = true;
			c.m_Stack.Clear();
			c.m_Waiting = null;
			s_Running.Remove(c);
			s_States.Remove(c);
		}

		// Runs the coroutine until it yields something to wait for, or ends.
		static void Step(Coroutine c)
		{
			while (!c.m_Finished)
			{
				IEnumerator top = c.m_Stack.Peek();
				bool more;
				try
				{
					more = top.MoveNext();
				}
				catch (Exception e)
				{
					Debug.LogException(e);
					Finish(c);
					return;
				}
				if (c.m_Finished) return;
				if (!more)
				{
					c.m_Stack.Pop();
					if (c.m_Stack.Count == 0)
					{
						Finish(c);
						return;
					}
					continue;
				}
				object y = top.Current;
				State s = s_States[c];
				s.frame = Time.frameCount;
				c.m_Waiting = y;
				if (y == null)
				{
					s.wait = Wait.NextFrame;
				}
				else if (y is WaitForSeconds)
				{
					s.wait = Wait.Seconds;
					c.m_WaitUntil = Time.time + ((WaitForSeconds)y).m_Seconds;
				}
				else if (y is WaitForEndOfFrame)
				{
					s.wait = Wait.EndOfFrame;
				}
				else if (y is Coroutine)
				{
					s.wait = Wait.Coroutine;
					if (((Coroutine)y).m_Finished) continue;
				}
				else if (y is AsyncOperation)
				{
					s.wait = Wait.Operation;
					if (((AsyncOperation)y).isDone) continue;
				}
				else if (y is IEnumerator)
				{
					c.m_Waiting = null;
					c.m_Stack.Push((IEnumerator)y);
					continue;
				}
				else
				{
					// A yielded value of any type not tested above resumes on the next frame here,
					// while Unity resumes a WaitForFixedUpdate after the next fixed step.
					s.wait = Wait.NextFrame;
				}
				return;
			}
		}

		static bool Ready(Coroutine c, State s, bool endOfFrame)
		{
			switch (s.wait)
			{
				case Wait.EndOfFrame: return endOfFrame;
				case Wait.NextFrame: return !endOfFrame && Time.frameCount > s.frame;
				case Wait.Seconds: return !endOfFrame && Time.frameCount > s.frame && Time.time >= c.m_WaitUntil;
				case Wait.Coroutine: return !endOfFrame && ((Coroutine)c.m_Waiting).m_Finished;
				case Wait.Operation: return !endOfFrame && ((AsyncOperation)c.m_Waiting).isDone;
				default: return !endOfFrame;
			}
		}

		// Resumes the coroutines whose wait is over: after Update (endOfFrame false) or at the end of the frame.
		internal static void Run(bool endOfFrame)
		{
			foreach (Coroutine c in s_Running.ToArray())
			{
				if (c.m_Finished) continue;
				if (!c.m_Owner || !c.m_Owner.gameObject.activeInHierarchy)
				{
					Finish(c);
					continue;
				}
				State s;
				if (!s_States.TryGetValue(c, out s)) continue;
				if (!Ready(c, s, endOfFrame)) continue;
				Step(c);
			}
		}

		internal static void Stop(MonoBehaviour owner, IEnumerator routine)
		{
			foreach (Coroutine c in s_Running.ToArray())
				if ((object)c.m_Owner == owner && c.m_Routine == routine) Finish(c);
		}

		internal static void Stop(MonoBehaviour owner, Coroutine routine)
		{
			if (routine != null && (object)routine.m_Owner == owner) Finish(routine);
		}

		internal static void Stop(MonoBehaviour owner, string methodName)
		{
			foreach (Coroutine c in s_Running.ToArray())
				if ((object)c.m_Owner == owner && c.m_MethodName == methodName) Finish(c);
		}

		internal static void StopAll(MonoBehaviour owner)
		{
			foreach (Coroutine c in s_Running.ToArray())
				if ((object)c.m_Owner == owner) Finish(c);
		}

		internal static void Clear()
		{
			foreach (Coroutine c in s_Running.ToArray()) Finish(c);
		}
	}
}
