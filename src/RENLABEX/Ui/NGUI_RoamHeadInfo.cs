/*
 * Pooled head-display panels for roaming UI: an abstract base declares spawn, despawn, size and
 * path members, and a generic subclass backs them with a MemoryPool<T> fetched by prefab path from
 * MemoryPoolManager. Spawn asks the pool for an item, passing a factory that instantiates the
 * prefab under the inherited m_Parent, then reparents it and raises a live count. Despawn lowers
 * that count only when the pool accepts the item. Release frees the pool and drops it, after which
 * Spawn returns null.
 */
using UnityEngine;
namespace RENLABEX.Ui
{
    public abstract class UiRoamIndirect : UIRoamBase
    {
        public const int MAX_ROAMHEAD = 10;
        public const int INIT_ROAMHEAD = 5;

        public abstract NGUIPanelBase Spawn();
        public abstract void Despawn(NGUIPanelBase item);
        public abstract string StrTypeName { get; }
        public abstract string StrFilePath { get; }
        public abstract int max_size();
        public abstract int use_size();

        /// <summary>
        /// The base reports full unless a subclass overrides it.
        /// </summary>
        public override bool IsFull()
        {
            return true ;
        }

        public override void Release()
        {
        }
    }

    public class UIRoamHeadInfo<T> : UiRoamIndirect where T : NGUIPanelBase
    {

        private string m_strTypeName;
        public string m_strPath;
        private int nCount = 0;

        private MemoryPool<T> iPool;

        public UIRoamHeadInfo(string path)
        {
            m_strPath = path;
            m_strTypeName = typeof(T).ToString();
            // The pool is obtained only here; Release nulls it and nothing reassigns it.
            iPool = MemoryPoolManager.Instance.GetMemoryPool<T>(m_strPath);
        }
        public override string StrTypeName
        {
            get { return m_strTypeName; }
        }
        public override string StrFilePath{
             get { return m_strPath;}
        }
        public override NGUIPanelBase Spawn()
        {
            if (iPool != null)
            {
                T t = iPool.Spawn(OnRoamHeadIniitializationCreate);
                // The count rises only when the pool hands back an item, so it tracks live panels;
                // Spawn itself never checks IsFull.
                if (t != null)
                {
                    t.transform.parent = this.m_Parent;
                    nCount++;
                }
                return t;
            }
            return null;
        }
        public override void Despawn(NGUIPanelBase item)
        {
            // The cast throws if item is not a T; the count drops only when the pool reports the
            // item was taken back.
            if (iPool != null && iPool.Despawn((T)item))
            {
                nCount--;
            }
        }
        private Transform OnRoamHeadIniitializationCreate()
        {
            GameObject obj = UiLogic.AddPanelWithPathAndLoacalData(m_strPath, this.m_Parent);
            return obj.transform;
        }

        private void OnRoamHeadIniitializationRelease(T t)
        {
            UiLogic.RemovePanel(t.gameObject);
        }

        public override bool IsFull()
        {
            // Reports full at 10 live panels, e.g. after ten successful Spawns with no Despawns.
            return (nCount >= MAX_ROAMHEAD);
        }

        public override int use_size()
        {
            return nCount ;
        }
        public override int max_size()
        {
            return MAX_ROAMHEAD ;
        }

        public int Count
        {
            get { return nCount; }
        }

        private void OnActiveCallBack(T item, bool key)
        {
            if (item != null)
            {
                item.SetActive(key);
            }
        }

        public override void Release()
        {
            nCount = 0;

            if (iPool != null)
            {
                iPool.Release(OnRoamHeadIniitializationRelease);
                iPool = null;
            }
        }
    }

}
