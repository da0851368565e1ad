// Stand-in of the Unity engine (UnityEngine): the values a coroutine yields to wait (run by Runtime/Coroutines.cs).
using System;
using System.Collections;

namespace UnityEngine
{
	public partial class YieldInstruction { }

	public sealed partial class WaitForSeconds : YieldInstruction
	{
		internal float m_Seconds;
		public WaitForSeconds(float seconds) { m_Seconds = seconds; }
	}

	public partial class WaitForSecondsRealtime : CustomYieldInstruction
	{
		float m_WaitUntil = -1f;
		public float waitTime { get; set; }
		public WaitForSecondsRealtime(float time) { waitTime = time; }
		public override bool keepWaiting
		{
			get
			{
				if (m_WaitUntil < 0f) m_WaitUntil = Time.realtimeSinceStartup + waitTime;
				if (Time.realtimeSinceStartup < m_WaitUntil) return true;
				m_WaitUntil = -1f;
				return false;
			}
		}
	}

	public sealed partial class WaitForEndOfFrame : YieldInstruction { }

	public sealed partial class WaitForFixedUpdate : YieldInstruction { }

	public sealed partial class Coroutine : YieldInstruction
	{
		internal MonoBehaviour m_Owner;
		internal IEnumerator m_Routine;
		internal string m_MethodName;
		internal readonly System.Collections.Generic.Stack<IEnumerator> m_Stack = new System.Collections.Generic.Stack<IEnumerator>();
		internal object m_Waiting;
		internal float m_WaitUntil;
		internal bool m_Finished;

		internal Coroutine() { }
	}

	public abstract partial class CustomYieldInstruction : IEnumerator
	{
		public abstract bool keepWaiting { get; }
		public object Current { get { return null; } }
		public bool MoveNext() { return keepWaiting; }
		public virtual void Reset() { }
	}

	public sealed partial class WaitUntil : CustomYieldInstruction
	{
		readonly Func<bool> m_Predicate;
		public WaitUntil(Func<bool> predicate) { m_Predicate = predicate; }
		public override bool keepWaiting { get { return !m_Predicate(); } }
	}

	public sealed partial class WaitWhile : CustomYieldInstruction
	{
		readonly Func<bool> m_Predicate;
		public WaitWhile(Func<bool> predicate) { m_Predicate = predicate; }
		public override bool keepWaiting { get { return m_Predicate(); } }
	}

	public partial class AsyncOperation : YieldInstruction
	{
		internal bool m_IsDone;
		internal float m_Progress;
		internal Action m_OnDone;

		public bool isDone
		{
			get
			{
				if (!m_IsDone && Poll()) Finish();
				return m_IsDone;
			}
		}

		public float progress { get { return isDone ? 1f : m_Progress; } }

		// An operation that waits on outside work says here whether that work is over.
		internal virtual bool Poll() { return false; }
		public int priority { get; set; }
		/// <summary>
		/// Nothing in this stub reads this flag, so setting it to false does not hold the operation
		/// back. In Unity, a scene load with allowSceneActivation false stops at progress 0.9 and
		/// isDone stays false.
		/// </summary>
		public bool allowSceneActivation { get; set; } = true;

		/// <summary>
		/// A handler added here after Finish has run is never called, because Finish raises the
		/// event only once. Unity calls a handler right away when it is added to an operation that
		/// is already done.
		/// </summary>
		public event Action<AsyncOperation> completed;

		internal void Finish()
		{
			if (m_IsDone) return;
			m_IsDone = true;
			m_Progress = 1f;
			if (m_OnDone != null) m_OnDone();
			if (completed != null) completed(this);
		}
	}
}
