/*
 * Holds a read-only item id and count copied from a message ItemInfo; order random rewards are
 * stored as these.
 */
namespace RENLABEX.Game
{
    using RENLABEX.Data;
    using LiteExtra;
    using System.Runtime.CompilerServices;

    public class COrdertemInfo
    {
        private int m_nItemId;
        private int m_nItemNum;

        /// <summary>
        /// Both values are copied once, so later changes to itemInfo are not reflected.
        /// </summary>
        public COrdertemInfo(message.ItemInfo itemInfo)
        {
            this.m_nItemId = itemInfo.itemModelId;
            this.m_nItemNum = itemInfo.itemNum;
        }

        public int nItemId
        {
            get
            {
                return this.m_nItemId;
            }
        }

        public int nItemNum
        {
            get
            {
                return this.m_nItemNum;
            }
        }
    }
}
