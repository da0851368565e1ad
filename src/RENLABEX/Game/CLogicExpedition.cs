/*
 * Drives the expedition challenge mode on the client. It registers handlers for the expedition
 * server replies, sends the matching requests, and keeps the state those exchanges produce.
 * Replies flow into NewExpeditionProgressInfo (counters, season, opponent list),
 * ExpeditionLevelResultInfo and rewardItems (the last fight's outcome and drops), then out to the
 * UI through the public Action events and the red-point module. Entering an instance starts a
 * timed start-of-battle countdown on m_timer and opens an exit panel; its callback quits the
 * instance and reopens the expedition window once the town scene has loaded. Create must run
 * before any reply can arrive, and Release undoes it and closes every window logic created so far.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using RENLABEX.Ui;
using RENLABEX.Data;

/// <summary>
/// 远征挑战模块逻辑
/// </summary>
namespace RENLABEX.Game
{
    public class CLogicExpedition : CLogicBase
    {
        /// <summary>
        /// Created on the first read of NewExpeditionProgressInfo and not cleared in Release, so
        /// progress survives a Release/Create cycle.
        /// </summary>
        private CNewExpeditionProgressInfo m_aNewExpeditionProgressInfo;
     
        /// <summary>
        /// Game module passed to the constructor; every UI, team, item and network call in this
        /// class goes through it.
        /// </summary>
        private CMoudlePlay m_iMoudlePlay;

        /// <summary>
        /// Filled from the instance-end and quick-result messages; set to null in Release, so the
        /// next read creates an empty one.
        /// </summary>
        private CExpeditionLevelResultInfo m_aExpeditionLevelResultInfo;
     
        /// <summary>
        /// These window logics are created lazily by the matching properties from MoudlePlay, and
        /// closed and set to null in Release, so a later read builds a new instance.
        /// </summary>
        private UiNewExpeditionLogic m_uiNewExpeditionLogic;

        private UiNewExpeditionRewardWndLogic m_UiNewExpeditionRewardWndLogic;

        private UiNewExpeditionRecordWndLogic m_UiNewExpeditionRecordWndLogic;

        private UiNewExpeditionRankWndLogic m_UiNewExpeditionRankWndLogic;

        private UiNewExpeditionTipLogic m_UiNewExpeditionTipLogic;

        /// <summary>
        /// Raised after a 2401 reply is applied; the argument is true when the reply's type is 1,
        /// the type sent by SendCExpedition2InfoMsg2400(true).
        /// </summary>
        public Action<bool> EventNewExpeditionWndRefresh;

        public Action EventBoxRewardRefresh;

        /// <summary>
        /// Receives the winNum of a confirmed season-reward claim, reply type 1.
        /// </summary>
        public Action<int> EventSeasonRewardRefresh;

        public Action EventBuyChallengeNumRefresh;

        /// <summary>
        /// Rank and record replies are passed to these events unchanged; nothing from them is
        /// stored here.
        /// </summary>
        public Action<message.SRespExpedition2RankListMsg2403> EventNewExpeditionRankRefresh;

        public Action<message.SRespExpedition2RecordListMsg2405> EventNewExpeditionRecordRefresh;

        //倒计时
        public const int nCountDownWaitTime = 5;
        /// <summary>
        /// Countdown timing in seconds: the countdown starts nCountDownWaitTime after the instance
        /// opens and lasts nCountDownLastTime, so it spans 5 + 4 = 9 seconds in all, the
        /// allShowTime used in ShowEnterExpeditionCountDown.
        /// </summary>
        public const int nCountDownLastTime = 4;
        /// <summary>
        /// Drops of the last finished or quick-cleared fight; set by the end and quick-result
        /// handlers, cleared when a new start succeeds, and consumed once by OpenGetRewardWnd.
        /// </summary>
        public List<message.openBoxItem> rewardItems = null;

        public CNewExpeditionProgressInfo NewExpeditionProgressInfo
        {
            get
            {
                if (null == m_aNewExpeditionProgressInfo)
                {
                    m_aNewExpeditionProgressInfo = new CNewExpeditionProgressInfo();
                }

                return m_aNewExpeditionProgressInfo;
            }
        }

        public CMoudlePlay MoudlePlay
        {
            get
            {
                return m_iMoudlePlay;
            }
        }
        /// <summary>
        /// Key for the countdown timer; StopAllSelf on it cancels a pending countdown before one is
        /// rescheduled, on exit and in Release.
        /// </summary>
        TimeCallBack.Timer m_timer = new TimeCallBack.Timer();
        public CLogicExpedition(CMoudlePlay aMoudlePlay)
        {
            m_iMoudlePlay = aMoudlePlay;
        }
        /// <summary>
        /// True when the current world's template type is the expedition world type; it reads
        /// m_iMoudlePlay.World, so a world must be loaded.
        /// </summary>
        public bool IsInExpedition
        {
            get
            {
                return (int)E_WorldType.E_World_Expedition == m_iMoudlePlay.World.DatWorldTemplate.world_type;
            }
        }
        public CExpeditionLevelResultInfo ExpeditionLevelResultInfo
        {
            get
            {
                if (null == m_aExpeditionLevelResultInfo)
                {
                    m_aExpeditionLevelResultInfo = new CExpeditionLevelResultInfo();
                }
                return m_aExpeditionLevelResultInfo;
            }
        }

        public UiNewExpeditionLogic NewExpeditionLogic
        {
            get
            {
                if (null == m_uiNewExpeditionLogic)
                {
                    m_uiNewExpeditionLogic = new UiNewExpeditionLogic(MoudlePlay);
                }
                return m_uiNewExpeditionLogic;
            }
        }

        public UiNewExpeditionRewardWndLogic UiNewExpeditionRewardWndLogic
        {
            get
            {
                if (null == m_UiNewExpeditionRewardWndLogic)
                {
                    m_UiNewExpeditionRewardWndLogic = new UiNewExpeditionRewardWndLogic(MoudlePlay);
                }
                return m_UiNewExpeditionRewardWndLogic;
            }
        }

        public UiNewExpeditionRecordWndLogic UiNewExpeditionRecordWndLogic
        {
            get
            {
                if (null == m_UiNewExpeditionRecordWndLogic)
                {
                    m_UiNewExpeditionRecordWndLogic = new UiNewExpeditionRecordWndLogic(MoudlePlay);
                }
                return m_UiNewExpeditionRecordWndLogic;
            }
        }

        public UiNewExpeditionRankWndLogic UiNewExpeditionRankWndLogic
        {
            get
            {
                if (null == m_UiNewExpeditionRankWndLogic)
                {
                    m_UiNewExpeditionRankWndLogic = new UiNewExpeditionRankWndLogic(MoudlePlay);
                }
                return m_UiNewExpeditionRankWndLogic;
            }
        }

        public UiNewExpeditionTipLogic UiNewExpeditionTipLogic
        {
            get
            {
                if (null == m_UiNewExpeditionTipLogic)
                {
                    m_UiNewExpeditionTipLogic = new UiNewExpeditionTipLogic(MoudlePlay);
                }
                return m_UiNewExpeditionTipLogic;
            }
        }

        #region 接口重载

        /// <summary>
        /// Binds each expedition server reply to its handler; Release removes the same nine pairs,
        /// so a handler added here needs a matching removal there.
        /// </summary>
        public override void Create()
        {
            //进入远征返回
            RENLABEX.Net.ATPackage.Instance.RegistResponseCallback<message.SExpeditionInstanceBeforeMsg1463>(
                (ushort)RENLABEX.Net.ProtocolId.Server.SExpeditionInstanceBeforeMsg1463,
            HandleEnterExpeditionInstanceMsg);
            //远征结束返回
            RENLABEX.Net.ATPackage.Instance.RegistResponseCallback<message.SExpeditionInstanceEndMsg1462>(
                (ushort)RENLABEX.Net.ProtocolId.Server.SExpeditionInstanceEndMsg1462,
            HandleExpeditionInstanceEndMsg);

            RENLABEX.Net.ATPackage.Instance.RegistResponseCallback<message.SExpedition2ResultInfoMsg2401>(
               (ushort)RENLABEX.Net.ProtocolId.Server.SExpedition2ResultInfoMsg2401,
            HandleSExpedition2ResultInfoMsg2401);

            RENLABEX.Net.ATPackage.Instance.RegistResponseCallback<message.SRespExpedition2RankListMsg2403>(
               (ushort)RENLABEX.Net.ProtocolId.Server.SRespExpedition2RankListMsg2403,
            HandleSRespExpedition2RankListMsg2403);

            RENLABEX.Net.ATPackage.Instance.RegistResponseCallback<message.SRespExpedition2RecordListMsg2405>(
               (ushort)RENLABEX.Net.ProtocolId.Server.SRespExpedition2RecordListMsg2405,
            HandleSRespExpedition2RecordListMsg2405);

            RENLABEX.Net.ATPackage.Instance.RegistResponseCallback<message.SBuyNumExpedition2ResultMsg2407>(
               (ushort)RENLABEX.Net.ProtocolId.Server.SBuyNumExpedition2ResultMsg2407,
            HandleSBuyNumExpedition2ResultMsg2407);

            RENLABEX.Net.ATPackage.Instance.RegistResponseCallback<message.SGetWinExpedition2RewardResultMsg2409>(
               (ushort)RENLABEX.Net.ProtocolId.Server.SGetWinExpedition2RewardResultMsg2409,
            HandleSGetWinExpedition2RewardResultMsg2409);

            RENLABEX.Net.ATPackage.Instance.RegistResponseCallback<message.SStartExpedition2ResultMsg2411>(
               (ushort)RENLABEX.Net.ProtocolId.Server.SStartExpedition2ResultMsg2411,
            HandleSStartExpedition2ResultMsg2411);

            RENLABEX.Net.ATPackage.Instance.RegistResponseCallback<message.SExpeditionQuickResultMsg2809>(
               (ushort)RENLABEX.Net.ProtocolId.Server.SExpeditionQuickResultMsg2809,
            HandleSSExpeditionQuickResultMsg2809);
            base.Create();
        }

        public override void Release()
        {
            RENLABEX.Net.ATPackage.Instance.UnregistResponseCallBack<message.SExpeditionInstanceBeforeMsg1463>(
                (ushort)RENLABEX.Net.ProtocolId.Server.SExpeditionInstanceBeforeMsg1463,
            HandleEnterExpeditionInstanceMsg);
            RENLABEX.Net.ATPackage.Instance.UnregistResponseCallBack<message.SExpeditionInstanceEndMsg1462>(
                (ushort)RENLABEX.Net.ProtocolId.Server.SExpeditionInstanceEndMsg1462,
            HandleExpeditionInstanceEndMsg);
            RENLABEX.Net.ATPackage.Instance.UnregistResponseCallBack<message.SExpedition2ResultInfoMsg2401>(
               (ushort)RENLABEX.Net.ProtocolId.Server.SExpedition2ResultInfoMsg2401,
            HandleSExpedition2ResultInfoMsg2401);

            RENLABEX.Net.ATPackage.Instance.UnregistResponseCallBack<message.SRespExpedition2RankListMsg2403>(
               (ushort)RENLABEX.Net.ProtocolId.Server.SRespExpedition2RankListMsg2403,
            HandleSRespExpedition2RankListMsg2403);

            RENLABEX.Net.ATPackage.Instance.UnregistResponseCallBack<message.SRespExpedition2RecordListMsg2405>(
              (ushort)RENLABEX.Net.ProtocolId.Server.SRespExpedition2RecordListMsg2405,
            HandleSRespExpedition2RecordListMsg2405);

            RENLABEX.Net.ATPackage.Instance.UnregistResponseCallBack<message.SBuyNumExpedition2ResultMsg2407>(
               (ushort)RENLABEX.Net.ProtocolId.Server.SBuyNumExpedition2ResultMsg2407,
            HandleSBuyNumExpedition2ResultMsg2407);

            RENLABEX.Net.ATPackage.Instance.UnregistResponseCallBack<message.SGetWinExpedition2RewardResultMsg2409>(
               (ushort)RENLABEX.Net.ProtocolId.Server.SGetWinExpedition2RewardResultMsg2409,
            HandleSGetWinExpedition2RewardResultMsg2409);

            RENLABEX.Net.ATPackage.Instance.UnregistResponseCallBack<message.SStartExpedition2ResultMsg2411>(
               (ushort)RENLABEX.Net.ProtocolId.Server.SStartExpedition2ResultMsg2411,
            HandleSStartExpedition2ResultMsg2411);
            RENLABEX.Net.ATPackage.Instance.UnregistResponseCallBack<message.SExpeditionQuickResultMsg2809>(
              (ushort)RENLABEX.Net.ProtocolId.Server.SExpeditionQuickResultMsg2809,
           HandleSSExpeditionQuickResultMsg2809);
            // Each window logic is closed and dropped so the lazy properties build fresh instances
            // after the next Create.
            if (m_uiNewExpeditionLogic != null)
            {
                m_uiNewExpeditionLogic.Close();
                m_uiNewExpeditionLogic = null;
            }

            if (m_UiNewExpeditionRewardWndLogic != null)
            {
                m_UiNewExpeditionRewardWndLogic.Close();
                m_UiNewExpeditionRewardWndLogic = null;
            }

            if (m_UiNewExpeditionRecordWndLogic != null)
            {
                m_UiNewExpeditionRecordWndLogic.Close();
                m_UiNewExpeditionRecordWndLogic = null;
            }

            if (m_UiNewExpeditionRankWndLogic != null)
            {
                m_UiNewExpeditionRankWndLogic.Close();
                m_UiNewExpeditionRankWndLogic = null;
            }

            if (m_UiNewExpeditionTipLogic != null)
            {
                m_UiNewExpeditionTipLogic.Close();
                m_UiNewExpeditionTipLogic = null;
            }

            // Clearing the result and the drops keeps an old reward popup from showing after
            // re-creation; the progress info is kept.
            m_aExpeditionLevelResultInfo = null;
            rewardItems = null;
            TimeCallBack.StopAllSelf(m_timer);
            base.Release();
        }

        #endregion
        #region 响应相关

        /// <summary>
        /// 进入远征副本倒计时
        /// </summary>
        /// <param name="nLeftTime"></param>
        private void ShowEnterExpeditionCountDown(float nLeftTime)
        {
            // Turns the remaining time into time elapsed since the instance opened, with
            // close_time and nLeftTime taken in the same unit (the caller passes seconds).
            // Example: close_time 600 with 597 left gives 3 elapsed.
            float nElapsedTime = ExpeditionConfigData.Get().close_time - nLeftTime;
            // 9 equals nCountDownWaitTime + nCountDownLastTime, the last elapsed time at which any
            // part of the countdown can still show.
            int allShowTime = 9;
            //如果副本已进行的时间小于9秒，就显示倒计时
            if (nElapsedTime < allShowTime)
            {
                //如果已进行的时间小于5秒，就等到第5秒再开始倒计时
                if (nElapsedTime < nCountDownWaitTime)
                {
                    // Cancels a countdown already scheduled, so entering twice does not queue two.
                    TimeCallBack.StopAllSelf(m_timer);

                    // Example: 3 seconds elapsed schedules UpdateCountDownTimer once, after 5 - 3
                    // = 2 seconds, and that callback opens the full 4-second countdown.
                    TimeCallBack.BeginForNormalCallBack(m_timer, nCountDownWaitTime - nElapsedTime, UpdateCountDownTimer,
                                                 TimeCallBack.E_Style.E_Style_Once);
                        
                }
                else
                {
                    // A late entry shows only what is left of the 9-second window: 7 elapsed opens
                    // a 2-second countdown, and at 9 or more nothing is shown.
                    float fLeftTime = allShowTime - nElapsedTime;
                    MoudlePlay.UICountDownLogic.Open(fLeftTime, E_CountDownType.StartBattle,
                                                      nCountDownLastTime, 0.7f);
                }
            }
        }
        /// <summary>
        /// One-shot timer callback: it stops the timer key, then opens the full nCountDownLastTime
        /// countdown.
        /// </summary>
        private void UpdateCountDownTimer(object timer)
        {
            TimeCallBack.StopAllSelf(m_timer);
            MoudlePlay.UICountDownLogic.Open((float)nCountDownLastTime, E_CountDownType.StartBattle,
                                          nCountDownLastTime, 0.7f);
        }

        /// <summary>
        /// 检查当前角色是否处于繁忙状态
        /// </summary>
        /// <returns></returns>
        private bool CheckIsBusy()
        {

            // The only busy condition checked is an active union escort; the player gets a notice
            // and the caller drops the request.
            if (MoudlePlay.LogicUnion.UnionEscort.IsDoingEscort())
            {
                MoudlePlay.ShowNotice((int)E_TextId.TEXTID_90161095, 0);//Notice {表格：字典表}90161095【正在护送马车，无法远征。】
                return true;
            }

            return false;
        }

        /// <summary>
        /// 远征副本结束返回
        /// </summary>
        /// <param name="msg"></param>
        private void HandleExpeditionInstanceEndMsg(message.SExpeditionInstanceEndMsg1462 msg)
        {      
            // The result and the drop list are stored before the result window opens, so that
            // window and a later OpenGetRewardWnd can read them.
            ExpeditionLevelResultInfo.SetUp(msg);
            rewardItems = msg.dropItems;

            //关闭复活窗口
            if (MoudlePlay.FightLogic != null)
            {
                MoudlePlay.FightLogic.CloseReliveWindow();
            }
            //胜利失败界面
            MoudlePlay.WinOrLoseResultLogic.Open(ECombatResult.Expedition, 30f);
        }

        private void HandleEnterExpeditionInstanceMsg(message.SExpeditionInstanceBeforeMsg1463 msg)
        {
            // Closes an open item message box before the exit panel and countdown appear.
            if (m_iMoudlePlay.MessageBoxWithItemLogic.IsShowing)
            {
                m_iMoudlePlay.MessageBoxWithItemLogic.Close();
            }
            // closeTime minus the current server time is treated as milliseconds. The exit panel
            // gets that span as an int and calls ExitExpeditionInstance; the countdown gets the
            // same span divided by 1000.
            MoudlePlay.LogicUnionWar.UnionWarExitLogic.Open(
                                (int)((msg.closeTime - m_iMoudlePlay.Master.CurServerTimeMS)),
                                ExitExpeditionInstance);
            ShowEnterExpeditionCountDown((msg.closeTime - m_iMoudlePlay.Master.CurServerTimeMS) / 1000.0f);
        }

        #endregion
        #region 请求相关

        /// <summary>
        /// Requests a quick clear against the opponent at nRank/nRoleId. In a team, the send is
        /// wrapped in a closure and handed to TeamLogic.EnterSingleCopy with a text id, so the
        /// message goes out only if that call runs the closure; without a team it is sent at once.
        /// The reply arrives as 2809.
        /// </summary>
        public void SendCExpeditionQuickMsg2808(int nRank, int nRoleId, bool bIsNeedCheck)
        {
            //繁忙检查
            if (CheckIsBusy())
            {
                return;
            }

            System.Action func = null;
            if (m_iMoudlePlay.TeamLogic.HaveTeam)
            {
                func = () =>
                {
                    message.CExpeditionQuickMsg2808 newMsg = new  message.CExpeditionQuickMsg2808();
                    newMsg.rank = nRank;
                    newMsg.roleId = nRoleId;
                    newMsg.isCheck = bIsNeedCheck;
                    RENLABEX.Net.ATPackage.Instance.SendToServer(newMsg, MoudlePlay.Master.NetGame);
                };

                m_iMoudlePlay.TeamLogic.EnterSingleCopy(func, (int)E_TextId.TEXTID_90175730);
                return;
            }
            message.CExpeditionQuickMsg2808 msg = new  message.CExpeditionQuickMsg2808();
            msg.rank = nRank;
            msg.roleId = nRoleId;
            msg.isCheck = bIsNeedCheck;
            RENLABEX.Net.ATPackage.Instance.SendToServer(msg, MoudlePlay.Master.NetGame);
        }

        /// <summary>
        /// type 1 is echoed back in 2401.type and turns the refresh event argument true; only type
        /// 0 updates the counters in CNewExpeditionProgressInfo.SetUp.
        /// </summary>
        public void SendCExpedition2InfoMsg2400(bool bIsPlayerRefresh = false)
        {
            message.CExpedition2InfoMsg2400 msg = new  message.CExpedition2InfoMsg2400();
            msg.type = bIsPlayerRefresh ? 1:0;
            RENLABEX.Net.ATPackage.Instance.SendToServer(msg, MoudlePlay.Master.NetGame);
        }

        /// <summary>
        /// Applies the reply, notifies the window, then recomputes red points; ChechRedPoint reads
        /// the progress info, so it must run after SetUp.
        /// </summary>
        private void HandleSExpedition2ResultInfoMsg2401(message.SExpedition2ResultInfoMsg2401 msg)
        {
            NewExpeditionProgressInfo.SetUp(msg);
            if (null != EventNewExpeditionWndRefresh)
            {
                EventNewExpeditionWndRefresh(1 ==msg.type ? true : false);
            }
            ChechRedPoint();
        }

        public void SendCRequestExpedition2RankListMsg2402()
        {
            message.CRequestExpedition2RankListMsg2402 msg = new  message.CRequestExpedition2RankListMsg2402();
            RENLABEX.Net.ATPackage.Instance.SendToServer(msg, MoudlePlay.Master.NetGame);
        }

        private void HandleSRespExpedition2RankListMsg2403(message.SRespExpedition2RankListMsg2403 msg)
        {
            if (null != EventNewExpeditionRankRefresh)
            {
                EventNewExpeditionRankRefresh(msg);
            }
        }

        public void SendCRequestExpedition2RecordListMsg2404()
        {
            message.CRequestExpedition2RecordListMsg2404 msg = new  message.CRequestExpedition2RecordListMsg2404();
            RENLABEX.Net.ATPackage.Instance.SendToServer(msg, MoudlePlay.Master.NetGame);
        }

        private void HandleSRespExpedition2RecordListMsg2405(message.SRespExpedition2RecordListMsg2405 msg)
        {
            if (null != EventNewExpeditionRecordRefresh)
            {
                EventNewExpeditionRecordRefresh(msg);
            }
        }

        /// <summary>
        /// The price comes from GetBuyChallengeCost, and a null price sends nothing. If the owned
        /// count, bound or not, is short, a notice is shown only for Gold and the exchange or
        /// recharge panel opens for the full amount; otherwise one purchase is sent.
        /// </summary>
        public void SendCBuyNumExpedition2Msg2406()
        {
            ItemNeed needData = MoudlePlay.LogicExpedition.GetBuyChallengeCost();
            if (needData == null)
            {
                return;
            }
            int iNeedNum = needData.nNumber;
            E_CoinType buyType = CTools.GetCurrencyType(needData.nItemDataID);
            if (MoudlePlay.ItemLogic.GetItemCountIgnoreBind(needData.nItemDataID) < iNeedNum)
            {
                if (buyType == E_CoinType.Gold)
                {
                    MoudlePlay.ShowNotice((int)E_TextId.TEXTID_90090214, 0);//Notice {表格：字典表}90090214【元宝不足。】
                }
                MoudlePlay.OpenExchangeOrRecharge(buyType, iNeedNum);
            }
            else
            {
                message.CBuyNumExpedition2Msg2406 msg = new  message.CBuyNumExpedition2Msg2406();
                // startBuyIndex is the 1-based number of this purchase: with 2 already bought it
                // sends 3, and the reply writes that value back as the new BuyChallengeNum.
                msg.startBuyIndex = NewExpeditionProgressInfo.BuyChallengeNum + 1;
                msg.buyNum = 1;
                RENLABEX.Net.ATPackage.Instance.SendToServer(msg, MoudlePlay.Master.NetGame);
            }
        }

        private void HandleSBuyNumExpedition2ResultMsg2407(message.SBuyNumExpedition2ResultMsg2407 msg)
        {
            // A failed purchase changes nothing; on success the counters are updated before the
            // event fires, so listeners read the new values.
            if (msg.result)
            {
                MoudlePlay.ShowNotice((int)E_TextId.TEXTID_90160799, 0);//Notice {表格：字典表}90160799【购买成功。】
                NewExpeditionProgressInfo.RefreshBuyChallenge(msg);
                if (null != EventBuyChallengeNumRefresh)
                {
                    EventBuyChallengeNumRefresh();
                }
            }
        }

        /// <summary>
        /// Type 2 claims the daily chest, keyed by the current RewardChallengeNum; type 1 in
        /// SendGetSeasonRewardMsg claims a season reward by id. Both replies arrive as 2409.
        /// </summary>
        public void SendGetBoxRewardMsg()
        {
            SendCGetWinExpedition2RewardMsg2408(2, NewExpeditionProgressInfo.RewardChallengeNum);
        }

        public void SendGetSeasonRewardMsg(int rewardId)
        {
            SendCGetWinExpedition2RewardMsg2408(1, rewardId);
        }
        public void SendCGetWinExpedition2RewardMsg2408(int rewardType, int rewardId)
        {
            message.CGetWinExpedition2RewardMsg2408 msg = new message.CGetWinExpedition2RewardMsg2408();
            msg.indexNoOrWinNun = rewardId;
            msg.type = rewardType;
            RENLABEX.Net.ATPackage.Instance.SendToServer(msg, MoudlePlay.Master.NetGame);
        }

        /// <summary>
        /// Only successful claims change state. SetUp records the claim (season id added to the
        /// list, or chest marked Got), then the event for that type fires and red points are
        /// recomputed; any other type still recomputes red points.
        /// </summary>
        private void HandleSGetWinExpedition2RewardResultMsg2409(message.SGetWinExpedition2RewardResultMsg2409 msg)
        {
           
            if (msg.result)
            {
                NewExpeditionProgressInfo.SetUp(msg);

                if (msg.type == 1)
                {
                    if (null != EventSeasonRewardRefresh)
                    {
                        EventSeasonRewardRefresh(msg.winNum);
                    }
                }
                else if (msg.type == 2)
                {
                    if (null != EventBoxRewardRefresh)
                    {
                        EventBoxRewardRefresh();
                    }
                }
                ChechRedPoint();
            }
        }

        /// <summary>
        /// Starts a challenge against the opponent at nRank/nRoleId, with the same busy check and
        /// team handling as the quick clear. bIsNeedCheck is sent as isCheck; the retry offered by
        /// the 2411 failure dialog resends with false.
        /// </summary>
        public void SendCStartExpedition2Msg2410(int nRank, int nRoleId,bool bIsNeedCheck)
        {
            //繁忙检查
            if (CheckIsBusy())
            {
                return;
            }

            System.Action func = null;
            if (m_iMoudlePlay.TeamLogic.HaveTeam)
            {
                func = () =>
                {
                    message.CStartExpedition2Msg2410 newMsg = new message.CStartExpedition2Msg2410();
                    newMsg.rank = nRank;
                    newMsg.roleId = nRoleId;
                    newMsg.isCheck = bIsNeedCheck;
                    RENLABEX.Net.ATPackage.Instance.SendToServer(newMsg, MoudlePlay.Master.NetGame);
                };

                m_iMoudlePlay.TeamLogic.EnterSingleCopy(func, (int)E_TextId.TEXTID_90175730);
                return;
            }
            message.CStartExpedition2Msg2410 msg = new message.CStartExpedition2Msg2410();      
            msg.rank = nRank;
            msg.roleId = nRoleId;
            msg.isCheck = bIsNeedCheck;

            RENLABEX.Net.ATPackage.Instance.SendToServer(msg, MoudlePlay.Master.NetGame);
        }

        /// <summary>
        /// The result and drops are stored even when the expedition window is closed, but the
        /// result window and refresh follow only while it is showing. The two info requests ask
        /// first for type 1, then for type 0, the refresh that updates the counters.
        /// </summary>
        private void HandleSSExpeditionQuickResultMsg2809(message.SExpeditionQuickResultMsg2809 obj)
        {
            ExpeditionLevelResultInfo.QuickSetUp(obj);
            rewardItems = obj.dropItems;
            if (NewExpeditionLogic.IsShowing)
            {
                MoudlePlay.WinOrLoseResultLogic.Open(ECombatResult.QuickExPedition, 30f);
                SendCExpedition2InfoMsg2400(true);
                SendCExpedition2InfoMsg2400(false);
            }
        }

        private void HandleSStartExpedition2ResultMsg2411(message.SStartExpedition2ResultMsg2411 msg)
        {
            // A successful start clears old drops, so OpenGetRewardWnd cannot show the previous
            // fight's items.
            if (msg.result)
            {
                rewardItems = null;
            }
            else
            {
                // On failure, while the window is open, a two-button box offers either a type 0
                // info refresh or a resend to the same rank and role with isCheck false.
                if (NewExpeditionLogic.IsShowing)
                {
                    MoudlePlay.UiMessageBoxLogic.OpenForLeftAndRightBtn(CTools.GetTextByStrID((int)E_TextId.TEXTID_90096008),
                        CTools.GetTextByStrID((int)E_TextId.TEXTID_90200321),
                        CTools.GetTextByStrID((int)E_TextId.TEXTID_90090047),
                        CTools.GetTextByStrID((int)E_TextId.TEXTID_90090046),
                        () =>
                        {
                             //取消按钮
                            SendCExpedition2InfoMsg2400(false);
                        },
                        () =>
                        {
                             //确定按钮
                             SendCStartExpedition2Msg2410(msg.rank, msg.roleId, false);
                        },
                        true, false);
                }
            }
        }

        #endregion
        /// <summary>
        /// Shows the stored drops in the multi-item window once. The list is cleared afterwards,
        /// also when it is empty, so a second call does nothing until new drops arrive.
        /// </summary>
        public void OpenGetRewardWnd()
        {
            if (null != rewardItems)
            {
                if (rewardItems.Count > 0)
                {
                    System.Collections.Generic.List<UiGetMulit_ItemLogic.TheItemInfo> aTheItemList = new List<UiGetMulit_ItemLogic.TheItemInfo>();
                    for (int i = 0; i < rewardItems.Count; i++)
                    {
                        UiGetMulit_ItemLogic.TheItemInfo aTheItemInfo = new UiGetMulit_ItemLogic.TheItemInfo();
                        aTheItemInfo.ItemID = rewardItems[i].itemId;
                        aTheItemInfo.num = rewardItems[i].num;
                        aTheItemInfo.isLock = rewardItems[i].isbind;
                        aTheItemList.Add(aTheItemInfo);
                    }
                    MoudlePlay.GetMulit_ItemLogic.Open(
                        CTools.GetTextByStrID((int)E_TextId.TEXTID_90200581),
                        aTheItemList);
                }
                rewardItems = null;
            }
        }

        /// <summary>
        /// Pushes both expedition red points; the entrance point also lights when the season point
        /// does, because GetIsShowFucRedPoint includes the season check.
        /// </summary>
        private void ChechRedPoint()
        {
            MoudlePlay.LogicRedPoint.ChangeRedPointState(RedPointFunctionType.ExpeditionSeasonReward, NewExpeditionProgressInfo.GetIsShowSeasonRedPoint());
            MoudlePlay.LogicRedPoint.ChangeRedPointState(RedPointFunctionType.ExpeditionEntrance, NewExpeditionProgressInfo.GetIsShowFucRedPoint());
        }

        #region 退出副本相关
        /// <summary>
        /// 退出远征副本，回到城镇后重新打开远征界面
        /// </summary>
        public void ExitExpeditionInstance()
        {
            // Stops any pending countdown. Removing before adding keeps OnSelfEnterScene attached
            // only once even if exit runs again, and it is attached before the quit request is
            // sent.
            TimeCallBack.StopAllSelf(m_timer);
            MoudlePlay.EventChangingMapFinish -= OnSelfEnterScene;
            MoudlePlay.EventChangingMapFinish += OnSelfEnterScene;
            m_iMoudlePlay.InstanceLogic.SendQuitInstanceMsg();
        }

        /// <summary>
        /// 获取挑战次数购买所需道具
        /// </summary>
        /// <returns></returns>
        public ItemNeed GetBuyChallengeCost()
        {
            // Picks the fight_num_buy entry: with nothing bought it uses entry 0; at or past the
            // table length it uses the last entry; otherwise it uses the entry whose nNum equals
            // the next purchase number, and stays at 0 when none matches. Example with nNum 1,2,3:
            // 1 bought picks index 1, 5 bought picks index 2. The cost is that entry's first item,
            // or null when the entry has none.
            ItemNeed costItem = null;
            int index =0;
            if (NewExpeditionProgressInfo.BuyChallengeNum != 0)
            {
                if (NewExpeditionProgressInfo.BuyChallengeNum >= ExpeditionConfigData.Get().fight_num_buy.Length)
                {
                    index = ExpeditionConfigData.Get().fight_num_buy.Length -1;
                }
                else
                {
                    for (int i = 0; i < ExpeditionConfigData.Get().fight_num_buy.Length; i++)
                    {
                        if (ExpeditionConfigData.Get().fight_num_buy[i].nNum == NewExpeditionProgressInfo.BuyChallengeNum + 1)
                        {
                            index = i;
                            break;
                        }
                    }
                }
            }

            if (ExpeditionConfigData.Get().fight_num_buy[index].ltItem != null
                && ExpeditionConfigData.Get().fight_num_buy[index].ltItem.Count > 0)
            {
                costItem = ExpeditionConfigData.Get().fight_num_buy[index].ltItem[0];
            }

            return costItem;
        }

        /// <summary>
        /// 自己进入城镇
        /// </summary>
        private void OnSelfEnterScene()
        {
            // Unsubscribes itself first, so it runs once per exit; then, after a delay of 1 on
            // TimeCallBack, it opens the expedition window in town.
            MoudlePlay.EventChangingMapFinish -= OnSelfEnterScene;

            TimeCallBack.BeginForNormalCallBack(this, 1, (object p) => 
            {
                MoudlePlay.OpenUiForType(E_UIForType.UI_NewExpedition, 0, 0, "", new object[0]);
               
            }, TimeCallBack.E_Style.E_Style_Once);
        }
        #endregion

    }
}
