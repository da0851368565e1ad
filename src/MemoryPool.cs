/*
 * Pools Unity components of type T in an idle list and an in-use list, creating items through a
 * factory that returns a Transform. Spawn moves the first idle item into use, creating one when
 * none is idle, and returns null at the in-use maximum; Despawn moves an item back to idle.
 * Release runs a release callback on every item, deactivates them and empties both lists.
 * Activation goes through OnActiveCallBack when set, otherwise through the GameObject's active
 * state.
 */
using UnityEngine;
using TT.Engine;
using System.Collections.Generic;
using RENLABEX.Engine;
using System.Linq;

public class MemoryPool<T>
    where T : Component
{
    public delegate void ReleaseItem (T tran);
    public delegate void ActiveCallBack (T tran, bool key);
	public delegate Transform InitializationItem ();
	public delegate bool ForEachFunc (T left);

	/// <summary>
	/// Caps idle plus in-use items when allocating, and in-use items alone in Spawn.
	/// </summary>
	private int m_nMaxCount;
	private int m_nInitCount;

	public InitializationItem OnInitializationItem;
	public ActiveCallBack OnActiveCallBack;
    public ReleaseItem OnReleaseItem;

    public enum USE_FLAG
    {
        USE_FLAG_NO = 0,
        USE_FLAG_USE,
    }

    public class MemoryPoolItem<TYPE>
    {
        public TYPE item;
        /// <summary>
        /// Tick count stamped when the default deactivation path runs; with OnActiveCallBack set it
        /// is never written.
        /// </summary>
        public float time;
    }

    private List<MemoryPoolItem<T>> m_ltNoUse = new List<MemoryPoolItem<T>>();
    private List<MemoryPoolItem<T>> m_ltUsed = new List<MemoryPoolItem<T>>();

	/// <summary>
	/// Only curcap and max_cap are stored; expand and hasmax have no effect.
	/// </summary>
	[System.Obsolete("use one param constructor instead!!!", false)]
	public MemoryPool (int curcap, float expand = 1.5f, int max_cap = 64, bool hasmax = true)
	{
		m_nInitCount = curcap;
		m_nMaxCount = max_cap;
	}

    public MemoryPool(int nInitCount = 10, int nMaxCount = 64)
    {
        m_nInitCount = nInitCount;
		m_nMaxCount = nMaxCount;
    }

	/// <summary>
	/// True only when the in-use count has reached the maximum and no idle item is left.
	/// </summary>
	public bool isFull {
		get {
			return m_ltUsed.Count >= m_nMaxCount && m_ltNoUse.Count == 0;
		}
	}

	public int use_size
	{
		get
		{
			return m_ltUsed.Count;
		}
	}
	public int idle_size
	{
		get
		{
            return m_ltNoUse.Count;
		}
	}

    private void AllocateMore(int nAllocateCount = 1, System.Func<Transform> InitializationItem = null)
    {
        if (m_ltNoUse.Count > nAllocateCount)
        {
            return;
        }

        int nCountTmp = nAllocateCount - m_ltNoUse.Count;

        if (nCountTmp < 0)
        {
            return;
        }

        int nTotalSpaceSize = m_nMaxCount - m_ltUsed.Count - m_ltNoUse.Count;
        if (nCountTmp > nTotalSpaceSize)
        {
            nCountTmp = nTotalSpaceSize < 0 ? 0 : nTotalSpaceSize;
        }

        // Items are created only while the idle list is empty and the in-use count is below the
        // maximum; for example, with max 64, 63 in use, none idle and a request of 1, the
        // shortfall is 1, the free space is 1, and one item is made.
        if (m_ltNoUse.Count > 0 || m_ltUsed.Count >= m_nMaxCount)
        {
            return;
        }

        for (int i = 0; i < nCountTmp; ++i)
        {
            Transform item_transform = null;

            if (InitializationItem != null)
            {
                item_transform = TTools.SafelyInvoke(InitializationItem) as Transform;
            }

            // When both factories are set, only the per-call factory runs.
            else if (OnInitializationItem != null)
            {
                item_transform = TTools.SafelyInvoke(OnInitializationItem) as Transform;
            }

            // A factory result that is null or lacks a T component adds nothing, so Spawn then
            // returns null.
            if (item_transform != null)
            {
                T obj = item_transform.GetComponent<T>();
                if (obj != null)
                {
                    MemoryPoolItem<T> item = new MemoryPoolItem<T>();
                    item.item = obj;
                    SetActive(item, false);
                    m_ltNoUse.Add(item);
                }
            }
        }
    }

    /// <summary>
    /// A callback passed here replaces OnReleaseItem for this call; in-use items are only
    /// deactivated, while idle items are also handed to ResourceManager.ReleasePooled, and both
    /// lists end empty.
    /// </summary>
    public void Release(System.Action<T> ReleaseItem = null)
    {
        for (int i = 0; i < m_ltUsed.Count; i++)
        {
            if (m_ltUsed[i] != null && m_ltUsed[i].item != null)
            {

                if (ReleaseItem != null)
                {
                    TTools.SafelyInvoke(ReleaseItem, m_ltUsed[i].item);
                }
                else
                {
                    TTools.SafelyInvoke(OnReleaseItem, m_ltUsed[i].item);
                }

                SetActive(m_ltUsed[i], false);
            }
        }

        m_ltUsed.Clear();

        for (int i = 0; i < m_ltNoUse.Count; i++)
        {
            if (m_ltNoUse[i] != null && m_ltNoUse[i].item != null)
            {
                if (ReleaseItem != null)
                {
                    TTools.SafelyInvoke(ReleaseItem, m_ltNoUse[i].item);
                }
                else
                {
                    TTools.SafelyInvoke(OnReleaseItem, m_ltNoUse[i].item);
                }

                SetActive(m_ltNoUse[i], false);

                //ResourceManager.Instance.LoadGameObject其实是是new一个Object,新new出来的对象，Component._ttmRegister=null,因此需要设置
                ResourceManager.Instance.ReleasePooled(ResourceManager.E_ResourceTag.EM_PVPResource, m_ltNoUse[i].item.transform);               
            }
        }
        m_ltNoUse.Clear();
    }

	/// <summary>
	/// When OnActiveCallBack is set it fully replaces the default, so no time stamp, unparenting or
	/// SetActive call happens here.
	/// </summary>
	private void SetActive (MemoryPoolItem<T> item, bool active)
	{
		if (item != null && item.item != null)
		{
            if (OnActiveCallBack != null)
            {
                OnActiveCallBack(item.item, active);

            }
            else if (active)
			{
                item.item.gameObject.SetActive(true);
			}
			else
			{
				item.time = CTools.TickCount ();
				item.item.transform.parent = null; 
                item.item.gameObject.SetActive(false);

			}
		}
	}

	/// <summary>
	/// Searches in-use entries only, by reference; an idle or unknown item, or a second Despawn of
	/// the same item, returns false.
	/// </summary>
	public bool Despawn (T item)
	{
		int nIndex = -1;
		for (int i = 0; i < m_ltUsed.Count; i ++) {
			if (m_ltUsed[i].item == item) {
				nIndex = i;
				break;
			}
		}

		if (nIndex >= 0) {
            MemoryPoolItem<T> item_temp = m_ltUsed[nIndex];
			m_ltUsed.RemoveAt (nIndex);
            if (item_temp != null)
			{
                SetActive(item_temp, false);
                m_ltNoUse.Add(item_temp);
			}
		
			return true;
		}
		return false;
	}

	public T Spawn (System.Func<Transform> InitializationItem = null)
	{
		if (m_ltUsed.Count == m_nMaxCount) {
			return null;
		}
		if (m_ltNoUse.Count <= 0) {
			AllocateMore (1, InitializationItem);
		}

		if (m_ltNoUse.Count > 0) {
            // Despawn appends to the end and this takes from the front, so the item idle longest
            // is reused first.
            MemoryPoolItem<T> item = m_ltNoUse [0];
            m_ltNoUse.RemoveAt(0);

			if (item != null)
			{
                SetActive(item, true);
                m_ltUsed.Add(item);
                return item.item;
			}

		}

		return null;
	}
}
