/*
 * Tracks the union order state on the client: the current adventure support order, a separate
 * offer item list with refresh cost and free refresh count, help requests from other members, a
 * help-other count, the red point type and an order-exists flag. Index-based calls arrive 1-based
 * and are converted for the 0-based slot methods of CAdvenTureSupportOrderInfo.
 * RefreshUnionOrderCargoInfo is the exception and passes its index on unchanged, because its
 * target is itself 1-based. m_nUnionOrderId is written by both SetAdventureOrderInfo and
 * SetUnionOrderItemInfo, so whichever runs last decides the template UnionOrderTempData returns.
 */
namespace RENLABEX.Game
{
    using RENLABEX.Data;
    using LiteExtra;
    using System.Collections.Generic;
    using System.Runtime.CompilerServices;

    public class CUnionOrderInfo
    {
        public int CountDownEndTime;
        /// <summary>
        /// Starts at -1; SetOrderDefaultState sets it to 0, not back to -1.
        /// </summary>
        private int m_nCurDownCount = -1;
        private CAdvenTureSupportOrderInfo m_aUnionAdventureOrderInfo;
        private int m_nUnionOrderId;
        private int m_nRefreshOrderMoney;
        private int m_nfreeTimes;
        /// <summary>
        /// Filled by SetUnionOrderItemInfo and kept apart from the offer slots inside
        /// m_aUnionAdventureOrderInfo.
        /// </summary>
        private List<CAdventureSupportOfferItemInfo> m_ltAdventureOfferItemInfo;
        private List<CAdventureHelpListInfo> m_ltAdventureHelpListInfo;
        private int m_nHelpOtherCount;
        private E_UnionOrderRedPointType m_eUnionOrderRedPointType;
        private bool m_bIsExistUnionOrder;

        /// <summary>
        /// nIndex passes through unchanged because RefreshOrderCargoInfo already expects a 1-based
        /// index.
        /// </summary>
        public void RefreshUnionOrderCargoInfo(int nIndex, string strHelpName = "")
        {
            if (this.m_aUnionAdventureOrderInfo != null)
            {
                this.m_aUnionAdventureOrderInfo.RefreshOrderCargoInfo(nIndex, strHelpName);
            }
        }

        /// <summary>
        /// nIndex 1 becomes slot 0. The slot is marked offered under the helper's name and its
        /// notice is shown, then the order's help count rises by one. Without a current order
        /// nothing changes.
        /// </summary>
        public void RefreshUnionOrderHelperInfo(int nIndex, string strName)
        {
            int num = nIndex - 1;
            if (this.m_aUnionAdventureOrderInfo != null)
            {
                this.m_aUnionAdventureOrderInfo.RefreshUnioinOrderCargoState(num, strName);
            }
            if (this.m_aUnionAdventureOrderInfo != null)
            {
                this.m_aUnionAdventureOrderInfo.nReqHelpNum++;
            }
        }

        /// <summary>
        /// Removes the first help request that matches both role id and item index, and adds one to
        /// the help-other count. Without a match nothing changes. Breaking right after Remove keeps
        /// the loop from running on shifted indices.
        /// </summary>
        public void RemoveHelpList(int nRoleId, int nIndex)
        {
            if (this.m_ltAdventureHelpListInfo != null)
            {
                for (int i = 0; i < this.m_ltAdventureHelpListInfo.Count; i++)
                {
                    if ((this.m_ltAdventureHelpListInfo[i].nRoleId == nRoleId) && (this.m_ltAdventureHelpListInfo[i].nItemIndex == nIndex))
                    {
                        this.m_nHelpOtherCount++;
                        this.m_ltAdventureHelpListInfo.Remove(this.m_ltAdventureHelpListInfo[i]);
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// A null message keeps the current order. Otherwise a fresh order object replaces the old
        /// one, and the order id follows the message's template id.
        /// </summary>
        public void SetAdventureOrderInfo(message.AdvenTureSupportOrder orderInfo)
        {
            if (orderInfo != null)
            {
                if (this.m_aUnionAdventureOrderInfo != null)
                {
                    this.m_aUnionAdventureOrderInfo = null;
                }
                this.m_aUnionAdventureOrderInfo = new CAdvenTureSupportOrderInfo(orderInfo);
                this.m_nUnionOrderId = orderInfo.orderModelId;
            }
        }

        /// <summary>
        /// Converts the 1-based nIndex to the 0-based slot index that SetHelpState expects.
        /// </summary>
        public void SetHelpOtherState(int nIndex)
        {
            int num = nIndex - 1;
            if (this.m_aUnionAdventureOrderInfo != null)
            {
                this.m_aUnionAdventureOrderInfo.SetHelpState(num);
            }
        }

        /// <summary>
        /// Clears the order, its id, cost, help count, red point and exists flag. The free refresh
        /// count, the offer item list, the help list and CountDownEndTime are left unchanged.
        /// </summary>
        public void SetOrderDefaultState()
        {
            this.m_nCurDownCount = 0;
            this.m_aUnionAdventureOrderInfo = null;
            this.m_nUnionOrderId = 0;
            this.m_nRefreshOrderMoney = 0;
            this.m_nHelpOtherCount = 0;
            this.m_eUnionOrderRedPointType = E_UnionOrderRedPointType.None;
            this.m_bIsExistUnionOrder = false;
        }

        public void SetOrderRandomRewards(List<message.ItemInfo> ltItemInfo)
        {
            if (this.m_aUnionAdventureOrderInfo != null)
            {
                this.m_aUnionAdventureOrderInfo.RefreshRandomRewards(ltItemInfo);
            }
        }

        public void SetOrderRedPointType(E_UnionOrderRedPointType type)
        {
            this.m_eUnionOrderRedPointType = type;
        }

        /// <summary>
        /// A null list changes nothing, nHelpCount included. Otherwise the help list is rebuilt and
        /// the help-other count replaced.
        /// </summary>
        public void SetUnionHelpListInfo(List<message.AdvenTureSupportForHelpInfo> ltUnionHelpInfo, int nHelpCount)
        {
            if (ltUnionHelpInfo != null)
            {
                if (this.m_ltAdventureHelpListInfo != null)
                {
                    this.m_ltAdventureHelpListInfo.Clear();
                    this.m_ltAdventureHelpListInfo = null;
                }
                this.m_ltAdventureHelpListInfo = new List<CAdventureHelpListInfo>();
                for (int i = 0; i < ltUnionHelpInfo.Count; i++)
                {
                    this.m_ltAdventureHelpListInfo.Add(new CAdventureHelpListInfo(ltUnionHelpInfo[i]));
                }
                this.m_nHelpOtherCount = nHelpCount;
            }
        }

        public void SetUnionOrderCurState(bool IsExistUnionOrder)
        {
            this.m_bIsExistUnionOrder = IsExistUnionOrder;
        }

        /// <summary>
        /// The id, cost and free count are always written. The offer item list is replaced only
        /// when ltOfferItemInfo is non-null.
        /// </summary>
        public void SetUnionOrderItemInfo(int nOrderId, int nCostMoney, int freeTimes, List<message.AdventureSupportOfferItem> ltOfferItemInfo)
        {
            this.m_nUnionOrderId = nOrderId;
            this.m_nRefreshOrderMoney = nCostMoney;
            this.m_nfreeTimes = freeTimes;
            if (ltOfferItemInfo != null)
            {
                if (this.m_ltAdventureOfferItemInfo != null)
                {
                    this.m_ltAdventureOfferItemInfo.Clear();
                    this.m_ltAdventureOfferItemInfo = null;
                }
                this.m_ltAdventureOfferItemInfo = new List<CAdventureSupportOfferItemInfo>();
                CAdventureSupportOfferItemInfo item = null;
                for (int i = 0; i < ltOfferItemInfo.Count; i++)
                {
                    item = new CAdventureSupportOfferItemInfo(ltOfferItemInfo[i]);
                    this.m_ltAdventureOfferItemInfo.Add(item);
                }
            }
        }

        public CAdvenTureSupportOrderInfo aUnionAdventureOrderInfo
        {
            get
            {
                return this.m_aUnionAdventureOrderInfo;
            }
        }

        /// <summary>
        /// Looked up on every read by whichever order id was written last.
        /// </summary>
        public UnionOrderTemplateData UnionOrderTempData
        {
            get
            {
                return AData<UnionOrderTemplateData>.Dict[this.m_nUnionOrderId];
            }
        }

        public int nCurDownCount
        {
            get
            {
                return this.m_nCurDownCount;
            }
            set
            {
                this.m_nCurDownCount = value;
            }
        }

        public int nfreeTimes
        {
            get
            {
                return this.m_nfreeTimes;
            }
        }

        public int nRefreshOrderMoney
        {
            get
            {
                return this.m_nRefreshOrderMoney;
            }
        }

        public int nUnionOrderId
        {
            get
            {
                return this.m_nUnionOrderId;
            }
        }

        public int nHelpOtherCount
        {
            get
            {
                return this.m_nHelpOtherCount;
            }
        }

        public List<CAdventureHelpListInfo> ltAdventureHelpListInfo
        {
            get
            {
                return this.m_ltAdventureHelpListInfo;
            }
        }

        public List<CAdventureSupportOfferItemInfo> ltAdventureOfferItemInfo
        {
            get
            {
                return this.m_ltAdventureOfferItemInfo;
            }
        }

        public E_UnionOrderRedPointType eUnionOrderRedPointType
        {
            get
            {
                return this.m_eUnionOrderRedPointType;
            }
        }

        public bool IsExistUnionOrder
        {
            get
            {
                return this.m_bIsExistUnionOrder;
            }
        }
    }
}
