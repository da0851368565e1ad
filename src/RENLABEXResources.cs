/*
 * Keeps every object loaded through Resources.Load in a table keyed by path, holding a strong
 * reference and a reference count per entry. The typed load and AddResourceRef raise the count,
 * DecResourceRef lowers it, and DestroyUnUsedRes drops entries whose count is zero or below.
 * Static entry points forward to a lazily created singleton. A small dictionary that stores
 * key-value pairs in a list and searches it linearly, and a plain record of pointer input state,
 * are declared alongside.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public class SharedResource
{
    private UnityEngine.Object m_iObj;
    public UnityEngine.Object ResObj { get { return m_iObj;} set { m_iObj = value; } }

    // 当前的引用个数
    private int m_nRefCount;
    /// <summary>
    /// Not clamped: more decrements than increments leave it negative, which still counts as
    /// unused.
    /// </summary>
    public int RefCount { get { return m_nRefCount; } set { m_nRefCount = value; } }
}

// 所有从 GResources 在加载的资源都是Shared并被记录在 InMemoryResources 中
// 所以被 GResources 加载后的 mesh/material/texture/shader 将不允许被 Destory 掉
// GResources 对资源持有强引用，不使用的时DestroyUnUsedAssets 时，将会销毁这些资源
// 所以 DestroyUnUsedAssets 后，将会引用资源的地方将自动指向默认的 UnityEngin 资源，导致需要 ReBind
public class RENLABEXResources
{
    static RENLABEXResources m_iInstance = null;
    public static RENLABEXResources Instance 
    {
        get 
        {
            if (m_iInstance == null)
                m_iInstance = new RENLABEXResources();
            return m_iInstance;
        } 
    }

    // 一般情况请用 WiResLoader
    public static UnityEngine.Object Load(string path)
    {
        return Instance.DoLoad(path);
    }

    // 一般情况请用 WiResLoader
    public static UnityEngine.Object Load(string path, System.Type type)
    {
        return Instance.DoLoad(path, type);
    }

    // WiResLoader 使用
    public static bool AddResourceRef(string path)
    {
        return Instance.DoAddResourceRef(path);
    }

    // WiResLoader 使用
    public static bool DecResourceRef(string path)
    {
        return Instance.DoDecResourceRef(path);
    }

    // 释放未使用的资源
    public static void DestroyUnUsedRes()
    {
        Instance.DoDestroyUnUsedRes();
    }

    // 动态资源存储同时保证强引用不被释放的表
    protected Dictionary<string, SharedResource> m_iResTable = new Dictionary<string, SharedResource>();
    protected Dictionary<string, SharedResource> PrtctResourcesTable { get { return m_iResTable; } set { m_iResTable = value; } }

    protected void DoDestroyUnUsedRes()
    {
        if (m_iResTable == null || m_iResTable.Count <= 0)
            return;
   
        // Unused keys are gathered first and removed after the loop, because changing the
        // dictionary while enumerating it would invalidate the enumerator.
        IEnumerator<KeyValuePair<string, SharedResource>> itr = m_iResTable.GetEnumerator() as IEnumerator<KeyValuePair<string, SharedResource>>;
        if (itr != null)
        {
            List<string> ltUnUsed = new List<string>();
            itr.Reset();
            while (itr.MoveNext())
            {
                // A count of zero or below marks an entry unused; removing it only drops this
                // table's reference and does not destroy the object.
                if (itr.Current.Value.RefCount <= 0)
                {
                    ltUnUsed.Add(itr.Current.Key);
                }
            }
            for (int i = 0; i < ltUnUsed.Count; i++)
            {
                m_iResTable.Remove(ltUnUsed[i]);
            }
        }
    }

    // 动态加载 确保强引用
    protected UnityEngine.Object DoLoad(string path)
    {
        if (path == null || path == "")
        {
            RENLABEXDebug.LogError("WiResource Load Resource with null path");
            return null;
        }

        SharedResource iResource = null;
        if (m_iResTable == null)
        {
            m_iResTable = new Dictionary<string, SharedResource>();
        }

        // A cached entry is returned as is without touching its count; an untyped load therefore
        // never adds a reference, so a new entry starts at zero and is dropped by the next
        // DestroyUnUsedRes unless AddResourceRef is called.
        if (m_iResTable.ContainsKey(path))
        {
            bool boolGet = m_iResTable.TryGetValue(path, out iResource);
            if (boolGet)
            {
                return iResource.ResObj;
            }
        }
        else
        {
            iResource = new SharedResource();
            iResource.ResObj = Resources.Load(path);
            // A failed load caches nothing, so a later call with the same path tries
            // Resources.Load again.
            if (iResource.ResObj != null)
            {
                m_iResTable.Add(path, iResource);
                return iResource.ResObj;
            }
        }
        return null;
    }

    // 动态加载 带类型 确保强引用
    protected UnityEngine.Object DoLoad(string path, System.Type type)
    {
        SharedResource iResource = null;
        if (m_iResTable == null)
        {
            m_iResTable = new Dictionary<string, SharedResource>();
        }

        if (m_iResTable.ContainsKey(path))
        {
            bool boolGet = m_iResTable.TryGetValue(path, out iResource);
            if (boolGet)
            {
                // If the typed reload fails, null is returned and the entry keeps its old object
                // and count unchanged.
                if (type != null && !type.IsInstanceOfType(iResource.ResObj))
                {
                    UnityEngine.Object iTyped = Resources.Load(path, type);
                    if (iTyped == null)
                        return null;
                    iResource.ResObj = iTyped;
                }
                // Every typed hit adds one reference, which only DecResourceRef takes back.
                iResource.RefCount += 1;
                return iResource.ResObj;
            }
        }
        else
        {
            iResource = new SharedResource();
            iResource.RefCount = 1;
            // A later call with a type the cached object doesn't match reloads and caches that type.
            iResource.ResObj = Resources.Load(path, type);
            if (iResource.ResObj != null)
            {
                m_iResTable.Add(path, iResource);
                return iResource.ResObj;
            }
        }
        return null;
    }

    // WiResLoader Only！
    protected bool DoAddResourceRef(string path)
    {
        SharedResource iRes;
        // Both ref methods return false and change nothing when the path was never cached or has
        // already been removed.
        if (PrtctResourcesTable.TryGetValue(path, out iRes) && iRes != null)
        {
            iRes.RefCount += 1;
            return true;
        }

        return false;
    }

    // WiResLoader Only！
    protected bool DoDecResourceRef(string path)
    {
        SharedResource iRes;
        if (PrtctResourcesTable.TryGetValue(path, out iRes) && iRes != null)
        {
            iRes.RefCount -= 1;
            return true;
        }

        return false;
    }
}


// 仿照 InControl.ArrayDictionary 的实现
public class MELRATRADictionary<TKey, TValue>
{
    /// <summary>
    /// Entries are kept in insertion order; Remove matches the element object itself, so it deletes
    /// exactly the entry FindElement returned.
    /// </summary>
    public class SElement
    {
        public TKey key;
        public TValue value;
    }
    protected IEqualityComparer<TKey> m_iComparer;
    protected List<SElement> m_ltElements;

    // 初始化
    public MELRATRADictionary(IEqualityComparer<TKey> comparer = null)
    {
        m_ltElements = new List<SElement>();

        if (comparer != null)
        {
            m_iComparer = comparer;
        }
        else
        {
            m_iComparer = EqualityComparer<TKey>.Default;
        }
    }

    // 遍历
    public List<SElement> AllElement
    {
        // Returns the live list, so adding to it directly skips the duplicate-key check in Add.
        get { return m_ltElements; }
    }

    // 添加元素
    public void Add(TKey key, TValue value)
    {
        // A key already present is ignored and keeps its first value: Add("a", 1) then Add("a", 2)
        // leaves 1, whereas the indexer setter would change it to 2.
        SElement iElement = FindElement(key);
        if (iElement != null)
            return;

        SElement iAdd = new SElement();
        iAdd.key = key;
        iAdd.value = value;
        m_ltElements.Add(iAdd);
    }

    public void Remove(TKey key)
    {
        SElement iElement = FindElement(key);
        if (iElement != null)
        {
            m_ltElements.Remove(iElement);
        }
    }

    public void Clear()
    {
        m_ltElements.Clear();
    }

    // 查找键存在情况s
    public bool ContainsKey(TKey key)
    {
        SElement iElement = FindElement(key);
        return iElement != null;
    }

    // 根据键查找值
    public TValue this[TKey key]
    {
        get 
        {
            // A missing key returns default(TValue), such as null or 0, instead of throwing, so
            // absence can't be told from a stored default.
            SElement iGet = FindElement(key);
            if (iGet != null)
            {
                return iGet.value;
            }
            return default(TValue);
        }

        set 
        {
            SElement iSet = FindElement(key);
            if (iSet != null)
            {
                iSet.value = value;
            }
            else
            {
                Add(key, value);
            }
        }
    }

    // 查找元素
    protected SElement FindElement(TKey key)
    {
        // Linear search through the elements, so each lookup, Add, Remove and indexer access costs
        // time proportional to the count.
        for (int i = 0; i < m_ltElements.Count; i++)
        {
            if (m_iComparer.Equals(m_ltElements[i].key, key))
            {
                return m_ltElements[i];
            }
        }
        return null;
    }
}


/// <summary>
/// Plain data record of one pointer's input state; touchBegan starts true and both times start at
/// zero.
/// </summary>
public class CGameInputData
{
    public Vector2 pos;
    public Vector2 lastPos;
    public Vector2 delta;
    public Vector2 totalDelta;
    public Camera pressedCam;
    public GameObject last;
    public GameObject current;
    public GameObject pressed;
    public GameObject dragged;
    public float pressTime = 0f;
    public float clickTime = 0f;
    public bool pressStarted = false;
    public bool dragStarted = false;
    /// <summary>
    /// 是否是触碰按下
    /// </summary>
    public bool touchBegan = true;
    /// <summary>
    /// 触碰的FingerId
    /// </summary>
    public int touchID;
}
