/*
 * Represents a limited-time item with a string id and an expiry value. IsSame compares only type
 * and id.
 */
namespace RENLABEX.Game
{
    public class CLimitedTimeNoramlItemInfo : CItemBaseInfo
    {
        private int m_nLimitedTime;
        private string m_strId = ""; 
        public string Id
        {
            get { return m_strId; }
        }

        public int LimitedTime
        {
            get { return m_nLimitedTime; }
        }

        /// <summary>
        /// Count is fixed at 1. LimitedTime is litimedTime times 1000 plus the current
        /// CTools.TickCount(), which makes it a point on that tick clock rather than a remaining
        /// duration. For example, 30 at tick 5000 gives 35000.
        /// </summary>
        public CLimitedTimeNoramlItemInfo(message.LitimedTimeItemInfo itemInfo) : base(itemInfo.itemModelId, false, itemInfo.itemType, itemInfo.subType, itemInfo.quality, 0)
        {
            nCount = 1;
            m_strId = itemInfo.id;
            m_nLimitedTime = itemInfo.litimedTime*1000 + CTools.TickCount();
        }

        /// <summary>
        /// Makes an id-only instance with zero base values and LimitedTime 0.
        /// </summary>
        public CLimitedTimeNoramlItemInfo(string strId):base(0, false, 0, 0, 0, 0)
        {
            m_strId = strId;
        }
        public override ItemType GetItemType()
        {
            return ItemType.LimitedTimeNormal;
        }

        public override string GetName()
        {
            if (aModelData != null)
            {
                if (aModelData.name != null)
                    return aModelData.name;
            }
            return "";
        }

        //是否相同的
        public override bool IsSame(CItemBaseInfo aCheck)
        {
            if (aCheck != null
                && aCheck.GetItemType() == ItemType.LimitedTimeNormal
                && aCheck is CLimitedTimeNoramlItemInfo
                && (aCheck as CLimitedTimeNoramlItemInfo).Id == m_strId)//比较ＩＤ
            {
                return true;
            }
            return false;
        }
    }
}
