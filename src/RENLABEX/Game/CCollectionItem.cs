/*
 * Wraps one server-sent collection item and copies its id and unlocked flag from the message.
 * CollectionData looks up the config row for that id on first read and caches it.
 */
using message;
namespace RENLABEX.Game {
    public class CCollectionItem
    {
        int m_nItemId;
        bool m_bisCollected;
        RENLABEX.Data.EquipSuitcollectionData m_data;
        public RENLABEX.Data.EquipSuitcollectionData CollectionData
        {
            get
            {
                // A miss leaves the cache null, so later reads retry the lookup.
                if(m_data == null)
                    RENLABEX.Data.EquipSuitcollectionData.Dict.TryGetValue(m_nItemId, out m_data);
                return m_data;
            }
        }
        int m_nSuitID;
        public int SuitID
        {
            get { return m_nSuitID; }
            set { m_nSuitID = value; }
        }

        public bool IsCollected
        {
            get { return m_bisCollected; }
            set { m_bisCollected = value; }
        }
        public int ItemId
        {
            get { return m_nItemId; }
        }
        public CCollectionItem(message.EmboitementItem msg) {
            m_nItemId = msg.emboitementItemId;
            m_bisCollected = msg.isUnlock;
        }
    }
}
