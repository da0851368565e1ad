using System.Collections.Generic;
using UnityEngine;

namespace RENLABEX.Ui
{
    /// <summary>
    /// 游历地图头顶信息对象池管理
    /// </summary>
    public class MemoryPoolManager
    {

        private static MemoryPoolManager m_iInstance = null;
        private MemoryPoolManager()
        {
        }
        public static MemoryPoolManager Instance
        {
            get
            {
                if (m_iInstance == null)
                {
                    m_iInstance = new MemoryPoolManager();
                }

                // The dictionary is made together with the instance and again after Release nulls it.
                if (m_dicMemPool == null)
                {
                    m_dicMemPool = new Dictionary<string, object>();
                }

                return m_iInstance;
            }
        }

        private static Dictionary<string, object> m_dicMemPool = null;

        public MemoryPool<T> GetMemoryPool<T>(string strPath) where T : NGUIPanelBase
        {
            if (m_dicMemPool.ContainsKey(strPath))
            {
                return (MemoryPool<T>)m_dicMemPool[strPath];
            }

            // New pools use sizes 5 and 50 from MemoryPool; a path asked for with a different T
            // throws on the cast.
            MemoryPool<T> pMemoryPool = new MemoryPool<T>(5, 50);

            pMemoryPool.OnActiveCallBack = new MemoryPool<T>.ActiveCallBack(OnActiveCallBack);

            pMemoryPool.OnReleaseItem = new MemoryPool<T>.ReleaseItem(OnRoamHeadIniitializationRelease);

            m_dicMemPool.Add(strPath, pMemoryPool);

            return pMemoryPool;
        }

        private void OnActiveCallBack(NGUIPanelBase item, bool key)
        {
            if (item != null)
            {
                item.SetActive(key);
            }
        }

        private void OnRoamHeadIniitializationRelease(NGUIPanelBase item)
        {
            if (item != null)
            {
                // A pooled item of a window is taken off that window and unparented.
                if (item.UiLogic != null)
                {
                    item.UiLogic.RemovePanel(item.gameObject);
                    item.transform.parent = null;
                }
            }
        }

        public void ReleaseOne(string strPath, System.Action<NGUIPanelBase> ReleaseItem = null)
        {
            if (m_dicMemPool.ContainsKey(strPath))
            {
                // The pool is a MemoryPool of the panel type GetMemoryPool was asked for, so it is
                // released through reflection; the pool is removed from the dictionary after release.
                object pMemoryPool = m_dicMemPool[strPath];

                if (pMemoryPool != null)
                {
                    pMemoryPool.GetType().GetField("OnActiveCallBack").SetValue(pMemoryPool, null);
                    pMemoryPool.GetType().GetField("OnReleaseItem").SetValue(pMemoryPool, null);
                    pMemoryPool.GetType().GetMethod("Release").Invoke(pMemoryPool, new object[] { ReleaseItem });
                }

                m_dicMemPool.Remove(strPath);
            }
        }

        public void Release(System.Action<NGUIPanelBase> ReleaseItem = null)
        {
            if (m_dicMemPool != null)
            {
                foreach (object item in m_dicMemPool.Values)
                {
                    // Each pool is a MemoryPool of its own panel type, as in ReleaseOne.
                    object pMemoryPool = item;
                    if (pMemoryPool != null)
                    {
                        pMemoryPool.GetType().GetField("OnActiveCallBack").SetValue(pMemoryPool, null);
                        pMemoryPool.GetType().GetField("OnReleaseItem").SetValue(pMemoryPool, null);
                        pMemoryPool.GetType().GetMethod("Release").Invoke(pMemoryPool, new object[] { ReleaseItem });
                    }
                }

                // After this the dictionary is made again on the next access to Instance.
                m_dicMemPool.Clear();
                m_dicMemPool = null;
            }
        }
    }

    public abstract class UIRoamBase
    {
        public BomberUiLogicBase UiLogic;

        public Transform m_Parent;

        public string m_Name;

        public abstract bool IsFull();

        public abstract void Release();
    }
}
