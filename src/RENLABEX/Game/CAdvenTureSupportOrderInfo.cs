/*
 * Keeps the client-side copy of one adventure support order built from a server
 * AdvenTureSupportOrder message: owner, template id, help count, state, two countdowns, the offer
 * slots and the random reward items. The constructor turns the message's item lists into
 * CAdventureSupportOfferItemInfo and COrdertemInfo objects. Later server updates go through the
 * Refresh and Set methods, which change single slots or swap the reward list.
 * RefreshOrderCargoInfo takes a 1-based slot index, while RefreshUnioinOrderCargoState and
 * SetHelpState take a 0-based one.
 */
namespace RENLABEX.Game
{
    using RENLABEX.Data;
    using LiteExtra;
    using message;
    using System.Collections.Generic;
    using System.Runtime.CompilerServices;
    using UnityEngine;

    public class CAdvenTureSupportOrderInfo
    {
        public int nOwnId;
        public string strOwnerName;
        public int nOrderId;
        public int nReqHelpNum;
        /// <summary>
        /// Absolute tick at which the order countdown ends. It is fixed when the object is built,
        /// not a remaining time.
        /// </summary>
        public int OrderDownCount;
        private List<CAdventureSupportOfferItemInfo> m_ltOfferItemInfo;
        private E_OrderState m_eOrderCurState;
        /// <summary>
        /// Raw countdown as received or as taken from the order template; nAdventureDownCount
        /// scales and offsets it on each read.
        /// </summary>
        private int m_nAdventureDownCount;
        private List<COrdertemInfo> m_ltOrderRanomRewardInfo;

        public CAdvenTureSupportOrderInfo(AdvenTureSupportOrder orderInfo)
        {
            this.nOwnId = orderInfo.ownerId;
            this.strOwnerName = orderInfo.ownerName;
            this.nOrderId = orderInfo.orderModelId;
            this.nReqHelpNum = orderInfo.reqHelpNum;
            // orderCountDownTime 30 with TickCount 5000 gives 30 * 1000 + 5000 = 35000.
            this.OrderDownCount = orderInfo.orderCountDownTime * 0x3e8;
            this.OrderDownCount += CTools.TickCount();
            this.m_eOrderCurState = (E_OrderState) orderInfo.orderState;
            this.m_nAdventureDownCount = orderInfo.countDownTime;
            // A null offerItems list leaves m_ltOfferItemInfo null, which is why every slot method
            // checks for null.
            if (orderInfo.offerItems != null)
            {
                if (this.m_ltOfferItemInfo != null)
                {
                    this.m_ltOfferItemInfo.Clear();
                    this.m_ltOfferItemInfo = null;
                }
                this.m_ltOfferItemInfo = new List<CAdventureSupportOfferItemInfo>();
                for (int i = 0; i < orderInfo.offerItems.Count; i++)
                {
                    this.m_ltOfferItemInfo.Add(new CAdventureSupportOfferItemInfo(orderInfo.offerItems[i]));
                }
            }
            this.RefreshRandomRewards(orderInfo.randomAward);
        }

        /// <summary>
        /// nIndex is 1-based. With three slots, nIndex 3 reaches element 2 because 3 &gt; 2 passes;
        /// nIndex 4 is ignored.
        /// </summary>
        public void RefreshOrderCargoInfo(int nIndex, string strHelpName = "")
        {
            if ((this.m_ltOfferItemInfo != null) && (this.m_ltOfferItemInfo.Count > (nIndex - 1)))
            {
                this.m_ltOfferItemInfo[nIndex - 1].RefreshUnioinOrderCargoState(strHelpName);
            }
        }

        /// <summary>
        /// The list is rebuilt only for a non-null argument, so a null argument keeps the current
        /// rewards. An empty list replaces them with no rewards.
        /// </summary>
        public void RefreshRandomRewards(List<ItemInfo> ltItemInfo)
        {
            if (ltItemInfo != null)
            {
                if (this.m_ltOrderRanomRewardInfo != null)
                {
                    this.m_ltOrderRanomRewardInfo.Clear();
                    this.m_ltOrderRanomRewardInfo = null;
                }
                this.m_ltOrderRanomRewardInfo = new List<COrdertemInfo>();
                for (int i = 0; i < ltItemInfo.Count; i++)
                {
                    this.m_ltOrderRanomRewardInfo.Add(new COrdertemInfo(ltItemInfo[i]));
                }
            }
        }

        /// <summary>
        /// nIndex is 0-based here. After marking the slot offered, the method looks up the slot's
        /// cargo data and shows a notice with the helper name, the cost count and the cost item's
        /// name formatted by quality. No notice appears when the cargo data or its cost is null.
        /// </summary>
        public void RefreshUnioinOrderCargoState(int nIndex, string strName = "")
        {
            if ((this.m_ltOfferItemInfo != null) && (this.m_ltOfferItemInfo.Count > nIndex))
            {
                this.m_ltOfferItemInfo[nIndex].RefreshUnioinOrderCargoState(strName);
                UnionOrderCargoData unionOrderCargoData = this.m_ltOfferItemInfo[nIndex].UnionOrderCargoData;
                if ((unionOrderCargoData != null) && (unionOrderCargoData.arrCargoCosts != null))
                {
                    int nItemd = unionOrderCargoData.arrCargoCosts.nItemd;
                    int nItemNum = unionOrderCargoData.arrCargoCosts.nItemNum;
                    ItemBaseData data2 = AData<ItemBaseData>.Dict[nItemd];
                    CGameMaster.Instance.MoudlePlay.ShowNotice(string.Format(CTools.GetTextByStrID(90097184), strName, nItemNum, TxtData.GetItemNameFormatedByQuality(data2.quality, data2.name)), 0, true, false);
                }
            }
        }

        /// <summary>
        /// Reloads the raw adventure countdown from the template's adventure_timeS. The old value
        /// stays when the lookup gives null.
        /// </summary>
        public void SetAdventureDownCount()
        {
            UnionOrderTemplateData data = AData<UnionOrderTemplateData>.Dict[this.nOrderId];
            if (data != null)
            {
                this.m_nAdventureDownCount = data.adventure_timeS;
            }
        }

        public void SetHelpState(int nIndex)
        {
            if ((this.m_ltOfferItemInfo != null) && (this.m_ltOfferItemInfo.Count > nIndex))
            {
                this.m_ltOfferItemInfo[nIndex].SetHelpState();
            }
        }

        public void SetOrderCurState(E_OrderState state)
        {
            this.m_eOrderCurState = state;
        }

        public E_OrderState eOrderCurState
        {
            get
            {
                return this.m_eOrderCurState;
            }
        }

        public List<CAdventureSupportOfferItemInfo> ltOfferItemInfo
        {
            get
            {
                return this.m_ltOfferItemInfo;
            }
        }

        public List<COrdertemInfo> ltOrderRanomRewardInfo
        {
            get
            {
                return this.m_ltOrderRanomRewardInfo;
            }
        }

        /// <summary>
        /// Recomputed from the current tick on every read, so unlike OrderDownCount it moves with
        /// each call. A raw value of 10 reads as 12000 at tick 2000 and as 13000 at tick 3000.
        /// </summary>
        public int nAdventureDownCount
        {
            get
            {
                int num = this.m_nAdventureDownCount * 0x3e8;
                return (num + CTools.TickCount());
            }
        }
    }
}
