/*
 * Describes one union activity reward entry and resolves its ItemBaseData from ItemID on demand.
 */
using RENLABEX.Data;
using RENLABEX.Game;
using LiteExtra;

namespace RENLABEX.Ui
{
    public class UnionActivityReward
    {
        public UnionActivityRewardType theType;

        public int ItemID;

        public int itemNum;

        public int theNameTxtID;

        public int theDesID;

        ItemBaseData m_data;

        /// <summary>
        /// Looked up on first read and cached. A failed lookup leaves it null and is retried on the
        /// next read. A later change to ItemID does not replace a cached value.
        /// </summary>
        public ItemBaseData m_nItemBaseData
        {
            get
            {
                if (m_data == null)
                {
                    AData<ItemBaseData>.Dict.TryGetValue(ItemID, out m_data);
                }
                return m_data;
            }
        }
    }
}
