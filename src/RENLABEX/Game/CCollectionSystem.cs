/*
 * Holds one collection type and its suits as built from a server message. The constructor turns
 * each received entry into a suit item and sorts the suits by id. Release resets the type and
 * releases every suit, then drops the list, so the suit list reads as null afterwards.
 */
using message;
using System.Collections.Generic;
using LiteExtra;

namespace RENLABEX.Game
{
    public class CCollectionSystem
    {
        private Collection_Type m_type;

        public Collection_Type SystemType
        {
            get
            {
                return m_type;
            }
        }

        private List<CCollectionSystemSuitItem> m_CCollectionSystemSuits;

        public List<CCollectionSystemSuitItem> CollectionSystemSuitList
        {
            get
            {
                return m_CCollectionSystemSuits;
            }
        }

        public CCollectionSystem(AllEmboitements msg)
        {
            if(m_CCollectionSystemSuits==null)
            {
                m_CCollectionSystemSuits = new List<CCollectionSystemSuitItem>();
            }
            m_CCollectionSystemSuits.Clear();
            m_type =(Collection_Type)msg.emboitementType;
            for (int i=0;i<msg.emboitements.Count;i++)
            {
                CCollectionSystemSuitItem ccssi = new CCollectionSystemSuitItem(msg.emboitements[i]);
                m_CCollectionSystemSuits.Add(ccssi);
            }
            if(m_CCollectionSystemSuits.Count>1)
            {
                // Sorting ascending by SuitId gives a fixed order whatever order the server sent.
                // For example, ids 7, 3, 5 become 3, 5, 7. Lists of zero or one suit are already
                // in order, so they skip the sort.
                m_CCollectionSystemSuits.Sort(delegate (CCollectionSystemSuitItem a, CCollectionSystemSuitItem b)
                {
                    return a.SuitId.CompareTo(b.SuitId);
                });
            }
        }

        public void Release()
        {
            // After this call, SystemType reads None and CollectionSystemSuitList reads null.
            // Callers that walk the list after Release must check it for null.
            this.m_type = Collection_Type.None;
            if(m_CCollectionSystemSuits!=null)
            {
                for(int i=0;i<m_CCollectionSystemSuits.Count ;i++)
                {
                    if(m_CCollectionSystemSuits[i]!=null)
                    {
                        m_CCollectionSystemSuits[i].Release();
                    }
                }
                m_CCollectionSystemSuits.Clear();
                m_CCollectionSystemSuits = null;
            }
        }
    }
}
