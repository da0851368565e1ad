/*
 * Keeps the client-side state of several time-limited activities: direct-purchase offers, the
 * celebration and fireworks activity, the Ylylcd card activity, a treasure-map puzzle, egg
 * smashing, and a returning-player program. The Send and Request methods build a protocol message
 * and pass it to ATPackage for the game connection, and the private Handler methods take the
 * server's replies. Each reply is stored in a lazily created info object, such as
 * FireworkCelebrationInfo, YlylcdInfo, TreasureMapInfo, SmashEggsInfo or BackflowReturnInfo. The
 * handler then recomputes that activity's red-point flag through LogicRedPoint and raises a C#
 * event so open UI logic can redraw. Open and close messages switch main-function entries through
 * SetMainFunctionState. Paid items do not send a message; they go through MoudlePlay.ChargePay
 * with a recharge id.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;
using UnityEngine;
using RENLABEX;
using RENLABEX.Ui;
using RENLABEX.Net;
using RENLABEX.Data;
using message;
using RENLABEX.Game;
using static Config;

namespace RENLABEX.Game
{
    public partial class CLogicOperateActivity : CLogicBase
    {
        //直购活动
        //比较函数
        int SortDirectPurchasingData(DirectPurchasingData a, DirectPurchasingData b)
        {
            // Comparison for sorting direct-purchase offers, returning -1 when a should come
            // first. The sold-out check picks a branch, but every branch compares nSort the same
            // way, so the order is plain descending nSort. For example, nSort 5 against 3 returns
            // -1 and puts the 5 first; equal nSort returns 0.
            if (a.IsSellOut() != b.IsSellOut())
            {
                if (!a.IsSellOut())
                {
                    if (a.nSort > b.nSort)
                        return -1;
                    else if (a.nSort < b.nSort)
                        return 1;
                    return 0;
                }
                else
                {
                    if (a.nSort > b.nSort)
                        return -1;
                    else if (a.nSort < b.nSort)
                        return 1;
                    return 0;
                }
            }
            else
            {
                if (a.nSort > b.nSort)
                    return -1;
                else if (a.nSort < b.nSort)
                    return 1;
                return 0;
            }
        }

        //服务器返回
        void OnBuyDirectSellResult(SBuyDirectSellResultMsg10003 msg)
        {
            // Forwards the server's purchase verdict and recharge id to subscribers, who may pass
            // them on to OnDirectPurchasingResult. Nothing is raised when there are no
            // subscribers.
            if (EventRecieveDirectPurchasingResultNotify != null)
            {
                EventRecieveDirectPurchasingResultNotify(msg.result, msg.rechargeId);
            }
        }
        void OnUpdateDirectSellResult(SUpdateDirectSellMsg10004 msg)
        {
            // Wraps the server's updated offer in a fresh DirectPurchasingData, which either
            // replaces the cached entry with the same nID or causes that entry to be removed.
            DirectPurchasingData data = new DirectPurchasingData(msg.info);

            bool bRemove = false;

            // Only time-limited offers can be removed here. Offers without a time limit always
            // take the replace branch below.
            if (data.bTimeLimit)
            {
                bool bInTime = false;
                System.DateTime curTime = CTools.ConvertIntMsDateTime(CGameMaster.Instance.CurServerTimeMS);
                // nEndTime is multiplied by 1000L, which treats it as seconds and converts it to
                // milliseconds as a long, so large timestamps do not overflow int arithmetic
                // before the conversion.
                System.DateTime endTime = CTools.ConvertIntMsDateTime(data.nEndTime * 1000L);
                // GetTheTimeLeftBetweenTwoPoint writes its result into bInTime through the ref
                // argument. Removal below depends on that flag.
                CTools.GetTheTimeLeftBetweenTwoPoint(curTime, endTime, ref bInTime);

                //是否在次数限制内
                bool bHaveTimes = (data.nMaxBuyTimes == -1) || (data.nMaxBuyTimes - data.nCurrBuyTimes > 0);

                // A limit of -1 means unlimited, so such an offer never runs out of times.
                // Example: with max 3 and current 3, the remainder is 0, which is not greater than
                // 0, so bHaveTimes is false and the offer is removed.
                bRemove = bInTime || (!bHaveTimes);
            }

            if (bRemove)
            {
                // Removes only the first entry with a matching nID. If no entry matches, the list
                // is left unchanged.
                for (int nIndex = 0; nIndex < ltDirectPurchasingData.Count; nIndex++)
                {
                    if (data.nID == ltDirectPurchasingData[nIndex].nID)
                    {
                        ltDirectPurchasingData.RemoveAt(nIndex);
                        break;
                    }
                }
            }
            else
            {
                // Replaces an existing entry in place, keeping its position in the list. An offer
                // whose nID is not already in the list is not added here.
                for (int nIndex = 0; nIndex < ltDirectPurchasingData.Count; nIndex++)
                {
                    if (data.nID == ltDirectPurchasingData[nIndex].nID)
                    {
                        ltDirectPurchasingData[nIndex] = data;
                        break;
                    }
                }
            }

            if (EventRecieveUpdateDirectPurchasing != null)
            {
                // Subscribers are told whether the update removed an entry or replaced one, so
                // they can choose between rebuilding and refreshing.
                EventRecieveUpdateDirectPurchasing(bRemove);
            }

        }
        //发送命令
        public void SendGetDirectSellInfo()
        {

            CGetDirectSellInfoMsg10000 msg = new CGetDirectSellInfoMsg10000();
            ATPackage.Instance.SendToServer(msg, moudlePlay.Master.NetGame);

        }
        public void SendBuyDirectSellMsg(int nID)
        {
            CBuyDirectSellMsg10002 msg = new CBuyDirectSellMsg10002();
            msg.id = nID;
            ATPackage.Instance.SendToServer(msg, moudlePlay.Master.NetGame);
        }
        public void OnDirectPurchasingResult(bool bResult, int nRechargeId)
        {
            if (bResult)
            {
                // Payment starts only after the server has accepted the purchase. A false result
                // does nothing.
                CGameMaster.Instance.MoudlePlay.ChargePay(nRechargeId, 0, E_RechargeType.RechargeOne, 0, 0);
            }
        }

        #region 先到先得
        /// <summary>
        /// Each UI logic and info object in this region is created on first access through its
        /// property, with the shared moudlePlay, and is then reused for later accesses.
        /// </summary>
        private UiFireworkCelebrationLogic m_celebrationLogic = null;
        public UiFireworkCelebrationLogic CelebrationLogic
        {
            get
            {
                if (null == m_celebrationLogic)
                {
                    m_celebrationLogic = new UiFireworkCelebrationLogic(this.moudlePlay);
                }
                return m_celebrationLogic;
            }
        }

        private UiCelebrationRankLogic m_celebrationRankLogic = null;
        public UiCelebrationRankLogic CelebrationRankLogic
        {
            get
            {
                if (null == m_celebrationRankLogic)
                {
                    m_celebrationRankLogic = new UiCelebrationRankLogic(this.moudlePlay);
                }
                return m_celebrationRankLogic;
            }
        }

        private UiCelebrationGetMulitItemLogic m_celebrationGetMutiItemLogic = null;
        public UiCelebrationGetMulitItemLogic CelebrationGetMutiItemLogic
        {
            get
            {
                if (null == m_celebrationGetMutiItemLogic)
                {
                    m_celebrationGetMutiItemLogic = new UiCelebrationGetMulitItemLogic(this.moudlePlay);
                }
                return m_celebrationGetMutiItemLogic;
            }
        }

        private UiCelebrationShowPropListLogic m_celebrationShowPropListLogic = null;
        public UiCelebrationShowPropListLogic CelebrationShowPropListLogic
        {
            get
            {
                if (null == m_celebrationShowPropListLogic)
                {
                    m_celebrationShowPropListLogic = new UiCelebrationShowPropListLogic(this.moudlePlay);
                }
                return m_celebrationShowPropListLogic;
            }
        }

        /// <summary>
        /// Set to true by the celebration info reply and to false by the close message. It is not
        /// changed anywhere else in this class.
        /// </summary>
        private bool m_bIsCelebrationOpen = false;
        public bool IsCelebrationOpen
        {
            get
            {
                return m_bIsCelebrationOpen;
            }
        }

        /// <summary>
        /// Stays null until the first celebration info reply arrives, so callers have to check for
        /// null, as IsCelebrationBossRefreshOpen does.
        /// </summary>
        private Dictionary<int, bool> m_dicCeleToggleActive;
        /// <summary>
        ///激活的页签<类型(7日，欢乐，累计，等级)，是否激活>
        /// </summary>
        public Dictionary<int,bool> DicCeleToggleActive
        {
            get
            {
                return m_dicCeleToggleActive;
            }
        }

        private CFireworkCelebrationInfo m_fireworkCelebrationInfo = null;
        public CFireworkCelebrationInfo FireworkCelebrationInfo
        {
            get
            {
                if (null == m_fireworkCelebrationInfo)
                {
                    m_fireworkCelebrationInfo = new CFireworkCelebrationInfo();
                }

                return m_fireworkCelebrationInfo;
            }
        }

        public bool IsCelebrationBossRefreshOpen
        {
            get
            {
                // Key 6 is filled from msg.cele7 in HandleSServerCelebrationMsg.
                int toggleindex = 6;//“刷新boss”页签index为6
                // True only if the activity is open, the dictionary exists and key 6 is present
                // and true, and the boss-refresh end time is still later than the current server
                // time in milliseconds.
                return IsCelebrationOpen && DicCeleToggleActive != null && DicCeleToggleActive.ContainsKey(toggleindex) && DicCeleToggleActive[toggleindex] && FireworkCelebrationInfo.CelebrationBossRefreshInfo.ActivityEndTime > CGameMaster.Instance.CurServerTimeMS;
            }
        }

        private void ChangeCelebrationGiftRedPoint(bool _bshow)
        {
            this.moudlePlay.LogicRedPoint.ChangeRedPointState(RedPointFunctionType.CelebrationRevelry, _bshow);
        }
        private void ChangeCelebrationAccumulativePurchaseRedPoint(bool _bshow)
        {
            this.moudlePlay.LogicRedPoint.ChangeRedPointState(RedPointFunctionType.CelebrationAccumulativePurchase, _bshow);
        }
        private void ChangeCelebrationGradeRedPoint(bool _bshow)
        {
            this.moudlePlay.LogicRedPoint.ChangeRedPointState(RedPointFunctionType.CelebrationGrade, _bshow);
        }
        private void RefreshRedPoint()
        {
            // Each info section's SetRedPointState result decides whether its own red point is
            // lit. The three sections are evaluated independently.
            ChangeCelebrationGiftRedPoint(FireworkCelebrationInfo.CelebrationGiftInfo.SetRedPointState());
            ChangeCelebrationAccumulativePurchaseRedPoint(FireworkCelebrationInfo.CelebrationAccumulativePurchaseInfo.SetRedPointState());
            ChangeCelebrationGradeRedPoint(FireworkCelebrationInfo.CelebrationGradeInfo.SetRedPointState());
        }


        //同步先到先得的信息
        public void RequestCelebrationInfo()
        {
            CRequestCeleInfoMsg10005 msg = new CRequestCeleInfoMsg10005();
            ATPackage.Instance.SendToServer(msg, moudlePlay.Master.NetGame);
        }
        private void HandleSServerCelebrationMsg(SCeleInfoResultMsg10006 msg)
        {
            // Marks the activity as open before the data is stored, so listeners of
            // EventCelebrationInfoRefresh already see IsCelebrationOpen as true.
            m_bIsCelebrationOpen = true;
            SetMainFunctionState(79000218, true);

            if (null == m_dicCeleToggleActive)
            {
                m_dicCeleToggleActive = new Dictionary<int, bool>();
            }
            // The dictionary is cleared first because Dictionary.Add throws when a key already
            // exists, and this handler can run more than once.
            m_dicCeleToggleActive.Clear();
            // Keys 0 to 6 map to cele1 through cele7. A tab counts as active only when the server
            // sent that section, so a null section makes its tab inactive.
            m_dicCeleToggleActive.Add(0, null != msg.cele1);
            m_dicCeleToggleActive.Add(1, null != msg.cele2);
            m_dicCeleToggleActive.Add(2, null != msg.cele3);
            m_dicCeleToggleActive.Add(3, null != msg.cele4);
            m_dicCeleToggleActive.Add(4, null != msg.cele5);
            m_dicCeleToggleActive.Add(5, null != msg.cele6);
            m_dicCeleToggleActive.Add(6, null != msg.cele7);

            // The stored data is updated before the red points are recomputed, so the red points
            // read the new values.
            FireworkCelebrationInfo.SetInfo(msg);
            RefreshRedPoint();
            if (null != EventCelebrationInfoRefresh)
            {
                EventCelebrationInfoRefresh();
            }
        }

        //领取7日现在的打开奖励协议
        public void RequestGetCele1Award()
        {
            RENLABEX.Net.ATPackage.Instance.SendToServer(new CGetCele1AwardMsg10007(), moudlePlay.Master.NetGame);
        }
        private void HandlerSUpdateCele1Msg10008(SUpdateCele1Msg10008 msg)
        {
            // Replaces only the cele1 section. The red points are recomputed because the
            // celebration red points are derived from this stored data.
            FireworkCelebrationInfo.SetInfo(msg.cele1);
            RefreshRedPoint();
            if (null != EventCele1InfoRefresh)
            {
                EventCele1InfoRefresh();
            }
        }

        public void RequestOpenFireWorks(int num)
        {
            COpenFireWorksMsg10009 msg = new COpenFireWorksMsg10009();
            msg.num = num;
            ATPackage.Instance.SendToServer(msg, moudlePlay.Master.NetGame);
        }
        public void RequestOpenFireWorks99(int recharge)
        {
            // Unlike RequestOpenFireWorks, this sends no activity message; it starts a recharge
            // payment for the given recharge id.
            CGameMaster.Instance.MoudlePlay.ChargePay(recharge, 0, E_RechargeType.RechargeOne, 0, 0);
        }
        public void RequestRechargeRewardMsg(int id)
        {
            CRechargeRewardMsg10011 msg = new CRechargeRewardMsg10011();
            msg.id = id;
            ATPackage.Instance.SendToServer(msg, moudlePlay.Master.NetGame);
        }
        private void HandlerSRechargeRewardResultMsg10012(SRechargeRewardResultMsg10012 msg)
        {
            // Stores the updated accumulated-recharge info and passes the same payload to
            // EventAccumRechargeSuccess, so the UI can show what changed.
            FireworkCelebrationInfo.SetInfo(msg.infos);
            RefreshRedPoint();
            if (null != EventAccumRechargeSuccess)
            {
                EventAccumRechargeSuccess(msg.infos);
            }
        }

        public void RequestGradeRewardMsg(int id)
        {
            CReqIntegralRewardMsg10013 msg = new CReqIntegralRewardMsg10013();
            msg.id = id;
            ATPackage.Instance.SendToServer(msg, moudlePlay.Master.NetGame);
        }

        private void HandlerSReqIntegralRewardResultMsg10019(SReqIntegralRewardResultMsg10019 msg)
        {
            // Stores the grade reward configuration and hands the same data to subscribers once
            // the red points are up to date.
            FireworkCelebrationInfo.SetInfo(msg.configInfo);
            RefreshRedPoint();
            if (null != EventGetGradeRewardSuccess)
            {
                EventGetGradeRewardSuccess(msg.configInfo);
            }
        }

        private void HandlerSupdateCele2Msg10020(SupdateCele2Msg10020 msg)
        {
            // This handler and the cele3 handler store their section and raise their event without
            // calling RefreshRedPoint, unlike the cele1, cele4 and cele5 handlers.
            FireworkCelebrationInfo.SetInfo(msg.cele2);
            if (null != EventCele2InfoRefresh)
            {
                EventCele2InfoRefresh();
            }
        }
        private void HandlerSUpdateCele3Msg10014(SUpdateCele3Msg10014 msg)
        {
            FireworkCelebrationInfo.SetInfo(msg.cele3);
            if (null != EventCele3InfoRefresh)
            {
                EventCele3InfoRefresh();
            }
       }
        private void HandlerSUpdateCele4Msg10015(SUpdateCele4Msg10015 msg)
        {
            FireworkCelebrationInfo.SetInfo(msg.cele4);
            RefreshRedPoint();
            if (null != EventCele4InfoRefresh)
            {
                EventCele4InfoRefresh();
            }
        }

        private void HandlerSUpdateCele5Msg10016(SUpdateCele5Msg10016 msg)
        {
            FireworkCelebrationInfo.SetInfo(msg.cele5);
            RefreshRedPoint();
            if (null != EventCele5InfoRefresh)
            {
                EventCele5InfoRefresh();
            }
        }

        private void HandlerSCloseCeleActMsg10017(SCloseCeleActMsg10017 msg)
        {
            // Clears the open flag and hides main function entry 79000218. The cached info and the
            // toggle dictionary are kept as they are.
            m_bIsCelebrationOpen = false;
            CGameMaster.Instance.MoudlePlay.LogicUi.GetMainFuncinfo(79000218);
            this.SetMainFunctionState(79000218, false);
            if (null != EventCloseCelebration)
            {
                EventCloseCelebration();
            }
        }

        private void HandlerSFireWorksRewardListMsg10018(SFireWorksRewardListMsg10018 msg)
        {
            //转换
            List<UiGetMulit_ItemLogic.TheItemInfo> ltInfo = new List<UiGetMulit_ItemLogic.TheItemInfo>();
            // Converts the server's reward items into the item-info type used by the multi-item
            // display, mapping isbind to isLock and keeping the server's order.
            for (int index = 0; index < msg.itemList.Count; index++)
            {
                UiGetMulit_ItemLogic.TheItemInfo info = new UiGetMulit_ItemLogic.TheItemInfo();
                info.ItemID = msg.itemList[index].itemId;
                info.num = msg.itemList[index].num;
                info.isLock = msg.itemList[index].isbind;
                ltInfo.Add(info);
            }
            // Accessing CelebrationGetMutiItemLogic creates the logic if needed, so the reward
            // popup opens even if it was never shown before.
            CelebrationGetMutiItemLogic.Open(ltInfo);
        }

        #endregion 先到先得

        #region 元宵灯谜场
        private UiYlylcdLogic m_YlylcdLogic;
        public UiYlylcdLogic YlylcdLogic
        {
            get
            {
                if (null == m_YlylcdLogic)
                {
                    m_YlylcdLogic = new UiYlylcdLogic(moudlePlay);
                }
                return m_YlylcdLogic;
            }
        }

        private UiYlylcdResultLogic m_YlylcdResultLogic;
        public UiYlylcdResultLogic YlylcdResultLogic
        {
            get
            {
                if (null == m_YlylcdResultLogic)
                {
                    m_YlylcdResultLogic = new UiYlylcdResultLogic(moudlePlay);
                }
                return m_YlylcdResultLogic;
            }
        }

        private CYlylcdInfo m_YlylcdInfo;
        public CYlylcdInfo YlylcdInfo
        {
            get
            {
                if (null == m_YlylcdInfo)
                {
                    m_YlylcdInfo = new CYlylcdInfo();
                }
                return m_YlylcdInfo;
            }
        }
        // 卡牌使用后的回调
        private void SetDrawCardUpdateListener()
        {
            // 监听背包更新  使用后会更新背包
            moudlePlay.ItemLogic.EventOnBagUpdate -= OnBagUpdate;
            // Removing the handler before adding it keeps it subscribed only once, however often
            // this method is called, so OnBagUpdate does not run twice for one bag change.
            moudlePlay.ItemLogic.EventOnBagUpdate += OnBagUpdate;
        }

        private void OnBagUpdate(CBagInfo bagInfo, E_BagUpdateType eType)
        {
            // Any bag change recomputes the Ylylcd red point, because holding the card item is one
            // of its conditions.
            SetYlylcdRedPoint();
        }

        private void SetYlylcdRedPoint()
        {
            bool bShow = false;
            // Reads the backing field, not the property, so a bag update before any Ylylcd data
            // arrives does not create an empty info object. In that case the red point is turned
            // off.
            if (null != m_YlylcdInfo)
            {
                // First condition: in settle state with an owner reward that has not been claimed
                // yet.
                if (YlylcdInfo.YlylcdState == CYlylcdInfo.E_YlylcdState.SettleState && null != YlylcdInfo.OwnerRewardInfo && !YlylcdInfo.OwnerRewardInfo.BIsGet)
                {
                    bShow = true;
                }
                // Second condition: holding at least one of item 50002000 while the use count is
                // below the maximum. For example, 2 uses out of 3 with one card in the bag lights
                // the red point.
                if (moudlePlay.ItemLogic.GetItemCount(50002000) > 0 && YlylcdInfo.UseCardNum < YlylcdInfo.UseCardMaxNum)
                {
                    bShow = true;
                }
            }
            this.moudlePlay.LogicRedPoint.ChangeRedPointState(RedPointFunctionType.Ylylcd, bShow);
        }

        /// <summary>
        /// 请求元宵灯谜场信息
        /// </summary>
        public void RequestYlylcdInfo()
        {
            CGetLuckCarAllInfoMsg10028 msg = new CGetLuckCarAllInfoMsg10028();
            RENLABEX.Net.ATPackage.Instance.SendToServer(msg, moudlePlay.Master.NetGame); ;
        }
        private void HandlerSAllLuckCarInfoToCMsg10029(SAllLuckCarInfoToCMsg10029 msg)
        {
            // Data and red point are updated even on a battle server, but the UI work below is
            // skipped there.
            YlylcdInfo.SetUp(msg);
            SetYlylcdRedPoint();

            if (moudlePlay.bInBattleServer)
            {
                return;
            }

            // toFace asks the client to open the Ylylcd window directly. Otherwise only the
            // refresh event is raised for a window that is already open.
            if (msg.toFace)
            {
                YlylcdLogic._RealOpen();
            }
            else
            {
                if (null != EventYlylcdInfoRefresh)
                {
                    EventYlylcdInfoRefresh();
                }
            }

        }
        /// <summary>
        /// 请求使用灯谜卡
        /// </summary>
        public void SendUseYlylcdCardMsg(int itemId, int count)
        {
            CUseLuckCarCardMsg10030 msg = new CUseLuckCarCardMsg10030();
            msg.itemId = itemId;
            msg.useNum = count;
            RENLABEX.Net.ATPackage.Instance.SendToServer(msg, moudlePlay.Master.NetGame); ;
        }
        private void HandlerSUseLCardResultMsg10031(SUseLCardResultMsg10031 msg)
        {
            // A failed card use leaves the stored data and the red point unchanged and raises no
            // callback.
            if (msg.result)
            {
                // Only the used count from the reply is applied to the stored data, and the red
                // point is then re-evaluated, since the use count is part of it.
                YlylcdInfo.SetUp(msg.usedNum);
                SetYlylcdRedPoint();
                if (null != EventUseDrawCardCallBack)
                {
                    EventUseDrawCardCallBack();
                }
            }
        }

        public void SendGetYlylcdRewardMsg()
        {
            CGetLuckCarRewardMsg10032 msg = new CGetLuckCarRewardMsg10032();
            msg.id = YlylcdInfo.CurId;
            // OwnerRewardInfo is dereferenced here, so it must have been set by an earlier info
            // reply before this is called.
            msg.index = YlylcdInfo.OwnerRewardInfo.Index;
            RENLABEX.Net.ATPackage.Instance.SendToServer(msg, moudlePlay.Master.NetGame); ;
        }
        private void HandlerSGetLuckCarRewardResultMsg10033(SGetLuckCarRewardResultMsg10033 msg)
        {
            // Only result 1 counts as success. Any other value leaves the state unchanged and
            // raises no event.
            if (msg.result == 1)
            {
                YlylcdInfo.SetUp();
                SetYlylcdRedPoint();

                if (null != EventGetRewardCallBack)
                {
                    EventGetRewardCallBack();
                }
            }
        }
        #endregion 元宵灯谜场

        #region 探宝地图
        UiTreasureMapLogic m_treasureMapLogic;
        public UiTreasureMapLogic TreasureMapLogic
        {
            get
            {
                if (m_treasureMapLogic == null)
                    m_treasureMapLogic = new UiTreasureMapLogic(moudlePlay);
                return m_treasureMapLogic;
            }
        }
        private CTreasureMapInfo m_treasureMapInfo;
        public CTreasureMapInfo TreasureMapInfo
        {
            get
            {
                if (null == m_treasureMapInfo)
                {
                    m_treasureMapInfo = new CTreasureMapInfo();
                }
                return m_treasureMapInfo;
            }
        }
        /// <summary>
        /// 探宝地图信息请求
        /// </summary>
        public void RequestTreasureMapInfo()
        {
            CGetTreasureAllInfoMsg20001 msg = new CGetTreasureAllInfoMsg20001();
            RENLABEX.Net.ATPackage.Instance.SendToServer(msg, moudlePlay.Master.NetGame); ;
        }
        private void HandlerSTreasureInfoResultMsg20002(STreasureInfoResultMsg20002 msg)
        {
            // Shows main function entry 79000227 whenever the treasure-map info arrives.
            this.SetMainFunctionState(79000227, true);
            if (EventTreasureInfoRefresh != null)
                TreasureMapInfo.SetUp(msg);

            // The red point compares only the two list lengths. For example, 9 of 9 pieces lights
            // it, while 8 of 9 clears it.
            if (msg.allDebrisList.Count == msg.currDebrisList.Count)
            {
                moudlePlay.LogicRedPoint.ChangeRedPointState(RedPointFunctionType.TreasureMap, true);
            }
            else
            {
                moudlePlay.LogicRedPoint.ChangeRedPointState(RedPointFunctionType.TreasureMap, false);
            }
            if (null != EventTreasureInfoRefresh)
            {
                EventTreasureInfoRefresh();
            }
        }

        /// <summary>
        /// 获得离岸的领取奖励
        /// </summary>
        public void RequestGetRecoverReward()
        {
            CGetLastRewardMsg20005 msg = new CGetLastRewardMsg20005();
            RENLABEX.Net.ATPackage.Instance.SendToServer(msg, moudlePlay.Master.NetGame); ;
        }

        /// <summary>
        /// 兑换拼图
        /// </summary>
        /// <param name="itemId"></param>
        /// <param name="index"></param>
        public void RequeseUsePuzzleDebris(int itemId,int index)
        {
            CUsePuzzleDebrisMsg20003 msg = new CUsePuzzleDebrisMsg20003();
            msg.itemId = itemId;
            msg.indexId = index;
            RENLABEX.Net.ATPackage.Instance.SendToServer(msg, moudlePlay.Master.NetGame); ;
        }
        private void HandlerSUsePuzzleDebrisResultMsg20004(message.SUsePuzzleDebrisResultMsg20004 msg)
        {
            // The exchange reply carries the full debris lists, so the stored info is replaced and
            // the red point is recomputed by the same length comparison.
            TreasureMapInfo.SetUp(msg);

            if (msg.allDebrisList.Count == msg.currDebrisList.Count)
            {
                moudlePlay.LogicRedPoint.ChangeRedPointState(RedPointFunctionType.TreasureMap, true);
            }
            else
            {
                moudlePlay.LogicRedPoint.ChangeRedPointState(RedPointFunctionType.TreasureMap, false);
            }
            if (null != EventTreasureInfoRefresh)
            {
                EventTreasureInfoRefresh();
            }
        }
        private void HandlerSCloseTreasureMapMsg20007(SCloseTreasureMapMsg20007 msg)
        {
            SetMainFunctionState(79000227, false);
            // Uses the backing field so that closing the activity does not create a UI logic that
            // was never opened.
            if (null != m_treasureMapLogic)
            {
                m_treasureMapLogic.Close();
            }
        }
        #endregion

        #region 砸金蛋

        UiSmashEggsLogic m_smashEggsLogic;
        public UiSmashEggsLogic SmashEggsLogic
        {
            get
            {
                if (null == m_smashEggsLogic)
                {
                    m_smashEggsLogic = new UiSmashEggsLogic(moudlePlay);
                }

                return m_smashEggsLogic;
            }
        }

        private UiSmashEggSubdueLogic m_smashEggSubdueLogic;
        public UiSmashEggSubdueLogic SmashEggSubdueLogic
        {
            get
            {
                if (null == m_smashEggSubdueLogic)
                {
                    m_smashEggSubdueLogic = new UiSmashEggSubdueLogic(moudlePlay);
                }

                return m_smashEggSubdueLogic;
            }
        }

        private CSmashEggsInfo m_smashEggsInfo;
        public CSmashEggsInfo SmashEggsInfo
        {
            get
            {
                if (null == m_smashEggsInfo)
                {
                    m_smashEggsInfo = new CSmashEggsInfo();
                }
                return m_smashEggsInfo;
            }
        }

        private void SetSmashEggRedPoint()
        {
            bool bShow = false;
            // Lit when any exchange box is already reachable and not yet received. For example,
            // with 120 points, an unreceived box needing 100 lights the red point. The loop stops
            // at the first such box.
            for (int i = 0; i < SmashEggsInfo.LtExchangeBox.Count; i++)
            {
                if (!SmashEggsInfo.LtRewardReceived.Contains(SmashEggsInfo.LtExchangeBox[i].nId) && SmashEggsInfo.LtExchangeBox[i].trigger_integral <= SmashEggsInfo.CurrPointCount)
                {
                    bShow = true;
                    break;
                }
            }
            moudlePlay.LogicRedPoint.ChangeRedPointState(RedPointFunctionType.SmashEgg, bShow);
        }

        /// <summary>
        /// 砸金蛋信息请求
        /// </summary>
        public void RequestSmashEggInfo()
        {
            CGetSmashEggAllInfoMsg20008 msg = new CGetSmashEggAllInfoMsg20008();
            RENLABEX.Net.ATPackage.Instance.SendToServer(msg, moudlePlay.Master.NetGame); ;
        }

        private void HandlerSEmashEggStaticInfoMsg20015(message.SEmashEggStaticInfoMsg20015 msg)
        {
            // Stores the static part of the egg activity. It does not touch the red point or raise
            // an event.
            SmashEggsInfo.SetUp(msg);
        }

        private void HandlerSmashEggAllInfoMsg20009(SSmashEggAllInfoMsg20009 msg)
        {
            // Shows main function entry 79000231 and stores the full state before the red point
            // check, because that check reads the boxes, the received ids and the points.
            SetMainFunctionState(79000231, true);
            SmashEggsInfo.SetUp(msg);
            SetSmashEggRedPoint();

            if (null != EventSmashEggInfoRefresh)
            {
                EventSmashEggInfoRefresh();
            }
        }

        /// <summary>
        /// 请求砸金蛋
        /// </summary>
        public void RequestSmashEggMsg(int type, int index,bool bAutoBuy)
        {
            CSmashEggMsg20013 msg = new CSmashEggMsg20013();
            msg.type = type;
            msg.index = index;
            msg.isAuto = bAutoBuy;
            RENLABEX.Net.ATPackage.Instance.SendToServer(msg, moudlePlay.Master.NetGame); ;
        }
        private void HandlerSUpdateEggInfoMsg20011(SUpdateEggInfoMsg20011 msg)
        {
            List<IdAndIntValue> ltInfo = new List<IdAndIntValue>();
            // Converts the reward entries into id and count pairs for the smash callback, in the
            // server's order.
            for (int i = 0; i < msg.reward.Count; i++)
            {
                IdAndIntValue info = new IdAndIntValue();
                info.nID = msg.reward[i].itemModelId;
                info.nValue = msg.reward[i].itemNum;
                ltInfo.Add(info);
            }
            // The smash callback runs only when at least one egg is listed. It runs before
            // SmashEggsInfo.SetUp, so its handlers still see the previous stored state.
            if (null != EventSmashEggCallBack && msg.eggList.Count > 0)
            {
                List<int> eggIndex = new List<int>();
                for (int i = 0; i < msg.eggList.Count; i++)
                {
                    eggIndex.Add(msg.eggList[i].index);
                }
                EventSmashEggCallBack(ltInfo,eggIndex);
            }
            // The score and the red point are updated after the callback, and then
            // EventUpdateScore is raised whether or not any egg was listed.
            SmashEggsInfo.SetUp(msg);
            SetSmashEggRedPoint();
            if (null != EventUpdateScore)
            {
                EventUpdateScore();
            }
        }
        /// <summary>
        /// 请求刷新蛋
        /// </summary>
        public void RequestRefreshEggMsg(bool bAuto)
        {
            CUseUpdateCardToEggMsg20012 msg = new CUseUpdateCardToEggMsg20012();
            msg.isAuto = bAuto;
            RENLABEX.Net.ATPackage.Instance.SendToServer(msg, moudlePlay.Master.NetGame); ;
        }
        private void HandlerSUseUpdateCardResultMsg20016(message.SUseUpdateCardResultMsg20016 msg)
        {
            SmashEggsInfo.SetUp(msg);
            if (null != EventRefershEggsCallBack)
            {
                EventRefershEggsCallBack();
            }
        }

        private void HandlerSReceiveEggPointReward20010(message.SReceiveEggPointReward20010 msg)
        {
            // The reply is stored whatever its rst value. Only the UI refresh depends on success.
            SmashEggsInfo.SetUp(msg);
            if (0 == msg.rst)
            {
                // The SmashEggsLogic property creates the logic when needed, so this branch always
                // runs and refreshes the box display.
                if (null != SmashEggsLogic)
                {
                    SmashEggsLogic.SetBoxInfo();
                    SetSmashEggRedPoint();
                }
            }
            else
            {
                // A non-zero rst shows notice 90161184 and leaves the red point as it was.
                moudlePlay.ShowNotice(90161184);
            }
        }

        public void GetAllEggInfo(int type)
        {
            CGetAllEggInfoMsg20017 msg = new CGetAllEggInfoMsg20017();
            msg.type = type;
            ATPackage.Instance.SendToServer(msg, moudlePlay.Master.NetGame);
        }
        /// <summary>
        /// 查清更新记录信息
        /// </summary>
        public void RequestSmashEggUpdateLogInfo()
        {
            CGetSmashEggLogListMsg20023 msg = new CGetSmashEggLogListMsg20023();
            RENLABEX.Net.ATPackage.Instance.SendToServer(msg, moudlePlay.Master.NetGame); ;
        }
        private void HandlerSGetSmashEggLogListResultMsg20024(message.SGetSmashEggLogListResultMsg20024 msg)
        {
            SmashEggsInfo.SetUp(msg);
            if (null != EventUpdateLog)
            {
                EventUpdateLog();
            }
        }

        private void HandlerSCloseSmashEggMsg20014(SCloseSmashEggMsg20014 msg)
        {
            SetMainFunctionState(79000231, false);
            // Closes the egg window only if it was created earlier, so no logic is instantiated
            // just to close it.
            if (null != m_smashEggsLogic)
            {
                m_smashEggsLogic.Close();
            }
        }
        #endregion

        #region 玩家回流老友回归
        UiBackflowActivityLogic m_uiBackflowActivityLogic;
        public UiBackflowActivityLogic UIBackflowActivityLogic
        {
            get
            {
                if (null == m_uiBackflowActivityLogic)
                {
                    m_uiBackflowActivityLogic = new UiBackflowActivityLogic(moudlePlay);
                }

                return m_uiBackflowActivityLogic;
            }
        }

        UiPlayerReturnLogic m_uiPlayerReturnLogic;
        public UiPlayerReturnLogic UIPlayerReturnLogic
        {
            get
            {
                if (null == m_uiPlayerReturnLogic)
                {
                    m_uiPlayerReturnLogic = new UiPlayerReturnLogic(moudlePlay);
                }

                return m_uiPlayerReturnLogic;
            }
        }

        UiRecallFriendLogic m_uiRecallFriendLogic;
        public UiRecallFriendLogic UIRecallFriendLogic
        {
            get
            {
                if (null == m_uiRecallFriendLogic)
                {
                    m_uiRecallFriendLogic = new UiRecallFriendLogic(moudlePlay);
                }

                return m_uiRecallFriendLogic;
            }
        }

        CBackflowReturnInfo m_backflowReturnInfo = null;
        public CBackflowReturnInfo BackflowReturnInfo
        {
            get
            {
                if (null == m_backflowReturnInfo)
                {
                    m_backflowReturnInfo = new CBackflowReturnInfo();
                }

                return m_backflowReturnInfo;
            }
        }

        public void RequestBackflowInfo(int type)
        {
            CGetReturnInfoMsg20040 msg = new CGetReturnInfoMsg20040();
            msg.type = type;
            ATPackage.Instance.SendToServer(msg, moudlePlay.Master.NetGame);
        }

        private void HandlerSReturnRewardInfoMsg20041(SReturnRewardInfoMsg20041 msg)
        {
            // The stored reward info is updated before the event and the red point, so both read
            // the new state.
            this.BackflowReturnInfo.SetUp(msg);

            if (null != EventRefreshReturnUI)
            {
                EventRefreshReturnUI();
            }

            SetBackflowActivityRedPoint();

            //策划要求等老朋友分页的协议返回后才开启
            if (!this.UIPlayerReturnLogic.IsShowing)
            {
                if (this.UIBackflowActivityLogic.IsShowing)
                {
                    this.UIPlayerReturnLogic.Open();
                }
            }
        }

        private void HandlerSReturnTaskInfoMsg20042(SReturnTaskInfoMsg20042 msg)
        {
            // Stores the recall task info and then notifies listeners, re-evaluates the red point,
            // and opens the recall-friend page under the same conditions as the return page.
            this.BackflowReturnInfo.SetUp(msg);

            if (null != EventUpdateRecallInfo)
            {
                EventUpdateRecallInfo();
            }

            SetBackflowActivityRedPoint();

            //策划要求等老朋友分页的协议返回后才开启
            if (!this.UIRecallFriendLogic.IsShowing)
            {
                if (this.UIBackflowActivityLogic.IsShowing)
                {
                    this.UIRecallFriendLogic.Open();
                }
            }
        }

        public void RequestReceiveReturnReward(int id)
        {
            CReceiveReturnRewardMsg20043 msg = new CReceiveReturnRewardMsg20043();

            //请求领取回流奖励
            msg.id = id;
            ATPackage.Instance.SendToServer(msg, moudlePlay.Master.NetGame);
        }
        private void HandlerSReceiveReturnRewardResultMsg20044(SReceiveReturnRewardResultMsg20044 msg)
        {
        }

        public void RequestPurchaseReturnGift()
        {
            // The exclusive gift is bought through a recharge payment using the recharge id stored
            // in BackflowReturnInfo, so the info must have been received before this is called.
            CGameMaster.Instance.MoudlePlay.ChargePay(BackflowReturnInfo.ExclusiveGiftRechargeId, 0, E_RechargeType.RechargeOne, 0, 0);
        }

        public void RequestUseOtherReturnCode(string code)
        {
            CUseOtherReturnCodeMsg20047 msg = new CUseOtherReturnCodeMsg20047();
            msg.otherCode = code;
            ATPackage.Instance.SendToServer(msg, moudlePlay.Master.NetGame);
        }

        private void HandlerSUseOtherReturnCodeResultMsg20048(SUseOtherReturnCodeResultMsg20048 msg)
        {
            // On success, SetUp is called with no arguments and the bind callback is raised. A
            // failed code use changes nothing and raises nothing.
            if (msg.result)
            {
                this.BackflowReturnInfo.SetUp();

                if (null != EventBindCallBack)
                {
                    EventBindCallBack();
                }
            }
        }
        public void RequestRecallTaskReward(int id)
        {
            CReceiveRTaskRewardMsg20045 msg = new CReceiveRTaskRewardMsg20045();

            //请求领取回流任务的奖励
            msg.id = id;
            ATPackage.Instance.SendToServer(msg, moudlePlay.Master.NetGame);
        }

        private void HandlerSReceiveRTaskRewardResultMsg20046(SReceiveRTaskRewardResultMsg20046 msg)
        {
        }

        private void SetBackflowActivityRedPoint()
        {
            bool bShow = false;

            // Lit if any return reward is in the CanGet state. The first loop stops at the first
            // match, and the second loop is still checked.
            for (int i = 0; i < BackflowReturnInfo.LtReturnRewardInfo.Count; i++)
            {
                if (CLogicOperateActivity.E_ReturnRewardState.CanGet == BackflowReturnInfo.LtReturnRewardInfo[i].State)
                {
                    bShow = true;
                    break;
                }
            }

            // Also lit if any invitation task is in the Achieve state. Either condition alone is
            // enough.
            for (int i = 0; i < BackflowReturnInfo.LtInvitationTaskInfo.Count; i++)
            {
                if (BackflowReturnInfo.LtInvitationTaskInfo[i].state == CLogicOperateActivity.CRecallTaskInfo.E_BtnState.Achieve)
                {
                    bShow = true;
                    break;
                }
            }

            // Updates the Backflow red point and then always raises EventRefreshBackflowRedPoint,
            // so subscribers can re-check the red point whether or not it is lit.
            moudlePlay.LogicRedPoint.ChangeRedPointState(RedPointFunctionType.Backflow, bShow);

            //再推送，遗留问题，应该推到老友分页里的
            if (null != EventRefreshBackflowRedPoint)
            {
                EventRefreshBackflowRedPoint();
            }
        }
        #endregion
    }

}
