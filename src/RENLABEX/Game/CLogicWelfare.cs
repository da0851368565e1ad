/*
 * Keeps the client's copy of the player's welfare rewards, filled from the server's full
 * award-state message and then patched by each claim-result message. Create registers every
 * network handler and Release removes the same set, along with the role-level and item-use
 * subscriptions. Each handler updates the shared WelfareStateInfo, reruns the matching red-point
 * check through LogicRedPoint, then raises a public delegate so UI can redraw. The full-state
 * handler also asks for both tomb order kinds and the god amulet data, and arms a timer that asks
 * for the whole state again after the next daily refresh hour. Most handlers read _welfareState
 * directly, so they expect the full-state message to have arrived first.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using System.IO;
using LiteCommon;
using RENLABEX.Ui;
using RENLABEX.Data;
using RENLABEX.Net;
using LiteExtra;

namespace RENLABEX.Game
{
    /// <summary>
    /// Built around the owning CMoudlePlay, which supplies role info, item logic, timers, red
    /// points, notices and the network connection used by every request below.
    /// </summary>
    public class CLogicWelfare : CLogicBase
    {
        private CMoudlePlay m_iMoudlePlay;

        /// <summary>
        /// Null until the first SAwardReceivedStateMsg631; created once there and refilled in place
        /// by later state messages, so listeners that got the object through EventWelfareStateInfo
        /// keep seeing current data.
        /// </summary>
        private WelfareStateInfo _welfareState;
        /// <summary>
        /// Rebuilt from rewardRecovery on each state message and kept in SortTheActivity order:
        /// entries with a remaining count come first, then ascending activity sort value.
        /// </summary>
        private List<BuyBackInfo> allBuyBackInfo = new List<BuyBackInfo>();

        public WelfareStateInfo WelfareState { get { return _welfareState; } }

        public List<BuyBackInfo> AllBuyBackInfo { get { return allBuyBackInfo; } }

        /// <summary>
        /// Copied from lowestLevel of each full state message.
        /// </summary>
        public int theAcitvePointLevel = 0;

        /// <summary>
        /// Key of the pending online-gift timer, or -1 before one is added;
        /// CheckOnLineGiftRedPointState deletes this key before adding a new timer, so only one
        /// such timer is pending at a time.
        /// </summary>
        private int _onLineGiftAwardTimeKey = -1;
        /// <summary>
        /// Key of the pending daily refresh timer; RefreshAllWelfareInfoByTimer deletes it before
        /// arming the next one.
        /// </summary>
        private int _welfareRefreshTimeKey = -1;

        /// <summary>
        /// Hour of the daily reset on the server-time clock; RefreshAllWelfareInfoByTimer targets
        /// one second past this hour.
        /// </summary>
        private int m_nRefreshTime = 5;// 刷新时间
        /// <summary>
        /// Raised at the end of each full state message, after all red points are recomputed, with
        /// the shared state object.
        /// </summary>
        public DelegateWelfareStateInfo EventWelfareStateInfo;
        public DelegateSignInSuccess EventSignInSuccess;
        public DelegateSignInPlayEffect EventSignInPlayEffect;
        public DelegateGetMonthAwardSuccess EventGetMonthAwardSuccess;
        public DelegateGetGiftBagAwardSuccess EventGetGiftBagAwardSuccess;
        public DelegateGetTotalSignAwardSuccess EventGetTotalSignAwardSuccess;
        public DelegateGetEightDayAwardSuccess EventGetEightDayAwardSuccess;
        /// <summary>
        /// Invoked after the growth month card list has been rebuilt from
        /// SRspGrowthCardMainMsg2059.
        /// </summary>
        public Action OnGrowthMonthCardDataListUpdate;

        public bool IsAutoBuyBackTheInfo { get; set; }
        /// <summary>
        /// Reset to false in Create and Release; while it stays false, CheckMonthCardPoint shows
        /// the month card point even when no reward is claimable.
        /// </summary>
        public bool isFristClick = false;

        /// <summary>
        /// Overwritten from openDayNum by every full state message.
        /// </summary>
        public int OpenDayNum { get; set; }
        /// <summary>
        /// Only stores the module; handlers and subscriptions are added later in Create.
        /// </summary>
        public CLogicWelfare(CMoudlePlay moudlePlay)
        {
            m_iMoudlePlay = moudlePlay;
        }

        /// <summary>
        /// Created on first read of the property and then reused, so even a null test on the
        /// property builds the window logic.
        /// </summary>
        private UiSuperTombOrderBuyLogic m_UiSuperTombOrderBuyLogic = null;
        public UiSuperTombOrderBuyLogic UiSuperTombOrderBuyLogic
        {
            get
            {
                if (m_UiSuperTombOrderBuyLogic == null)
                {
                    m_UiSuperTombOrderBuyLogic = new UiSuperTombOrderBuyLogic(MoudlePlay);
                }
                return m_UiSuperTombOrderBuyLogic;
            }
        }
        public CMoudlePlay MoudlePlay { get { return m_iMoudlePlay; } }
        /// <summary>
        /// Same lazy creation as the super tomb order window: the first read of
        /// CUiTombOrderBuyLogic constructs it.
        /// </summary>
        private UiTombOrderBuyLogic m_TombOrderBuyLogic = null;
        public UiTombOrderBuyLogic CUiTombOrderBuyLogic
        {
            get
            {
                if (m_TombOrderBuyLogic == null)
                {
                    m_TombOrderBuyLogic = new UiTombOrderBuyLogic(MoudlePlay);
                }
                return m_TombOrderBuyLogic;
            }
        }
        /// <summary>
        /// Each RegistResponseCallback here has a matching UnregistResponseCallBack in Release with
        /// the same id and handler; a handler added here but not there stays attached after
        /// Release.
        /// </summary>
        public override void Create()
        {
            base.Create();
            ATPackage.Instance.RegistResponseCallback<message.SAwardReceivedStateMsg631>((int)ProtocolId.Server.SAwardReceivedStateMsg631, HandleWelfareStateInfoDelegate);  // 福利信息返回
            ATPackage.Instance.RegistResponseCallback<message.SCTakeAwardResultMsg632>((int)ProtocolId.Server.SCTakeAwardResultMsg632, HandleWelfareResultDelegate);       // 领取尽心结果信息

            //------------ 找回被删除的信息---------------
            ATPackage.Instance.RegistResponseCallback<message.SRewardRecoveryResultMsg1078>((int)ProtocolId.Server.SRewardRecoveryResultMsg1078, OnReciveSRewardRecoveryResultMsg1078);
            //------------ 找回被删除的信息---------------


            //------------ 月卡---------------
            ATPackage.Instance.RegistResponseCallback<message.STakeMonthCardAwardResultMsg1210>((int)ProtocolId.Server.STakeMonthCardAwardResultMsg1210, OnReciveSTakeMonthCardAwardResultMsg1210);
            //------------ 月卡---------------


            //------------ 成长基金---------------
            ATPackage.Instance.RegistResponseCallback<message.STakeFundAwardResultMsg1234>((int)ProtocolId.Server.STakeFundAwardResultMsg1234, OnReceiveGetAward);
            //------------ 成长基金---------------


            //------------ 每日特卖---------------
            ATPackage.Instance.RegistResponseCallback<message.SEveryDayTakeResultMsg1266>((int)ProtocolId.Server.SEveryDayTakeResultMsg1266, OnReciveGetDailyBuyAward);
            //------------ 每日特卖---------------


			//成长基金
            ATPackage.Instance.RegistResponseCallback<message.SRspGrowthCardMainMsg2059>((int)ProtocolId.Server.SRspGrowthCardMainMsg2059, Received_SRspGrowthCardMainMsg2059);


            //------------ 邀请好友---------------
            ATPackage.Instance.RegistResponseCallback<message.SBeInvitationResultMsg10027>((int)ProtocolId.Server.SBeInvitationResultMsg10027, HandleSBeInvitationResultMsg10027);
            ATPackage.Instance.RegistResponseCallback<message.SUpdateInvitationStateMsg10024>((int)ProtocolId.Server.SUpdateInvitationStateMsg10024, HandleSUpdateInvitationStateMsg10024);
            ATPackage.Instance.RegistResponseCallback<message.SOpenInviteBoxRewardResultMsg10026>((int)ProtocolId.Server.SOpenInviteBoxRewardResultMsg10026, HandleSOpenInviteBoxRewardResultMsg10026);
            //------------ 邀请好友---------------

            //------------ 青龙元神---------------
            ATPackage.Instance.RegistResponseCallback<message.SGodAmuletInfoMsg20020>((int)ProtocolId.Server.SGodAmuletInfoMsg20020, HandleSGodAmuletInfoMsg20020);
            ATPackage.Instance.RegistResponseCallback<message.SRewardBoxResult20022>((int)ProtocolId.Server.SRewardBoxResult20022, HandleSRewardBoxResult20022);
            //------------ 青龙元神---------------

            isFristClick = false;
            // These handlers serve both tomb order kinds; each message carries a type field, 0 for
            // the normal kind and 1 for the super kind, that selects which state and red points
            // are touched.
            ATPackage.Instance.RegistResponseCallback<message.STombOrderDataMsg20060>((int)ProtocolId.Server.STombOrderDataMsg20060,HandleSTombOrderDataMsg20060);
            ATPackage.Instance.RegistResponseCallback<message.STombOrderBuyLevelResultMsg2780>((int)ProtocolId.Server.STombOrderBuyLevelResultMsg2780, HandleSTombOrderBuyLevelResultMsg2780);
            ATPackage.Instance.RegistResponseCallback<message.BOpenBuyTombOrderMsg2813>((int)ProtocolId.Server.BOpenBuyTombOrderMsg2813, HandleBOpenBuyTombOrderMsg2813);
            ATPackage.Instance.RegistResponseCallback<message.SResponseTombOrderRewardMsg2815>((int)ProtocolId.Server.SResponseTombOrderRewardMsg2815, HandleSResponseTombOrderRewardMsg2815);
            ATPackage.Instance.RegistResponseCallback<message.STombDailyReward2842>((int)ProtocolId.Server.STombDailyReward2842, HandleSTombDailyReward2842);
            
            // Normal and peak level events both go to one handler, which rechecks level-gated
            // points only when the level value itself changed.
            m_iMoudlePlay.RoleInfo.EventRolePeakExpOrLevelUpdate += OnRolePeakExpOrLevelUpdate;
            m_iMoudlePlay.RoleInfo.EventRoleExpOrLevelUpdate += OnRolePeakExpOrLevelUpdate;
            // Watching item use lets a month card item take effect locally at once, without
            // waiting for a server state message.
            m_iMoudlePlay.ItemLogic.EventUseItemSuccess+=OnActivieMonthCard;
        }
        /// <summary>
        /// Open purchase windows are closed before the base reconnect handling. Reading the two
        /// properties here builds the window logic if it did not exist yet.
        /// </summary>
        public override void ReconnectSuccess()
        {
            if (CUiTombOrderBuyLogic != null && CUiTombOrderBuyLogic.IsShowing)
            {
             CUiTombOrderBuyLogic.Close();
            }
            if (UiSuperTombOrderBuyLogic != null && UiSuperTombOrderBuyLogic.IsShowing)
            {
                UiSuperTombOrderBuyLogic.Close();
            }
            base.ReconnectSuccess();
        }


        /// <summary>
        /// Replaces the growth card list wholesale: an existing list object is reused and cleared,
        /// then refilled with one view object per cardData entry. An empty cardData therefore
        /// leaves an empty but non-null list, which IsGrowthMonthCard treats as no cards.
        /// </summary>
        private void Received_SRspGrowthCardMainMsg2059(message.SRspGrowthCardMainMsg2059 msg)
        {
            m_growthMonthCardList = m_growthMonthCardList ?? new List<GrowthMonthCardVO>();
            m_growthMonthCardList.Clear();
            for (int i = 0; i < msg.cardData.Count; i++)
            {
                GrowthMonthCardVO vo = new GrowthMonthCardVO();
                vo.UpdateMsgData(msg.cardData[i]);
                m_growthMonthCardList.Add(vo);
            }

            if (OnGrowthMonthCardDataListUpdate != null)
                OnGrowthMonthCardDataListUpdate();
        }

        /// <summary>
        /// Mirrors Create: removes every network handler and the role and item subscriptions, then
        /// drops cached calendar rows, tomb order reward lists and growth cards so a later session
        /// loads them again.
        /// </summary>
        public override void Release()
        {
            ATPackage.Instance.UnregistResponseCallBack<message.SAwardReceivedStateMsg631>((int)ProtocolId.Server.SAwardReceivedStateMsg631, HandleWelfareStateInfoDelegate);  // 福利信息返回	
            ATPackage.Instance.UnregistResponseCallBack<message.SCTakeAwardResultMsg632>((int)ProtocolId.Server.SCTakeAwardResultMsg632, HandleWelfareResultDelegate);       // 领取尽心结果信息

            //------------ 找回被删除的信息---------------
            ATPackage.Instance.UnregistResponseCallBack<message.SRewardRecoveryResultMsg1078>((int)ProtocolId.Server.SRewardRecoveryResultMsg1078, OnReciveSRewardRecoveryResultMsg1078);
            //------------ 找回被删除的信息---------------


            //------------ 月卡---------------
            ATPackage.Instance.UnregistResponseCallBack<message.STakeMonthCardAwardResultMsg1210>((int)ProtocolId.Server.STakeMonthCardAwardResultMsg1210, OnReciveSTakeMonthCardAwardResultMsg1210);
            //------------ 月卡---------------
            

            //------------ 成长基金---------------
            ATPackage.Instance.UnregistResponseCallBack<message.STakeFundAwardResultMsg1234>((int)ProtocolId.Server.STakeFundAwardResultMsg1234, OnReceiveGetAward);
            //------------ 成长基金---------------


            //------------ 每日特卖---------------
            ATPackage.Instance.UnregistResponseCallBack<message.SEveryDayTakeResultMsg1266>((int)ProtocolId.Server.SEveryDayTakeResultMsg1266, OnReciveGetDailyBuyAward);
            //------------ 每日特卖---------------

            //成长基金
            ATPackage.Instance.UnregistResponseCallBack<message.SRspGrowthCardMainMsg2059>((int)ProtocolId.Server.SRspGrowthCardMainMsg2059, Received_SRspGrowthCardMainMsg2059);

            //------------ 邀请好友---------------
            ATPackage.Instance.UnregistResponseCallBack<message.SBeInvitationResultMsg10027>((int)ProtocolId.Server.SBeInvitationResultMsg10027, HandleSBeInvitationResultMsg10027);
            ATPackage.Instance.UnregistResponseCallBack<message.SUpdateInvitationStateMsg10024>((int)ProtocolId.Server.SUpdateInvitationStateMsg10024, HandleSUpdateInvitationStateMsg10024);
            ATPackage.Instance.UnregistResponseCallBack<message.SOpenInviteBoxRewardResultMsg10026>((int)ProtocolId.Server.SOpenInviteBoxRewardResultMsg10026, HandleSOpenInviteBoxRewardResultMsg10026);
            //------------ 邀请好友---------------

            //------------ 青龙元神---------------
            ATPackage.Instance.UnregistResponseCallBack<message.SGodAmuletInfoMsg20020>((int)ProtocolId.Server.SGodAmuletInfoMsg20020, HandleSGodAmuletInfoMsg20020);
            ATPackage.Instance.UnregistResponseCallBack<message.SRewardBoxResult20022>((int)ProtocolId.Server.SRewardBoxResult20022, HandleSRewardBoxResult20022);
            //------------ 青龙元神---------------

            isFristClick = false;
            ATPackage.Instance.UnregistResponseCallBack<message.STombOrderDataMsg20060>((int)ProtocolId.Server.STombOrderDataMsg20060, HandleSTombOrderDataMsg20060);
            ATPackage.Instance.UnregistResponseCallBack<message.STombOrderBuyLevelResultMsg2780>((int)ProtocolId.Server.STombOrderBuyLevelResultMsg2780, HandleSTombOrderBuyLevelResultMsg2780);
            ATPackage.Instance.UnregistResponseCallBack<message.BOpenBuyTombOrderMsg2813>((int)ProtocolId.Server.BOpenBuyTombOrderMsg2813, HandleBOpenBuyTombOrderMsg2813);
            ATPackage.Instance.UnregistResponseCallBack<message.SResponseTombOrderRewardMsg2815>((int)ProtocolId.Server.SResponseTombOrderRewardMsg2815, HandleSResponseTombOrderRewardMsg2815);
            ATPackage.Instance.UnregistResponseCallBack<message.STombDailyReward2842>((int)ProtocolId.Server.STombDailyReward2842, HandleSTombDailyReward2842);

            // Clearing these makes GetSignMonthDetails and GetSignDayDetails look the tables up
            // again on next use.
            _monthData = null;
            _dayData = null;
            LtOrderReward = null;
            LtOrderRewardCanGet = null;
            LtSuperOrderRewardCanGet = null;
            LtSpuerOrderReward = null;
            m_iMoudlePlay.RoleInfo.EventRolePeakExpOrLevelUpdate -= OnRolePeakExpOrLevelUpdate;
            m_iMoudlePlay.RoleInfo.EventRoleExpOrLevelUpdate -= OnRolePeakExpOrLevelUpdate;
            m_iMoudlePlay.ItemLogic.EventUseItemSuccess -= OnActivieMonthCard;
            m_growthMonthCardList = null;
            base.Release();
        }

        #region 登录签到

        /// <summary>
        /// Month and day rows are cached after the first successful lookup and cleared only in
        /// Release.
        /// </summary>
        private Data.WelfareSignMonthData _monthData;
        private Data.WelfareSignDayData _dayData;

        /// <summary>
        /// 获取当月的签到详情
        /// </summary>
        /// <returns></returns>
        public Data.WelfareSignMonthData GetSignMonthDetails()
        { 
            if(_monthData != null)
            {
                return _monthData;
            }
            // A miss writes null through the out argument, so the cache stays empty, the next call
            // retries, and callers must accept null.
            AData<WelfareSignMonthData>.Dict.TryGetValue(MonthOfYear(), out _monthData);
            return _monthData;
        }

        /// <summary>
        /// 获取签到日表详情
        /// </summary>
        /// <returns></returns>
        public Data.WelfareSignDayData GetSignDayDetails()
        {
            // The day row is found through the month row's nDayID; a miss logs that id and returns
            // null without caching, so the next call retries the lookup.
            if (_dayData == null)
            {
                if (!AData<WelfareSignDayData>.Dict.TryGetValue(GetSignMonthDetails().nDayID, out _dayData))
                {
                    BLog.E("签到日表 ： " + GetSignMonthDetails().nDayID + " 数据没有找到");
                    return null;
                }
            }
            return _dayData;
        }

        /// <summary>
        /// 今天是本月的几号
        /// </summary>
        public int TodayOfMonth()
        {
            // Day of month on the server-derived local clock; the string round trip gives the same
            // number as Day.
            return int.Parse(GetRealDateTime().Day.ToString());
        }

        /// <summary>
        /// 本月是哪一年哪个月
        /// </summary>
        public int MonthOfYear()
        {
            // Builds the month key by joining the year text with the month padded to two digits,
            // then parsing the result, so month 3 becomes "03" and the key has six digits for any
            // four-digit year.
            return int.Parse(GetRealDateTime().Year.ToString() + GetRealDateTime().Month.ToString("D2"));
        }

        /// <summary>
        /// 当月的天数
        /// </summary>
        public int DaysInMonth()
        {
            // Uses the same server-derived local clock as the other calendar helpers, so leap
            // years follow the server time rather than the device clock.
            return System.DateTime.DaysInMonth(GetRealDateTime().Year, GetRealDateTime().Month);
        }

        /// <summary>
        /// 获得系统时间
        /// </summary>
        /// <returns></returns>
        private System.DateTime GetRealDateTime()
        {
            // CurServerTime is treated as seconds since the Unix epoch; the epoch DateTime has no
            // kind, so ToLocalTime reads it as UTC and shifts into the device's time zone.
            // Calendar values therefore follow the device's zone setting.
            DateTime startTime = new DateTime(1970, 1, 1);
            startTime = startTime.AddSeconds(m_iMoudlePlay.Master.CurServerTime);
            startTime = startTime.ToLocalTime();
            return startTime;
        }

        //根据ID更新显示的item
        public void OpenItemDetailsById(BomberUiLogicBase uiLogic, int id)
        {
            ItemBaseData itemData = null;
            // Ids absent from the item table do nothing, so no tip opens for an unknown id.
            if (AData<ItemBaseData>.Dict.TryGetValue(id, out itemData))
            {
                MoudlePlay.ItemLogic.ItemTipsLogic.OpenWithItemData(itemData, uiLogic);
            }
        }

        //根据ID更新显示的item
        public void OpenItemDetailsByData(BomberUiLogicBase uiLogic, ItemBaseData _itemBaseData)
        {
            // Both the owning UI logic and the item data must be non-null, otherwise the call does
            // nothing.
            if (uiLogic != null && _itemBaseData != null)
                MoudlePlay.ItemLogic.ItemTipsLogic.OpenWithItemData(_itemBaseData, uiLogic);
        }
        #endregion

        #region 红点处理

        /// <summary>
        /// Recomputes every welfare red point from the current state. Most checks clear their own
        /// point before deciding, so running this after a state refresh removes points that no
        /// longer apply; it must run only after _welfareState is filled.
        /// </summary>
        private void SetAllWelfareRedPointState()
        {
            CheckSignInRedPointState();
            CheckLevelGiftRedPointState();
            CheckOnLineGiftRedPointState();
            CheckInstanceAwardRedPoint();
            CheckEightDayAwardRedPoint();
            CheckTheBackInfoPoint();
            CheckMonthCardPoint();
            CheckGrowFundPoint();
            CheckDailyBuyPoint();

            CheckInviteFriendRedPointState(); //  邀请好友红点检查
            CheckGodAmuletRedPointState();//青龙元神红点
            CheckTombOrderRedPointState();//天候图
            CheckSuperTombOrderRedPointState();//至尊天候图
        }
        /// <summary>
        /// 天候图的红点
        /// </summary>
        private void CheckTombOrderRedPointState()
        {
            m_iMoudlePlay.LogicRedPoint.ChangeRedPointState(RedPointFunctionType.TombOrder, false);
            m_iMoudlePlay.LogicRedPoint.ChangeRedPointState(RedPointFunctionType.TombOrderLevel, false);
            m_iMoudlePlay.LogicRedPoint.ChangeRedPointState(RedPointFunctionType.TombOrderTask, false);
            m_iMoudlePlay.LogicRedPoint.ChangeRedPointState(RedPointFunctionType.TombOrderWeek, false);
            if (_welfareState.mTombOrderInfo == null)
            {
                return;
            }
            if (!_welfareState.mTombOrderInfo.weekRewardStatus)
            {
                m_iMoudlePlay.LogicRedPoint.ChangeRedPointState(RedPointFunctionType.TombOrder, true);
                m_iMoudlePlay.LogicRedPoint.ChangeRedPointState(RedPointFunctionType.TombOrderTask, true);
                m_iMoudlePlay.LogicRedPoint.ChangeRedPointState(RedPointFunctionType.TombOrderWeek, true);
            }
            else if (_welfareState.mTombOrderInfo.IsHaveDailyReward)
            {
                m_iMoudlePlay.LogicRedPoint.ChangeRedPointState(RedPointFunctionType.TombOrder, true);
            }
            if (_welfareState.mTombOrderInfo.infos != null)
            {
                for (int i = 0; i < _welfareState.mTombOrderInfo.infos.Count; i++)
                {
                    TombOrderInfo.TombOrderLevel info = _welfareState.mTombOrderInfo.infos[i];
                    if (info.isUnLock)
                    {
                        // A master holder counts a level as claimable if either the normal or the
                        // master reward is unclaimed; for example normalStatus true with
                        // masterStatus false still lights the point. Without master only
                        // normalStatus matters.
                        if (_welfareState.mTombOrderInfo.isMaster)
                        {
                            if (!info.normalStatus || !info.masterStatus)
                            {
                                m_iMoudlePlay.LogicRedPoint.ChangeRedPointState(RedPointFunctionType.TombOrder, true);
                                m_iMoudlePlay.LogicRedPoint.ChangeRedPointState(RedPointFunctionType.TombOrderLevel, true);
                                return;
                            }
                        }
                        else
                        {
                            if (!info.normalStatus)
                            {
                                m_iMoudlePlay.LogicRedPoint.ChangeRedPointState(RedPointFunctionType.TombOrder, true);
                                m_iMoudlePlay.LogicRedPoint.ChangeRedPointState(RedPointFunctionType.TombOrderLevel, true);
                                return;
                            }
                        }
                    }


                }
            }
        }
        /// <summary>
        /// 至尊天候图的红点
        /// </summary>
        private void CheckSuperTombOrderRedPointState()
        {
            m_iMoudlePlay.LogicRedPoint.ChangeRedPointState(RedPointFunctionType.SuperTombOrder, false);
            m_iMoudlePlay.LogicRedPoint.ChangeRedPointState(RedPointFunctionType.SuperTombOrderLevel, false);
            m_iMoudlePlay.LogicRedPoint.ChangeRedPointState(RedPointFunctionType.SuperTombOrderTask, false);
            m_iMoudlePlay.LogicRedPoint.ChangeRedPointState(RedPointFunctionType.SuperTombOrderWeek, false);
            if (_welfareState.mSuperTombOrderInfo == null)
            {
                return;
            }
            if (!_welfareState.mSuperTombOrderInfo.weekRewardStatus)
            {
                m_iMoudlePlay.LogicRedPoint.ChangeRedPointState(RedPointFunctionType.SuperTombOrder, true);
                m_iMoudlePlay.LogicRedPoint.ChangeRedPointState(RedPointFunctionType.SuperTombOrderTask, true);
                m_iMoudlePlay.LogicRedPoint.ChangeRedPointState(RedPointFunctionType.SuperTombOrderWeek, true);
            }
            else if (_welfareState.mSuperTombOrderInfo.IsHaveDailyReward)
            {
                m_iMoudlePlay.LogicRedPoint.ChangeRedPointState(RedPointFunctionType.SuperTombOrder, true);
            }
            if (_welfareState.mSuperTombOrderInfo.infos != null)
            {
                for (int i = 0; i < _welfareState.mSuperTombOrderInfo.infos.Count; i++)
                {
                    TombOrderInfo.TombOrderLevel info = _welfareState.mSuperTombOrderInfo.infos[i];
                    if (info.isUnLock)
                    {
                        if (_welfareState.mSuperTombOrderInfo.isMaster)
                        {
                            if (!info.normalStatus || !info.masterStatus)
                            {
                                m_iMoudlePlay.LogicRedPoint.ChangeRedPointState(RedPointFunctionType.SuperTombOrder, true);
                                m_iMoudlePlay.LogicRedPoint.ChangeRedPointState(RedPointFunctionType.SuperTombOrderLevel, true);
                                return;
                            }
                        }
                        else
                        {
                            if (!info.normalStatus)
                            {
                                m_iMoudlePlay.LogicRedPoint.ChangeRedPointState(RedPointFunctionType.SuperTombOrder, true);
                                m_iMoudlePlay.LogicRedPoint.ChangeRedPointState(RedPointFunctionType.SuperTombOrderLevel, true);
                                return;
                            }
                        }
                    }
                }
            }
        }
        /// <summary>
        /// 检查邀请好友是否有礼物可以领取
        /// </summary>
        private void CheckInviteFriendRedPointState()
        {
            // Cleared first, then lit at the first invitation task in the Achieve state; a null or
            // empty task list leaves it off.
            m_iMoudlePlay.LogicRedPoint.ChangeRedPointState(RedPointFunctionType.InviteFriend, false);

            if (_welfareState.mInviteFriendsInfo.LtInvitationTaskInfo != null && _welfareState.mInviteFriendsInfo.LtInvitationTaskInfo.Count > 0)
            {
                for (int i = 0; i < _welfareState.mInviteFriendsInfo.LtInvitationTaskInfo.Count; i++)
                {
                    if (_welfareState.mInviteFriendsInfo.LtInvitationTaskInfo[i].state == CInvitationTaskInfo.E_BtnState.Achieve)
                    {
                        m_iMoudlePlay.LogicRedPoint.ChangeRedPointState(RedPointFunctionType.InviteFriend, true);
                        return;
                    }
                }
            }
        }

        private void CheckGodAmuletRedPointState()
        {
            m_iMoudlePlay.LogicRedPoint.ChangeRedPointState(RedPointFunctionType.GodAmulet, false);

            // Lit once Progress reaches 6 or more; below that it stays cleared.
            if (_welfareState.mGodAmuletInfo.Progress >= 6)
                m_iMoudlePlay.LogicRedPoint.ChangeRedPointState(RedPointFunctionType.GodAmulet, true);
        }

        /// <summary>
        /// 签到相关功能，总共包括：
        /// 1：当日是否已领取奖励
        /// 2：已累计签到X天奖励是否可领取
        /// </summary>
        private void CheckSignInRedPointState()
        {
            // Not having signed today lights the point. Separately, any month award whose SignDays
            // threshold has been reached but whose SignDays value is not in ReceivedMonthAward
            // also lights it. Example: with 7 signed days and awards at 5 and 10 days, the 5-day
            // award lights the point unless 5 is already recorded.
            m_iMoudlePlay.LogicRedPoint.ChangeRedPointState(RedPointFunctionType.SignIn, false);
            if (!_welfareState.ReceiveInToday)
            {
                m_iMoudlePlay.LogicRedPoint.ChangeRedPointState(RedPointFunctionType.SignIn, true);
            }
            Data.WelfareSignMonthData monthData = m_iMoudlePlay.LogicWelfare.GetSignMonthDetails();
            // With no month row, only the sign-today part of the check applies.
            if (monthData == null)
            {
                return;
            }
            for (int i = 0; i < monthData.month_award.Length; i++)
            {
                if (_welfareState.CurrentMonthSignDays >= monthData.month_award[i].SignDays && !(_welfareState.ReceivedMonthAward.Contains(monthData.month_award[i].SignDays)))
                {
                    m_iMoudlePlay.LogicRedPoint.ChangeRedPointState(RedPointFunctionType.SignIn, true);
                    break;
                }
            }
        }


        /// <summary>
        /// 等级礼包，是否可领取
        /// </summary>
        private void CheckLevelGiftRedPointState()
        {
            // Scans the level gift table for an unreceived id the role qualifies for, stopping at
            // the first match. An id is compared directly with the role level; ids above 1000000
            // also match when the peak level reaches the id minus 1000000, so id 1000012 needs
            // peak level 12. A null state stops the scan with the point off.
            m_iMoudlePlay.LogicRedPoint.ChangeRedPointState(RedPointFunctionType.LevelGift, false);
            IEnumerator<KeyValuePair<int, WelfareLevelGiftBagData>> e = AData<WelfareLevelGiftBagData>.Dict.GetEnumerator();
            while (e.MoveNext())
            {
                if ((e.Current.Value != null))
                {
                    if (_welfareState == null)
                    {
                        break;
                    }
                    if (!(_welfareState.ReceivedLevelAward.Contains(e.Current.Value.iId)))
                    {
                        //检查角色等级
                        if (m_iMoudlePlay.RoleInfo.RoleLevel >= e.Current.Value.iId)
                        {
                            m_iMoudlePlay.LogicRedPoint.ChangeRedPointState(RedPointFunctionType.LevelGift, true);
                            break;
                        }
                        //检查角色超过CAP等级的境界
                        else if (e.Current.Value.iId > 1000000 && (m_iMoudlePlay.RoleInfo.RolePeakLevel >= e.Current.Value.iId - 1000000))
                        {
                            m_iMoudlePlay.LogicRedPoint.ChangeRedPointState(RedPointFunctionType.LevelGift, true);
                            break;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Changes to experience alone are ignored; a level change reruns the three level-gated
        /// checks. Both normal and peak level events arrive here, so the level arguments may be of
        /// either kind.
        /// </summary>
        private void OnRolePeakExpOrLevelUpdate(int nOldlevel, int nNewlevel, int nOldexp, int nNewexp)
        {
            if (nOldlevel != nNewlevel)
            {
                CheckLevelGiftRedPointState();
                CheckOnLineGiftRedPointState();
                CheckEightDayAwardRedPoint();
            }
        }

        /// <summary>
        /// 在线礼包，是否可领取
        /// </summary>
        private void CheckOnLineGiftRedPointState()
        {
            // Each gift id times 1000 is the online time needed, in the same milliseconds that are
            // added to CurServerTimeMS for the timer. For a gift not yet reached, _miniAward holds
            // the remaining wait: id 600 with 450000 online gives 1050000 remaining? No: 600 ×
            // 1000 − 450000 = 150000 ms.
            int _miniAward = -1;
            m_iMoudlePlay.LogicRedPoint.ChangeRedPointState(RedPointFunctionType.OnLineGift, false);
            // With the function closed, the point stays off and no timer is armed.
            if (!m_iMoudlePlay.CheckUiOpenState((int)FunctionUiEnum.welfare_onlineGift))
            {
                return;
            }
            IEnumerator<KeyValuePair<int, WelfareOnlineGiftBagData>> e = AData<WelfareOnlineGiftBagData>.Dict.GetEnumerator();
            while (e.MoveNext())
            {
                if ((e.Current.Value != null))
                {
                    if (_welfareState == null)
                    {
                        return;
                    }
                    if (!_welfareState.ReceivedOnlineAward.Contains(e.Current.Value.iId))
                    {
                        //检查在线时长
                        if (_welfareState.OnlineTime() >= e.Current.Value.iId * 1000)
                        {
                            m_iMoudlePlay.LogicRedPoint.ChangeRedPointState(RedPointFunctionType.OnLineGift, true);
                            break;
                        }
                        else if (_miniAward < e.Current.Value.iId || _miniAward == -1)
                        {
                            //获取下一个奖励的在线时间
                            _miniAward = e.Current.Value.iId * 1000 - _welfareState.OnlineTime();
                        }
                    }
                }
            }
            // When a wait was recorded, one timer fires at current server time plus that wait and
            // reruns this check, which can in turn arm the timer for the next gift.
            if (_miniAward != -1)
            {
                m_iMoudlePlay.LogicTimer.DelTimer(_onLineGiftAwardTimeKey);
                _onLineGiftAwardTimeKey = m_iMoudlePlay.LogicTimer.AddTimer(m_iMoudlePlay.Master.CurServerTimeMS + _miniAward, OnTimeOutRefreshRedPointState);
            }
        }

        void OnTimeOutRefreshRedPointState(CLogicTimer.CTimerInfo aTimeInfo)
        {
            // Deletes the fired timer by its own key before rerunning the check that may add the
            // next one.
            m_iMoudlePlay.LogicTimer.DelTimer(aTimeInfo.nKey);
            CheckOnLineGiftRedPointState();
        }

        /// <summary>
        /// 副本礼包，是否可领取
        /// [已经不检测副本礼包了]
        /// </summary>
        public void CheckInstanceAwardRedPoint()
        {
            // Only clears the instance award point; nothing here lights it again.
            m_iMoudlePlay.LogicRedPoint.ChangeRedPointState(RedPointFunctionType.InstanceAward, false);
        }

        /// <summary>
        /// 8天红利，是否可领取
        /// </summary>
        public void CheckEightDayAwardRedPoint()
        {
            // Lit while fewer awards have been received than RegisterDays, unless every table row
            // is already received. Example: 3 registered days with 1 received lights it; a table
            // of 8 rows with 8 received stays off whatever the day count.
            m_iMoudlePlay.LogicRedPoint.ChangeRedPointState(RedPointFunctionType.EightDayAward, false);
            if (!m_iMoudlePlay.CheckUiOpenState((int)FunctionUiEnum.welfare_eightDay))
            {
                return;
            }
            if (_welfareState == null)
            {
                return;
            }
            if (_welfareState.ReceivedEightDayAwardIds.Count == AData<WelfareEightDayData>.Dict.Count)
            {
                return;
            }
            if (_welfareState.ReceivedEightDayAwardIds.Count < _welfareState.RegisterDays)
            {
                m_iMoudlePlay.LogicRedPoint.ChangeRedPointState(RedPointFunctionType.EightDayAward, true);
            }
        }

        /// <summary>
        /// 活动找回的状态  （主要跟佣兵血战挂钩）
        /// </summary>
        public void CheckTheBackInfoPoint()
        {
            // This check can only turn the point on, when recovery entries exist and the function
            // is open; OnReciveSRewardRecoveryResultMsg1078 is where it is turned off once every
            // remaining count reaches zero.
            if (m_iMoudlePlay.LogicWelfare.allBuyBackInfo.Count > 0 && m_iMoudlePlay.CheckUiOpenState((int)FunctionUiEnum.welfare_ActiveBuyBack))
            {
                m_iMoudlePlay.LogicRedPoint.ChangeRedPointState(RedPointFunctionType.ActiveBuyBackInfo, true);
            }
        }

        public void CheckMonthCardPoint()
        {
            // Sums nRewardTimes over three fixed card ids when present in dic_monthcard; for
            // example counts 0 and 1 with the third id absent give 1.
            int _rewardCount = 0;
            if (WelfareState.dic_monthcard.ContainsKey(96000201))
            {
                _rewardCount += WelfareState.dic_monthcard[96000201].nRewardTimes;
            }
            if (WelfareState.dic_monthcard.ContainsKey(96000202))
            {
                _rewardCount += WelfareState.dic_monthcard[96000202].nRewardTimes;
            }
            if (WelfareState.dic_monthcard.ContainsKey(96000200))
            {
                _rewardCount += WelfareState.dic_monthcard[96000200].nRewardTimes;
            }
            // With the function open the point first follows the sum and is then forced on while
            // isFristClick is false; with the function closed it is off.
            if (m_iMoudlePlay.CheckUiOpenState((int)FunctionUiEnum.recharge_monthcard))
            {
                m_iMoudlePlay.LogicRedPoint.ChangeRedPointState(RedPointFunctionType.MonthCard, _rewardCount > 0);
                if(isFristClick == false || _rewardCount>0)
                    m_iMoudlePlay.LogicRedPoint.ChangeRedPointState(RedPointFunctionType.MonthCard, true);
            }
            else
            {
                m_iMoudlePlay.LogicRedPoint.ChangeRedPointState(RedPointFunctionType.MonthCard, false);
            }
        }

        public void CheckGrowFundPoint()
        {
            // Without state or fund data the point is left as it was rather than cleared.
            if (WelfareState == null || WelfareState.mGrowFund == null)
            {
                return;
            }
            // An unclaimed daily fund reward, bDayRewardState false, lights the point. Failing
            // that, nFundState 1 lights it, and nFundState 2 scans for an unfinished fund row
            // whose level is reached.
            bool point = WelfareState.mGrowFund.bDayRewardState == false;
            if (point == false)
            {
                if (WelfareState.mGrowFund.nFundState == 1)
                {
                    point = true;
                }
                else if (WelfareState.mGrowFund.nFundState == 2)
                {
                    for (int i = 0; i < WelfareState.mGrowFund.lt_funddata.Count; i++)
                    {
                        CFundItem item = WelfareState.mGrowFund.lt_funddata[i];
                        if (item.bDone == false)
                        {
                            RechargeExtrenData extData = null;
                            if (AData<RechargeExtrenData>.Dict.TryGetValue(item.iId, out extData))
                            {
                                RechargeExtrenData.CLevelFundInfo info = null;
                                if (extData.GetFundInfo(ref info))
                                {
                                    // Fund levels below 10000 compare with the role level; above
                                    // 10000 the excess compares with the peak level, so 10030
                                    // needs peak level 30. A level of exactly 10000 matches
                                    // neither branch.
                                    if (info.fund_level < 10000 && info.fund_level <= MoudlePlay.RoleInfo.RoleLevel)
                                    {
                                        point = true;
                                        break;
                                    }
                                    else if (info.fund_level > 10000 && (info.fund_level - 10000) <= MoudlePlay.RoleInfo.RolePeakLevel)
                                    {
                                        point = true;
                                        break;
                                    }
                                }
                            }
                        }
                    }
                }
            }
            if (m_iMoudlePlay.CheckUiOpenState((int)FunctionUiEnum.recharge_growFund))
            {
                m_iMoudlePlay.LogicRedPoint.ChangeRedPointState(RedPointFunctionType.GrowFund, point);
            }
            else
            {
                m_iMoudlePlay.LogicRedPoint.ChangeRedPointState(RedPointFunctionType.GrowFund, false);
            }
        }

        public void CheckDailyBuyPoint()
        {
            // Here bDayRewardState true lights the point, the opposite sense to the fund check;
            // any entry with nState 1 or a lit prop-wheel point from LogicOperateExtend also
            // lights it.
            bool point = false;
            if (WelfareState != null)
            {
                point = WelfareState.mDailyBuy.bDayRewardState;
            }
            if (point == false && WelfareState != null && WelfareState.mDailyBuy.lt_state != null)
            {
                for (int i = 0; i < WelfareState.mDailyBuy.lt_state.Count; i++)
                {
                    if (WelfareState.mDailyBuy.lt_state[i].nState == 1)
                    {
                        point = true;
                        break;
                    }
                }
            }
            if (point == false && MoudlePlay.LogicOperateExtend.GetPropWheelRedPoint())
            {
                point = true;
            }
            // The result is applied only while the daily-buy function is open; otherwise the point
            // is forced off.
            if (m_iMoudlePlay.CheckUiOpenState((int)FunctionUiEnum.recharge_daily))
            {
                m_iMoudlePlay.LogicRedPoint.ChangeRedPointState(RedPointFunctionType.DailyBuy, point);
            }
            else
            {
                m_iMoudlePlay.LogicRedPoint.ChangeRedPointState(RedPointFunctionType.DailyBuy, false);
            }
        }

        #endregion

        #region 定时刷新 福利 8天红利

        //更新福利信息
        private void RefreshAllWelfareInfoByTimer()
        {
            // Schedules one state re-request at the next refresh hour. The current server time
            // becomes a DateTime; at or past hour 5 the target moves to the next day, is truncated
            // to midnight, and gets 5 hours plus one second added. Example: at hour 3 the target
            // is 05:00:01 the same day; at hour 17 it is 05:00:01 the next day.
            m_iMoudlePlay.LogicTimer.DelTimer(_welfareRefreshTimeKey);
            DateTime dateTime = CTools.ConvertIntDateTime((int)m_iMoudlePlay.Master.CurServerTime);
            if (dateTime.Hour >= m_nRefreshTime)//五点后算刷新
            {
                dateTime = dateTime.AddDays(1);
            }
            int nSecond = CTools.ConvertDateTimeInt(DateTime.Parse(dateTime.ToShortDateString()).AddHours(m_nRefreshTime)) + 1;
            // The second count is scaled to milliseconds because AddTimer takes an absolute
            // millisecond time, as with CurServerTimeMS in the online-gift timer.
            _welfareRefreshTimeKey = m_iMoudlePlay.LogicTimer.AddTimer(nSecond * 1000L, OnTimeOutRefreshEightDayRedPointState);
        }

        void OnTimeOutRefreshEightDayRedPointState(CLogicTimer.CTimerInfo atimeinfo)
        {
            // Re-requests the full state; its handler calls RefreshAllWelfareInfoByTimer again, so
            // the refresh repeats once per day for as long as state replies keep arriving.
            m_iMoudlePlay.LogicTimer.DelTimer(atimeinfo.nKey);
            SendGetWelfareStateMsg();
        }

        public override void VipLevelUpRefreshInfo()
        {
            // A VIP level change refetches the whole welfare state before the base handling runs.
            SendGetWelfareStateMsg();
            base.VipLevelUpRefreshInfo();
        }
        #endregion

        #region 请求服务器的福利数据

        /// <summary>
        /// 主动向服务器发送请求,获取福利信息
        /// </summary>
        public void SendGetWelfareStateMsg()
        {
            // Only sends the request; the reply arrives in HandleWelfareStateInfoDelegate, which
            // rebuilds state, red points and the refresh timer.
            message.CGetAwardStateMsg638 msg = new message.CGetAwardStateMsg638();
            ATPackage.Instance.SendToServer(msg, m_iMoudlePlay.Master.NetGame);
        }

        //需要的时候请求成长月卡
        public void Send_CReqGrowthCardMainMsg2058()
        {
            // Reply handled by Received_SRspGrowthCardMainMsg2059, which rebuilds the growth card
            // list.
            message.CReqGrowthCardMainMsg2058 msg = new message.CReqGrowthCardMainMsg2058();
            ATPackage.Instance.SendToServer(msg, m_iMoudlePlay.Master.NetGame);
        }

        public void Send_CGetGodAmuletAllInfoMsg20019()
        {
            // Reply handled by HandleSGodAmuletInfoMsg20020, which ignores it until the full
            // welfare state exists.
            message.CGetGodAmuletAllInfoMsg20019 msg = new message.CGetGodAmuletAllInfoMsg20019();
            ATPackage.Instance.SendToServer(msg, m_iMoudlePlay.Master.NetGame);
        }

        public void Send_CGetRewardBoxMsg20021()
        {
            // Reply handled by HandleSRewardBoxResult20022, which stores the new progress and
            // rechecks the god amulet point.
            message.CGetRewardBoxMsg20021 msg = new message.CGetRewardBoxMsg20021();
            ATPackage.Instance.SendToServer(msg, m_iMoudlePlay.Master.NetGame);
        }

        #endregion

        #region 接收服务器发送福利数据

        /// <summary>
        /// 接收服务器发送的福利数据
        /// 首次登陆发送一次（只发送完成和可领取的）
        /// </summary>
        private void HandleWelfareStateInfoDelegate(message.SAwardReceivedStateMsg631 msg)
        {
            // Entry point for the full state. Recovery entries are rebuilt and sorted, the message
            // is handed to SetupWelfareState, then both tomb order kinds (0 and 1) and god amulet
            // data are requested; their replies later refresh their own points. Red points are
            // recomputed only after the state is filled, then listeners are told and the refresh
            // timer re-armed.
            OpenDayNum = msg.openDayNum;
            if (_welfareState == null)
            {
                _welfareState = new WelfareStateInfo();
            }
            // Cleared before refilling so recovery entries from an earlier message do not linger.
            allBuyBackInfo.Clear();
            for (int i = 0; i < msg.rewardRecovery.Count; i++)
            {
                BuyBackInfo info = new BuyBackInfo();
                info.theAciveID = msg.rewardRecovery[i].activityId;
                info.theLeftCount = msg.rewardRecovery[i].surplusTimes;
                allBuyBackInfo.Add(info);
            }
            allBuyBackInfo.Sort(SortTheActivity);
            theAcitvePointLevel = msg.lowestLevel;
            _welfareState.SetupWelfareState(msg);

            Send_CTombOrderInfoMsg20059(0);
            Send_CTombOrderInfoMsg20059(1);
            Send_CGetGodAmuletAllInfoMsg20019();
            SetAllWelfareRedPointState();
            m_iMoudlePlay.LogicNewMouthCard.ReSetRedPoint();
            if (EventWelfareStateInfo != null)
            {
                EventWelfareStateInfo(_welfareState);
            }
            //定时刷新8天红利和福利界面
            RefreshAllWelfareInfoByTimer();
        }

        /// <summary>
        /// Entries with a remaining count go before exhausted ones. Within the same group,
        /// ascending ActiveBaseData sort value decides when both activity ids are in the table;
        /// otherwise they compare equal. Example: counts 0 and 2 put the second first; counts 2 and
        /// 3 with sort values 5 and 1 also put the second first.
        /// </summary>
        private int SortTheActivity(BuyBackInfo a, BuyBackInfo b)
        {
            if (a == null || b == null)
            {
                return 0;
            }
            if (a.theLeftCount == 0 && b.theLeftCount != 0)
            {
                return 1;
            }
            else if (a.theLeftCount != 0 && b.theLeftCount == 0)
            {
                return -1;
            }
            else
            {
                if (AData<Data.ActiveBaseData>.Dict.ContainsKey(a.theAciveID) && AData<Data.ActiveBaseData>.Dict.ContainsKey(b.theAciveID))
                {
                    if (AData<Data.ActiveBaseData>.Dict[a.theAciveID].sort > AData<Data.ActiveBaseData>.Dict[b.theAciveID].sort)
                    {
                        return 1;
                    }
                    else if (AData<Data.ActiveBaseData>.Dict[a.theAciveID].sort == AData<Data.ActiveBaseData>.Dict[b.theAciveID].sort)
                    {
                        return 0;
                    }
                    else
                    {
                        return -1;
                    }
                }
            }

            return 0;
        }

        /// <summary>
        /// 向服务器发送领取福利消息
        /// </summary>
        public void SendReceiveWelfareAward(E_SignEnum type, int id = 0)
        {
            // type selects the award family and id the row; the result returns through
            // HandleWelfareResultDelegate and is dispatched on the same type value.
            message.CTakeAwardMsg630 msg = new message.CTakeAwardMsg630();

            msg.type = (int)type;
            msg.receivedID = id;
            ATPackage.Instance.SendToServer(msg, m_iMoudlePlay.Master.NetGame);
        }

        /// <summary>
        /// 接收领取福利结果消息
        /// </summary>
        private void HandleWelfareResultDelegate(message.SCTakeAwardResultMsg632 msg)
        {
            // Any result other than 1 is dispatched by type to the local updater; a result of 1
            // drops the message, and types without a case change nothing.
            if (msg.result != 1)
            {
                //领取成功
                switch (msg.type)
                {
                    case (int)E_SignEnum.SignIn:
                        SignSuccess(msg.id);
                        break;
                    case (int)E_SignEnum.MonthSignIn:
                        MonthSignGetAwardSuccess(msg.id);
                        break;
                    case (int)E_SignEnum.OnLineAward:
                        ReceivedOnLineAwardSuccess(msg.id);
                        break;
                    case (int)E_SignEnum.LevelAward:
                        ReceivedLevelAwardSuccess(msg.id);
                        break;
                    case (int)E_SignEnum.InstanceAward:
                        ReceivedInstanceAwardSuccess(msg.id);
                        break;
                    case (int)E_SignEnum.EightDayAward:
                        ReceivedEightDayAwardSuccess(msg.id);
                        break;
                    default:
                        break;
                }
            }
        }
        #endregion

        #region 玩家签到 配送奖品信息
        /// <summary>
        /// 签到成功 ： 当日签到数据 ＋ 签到领取记录
        /// </summary>
        /// <param name="id">日表ID</param>
        private void SignSuccess(int id)
        {
            // Every success adds a signed day. If today was already signed, this sign uses up a
            // replenish chance: HasReplenishTimes 2 and ReplenishTimes 0 become 1 and 1. Then
            // today is marked signed, the point is rechecked, and both events fire, the effect
            // event with the day id.
            _welfareState.CurrentMonthSignDays++;
            if (_welfareState.ReceiveInToday)
            {
                _welfareState.HasReplenishTimes--;
                _welfareState.ReplenishTimes++;
            }
            _welfareState.ReceiveInToday = true;
            CheckSignInRedPointState();
            if (EventSignInSuccess != null)
                EventSignInSuccess();
            if (EventSignInPlayEffect != null)
                EventSignInPlayEffect(id);
        }

        /// <summary>
        /// 领取月签到礼包奖励
        /// </summary>
        /// <param name="id">礼包所在的ID</param>
        private void MonthSignGetAwardSuccess(int id)
        {
            // The Contains test ignores repeated ids. CheckSignInRedPointState compares this list
            // with each award's SignDays, so the id recorded here is expected to be that SignDays
            // value.
            if (!_welfareState.ReceivedMonthAward.Contains(id))
            {
                _welfareState.ReceivedMonthAward.Add(id);
            }
            CheckSignInRedPointState();
            if (EventGetMonthAwardSuccess != null)
                EventGetMonthAwardSuccess(id);
        }
        #endregion

        #region 在线礼包奖励信息
        /// <summary>
        /// 领取在线礼包奖励成功
        /// </summary>
        /// <param name="id">礼包所在的ID</param>
        private void ReceivedOnLineAwardSuccess(int id)
        {
            // Recording the id lets CheckOnLineGiftRedPointState skip this gift and arm the timer
            // for the next one.
            if (!_welfareState.ReceivedOnlineAward.Contains(id))
            {
                _welfareState.ReceivedOnlineAward.Add(id);
            }
            CheckOnLineGiftRedPointState();
            if (EventGetGiftBagAwardSuccess != null)
                EventGetGiftBagAwardSuccess(id);
        }
        #endregion

        #region 等级礼包
        /// <summary>
        /// 领取等级礼包奖励成功
        /// </summary>
        /// <param name="id">礼包所在的ID</param>
        public void ReceivedLevelAwardSuccess(int id)
        {
            // Recorded once, then the level check reruns. EventGetGiftBagAwardSuccess is shared
            // with online and instance gifts, so listeners receive only the id.
            if (!_welfareState.ReceivedLevelAward.Contains(id))
            {
                _welfareState.ReceivedLevelAward.Add(id);
            }
            CheckLevelGiftRedPointState();
            if (EventGetGiftBagAwardSuccess != null)
                EventGetGiftBagAwardSuccess(id);
        }
        #endregion

        #region 领取累积签到奖励
        /// <summary>
        /// 领取累积签到礼包奖励
        /// </summary>
        /// <param name="id">礼包所在的ID</param>
        public void ReceivedTotalSignAwardSuccess(int id)
        {
            // Recorded once into ReceivedTotalSignAward, then the sign-in point is rechecked and
            // listeners are notified with the id.
            if (!_welfareState.ReceivedTotalSignAward.Contains(id))
            {
                _welfareState.ReceivedTotalSignAward.Add(id);
            }
            CheckSignInRedPointState();
            if (EventGetTotalSignAwardSuccess != null)
                EventGetTotalSignAwardSuccess(id);
        }
        #endregion

        #region 领取副本完成礼包信息
        /// <summary>
        /// 领取副本完成礼包 成功
        /// </summary>
        /// <param name="id"></param>
        public void ReceivedInstanceAwardSuccess(int id)
        {
            // Marks only the first instance entry with a matching id as received; an unknown id
            // changes nothing, but listeners are still notified.
            for (int i = 0; i < _welfareState.InstanceWelf.Count; i++)
            {
                if (_welfareState.InstanceWelf[i].m_nId == id)
                {
                    _welfareState.InstanceWelf[i].m_EReceiveState = E_ReceiveState.IsReceived;
                    break;
                }
            }
            CheckInstanceAwardRedPoint();
            if (EventGetGiftBagAwardSuccess != null)
                EventGetGiftBagAwardSuccess(id);
        }

        #endregion

        #region 领取八天红利信息

        /// <summary>
        /// 领取八天红利 成功
        /// </summary>
        /// <param name="id"></param>
        public void ReceivedEightDayAwardSuccess(int id)
        {
            // Kept free of duplicates because CheckEightDayAwardRedPoint compares the count of
            // this list with RegisterDays and with the table size.
            if (!_welfareState.ReceivedEightDayAwardIds.Contains(id))
            {
                _welfareState.ReceivedEightDayAwardIds.Add(id);
            }
            CheckEightDayAwardRedPoint();
            if (EventGetEightDayAwardSuccess != null)
                EventGetEightDayAwardSuccess(id);
        }

        #endregion

        #region 请求找回信息---------------------------
        /// <summary>
        /// 请求 找回的信息
        /// </summary>
        public void RequestTheBuyBackInfo(theType_buyBack _type, int _counts, int activityID)
        {
            // Asks the server to recover an activity's rewards the given number of times using the
            // chosen theType_buyBack kind, sent as its integer value; the reply arrives in
            // OnReciveSRewardRecoveryResultMsg1078.
            message.CActivityRewardRecoveryMsg1077 _msgData = new message.CActivityRewardRecoveryMsg1077();
            _msgData.type = (int)_type;
            _msgData.times = _counts;
            _msgData.activityId = activityID;
            ATPackage.Instance.SendToServer(_msgData, m_iMoudlePlay.Master.NetGame);
        }

        private void OnReciveSRewardRecoveryResultMsg1078(message.SRewardRecoveryResultMsg1078 _gamedata)
        {
            // On success the matching entry takes the server's remaining count. When that count
            // hits zero, the point is recomputed as on only while some entry still has a count
            // above zero. The list is then re-sorted so exhausted entries move behind the rest.
            // Success and failure both forward activity id, result and remaining count to
            // theGetResultNotice.
            if (_gamedata.result)
            {
                if (allBuyBackInfo != null)
                {
                    // An activity id not in the list still re-sorts and notifies, but no count or
                    // point changes.
                    BuyBackInfo _info =allBuyBackInfo.Find(p => p.theAciveID == _gamedata.activityId);
                    if (_info != null)
                    {
                        _info.theLeftCount = _gamedata.surplusTimes;
                     
                            if (_gamedata.surplusTimes == 0)
                            {
                                bool _isAllComplete = true;
                                for (int i = 0; i < allBuyBackInfo.Count; i++)
                                {
                                    if (allBuyBackInfo[i].theLeftCount > 0)
                                    {
                                        _isAllComplete = false;
                                        break;
                                    }
                                }
                                MoudlePlay.LogicRedPoint.ChangeRedPointState(RedPointFunctionType.ActiveBuyBackInfo, !_isAllComplete);
                            }
                    }
                    allBuyBackInfo.Sort(SortTheActivity);
                }
                if (theGetResultNotice != null)
                {
                    theGetResultNotice(_gamedata.activityId, _gamedata.result, _gamedata.surplusTimes);
                }
            }
            else
            {
                if (theGetResultNotice != null)
                {
                    theGetResultNotice(_gamedata.activityId, _gamedata.result, _gamedata.surplusTimes);
                }
            }
        }
        #endregion

        #region 月卡---------------------------
        /// <summary>
        /// Runs for every successful item use and acts only on month card items. Item para4 is the
        /// dic_monthcard key and para5 the day count. The card entry is created if absent and reset
        /// to one claimable reward with those days, then buy listeners are notified, the special
        /// card panel is refreshed, the point is lit and the welfare UI is opened with argument 8.
        /// </summary>
        private void OnActivieMonthCard(int id, bool _bBind)
        {
            if (AData<Data.ItemBaseData>.Dict.ContainsKey(id))
            {
                Data.ItemBaseData _data = AData<Data.ItemBaseData>.Dict[id];
                if (_data.type == (int)GoodsTytpeEnum.MonthCard)
                {
					// 刷新月卡数据
                    int r_activeId = _data.para4;//取的第四个数字为充值ID
                    int r_activeDay = _data.para5;//取的第五hi数字为天数
                    CMonthCardInfo r_cardInfo = null;
                    if (WelfareState.dic_monthcard.ContainsKey(r_activeId))
                    {
                        r_cardInfo = WelfareState.dic_monthcard[r_activeId];
                    }
                    else
                    {
                        r_cardInfo = new CMonthCardInfo();
                        WelfareState.dic_monthcard.Add(r_activeId, r_cardInfo);
                       
                    }
                    r_cardInfo.nRewardTimes = 1;
                    r_cardInfo.nLeftDays = r_activeDay;
                    r_cardInfo.bOldState = false;
                    r_cardInfo.bNewState = true;
					//通知购买月卡 
                    if (OnBuyMonthCardNofity != null)
                    {
                        OnBuyMonthCardNofity(r_activeId);
                    }
                    if(m_iMoudlePlay.LogicNewMouthCard.UiNewMouthCardSpecialLogic.EventRefreshState != null)
                    {
                        m_iMoudlePlay.LogicNewMouthCard.UiNewMouthCardSpecialLogic.EventRefreshState();
                    }
					// 检查月卡红点
                    m_iMoudlePlay.LogicRedPoint.ChangeRedPointState(RedPointFunctionType.MonthCard, true);
                    m_iMoudlePlay.OpenUiForType(E_UIForType.Ui_Welfare, 8);
                }
            }
        }

        /// <summary>
		/// 添加一个月卡
		/// </summary>
		public void AddMonthCard (int _CardId)
		{
			// Does nothing before the first state message. Otherwise the card gets one claimable
			// reward and its day count from ThePayData's extern rows whose paramType is 2; each
			// such row writes nLeftDays, so the last one wins.
			if (WelfareState != null) {
				// 刷新月卡数据
				CMonthCardInfo r_cardInfo = null;
				if (WelfareState.dic_monthcard.ContainsKey (_CardId)) {
					r_cardInfo = WelfareState.dic_monthcard [_CardId];
				} else {
					r_cardInfo = new CMonthCardInfo ();
					WelfareState.dic_monthcard.Add (_CardId, r_cardInfo);
				}

				if (r_cardInfo != null) {
					r_cardInfo.nRewardTimes = 1;

					ThePayData _payData;
					if (AData<ThePayData>.Dict.TryGetValue (_CardId, out _payData) && _payData.extern_ids != null) {
						for (int i = 0; i < _payData.extern_ids.Length; ++i) {
							RechargeExtrenData erd = null;
							if (AData<RechargeExtrenData>.Dict.TryGetValue (_payData.extern_ids [i], out erd) && erd.paramType == 2) {
								// 暂时每一项externData都是个整数，所以这样用
								erd.GetINTParams (erd.strParams, ref r_cardInfo.nLeftDays);
							}
						}
					}

					r_cardInfo.bOldState = false;
					r_cardInfo.bNewState = true;
					// For this one card id a second fixed id is also updated: its nLeftDays is set
					// to -1, and bOldState ends true only when it already held -1; bNewState ends
					// true either way. A newly created second entry starts with one claimable
					// reward.
					if (_CardId == 96000201) {
						CMonthCardInfo r_cardInfo2 = null;
						if (WelfareState.dic_monthcard.ContainsKey (96000200)) {
							r_cardInfo2 = WelfareState.dic_monthcard [96000200];
						} else {
							r_cardInfo2 = new CMonthCardInfo ();
							r_cardInfo2.nRewardTimes = 1;
							WelfareState.dic_monthcard.Add (96000200, r_cardInfo2);
						}
						if (r_cardInfo2.nLeftDays != -1) {
							r_cardInfo2.nLeftDays = -1;
							r_cardInfo2.bOldState = false;
							r_cardInfo2.bNewState = true;
						} else {
							r_cardInfo2.bOldState = true;
							r_cardInfo2.bNewState = true;
						}
					}
				}
				//通知购买月卡
				if (OnBuyMonthCardNofity != null) {
					OnBuyMonthCardNofity (_CardId);
				}

				// 检查月卡红点
				m_iMoudlePlay.LogicRedPoint.ChangeRedPointState (RedPointFunctionType.MonthCard, true);
			}
		}

        /// <summary>
        /// On success one claimable reward is taken from the card, listeners are told and the point
        /// is rechecked; a card absent from dic_monthcard is only logged. Failed results, and
        /// replies before any state exists, change nothing.
        /// </summary>
        public void OnReciveSTakeMonthCardAwardResultMsg1210(message.STakeMonthCardAwardResultMsg1210 msg)
        {
            if (WelfareState != null)
            {
                if (msg.result)
                {
                    if (WelfareState.dic_monthcard.ContainsKey((int)msg.id))
                    {
                        WelfareState.dic_monthcard[(int)msg.id].nRewardTimes--;
                        if (OnGetMonthCardRewardNofity != null)
                        {
                            OnGetMonthCardRewardNofity((int)msg.id);
                        }
                        CheckMonthCardPoint();
                    }
                    else
                    {
                        BLog.E(this, "QRS:本地没有的月卡怎么领取的呢");
                    }
                }
            }
        }
        #endregion

        #region 成长基金

        /// <summary>
        /// Sets fund state 1, which CheckGrowFundPoint treats as claimable, signals listeners with
        /// (1, 0) and lights the point directly instead of rerunning the check.
        /// </summary>
        public void BuyGrowFundSuc()
        {
            if (WelfareState != null)
            {
                WelfareState.mGrowFund.nFundState = 1;
            }
            if (EventRefreshAwardState != null)
            {
                EventRefreshAwardState(1, 0);
            }
            //此处检查红点
            MoudlePlay.LogicRedPoint.ChangeRedPointState(RedPointFunctionType.GrowFund, true);
        }

        /// <summary>
        /// On success the claimed type and id are applied to the state, the same pair goes to
        /// listeners, and the fund point is recomputed.
        /// </summary>
        private void OnReceiveGetAward(message.STakeFundAwardResultMsg1234 msg)
        {
            if (WelfareState != null)
            {
                if (msg.result == true)
                {
                    WelfareState.ChangeFundState(msg.type, msg.id);
                    if (EventRefreshAwardState != null)
                    {
                        EventRefreshAwardState(msg.type, msg.id);
                    }
                    CheckGrowFundPoint();
                }
            }
        }
        //成长基金中升级可以领取
        public void CheckLevelFundAward()
        {
            // Listeners get (1, 1) first and the point is recomputed afterwards, so fund rows
            // newly reached by level can light it.
            if (EventRefreshAwardState != null)
            {
                EventRefreshAwardState(1, 1);
            }
            CheckGrowFundPoint();
        }
        public void SortFundList()
        {
            // Does nothing before the first state message.
            if (WelfareState != null)
            {
                WelfareState.SortFundData();
            }
        }
        #endregion

        #region 每日特惠

        public void OnRoleVIPChanged()
        {
            if (OnRefreshDailyBuy != null)
            {
                // Passes -1 so listeners refresh all purchases instead of one id.
                OnRefreshDailyBuy(-1);
            }
        }

        public void OnBuyDaily(int _id)
        {
            if (WelfareState != null)
            {
                if (WelfareState.mDailyBuy != null && WelfareState.mDailyBuy.lt_state != null)
                {
                    // A normal id sets that entry to state 1 and lowers its count by one,
                    // notifying with the id. DAILY_TIME_LIMITED sets every entry to state 1 with
                    // count 0 and notifies with -1. State 1 is what CheckDailyBuyPoint lights on,
                    // and the point is recomputed even when no entry matched.
                    if ((ChargeIDEnum)_id != ChargeIDEnum.DAILY_TIME_LIMITED)
                    {
                        for (int i = 0; i < WelfareState.mDailyBuy.lt_state.Count; i++)
                        {
                            CSingleDailyInfo info = WelfareState.mDailyBuy.lt_state[i];
                            if (info.nId == _id)
                            {
                                info.nState = 1;
                                info.CurCount--;
                                if (OnRefreshDailyBuy != null)
                                {
                                    OnRefreshDailyBuy(_id);
                                }
                                break;
                            }
                        }
                    }
                    else
                    {
                        for (int i = 0; i < WelfareState.mDailyBuy.lt_state.Count; i++)
                        {
                            CSingleDailyInfo info = WelfareState.mDailyBuy.lt_state[i];
                            info.nState = 1;
                            info.CurCount = 0;
                        }
                        if (OnRefreshDailyBuy != null)
                        {
                            OnRefreshDailyBuy(-1);
                        }
                    }
                    CheckDailyBuyPoint();
                }
            }
        }

        private void OnReciveGetDailyBuyAward(message.SEveryDayTakeResultMsg1266 _msg)
        {
            // Only successful results act. Type 2 copies the server's status onto the matching
            // entry and notifies with its id; any other type clears the day reward flag and
            // notifies with 0. The daily-buy point is recomputed afterwards.
            if (_msg.result == true)
            {
                if (WelfareState != null)
                {
                    if (WelfareState.mDailyBuy != null && WelfareState.mDailyBuy.lt_state != null)
                    {
                        if (_msg.type == 2)
                        {
                            for (int i = 0; i < WelfareState.mDailyBuy.lt_state.Count; i++)
                            {
                                CSingleDailyInfo info = WelfareState.mDailyBuy.lt_state[i];
                                if (info.nId == _msg.id)
                                {
                                    info.nState = _msg.status;
                                    if (OnRefreshDailyBuy != null)
                                    {
                                        OnRefreshDailyBuy(_msg.id);
                                    }
                                    break;
                                }
                            }
                        }
                        else
                        {
                            WelfareState.mDailyBuy.bDayRewardState = false;
                            if (OnRefreshDailyBuy != null)
                            {
                                OnRefreshDailyBuy(0);
                            }
                        }
                        CheckDailyBuyPoint();
                    }
                }
            }
        }

        #endregion

        #region 成长月卡

        // 成长月卡信息列表
        private List<GrowthMonthCardVO> m_growthMonthCardList = null;
        /// <summary>
        /// Null until the first growth card message, and again after ClearGrowthMonthCardList or
        /// Release.
        /// </summary>
        public List<GrowthMonthCardVO> growthMonthCardList { get { return m_growthMonthCardList; } }
        /// <summary>
        /// True when any card in the list has this recharge id; false while the list is null.
        /// </summary>
        public bool IsGrowthMonthCard(int id)
        {
            if (m_growthMonthCardList != null && m_growthMonthCardList.Exists(p => p.rechargetID == id))
                return true;

            return false;
        }

        public void ClearGrowthMonthCardList()
        {
            // Setting null rather than clearing makes IsGrowthMonthCard report false and makes the
            // next message allocate a fresh list.
            m_growthMonthCardList = null;
        }
        #endregion

     

        #region 邀请好友

        /// <summary>
        /// Only a successful result sets the invite reward flag and notifies; failures are silent.
        /// </summary>
        private void HandleSBeInvitationResultMsg10027(message.SBeInvitationResultMsg10027 msg)
        {
            if (msg.result)
            {
                _welfareState.mInviteFriendsInfo.InviteRewardState = true;
                if (null != EventGetInviteReward)
                    EventGetInviteReward();
            }
        }

        /// <summary>
        /// Replaces invite data through SetInviteData, then recomputes the invite point before
        /// notifying, so listeners see an up-to-date point.
        /// </summary>
        private void HandleSUpdateInvitationStateMsg10024(message.SUpdateInvitationStateMsg10024 msg)
        {
            _welfareState.SetInviteData(msg);
            CheckInviteFriendRedPointState();
            if (null != EventUpdateInviteInfo)
                EventUpdateInviteInfo();
        }

        /// <summary>
        /// A true state marks the daily invite box as taken and notifies; otherwise nothing
        /// changes.
        /// </summary>
        private void HandleSOpenInviteBoxRewardResultMsg10026(message.SOpenInviteBoxRewardResultMsg10026 msg)
        {
            if (msg.state)
            {
                _welfareState.mInviteFriendsInfo.BisGetDailyReward = true;
                if (null != EventInviteFriendDailyReward)
                    EventInviteFriendDailyReward();
            }
        }

        #endregion

        #region 青龙元神

        /// <summary>
        /// Ignored before the full welfare state exists, because the god amulet data is stored on
        /// that shared object.
        /// </summary>
        private void HandleSGodAmuletInfoMsg20020(message.SGodAmuletInfoMsg20020 msg)
        {
            if (_welfareState == null) return;
            _welfareState.SetGodAmuletData(msg);
            CheckGodAmuletRedPointState();
            if (null != EventUpdateGodAmuletInfo)
                EventUpdateGodAmuletInfo();
        }

        /// <summary>
        /// Progress is overwritten from the reply, so the point follows the new value against the
        /// same threshold of 6; listeners then get the reply's result flag.
        /// </summary>
        private void HandleSRewardBoxResult20022(message.SRewardBoxResult20022 msg)
        {
            _welfareState.mGodAmuletInfo.Progress = msg.progressNum;
            CheckGodAmuletRedPointState();
            if (null != EventRewardBoxResult)
                EventRewardBoxResult(msg.result);
        }

        #endregion

        #region 天候图

        /// <summary>
        /// Filled by the normal kind's reward-window reply; null until then and again after
        /// Release.
        /// </summary>
        public List<IdAndIntValue> LtOrderReward { get; private set; }
        public List<IdAndIntValue> LtOrderRewardCanGet { get; private set; }
        /// <summary>
        /// Type 0 asks for the normal kind and 1 for the super kind; the reply reaches
        /// HandleSTombOrderDataMsg20060 carrying the same type.
        /// </summary>
        public void Send_CTombOrderInfoMsg20059(int type)
        {
            message.CTombOrderInfoMsg20059 msg = new message.CTombOrderInfoMsg20059();
            msg.type = type;//0天候图  1是至尊天候图
            ATPackage.Instance.SendToServer(msg, m_iMoudlePlay.Master.NetGame);
        }

        /// <summary>
        /// 购买天候图商品
        /// <param name="dataId">天候图表Id</param>
        /// <param name="itemId">商品ID</param>
        /// <param name="itemBuyNum">购买数量</param>
        /// <param name="_type">0是天候图1是至尊天候图</param>
        /// </summary>
        public void Send_CBuyTombOrderShopItemMsg20061(int dataId, int itemId,int itemBuyNum, TombOrderType _type)
        {
            // The table row, item and quantity are sent as given, with the kind as the integer
            // value of TombOrderType.
            message.CBuyTombOrderShopItemMsg20061 msg = new message.CBuyTombOrderShopItemMsg20061();
            msg.dataId = dataId;
            msg.itemId = itemId;
            msg.itemBuyNum = itemBuyNum;
            msg.type = (int)_type;
            ATPackage.Instance.SendToServer(msg, m_iMoudlePlay.Master.NetGame);
        }
        
        /// <summary>
        /// The data is stored first; for type 0 or 1 the matching point is then rechecked and that
        /// kind's refresh and charge events are raised, the charge event with whether master was
        /// bought. Other types are stored but raise nothing, and data arriving before the full
        /// state is dropped.
        /// </summary>
        public void HandleSTombOrderDataMsg20060(message.STombOrderDataMsg20060 msg20060)
        {

            if (_welfareState == null)
                return;
            _welfareState.SetTombOrderData(msg20060);
            if (msg20060.type == 0)
            {
                CheckTombOrderRedPointState();
                if (EventRefreshTombOrderData != null)
                {
                    EventRefreshTombOrderData();
                }
                if (EventChargeSuccess != null)
                {
                    EventChargeSuccess(msg20060.isBuyMaster);
                }
            }
            else if (msg20060.type == 1)
            {
                CheckSuperTombOrderRedPointState();
                if (EventRefreshSuperTombOrderData != null)
                {
                    EventRefreshSuperTombOrderData();
                }
                if (EventSuperChargeSuccess != null)
                {
                    EventSuperChargeSuccess(msg20060.isBuyMaster);
                }
            }
            
        }
        /// <summary>
        /// Raised by HandleSTombDailyReward2842 after the normal kind's daily reward state changes.
        /// </summary>
        public Action EventRefreshTombOrderDataDailyReward;
        public Action EventRefreshTombOrderData;
        public Action<bool> EventChargeSuccess;
        //购买等级同意
        private void HandleSTombOrderBuyLevelResultMsg2780(message.STombOrderBuyLevelResultMsg2780 obj)
        {
            // Code 0 shows a success notice, one notice id for the normal kind and another for any
            // other type; non-zero codes show nothing.
            if (obj.type == (int)TombOrderType.TombOrder)
            {
                if(obj.code == 0)
                    MoudlePlay.ShowNotice(90980141);//购买等级成功
            }
            else
            {
                if (obj.code == 0)
                    MoudlePlay.ShowNotice(90980265);//购买等级成功
            }
        }
        public int currectSelectShopItem = 0;
        public Action EventRefreshSuperTombOrderDataDailyReward;
        public Action EventRefreshSuperTombOrderData;
        /// <summary>
        /// Raised for the super kind from HandleSTombOrderDataMsg20060 with whether master was
        /// bought.
        /// </summary>
        public Action<bool> EventSuperChargeSuccess;
        public int curSuperSelectShopItem = 0;

        /// <summary>
        /// Sends the level and the kind; the reply arrives in
        /// HandleSTombOrderBuyLevelResultMsg2780.
        /// </summary>
        public void CTombOrderBuyLevelMsg2779(int level, TombOrderType _type = TombOrderType.TombOrder)
        {
            message.CTombOrderBuyLevelMsg2779 _msg = new message.CTombOrderBuyLevelMsg2779();
            _msg.level = level;
            _msg.type = (int)_type;
            ATPackage.Instance.SendToServer(_msg, m_iMoudlePlay.Master.NetGame);

        }

        /// <summary>
        /// 天候图领取
        /// </summary>
        /// <param name="type">1日常  2购物 3周常 4全部（0：天候图 1：至尊天候图）</param>
        /// <param name="_type"></param>
        public void Send_CGetRewardMsg20063(int type, TombOrderType _type = TombOrderType.TombOrder, List<int> ids = null)
        {
            // Given ids are copied into the message's list one by one; a null list sends none.
            message.CGetRewardMsg20063 msg = new message.CGetRewardMsg20063();
            msg.type = type;
            msg.tombtype = (int)_type;
            if (ids != null)
            {
                for (int i = 0; i < ids.Count; i++)
                {
                    msg.ids.Add(ids[i]);
                }
            }
            ATPackage.Instance.SendToServer(msg, m_iMoudlePlay.Master.NetGame);
        }


        public void ReqTombOrderRewardWindos(TombOrderType _type = TombOrderType.TombOrder)
        {
            // The reply arrives as SResponseTombOrderRewardMsg2815, which fills the reward lists
            // and opens the purchase window.
            message.CRequestTombOrderRewardMsg2814 msg = new message.CRequestTombOrderRewardMsg2814();
            msg.type = (int)_type;
            ATPackage.Instance.SendToServer(msg, m_iMoudlePlay.Master.NetGame);
        }
        /// <summary>
        /// 单人购买//通过购买显示图片
        /// </summary>
        /// <param name="msg"></param>
        public void HandleBOpenBuyTombOrderMsg2813(message.BOpenBuyTombOrderMsg2813 msg)
        {
            // A server push that starts the window flow by asking for the reward lists of the
            // pushed kind.
            ReqTombOrderRewardWindos((TombOrderType)msg.type);
        }

        /// <summary>
        /// Acts only when the player has not bought master for that kind. Each supplied reward list
        /// is rebuilt as item id and count pairs, created on first use and cleared otherwise,
        /// sorted by quality, then the matching purchase window opens if hidden. A null list in the
        /// message keeps the earlier contents.
        /// </summary>
        public void HandleSResponseTombOrderRewardMsg2815(message.SResponseTombOrderRewardMsg2815 msg)
        {
            //数据包格式参照 服务器返回 购买弹窗显示天候图提供信息
            if (msg.type == 0)
            {
                //天候图 打开界面
                if (WelfareState != null && WelfareState.mTombOrderInfo != null && !WelfareState.mTombOrderInfo.isMaster)
                {
                    if (msg.allReward != null)
                    {
                        if (LtOrderReward == null)
                        {
                            LtOrderReward = new List<IdAndIntValue>();
                        }
                        else
                        {
                            LtOrderReward.Clear();
                        }
                        for (int i = 0; i < msg.allReward.Count; i++)
                        {
                            IdAndIntValue info = new IdAndIntValue();
                            info.nID = msg.allReward[i].itemId;
                            info.nValue = msg.allReward[i].num;
                            LtOrderReward.Add(info);
                        }
                        // itemB is compared with itemA, so higher quality comes first: qualities 2
                        // and 5 order as 5, 2. List.Sort is not stable, so equal qualities keep no
                        // set order.
                        LtOrderReward.Sort((a, d) =>
                        {
                            Data.ItemBaseData itemA = AData<Data.ItemBaseData>.Dict[a.nID];
                            Data.ItemBaseData itemB = AData<Data.ItemBaseData>.Dict[d.nID];
                            if (itemA != null && itemB != null)
                            {
                                return itemB.quality.CompareTo(itemA.quality);
                            }
                            return 0;
                        });
                    }

                    if (msg.nowReward != null)
                    {
                        if (LtOrderRewardCanGet == null)
                        {
                            LtOrderRewardCanGet = new List<IdAndIntValue>();
                        }
                        else
                        {
                            LtOrderRewardCanGet.Clear();
                        }
                        for (int i = 0; i < msg.nowReward.Count; i++)
                        {
                            IdAndIntValue info = new IdAndIntValue();
                            info.nID = msg.nowReward[i].itemId;
                            info.nValue = msg.nowReward[i].num;
                            LtOrderRewardCanGet.Add(info);
                        }
                        // Same descending-quality order as the full reward list.
                        LtOrderRewardCanGet.Sort((a, d) =>
                        {
                            Data.ItemBaseData itemA = AData<Data.ItemBaseData>.Dict[a.nID];
                            Data.ItemBaseData itemB = AData<Data.ItemBaseData>.Dict[d.nID];
                            if (itemA != null && itemB != null)
                            {
                                return itemB.quality.CompareTo(itemA.quality);
                            }
                            return 0;
                        });
                    }
                    // Opens only when hidden, so a second reply while the window is shown updates
                    // the lists without reopening it.
                    if (CUiTombOrderBuyLogic != null && !CUiTombOrderBuyLogic.IsShowing)
                    {
                        CUiTombOrderBuyLogic.Open();
                    }
                }
            }
            else if (msg.type == 1)
            {
                //至尊天候图
                //天候图 打开界面
                if (WelfareState != null && WelfareState.mSuperTombOrderInfo != null && !WelfareState.mSuperTombOrderInfo.isMaster)
                {
                    // Same rebuild as the normal kind, written into the super lists.
                    if (msg.allReward != null)
                    {
                        if (LtSpuerOrderReward == null)
                        {
                            LtSpuerOrderReward = new List<IdAndIntValue>();
                        }
                        else
                        {
                            LtSpuerOrderReward.Clear();
                        }
                        for (int i = 0; i < msg.allReward.Count; i++)
                        {
                            IdAndIntValue info = new IdAndIntValue();
                            info.nID = msg.allReward[i].itemId;
                            info.nValue = msg.allReward[i].num;
                            LtSpuerOrderReward.Add(info);
                        }
                        LtSpuerOrderReward.Sort((a, d) =>
                        {
                            Data.ItemBaseData itemA = AData<Data.ItemBaseData>.Dict[a.nID];
                            Data.ItemBaseData itemB = AData<Data.ItemBaseData>.Dict[d.nID];
                            if (itemA != null && itemB != null)
                            {
                                return itemB.quality.CompareTo(itemA.quality);
                            }
                            return 0;
                        });
                    }

                    if (msg.nowReward != null)
                    {
                        if (LtSuperOrderRewardCanGet == null)
                        {
                            LtSuperOrderRewardCanGet = new List<IdAndIntValue>();
                        }
                        else
                        {
                            LtSuperOrderRewardCanGet.Clear();
                        }
                        for (int i = 0; i < msg.nowReward.Count; i++)
                        {
                            IdAndIntValue info = new IdAndIntValue();
                            info.nID = msg.nowReward[i].itemId;
                            info.nValue = msg.nowReward[i].num;
                            LtSuperOrderRewardCanGet.Add(info);
                        }
                        // Same descending-quality order as the other lists.
                        LtSuperOrderRewardCanGet.Sort((a, d) =>
                        {
                            Data.ItemBaseData itemA = AData<Data.ItemBaseData>.Dict[a.nID];
                            Data.ItemBaseData itemB = AData<Data.ItemBaseData>.Dict[d.nID];
                            if (itemA != null && itemB != null)
                            {
                                return itemB.quality.CompareTo(itemA.quality);
                            }
                            return 0;
                        });
                    }
                    // Same open-if-hidden rule as the normal window.
                    if (UiSuperTombOrderBuyLogic != null && !UiSuperTombOrderBuyLogic.IsShowing)
                    {
                        UiSuperTombOrderBuyLogic.Open();
                    }
                }
            }
          
        }

        /// <summary>
        /// 收到天候图更改信息
        /// </summary>
        /// <param name="msg"></param>
        private void HandleSTombDailyReward2842(message.STombDailyReward2842 msg)
        {
            // Applies the daily reward state to the matching kind, rechecks its point and raises
            // its daily refresh event; skipped when that kind's info has not arrived yet.
            if (msg.type == 0)
            {
                if (WelfareState != null && WelfareState.mTombOrderInfo != null)
                {
                    WelfareState.mTombOrderInfo.SetDailyRewardState(msg.tombDailyReward);
                    CheckTombOrderRedPointState();
                    if (EventRefreshTombOrderDataDailyReward != null)
                    {
                        EventRefreshTombOrderDataDailyReward();
                    }
                }
            }
            else if (msg.type == 1)
            {
                if (WelfareState != null && WelfareState.mSuperTombOrderInfo != null)
                {
                    WelfareState.mSuperTombOrderInfo.SetDailyRewardState(msg.tombDailyReward);
                    CheckSuperTombOrderRedPointState();
                    if (EventRefreshSuperTombOrderDataDailyReward != null)
                    {
                        EventRefreshSuperTombOrderDataDailyReward();
                    }
                }
            }
        }
        /// <summary>
        /// 请求领取每日礼包
        /// </summary>
        public void SendCTakeTombDailyReward2841(TombOrderType type = TombOrderType.TombOrder)
        {
            // The result returns as STombDailyReward2842 for the same kind.
            message.CTakeTombDailyReward2841 msg = new message.CTakeTombDailyReward2841();
            msg.type = (int)type;
            ATPackage.Instance.SendToServer(msg, m_iMoudlePlay.Master.NetGame);
        }

        /// <summary>
        /// Super-kind counterpart of LtOrderReward, filled for type 1.
        /// </summary>
        public List<IdAndIntValue> LtSpuerOrderReward { get; private set; }

        /// <summary>
        /// Super-kind counterpart of LtOrderRewardCanGet.
        /// </summary>
        public List<IdAndIntValue> LtSuperOrderRewardCanGet { get; private set; }
        #endregion

        /// <summary>
        /// The first two members take 0 and 1 by position and the last two are set to 2 and 3, so
        /// all four values differ; RequestTheBuyBackInfo sends the value as an int.
        /// </summary>
        public enum theType_buyBack
        {
            Silver,  //--银币
            RMB,     //--人民币
            theSlivers = 2,
            theRMB = 3,
        }


        //充值月卡
        public delegate void DelegateBuyMonthCard(int _CardId);
        /// <summary>
        /// Raised by OnActivieMonthCard and AddMonthCard with the id used as the dic_monthcard key.
        /// </summary>
        public DelegateBuyMonthCard OnBuyMonthCardNofity;
        //获得月卡
        public delegate void DelegateGetMonthCardReward(int _CardId);
        /// <summary>
        /// Raised after a claimed month card reward has been taken from the card's nRewardTimes.
        /// </summary>
        public DelegateGetMonthCardReward OnGetMonthCardRewardNofity;
        //成长基金
        public Action<int, int> EventRefreshAwardState;
        //每日特惠数量刷新（-1表示只刷新全部购买，0表示所有数量刷新，其他表示具体的购买id）
        public Action<int> OnRefreshDailyBuy;

        public delegate void DelegateWelfareStateInfo(WelfareStateInfo welfareInfo);
        public delegate void DelegateSignInSuccess();
        public delegate void DelegateSignInPlayEffect(int id);
        public delegate void DelegateGetMonthAwardSuccess(int id);
        public delegate void DelegateGetGiftBagAwardSuccess(int id);
        public delegate void DelegateGetTotalSignAwardSuccess(int id);
        public delegate void DelegateGetEightDayAwardSuccess(int id);

        //找回 通知
        public Action<int, bool, int> theGetResultNotice;

        //邀请好友领取奖励
        public Action EventGetInviteReward;
        //更新邀请界面信息
        public Action EventUpdateInviteInfo;

        //邀请好友每日奖励
        public Action EventInviteFriendDailyReward;

        //更新青龙元神信息
        public Action EventUpdateGodAmuletInfo;
        /// <summary>
        /// Receives the box reply's result flag after Progress and the point are updated.
        /// </summary>
        public Action<bool> EventRewardBoxResult;

    }
}
