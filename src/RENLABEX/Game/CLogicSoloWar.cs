/*
 * Client-side controller for the one-on-one ranked PVP mode: it registers handlers for the mode's
 * server messages, sends its requests, and keeps the local match state and profile data. Replies
 * either update the shared CSoloWarMainInfo cache (own profile, matched opponent, two achievement
 * trackers) or are passed to UI listeners through public Action events. The server's match-state
 * push drives CurState and StateUseTime. The instance-start push opens the tip window, shows a
 * start countdown and watches map changes, so that the main solo war window reopens after the
 * player leaves the arena map. Create must run before any message is handled, and Release undoes
 * the registrations and drops the cached data.
 */
using UnityEngine;
using System.Collections.Generic;
using RENLABEX.Net;
using RENLABEX.Ui;
using RENLABEX.Data;

namespace RENLABEX.Game
{
    public class CLogicSoloWar : CLogicBase
    {
        private CMoudlePlay m_iMoudlePlay;
        private CSoloWarMainInfo m_aSoloWarMianInfo;

        /// <summary>
        /// Last state value the server sent; CurState follows it only for the three matching
        /// states, so the two can differ.
        /// </summary>
        private ESoloWar1V1State m_aServerState;
        /// <summary>
        /// State the UI reads through CurState; Release resets it to NotOpen and SetCurState lets
        /// other code override it.
        /// </summary>
        private ESoloWar1V1State m_aCurState;

        private UiSoloWarTipLogic m_UiSoloWarTipLogic;
        private UiSoloWarLogic m_UiSoloWarLogic;
        private UiSoloWarRewardWndLogic m_UiSoloWarRewardWndLogic;
        private UiSoloWarBattleRecordLogic m_UiSoloWarBattleRecordLogic;
        private UiSoloWarRankLogic m_UiSoloWarRankLogic;


        /// <summary>
        /// UI windows subscribe to these; each handler checks for null before invoking, so an event
        /// with no subscriber just drops the update.
        /// </summary>
        public System.Action EventMatchStateRefresh;
        public System.Action EventSoloWarMatchedRefresh;
        public System.Action EventSoloWarGetAchieventRefresh;
        public System.Action<message.SGetPVPRewardsMsg2550> EventSoloWarGetRewardRefresh;
        public System.Action<message.SPVPRewardsInfoMsg2548> EventSoloWarRewardRefresh;
        public System.Action<message.SRequestPVPLadderRanksMsg2544> EventSoloWarRankRefresh;
        public System.Action<message.SRequestPVPHistoryBattleMsg2546> EventSoloWarBattleRecordRefresh;




        public const int nCountDownWaitTime     = 5; //倒计时提示的时间5S内进入场景
        /// <summary>
        /// Length in seconds of the start-of-battle countdown window; ShowEnterExpeditionCountDown
        /// only shows a countdown while less than this much of the instance time has passed.
        /// </summary>
        public const int nCountDownLastTime     = 10;//倒计时提示的持续时间
        /// <summary>
        /// Total duration from the latest instance-start message, kept so the countdown can work
        /// out how much time has already elapsed.
        /// </summary>
        private int nCountAllTime;

        /// <summary>
        /// Timestamp from the last match-state push that carried an active state; it is exposed as
        /// StateUseTime and cleared to 0 by Release.
        /// </summary>
        private long m_StateEndTime;

        

        public CMoudlePlay MoudlePlay
        {
            get { return m_iMoudlePlay; }
        }

        #region CallBack_Function

        /// <summary>
        /// Used only as the owner key for TimeCallBack.StopAllSelf, so timers tied to this object
        /// can be cancelled as a group.
        /// </summary>
        private object m_timer = new object();

        #endregion


        public CLogicSoloWar(CMoudlePlay aMoudlePlay)
        {
            m_iMoudlePlay = aMoudlePlay;
        }

        #region tools
        /// <summary>
        /// Created on first access, so callers never see null; Release sets the backing field to
        /// null, and the next access starts over with an empty instance.
        /// </summary>
        public CSoloWarMainInfo SoloWarMianInfo
        {
            get
            {
                if(m_aSoloWarMianInfo == null)
                {
                    m_aSoloWarMianInfo = new CSoloWarMainInfo();
                }
                return m_aSoloWarMianInfo;
            }
        }


        public ESoloWar1V1State CurState
        {
            get
            {
                return m_aCurState;
            }
        }

        public ESoloWar1V1State GetCurState()
        {
            return CurState;
        }

        public void SetCurState(ESoloWar1V1State state)
        {
            m_aCurState = state;
        }

        public bool BattleResult { get; private set; }//记录战斗结果

        /// <summary>
        /// The UI logic objects below are built on first use from the game master's play module
        /// rather than m_iMoudlePlay, and Release does not clear them, so they live as long as this
        /// object does.
        /// </summary>
        public UiSoloWarTipLogic UiSoloWarTipLogic
        {
            get
            {
                if (m_UiSoloWarTipLogic == null)
                {
                    m_UiSoloWarTipLogic = new UiSoloWarTipLogic(CGameMaster.Instance.MoudlePlay);
                }
                return m_UiSoloWarTipLogic;
            }
        }

        public UiSoloWarLogic UiSoloWarLogic
        {
            get
            {
                if (m_UiSoloWarLogic == null)
                {
                    m_UiSoloWarLogic = new UiSoloWarLogic(CGameMaster.Instance.MoudlePlay);
                }
                return m_UiSoloWarLogic;
            }
        }

        public UiSoloWarRewardWndLogic UiSoloWarRewardWndLogic
        {
            get
            {
                if (m_UiSoloWarRewardWndLogic == null)
                {
                    m_UiSoloWarRewardWndLogic = new UiSoloWarRewardWndLogic(CGameMaster.Instance.MoudlePlay);
                }
                return m_UiSoloWarRewardWndLogic;
            }
        }

        public UiSoloWarBattleRecordLogic UiSoloWarBattleRecordLogic
        {
            get
            {
                if (m_UiSoloWarBattleRecordLogic == null)
                {
                    m_UiSoloWarBattleRecordLogic = new UiSoloWarBattleRecordLogic(CGameMaster.Instance.MoudlePlay);
                }
                return m_UiSoloWarBattleRecordLogic;
            }
        }

        public UiSoloWarRankLogic UiSoloWarRankLogic
        {
            get
            {
                if (m_UiSoloWarRankLogic == null)
                {
                    m_UiSoloWarRankLogic = new UiSoloWarRankLogic(CGameMaster.Instance.MoudlePlay);
                }
                return m_UiSoloWarRankLogic;
            }
        }

        #endregion
        /// <summary>
        /// Subscribes one handler per server message id before base.Create; every id here needs a
        /// matching removal in Release, or the handler keeps firing after release.
        /// </summary>
        public override void Create()
        {
            ATPackage.Instance.RegistResponseCallback<message.SMyDragonPeakFightInfoMsg2536>(2536, HandleSMyDragonPeakFightInfoMsg2536);
            ATPackage.Instance.RegistResponseCallback<message.SEndPVPMatchMsg2538>(2538, HandleSEndPVPMatchMsg2538);
            ATPackage.Instance.RegistResponseCallback<message.SRequestPVPLadderRanksMsg2544>(2544, HandleSRequestPVPLadderRanksMsg2544);
            ATPackage.Instance.RegistResponseCallback<message.SRequestPVPHistoryBattleMsg2546>(2546, HandleSRequestPVPHistoryBattleMsg2546);
            ATPackage.Instance.RegistResponseCallback<message.SPVPRewardsInfoMsg2548>(2548, HandleSPVPRewardsInfoMsg2548);
            ATPackage.Instance.RegistResponseCallback<message.SGetPVPRewardsMsg2550>(2550, HandleSGetPVPRewardsMsg2550);
            ATPackage.Instance.RegistResponseCallback<message.SPVPInstanceEndMsg2551>(2551, HandleSPVPInstanceEndMsg2551);
            ATPackage.Instance.RegistResponseCallback<message.SPVPInstanceEndResultMsg2552>(2552, HandleSPVPInstanceEndResultMsg2552);
            ATPackage.Instance.RegistResponseCallback<message.SPeakPvpMatchState2553>(2553, HandleSPeakPvpMatchState2553);
            ATPackage.Instance.RegistResponseCallback<message.SPeakPvpPoint2554>(2554, HandleSPeakPvpPoint2554);
            base.Create();
        }

        /// <summary>
        /// Besides removing the ten handlers, this detaches the map-change listener added by the
        /// instance-start handler and resets the state and timestamp, so a later Create begins from
        /// NotOpen.
        /// </summary>
        public override void Release()
        {
            //消息监听
            ATPackage.Instance.UnregistResponseCallBack<message.SMyDragonPeakFightInfoMsg2536>(2536, HandleSMyDragonPeakFightInfoMsg2536);
            ATPackage.Instance.UnregistResponseCallBack<message.SEndPVPMatchMsg2538>(2538, HandleSEndPVPMatchMsg2538);
            ATPackage.Instance.UnregistResponseCallBack<message.SRequestPVPLadderRanksMsg2544>(2544, HandleSRequestPVPLadderRanksMsg2544);
            ATPackage.Instance.UnregistResponseCallBack<message.SRequestPVPHistoryBattleMsg2546>(2546, HandleSRequestPVPHistoryBattleMsg2546);
            ATPackage.Instance.UnregistResponseCallBack<message.SPVPRewardsInfoMsg2548>(2548, HandleSPVPRewardsInfoMsg2548);
            ATPackage.Instance.UnregistResponseCallBack<message.SGetPVPRewardsMsg2550>(2550, HandleSGetPVPRewardsMsg2550);
            ATPackage.Instance.UnregistResponseCallBack<message.SPVPInstanceEndMsg2551>(2551, HandleSPVPInstanceEndMsg2551);
            ATPackage.Instance.UnregistResponseCallBack<message.SPVPInstanceEndResultMsg2552>(2552, HandleSPVPInstanceEndResultMsg2552);
            ATPackage.Instance.UnregistResponseCallBack<message.SPeakPvpMatchState2553>(2553, HandleSPeakPvpMatchState2553);
            ATPackage.Instance.UnregistResponseCallBack<message.SPeakPvpPoint2554>(2554, HandleSPeakPvpPoint2554);
            MoudlePlay.EventChangingMapFinish -= OnChangeMapSoloWar;
            m_aCurState = ESoloWar1V1State.NotOpen;
            m_StateEndTime = 0;

            if (m_aSoloWarMianInfo != null)
            {
                m_aSoloWarMianInfo.Relese();
                m_aSoloWarMianInfo = null;
            }

            base.Release();
        }

        /// <summary>
        /// Refreshes the main solo war window after reconnecting; reading UiSoloWarLogic creates
        /// that logic object if it does not exist yet.
        /// </summary>
        public override void ReconnectSuccess()
        {
            base.ReconnectSuccess();
            UiSoloWarLogic.HandleRefreshWnd();
        }

        #region 发
        /// <summary>
        /// Every request builds a fresh message and sends it on the game connection; results come
        /// back through the handlers registered in Create, not as return values.
        /// </summary>
        public void SendCMyDragonPeakFightInfoMsg2535()
        {
            message.CMyDragonPeakFightInfoMsg2535 msg = new message.CMyDragonPeakFightInfoMsg2535();
            ATPackage.Instance.SendToServer(msg, MoudlePlay.Master.NetGame);
        }

        public void SendCStartPVPMatchMsg2537()
        {
            message.CStartPVPMatchMsg2537 msg = new message.CStartPVPMatchMsg2537();
            ATPackage.Instance.SendToServer(msg, MoudlePlay.Master.NetGame);
        }

        public void SendCExitPVPLanderMatchMsg2541()
        {
            message.CExitPVPLanderMatchMsg2541 msg = new message.CExitPVPLanderMatchMsg2541();
            ATPackage.Instance.SendToServer(msg, MoudlePlay.Master.NetGame);
        }

        /// <summary>
        /// The type goes out as groupRankType and is passed through unchanged, with no check on its
        /// range.
        /// </summary>
        public void SendCRequestPVPLadderRanksMsg2543(int type)
        {
            message.CRequestPVPLadderRanksMsg2543 msg = new message.CRequestPVPLadderRanksMsg2543();
            msg.groupRankType = type;
            ATPackage.Instance.SendToServer(msg, MoudlePlay.Master.NetGame);
        }

        public void SendCRequestPVPHistoryBattleMsg2545()
        {
            message.CRequestPVPHistoryBattleMsg2545 msg = new message.CRequestPVPHistoryBattleMsg2545();
            ATPackage.Instance.SendToServer(msg, MoudlePlay.Master.NetGame);
        }

        public void SendCPVPRewardsInfoMsg2547(int type)
        {
            message.CPVPRewardsInfoMsg2547 msg = new message.CPVPRewardsInfoMsg2547();
            msg.rewardType = type;
            ATPackage.Instance.SendToServer(msg, MoudlePlay.Master.NetGame);
        }

        /// <summary>
        /// Sends both the reward category and the reward id; the 2550 reply is routed by its
        /// rewardType in HandleSGetPVPRewardsMsg2550.
        /// </summary>
        public void SendCGetPVPRewardsMsg2549(int type, int rewardID)
        {
            message.CGetPVPRewardsMsg2549 msg = new message.CGetPVPRewardsMsg2549();
            msg.rewardType = type;
            msg.rewardId = rewardID;
            ATPackage.Instance.SendToServer(msg, MoudlePlay.Master.NetGame);
        }
        #endregion

        #region 收

        /// <summary>
        /// 2554 修仙科技 3 多人副本 4 竞技场 有剩余奖励次数
        /// </summary>
        /// <param name="msg"></param>
        private void HandleSPeakPvpPoint2554(message.SPeakPvpPoint2554 msg)
        {
            // Each entry switches one red-point flag, using the mapping from reward type to
            // red-point id in GetRedPointIDByNum.
            for (int i = 0; i < msg.pvpPoint.Count; i++)
            {
                MoudlePlay.LogicRedPoint.ChangeRedPointState(GetRedPointIDByNum(msg.pvpPoint[i].rewardType),msg.pvpPoint[i].pointState);
            }
        }

        /// <summary>
        /// Maps 1 to gold league, 2 to bronze league, 3 to the multi-flop tab and 4 to the arena
        /// tab; any other number leaves ret at 0 and returns RedPointFunctionType value 0.
        /// </summary>
        private RedPointFunctionType GetRedPointIDByNum(int num)
        {
            int ret = 0;
            switch (num)
            {
                case 1:
                    ret = (int)RedPointFunctionType.TheGoldenLeagueSystemExist;
                    break;
                case 2:
                    ret = (int)RedPointFunctionType.TheBronzeLeagueSystemExist;
                    break;
                case 3:
                    ret = (int)RedPointFunctionType.MultiFlopTabSystemExist;
                    break;
                case 4:
                    ret = (int)RedPointFunctionType.ArenaTabSystemExist;
                    break;
            }
            return (RedPointFunctionType)ret;
        }


        /// <summary>
        /// 2553 服务器状态
        /// </summary>
        /// <param name="obj"></param>
        private void HandleSPeakPvpMatchState2553(message.SPeakPvpMatchState2553 obj)
        {
            // While the client is already Matched, a CanMatch push is ignored, so the matched
            // screen is not knocked back to the idle state.
            if (m_aCurState == ESoloWar1V1State.Matched && obj.matchState == (int)ESoloWar1V1State.CanMatch)
            {
                return;
            }
            m_aServerState = (ESoloWar1V1State)obj.matchState;
            // Only CanMatch, Matching and Matched are copied into CurState together with the
            // server timestamp; any other server state becomes CanMatch locally and leaves
            // m_StateEndTime unchanged.
            if (m_aServerState == ESoloWar1V1State.CanMatch || m_aServerState == ESoloWar1V1State.Matching || m_aServerState == ESoloWar1V1State.Matched)
            {
                m_aCurState = m_aServerState;
                m_StateEndTime = obj.matchTime;
            }
            else
            {
                m_aCurState = ESoloWar1V1State.CanMatch;
            }
            if(EventMatchStateRefresh!=null)
            {
                EventMatchStateRefresh();
            }
        }



        /// <summary>
        /// 2552 战斗结果
        /// </summary>
        /// <param name="obj"></param>
        private void HandleSPVPInstanceEndResultMsg2552(message.SPVPInstanceEndResultMsg2552 obj)
        {
            // The result is broadcast per role, so only the message for the local role id records
            // the outcome and opens the result window.
            if (MoudlePlay.RoleInfo.RoleId == obj.roleId)
            {
                BattleResult = obj.winning;
                if (MoudlePlay.FightLogic != null)
                {
                    MoudlePlay.FightLogic.CloseReliveWindow();
                }

                // Opens the shared win/lose result window with the SoloWar type and the value 30,
                // then closes the tip window opened when the instance started.
                MoudlePlay.WinOrLoseResultLogic.Open(ECombatResult.SoloWar, 30);

                UiSoloWarTipLogic.Close();
            }
        }


        /// <summary>
        /// 2551 开始 
        /// </summary>
        /// <param name="obj"></param>
        private void HandleSPVPInstanceEndMsg2551(message.SPVPInstanceEndMsg2551 obj)
        {
            // Remaining time is totalEndTime minus the current server time in milliseconds,
            // divided by 1000 to get seconds for the countdown check.
            nCountAllTime = obj.continuedTime;
            UiSoloWarTipLogic.Open(obj.totalEndTime);
            ShowEnterExpeditionCountDown((obj.totalEndTime - m_iMoudlePlay.Master.CurServerTimeMS) / 1000.0f);
            // Removing before adding keeps a single subscription even if this message arrives more
            // than once.
            MoudlePlay.EventChangingMapFinish -= OnChangeMapSoloWar;
            MoudlePlay.EventChangingMapFinish += OnChangeMapSoloWar;
        }

        private void HandleSGetPVPRewardsMsg2550(message.SGetPVPRewardsMsg2550 obj)
        {
            // Reward types 3 and 4 carry updated achievement data, which replaces both trackers
            // before the achievement event fires; every other type is passed to listeners with the
            // raw message.
            if (obj.rewardType == 3 || obj.rewardType == 4)
            {
                SoloWarMianInfo.SetRankData(obj.PeakFightShowTips);

                if (EventSoloWarGetAchieventRefresh != null)
                    EventSoloWarGetAchieventRefresh();
            }
            else
            {
                if (EventSoloWarGetRewardRefresh != null)
                    EventSoloWarGetRewardRefresh(obj);
            }
        }

        /// <summary>
        /// 2548
        /// </summary>
        /// <param name="obj"></param>
        private void HandleSPVPRewardsInfoMsg2548(message.SPVPRewardsInfoMsg2548 obj)
        {
            if (EventSoloWarRewardRefresh != null)
                EventSoloWarRewardRefresh(obj);
        }

        /// <summary>
        /// 2546
        /// </summary>
        /// <param name="obj"></param>
        private void HandleSRequestPVPHistoryBattleMsg2546(message.SRequestPVPHistoryBattleMsg2546 obj)
        {
            if (EventSoloWarBattleRecordRefresh != null)
                EventSoloWarBattleRecordRefresh(obj);
        }

        /// <summary>
        /// 2544
        /// </summary>
        /// <param name="obj"></param>
        private void HandleSRequestPVPLadderRanksMsg2544(message.SRequestPVPLadderRanksMsg2544 obj)
        {
            if (EventSoloWarRankRefresh != null)
                EventSoloWarRankRefresh(obj);
        }

        /// <summary>
        /// 2538
        /// </summary>
        /// <param name="obj"></param>
        private void HandleSEndPVPMatchMsg2538(message.SEndPVPMatchMsg2538 obj)
        {
            // A failed match result is ignored; on success the opponent profile is stored before
            // listeners are told the match is ready.
            if (obj.result)
            {
                SoloWarMianInfo.SetOtherData(obj.targetInfo);
                if (EventSoloWarMatchedRefresh != null)
                    EventSoloWarMatchedRefresh();
            }
        }

        /// <summary>
        /// 2536
        /// </summary>
        /// <param name="obj"></param>
        private void HandleSMyDragonPeakFightInfoMsg2536(message.SMyDragonPeakFightInfoMsg2536 obj)
        {
            // SetBaseData replaces the own profile and clears any stored opponent, and the main
            // window is then redrawn from the new data.
            if (obj != null)
            {
                SoloWarMianInfo.SetBaseData(obj.info);
                UiSoloWarLogic.HandleRefreshWnd();
            }
        }

        #endregion

        #region 倒计时

        //进入倒计时
        private void ShowEnterExpeditionCountDown(float nLeftTime)
        {

            // Elapsed time is the full duration minus the time left; for example, continuedTime 15
            // with 12 seconds left gives 3 elapsed and a 7 second countdown, while 10 or more
            // elapsed shows none.
            float allTime = (nCountAllTime - nLeftTime);
            if (allTime < nCountDownLastTime)
            {
                float showCountDown =  (nCountDownLastTime - allTime);
                // The countdown value is cast to int for the displayed count, so a fractional
                // remainder is truncated.
                MoudlePlay.UICountDownLogic.Open(showCountDown, E_CountDownType.StartBattle, (int)showCountDown,0.7f);
            }
        }

        //经过5秒进入场景后开启倒计时
        private void UpdateCountDownTimer(object timer)
        {
            // Cancels every timer owned by m_timer before opening the fixed 10 second battle
            // countdown.
            TimeCallBack.StopAllSelf(m_timer);
            //开始战斗倒计时显示
            MoudlePlay.UICountDownLogic.Open(10, E_CountDownType.StartBattle, nCountDownLastTime, 0.7f);
        }

        #endregion

        public long StateUseTime
        {
            get { return m_StateEndTime; }
        }

        public bool IsInSoloWar
        {
            get
            {
                // Returns false when no world or world template is loaded yet, for example during
                // a map change, instead of throwing.
                if (m_iMoudlePlay.World == null || m_iMoudlePlay.World.DatWorldTemplate == null)
                {
                    return false;
                }

                return m_iMoudlePlay.World.DatWorldTemplate.world_type == (int)E_WorldType.E_Wordl_IsInSoloWar;
            }
        }

        public CSoloWarBattleRoleInfo SelfSoloWarInfo
        {
            get { return SoloWarMianInfo.SelfRole; }
        }

        /// <summary>
        /// Stays subscribed while the map being entered is the solo war map; once a map change ends
        /// outside it, the listener removes itself and reopens the main solo war window a single
        /// time.
        /// </summary>
        private void OnChangeMapSoloWar()
        {

            if (!IsInSoloWar)
            {
                MoudlePlay.EventChangingMapFinish -= OnChangeMapSoloWar;
                MoudlePlay.OpenUiForType(E_UIForType.UI_NewSoloWar, 0, 0, "", new object[0]);
            }
        }
    }


    /// <summary>
    /// Progress for one achievement track: the current and required battle counts plus the items it
    /// shows as rewards.
    /// </summary>
    public class CSoloWarAchieventInfo
    {
        public int AchieventID;
        public int m_CurBattleCount;
        public int m_MaxBattleCount;

        public List<IdAndIntValue> lt_Items;

        /// <summary>
        /// The precondition is a non-null _info with a non-null showItems list; each item is copied
        /// into an IdAndIntValue of item id and count, so the list length matches showItems.
        /// </summary>
        public CSoloWarAchieventInfo(message.PeakFightReward _info)
        {
            if (lt_Items == null)
            {
                lt_Items = new List<IdAndIntValue>();
            }
            else
            {
                lt_Items.Clear();
            }

            AchieventID = _info.infoId;
            m_CurBattleCount = _info.currentCount;
            m_MaxBattleCount = _info.totalCount;
            for (int i = 0; i < _info.showItems.Count; i++)
            {
                var item = _info.showItems[i];
                var itemValue = new IdAndIntValue();
                itemValue.nID = item.itemId;
                itemValue.nValue = item.num;
                lt_Items.Add(itemValue);
            }
        }

        /// <summary>
        /// Zeroes the counters and drops the item list; the owner sets its reference to null right
        /// after calling this.
        /// </summary>
        public void Resele()
        {
            AchieventID = 0;
            m_CurBattleCount = 0;
            m_MaxBattleCount = 0;
            lt_Items = null;
        }
    }

    /// <summary>
    /// Holds the solo war data shared by the controller and its windows; fields stay null until the
    /// matching server data has arrived.
    /// </summary>
    public class CSoloWarMainInfo
    {
        private CSoloWarBattleRoleInfo m_aSelfRole;
        private CSoloWarBattleRoleInfo m_aOtherRole;

        private CSoloWarAchieventInfo lt_JoinAchievent;
        private CSoloWarAchieventInfo lt_AddWinAchievent;

        public CSoloWarMainInfo()
        {

        }

        public CSoloWarBattleRoleInfo SelfRole
        {
            get
            {
                return m_aSelfRole;
            }
        }

        public CSoloWarBattleRoleInfo OtherRole
        {
            get
            {
                return m_aOtherRole;
            }
        }

        public CSoloWarAchieventInfo JoinAchievent
        {
            get
            {
                return lt_JoinAchievent;
            }
        }

        public CSoloWarAchieventInfo AddWinAchievent
        {
            get
            {
                return lt_AddWinAchievent;
            }
        }

        /// <summary>
        /// A null message leaves everything untouched; otherwise the own profile is rebuilt and the
        /// opponent cleared, and the achievements are replaced only when tips are present, so old
        /// trackers survive a message without tips.
        /// </summary>
        public void SetBaseData(message.MyDragonPeakFightInfo _info)
        {
            if (_info != null)
            {
                m_aSelfRole = new CSoloWarBattleRoleInfo(_info.myRolePeakFightInfo);

                ReleseItherData();
                if (m_aOtherRole != null)
                {
                    m_aOtherRole = null;
                }

                if (_info.peakFightShowTips != null)
                {
                    lt_JoinAchievent = new CSoloWarAchieventInfo(_info.peakFightShowTips.jointInfo);
                    lt_AddWinAchievent = new CSoloWarAchieventInfo(_info.peakFightShowTips.addUpInfo);
                }
            }
        }

        public void SetOtherData(message.DragonRolePeakFightInfo info)
        {
            m_aOtherRole = new CSoloWarBattleRoleInfo(info);
        }

        public void ReleseItherData()
        {
            m_aOtherRole = null;
        }

        /// <summary>
        /// Both trackers are released and rebuilt from _info, which must be non-null along with its
        /// jointInfo and addUpInfo, because the constructors read them directly.
        /// </summary>
        public void SetRankData(message.PeakFightShowTips _info)
        {
            if (lt_JoinAchievent != null)
            {
                lt_JoinAchievent.Resele();
                lt_JoinAchievent = null;
            }
            if (lt_AddWinAchievent != null)
            {
                lt_AddWinAchievent.Resele();
                lt_AddWinAchievent = null;
            }

            lt_JoinAchievent = new CSoloWarAchieventInfo(_info.jointInfo);
            lt_AddWinAchievent = new CSoloWarAchieventInfo(_info.addUpInfo);
        }

        /// <summary>
        /// Drops all four references; CLogicSoloWar.Release calls this and then discards the whole
        /// instance.
        /// </summary>
        public void Relese()
        {
            m_aOtherRole = null;
            m_aSelfRole = null;

            lt_JoinAchievent = null;
            lt_AddWinAchievent = null;
        }
    }

    /// <summary>
    /// Flat copy of one player's ladder profile, used for both the local player and the matched
    /// opponent.
    /// </summary>
    public class CSoloWarBattleRoleInfo
    {
        public int m_nRoleID;
        public int m_nAttackNum;
        /// <summary>
        /// The win rate is stored as the string the server sends, not as a computed number.
        /// </summary>
        public string m_nAttackWinPer = string.Empty;
        public int m_nAttackPoint;
        public int m_nRank;
        public CAvatar m_Avatar;
        public string m_ServerName = string.Empty;
        public string m_RoleName = string.Empty;
        public int m_GroupType;

        /// <summary>
        /// Requires _info and its nested info to be non-null; m_Avatar stays null when the message
        /// carries no avatar, so readers must check it.
        /// </summary>
        public CSoloWarBattleRoleInfo(message.DragonRolePeakFightInfo _info)
        {
            m_nRoleID = _info.info.spriteId;
            m_nAttackNum = _info.joinPeakFightCount;
            m_nAttackWinPer = _info.joinPeakFightWinRate;
            m_nAttackPoint = _info.integral;
            m_nRank = _info.rank;
            m_ServerName = _info.serverName;
            m_RoleName = _info.info.roleName;
            m_GroupType = _info.groupType;

            if (_info.info.avatar != null)
            {
                m_Avatar = new CAvatar();
                m_Avatar.GetAvatarListByMessage(_info.info.avatar);
            }
        }
    }
}
