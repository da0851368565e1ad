/*
 * Gives each data class TSelf a lazily created, process-wide dictionary view over a DataHandler
 * chosen by the ADataAttribute on TSelf. AData<TSelf>.Dict creates the view on first access, and
 * LoadByFullPath creates it from an explicit path. Both register AData<TSelf>.UnLoad with
 * ADataStatic, so one ADataStatic.UnLoad call drops every view and clears DataFileCache.
 * ADataDictFunc only forwards to the handler and treats a null result from Get as an absent key.
 */
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using UnityEngine;
using System.Reflection;

namespace LiteExtra
{
public class ADataDictFunc<TSelf> where TSelf : AData<TSelf>, new()
{
    private DataHandler<TSelf> m_aDataHandler;

    public ADataDictFunc(DataHandler<TSelf> aDataHandler)
    {
        m_aDataHandler = aDataHandler;
    }

    public Dictionary<int, TSelf>.Enumerator GetEnumerator()
    {
        return m_aDataHandler.GetEnumerator();
    }

    public ICollection<int> Keys
    {
        get
        {
            return m_aDataHandler.GetKeys();
        }
    }

	public int Count
	{
		get 
		{
			return m_aDataHandler.GetCount();
		}
	}

    public ICollection<TSelf> Values
    {
        get
        {
            return m_aDataHandler.GetValues();
        }
    }

    public TSelf this[int key]
    {
        get
        {
            return m_aDataHandler.Get(key);
        }
    }

    public bool TryGetValue(int nKey, out TSelf value)
    {
		TSelf tmp = m_aDataHandler.Get(nKey);
		if (tmp == null) {
			value = null;
			return false;
		} else {
        	value = tmp;
			return true;
		}
    }

    public bool ContainsKey(int nKey)
    {
        if (m_aDataHandler.Get(nKey) == null)
            return false;
        else
            return true;
    }

    public Dictionary<int, TSelf> GetRawDict()
    {
        return m_aDataHandler.GetRawDict();
    }

    public void LoadAll()
    {
        m_aDataHandler.LoadAll();
    }

    //预加载所有源文件！
    public void LoadAllSourceData()
    {
        m_aDataHandler.LoadAllSourceData();
    }
    
    public void ReloadAll()
    {
        m_aDataHandler.ReloadAll();
    }

    public void PreLoad()
    {
        m_aDataHandler.PreLoad();
    }

    /// <summary>
    /// Does the same as LoadAll, forwarding to the handler's LoadAll.
    /// </summary>
    public void Reset()
    {
        m_aDataHandler.LoadAll();
    }
}

public static class ADataConfig
{
    public static bool UseDataFileCache
    {
        get { return _UseDataFileCache; }
        // Turning the cache off clears the existing DataFileCache instance, if there is one;
        // turning it on clears nothing.
        set 
        {
            _UseDataFileCache = value;
            if (_UseDataFileCache == false)
            {
                if (DataFileCache.Instance != null)
                    DataFileCache.Instance.ClearCache();
            }
        }
    }

    private static bool _UseDataFileCache = true;

    
}

public static class ADataStatic
{
    /// <summary>
    /// Callbacks that UnLoad runs and then drops; each Dict creation or LoadByFullPath call adds
    /// one.
    /// </summary>
    private static List<DelegateUnLoad> static_data = new List<DelegateUnLoad>();

    public delegate void DelegateUnLoad();

    public static void RegisterUnLoad(DelegateUnLoad dl)
    {
        static_data.Add(dl);
    }

    /// <summary>
    /// Runs every non-null callback in registration order, empties the list so the next load
    /// registers afresh, then clears DataFileCache.
    /// </summary>
    public static void UnLoad()
    {
        for (int i = 0; i < static_data.Count; i++)
        {
            if (static_data[i] != null)
                static_data[i]();
        }
        static_data.Clear();
        DataFileCache.Instance.ClearCache();
    }
}

public abstract class AData<TSelf> where TSelf : AData<TSelf>, new()
{
    /// <summary>
    /// Because the field is static in a generic class, each TSelf has its own dictionary.
    /// </summary>
    private static ADataDictFunc<TSelf> sm_Dict = null;

    /// <summary>
    /// Uses the first ADataAttribute found on TSelf, inherited ones included. The default path is
    /// the attribute's FileName; otherwise strPath is passed with the full-path flag set. Raw
    /// preloading is always off, and without the attribute the view wraps a null handler.
    /// </summary>
    private static ADataDictFunc<TSelf> CreateDict(bool bDefaultPath, String strPath)
    {
        DataHandler<TSelf> handler = null;

        ADataAttribute[] attributes = typeof(TSelf).GetCustomAttributes(typeof(ADataAttribute), true) as ADataAttribute[];
        if ((null != attributes) && (attributes.Length >= 1))
        {
            ADataAttribute dataAttr = attributes[0];
            if (dataAttr != null)
            {
                handler = dataAttr.GetHandler<TSelf>(bDefaultPath ? dataAttr.FileName : strPath, dataAttr.FullLoad, false, !bDefaultPath);
            }
        }
        return new ADataDictFunc<TSelf>(handler);
    }

    public static ADataDictFunc<TSelf> Dict
    {
        get
        {
            if (sm_Dict == null)
            {
                sm_Dict = CreateDict(true, null);

                // LoadByFullPath registers in the same way, so ADataStatic.UnLoad clears either
                // dictionary.
                ADataStatic.RegisterUnLoad(new ADataStatic.DelegateUnLoad(AData<TSelf>.UnLoad));
            }
            return sm_Dict;
        }
    }

    /// <summary>
    /// Throws if a dictionary already exists, so UnLoad or ADataStatic.UnLoad must be called first.
    /// Unlike Dict, it uses strPath instead of the attribute's path.
    /// </summary>
    public static void LoadByFullPath(String strPath)
    {
        if (sm_Dict != null)
        {
            throw new Exception("unexpected status,please call UnLoad function first!");
        }
        sm_Dict = CreateDict(false, strPath);
        ADataStatic.RegisterUnLoad(new ADataStatic.DelegateUnLoad(AData<TSelf>.UnLoad));
    }

    /// <summary>
    /// Only drops the reference. The registered callback stays in ADataStatic's list, and running
    /// it again just sets the field to null again.
    /// </summary>
    public static void UnLoad()
    {
        sm_Dict = null;
    }

    public static void PreLoad()
    {
        Dict.PreLoad();
    }

    public int iId;
}

[AttributeUsage(AttributeTargets.Class, AllowMultiple = false)]
public class CSVDataAttribute : ADataAttribute
{
    /// <summary>
    /// Defaults to partial loading (bFullLoad false); GetHandler returns a CSVDataHandler built
    /// from the given settings.
    /// </summary>
    public CSVDataAttribute(string _FilePath)
        : base(_FilePath, false) { }

    public CSVDataAttribute(string _FilePath, bool bFullLoad)
        : base(_FilePath, bFullLoad) { }



    public override DataHandler<T> GetHandler<T>(string strFilePath, bool bFullLoad, bool bPreLoadRaw,bool bFullPath)
    {
        return new CSVDataHandler<T>( strFilePath, bFullLoad, bPreLoadRaw, bFullPath );
    }
}
}
