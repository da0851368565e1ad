// Stand-in of NGUI's BetterList: a growable list exposing its count as `size`.
using System.Collections;
using System.Collections.Generic;

public class BetterList<T> : IEnumerable<T>
{
	readonly List<T> mList = new List<T>();

	/// <summary>
	/// NGUI's size is a public field beside a buffer array; here it is read-only.
	/// </summary>
	public int size { get { return mList.Count; } }

	public T this[int i]
	{
		get { return mList[i]; }
		set { mList[i] = value; }
	}

	public void Add (T item) { mList.Add(item); }

	public bool Remove (T item) { return mList.Remove(item); }

	public bool Contains (T item) { return mList.Contains(item); }

	public void Clear () { mList.Clear(); }

	public IEnumerator<T> GetEnumerator () { return mList.GetEnumerator(); }

	IEnumerator IEnumerable.GetEnumerator () { return mList.GetEnumerator(); }
}
