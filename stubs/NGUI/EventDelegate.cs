// Stand-in of NGUI's EventDelegate: a callback kept in a list and called when the list is executed.
using System.Collections.Generic;

public class EventDelegate
{
	public delegate void Callback ();

	Callback mCallback;

	/// <summary>Removed from its list after it has been called once.</summary>
	public bool oneShot = false;

	public EventDelegate () { }

	/// <summary>
	/// Only a direct callback is kept; NGUI's EventDelegate can also name a target and method,
	/// which it calls by reflection.
	/// </summary>
	public EventDelegate (Callback call) { mCallback = call; }

	public bool isValid { get { return mCallback != null; } }

	/// <summary>Forgets the callback.</summary>
	public void Clear () { mCallback = null; }

	public bool Execute ()
	{
		if (mCallback == null) return false;
		mCallback();
		return true;
	}

	public override bool Equals (object obj)
	{
		if (obj == null) return mCallback == null;
		if (obj is Callback) return mCallback != null && mCallback.Equals(obj);
		if (obj is EventDelegate) return ReferenceEquals(this, obj) || (mCallback != null && mCallback.Equals(((EventDelegate)obj).mCallback));
		return false;
	}

	public override int GetHashCode () { return mCallback != null ? mCallback.GetHashCode() : 0; }

	/// <summary>Calls every delegate of the list in order, dropping the one-shot ones.</summary>
	public static void Execute (List<EventDelegate> list)
	{
		if (list == null) return;
		for (int i = 0; i < list.Count; )
		{
			EventDelegate del = list[i];
			if (del == null) { ++i; continue; }
			// An exception thrown by a callback stops the loop and reaches the caller, unlike
			// NGUI, which catches it, logs it and goes on to the next delegate.
			del.Execute();
			if (i >= list.Count) break;
			if (list[i] != del) continue;
			if (del.oneShot) { list.RemoveAt(i); continue; }
			++i;
		}
	}

	public static bool IsValid (List<EventDelegate> list)
	{
		if (list == null) return false;
		foreach (EventDelegate del in list)
			if (del != null && del.isValid) return true;
		return false;
	}

	public static EventDelegate Set (List<EventDelegate> list, Callback callback)
	{
		if (list == null) return null;
		EventDelegate del = new EventDelegate(callback);
		list.Clear();
		list.Add(del);
		return del;
	}

	public static void Set (List<EventDelegate> list, EventDelegate del)
	{
		if (list == null) return;
		list.Clear();
		list.Add(del);
	}

	public static EventDelegate Add (List<EventDelegate> list, Callback callback) { return Add(list, callback, false); }

	public static EventDelegate Add (List<EventDelegate> list, Callback callback, bool oneShot)
	{
		if (list == null) return null;
		foreach (EventDelegate existing in list)
			if (existing != null && existing.Equals(callback)) return existing;
		EventDelegate del = new EventDelegate(callback);
		del.oneShot = oneShot;
		list.Add(del);
		return del;
	}

	public static void Add (List<EventDelegate> list, EventDelegate ev) { Add(list, ev, ev != null && ev.oneShot); }

	public static void Add (List<EventDelegate> list, EventDelegate ev, bool oneShot)
	{
		if (list == null || ev == null) return;
		foreach (EventDelegate existing in list)
			if (existing != null && existing.Equals(ev)) return;
		ev.oneShot = oneShot;
		list.Add(ev);
	}

	public static bool Remove (List<EventDelegate> list, Callback callback)
	{
		if (list == null) return false;
		for (int i = 0; i < list.Count; ++i)
		{
			if (list[i] != null && list[i].Equals(callback))
			{
				list.RemoveAt(i);
				return true;
			}
		}
		return false;
	}

	public static bool Remove (List<EventDelegate> list, EventDelegate ev)
	{
		if (list == null) return false;
		for (int i = 0; i < list.Count; ++i)
		{
			if (list[i] != null && list[i].Equals(ev))
			{
				list.RemoveAt(i);
				return true;
			}
		}
		return false;
	}
}
