/*
 * Holds one lazily created instance per concrete manager type, each owning a list of items.
 * Register and Unregister change that list, refuse null and items already present or absent, and
 * report whether anything changed.
 */
using System;
using System.Collections.Generic;


namespace LiteCommon
{
    public abstract class AManager<TSelf, TItem> : IManager<TSelf, TItem> where TSelf : new()
    {
        private static TSelf _Instance;
        public static TSelf Instance
        {
            get
            {
                // The instance is made on the first read of Instance, so the manager's constructor
                // runs at that moment.
                if (_Instance == null)
                {
                    _Instance = new TSelf();
                }

                return _Instance;
            }
        }

        protected IList<TItem> m_ItemList;
        public IList<TItem> ItemList { get { return m_ItemList; } }

        protected AManager()
        {
            m_ItemList = new List<TItem>();
        }

        public bool Register(TItem InItem)
        {
            if (InItem == null)
            {
                return false;
            }

            // The duplicate check uses the list's equality, so registering the same item twice
            // returns false the second time.
            if (m_ItemList.Contains(InItem))
            {
                return false;
            }

            m_ItemList.Add(InItem);
            return true;
        }

        public bool Unregister(TItem InItem)
        {
            if (InItem == null)
            {
                return false;
            }
            if (!m_ItemList.Contains(InItem))
            {
                return false;
            }
            return m_ItemList.Remove(InItem);
        }
    }
}
