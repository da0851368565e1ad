/*
 * Holds the state of one antique collection stage: its collection id, a success flag, the static
 * collection data found by that id, and a wrapper around the item info. Either constructor copies
 * the id, looks the data up in the AData<AntiqueCollectionData> table, and wraps the item message
 * when one is given. The success flag and the item wrapper can be changed later.
 */
namespace RENLABEX.Game {
    using RENLABEX.Data;
    using LiteExtra;
    using message;

    public class CAntiqueCollectionStageInfo
    {
        private CAntiqueItemInfo m_aAntiqueItemInfo;
        /// <summary>
        /// Stays null when the id has no entry in the table, so callers of CollectionData must
        /// handle null.
        /// </summary>
        private AntiqueCollectionData m_nCollectionData;
        private int m_nCollectionId;
        /// <summary>
        /// Set only by the first constructor and by SetIsSuccess, so the second constructor leaves
        /// it false.
        /// </summary>
        private bool m_bSuccess;

        public CAntiqueCollectionStageInfo(message.AntiqueCollectionInfo info)
        {
            m_nCollectionId = info.collectionId;
            m_bSuccess = info.success;
            // The ContainsKey guard avoids the KeyNotFoundException that the dictionary indexer
            // throws for an unknown id.
            if (AData<AntiqueCollectionData>.Dict.ContainsKey(m_nCollectionId))
            {
                m_nCollectionData = AData<AntiqueCollectionData>.Dict[m_nCollectionId];
            }

            if (info.antiqueItemInfo != null && info.antiqueItemInfo != null)
            {
                m_aAntiqueItemInfo = new CAntiqueItemInfo(info.antiqueItemInfo);
            }
        }

        public CAntiqueCollectionStageInfo(int nCollectId, message.AntiqueItemInfo antiqueItemInfo)
        {
            m_nCollectionId = nCollectId;
            if (AData<AntiqueCollectionData>.Dict.ContainsKey(m_nCollectionId))
            {
                m_nCollectionData = AData<AntiqueCollectionData>.Dict[m_nCollectionId];
            }

            if (antiqueItemInfo != null)
            {
                m_aAntiqueItemInfo = new CAntiqueItemInfo(antiqueItemInfo);
            }
        }

        /// <summary>
        /// Always builds a new wrapper and replaces any earlier one.
        /// </summary>
        public void SetCollectAntiqueInfo(message.AntiqueItemInfo antiqueItemInfo)
        {
            m_aAntiqueItemInfo = new CAntiqueItemInfo(antiqueItemInfo);
        }

        #region property
        public int CollectionId
        {
            get { return m_nCollectionId; }
        }

        public bool Success
        {
            get { return m_bSuccess; }
        }

        public AntiqueCollectionData CollectionData
        {
            get { return m_nCollectionData; }
        }

        public CAntiqueItemInfo AntiqueItemInfo
        {
            get { return m_aAntiqueItemInfo; }
        }
        #endregion
        public void SetIsSuccess(bool isSuccess)
        {
            m_bSuccess = isSuccess;
        }
    }
}
