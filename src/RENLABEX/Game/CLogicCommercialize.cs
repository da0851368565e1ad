/*
 * Holds the daily and cumulative recharge offers sent by the server and keeps the daily-charge red
 * dot in step with them. Create registers handlers for messages 1650 and 1652, and Release
 * unregisters the same handlers, so the two calls must be paired. Message 1650 rebuilds both lists
 * and fires EventReceiveDailyCharge. Message 1652 swaps one entry by index and fires
 * EventReceiveDailyChargeInfoChange with the kind of list that changed. A claimable entry in
 * either list, with state Get or Yes, is what lights the red dot.
 */
using RENLABEX.Data;
using RENLABEX.Net;
using RENLABEX.Ui;
using message;
using System.Collections.Generic;
namespace RENLABEX.Game
{
    /// <summary>
    /// One reward line: an item id and the count granted.
    /// </summary>
    public class CItemPair
    {
        public int nItemID;
        public int nItemNum;
    }

    public class CLogicCommercialize : CLogicBase
    {
        public delegate void DelegateReceiveDailyChargeInfo();
        public delegate void DelegateReceiveDailyChargeInfoChange(E_DailyChargeFuncType eType);
        public DelegateReceiveDailyChargeInfo EventReceiveDailyCharge;
        public DelegateReceiveDailyChargeInfoChange EventReceiveDailyChargeInfoChange;
        /// <summary>
        /// Tells EventReceiveDailyChargeInfoChange listeners which list changed; the 1652 handler
        /// sends only Today and Total.
        /// </summary>
        public enum E_DailyChargeFuncType
        {
            Today = 1,
            Total = 2,
            Accumutate = 3,
        }
        /// <summary>
        /// One daily recharge tier: the jade target, the amount recharged so far, its rewards and
        /// its claim state.
        /// </summary>
        public class CTodayRechargeInfo  // 每日充值信息    1、展示 2、领取 3、已领
        {
            public enum E_RechargeState
            {
                Pay = 1,
                Get = 2,
                Have = 3,
                /// <summary>
                /// The aliases share the numeric values above, so a check against Get also matches
                /// CanReceive.
                /// </summary>
                Undone = Pay,
                CanReceive = Get,
                HasReceived = Have,
            }
            public int nIndex;  // 索引
            public List<CItemPair> ltItems = new List<CItemPair>(); // 道具列表
            public int nNeedRechageJadeNum; // 目标充值数量
            public int nCurrRechageJadeNum; // 当前充值数量

            public E_RechargeState eState = E_RechargeState.Pay;    // 当前状态

            /// <summary>
            /// Rebuilds the reward list from the message and casts the server's integer state
            /// straight into E_RechargeState.
            /// </summary>
            public CTodayRechargeInfo(TodayRechargeInfo aInfo)
            {
                ltItems.Clear();
                nIndex = aInfo.index;

                if (aInfo.items != null)
                {
                    for (int i = 0; i < aInfo.items.Count; i++)
                    {
                        CItemPair tItem = new CItemPair();
                        tItem.nItemID = aInfo.items[i].itemId;
                        tItem.nItemNum = aInfo.items[i].itemNum;
                        ltItems.Add(tItem);
                    }
                }
                nNeedRechageJadeNum = aInfo.needRechageJadeNum;
                nCurrRechageJadeNum = aInfo.currRechageJadeNum;
                eState = (CTodayRechargeInfo.E_RechargeState)aInfo.state;
            }
        }
        /// <summary>
        /// One cumulative tier: days recharged so far against a maximum, with its jade requirement
        /// and a single reward item.
        /// </summary>
        public class CTotalDaysRechageInfo  // 累计充值信息
        {
            public enum E_DaysRechargeState
            {
                No = 1,   // 不满足
                Yes = 2,   // 满足
                Have = 3,    // 已领
                CanReceive = Yes,
                Undone = No,
                HasReceived = Have,
            }
            /// <summary>
            /// The constructor always overwrites this default of 1.
            /// </summary>
            public int nIndex = 1;
            public int nCurrSatisfyDays; // 当前累计充值天数
            public int nMaxDays;    // 最大累计充值天数
            public CItemPair aItem = new CItemPair();  // 道具列表
            public int nNeedRechageJadeNum; // 需要天促进充值数量
            public E_DaysRechargeState eState = E_DaysRechargeState.No;    // 当前状态1、不满足条件 2、满足条件 3、已领取

            public CTotalDaysRechageInfo(TotalDaysRechageInfo aInfo)
            {
                nIndex = aInfo.index;
                nCurrSatisfyDays = aInfo.currSatisfyDays;
                nMaxDays = aInfo.maxDays;
                nNeedRechageJadeNum = aInfo.needRechageJadeNum;

                // Only one reward item is held. Without one in the message, aItem keeps id 0 and
                // count 0.
                if (aInfo.items != null)
                {
                    aItem.nItemID = aInfo.items.itemId;
                    aItem.nItemNum = aInfo.items.itemNum;
                }
                eState = (CTotalDaysRechageInfo.E_DaysRechargeState)aInfo.state;
            }
        }

        /// <summary>
        /// Message 1650 replaces both lists wholesale and message 1652 edits them entry by entry.
        /// Callers get the live lists, not copies.
        /// </summary>
        private List<CTodayRechargeInfo> m_ltTodayRechargeInfo = new List<CTodayRechargeInfo>();
        public List<CTodayRechargeInfo> LtTodayRechargeInfo
        {
            get { return m_ltTodayRechargeInfo; }
        }
        private List<CTotalDaysRechageInfo> m_ltTotalDaysRechageInfo = new List<CTotalDaysRechageInfo>();
        public List<CTotalDaysRechageInfo> LtTotalDaysRechageInfo
        {
            get { return m_ltTotalDaysRechageInfo; }
        }
        private CMoudlePlay m_aMoudlePlay;
        public CMoudlePlay MoudlePlay {
            get { return m_aMoudlePlay; }
        }

        /// <summary>
        /// Created on the first read of UiDailyCharge with this logic's module, then kept.
        /// </summary>
        private UiCommercializeDailyCharge m_aUiCommercializeDailyCharge = null;
        public UiCommercializeDailyCharge UiDailyCharge {
            get {
                if (m_aUiCommercializeDailyCharge == null) {
                    m_aUiCommercializeDailyCharge = new UiCommercializeDailyCharge(m_aMoudlePlay);
                }
                return m_aUiCommercializeDailyCharge;
            }
        }

        public CLogicCommercialize(CMoudlePlay aMoudlePlay) {
            m_aMoudlePlay = aMoudlePlay;
        }

        public override void Create () {
            base.Create();
            // Each handler is bound to its message number, and Release must unregister it with the
            // same number and method.
            ATPackage.Instance.RegistResponseCallback<message.SDaysRechargeInfoMsg1650>(1650, HandleSDaysRechargeInfoMsg1650);
            ATPackage.Instance.RegistResponseCallback<message.SUpdateTodayRechageInfoMsg1652>(1652, HandleSUpdateTodayRechageInfoMsg1652);
        }
        public override void Release () {
            ATPackage.Instance.UnregistResponseCallBack<message.SDaysRechargeInfoMsg1650>(1650, HandleSDaysRechargeInfoMsg1650);
            ATPackage.Instance.UnregistResponseCallBack<message.SUpdateTodayRechageInfoMsg1652>(1652, HandleSUpdateTodayRechageInfoMsg1652);
            base.Release();
        }

        /// <summary>
        /// 判断每日充值是否有红点
        /// </summary>
        public bool IsDailyChargeHasRedPoint()
        {
            // Checks the today list first and returns on the first claimable entry; an entry
            // already received does not count.
            if (LtTodayRechargeInfo != null)
            {
                for (int i = 0; i < LtTodayRechargeInfo.Count; i++)
                {
                    if (LtTodayRechargeInfo[i].eState == CTodayRechargeInfo.E_RechargeState.Get)
                    {
                        return true;
                    }
                }
            }


            if (LtTotalDaysRechageInfo != null)
            {
                for (int i = 0; i < LtTotalDaysRechageInfo.Count; i++)
                {
                    if (LtTotalDaysRechageInfo[i].eState == CTotalDaysRechageInfo.E_DaysRechargeState.Yes)
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// 检查每日充值红点
        /// </summary>
        public void CheckDailyChargeRedPoint()
        {
            // Recomputes the flag from both stored lists, so it also reflects single-entry updates
            // from message 1652.
            MoudlePlay.LogicRedPoint.ChangeRedPointState(RedPointFunctionType.CommercializeDailyCharge, IsDailyChargeHasRedPoint(), false);
        }

        /// <summary>
        /// 通过充值索引获取当前充值档次信息
        /// </summary>
        public CTodayRechargeInfo GetTodayRechargeInfo(int nIndex)
        {
            // A linear search by nIndex that returns the first match, or null if there is none.
            for (int i = 0; i < LtTodayRechargeInfo.Count; i++)
            {
                if (LtTodayRechargeInfo[i].nIndex == nIndex)
                {
                    return LtTodayRechargeInfo[i];
                }
            }
            return null;
        }

        private void HandleSDaysRechargeInfoMsg1650(SDaysRechargeInfoMsg1650 msg) {
            // Whenever the full info arrives, unlocks the main-function entry with this id and
            // refreshes it before the lists are rebuilt.
            var tInfo = CGameMaster.Instance.MoudlePlay.LogicUi.GetMainFuncinfo(79000153);
            if (tInfo != null)
            {
                if (tInfo != null)
                {
                    tInfo.SetUnLock(79000153);
                }
              
                if (CGameMaster.Instance.MoudlePlay.LogicUi.EventUpdateMainFunction != null)
                    CGameMaster.Instance.MoudlePlay.LogicUi.EventUpdateMainFunction.Invoke();
            }
            bool bIsHasRedPoint = false;
            // 每日充值档次信息
            if (msg.todayRechargeInfos != null)
            {
                LtTodayRechargeInfo.Clear();
                for (int i = 0; i < msg.todayRechargeInfos.Count; i++)
                {
                    CTodayRechargeInfo tInfo2 = new CTodayRechargeInfo(msg.todayRechargeInfos[i]);
                    // The flag is gathered while the lists are built, so the new data needs no
                    // second scan.
                    if (tInfo2.eState == CTodayRechargeInfo.E_RechargeState.Get)
                    {
                        bIsHasRedPoint = true;
                    }
                    LtTodayRechargeInfo.Add(tInfo2);
                }
            }
            // 累计充值信息
            if (msg.totalDaysRechageInfos != null)
            {
                LtTotalDaysRechageInfo.Clear();
                for (int i = 0; i < msg.totalDaysRechageInfos.Count; i++)
                {
                    CTotalDaysRechageInfo tInfo2 = new CTotalDaysRechageInfo(msg.totalDaysRechageInfos[i]);
                    if (tInfo2.eState == CTotalDaysRechageInfo.E_DaysRechargeState.Yes)
                    {
                        bIsHasRedPoint = true;
                    }

                    LtTotalDaysRechageInfo.Add(tInfo2);
                }
            }

            // Listeners run before the red point is updated, so they see the new lists while the
            // red-dot state is still the old one.
            if (EventReceiveDailyCharge != null)
            {
                EventReceiveDailyCharge();
            }
            // The red dot comes from the lists just received and any list kept from before.
            MoudlePlay.LogicRedPoint.ChangeRedPointState(RedPointFunctionType.CommercializeDailyCharge, bIsHasRedPoint || IsDailyChargeHasRedPoint(), false);
        }

        /// <summary>
        /// Applies one-entry updates without touching the red point; CheckDailyChargeRedPoint
        /// recomputes it from the stored lists.
        /// </summary>
        private void HandleSUpdateTodayRechageInfoMsg1652(SUpdateTodayRechageInfoMsg1652 msg) {
            // Type 1 carries one today entry and type 2 carries one cumulative entry. Any other
            // type is ignored.
            if (msg == null)
            {
                return;
            }

            if (msg.type == 1)
            {
                // The new entry replaces the stored entry with the same index by removing it and
                // appending the new one, so it moves to the end of the list. An index that is not
                // stored is dropped, yet the Today event still fires.
                CTodayRechargeInfo tInfo = new CTodayRechargeInfo(msg.todayRechargeInfos);
                CTodayRechargeInfo tInfoSource = GetTodayRechargeInfo(tInfo.nIndex);
                if(tInfoSource != null)
                {
                    LtTodayRechargeInfo.Remove(tInfoSource);
                    LtTodayRechargeInfo.Add(tInfo);
                }
              
                if(EventReceiveDailyChargeInfoChange != null)
                {
                    EventReceiveDailyChargeInfoChange(E_DailyChargeFuncType.Today);
                }
            }
            else if(msg.type == 2)
            {
                CTotalDaysRechageInfo tInfo = new CTotalDaysRechageInfo(msg.totalDaysRechageInfos);

                // The entry is replaced in place, so the cumulative list keeps its order. With no
                // match, nothing changes.
                for(int i = 0; i < LtTotalDaysRechageInfo.Count; i++)
                {
                    if (LtTotalDaysRechageInfo[i].nIndex == tInfo.nIndex)
                    {
                        LtTotalDaysRechageInfo[i] = tInfo;
                        break;
                    }
                }
           
                if (EventReceiveDailyChargeInfoChange != null)
                {
                    EventReceiveDailyChargeInfoChange(E_DailyChargeFuncType.Total);
                }
            }
        }
    }

}
