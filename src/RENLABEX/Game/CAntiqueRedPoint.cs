/*
 * Wraps a server red-point message for one antique, copying its theme (index) id, collection id
 * and antique id once at construction and exposing them read-only. ThemeTempLate fetches the
 * theme's config row by theme id on first read and caches it; a failed lookup is tried again on
 * every read.
 */
using message;
using LiteExtra;
using RENLABEX.Data;

namespace RENLABEX.Game
{
    public class CAntiqueRedPoint
    {
        public int nAntiqueThemeId
        {
            get { return m_nAntiqueThemeId; }
        }

        public int nCollectId
        {
            get { return m_nCollectId; }
        }

        public string strAntiqueId
        {
            get { return m_strAntiqueId; }
        }

        public AntiqueCollectionListData ThemeTempLate
        {
            get
            {
                if (aData == null)
                {
                    AData<AntiqueCollectionListData>.Dict.TryGetValue(nAntiqueThemeId, out aData);
                }
                return aData;
            }
        }

        private int m_nAntiqueThemeId;
        private int m_nCollectId;
        private string m_strAntiqueId;
        private AntiqueCollectionListData aData;

        /// <summary>
        /// The message must not be null; the copied fields are never updated afterwards.
        /// </summary>
        public CAntiqueRedPoint(AntiqueRedPoint antiqueRedPoint)
        {
            m_nAntiqueThemeId = antiqueRedPoint.indexId;
            m_nCollectId = antiqueRedPoint.collectionId;
            m_strAntiqueId = antiqueRedPoint.antiqueId;
        }
    }
}
