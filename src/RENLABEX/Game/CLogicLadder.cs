using UnityEngine;
using System;
using System.Collections.Generic;
using System.Linq;
using LiteExtra;
using RENLABEX.Ui;
using RENLABEX.Game;
using RENLABEX.Data;
using RENLABEX.Net;
using RENLABEX.Game.Manager;

namespace RENLABEX.Game
{
    /// <summary>
    /// Holds one set of ladder state per CMoudlePlay: the cached pattern per ladder type, the
    /// pending match parameters, the acceptance list, the arena data and the current result window.
    /// No server reply reaches it before Create subscribes the handlers, and Release removes them
    /// again and closes the matching, loading and result windows it tracks.
    /// </summary>
    public class CLogicLadder : CLogicBase
    {
        /// <summary>
        /// The events below can only be raised from inside this class, and each raise is guarded by
        /// a null check. EventCancelLanderMatch is raised with a null message from the 601 and 607
        /// handlers as well as with the real 603 message, so its listeners must accept null.
        /// </summary>
        public delegate void DelegateUpdateCampResult(int nResultId, int nResultState);
        public event DelegateUpdateCampResult EventUpdateCampResult;
        public delegate void DelegateMatchResult(bool bResult, ELadderType eLadderType, ELanderTeamType eTeamType);
        public event DelegateMatchResult EventMatchResult;
        public delegate void DelegateUpdateAgreeNumMsg(CMatchResultMemberInfo[] infos);
        public event DelegateUpdateAgreeNumMsg EventUpdateAgreeNumMsg;
        public delegate void DelegateCancelLanderMatch(message.SCancelLanderMatchResultMsg603 msg);
        public event DelegateCancelLanderMatch EventCancelLanderMatch;
        public delegate void DelegateUpdateLadderHistoryBattle(ELadderType Type);
        public event DelegateUpdateLadderHistoryBattle EventUpdateLadderHistoryBattle;
        public delegate void DelegateLanderBattleUpdateState(message.SLanderBattleUpdateStateMsg607 msg);
        public event DelegateLanderBattleUpdateState EventLanderBattleUpdateState;
        public delegate void DelegateLanderTeamMatchResponse(ELadderType type);
        public event DelegateLanderTeamMatchResponse EventLanderTeamMatchResponse;
        public delegate void DelegateLanderTeamMatchResult();
        public event DelegateLanderTeamMatchResult EventLanderMatchResult;
        public delegate void DelegateLanderMatchAllSetout( );
        public event DelegateLanderMatchAllSetout EventLanderMatchAllSetout;
        public delegate void DelegateLadderRefreshTeamReward(params int[] arrLadderLevelIds);
        public event DelegateLadderRefreshTeamReward EventLadderRefreshTeamReward;
        /// <summary>
        /// Module passed in by the constructor; every window logic created in this class is built
        /// with it, and the handlers reach the world, team logic, audio, red points and network
        /// session through it.
        /// </summary>
        private CMoudlePlay m_iMoudlePlay = null;
        /// <summary>
        /// 大乱斗梯队起始ID
        /// </summary>
        private int m_LadderConfigId = 55000001;
        /// <summary>
        /// Cache of one pattern object per ladder type, filled only by GetLadderPattern.
        /// SendClickLanderMatchMsg and SendRequestLadderHistoryBattleMsg treat a present key as a
        /// sign that server data for that type has arrived, so clearing it on reconnect makes both
        /// ask the server again.
        /// </summary>
        private Dictionary<ELadderType, LadderPatternBase> m_dirLadderPattern = null;
        /// <summary>
        /// Three award item ids in the order named by the trailing comment; LadderAward hands out
        /// this same array instance, so a caller that writes into it changes it for every later
        /// reader.
        /// </summary>
        private int[] m_arrLadderAward = new int[] { 50000004, 50000001, 50000006 };  //大乱斗 3V3 5V5

        /// <summary>
        /// Created on first access through LadderArenaMain; even the IsShowing check in
        /// LadderOverCloseUI builds the window logic if it does not exist yet.
        /// </summary>
        UiLadderArenaMainLogic m_uiLadderArenaMain = null;
        public UiLadderArenaMainLogic LadderArenaMain
        {
            get
            {
                if (m_uiLadderArenaMain == null)
                {
                    m_uiLadderArenaMain = new UiLadderArenaMainLogic(m_iMoudlePlay);
                }
                return m_uiLadderArenaMain;
            }
        }

        UiLadderCombatLogWindowLogic m_uiLadderCombatLogWindow = null;
        public UiLadderCombatLogWindowLogic LadderCombatLogWindow
        {
            get
            {
                if (m_uiLadderCombatLogWindow == null)
                {
                    m_uiLadderCombatLogWindow = new UiLadderCombatLogWindowLogic(m_iMoudlePlay);
                }
                return m_uiLadderCombatLogWindow;
            }
        }

        /// <summary>
        /// These six are tracked so that CloseLadderLoadScene can close and null them. The matching
        /// window and the three info windows are also reachable through lazy getters, which build a
        /// fresh instance after a field has been nulled, while the team and camp loading windows
        /// are created only in the 627 handler.
        /// </summary>
        UiLadderTeamMatchLoadingLogic m_uiTeamMatchLoading = null;
        UiLadderCampMatchLoadingLogic m_uiCampMatchLoading = null;
        UiLadderMatchingLogic m_uiMatchLoading = null;
        UiLadderTeamInfoLogic m_uiTeam3v3InfoLogic = null;
        UiLadderTeamInfoLogic m_uiTeam5v5InfoLogic = null;
        UiLadderCampInfoLogic m_uiCampInfoLogic = null;

        private UiLadderTeamInfoLogic uiTeam3v3InfoLogic
        {
            get
            {
                if (m_uiTeam3v3InfoLogic == null)
                {
                    m_uiTeam3v3InfoLogic = new UiLadderTeamInfoLogic(m_iMoudlePlay);
                }
                return m_uiTeam3v3InfoLogic;
            }
        }

        public UiLadderMatchingLogic MatchingLogic
        {
            get
            {
                if (m_uiMatchLoading == null)
                {
                    m_uiMatchLoading = new UiLadderMatchingLogic(m_iMoudlePlay);
                }
                return m_uiMatchLoading;
            }
        }

        private UiLadderTeamInfoLogic uiTeam5v5InfoLogic
        {
            get
            {
                if (m_uiTeam5v5InfoLogic == null)
                {
                    m_uiTeam5v5InfoLogic = new UiLadderTeamInfoLogic(m_iMoudlePlay);
                }
                return m_uiTeam5v5InfoLogic;
            }
        }

        private UiLadderCampInfoLogic uiCampInfoLogic
        {
            get
            {
                if (m_uiCampInfoLogic == null)
                {
                    m_uiCampInfoLogic = new UiLadderCampInfoLogic(m_iMoudlePlay);
                }
                return m_uiCampInfoLogic;
            }
        }

        /// <summary>
        /// 匹配信息
        /// </summary>
        public LogicMatchingParam m_aLadderMatchParam
        {
            get { return m_MatchParam; }
            set { m_MatchParam = value; }
        }
        /// <summary>
        /// Exists from a successful 601 result until MatchCancelResult or the delayed check in
        /// HandleSelfEnterScene clears it; null means no ladder match is pending or remembered for
        /// after the battle. The public setter lets other code replace it directly.
        /// </summary>
        private LogicMatchingParam m_MatchParam = null;

        /// <summary>
        /// 匹配到的信息
        /// </summary>
        private CMatchResultMemberInfo[] m_nMatchResultMemberInfos = null;
        /// <summary>
        /// Returns the live array built by the 627 handler for team modes, or null before any such
        /// notice; the agree handlers change its entries in place, so readers see acceptance as it
        /// arrives.
        /// </summary>
        public CMatchResultMemberInfo[] MatchResultMemberInfos
        {
            get
            {
                return m_nMatchResultMemberInfos;
            }
        }

        /// <summary>
        /// 天梯数据
        /// </summary>
        public LadderPvPingData m_aLadderPvPingData = null;
        public LadderPvPingData aLadderPvPingData
        {
            get
            {
                // Reading this property never returns null because it creates the data on demand.
                // Code that must not create data reads m_aLadderPvPingData directly, as
                // LadderOverCloseUI, BOneSelfSide, PlayLadderReadyAudio and the 603 handler do.
                if (m_aLadderPvPingData == null)
                {
                    m_aLadderPvPingData = new LadderPvPingData();
                }
                return m_aLadderPvPingData;
            }
        }

        /// <summary>
        /// 是否在天梯
        /// </summary>
        public bool IsInLadder
        {
            get
            {
                return m_bIsInLadder;
            }
        }
        /// <summary>
        /// Set true by the 607 handler once the play type is neither End nor None, and cleared by
        /// ResultSceneClose, QuitLadder and ReconnectSuccess; ResultScene refuses to open any
        /// result window while it is false.
        /// </summary>
        private bool m_bIsInLadder = false;

        /// <summary>
        /// 天梯配置.
        /// </summary>
        public LadderConfigData LadderConfigTemplate
        {
            get
            {
                if (m_ladderConfigData == null)
                {
                    // The lookup is tried again on every access until it succeeds; if
                    // m_LadderConfigId has no entry, the getter keeps returning null and the 608
                    // progress setup receives null as its template.
                    AData<LadderConfigData>.Dict.TryGetValue(m_LadderConfigId, out m_ladderConfigData);
                }
                return m_ladderConfigData;
            }
        }
        /// <summary>
        /// 天梯奖励物品ID
        /// </summary>
        public int[] LadderAward
        {
            get
            {
                return m_arrLadderAward;
            }
        }
        /// <summary>
        /// 是否播放天梯准备音效.
        /// </summary>
        bool b_PlayInLadderStartAudio = false;
        /// <summary>
        /// 天梯赛全局倒计时
        /// </summary>
        TimeCallBack.Timer m_Timer = new TimeCallBack.Timer();
        /// <summary>
        /// 天梯赛全局倒计时用的配置文件，
        /// 用于判断当前所剩的时间，以及当局受到的影响
        /// </summary>
        LadderConfigData m_ladderConfigData = null;

        /// <summary>
        /// Listeners receive the id of the message that refreshed the arena data: 607 from the
        /// state handler and 608 from the progress handler.
        /// </summary>
        public delegate void DelegateUpdateData(int MsgID);
        public event DelegateUpdateData EventUpdateData;

        public void LadderOverCloseUI()
        {
            // Drops the arena data so that the next aLadderPvPingData read starts from a new
            // object; QuitLadder calls this, and through it Release does too.
            if (m_aLadderPvPingData != null)
            {
                m_aLadderPvPingData.DeleteData();
            }
            m_aLadderPvPingData = null;
            // The arena window is closed only when showing, but the getter has already created its
            // logic object if there was none.
            if (LadderArenaMain.IsShowing)
            {
                LadderArenaMain.Close();
            }
            m_iMoudlePlay.UIMainWnd.LadderHideTheInterface(true);
        }


        /// <summary>
        /// 当前结算界面(特效界面,晋级界面，MVP界面)
        /// </summary>
        private BomberUiLogicBase m_aNowLadderResultScene = null;
        /// <summary>
        /// 当前界面类型
        /// </summary>
        private ELadderResultSceneType m_eResultSceneType = ELadderResultSceneType.None;
        /// <summary>
        /// 天梯结果.
        /// </summary>
        private LadderResultBase m_aLadderResult = null;
        public LadderResultBase LadderResult
        {
            get
            {
                return m_aLadderResult;
            }
        }
        UiMedalInstructionsLogic m_aMedalLogic = null;
        UiLadderboardWindowLogic m_uiLadderboardWindow = null;
        public UiLadderboardWindowLogic LadderboardWindow
        {
            get
            {
                if (m_uiLadderboardWindow == null)
                {
                    m_uiLadderboardWindow = new UiLadderboardWindowLogic(m_iMoudlePlay);
                }
                return m_uiLadderboardWindow;
            }
        }

        UiLadderCampArenaAwardLogic m_uiLadderCampArenaAward = null;

        public UiLadderCampArenaAwardLogic LadderCampArenaAward
        {
            get
            {
                if (m_uiLadderCampArenaAward == null)
                {
                    m_uiLadderCampArenaAward = new UiLadderCampArenaAwardLogic(m_iMoudlePlay);
                }
                return m_uiLadderCampArenaAward;
            }
        }
        UiLadderSeasonInfoWindowLogic m_uiLadderSeasonInfoWindow = null;
        public UiLadderSeasonInfoWindowLogic LadderSeasonInfoWindow
        {
            get
            {
                if (m_uiLadderSeasonInfoWindow == null)
                {
                    m_uiLadderSeasonInfoWindow = new UiLadderSeasonInfoWindowLogic(m_iMoudlePlay);
                }
                return m_uiLadderSeasonInfoWindow;
            }
        }

        public delegate void DelegateUpdateLadderRanks(message.SResponseLadderRanksMsg612 msg);
        public event DelegateUpdateLadderRanks EventUpdateLadderRanks;
        public delegate void DelegateLeaveLadder(ELadderType ladderType);
        public event DelegateLeaveLadder EventLeaveLadder;

        public delegate void DelegateInLadder(ELadderType ladderType);
        public event DelegateInLadder EventInLadder;

        public delegate void Delegate5v5Reward();
        public event Delegate5v5Reward Event5V5Reward;

        public CLogicLadder(CMoudlePlay iMoudlePlay)
        {
            // Only stores the module and makes an empty pattern cache; server callbacks and the
            // scene-entry handler are attached later in Create.
            m_iMoudlePlay = iMoudlePlay;
            m_dirLadderPattern = new Dictionary<ELadderType, LadderPatternBase>();
        }

        public override void Create()
        {
            // Scene entry is where deferred start audio is played and where the next match chosen
            // on the result screen is sent, since both wait for the new scene to load.
            m_iMoudlePlay.World.EventSelfEnterScene += HandleSelfEnterScene;
            // Each numeric id matches the number at the end of the message type name, and every
            // pair registered here is removed with the same id and handler in Release; a handler
            // added here without its removal there would stay attached after Release.
            ATPackage.Instance.RegistResponseCallback<message.SLanderTeamMatchResponseMsg596>(596, HandleSLanderTeamMatchResponseMsg596);
            ATPackage.Instance.RegistResponseCallback<message.SLanderCampMatchResponseMsg597>(597, HandleCampMatchResponseMsg597);
            ATPackage.Instance.RegistResponseCallback<message.SGetLanderCampRewardResultMsg599>(599, HandleGetLanderCampRewardResultMsg599);
            ATPackage.Instance.RegistResponseCallback<message.SLanderMatchResultMsg601>(601, HandleSLanderMatchResultMsg601);
            ATPackage.Instance.RegistResponseCallback<message.SCancelLanderMatchResultMsg603>(603, HandleSCancelLanderMatchResultMsg603);
            ATPackage.Instance.RegistResponseCallback<message.SAgreeLanderMatchResult605>(605, HandleAgreeLanderMatchResult605);
            ATPackage.Instance.RegistResponseCallback<message.SUpdateAgreeNumMsg606>(606, HandleUpdateAgreeNumMsg606);
            ATPackage.Instance.RegistResponseCallback<message.BMatchArgeeAddMsg1074>(1074, HandleMatchAgreeNumMsg);
            ATPackage.Instance.RegistResponseCallback<message.SLanderBattleUpdateStateMsg607>(607, HandleLanderBattleUpdateStateMsg607);
            ATPackage.Instance.RegistResponseCallback<message.SLanderBattleProgressMsg608>(608, HandleLanderBattleProgressMsg608);
            ATPackage.Instance.RegistResponseCallback<message.SResponseLadderHistoryMsg614>(614, HandleResponseLadderHistoryMsg614);
            ATPackage.Instance.RegistResponseCallback<message.SSendLadderRewardMsg626>(626, HandleLadderRewardMsg626);
            ATPackage.Instance.RegistResponseCallback<message.SSendLadderCampAllPointsMsg621>(621, HandleLadderCampAllPointsMsg621);
            ATPackage.Instance.RegistResponseCallback<message.SsendLadderMatchSuccMsg627>(627, HandleLadderMatchSuccMsg627);
            ATPackage.Instance.RegistResponseCallback<message.BLadderMatchAllAgreeMsg635>(635, HandleLadderMatchAllAgreeMsg635);
            ATPackage.Instance.RegistResponseCallback<message.SResponseLadderRanksMsg612>(612, HandleResponseLadderRanksMsg612);
            ATPackage.Instance.RegistResponseCallback<message.SLadderTeamRewardResultMsg1080>(1080, HandleLadderTeamRewardResult);
            ATPackage.Instance.RegistResponseCallback<message.SUpdateLadderRewardMsg1081>(1081, HandleUpdateLadderReward);

            ATPackage.Instance.RegistResponseCallback<message.SGetLadder5v5Reward2454>(2454, Handle5v5RewardMsg2454);
            base.Create();
        }

        public override void Release()
        {
            // Removes the scene-entry handler and the 19 server callbacks in the same id and
            // handler pairs that Create registered.
            m_iMoudlePlay.World.EventSelfEnterScene -= HandleSelfEnterScene;
            ATPackage.Instance.UnregistResponseCallBack<message.SLanderTeamMatchResponseMsg596>(596, HandleSLanderTeamMatchResponseMsg596);
            ATPackage.Instance.UnregistResponseCallBack<message.SLanderCampMatchResponseMsg597>(597, HandleCampMatchResponseMsg597);
            ATPackage.Instance.UnregistResponseCallBack<message.SGetLanderCampRewardResultMsg599>(599, HandleGetLanderCampRewardResultMsg599);
            ATPackage.Instance.UnregistResponseCallBack<message.SLanderMatchResultMsg601>(601, HandleSLanderMatchResultMsg601);
            ATPackage.Instance.UnregistResponseCallBack<message.SCancelLanderMatchResultMsg603>(603, HandleSCancelLanderMatchResultMsg603);
            ATPackage.Instance.UnregistResponseCallBack<message.SAgreeLanderMatchResult605>(605, HandleAgreeLanderMatchResult605);
            ATPackage.Instance.UnregistResponseCallBack<message.SUpdateAgreeNumMsg606>(606, HandleUpdateAgreeNumMsg606);
            ATPackage.Instance.UnregistResponseCallBack<message.BMatchArgeeAddMsg1074>(1074, HandleMatchAgreeNumMsg);
            ATPackage.Instance.UnregistResponseCallBack<message.SLanderBattleUpdateStateMsg607>(607, HandleLanderBattleUpdateStateMsg607);
            ATPackage.Instance.UnregistResponseCallBack<message.SLanderBattleProgressMsg608>(608, HandleLanderBattleProgressMsg608);
            ATPackage.Instance.UnregistResponseCallBack<message.SResponseLadderHistoryMsg614>(614, HandleResponseLadderHistoryMsg614);
            ATPackage.Instance.UnregistResponseCallBack<message.SSendLadderRewardMsg626>(626, HandleLadderRewardMsg626);
            ATPackage.Instance.UnregistResponseCallBack<message.SSendLadderCampAllPointsMsg621>(621, HandleLadderCampAllPointsMsg621);
            ATPackage.Instance.UnregistResponseCallBack<message.SsendLadderMatchSuccMsg627>(627, HandleLadderMatchSuccMsg627);
            ATPackage.Instance.UnregistResponseCallBack<message.BLadderMatchAllAgreeMsg635>(635, HandleLadderMatchAllAgreeMsg635);
            ATPackage.Instance.UnregistResponseCallBack<message.SResponseLadderRanksMsg612>(612, HandleResponseLadderRanksMsg612);
            ATPackage.Instance.UnregistResponseCallBack<message.SLadderTeamRewardResultMsg1080>(1080, HandleLadderTeamRewardResult);
            ATPackage.Instance.UnregistResponseCallBack<message.SUpdateLadderRewardMsg1081>(1081, HandleUpdateLadderReward);
            ATPackage.Instance.UnregistResponseCallBack<message.SGetLadder5v5Reward2454>(2454, Handle5v5RewardMsg2454);

            // The current result window is closed first; QuitLadder below then only runs the
            // CloseScene step if a result chain is still marked active.
            if (m_aNowLadderResultScene != null)
            {
                m_aNowLadderResultScene.Close();
                m_aNowLadderResultScene = null;
            }
            QuitLadder();

            CloseLadderLoadScene();
            // The cache is set to null rather than left empty, so any later call that reads
            // m_dirLadderPattern depends on Create having been paired with this Release.
            if (m_dirLadderPattern != null) m_dirLadderPattern.Clear();
            m_dirLadderPattern = null;

            base.Release();
        }

        public override void ReconnectSuccess()
        {
            // ELanderCancelType.None matches no case in MatchCancelResult, so this only clears the
            // match parameters and resets the team matching state without opening any window.
            MatchCancelResult(ELanderCancelType.None);
            // Emptying the cache makes the next mode click or history request ask the server again
            // instead of reusing data from before the reconnect.
            if (m_dirLadderPattern != null) m_dirLadderPattern.Clear();
            // The arena data is kept here, only the in-ladder flag is cleared, so ResultScene will
            // not open result windows until a new 607 message sets the flag again.
            m_bIsInLadder = false;
            CloseLadderLoadScene();

            base.ReconnectSuccess();
        }

        /// <summary>
        /// 关闭大乱斗加载界面
        /// </summary>
        private void CloseLadderLoadScene()
        {
            //关闭加载界面
            if (m_uiTeamMatchLoading != null)
            {
                // Each closed window is also nulled so that the next open builds a fresh instance;
                // the lazy getters for the matching and info windows rely on this null to create
                // one.
                m_uiTeamMatchLoading.Close();
                m_uiTeamMatchLoading = null;
            }

            if (m_uiCampMatchLoading != null)
            {
                m_uiCampMatchLoading.Close();
                m_uiCampMatchLoading = null;
            }

            if (m_uiMatchLoading != null)
            {
                m_uiMatchLoading.Close();
                m_uiMatchLoading = null;
            }

            //关闭可领取信息窗口
            if (m_uiTeam3v3InfoLogic != null)
            {
                m_uiTeam3v3InfoLogic.Close();
                m_uiTeam3v3InfoLogic = null;
            }
            if (m_uiTeam5v5InfoLogic != null)
            {
                m_uiTeam5v5InfoLogic.Close();
                m_uiTeam5v5InfoLogic = null;
            }
            if (m_uiCampInfoLogic != null)
            {
                m_uiCampInfoLogic.Close();
                m_uiCampInfoLogic = null;
            }
        }

        /// <summary>
        /// 领取梯队奖励
        /// </summary>
        public void SendGetLadderTeamAward(int nLadderSmallId)
        {
            // The server reply 1080 is handled by HandleLadderTeamRewardResult, which updates the
            // 5v5 team model and raises EventLadderRefreshTeamReward.
            message.CGetLadderTeamRewardMsg1079 s = new message.CGetLadderTeamRewardMsg1079();
            s.smallLadderId = nLadderSmallId;

            ATPackage.Instance.SendToServer(s, m_iMoudlePlay.Master.NetGame);
        }

        /// <summary>
        /// 发送请求梯队对战历史记录
        /// </summary>

        public void SendRequestLadderHistoryBattleMsg(ELadderType type)
        {

            // SendClickLanderMatchMsg sends 595 whenever no pattern is cached; the pattern itself
            // is created only when the 596 or 597 reply arrives, so the check below still finds no
            // key and the history request 613 is sent in the same call.
            if (!m_dirLadderPattern.ContainsKey(type))
            {
                SendClickLanderMatchMsg(type);
            }

            // When a cached pattern says its history is still current, nothing is sent and
            // listeners are told at once to read the cached history, through the same event the
            // 614 handler raises after new data.
            if (!m_dirLadderPattern.ContainsKey(type) || m_dirLadderPattern[type].IsWantUpdataSeasonHistoryResult())
            {

                message.CRequestLadderHistoryBattleMsg613 s = new message.CRequestLadderHistoryBattleMsg613();

                s.ladderType = (int)type;

                ATPackage.Instance.SendToServer(s, m_iMoudlePlay.Master.NetGame);
            }
            else
            {
                if (EventUpdateLadderHistoryBattle != null)
                {
                    EventUpdateLadderHistoryBattle(type);
                }
            }
        }
        private void HandleResponseLadderRanksMsg612(message.SResponseLadderRanksMsg612 msg)
        {
            // Passes the ranking reply straight to listeners without storing any of it here.
            if (EventUpdateLadderRanks != null)
            {
                EventUpdateLadderRanks(msg);
            }
        }
        /// <summary>
        /// 请求天梯排行榜
        /// </summary>
        /// <param name="RankType"></param>
        /// <param name="LadderType"></param>
        /// <param name="requestIndex"></param>

        public void SendRequestLadderRanks(E_RankType RankType, ELadderType LadderType, int requestIndex = 0)
        {
            message.CRequestLadderRanksMsg611 s = new message.CRequestLadderRanksMsg611();

            // requestIndex defaults to 0 and is sent as given; both enums go on the wire as their
            // integer values.
            s.ladderType = (int)LadderType;
            s.rankType = (int)RankType;
            s.requestIndex = requestIndex;

            ATPackage.Instance.SendToServer(s, m_iMoudlePlay.Master.NetGame);
        }
        /// <summary>
        /// 请求战场阵营获取阵营积分
        /// </summary>
        public void SendRequestLadderCampAllPoints()
        {
            // The reply 621 is handled by HandleLadderCampAllPointsMsg621, which fills the
            // ladderboard window.
            message.CRequestLadderCampAllPointsMsg620 s = new message.CRequestLadderCampAllPointsMsg620();

            ATPackage.Instance.SendToServer(s, m_iMoudlePlay.Master.NetGame);
        }
        /// <summary>
        /// 战场阵营获取阵营积分
        /// </summary>
        /// <param name="obj"></param>
        private void HandleLadderCampAllPointsMsg621(message.SSendLadderCampAllPointsMsg621 obj)
        {
            // Wraps every camp point entry in a LanderBattlePointList and keeps them in server
            // order for the ladderboard.
            List<LanderBattlePointList> lander = new List<LanderBattlePointList>();
            if (obj.campPoints != null)
            {
                LanderBattlePointList landBatt = null;
                LanderBattlePointList battPoint = null;
                // The local role id is read from CGameMaster.Instance.MoudlePlay rather than
                // m_iMoudlePlay and is compared with each entry's spriteId to find the player's
                // own entry.
                int spriteId = CGameMaster.Instance.MoudlePlay.RoleInfo.RoleId;
                for (int i = 0; i < obj.campPoints.Count; i++)
                {
                    landBatt = new LanderBattlePointList(obj.campPoints[i]);
                    // Only the first entry with the player's id is kept as the reference, even if
                    // the list holds the id more than once.
                    if (battPoint == null && landBatt.spriteId == spriteId)
                    {
                        battPoint = landBatt;
                    }
                    lander.Add(landBatt);
                }
                // Every entry, including the player's own, is told the player's side via BOwnSide;
                // when the player has no entry, UpdateOwnSide is never called and each entry keeps
                // the side it was built with.
                if (battPoint != null)
                {
                    for (int i = 0; i < lander.Count; i++)
                    {
                        lander[i].UpdateOwnSide(battPoint.BOwnSide());
                    }
                }

                // SetData runs only when campPoints is non-null; a reply without the list leaves
                // the ladderboard as it was, while an empty list still sends an empty list.
                LadderboardWindow.SetData(lander);
            }
        }
        /// <summary>
        /// 发送同意大乱斗匹配
        /// </summary>
        public void SendCAgreeLanderMatchMsg()
        {
            // Acceptance of the other members is tracked only through the 605, 606 and 1074
            // handlers, which mark entries in the list built by the 627 handler.
            message.CAgreeLanderMatchMsg604 s = new message.CAgreeLanderMatchMsg604();

            ATPackage.Instance.SendToServer(s, m_iMoudlePlay.Master.NetGame);
        }

        /// <summary>
        /// 发送获取大乱斗战场阵营\战场阵营发送奖励
        /// </summary>
        /// <param name="nRewardId">CONFIGE LadderRewardData ID </param>
        public void SendGetLadderCampReward(int nRewardId)
        {
            message.CGetLanderCampRewardMsg598 s = new message.CGetLanderCampRewardMsg598();
            // The reply 599 updates the cached 10v10 model and raises EventUpdateCampResult with
            // the reward id and state.
            s.rewardId = nRewardId;
            ATPackage.Instance.SendToServer(s, m_iMoudlePlay.Master.NetGame);
        }

        /// <summary>
        /// 发送开始匹配
        /// </summary>
        public void SendStartLanderMatch(ELadderType type, ELanderTeamType landerTeamType)
        {

            // A new start is refused, with a notice, while any of the team loading, camp loading
            // or matching windows is showing; MatchCancelResult and HandleSelfEnterScene also go
            // through this guard when they restart a match.
            if ((m_uiTeamMatchLoading != null && m_uiTeamMatchLoading.IsShowing) ||
                (m_uiCampMatchLoading != null && m_uiCampMatchLoading.IsShowing) ||
                (m_uiMatchLoading != null && m_uiMatchLoading.IsShowing))
            {
                m_iMoudlePlay.ShowNotice(90092220);
                return;
            }
            // Nothing is recorded locally here; the match parameters are created only when the 601
            // result reports success.
            message.CStartLanderMatchMsg600 s = new message.CStartLanderMatchMsg600();

            s.landerMatchType = (int)type;
            s.landerTeamType = (int)landerTeamType;

            ATPackage.Instance.SendToServer(s, m_iMoudlePlay.Master.NetGame);
        }

        /// <summary>
        /// 取消匹配
        /// </summary>
        public void SendCCancelLanderMatchMsg()
        {
            // The 603 reply drives MatchCancelResult, which decides from the cancel type whether
            // to reopen a window or restart the match.
            message.CCancelLanderMatchMsg602 s = new message.CCancelLanderMatchMsg602();

            ATPackage.Instance.SendToServer(s, m_iMoudlePlay.Master.NetGame);
        }

        /// <summary>
        /// 玩家vip等级发生变化后，要清理一次 相应的数据，然后强制刷新一次数据
        /// </summary>
        public override void VipLevelUpRefreshInfo()
        {
            base.VipLevelUpRefreshInfo();

            // Iterates a snapshot of the keys, so the loop does not enumerate the dictionary
            // itself while each pattern's ReSetUpdateParam runs.
            List<ELadderType> lstLadderType = m_dirLadderPattern.Keys.ToList();
            for (int i = 0; i < lstLadderType.Count; i++)
            {
                m_dirLadderPattern[lstLadderType[i]].ReSetUpdateParam();
            }
        }

        /// <summary>
        /// 点击大乱斗匹配消息
        /// </summary>
        /// <param name="type">天梯类型（3V3、5V5）</param>
        public void SendClickLanderMatchMsg(ELadderType type)
        {
            // A request goes out when no pattern is cached or the cached one reports that its
            // season parameters need updating; the 596 or 597 reply then fills the pattern.
            if (!m_dirLadderPattern.ContainsKey(type) || m_dirLadderPattern[type].IsWantUpdateSeasonParam())
            {
                message.CClickLanderMatchMsg595 s = new message.CClickLanderMatchMsg595();
                s.landerType = (int)type;

                ATPackage.Instance.SendToServer(s, m_iMoudlePlay.Master.NetGame);
            }
            else
            {
                // With current cached data the same event the 596 and 597 handlers raise is fired
                // at once, so listeners take one path whether or not the server was asked.
                if (EventLanderTeamMatchResponse != null)
                    EventLanderTeamMatchResponse(type);
            }
        }
        /// <summary>
        /// 发送领取5v5奖励消息
        /// </summary>
        public void Send5v5RewardMsg()
        {
            // The reply 2454 is handled by Handle5v5RewardMsg2454.
            message.CGetLadder5v5Reward2453 s = new message.CGetLadder5v5Reward2453();

            ATPackage.Instance.SendToServer(s, m_iMoudlePlay.Master.NetGame);
        }

        //更新大乱斗可领取奖励状态
        private void HandleUpdateLadderReward(message.SUpdateLadderRewardMsg1081 msg)
        {
            int ladderType = 0;
            // Each listed ladder type lights its entrance red point: 3v3 and 5v5 share the team
            // entrance and 10v10 uses the camp entrance, while other values are ignored. This
            // handler only ever sets a red point to true.
            for (int i = 0; i < msg.ladderType.Count; i++)
            {
                ladderType = msg.ladderType[i];
                switch ((ELadderType)ladderType)
                {
                    case ELadderType.Ladder_3v3:
                    case ELadderType.Ladder_5v5:
                        m_iMoudlePlay.LogicRedPoint.ChangeRedPointState(RedPointFunctionType.LadderTeamEntrance, true);
                        break;
                    case ELadderType.Ladder_10v10:
                        m_iMoudlePlay.LogicRedPoint.ChangeRedPointState(RedPointFunctionType.LadderCampEntrance, true);
                        break;
                    default:
                        break;
                }
            }

            // The grade is always stored on the 5v5 team model, which GetLadderPattern creates
            // here if it was not cached yet.
            LadderPatternBase pattern = GetLadderPattern(ELadderType.Ladder_5v5);

            (pattern as LadderTeamModel).LadderLevel = msg.ladderGrade;
        }

        /// <summary>
        /// 梯队领取奖励
        /// </summary>
        /// <param name="msg"></param>
        private void HandleLadderTeamRewardResult(message.SLadderTeamRewardResultMsg1080 msg)
        {
            // A one-element array is enough because the params event here always reports a single
            // small ladder id.
            int[] updateSmallIds = new int[1];
            // A failed result changes nothing and raises no event.
            if (msg.result)
            {
                // The 5v5 team model is used for the award update whatever small ladder id the
                // message names.
                LadderTeamModel team = GetLadderPattern(ELadderType.Ladder_5v5) as LadderTeamModel;
                if (team != null)
                {
                    team.UpdateTeamAward(msg);
                }
                updateSmallIds[0] = msg.smallLadderId;
                if (EventLadderRefreshTeamReward != null)
                {
                    EventLadderRefreshTeamReward(updateSmallIds);
                }
            }
        }

        /// <summary>
        /// 匹配成员全部同意
        /// </summary>
        /// <param name="msg"></param>
        private void HandleLadderMatchAllAgreeMsg635(message.BLadderMatchAllAgreeMsg635 msg)
        {
            // Reading aLadderPvPingData creates the arena data if needed, and the play type moves
            // to Ready before any 607 state message arrives.
            aLadderPvPingData.m_ePlayType = E_LadderPlayType.Ready;
            if (m_aLadderMatchParam != null)
            {
                // Marking success makes IsLadderMatching return false for this mode from now on,
                // although the parameters stay in place.
                m_aLadderMatchParam.m_bMatchingSuccess = true;
            }

            // EventLanderMatchAllSetout and the switch of team MatchingType to MatchingTeam are
            // scheduled once through TimeCallBack with a 0.5 delay, so they come after the team
            // list closes below.
            TimeCallBack.BeginForNormalCallBack(this, 0.5f,
                delegate (System.Object obj)
                {
                    if (EventLanderMatchAllSetout != null)
                    {
                        EventLanderMatchAllSetout();
                    }
                    m_iMoudlePlay.TeamLogic.MatchingType = ETeamMatchingType.MatchingTeam;
                },
                TimeCallBack.E_Style.E_Style_Once);

            // The team list window is closed right away, not inside the delayed callback.
            m_iMoudlePlay.m_aUiTeamList.Close();
        }

        //大乱斗信息状态更新
        //战场阵营天梯状态强制更新
        private void HandleLanderBattleUpdateStateMsg607(message.SLanderBattleUpdateStateMsg607 msg)
        {
            // ePlayType holds the play type before this message is applied. The audio checks and
            // the countdown start below compare it with msg.battleState so they react only to a
            // change, while the later checks read the type after SetUp.
            ELadderType landerType = (ELadderType)msg.landerType;
            E_LadderPlayType ePlayType = aLadderPvPingData.m_ePlayType;


            // A Countdown state meeting battleState 3 plays its one sound and drops any start
            // sound still waiting for scene entry.
            if (ePlayType == E_LadderPlayType.Countdown && msg.battleState == 3)
            {
                b_PlayInLadderStartAudio = false;
                m_iMoudlePlay.World.AudioPlay.Play(91900286, CLogicAudioPlay.AudioType.Effect);
            }
            else if (ePlayType == E_LadderPlayType.Ready && msg.battleState == 2)
            {
                // During loading the sound is not played; the flag hands it to
                // HandleSelfEnterScene, which plays it through PlayLadderReadyAudio timed against
                // the remaining countdown.
                if (!UILogicManager.Instance.LoadingStatus)
                {
                    m_iMoudlePlay.World.AudioPlay.Play(91900909, CLogicAudioPlay.AudioType.Effect);
                }
                else
                {
                    b_PlayInLadderStartAudio = true;
                }
            }

            if (aLadderPvPingData != null)
            {
                // SetUp applies the message to the arena data; every check after this point sees
                // the new play type.
                aLadderPvPingData.SetUp(msg);
            }

            // Listeners of the cancel event get null here, which tells them that a state update
            // arrived rather than a real cancel reply.
            if (EventCancelLanderMatch != null)
            {
                EventCancelLanderMatch(null);
            }

            // A deferred start sound is kept only while the new state is still Countdown; any
            // other state clears it so it cannot play on a later scene entry.
            if (b_PlayInLadderStartAudio)
            {
                if (aLadderPvPingData.m_ePlayType != E_LadderPlayType.Countdown)
                {
                    b_PlayInLadderStartAudio = false;
                }
            }

            // The arena window receives the data object on every state message, whether or not it
            // is showing.
            LadderArenaMain.SetData(aLadderPvPingData);

            if (EventUpdateData != null)
            {
                EventUpdateData(607);
            }

            // The first state message with the arena hidden turns auto fight off and opens the
            // window; when it is already open, only the change from Ready with battleState 2
            // restarts its countdown.
            if (!LadderArenaMain.IsShowing)
            {
                if (m_iMoudlePlay.LogicAutoFight != null)
                    m_iMoudlePlay.LogicAutoFight.FightAutoing = false;

                LadderArenaMain.Open();
            }
            else if (ePlayType == E_LadderPlayType.Ready && msg.battleState == 2)
            {
                LadderArenaMain.StartCountDown();
            }
            // End deletes the arena data but leaves the object and m_bIsInLadder as they are; any
            // other non-None type, Over included, marks the player as in the ladder.
            if (aLadderPvPingData.m_ePlayType == E_LadderPlayType.End)
            {
                if (m_aLadderPvPingData != null)
                {
                    m_aLadderPvPingData.DeleteData();
                }
            }
            else if (aLadderPvPingData.m_ePlayType != E_LadderPlayType.None)
            {
                // PopupManager is released only on the way into the ladder; later state messages
                // find m_bIsInLadder already true and skip it.
                if (!m_bIsInLadder)
                {
                    PopupManager.aPopupManager.Release();
                }
                m_bIsInLadder = true;
            }
            // EventInLadder fires on every state message while IsChangeUIInLadder holds, not only
            // on entry, so listeners should tolerate repeats.
            if (IsChangeUIInLadder)
            {
                if (EventInLadder != null)
                {
                    EventInLadder(landerType);
                }
            }

            // None and Over both raise EventLeaveLadder and tell the chat about leaving, but
            // m_bIsInLadder is not cleared here; that waits for the result chain to close,
            // QuitLadder or a reconnect.
            if (aLadderPvPingData.m_ePlayType == E_LadderPlayType.None || aLadderPvPingData.m_ePlayType == E_LadderPlayType.Over)
            {
                if (EventLeaveLadder != null)
                {
                    EventLeaveLadder(landerType);
                }

                m_iMoudlePlay.SocialLogic.ChatMain.OnLeaveLadder(landerType);
            }
        }

        //大乱斗信息更新
        //战场阵营天梯强制更新
        private void HandleLanderBattleProgressMsg608(message.SLanderBattleProgressMsg608 msg)
        {

            if (aLadderPvPingData != null)
            {
                // Progress data is applied together with the config template, which may be null if
                // the config id has no entry; this handler neither opens the arena window nor
                // changes the in-ladder flag.
                aLadderPvPingData.SetUp(msg, LadderConfigTemplate);
            }

            LadderArenaMain.SetData(aLadderPvPingData);

            if (EventUpdateData != null)
            {
                EventUpdateData(608);
            }
        }

        /// <summary>
        /// 天梯结算消息
        /// </summary>
        /// <param name="msg"></param>
        private void HandleLadderRewardMsg626(message.SSendLadderRewardMsg626 msg)
        {
            // Team modes get a LadderTeamResultBase and 10v10 a plain LadderResultBase; other
            // types leave m_aLadderResult as it was.
            ELadderType type = (ELadderType)msg.ladderType;
            switch (type)
            {
                case ELadderType.Ladder_3v3:
                case ELadderType.Ladder_5v5:
                    m_aLadderResult = new LadderTeamResultBase();
                    break;
                case ELadderType.Ladder_10v10:
                    m_aLadderResult = new LadderResultBase();
                    break;
                default:
                    break;
            }

            if (m_aLadderResult != null)
            {
                m_aLadderResult.SetUp(msg);
            }
            // Resetting the scene type to None makes the OpenNextLadderResultScene call below
            // start the chain at the effects window, even if an earlier chain was left unfinished.
            m_eResultSceneType = ELadderResultSceneType.None;
            if (m_iMoudlePlay.FightLogic != null && m_iMoudlePlay.FightLogic.ReliveLogic != null)
            {
                // The relive window is closed before the result windows open;
                // OpenNextLadderResultScene also asks FightLogic to close it.
                if (m_iMoudlePlay.FightLogic.ReliveLogic.IsShowing)
                {
                    m_iMoudlePlay.FightLogic.ReliveLogic.Close();
                }
            }

            OpenNextLadderResultScene();
        }

        /// <summary>
        /// 请求获取天梯赛历史记录消息
        /// </summary>
        /// <param name="msg"></param>
        private void HandleResponseLadderHistoryMsg614(message.SResponseLadderHistoryMsg614 msg)
        {
            // GetLadderPattern creates the pattern if needed, so history for a known type is
            // stored even without an earlier 596 or 597 reply; unknown types store nothing but
            // still raise the event.
            LadderPatternBase pattern = GetLadderPattern((ELadderType)msg.ladderType);
            if (pattern != null)
            {
                pattern.ResponseLadderHistory(msg);
            }

            if (EventUpdateLadderHistoryBattle != null)
            {
                EventUpdateLadderHistoryBattle((ELadderType)msg.ladderType);
            }
        }
        /// <summary>
        /// 发送领取5v5梯队奖励继续游戏
        /// </summary>
        private void Handle5v5RewardMsg2454(message.SGetLadder5v5Reward2454 msg)
        {
            // The 5v5 model moves its current state on after a reward claim, and Event5V5Reward is
            // raised even if no model could be found.
            LadderTeamModel team = GetLadderPattern(ELadderType.Ladder_5v5) as LadderTeamModel;
            if (team != null)
                team.GetRewardChangeCurState();

            if (Event5V5Reward != null)
                Event5V5Reward();
        }

        /// <summary>
        /// 对方是否同意匹配
        /// </summary>
        /// <param name="msg"></param>
        private void HandleAgreeLanderMatchResult605(message.SAgreeLanderMatchResult605 msg)
        {
            // Marks the first agreeNum entries as accepted in array order: with six entries and
            // agreeNum 4, indices 0 to 3 are set. A count of 0 changes nothing, a count above the
            // length marks all, and no entry is ever set back to false here.
            if (m_nMatchResultMemberInfos != null)
            {
                for (int i = 0; i < m_nMatchResultMemberInfos.Length; i++)
                {
                    if (msg.agreeNum > i)
                    {
                        m_nMatchResultMemberInfos[i].accepted = true;
                    }
                }

                if (EventUpdateAgreeNumMsg != null)
                {
                    EventUpdateAgreeNumMsg(m_nMatchResultMemberInfos);
                }
            }
        }

        /// <summary>
        /// 信息
        /// </summary>
        /// <param name="msg"></param>
        private void HandleUpdateAgreeNumMsg606(message.SUpdateAgreeNumMsg606 msg)
        {
            // Same in-place update as the 605 handler, driven by this message's agreeNum;
            // listeners receive the whole array each time, not only the changed entries.
            if (m_nMatchResultMemberInfos != null)
            {
                for (int i = 0; i < m_nMatchResultMemberInfos.Length; i++)
                {
                    if (msg.agreeNum > i)
                    {
                        m_nMatchResultMemberInfos[i].accepted = true;
                    }
                }

                if (EventUpdateAgreeNumMsg != null)
                {
                    EventUpdateAgreeNumMsg(m_nMatchResultMemberInfos);
                }
            }
        }

        /// <summary>
        /// 对方是否同意匹配
        /// </summary>
        private void HandleMatchAgreeNumMsg(message.BMatchArgeeAddMsg1074 msg)
        {
            // Same update again, but this message type carries the count in a field spelled
            // argeeNum.
            if (m_nMatchResultMemberInfos != null)
            {
                for (int index = 0; index < m_nMatchResultMemberInfos.Length; index++)
                {
                    if (msg.argeeNum > index)
                    {
                        m_nMatchResultMemberInfos[index].accepted = true;
                    }
                }

                if (EventUpdateAgreeNumMsg != null)
                {
                    EventUpdateAgreeNumMsg(m_nMatchResultMemberInfos);
                }
            }
        }

        /// <summary>
        /// 大乱斗梯队匹配成功的通知消息(创建加载界面的同时需要传给加载界面相对应的参数)
        /// </summary>
        /// <param name="msg"></param>
        private void HandleLadderMatchSuccMsg627(message.SsendLadderMatchSuccMsg627 msg)
        {
            // A success notice sets up the loading window for the matched mode; for team modes it
            // also rebuilds the acceptance list that the agree handlers fill in.
            ELadderType ladderType = (ELadderType)msg.ladderType;
            switch (ladderType)
            {
                case ELadderType.Ladder_3v3:
                case ELadderType.Ladder_5v5:
                    // The list holds twice nOpenRoleNum entries, all starting unaccepted; with
                    // nOpenRoleNum 3 it has 6 entries.
                    LadderTypeData datas = m_iMoudlePlay.LogicLadder.GetLadderPattern((ELadderType)msg.ladderType).TemplatePattern;
                    // Without a template the handler returns before any loading window opens,
                    // before the ladder type is stored and before EventLanderMatchResult is
                    // raised.
                    if (datas == null)
                    {
                        return;
                    }

                    m_nMatchResultMemberInfos = new CMatchResultMemberInfo[datas.nOpenRoleNum * 2];
                    for (int i = 0; i < m_nMatchResultMemberInfos.Length; i++)
                    {
                        m_nMatchResultMemberInfos[i] = new CMatchResultMemberInfo();
                    }

                    // An existing team loading window is reused and opened again with the new
                    // message; only CloseLadderLoadScene drops it.
                    if (m_uiTeamMatchLoading == null)
                    {
                        m_uiTeamMatchLoading = new UiLadderTeamMatchLoadingLogic(m_iMoudlePlay);
                    }
                    m_uiTeamMatchLoading.Open(msg);

                    break;
                case ELadderType.Ladder_10v10:
                    // The 10v10 branch opens the camp loading window and leaves the acceptance
                    // list untouched.
                    if (m_uiCampMatchLoading == null)
                    {
                        m_uiCampMatchLoading = new UiLadderCampMatchLoadingLogic(m_iMoudlePlay);
                    }
                    m_uiCampMatchLoading.Open(msg);

                    break;
                default:
                    break;
            }

            // The matched type is stored on the arena data for every type that gets here,
            // including unknown types that opened no window; IsChangeUIInLadder and BOneSelfSide
            // read it later.
            aLadderPvPingData.m_eLadderType = (ELadderType)msg.ladderType;

            if (EventLanderMatchResult != null)
            {
                EventLanderMatchResult();
            }
        }

        /// <summary>
        /// 取消匹配(失败)消息
        /// </summary>
        /// <param name="msg"></param>
        private void HandleSCancelLanderMatchResultMsg603(message.SCancelLanderMatchResultMsg603 msg)
        {
            // MatchCancelResult must run first because it reads m_aLadderMatchParam and then
            // clears it. The arena data is emptied but the field keeps the object, unlike in
            // LadderOverCloseUI.
            MatchCancelResult((ELanderCancelType)msg.cancelType);
            if (m_aLadderPvPingData != null)
            {
                m_aLadderPvPingData.DeleteData();
            }

            if (EventCancelLanderMatch != null)
            {
                // Here listeners get the real cancel message, with its cancel type, instead of the
                // null sent from the 601 and 607 handlers.
                EventCancelLanderMatch(msg);
            }
        }
        private void HandleSLanderMatchResultMsg601(message.SLanderMatchResultMsg601 msg)
        {
            // Raised with null before the result is examined, so listeners of the cancel event
            // hear from every 601 reply, whether the start succeeded or not.
            if (EventCancelLanderMatch != null)
            {
                EventCancelLanderMatch(null);
            }
            if (msg.result)
            {
                ELadderType eMatchingLogic = (ELadderType)msg.landerMatchType;

                // On success the matching window opens for the mode named in the reply, not for
                // the one the player clicked.
                MatchingLogic.Open(eMatchingLogic);

                if (m_aLadderMatchParam == null)
                {
                    // An existing parameter object is reused and overwritten by SetUp rather than
                    // replaced.
                    m_aLadderMatchParam = new LogicMatchingParam();
                }

                // SetUp stamps m_nMatchingStartTime with CTools.TickCount and clears
                // m_bMatchingSuccess, so IsLadderMatching reports this mode as matching until
                // message 635 or a cancel.
                m_aLadderMatchParam.SetUp((ELadderType)msg.landerMatchType, (ELanderTeamType)msg.landerTeamType);

                // The team logic records its own match time and switches to CancleMatching, then
                // its MathcingResult callback is invoked if one is set.
                m_iMoudlePlay.TeamLogic.SetTeamMatckTime();
                m_iMoudlePlay.TeamLogic.MatchingType = ETeamMatchingType.CancleMatching;
                if (m_iMoudlePlay.TeamLogic.MathcingResult != null)
                {
                    m_iMoudlePlay.TeamLogic.MathcingResult();
                }
            }
            if (EventMatchResult != null)
            {
                // Raised for success and failure alike, with the type and team type taken from the
                // reply.
                EventMatchResult(msg.result, (ELadderType)msg.landerMatchType, (ELanderTeamType)msg.landerTeamType);
            }
        }

        private void HandleGetLanderCampRewardResultMsg599(message.SGetLanderCampRewardResultMsg599 msg)
        {
            // Only an already cached 10v10 model is updated; unlike GetLadderPattern this check
            // never creates one, so a reply that arrives before the 597 data changes no model,
            // while the event is still raised.
            if (m_dirLadderPattern.ContainsKey(ELadderType.Ladder_10v10))
            {
                LanderCampModel pattern = m_dirLadderPattern[ELadderType.Ladder_10v10] as LanderCampModel;
                if (pattern != null)
                {
                    pattern.UpdateReward(msg);
                }
            }

            if (EventUpdateCampResult != null)
            {
                EventUpdateCampResult(msg.rewardId, msg.rewardState);
            }
        }

        /// <summary>
        /// 战场阵营
        /// </summary>
        /// <param name="msg"></param>
        private void HandleCampMatchResponseMsg597(message.SLanderCampMatchResponseMsg597 msg)
        {
            ELadderType type = (ELadderType)msg.landerType;
            // The first reply for a type creates and caches its pattern through GetLadderPattern;
            // an unknown type yields null and the reply is dropped without any event.
            LadderPatternBase pattern = GetLadderPattern(type);
            if (pattern != null)
            {
                pattern.SetUp(msg);
                if (EventLanderTeamMatchResponse != null)
                {
                    EventLanderTeamMatchResponse((ELadderType)msg.landerType);
                }
            }
            else
            {
                return;
            }

        }

        /// <summary>
        /// 大乱斗3v3&5v5
        /// </summary>
        /// <param name="msg"></param>
        private void HandleSLanderTeamMatchResponseMsg596(message.SLanderTeamMatchResponseMsg596 msg)
        {
            ELadderType type = (ELadderType)msg.landerType;
            // Same flow as the 597 handler but for the team modes; both end in
            // EventLanderTeamMatchResponse, which is also fired by SendClickLanderMatchMsg when
            // cached data is current.
            LadderPatternBase pattern = GetLadderPattern(type);
            if (pattern != null)
            {
                pattern.SetUp(msg);
                if (EventLanderTeamMatchResponse != null)
                {
                    EventLanderTeamMatchResponse((ELadderType)msg.landerType);
                }
            }
            else
            {
                return;
            }
        }

        /// <summary>
        /// 判断是否处于天梯赛匹配状态
        /// </summary>
        public bool IsLadderMatching(ELadderType eLadderType, ref int nMatchingStartTime)
        {
            // The ref value is always reset to 0 first. For example, with a 5v5 match started and
            // not yet fully agreed, asking for Ladder_5v5 returns true with the SetUp tick count,
            // while asking for Ladder_3v3, or asking after message 635 set success, returns false
            // with 0.
            nMatchingStartTime = 0;
            if (m_aLadderMatchParam != null && m_aLadderMatchParam.m_eLadderType == eLadderType)
            {
                if (!m_aLadderMatchParam.m_bMatchingSuccess)
                {
                    nMatchingStartTime = m_aLadderMatchParam.m_nMatchingStartTime;
                    return true;
                }
            }

            return false;
        }
        /// <summary>
        /// 判断一个角色是不是在本方阵营中
        /// </summary>
        /// <param name="spriteId"></param>
        /// <returns></returns>

        public bool BOneSelfSide(int spriteId)
        {
            // Without arena data, or with play type None, no sprite counts; this reads the field
            // directly so the check never creates data.
            if (m_aLadderPvPingData == null || m_aLadderPvPingData.m_ePlayType == E_LadderPlayType.None)
            {
                return false;
            }

            if (m_aLadderPvPingData.m_eLadderType == ELadderType.Ladder_10v10)
            {
                if (m_iMoudlePlay == null || m_iMoudlePlay.World == null)
                {
                    return false;
                }
                // In 10v10 the result is true only when the world knows the id as a
                // CPlayerSpriteBase and its IsAntagonismByOwn check against the local player
                // returns true; an unknown id or a non-player sprite gives false.
                CPlayerSpriteBase playerSprite = m_iMoudlePlay.World.GetSprite(spriteId) as CPlayerSpriteBase;

                if (playerSprite != null)
                {
                    if (playerSprite.IsAntagonismByOwn(CGameMaster.Instance.MoudlePlay.World.Self))
                    {
                        return true;
                    }
                }
            }
            else
            {
                // In every other mode the result is true for any sprite id the team logic does not
                // report as a member of the player's team.
                if (!m_iMoudlePlay.TeamLogic.IsExistTeam(spriteId))
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// 获取天梯玩法
        /// </summary>
        /// <param name="eType"></param>
        /// <returns></returns>
        public LadderPatternBase GetLadderPattern(ELadderType eType)
        {
            // Creates and caches the pattern on first request; for an unknown type
            // CreateLadderPattern returns null, nothing is cached, and the creation is tried again
            // on each later call.
            if (!m_dirLadderPattern.ContainsKey(eType))
            {
                LadderPatternBase pattern = CreateLadderPattern(eType);
                if (pattern != null)
                {
                    m_dirLadderPattern.Add(eType, pattern);
                    return pattern;
                }
            }
            // Reached for already cached types, and for unknown types whose creation failed; in
            // the latter case the key is still missing and the method returns null.
            if (m_dirLadderPattern.ContainsKey(eType))
            {
                return m_dirLadderPattern[eType];
            }

            return null;
        }

        /// <summary>
        /// 创建天梯玩法
        /// </summary>
        /// <param name="landerType"></param>
        /// <returns></returns>
        private LadderPatternBase CreateLadderPattern(ELadderType landerType)
        {
            // Ladder_3v3 and Ladder_5v5 both map to LadderTeamModel, built with the requested
            // type, and Ladder_10v10 maps to LanderCampModel; any other value gives null.
            LadderPatternBase landerBase = null;
            switch (landerType)
            {
                case ELadderType.Ladder_3v3:
                case ELadderType.Ladder_5v5:
                    landerBase = new LadderTeamModel(landerType);
                    break;
                case ELadderType.Ladder_10v10:
                    landerBase = new LanderCampModel(landerType);
                    break;
                default:
                    break;
            }

            return landerBase;
        }

        /// <summary>
        /// 打开窗口
        /// </summary>
        /// <param name="btnType"></param>
        /// <param name="param"></param>
        public void ClickBtnToWindow(ELanderBtnType btnType, ELadderType ladderType, params object[] param)
        {
            // Routes a mode-screen button to its window or request. Only Match and TeamMatch
            // depend on the cached pattern, and both do nothing unless IsCanMatching accepts the
            // pattern's ActiveBaseId.
            LadderPatternBase pattern = null;
            switch (btnType)
            {
                case ELanderBtnType.Ranking://排行榜
                    {
                        // A new ranking window object is created on every click, unlike the cached
                        // combat log and award windows.
                        UiLadderFriendsRankingWindowLogic dictFriendsRankingWindow = new UiLadderFriendsRankingWindowLogic(m_iMoudlePlay);
                        dictFriendsRankingWindow.Open(ladderType);
                    }
                    break;
                case ELanderBtnType.Record://对方记录
                    {
                        LadderCombatLogWindow.Open(ladderType);
                    }
                    break;
                case ELanderBtnType.Reward://奖励
                    {
                        if (ladderType == ELadderType.Ladder_10v10)
                        {
                            SeasonOrWeek type = SeasonOrWeek.None;
                            // The extra argument is read only for the 10v10 award window; if it is
                            // missing or not a SeasonOrWeek, the window opens with
                            // SeasonOrWeek.None.
                            if (param.Length > 0 && param[0] is SeasonOrWeek)
                            {
                                type = (SeasonOrWeek)param[0];
                            }
                            LadderCampArenaAward.Open(type);
                        }
                        else
                        {
                            LadderSeasonInfoWindow.Open(ladderType);
                        }
                    }
                    break;
                case ELanderBtnType.Rules://规则
                    {
                        // Each mode maps to its own help entry; an unknown type still opens the
                        // explanation window, with E_HelpExplain.None.
                        E_HelpExplain exp = E_HelpExplain.None;
                        switch (ladderType)
                        {
                            case ELadderType.Ladder_3v3:
                                exp = E_HelpExplain.Ladder3v3;
                                break;
                            case ELadderType.Ladder_5v5:
                                exp = E_HelpExplain.Ladder5v5;
                                break;
                            case ELadderType.Ladder_10v10:
                                exp = E_HelpExplain.Ladder10v10;
                                break;
                            default:
                                break;
                        }
                        m_iMoudlePlay.UICommonExplainLogic.Open(exp);
                    }
                    break;
                case ELanderBtnType.Match://匹配
                    {
                        pattern = GetLadderPattern(ladderType);
                        // GetLadderPattern may create the pattern here, so IsCanMatching can run
                        // before any server data for the mode has arrived.
                        if (pattern != null && pattern.IsCanMatching(m_iMoudlePlay, pattern.ActiveBaseId))
                        {
                            // A player in a team matches as Team, otherwise as Recently; this
                            // choice later decides how MatchCancelResult reacts to a cancel.
                            ELanderTeamType teamType = m_iMoudlePlay.TeamLogic.HaveTeam ? ELanderTeamType.Team : ELanderTeamType.Recently;

                            SendStartLanderMatch(ladderType, teamType);
                        }
                    }
                    break;
                case ELanderBtnType.TeamMatch://组队匹配
                    {
                        pattern = GetLadderPattern(ladderType);
                        if (pattern != null && pattern.IsCanMatching(m_iMoudlePlay, pattern.ActiveBaseId))
                        {
                            // Each mode maps to its team target; an unknown type would look up
                            // E_TeamTargetSmall.None.
                            E_TeamTargetSmall eID = E_TeamTargetSmall.None;
                            switch (ladderType)
                            {
                                case ELadderType.Ladder_3v3:
                                    eID = E_TeamTargetSmall.Loadder_33;
                                    break;
                                case ELadderType.Ladder_5v5:
                                    eID = E_TeamTargetSmall.Loadder_55;
                                    break;
                                case ELadderType.Ladder_10v10:
                                    eID = E_TeamTargetSmall.Loadder_Camp;
                                    break;
                                default:
                                    break;
                            }

                            // Both branches save the same team target and only the list page
                            // differs: MyTeam when the player already has a team, TeamPlatform to
                            // find one otherwise.
                            if (m_iMoudlePlay.TeamLogic.IsHaveTeam())
                            {
                                m_iMoudlePlay.TeamLogic.SavaTargetData(TeamMatchingData.GetTargetById((int)eID));
                                m_iMoudlePlay.OpenUiForType(E_UIForType.UI_TeamList, 0, (int)Ui.ETeamListType.MyTeam, "");
                            }
                            else
                            {
                                m_iMoudlePlay.TeamLogic.SavaTargetData(TeamMatchingData.GetTargetById((int)eID));
                                m_iMoudlePlay.OpenUiForType(E_UIForType.UI_TeamList, 0, (int)Ui.ETeamListType.TeamPlatform, "");
                            }
                        }
                    }
                    break;
                case ELanderBtnType.Shop://商店
                    {
                        m_iMoudlePlay.OpenUiForType(E_UIForType.UI_Mall, (int)EMallBuyType.None, 0, "");
                    }
                    break;
                case ELanderBtnType.CancelMatch://取消匹配
                    // Only sends the cancel request; the local state is cleared when the 603 reply
                    // arrives.
                    SendCCancelLanderMatchMsg();
                    break;
                default:
                    break;
            }
        }

        private bool HasTeam()
        {
            // Returns false and shows a notice when the player has a team, and true otherwise.
            if (m_iMoudlePlay.TeamLogic.HaveTeam)
            {
                m_iMoudlePlay.ShowNotice(90092271);
                return false;
            }

            return true;
        }
        /// <summary>
        /// 取消匹配的结果
        /// </summary>
        /// <param name="type"></param>
        public void MatchCancelResult(ELanderCancelType type)
        {
            // Without match parameters nothing happens at all, including the reset of the team
            // matching state below.
            if (m_aLadderMatchParam == null)
            {
                return;
            }
            // StopBattle, OutTime and GiveUpMatch offer a way back into matching, LaterMatch
            // restarts at once, and every other type, None included, only clears the state.
            switch (type)
            {
                case ELanderCancelType.StopBattle:
                case ELanderCancelType.OutTime:
                case ELanderCancelType.GiveUpMatch:
                    // A player who matched as Recently gets the mode's info window again, unless
                    // it is already showing.
                    if (m_aLadderMatchParam.m_eLadderTeam == ELanderTeamType.Recently)
                    {
                        switch (m_aLadderMatchParam.m_eLadderType)
                        {
                            case ELadderType.Ladder_3v3:
                                if (!uiTeam3v3InfoLogic.IsShowing)
                                {
                                    uiTeam3v3InfoLogic.Open(m_aLadderMatchParam.m_eLadderType);
                                }
                                break;
                            case ELadderType.Ladder_5v5:
                                if (!uiTeam5v5InfoLogic.IsShowing)
                                {
                                    uiTeam5v5InfoLogic.Open(m_aLadderMatchParam.m_eLadderType);
                                }
                                break;
                            case ELadderType.Ladder_10v10:
                                if (!uiCampInfoLogic.IsShowing)
                                {
                                    uiCampInfoLogic.Open(m_aLadderMatchParam.m_eLadderType);
                                }
                                break;
                            default:
                                break;
                        }
                    }
                    else if (m_aLadderMatchParam.m_eLadderTeam == ELanderTeamType.Team)
                    {
                        // For a team match only the team leader is sent back into the team match
                        // flow; other members get nothing.
                        if (m_iMoudlePlay.TeamLogic.HaveTeam && m_iMoudlePlay.TeamLogic.SelfIsLeader())
                        {
                            ClickBtnToWindow(ELanderBtnType.TeamMatch, m_aLadderMatchParam.m_eLadderType);
                        }
                    }
                    break;
                case ELanderCancelType.LaterMatch:
                    // The restart reads the mode and team type before ClearParam below wipes them;
                    // it still passes the guard in SendStartLanderMatch, so it can be refused
                    // while a loading or matching window is showing.
                    SendStartLanderMatch(m_aLadderMatchParam.m_eLadderType, m_aLadderMatchParam.m_eLadderTeam);
                    break;
                default:
                    break;
            }
            // The object is cleared and then dropped, so IsLadderMatching reports false for every
            // mode afterwards.
            m_aLadderMatchParam.ClearParam();
            m_aLadderMatchParam = null;

            // The team logic returns to MatchingTeam and its MathcingResult callback runs,
            // mirroring the switch to CancleMatching in the 601 handler.
            m_iMoudlePlay.TeamLogic.MatchingType = ETeamMatchingType.MatchingTeam;
            if (m_iMoudlePlay.TeamLogic.MathcingResult != null)
            {
                m_iMoudlePlay.TeamLogic.MathcingResult();
            }
        }

        /// <summary>
        /// 打开窗口（战场阵营）
        /// </summary>
        /// <param name="eLadderType"></param>
        /// <returns></returns>
        public BomberUiLogicBase OpenLadderWindowForType(ELadderType eLadderType)
        {
            // Opens the mode's info window if it is not showing and returns it either way,
            // creating it through the lazy getter if needed; an unknown type opens nothing and
            // returns null.
            switch (eLadderType)
            {
                case ELadderType.Ladder_3v3:
                    if (!uiTeam3v3InfoLogic.IsShowing)
                    {
                        uiTeam3v3InfoLogic.Open(eLadderType);
                    }
                    return uiTeam3v3InfoLogic;
                case ELadderType.Ladder_5v5:
                    if (!uiTeam5v5InfoLogic.IsShowing)
                    {
                        uiTeam5v5InfoLogic.Open(eLadderType);
                    }
                    return uiTeam5v5InfoLogic;
                case ELadderType.Ladder_10v10:
                    if (!uiCampInfoLogic.IsShowing)
                    {
                        uiCampInfoLogic.Open(eLadderType);
                    }
                    return uiCampInfoLogic;
                default:
                    return null;
            }
        }
        /// <summary>
        /// 打开天梯赛结算下个界面
        /// </summary>
        public void OpenNextLadderResultScene()
        {
            // Each call moves one step along the result chain: None to EffectsResultsScene; then
            // RewardItemsScene for 10v10, or PromotionScene or StageDetailsScene for team modes;
            // PromotionScene to StageDetailsScene; StageDetailsScene to RewardItemsScene;
            // RewardItemsScene and MVPScene to LadderRoleDetailsScene; and that to CloseScene.
            if (m_iMoudlePlay.FightLogic != null)
                m_iMoudlePlay.FightLogic.CloseReliveWindow();

            // Any pending automatic step keyed on m_Timer is cancelled first, so a click and the
            // 10 delay timer cannot both advance the chain.
            TimeCallBack.StopAllSelf(m_Timer);
            switch (m_eResultSceneType)
            {
                case ELadderResultSceneType.None:
                    //特效界面
                    ResultScene(ELadderResultSceneType.EffectsResultsScene);
                    break;
                case ELadderResultSceneType.EffectsResultsScene:
                    // Without a result object the state goes back to None; no window is opened or
                    // closed and the timer stopped above is not restarted.
                    if (m_aLadderResult == null)
                    {
                        m_eResultSceneType = ELadderResultSceneType.None;
                    }
                    else if (m_aLadderResult.m_eLadderType == ELadderType.Ladder_10v10)
                    {
                        ResultScene(ELadderResultSceneType.RewardItemsScene);
                    }
                    else
                    {
                        LadderTeamResultBase teamResult = m_aLadderResult as LadderTeamResultBase;
                        // Team modes show the promotion window only when bMatch is false and the
                        // big level rose: an old nLadderBigLevelId of 2 and a new one of 3 gives
                        // PromotionScene, while equal levels or bMatch true go straight to
                        // StageDetailsScene.
                        if (!teamResult.bMatch && teamResult.NowSamllLevelTemplate.nLadderBigLevelId > teamResult.OldSamllLevelTemplate.nLadderBigLevelId)
                        {
                            ResultScene(ELadderResultSceneType.PromotionScene);
                        }
                        else
                        {
                            ResultScene(ELadderResultSceneType.StageDetailsScene);
                        }
                    }
                    break;
                case ELadderResultSceneType.PromotionScene:
                    ResultScene(ELadderResultSceneType.StageDetailsScene);
                    break;
                case ELadderResultSceneType.StageDetailsScene:
                    ResultScene(ELadderResultSceneType.RewardItemsScene);
                    break;
                case ELadderResultSceneType.RewardItemsScene:
                    // Both branches lead to LadderRoleDetailsScene, where ResultScene itself picks
                    // the camp or team details window by ladder type.
                    if (m_aLadderResult.m_eLadderType == ELadderType.Ladder_10v10)
                    {
                        ResultScene(ELadderResultSceneType.LadderRoleDetailsScene);
                    }
                    else
                    {
                        ResultScene(ELadderResultSceneType.LadderRoleDetailsScene);
                    }
                    break;
                case ELadderResultSceneType.MVPScene:
                    ResultScene(ELadderResultSceneType.LadderRoleDetailsScene);
                    break;
                case ELadderResultSceneType.LadderRoleDetailsScene:
                    // After CloseScene, ResultSceneClose leaves the state at None and IsInLadder
                    // false, so a further call reaches ResultScene with EffectsResultsScene, which
                    // returns without opening anything.
                    ResultScene(ELadderResultSceneType.CloseScene);
                    break;
                default:
                    break;
            }
        }

        private void TimerOpenNextLadderResultScene(System.Object iTarget)
        {
            // Adapter with the signature TimeCallBack expects, so the 10 delay set in ResultScene
            // advances the chain exactly as a click would.
            OpenNextLadderResultScene();
        }


        /// <summary>
        /// 天梯赛结算按钮事件
        /// </summary>
        /// <param name="btn"></param>
        public void LadderResultButton(ELadderResultBtn btn)
        {
            // The button choice is kept on the match parameters, which also sets m_bCombatFinish,
            // so HandleSelfEnterScene can act on it once the next scene has loaded; without
            // parameters the choice is lost but the leave message is still sent.
            if (m_aLadderMatchParam != null)
            {
                m_aLadderMatchParam.SetBtnState(btn);
            }

            m_iMoudlePlay.SendBattleServerLeaveMsg();
        }

        /// <summary>
        /// 判断当前节点.
        /// </summary>
        /// <returns></returns>
        private void ResultScene(ELadderResultSceneType type)
        {
            // The previous result window is always closed first, even when the checks below then
            // refuse to open a new one.
            if (m_aNowLadderResultScene != null)
            {
                m_aNowLadderResultScene.Close();
                m_aNowLadderResultScene = null;
            }
            // Outside the ladder the call stops here with the previous window closed, and
            // m_eResultSceneType keeps its old value.
            if (!IsInLadder)
            {
                Debug.Log("如果打印此Log 请联系前端程序");
                return;
            }
            // Every step except role details and close schedules one automatic advance after 10,
            // so an untouched player still passes through the chain; the MVPScene step also
            // schedules it although it opens no window.
            if (type != ELadderResultSceneType.LadderRoleDetailsScene && type != ELadderResultSceneType.CloseScene)
            {
                TimeCallBack.BeginForNormalCallBack(m_Timer, 10, TimerOpenNextLadderResultScene, TimeCallBack.E_Style.E_Style_Once);

            }
            // The new step is recorded before its window opens, so OpenNextLadderResultScene
            // decides the following step from it.
            m_eResultSceneType = type;
            switch (type)
            {
                case ELadderResultSceneType.EffectsResultsScene:
                    UiDragonVeinResultLogic dragonVeinResult = new UiDragonVeinResultLogic(m_iMoudlePlay);
                    // The effects window is opened with ECombatResult.Ladder and the value 30 as
                    // its second argument.
                    dragonVeinResult.Open(ECombatResult.Ladder, 30);
                    m_aNowLadderResultScene = dragonVeinResult;
                    break;
                case ELadderResultSceneType.PromotionScene:
                    UiLadderTeamPromotionResultLogic teamPromotionResult = new UiLadderTeamPromotionResultLogic(m_iMoudlePlay);
                    teamPromotionResult.Open();
                    m_aNowLadderResultScene = teamPromotionResult;
                    break;
                case ELadderResultSceneType.StageDetailsScene:
                    UiLadderTempStageDetailsLogic ladderResultDetail = new UiLadderTempStageDetailsLogic(m_iMoudlePlay);
                    ladderResultDetail.Open();
                    m_aNowLadderResultScene = ladderResultDetail;
                    break;
                case ELadderResultSceneType.RewardItemsScene:
                    UiLadderRewardItemsLogic resultRewardItems = new UiLadderRewardItemsLogic(m_iMoudlePlay);
                    resultRewardItems.Open();
                    m_aNowLadderResultScene = resultRewardItems;
                    break;
                case ELadderResultSceneType.LadderRoleDetailsScene:
                    // Role details is the last window with no automatic advance; clearing m_Timer
                    // here keeps it open until the player moves on.
                    TimeCallBack.StopAllSelf(m_Timer);
                    if (m_aLadderResult.m_eLadderType == ELadderType.Ladder_10v10)
                    {
                        UiLadderCampDetailsResultLogic campResult = new UiLadderCampDetailsResultLogic(m_iMoudlePlay);
                        campResult.Open();
                        m_aNowLadderResultScene = campResult;
                    }
                    else
                    {
                        UiLadderTeamDetailsResultLogic teamResult = new UiLadderTeamDetailsResultLogic(m_iMoudlePlay);
                        teamResult.Open();
                        m_aNowLadderResultScene = teamResult;
                    }
                    break;
                case ELadderResultSceneType.CloseScene://关闭
                    // The close step opens no window; ResultSceneClose ends the ladder session
                    // instead.
                    ResultSceneClose();
                    break;
                case ELadderResultSceneType.MVPScene://MVP
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// 关闭本次天梯赛
        /// </summary>
        /// <returns></returns>
        private void ResultSceneClose()
        {
            // Stops any pending step, returns the chain to None and clears the kill notices of the
            // finished fight.
            TimeCallBack.StopAllSelf(m_Timer);

            m_eResultSceneType = ELadderResultSceneType.None;
            if (m_iMoudlePlay != null && m_iMoudlePlay.FightLogic != null)
            {
                m_iMoudlePlay.FightLogic.ClearKillNotice();
            }

            // Clearing the flag here makes any later ResultScene call return without opening a
            // window until a new 607 state message marks the player as in the ladder again.
            m_bIsInLadder = false;

            if (LadderResult != null)
            {
                // The finished mode's pattern gets SetUpdateParam; GetLadderPattern would create
                // it if it was not cached.
                GetLadderPattern(LadderResult.m_eLadderType).SetUpdateParam();
            }

        }

        /// <summary>
        /// 播放倒计时音效.（进入游戏事件）
        /// </summary>
        void PlayLadderReadyAudio()
        {
            // Removing itself from UiLoading.EventClose lets the same method serve as a
            // loading-close handler; removing a handler that was never added does nothing in C#.
            if (CGameMaster.Instance.UiLoading != null)
                CGameMaster.Instance.UiLoading.EventClose -= PlayLadderReadyAudio;
            // With a countdown of at least 11 the sound is scheduled m_fCountdownTime minus 11
            // later, so 15 gives a delay of 4 and exactly 11 gives 0.
            if (m_aLadderPvPingData != null && m_aLadderPvPingData.m_ePlayType == E_LadderPlayType.Countdown && m_aLadderPvPingData.m_fCountdownTime >= 11)
            {
                TimeCallBack.BeginForNormalCallBack(this, m_aLadderPvPingData.m_fCountdownTime - 11,
                    delegate (System.Object obj)
                    {
                        m_iMoudlePlay.World.AudioPlay.Play(91900909, CLogicAudioPlay.AudioType.Effect);
                    },
                    TimeCallBack.E_Style.E_Style_Once);
            }
            else
            {
                // Below 11, outside Countdown, or without arena data, the sound plays at once.
                m_iMoudlePlay.World.AudioPlay.Play(91900909, CLogicAudioPlay.AudioType.Effect);
            }
        }
        /// <summary>
        /// 进入场景处理事件
        /// </summary>
        void HandleSelfEnterScene()
        {
            // The start sound deferred by the 607 handler during loading is played once on the
            // first scene entry and the flag is cleared.
            if (b_PlayInLadderStartAudio)
            {
                PlayLadderReadyAudio();
                b_PlayInLadderStartAudio = false;
            }
            //大乱斗发送下一场匹配
            TimeCallBack.BeginForNormalCallBack(this, 0.1f,
                delegate (System.Object iTarget)
                {
                    // Runs 0.1 after scene entry and acts only when LadderResultButton recorded a
                    // choice on match parameters that still exist.
                    if (m_aLadderMatchParam != null && m_aLadderMatchParam.m_bCombatFinish)
                    {
                        // None and StillWantExit drop the parameters, ToAGame queues the next
                        // match, and any other button value leaves them for a later scene entry.
                        switch (m_aLadderMatchParam.m_eLadderNextGameType)
                        {
                            case ELadderResultBtn.None:
                            case ELadderResultBtn.StillWantExit:
                                m_aLadderMatchParam = null;
                                break;
                            case ELadderResultBtn.ToAGame:

                                // A team match is repeated only by a player who still has a team
                                // and leads it; anyone else just has the parameters dropped.
                                if (m_aLadderMatchParam.m_eLadderTeam == ELanderTeamType.Team)
                                {
                                    if (!m_iMoudlePlay.TeamLogic.HaveTeam || !m_iMoudlePlay.TeamLogic.SelfIsLeader())
                                    {
                                        m_aLadderMatchParam = null;
                                        return;
                                    }
                                }

                                // Reopens the mode's info window, then sends the start request
                                // with the same mode and team type; the parameters are dropped
                                // either way, and a successful start creates new ones through the
                                // 601 handler.
                                OpenLadderWindowForType(m_aLadderMatchParam.m_eLadderType);
                                SendStartLanderMatch(m_aLadderMatchParam.m_eLadderType, m_aLadderMatchParam.m_eLadderTeam);
                                m_aLadderMatchParam = null;
                                break;
                            default:
                                break;
                        }
                    }
                },
                TimeCallBack.E_Style.E_Style_Once);

        }

        /// <summary>
        /// 退出大乱斗&战场阵营界面
        /// </summary>
        public void QuitLadder()
        {
            // The CloseScene step runs only while a result chain is active, and it must run before
            // m_bIsInLadder is cleared below, because ResultScene does nothing once the flag is
            // false.
            if (m_eResultSceneType != ELadderResultSceneType.None)
            {
                ResultScene(ELadderResultSceneType.CloseScene);
            }

            // Stops the timer again for the case where no chain was active and the step above did
            // not run.
            TimeCallBack.StopAllSelf(m_Timer);

            m_bIsInLadder = false;

            // LadderOverCloseUI drops the arena data, closes the arena window and restores the
            // main interface.
            LadderOverCloseUI();
            // Covers a result window left over when no chain step ran above; after ResultScene has
            // run, this field is already null.
            if (m_aNowLadderResultScene != null)
            {
                if (m_aNowLadderResultScene.IsShowing)
                {
                    m_aNowLadderResultScene.Close();
                }
                m_aNowLadderResultScene = null;
            }
            // Once the result object is closed and dropped, LadderResult is null, so a later
            // ResultSceneClose skips the pattern update.
            if (m_aLadderResult != null)
            {
                m_aLadderResult.Close();
                m_aLadderResult = null;
            }
        }

        /// <summary>
        /// 打开奖章说明
        /// </summary>
        public UiMedalInstructionsLogic OpenMedalInstructionsWindow()
        {
            // The medal window logic is created once and reused, and it is opened again on each
            // call.
            if (m_aMedalLogic == null)
            {
                m_aMedalLogic = new UiMedalInstructionsLogic(m_iMoudlePlay);
            }

            m_aMedalLogic.Open();

            return m_aMedalLogic;
        }

        /// <summary>
        /// 是否切换为天梯界面
        /// </summary>
        public bool IsChangeUIInLadder
        {
            get
            {
                // Only the 10v10 and 5v5 modes switch the interface, and only while the player is
                // in the ladder with arena data present; 3v3 always yields false.
                if (IsInLadder && m_aLadderPvPingData != null)
                {
                    if (m_aLadderPvPingData.m_eLadderType == ELadderType.Ladder_10v10 || m_aLadderPvPingData.m_eLadderType == ELadderType.Ladder_5v5)
                    {
                        return true;
                    }
            }
                return false;
            }
        }

        /// <summary>
        /// 天梯匹配参数
        /// </summary>
        public class LogicMatchingParam
        {
            /// <summary>
            /// m_eLadderNextGameType and m_bCombatFinish are set together by SetBtnState after a
            /// battle and read by HandleSelfEnterScene, while m_bMatchingSuccess is set by the 635
            /// handler and read by IsLadderMatching.
            /// </summary>
            public ELadderType m_eLadderType;
            public ELadderResultBtn m_eLadderNextGameType;
            public bool m_bCombatFinish;
            public int m_nMatchingStartTime;
            private bool success;
            public bool m_bMatchingSuccess
            {
                get { return success; }
                set { success = value; }
            }
            /// <summary>
            /// Stays None until SetUp; Recently and Team then decide whether MatchCancelResult
            /// reopens the info window or the team match flow.
            /// </summary>
            public ELanderTeamType m_eLadderTeam = ELanderTeamType.None;

            public LogicMatchingParam()
            {
            }

            public void SetUp(ELadderType ladderType, ELanderTeamType teamType)
            {
                m_eLadderTeam = teamType;
                m_eLadderType = ladderType;
                // The start time is a CTools.TickCount value taken when the server confirms the
                // start, not when the request was sent; IsLadderMatching hands it out unchanged.
                m_nMatchingStartTime = CTools.TickCount();
                m_bMatchingSuccess = false;
            }

            public void SetBtnState(ELadderResultBtn btnType)
            {
                // Setting m_bCombatFinish together with the choice is what lets the delayed check
                // in HandleSelfEnterScene act on it.
                m_eLadderNextGameType = btnType;
                m_bCombatFinish = true;
            }

            public void ClearParam()
            {
                // Returns every field to its default, as MatchCancelResult does just before it
                // drops the object.
                m_eLadderTeam = ELanderTeamType.None;
                m_eLadderType = ELadderType.None;
                m_eLadderNextGameType = ELadderResultBtn.None;
                m_bCombatFinish = false;
                m_nMatchingStartTime = 0;
                m_bMatchingSuccess = false;
            }
        }
    }
}
