/*
 * Keeps the client-side state of the lucky cat draw event and turns server messages into UI
 * callbacks and red-dot updates. Create registers four server-message handlers plus item and coin
 * change events, and Release removes them and clears the stored data and callbacks. The activity
 * message stores the full state in LuckCatData; the later draw, claim and reward-list messages
 * patch that object in place and are ignored or partly skipped until it exists. Every change that
 * can affect affordability or claimable rewards ends in CheckRedPoint, which recomputes both red
 * dots from LuckCatData.
 */
using RENLABEX.Data;
using RENLABEX.Net;
using RENLABEX.Ui;
using message;
using System.Collections.Generic;

namespace RENLABEX.Game
{
    /// <summary>
    /// 招财猫 逻辑
    /// </summary>
    public class CLogicLuckCat : CLogicBase
    {
        /// <summary>
        /// Created on first access through UiLogicLuckCat and kept for the life of this object.
        /// </summary>
        private UiLuckCatLogic uiLuckCatLogic;
        /// <summary>
        /// Holds the last activity message received; the draw, claim and reward-list handlers
        /// change its lists in place instead of replacing it.
        /// </summary>
        public SResponsePlutusCatMsg2432 LuckCatData { get; private set; }

        public System.Action OnOpenWindowNotify;
        /// <summary>
        /// Receives the hit index and the returned item count from a successful draw.
        /// </summary>
        public System.Action<int, int> OnLuckCallResultNotify;
        public System.Action OnRefreshRechargeAwarNotify;
        /// <summary>
        /// Receives the reward id whose claim succeeded.
        /// </summary>
        public System.Action<int> OnRefreshSingleRechargeNotify;

        public CMoudlePlay MoudlePlay { get; private set; }

        public UiLuckCatLogic UiLogicLuckCat
        {
            get
            {
                if (uiLuckCatLogic == null)
                {
                    uiLuckCatLogic = new UiLuckCatLogic(MoudlePlay);
                }
                return uiLuckCatLogic;
            }
        }

        public CLogicLuckCat(CMoudlePlay moudlePlay)
        {
            MoudlePlay = moudlePlay;
        }

        public override void Create()
        {
            ATPackage.Instance.RegistResponseCallback<SResponsePlutusCatMsg2432>((ushort)ProtocolId.Server.SResponsePlutusCatMsg2432, OnReciveSResponsePlutusCatMsg2432);
            ATPackage.Instance.RegistResponseCallback<SResponseDoClickPlutusCatMsg2434>((ushort)ProtocolId.Server.SResponseDoClickPlutusCatMsg2434, OnReciveSResponseDoClickPlutusCatMsg2434);
            ATPackage.Instance.RegistResponseCallback<SRewardPlutusCatResultMsg2436>((ushort)ProtocolId.Server.SRewardPlutusCatResultMsg2436, OnReciveSRewardPlutusCatResultMsg2436);
            ATPackage.Instance.RegistResponseCallback<SRefreshPlutusCatRewardListMsg2437>((ushort)ProtocolId.Server.SRefreshPlutusCatRewardListMsg2437, OnReciveSRefreshPlutusCatRewardListMsg2437);
            // ItemLogic may be absent, so the material event is only hooked when it exists;
            // Release applies the same check before unhooking.
            if (MoudlePlay.ItemLogic != null)
            {
                MoudlePlay.ItemLogic.EventUpdateMaterial += OnItemUpdated;
            }
            MoudlePlay.EventCoinNumChanged += OnCoinChanged;
            base.Create();
        }

        public override void Release()
        {
            ATPackage.Instance.UnregistResponseCallBack<SResponsePlutusCatMsg2432>((ushort)ProtocolId.Server.SResponsePlutusCatMsg2432, OnReciveSResponsePlutusCatMsg2432);
            ATPackage.Instance.UnregistResponseCallBack<SResponseDoClickPlutusCatMsg2434>((ushort)ProtocolId.Server.SResponseDoClickPlutusCatMsg2434, OnReciveSResponseDoClickPlutusCatMsg2434);
            ATPackage.Instance.UnregistResponseCallBack<SRewardPlutusCatResultMsg2436>((ushort)ProtocolId.Server.SRewardPlutusCatResultMsg2436, OnReciveSRewardPlutusCatResultMsg2436);
            ATPackage.Instance.UnregistResponseCallBack<SRefreshPlutusCatRewardListMsg2437>((ushort)ProtocolId.Server.SRefreshPlutusCatRewardListMsg2437, OnReciveSRefreshPlutusCatRewardListMsg2437);
            // The UI callbacks are dropped here so no view subscribed before release is called
            // after it.
            OnLuckCallResultNotify = null;
            OnRefreshRechargeAwarNotify = null;
            OnOpenWindowNotify = null;
            OnRefreshSingleRechargeNotify = null;
            LuckCatData = null;
            if (MoudlePlay.ItemLogic != null)
            {
                MoudlePlay.ItemLogic.EventUpdateMaterial -= OnItemUpdated;
            }
            MoudlePlay.EventCoinNumChanged -= OnCoinChanged;
            base.Release();
        }

        /// <summary>
        /// 响应招财猫活动数据
        /// </summary>
        private void OnReciveSResponsePlutusCatMsg2432(SResponsePlutusCatMsg2432 msg)
        {
            LuckCatData = null;
            LuckCatData = msg;
            // The data is still stored when the event has ended, but descriptions, red dots and
            // the open-window callback are skipped. Only the main-function entry is locked and the
            // main function list is told to refresh.
            if (LuckCatData.acEndTime <= MoudlePlay.Master.CurServerTime)//转轮结束时间，end！
            {
                CMainFuncinfo info = MoudlePlay.LogicUi.GetMainFuncinfo(79000236);
                if (info != null)
                {
                    info.SetLock();
                    if (MoudlePlay.LogicUi.EventUpdateMainFunction != null)
                    {
                        MoudlePlay.LogicUi.EventUpdateMainFunction();
                    }
                }
                return;
            }
            // Descriptions are converted before the window is notified so the UI reads localized
            // text.
            SetRewardDesByLanguage();
            CheckRedPoint();
            if (OnOpenWindowNotify != null)
            {
                OnOpenWindowNotify();
            }
        }

        /// <summary>
        /// 响应摇一摇
        /// </summary>
        private void OnReciveSResponseDoClickPlutusCatMsg2434(SResponseDoClickPlutusCatMsg2434 msg)
        {
            // A failed draw, or a draw before any activity data arrived, changes nothing and
            // raises no callback.
            if (msg.result && LuckCatData!=null)
            {
                LuckCatData.lastDoNum = msg.lastDoNum;
                // The cost and record lists are cleared and refilled rather than reassigned, so
                // holders of these list references see the new contents.
                LuckCatData.costItem.Clear();
                LuckCatData.costItem.AddRange(msg.costItem);
                LuckCatData.PlutusRecord.Clear();
                LuckCatData.PlutusRecord.AddRange(msg.PlutusRecord);
                CheckRedPoint();
                if (OnLuckCallResultNotify != null)
                {
                    OnLuckCallResultNotify(msg.hitIndex, msg.returnItemNum);
                }
            }
        }

        /// <summary>
        /// 领取奖励回图
        /// </summary>
        private void OnReciveSRewardPlutusCatResultMsg2436(SRewardPlutusCatResultMsg2436 msg)
        {
            if (msg.result)
            {
                if (LuckCatData != null)
                {
                    // Only the first entry with the claimed reward id is changed; an unknown id
                    // leaves the list as it is.
                    for (int i = 0; i < LuckCatData.rewardItem.Count; i++)
                    {
                        if (LuckCatData.rewardItem[i].rewardId == msg.rewardId)
                        {
                            // CheckRecharge only counts state 1 as claimable, so after this the
                            // claimed entry no longer raises the recharge red dot.
                            LuckCatData.rewardItem[i].rewardState = 2;//刷新状态
                            break;
                        }
                    }
                }
                // Raised on every successful claim, even when no activity data is stored.
                if (OnRefreshSingleRechargeNotify != null)
                {
                    OnRefreshSingleRechargeNotify(msg.rewardId);
                }
                CheckRedPoint();
            }
        }

        /// <summary>
        /// 奖励数据刷新回图
        /// </summary>
        private void OnReciveSRefreshPlutusCatRewardListMsg2437(SRefreshPlutusCatRewardListMsg2437 msg)
        {
            // A reward list that arrives before the activity data is discarded.
            if (LuckCatData != null)
            {
                LuckCatData.rewardItem.Clear();
                LuckCatData.rewardItem.AddRange(msg.rewardItem);
                SetRewardDesByLanguage();
                CheckRedPoint();
            }
        }

        /// <summary>
        /// Rewrites each rewardDes in place with its current-language string; it reads LuckCatData
        /// without a null check, so callers must have stored data first.
        /// </summary>
        private void SetRewardDesByLanguage()
        {
            for (int i = 0; i < LuckCatData.rewardItem.Count; i++)
            {
                LuckCatData.rewardItem[i].rewardDes = StringByCurLanguage.GetCurLanguageStr(LuckCatData.rewardItem[i].rewardDes);
            }
        }

        #region 红点
        private void CheckRedPoint()
        {
            if (LuckCatData != null)
            {
                // Example: two draws left but one cost item short gives false here; if a reward
                // has state 1 the main dot still shows through the OR below.
                bool bluckCatRedPoint = (CheckLeftTimes() && CheckCost());//道具足够 且 可以还有抽奖次数
                bool brechargeRedPoint = CheckRecharge();//可领取充值的档位
                // The recharge button dot depends only on claimable rewards, while the main dot
                // shows for either an affordable draw or a claimable reward.
                MoudlePlay.LogicRedPoint.ChangeRedPointState(RedPointFunctionType.LuckCatRechargeBtn, brechargeRedPoint, false);
                MoudlePlay.LogicRedPoint.ChangeRedPointState(RedPointFunctionType.LuckCatMain, bluckCatRedPoint || brechargeRedPoint, false);
            }
        }
        /// <summary>
        /// 检查有无剩余抽取次数
        /// </summary>
        private bool CheckLeftTimes()
        {
            if (LuckCatData != null)
            {
                // A positive remaining draw count is needed; zero or negative gives false.
                return (LuckCatData.lastDoNum > 0 ? true : false);
            }
            return false;
        }
        /// <summary>
        /// 检查是否足够抽取
        /// </summary>
        private bool CheckCost()
        {
            // Starts true, so an empty cost list counts as affordable. Reads LuckCatData without a
            // null check and relies on CheckRedPoint having done it.
            bool bcost = true;
            for (int i = 0; i < LuckCatData.costItem.Count; i++)
            {
                int id = LuckCatData.costItem[i].itemModelId;
                int num = LuckCatData.costItem[i].itemNum;
                int hasCount = 0;
                E_CoinType coinTest = CTools.GetCurrencyType(id);
                // A nonzero currency type means the id is a currency and is counted from role
                // info; otherwise it is counted as a bag item.
                if (coinTest != 0)
                {
                    hasCount = MoudlePlay.RoleInfo.GetCurrencyNum(coinTest, true);
                }
                else
                {
                    hasCount = MoudlePlay.ItemLogic.GetItemCount(id, false);
                }

                // The first cost item that needs more than is held makes the whole draw
                // unaffordable and ends the loop.
                if (num > hasCount)
                {
                    bcost = false;
                    break;
                }
            }
            return bcost;
        }
        /// <summary>
        /// 充值奖励是否可领取
        /// </summary>
        private bool CheckRecharge()
        {
            bool brecharge = false;
            // True as soon as any reward entry has state 1.
            foreach (PlutusCatRewardItem item in LuckCatData.rewardItem)
            {
                if (item.rewardState == 1)
                {
                    brecharge = true;
                    break;
                }
            }
            return brecharge;
        }
        #endregion

        private void OnItemUpdated(int itemId)
        {
            if (LuckCatData == null)
            {
                return;
            }
            // Material changes for items that are not draw costs cannot change affordability, so
            // they skip the recompute.
            ItemInfo iteminfo = LuckCatData.costItem.Find(p => p.itemModelId == itemId);
            if (iteminfo == null)
            {
                return;
            }
            CheckRedPoint();
        }

        private void OnCoinChanged(E_CoinType e_CoinType, int old, int now)
        {
            if (LuckCatData == null)
            {
                return;
            }
            // The coin type is mapped to its item id so it can be compared with cost item model
            // ids.
            int coinId = CTools.GetCurrencyId(e_CoinType);
            ItemInfo iteminfo = LuckCatData.costItem.Find(p => p.itemModelId == coinId);
            if (iteminfo == null)
            {
                return;
            }
            CheckRedPoint();
        }
    }
}
