/*
 * Tracks the player's progress through four timed trial instances and the team matching that leads
 * into them, driven entirely by server messages. Create registers one handler per server message
 * type, and Release removes the same set. Each start message builds a fresh per-trial data object
 * from the TrialData table and stores it in trialData, which the later update handlers read back
 * through the typed Get...Data casts. Those handlers then raise OnTrialUpdate so the UI can
 * redraw. ExitTrial clears trialData, which ends the Update polling and the auto path-finding to
 * the car.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using UnityEngine;
using RENLABEX.Game;
using RENLABEX.Ui;
using RENLABEX.Net;
using RENLABEX.Data;
using LiteExtra;
using message;
using LiteCommon;

namespace RENLABEX.Game
{
    /// <summary>
    /// Owned by a CMoudlePlay, which is passed in the constructor and used for the network master,
    /// the UI windows, the world and auto-fight; most methods read it with no null check, so it
    /// must be set before Create.
    /// </summary>
    public class CLogicTrial : CLogicBase
    {
        /// <summary>
        /// 试炼类型,需要和服务器协商好
        /// </summary>
        Dictionary<TrialType, TrialInfo> trialInfos = new Dictionary<TrialType, TrialInfo>()
        {
            {TrialType.Grottoes,new TrialInfo(CLogicTrial.TrialGrottoesId,0) },
            {TrialType.Armory,new TrialInfo(CLogicTrial.TrialArmoryId,0)},
            {TrialType.Pool,new TrialInfo(TrialPoolId,0) },
            {TrialType.HiddenRat,new TrialInfo(TrialHiddenRatId,0) },
        };
        /// <summary>
        /// Lazily built cache for TrialsOrderList; null means it has not been built yet.
        /// </summary>
        TrialInfo[] _trialsOrderList = null;
        /// <summary>
        /// Returns the trial entries sorted ascending by their type field, built once on first
        /// access. It holds the same TrialInfo objects as the dictionary, so later count, open and
        /// ratio updates from HandleSUpdateTrialNumMsg show through without rebuilding.
        /// </summary>
        TrialInfo[] TrialsOrderList
        {
            get
            {
                if (_trialsOrderList == null)
                {
                    var trialInfosList = new List<TrialInfo>(trialInfos.Values);
                    trialInfosList.Sort((a, b) =>
                    {
                        // Plain three-way compare on type, giving a stable display order
                        // independent of dictionary enumeration order.
                        if (a.type < b.type) return -1;
                        else if (a.type > b.type) return 1;
                        return 0;
                    });
                    _trialsOrderList = trialInfosList.ToArray();
                }
                return _trialsOrderList;
            }
        }
        /// <summary>
        /// Trial ids used as keys into AData&lt;TrialData&gt;.Dict to fetch each trial's template
        /// row.
        /// </summary>
        public const int TrialGrottoesId = 45000001;
        /// <summary>
        /// Not in trialInfos; it only appears in HandleSTrialOneStartMsg, where it, like
        /// TrialGrottoesId, keeps bIsSimpleTrial false.
        /// </summary>
        public const int TrialGrottoesNewId = 45000005;
        public const int TrialArmoryId = 45000002;
        public const int TrialPoolId = 45000003;
        public const int TrialHiddenRatId = 45000004;

        /// <summary>
        /// Data of the trial currently being played, or null when none. Its runtime type tells
        /// which of the four trials is active, and IsTrialing, Update and most handlers gate on it.
        /// </summary>
        private TrialBaseData trialData = null;

        /// <summary>
        /// Raised by each start handler after trialData is set and the main window is shown.
        /// </summary>
        public Action OnTrialInit;
        /// <summary>
        /// Raised after any change to trialData, including when ExitTrial sets it to null, so
        /// listeners must handle a null trial.
        /// </summary>
        public Action OnTrialUpdate;
        /// <summary>
        /// Raised when the remaining counts and open flags per trial change in
        /// HandleSUpdateTrialNumMsg.
        /// </summary>
        public Action OnTrialWaveUpdate;
        /// <summary>
        /// Raised last in ExitTrial, after trialData is cleared and OnTrialUpdate has fired.
        /// </summary>
        public Action OnTrialExit;
        /// <summary>
        /// Receives the whole member array each time a member accepts the match.
        /// </summary>
        public DelegateUpdateAgreeNumMsg EventUpdateAgreeNumMsg;
        /// <summary>
        /// Raised when TrialScore or TrialScoreMax is updated by either the score message or the
        /// trial count message.
        /// </summary>
        public Action OnTrialScoreUpdate;

        /// <summary>
        /// Set only by the constructor; the class never replaces it.
        /// </summary>
        private CMoudlePlay m_iMoudlePlay = null;
        public CMoudlePlay MoudlePlay { get { return m_iMoudlePlay; } }

        // 试炼战斗力活动
        public int TrialScore { get; private set; }
        /// <summary>
        /// Together with TrialScore this drives the TrialActive red point, which lights when the
        /// score reaches the max; with both at 0 the test 0 &gt;= 0 lights it.
        /// </summary>
        public int TrialScoreMax { get; private set; }

        /// <summary>
        /// Only stores the owner; no events or message handlers are bound until Create runs.
        /// </summary>
        public CLogicTrial(CMoudlePlay aMoudlePlay)
        {
            m_iMoudlePlay = aMoudlePlay;
        }

        /// <summary>
        /// Subscribes to the owner's disconnect and map-change events, then registers every server
        /// message handler. Each registration here has a matching unregister in Release, so adding
        /// a message means editing both lists.
        /// </summary>
        public override void Create()
        {
            m_iMoudlePlay.Master.EventOnNetGameDisconnect += OnNetDisconnect;
            m_iMoudlePlay.EventChangingMapFinish += OnChangingMapFinish;

            ATPackage.Instance.RegistResponseCallback<STrialOneStartMsg1158>((int)ProtocolId.Server.STrialOneStartMsg1158, HandleSTrialOneStartMsg);
            ATPackage.Instance.RegistResponseCallback<STrialTwoStartMsg1160>((int)ProtocolId.Server.STrialTwoStartMsg1160, HandleSTrialTwoStartMsg);
            ATPackage.Instance.RegistResponseCallback<STrialThreeStartMsg1165>((int)ProtocolId.Server.STrialThreeStartMsg1165, HandleSTrialThreeStartMsg);
            ATPackage.Instance.RegistResponseCallback<STrialFourStartMsg1166>((int)ProtocolId.Server.STrialFourStartMsg1166, HandleSTrialFourStartMsg);
            ATPackage.Instance.RegistResponseCallback<SUpdateCurrTimeMsg1156>((int)ProtocolId.Server.SUpdateCurrTimeMsg1156, HandleSUpdateCurrTimeMsg);
            ATPackage.Instance.RegistResponseCallback<STrialOneOrganUpdateMsg1159>((int)ProtocolId.Server.STrialOneOrganUpdateMsg1159, HandleSTrialOneOrganUpdateMsg);
            ATPackage.Instance.RegistResponseCallback<STrialTwoIntegralUpdateMsg1161>((int)ProtocolId.Server.STrialTwoIntegralUpdateMsg1161, HandleSTrialTwoIntegralUpdateMsg);
            ATPackage.Instance.RegistResponseCallback<SUpdateTrialNumMsg1176>((int)ProtocolId.Server.SUpdateTrialNumMsg1176, HandleSUpdateTrialNumMsg);
            ATPackage.Instance.RegistResponseCallback<STrialEndMsg1157>((int)ProtocolId.Server.STrialEndMsg1157, HandleSTrialEndMsg);
            ATPackage.Instance.RegistResponseCallback<STrialBossAriseMsg1195>((int)ProtocolId.Server.STrialBossAriseMsg1195, HandleSTrialBossAriseMsg);
            ATPackage.Instance.RegistResponseCallback<SUpdateTimesurplusTimeMsg1192>((int)ProtocolId.Server.SUpdateTimesurplusTimeMsg1192, HandleSUpdateTimesurplusTimeMsg);
            ATPackage.Instance.RegistResponseCallback<STrialFourMouseUpdateMsg1170>((int)ProtocolId.Server.STrialFourMouseUpdateMsg1170, HandleSTrialFourMouseUpdateMsg);
            ATPackage.Instance.RegistResponseCallback<STrialFourMoveUpdateMsg1169>((int)ProtocolId.Server.STrialFourMoveUpdateMsg1169, HandleSTrialFourMoveUpdateMsg);
            ATPackage.Instance.RegistResponseCallback<STrialFourPanelInfoUpdateMsg1171>((int)ProtocolId.Server.STrialFourPanelInfoUpdateMsg1171, HandleSTrialFourPanelInfoUpdateMsg);
            ATPackage.Instance.RegistResponseCallback<STrialFourRewardUpdateMsg1167>((int)ProtocolId.Server.STrialFourRewardUpdateMsg1167, HandleSTrialFourRewardUpdateMsg);
            ATPackage.Instance.RegistResponseCallback<STrialFourBloodUpdateMsg1168>((int)ProtocolId.Server.STrialFourBloodUpdateMsg1168, HandleSTrialFourBloodUpdateMsg);
            ATPackage.Instance.RegistResponseCallback<STrialUpdateAgreeNumMsg1174>((int)ProtocolId.Server.STrialUpdateAgreeNumMsg1174, HandleSTrialUpdateAgreeNumMsg);
            ATPackage.Instance.RegistResponseCallback<STrialEnterMsg1173>((int)ProtocolId.Server.STrialEnterMsg1173, HandleSTrialEnterMsg);
            ATPackage.Instance.RegistResponseCallback<SCancelAgreePanelMsg1175>((int)ProtocolId.Server.SCancelAgreePanelMsg1175, HandleSCancelAgreePanelMsg);
            ATPackage.Instance.RegistResponseCallback<SUpdateCoolingStateMsg1163>((int)ProtocolId.Server.SUpdateCoolingStateMsg1163, HandleSUpdateCoolingStateMsg);
            ATPackage.Instance.RegistResponseCallback<STrialAwardBoxAriseMsg1196>((int)ProtocolId.Server.STrialAwardBoxAriseMsg1196, HandleSTrialAwardBoxAriseMsg);
            ATPackage.Instance.RegistResponseCallback<STrialFourCarSpriteUpdate1207>((int)ProtocolId.Server.STrialFourCarSpriteUpdate1207, HandleSTrialFourCarSpriteUpdate);
            ATPackage.Instance.RegistResponseCallback<STrialTwoDartCarDieMsg1236>((int)ProtocolId.Server.STrialTwoDartCarDieMsg1236, HandleSTrialTwoDartCarDieMsg);
            ATPackage.Instance.RegistResponseCallback<SUpdateTrialActiveValueMsg1371>((int)ProtocolId.Server.SUpdateTrialActiveValueMsg1371, HandleSUpdateTrialActiveValueMsg);


            // Called after the registrations, matching Release, which calls base.Release after
            // unregistering.
            base.Create();
        }


        /// <summary>
        /// Kept apart from Create and called separately, so the level-change hook is only bound
        /// once RoleInfo exists. Calling it twice would add OnLevelUpdate twice, since += does not
        /// deduplicate.
        /// </summary>
        public void RegisterRoleInfoEvents()
        {
            m_iMoudlePlay.RoleInfo.EventRoleExpOrLevelUpdate += OnLevelUpdate;
        }

        /// <summary>
        /// Undoes Create and RegisterRoleInfoEvents, then closes and drops the result window so a
        /// later Create starts without it.
        /// </summary>
        public override void Release()
        {
            m_iMoudlePlay.Master.EventOnNetGameDisconnect -= OnNetDisconnect;
            m_iMoudlePlay.EventChangingMapFinish -= OnChangingMapFinish;

            // RoleInfo may be null here, and unsubscribing a handler that was never added is
            // harmless for C# events.
            if (m_iMoudlePlay.RoleInfo != null)
            {
                m_iMoudlePlay.RoleInfo.EventRoleExpOrLevelUpdate -= OnLevelUpdate;
            }

            ATPackage.Instance.UnregistResponseCallBack<STrialOneStartMsg1158>((int)ProtocolId.Server.STrialOneStartMsg1158, HandleSTrialOneStartMsg);
            ATPackage.Instance.UnregistResponseCallBack<STrialTwoStartMsg1160>((int)ProtocolId.Server.STrialTwoStartMsg1160, HandleSTrialTwoStartMsg);
            ATPackage.Instance.UnregistResponseCallBack<STrialThreeStartMsg1165>((int)ProtocolId.Server.STrialThreeStartMsg1165, HandleSTrialThreeStartMsg);
            ATPackage.Instance.UnregistResponseCallBack<STrialFourStartMsg1166>((int)ProtocolId.Server.STrialFourStartMsg1166, HandleSTrialFourStartMsg);
            ATPackage.Instance.UnregistResponseCallBack<SUpdateCurrTimeMsg1156>((int)ProtocolId.Server.SUpdateCurrTimeMsg1156, HandleSUpdateCurrTimeMsg);
            ATPackage.Instance.UnregistResponseCallBack<STrialOneOrganUpdateMsg1159>((int)ProtocolId.Server.STrialOneOrganUpdateMsg1159, HandleSTrialOneOrganUpdateMsg);
            ATPackage.Instance.UnregistResponseCallBack<STrialTwoIntegralUpdateMsg1161>((int)ProtocolId.Server.STrialTwoIntegralUpdateMsg1161, HandleSTrialTwoIntegralUpdateMsg);
            ATPackage.Instance.UnregistResponseCallBack<SUpdateTrialNumMsg1176>((int)ProtocolId.Server.SUpdateTrialNumMsg1176, HandleSUpdateTrialNumMsg);
            ATPackage.Instance.UnregistResponseCallBack<STrialEndMsg1157>((int)ProtocolId.Server.STrialEndMsg1157, HandleSTrialEndMsg);
            ATPackage.Instance.UnregistResponseCallBack<STrialBossAriseMsg1195>((int)ProtocolId.Server.STrialBossAriseMsg1195, HandleSTrialBossAriseMsg);
            ATPackage.Instance.UnregistResponseCallBack<SUpdateTimesurplusTimeMsg1192>((int)ProtocolId.Server.SUpdateTimesurplusTimeMsg1192, HandleSUpdateTimesurplusTimeMsg);
            ATPackage.Instance.UnregistResponseCallBack<STrialFourMouseUpdateMsg1170>((int)ProtocolId.Server.STrialFourMouseUpdateMsg1170, HandleSTrialFourMouseUpdateMsg);
            ATPackage.Instance.UnregistResponseCallBack<STrialFourMoveUpdateMsg1169>((int)ProtocolId.Server.STrialFourMoveUpdateMsg1169, HandleSTrialFourMoveUpdateMsg);
            ATPackage.Instance.UnregistResponseCallBack<STrialFourPanelInfoUpdateMsg1171>((int)ProtocolId.Server.STrialFourPanelInfoUpdateMsg1171, HandleSTrialFourPanelInfoUpdateMsg);
            ATPackage.Instance.UnregistResponseCallBack<STrialFourRewardUpdateMsg1167>((int)ProtocolId.Server.STrialFourRewardUpdateMsg1167, HandleSTrialFourRewardUpdateMsg);
            ATPackage.Instance.UnregistResponseCallBack<STrialFourBloodUpdateMsg1168>((int)ProtocolId.Server.STrialFourBloodUpdateMsg1168, HandleSTrialFourBloodUpdateMsg);
            ATPackage.Instance.UnregistResponseCallBack<STrialUpdateAgreeNumMsg1174>((int)ProtocolId.Server.STrialUpdateAgreeNumMsg1174, HandleSTrialUpdateAgreeNumMsg);
            ATPackage.Instance.UnregistResponseCallBack<STrialEnterMsg1173>((int)ProtocolId.Server.STrialEnterMsg1173, HandleSTrialEnterMsg);
            ATPackage.Instance.UnregistResponseCallBack<SCancelAgreePanelMsg1175>((int)ProtocolId.Server.SCancelAgreePanelMsg1175, HandleSCancelAgreePanelMsg);
            ATPackage.Instance.UnregistResponseCallBack<SUpdateCoolingStateMsg1163>((int)ProtocolId.Server.SUpdateCoolingStateMsg1163, HandleSUpdateCoolingStateMsg);
            ATPackage.Instance.UnregistResponseCallBack<STrialAwardBoxAriseMsg1196>((int)ProtocolId.Server.STrialAwardBoxAriseMsg1196, HandleSTrialAwardBoxAriseMsg);
            ATPackage.Instance.UnregistResponseCallBack<STrialFourCarSpriteUpdate1207>((int)ProtocolId.Server.STrialFourCarSpriteUpdate1207, HandleSTrialFourCarSpriteUpdate);
            ATPackage.Instance.UnregistResponseCallBack<STrialTwoDartCarDieMsg1236>((int)ProtocolId.Server.STrialTwoDartCarDieMsg1236, HandleSTrialTwoDartCarDieMsg);
            ATPackage.Instance.UnregistResponseCallBack<SUpdateTrialActiveValueMsg1371>((int)ProtocolId.Server.SUpdateTrialActiveValueMsg1371, HandleSUpdateTrialActiveValueMsg);


            if (m_InstanceResultFinishLogic != null)
            {
                m_InstanceResultFinishLogic.Close();
                m_InstanceResultFinishLogic = null;
            }
            base.Release();
        }

        /// <summary>
        /// Stores the current and maximum trial score, updates the TrialActive red point from them,
        /// and notifies score listeners.
        /// </summary>
        private void HandleSUpdateTrialActiveValueMsg(SUpdateTrialActiveValueMsg1371 msg)
        {
            TrialScore = msg.activeCurrValue;
            TrialScoreMax = msg.activeMaxValue;
            MoudlePlay.LogicRedPoint.ChangeRedPointState(RedPointFunctionType.TrialActive, TrialScore >= TrialScoreMax);

            if (OnTrialScoreUpdate != null)
            {
                OnTrialScoreUpdate();
            }
        }

        /// <summary>
        /// A dart car death clears the armory cooldown deadline to 0, so any remaining-time reading
        /// of carLastTime against server time goes negative, meaning no cooldown left.
        /// </summary>
        private void HandleSTrialTwoDartCarDieMsg(STrialTwoDartCarDieMsg1236 obj)
        {
            if (trialData == null)
                return;
            var armoryData = GetArmoryData();
            if (armoryData != null)
            {
                armoryData.carLastTime = 0;
            }
            if (OnTrialUpdate != null)
            {
                OnTrialUpdate();
            }
        }

        /// <summary>
        /// Any level or experience change re-evaluates the per-trial red points, since each trial
        /// has a minimum level requirement.
        /// </summary>
        private void OnLevelUpdate(int nOldLevel, int nNewLevel, int nOldExp, int nNewExp)
        {
            UpdateRedPoint();
        }


        /// <summary>
        /// Sets the pool chest deadline to template para9 added to current server time, for example
        /// 30 + 1000 = 1030, in the same units as CurServerTime. No update event is raised here.
        /// </summary>
        private void HandleSTrialAwardBoxAriseMsg(STrialAwardBoxAriseMsg1196 msg)
        {
            var poolData = GetPoolData();
            if (poolData != null)
            {
                poolData.chestLastTime = (int)(poolData.TemplateData.para9 + MoudlePlay.Master.CurServerTime);
            }

        }

        /// <summary>
        /// Converts the relative cooldown into an absolute deadline. coolingTime is added to the
        /// millisecond server clock and divided by 1000, for example (5000 + 1,000,000) / 1000 =
        /// 1005, so carLastTime ends up in whole seconds.
        /// </summary>
        private void HandleSUpdateCoolingStateMsg(SUpdateCoolingStateMsg1163 msg)
        {
            if (trialData == null)
                return;
            var armoryData = GetArmoryData();
            if (armoryData != null)
            {
                armoryData.carLastTime = (int)((msg.coolingTime + MoudlePlay.Master.CurServerTimeMS) / 1000);
            }

            if (OnTrialUpdate != null)
            {
                OnTrialUpdate();
            }
        }

        /// <summary>
        /// 取消匹配界面
        /// </summary>
        /// <param name="msg"></param>
        private void HandleSCancelAgreePanelMsg(SCancelAgreePanelMsg1175 msg)
        {
            // 关闭界面 1.多人匹配CD 2.LadderTeamMatchLoadingLogic进度面板
            if (m_iMoudlePlay.UIInstanceMatchCDConfirm != null && m_iMoudlePlay.UIInstanceMatchCDConfirm.IsShowing)
                m_iMoudlePlay.UIInstanceMatchCDConfirm.Close();

            // Closes the matching progress panel too, but only if it is showing; both checks
            // tolerate the window objects being null.
            if (m_iMoudlePlay.LadderTeamMatchLoadingLogic != null && m_iMoudlePlay.LadderTeamMatchLoadingLogic.IsShowing)
                m_iMoudlePlay.LadderTeamMatchLoadingLogic.Close();
        }


        /// <summary>
        /// 处于匹配中的时间
        /// </summary>
        public int MatchingPassCDTime
        {
            // Time elapsed since HandleSTrialEnterMsg stamped m_nMatchedWaitingStartTime. Before
            // any enter message the start is 0, so this returns the raw tick count.
            get { return CTools.TickCount() - m_nMatchedWaitingStartTime; }
        }
        /// <summary>
        /// 匹配后剩余时间
        /// </summary>
        public int MatchWaitingLastCDTime
        {
            // Configured wait minus elapsed time. The config value is multiplied by 1000 so it
            // shares units with the TickCount difference. It goes negative once the wait has run
            // out, and callers must clamp it themselves.
            get
            {
                int configShowTime = GameConfigData.Get().worldcopy_matchwaiting_time * 1000; // 匹配到人的匹配等待时间
                int passMatchTime = CTools.TickCount() - m_nMatchedWaitingStartTime; // 已经过去了的时间
                return configShowTime - passMatchTime;    // 匹配到人的匹配等待时间 - 已经过去了的时间
            }
        }

        /// <summary>
        /// Handles the server's notice that a match was found. It resolves the display name, stamps
        /// the wait start time, builds one member record per matched player, and opens the matching
        /// loading panel.
        /// </summary>
        private void HandleSTrialEnterMsg(STrialEnterMsg1173 msg)
        {
            TrialInfo trialInfo;
            // If the type is not in trialInfos, EnterTrialName keeps whatever value it held from
            // the previous match.
            if(trialInfos.TryGetValue((TrialType)msg.type,out trialInfo))
            {
                EnterTrialName = CTools.GetTextByStrID(trialInfo.TemplateData.name_id);
            }

            m_nMatchedWaitingStartTime = CTools.TickCount();
            // Replaces any previous member array, so accept flags from an earlier match do not
            // carry over.
            m_nMatchResultMemberInfos = new CMatchResultMemberInfo[msg.member.Count];

            for (int i = 0; i < m_nMatchResultMemberInfos.Length; ++i)
            {
                m_nMatchResultMemberInfos[i] = new CMatchResultMemberInfo(msg.member[i]);
            }

            m_iMoudlePlay.LadderTeamMatchLoadingLogic.Open(ELadderType.Trial, m_nMatchedWaitingStartTime, EnterTrialName);
        }

        /// <summary>
        /// Marks every member whose roleId equals agreeRoleId as accepted. It then raises the event
        /// with the full array even when no member matched, and does nothing before the first enter
        /// message.
        /// </summary>
        private void HandleSTrialUpdateAgreeNumMsg(STrialUpdateAgreeNumMsg1174 msg)
        {
            if (null != m_nMatchResultMemberInfos)
            {
                for (int i = 0; i < m_nMatchResultMemberInfos.Length; ++i)
                {
                    if (msg.agreeRoleId == m_nMatchResultMemberInfos[i].roleId)
                    {
                        m_nMatchResultMemberInfos[i].accepted = true;
                    }
                }
                if (null != EventUpdateAgreeNumMsg)
                {
                    EventUpdateAgreeNumMsg(m_nMatchResultMemberInfos);
                }
            }
        }
        /// <summary>
        /// Hidden-rat-only: copies current and max health and raises an update. Any other active
        /// trial or no trial makes this a no-op.
        /// </summary>
        private void HandleSTrialFourBloodUpdateMsg(STrialFourBloodUpdateMsg1168 msg)
        {
            var hiddenRatData = GetHiddenRatData();
            if (hiddenRatData != null)
            {
                hiddenRatData.hpCur = msg.currHealth;
                hiddenRatData.hpMax = msg.maxHealth;
                if (OnTrialUpdate != null)
                {
                    OnTrialUpdate();
                }
            }

        }

        /// <summary>
        /// Overwrites the gold and silver totals with the server's values rather than adding to
        /// them.
        /// </summary>
        private void HandleSTrialFourRewardUpdateMsg(STrialFourRewardUpdateMsg1167 msg)
        {
            var hiddenRatData = GetHiddenRatData();
            if (hiddenRatData != null)
            {
                hiddenRatData.coinNum = msg.gold;
                hiddenRatData.silverNum = msg.silver;
                if (OnTrialUpdate != null)
                {
                    OnTrialUpdate();
                }
            }

        }

        /// <summary>
        /// Full panel refresh for the hidden rat trial: rewards, health and position in one
        /// message.
        /// </summary>
        private void HandleSTrialFourPanelInfoUpdateMsg(STrialFourPanelInfoUpdateMsg1171 msg)
        {
            var hiddenRatData = GetHiddenRatData();
            if (hiddenRatData != null)
            {
                hiddenRatData.coinNum = msg.getedGold;
                hiddenRatData.silverNum = msg.getedSilver;
                hiddenRatData.hpMax = msg.maxHealth;
                hiddenRatData.hpCur = msg.currHealth;
                // movePoint is read as a whole-number percent, so 37 becomes 0.37. The float cast
                // is needed, since 37 / 100 in integers would be 0.
                hiddenRatData.posPercent = ((float)msg.movePoint) / 100;
                if (OnTrialUpdate != null)
                {
                    OnTrialUpdate();
                }
            }
        }

        private void HandleSTrialFourMoveUpdateMsg(STrialFourMoveUpdateMsg1169 msg)
        {
            var hiddenRatData = GetHiddenRatData();
            if (hiddenRatData != null)
            {
                // Same percent-to-fraction conversion as in the panel refresh.
                hiddenRatData.posPercent = ((float)msg.movePoint) / 100;
                if (OnTrialUpdate != null)
                {
                    OnTrialUpdate();
                }
            }
        }

        /// <summary>
        /// Stores the car sprite id that UpdateAutoFight later follows.
        /// </summary>
        private void HandleSTrialFourCarSpriteUpdate(STrialFourCarSpriteUpdate1207 msg)
        {
            var hiddenRatData = GetHiddenRatData();
            if (hiddenRatData != null)
            {
                // hpMax is 1 only as set by HandleSTrialFourStartMsg, until a blood or panel
                // message writes the real max. So the car banner shows on car updates that arrive
                // before the first health data.
                if (hiddenRatData.hpMax == 1)
                    MoudlePlay.UICountDownLogic.Open(0, E_CountDownType.TrialCarShow, 100, 1.2f, false);
                hiddenRatData.carSpriteId = msg.carSpriteId;
                if (OnTrialUpdate != null)
                {
                    OnTrialUpdate();
                }
            }
        }

        /// <summary>
        /// State 1 means active; every other value, including 0 or unexpected codes, counts as
        /// inactive.
        /// </summary>
        private void HandleSTrialFourMouseUpdateMsg(STrialFourMouseUpdateMsg1170 msg)
        {
            var hiddenRatData = GetHiddenRatData();
            if (hiddenRatData != null)
            {
                if (msg.state == 1)
                    hiddenRatData.isMouseActive = true;
                else
                    hiddenRatData.isMouseActive = false;
                if (OnTrialUpdate != null)
                {
                    OnTrialUpdate();
                }
            }
        }

        /// <summary>
        /// Writes the surplus time into whichever of the grottoes, armory or pool data is active.
        /// Only one cast can succeed because trialData holds a single object, and the hidden rat
        /// trial is not updated here. The update event still fires when nothing was written, unless
        /// trialData is null.
        /// </summary>
        private void HandleSUpdateTimesurplusTimeMsg(SUpdateTimesurplusTimeMsg1192 msg)
        {
            if (trialData == null)
                return;
            var data = GetGrottoesData();
            if (data != null)
            {
                data.lastTime = msg.surplusTime;
            }
            else
            {
                var data1 = GetArmoryData();
                if (data1 != null)
                {
                    data1.lastTime = msg.surplusTime;
                }
                else
                {
                    var data2 = GetPoolData();
                    if (data2 != null)
                    {
                        data2.lastTime = msg.surplusTime;
                    }
                }
            }
            
            if (OnTrialUpdate != null)
            {
                OnTrialUpdate();
            }
        }

        /// <summary>
        /// Registered and unregistered with the other handlers but takes no action on the message.
        /// </summary>
        private void HandleSTrialBossAriseMsg(STrialBossAriseMsg1195 msg)
        {

        }

        /// <summary>
        /// Leaves the trial when a map change lands on a world whose world_type is not 11. If the
        /// new world id is missing from the world table, or no trial is running, nothing happens.
        /// </summary>
        private void OnChangingMapFinish()
        {
            WorldData worldData;
            if (AData<WorldData>.Dict.TryGetValue(m_iMoudlePlay.CurWorldId, out worldData) && IsTrialing() && worldData.world_type != 11)
            {
                ExitTrial();
            }
        }

        /// <summary>
        /// Shows the result window for the trial that just ended. It is built once and reused, so
        /// repeated ends only swap its model.
        /// </summary>
        private void HandleSTrialEndMsg(STrialEndMsg1157 msg)
        {
            if (m_InstanceResultFinishLogic == null)
            {
                m_InstanceResultFinishLogic = new UiTrialResultLogic(MoudlePlay);
            }

            // Takes the current trialData; trialData is not cleared here, so the trial stays
            // active until ExitTrial runs, for example through a map change.
            m_InstanceResultFinishLogic.SetTrialResultModel(new TrialResultModel(msg,trialData));

            m_InstanceResultFinishLogic.Open();

            // Stops auto-fight so the player is not moved while the result is displayed.
            MoudlePlay.LogicAutoFight.FightAutoing = false;
        }

        /// <summary>
        /// Applies the remaining counts, open flags and ratios per trial type, skipping unknown
        /// types. It refreshes the score, then raises the wave and score events and recomputes the
        /// red points.
        /// </summary>
        private void HandleSUpdateTrialNumMsg(SUpdateTrialNumMsg1176 msg)
        {
            for(int i=0;i<msg.trialNumInfo.Count;++i)
            {
                TrialInfo info;
                if(trialInfos.TryGetValue((TrialType)msg.trialNumInfo[i].type,out info))
                {
                    info.lastTimes = msg.trialNumInfo[i].num;
                    info.isOpen = msg.trialNumInfo[i].isOpen;
                    info.ratio = msg.trialNumInfo[i].ratio;
                }
            }
            TrialScore = msg.activeCurrValue;
            TrialScoreMax = msg.activeMaxValue;
            MoudlePlay.LogicRedPoint.ChangeRedPointState(RedPointFunctionType.TrialActive, TrialScore >= TrialScoreMax);

            if (OnTrialWaveUpdate != null)
            {
                OnTrialWaveUpdate();
            }

            if (OnTrialScoreUpdate != null)
            {
                OnTrialScoreUpdate();
            }
            UpdateRedPoint();
        }

        /// <summary>
        /// 查询翻倍比例
        /// </summary>
        public void SendDoScoreMsg()
        {
            // Sends an empty request; any reply is handled outside this class.
            COpenDoubleRatioMsg1372 msg = new COpenDoubleRatioMsg1372();
            ATPackage.Instance.SendToServer(msg, MoudlePlay.Master.NetGame);
        }
        /// <summary>
        /// 发送首次进入试炼消息
        /// </summary>
        public void SendEnterFirstTrialMsg()
        {
            CFirstEnterTrialMsg1370 msg = new CFirstEnterTrialMsg1370();
            // Value 1 selects the trial, per the inline comment, rather than the trial
            // combat-power activity.
            msg.type = 1;   // 1.试炼  2.试炼战斗力
            ATPackage.Instance.SendToServer(msg, MoudlePlay.Master.NetGame);
        }
        /// <summary>
        /// 更新红点信息
        /// </summary>
        private void UpdateRedPoint()
        {
            // A trial's red point lights only when it is open, has at least one attempt left, and
            // the role meets its level_need. For example, level_need 30 with role level 29 stays
            // dark. RoleInfo must be non-null here.
            for (int i = 0; i < TrialsOrderList.Length; ++i)
            {
                var trialInfo = TrialsOrderList[i];
                bool enable = trialInfo.isOpen && trialInfo.lastTimes > 0 && trialInfo.TemplateData.level_need <= MoudlePlay.RoleInfo.RoleLevel;
                // Each trial's template chooses which red point slot it drives through its
                // redpoint field.
                MoudlePlay.LogicRedPoint.ChangeRedPointState((RedPointFunctionType)trialInfo.TemplateData.redpoint, enable);
            }

        }
                    
        /// <summary>
        /// Armory progress is the current integral divided by template para11, so 30 of 120 gives
        /// 0.25. The float cast keeps the fraction, and para11 must be non-zero for a finite
        /// result.
        /// </summary>
        private void HandleSTrialTwoIntegralUpdateMsg(STrialTwoIntegralUpdateMsg1161 msg)
        {
            var armoryData = GetArmoryData();
            if (armoryData != null)
            {
                armoryData.progress = ((float)msg.currIntegral) / armoryData.TemplateData.para11;
                if (OnTrialUpdate != null)
                {
                    OnTrialUpdate();
                }
            }
        }

        /// <summary>
        /// Updates the state of the organ with msg.id and its deadline, then derives the overall
        /// trigger state. While scanning, it checks whether any organ is still CanTrigger or
        /// Inactive.
        /// </summary>
        private void HandleSTrialOneOrganUpdateMsg(STrialOneOrganUpdateMsg1159 msg)
        {
            var grottoesData = GetGrottoesData();
            if (grottoesData != null)
            {
                bool organAllFinished = true;
                for (int i = 0; i < grottoesData.organIds.Length; ++i)
                {
                    if (grottoesData.organIds[i] == msg.id)
                    {
                        // The message's type value is cast directly to OrganState, so the two must
                        // share numbering.
                        grottoesData.organStates[i] = (TrialGrottoesData.OrganState)msg.type;
                        if (msg.type == 1)
                        {
                            // Type 1 starts the organ countdown at template para8 past the current
                            // server time. Type 2 clears it to 0.
                            grottoesData.organLastTime = (int)(grottoesData.TemplateData.para8 + MoudlePlay.Master.CurServerTime);
                        }
                        else if (msg.type == 2)
                        {
                            grottoesData.organLastTime = 0;
                        }
                    }
                    // Checked after the matching organ was updated, so the new state counts. With
                    // three organs all in states other than CanTrigger or Inactive,
                    // organAllFinished stays true.
                    if (grottoesData.organStates[i] == TrialGrottoesData.OrganState.CanTrigger || grottoesData.organStates[i] == TrialGrottoesData.OrganState.Inactive)
                    {
                        organAllFinished = false;
                    }
                }
                if (msg.type == 1)
                {
                    grottoesData.organTriggerState = TrialGrottoesData.OrganTriggerState.Actived;
                }

                else if (msg.type == 2)
                {
                    grottoesData.organTriggerState = TrialGrottoesData.OrganTriggerState.Triggered;
                }
                else if (msg.type == 3 || msg.type == 0)
                {
                    grottoesData.organTriggerState = TrialGrottoesData.OrganTriggerState.Sleeping;
                }
                // Overrides whatever the message type chose, so a type 1 update on the last open
                // organ still ends as AllFinished.
                if (organAllFinished)
                {
                    grottoesData.organTriggerState = TrialGrottoesData.OrganTriggerState.AllFinished;

                }
                // Stored as sent; the field holds the server ratio for the reward display.
                grottoesData.rewardPercent = msg.ratio;
                if (OnTrialUpdate != null)
                {
                    OnTrialUpdate();
                }
            }
        }

        /// <summary>
        /// Despite the field name, currTime carries the wave number. It is written into the
        /// grottoes, armory or pool data, whichever is active, and for waves 2 to 10 a wave banner
        /// is shown. Wave 1's banner comes from the start handlers, and other values show none.
        /// </summary>
        private void HandleSUpdateCurrTimeMsg(SUpdateCurrTimeMsg1156 msg)
        {
            if (trialData == null)
                return;
            var data = GetGrottoesData();
            if (data != null)
            {
                data.waveNum = msg.currTime;
            }
            else
            {
                var data1 = GetArmoryData();
                if (data1 != null)
                {
                    data1.waveNum = msg.currTime;
                }
                else
                {
                    var data2 = GetPoolData();
                    if (data2 != null)
                    {
                        data2.waveNum = msg.currTime;
                    }
                }
            }
            // Each case differs only in the banner type, so a new wave count needs a new
            // E_CountDownType value and a matching case.
            switch(msg.currTime)
            {
                case 2:
                    MoudlePlay.UICountDownLogic.Open(0, E_CountDownType.WaveNum2, 100, 1.2f, false);
                    break;
                case 3:
                    MoudlePlay.UICountDownLogic.Open(0, E_CountDownType.WaveNum3, 100, 1.2f, false);
                    break;
                case 4:
                    MoudlePlay.UICountDownLogic.Open(0, E_CountDownType.WaveNum4, 100, 1.2f, false);
                    break;
                case 5:
                    MoudlePlay.UICountDownLogic.Open(0, E_CountDownType.WaveNum5, 100, 1.2f, false);
                    break;
                case 6:
                    MoudlePlay.UICountDownLogic.Open(0, E_CountDownType.WaveNum6, 100, 1.2f, false);
                    break;
                case 7:
                    MoudlePlay.UICountDownLogic.Open(0, E_CountDownType.WaveNum7, 100, 1.2f, false);
                    break;
                case 8:
                    MoudlePlay.UICountDownLogic.Open(0, E_CountDownType.WaveNum8, 100, 1.2f, false);
                    break;
                case 9:
                    MoudlePlay.UICountDownLogic.Open(0, E_CountDownType.WaveNum9, 100, 1.2f, false);
                    break;
                case 10:
                    MoudlePlay.UICountDownLogic.Open(0, E_CountDownType.WaveNum10, 100, 1.2f, false);
                    break;
            }
            if (OnTrialUpdate != null)
            {
                OnTrialUpdate();
            }
        }

        /// <summary>
        /// Builds the grottoes data from the start message, replacing any previous trialData, then
        /// shows the trial window and raises init and update. An id missing from the TrialData
        /// table only logs an error and leaves trialData unchanged.
        /// </summary>
        private void HandleSTrialOneStartMsg(STrialOneStartMsg1158 msg)
        {
            TrialGrottoesData data = new TrialGrottoesData();
            // Only the two grottoes ids keep bIsSimpleTrial false; any other instance id sent with
            // this message marks the run as simple.
            switch(msg.instanceId)
            {
                case 45000001:
                    break;
                case 45000005:
                    break;
                default:
                    data.bIsSimpleTrial = true;
                    break;
            }

            // The template row is written straight into the new object's field through out.
            if (AData<TrialData>.Dict.TryGetValue(msg.instanceId, out data.TemplateData))
            {
                data.waveNum = msg.currTime;
                // Total waves come from the first entry of the template's pass_grade list, which
                // must hold at least one entry.
                data.waveCount = data.TemplateData.pass_grade[0].Key;

                data.lastTime = msg.countDown;

                data.organIds = new int[msg.organList.Count];
                for (int i = 0; i < msg.organList.Count; ++i)
                {
                    data.organIds[i] = msg.organList[i];
                }

                // A currActiveOrgan of 0 means no organ is active yet.
                data.organTriggerState = msg.currActiveOrgan == 0 ? TrialGrottoesData.OrganTriggerState.Sleeping : TrialGrottoesData.OrganTriggerState.Actived;

                data.organStates = new TrialGrottoesData.OrganState[data.organIds.Length];
                // The checks run in a fixed order: already triggered wins over currently active,
                // which wins over activated. An organ in none of the lists keeps the OrganState
                // default value.
                for (int i = 0; i < data.organIds.Length; ++i)
                {
                    if (msg.triggeredOrganList.Contains(data.organIds[i]))
                    {
                        data.organStates[i] = TrialGrottoesData.OrganState.Succeed;
                    }
                    else if (msg.currActiveOrgan == data.organIds[i])
                    {
                        data.organStates[i] = TrialGrottoesData.OrganState.CanTrigger;
                    }
                    else if (msg.avtivedOrganList.Contains(data.organIds[i]))
                    {
                        data.organStates[i] = TrialGrottoesData.OrganState.Failure;
                    }
                }

                data.organLastTime = msg.currActiveOrganCountDown;	// 器官剩余时间
                data.trialLastTime = msg.surplusTime;//试炼剩余时间

                data.rewardPercent = msg.ratio;

                trialData = data;

                // Wave 0 with a countdown means the first wave has not begun. The wave 1 banner is
                // delayed by countDown minus server time, for example 1050 - 1000 = 50.
                if (data.waveNum == 0 && data.lastTime > 0)
                {
                    var delayTime = (data!=null ? data.lastTime - MoudlePlay.Master.CurServerTime:0);
                    MoudlePlay.UICountDownLogic.Open(delayTime, E_CountDownType.WaveNum1, 10, 1.2f, false);
                }

                // Runs only after trialData is assigned, because OnEnterTrial does nothing while
                // trialData is null.
                OnEnterTrial();

                if (OnTrialInit != null)
                {
                    OnTrialInit();
                }

                if (OnTrialUpdate != null)
                {
                    OnTrialUpdate();
                }
            }
            else
            {
                BLog.E(this, "Exception: proveconfig not contain id = " + msg.instanceId);
            }
        }

        /// <summary>
        /// Same flow as the grottoes start, but always uses the armory template id, whatever
        /// instance the message came from.
        /// </summary>
        private void HandleSTrialTwoStartMsg(STrialTwoStartMsg1160 msg)
        {
            TrialArmoryData data = new TrialArmoryData();
            if (AData<TrialData>.Dict.TryGetValue(TrialArmoryId, out data.TemplateData))
            {
                data.waveNum = msg.currTime;
                data.lastTime = msg.countDown;
                data.waveCount = data.TemplateData.pass_grade[0].Key;
                data.progress = ((float)msg.currIntegral) / data.TemplateData.para11;
                // Same milliseconds-to-seconds deadline conversion as
                // HandleSUpdateCoolingStateMsg.
                data.carLastTime = (int)((msg.coolingTime + MoudlePlay.Master.CurServerTimeMS) / 1000);
                data.trialLastTime = msg.surplusTime;//试炼剩余时间

                trialData = data;

                if (data.waveNum == 0 && data.lastTime > 0)
                {
                    var delayTime = (data!=null ? data.lastTime - MoudlePlay.Master.CurServerTime:0);
                    MoudlePlay.UICountDownLogic.Open(delayTime, E_CountDownType.WaveNum1, 10, 1.2f, false);
                }

                OnEnterTrial();

                if (OnTrialInit!=null)
                {
                    OnTrialInit();
                }

                if (OnTrialUpdate != null)
                {
                    OnTrialUpdate();
                }
            }
            else
            {
                BLog.E(this, "Exception: proveconfig not contain id = " + TrialArmoryId);
            }
        }
        /// <summary>
        /// Pool start: progress always starts at 0, and the chest deadline is set later by
        /// HandleSTrialAwardBoxAriseMsg.
        /// </summary>
        private void HandleSTrialThreeStartMsg(STrialThreeStartMsg1165 msg)
        {
            TrialPoolData data = new TrialPoolData();
            if (AData<TrialData>.Dict.TryGetValue(TrialPoolId, out data.TemplateData))
            {
                data.waveNum = msg.currTime;
                data.lastTime = msg.countDown;
                data.waveCount = data.TemplateData.pass_grade[0].Key;
                data.progress = 0f;
                data.trialLastTime = msg.surplusTime;//试炼剩余时间

                trialData = data;

                if (data.waveNum == 0 && data.lastTime > 0)
                {
                    var delayTime = (data!=null ? data.lastTime - MoudlePlay.Master.CurServerTime:0);
                    MoudlePlay.UICountDownLogic.Open(delayTime, E_CountDownType.WaveNum1, 10, 1.2f, false);
                }

                OnEnterTrial();

                if (OnTrialInit != null)
                {
                    OnTrialInit();
                }

                if (OnTrialUpdate != null)
                {
                    OnTrialUpdate();
                }
            }
            else
            {
                BLog.E(this, "Exception: proveconfig not contain id = " + TrialPoolId);
            }
        }
        /// <summary>
        /// Hidden rat start: rewards and position are zeroed and hpMax is set to 1 with hpCur 0.
        /// That 1 is the marker HandleSTrialFourCarSpriteUpdate uses for health not yet known.
        /// There are no waves, so any countdown shows the car banner instead of wave 1.
        /// </summary>
        private void HandleSTrialFourStartMsg(STrialFourStartMsg1166 msg)
        {
            TrialHiddenRatData data = new TrialHiddenRatData();
            if (AData<TrialData>.Dict.TryGetValue(TrialHiddenRatId, out data.TemplateData))
            {
                data.lastTime = msg.countDown;
                data.coinNum = 0;
                data.silverNum = 0;
                data.isMouseActive = false;
                data.hpMax = 1;
                data.hpCur = 0;
                data.trialLastTime = msg.surplusTime;//试炼剩余时间
                data.posPercent = 0;

                trialData = data;

                if (data.lastTime > 0)
                {
                    var delayTime = (data!=null ? data.lastTime - MoudlePlay.Master.CurServerTime:0);
                    MoudlePlay.UICountDownLogic.Open(delayTime, E_CountDownType.TrialCarShow, 10, 1.2f, false);
                }

                OnEnterTrial();

                if (OnTrialInit != null)
                {
                    OnTrialInit();
                }

                if (OnTrialUpdate != null)
                {
                    OnTrialUpdate();
                }
            }
            else
            {
                BLog.E(this, "Exception: proveconfig not contain id = " + TrialHiddenRatId);
            }
        }

        /// <summary>
        /// The single source of whether a trial is running; Update, OnFindPathEnd and
        /// OnChangingMapFinish all rely on it.
        /// </summary>
        public bool IsTrialing()
        {
            return trialData != null;
        }

        public TrialInfo[] GetTrialInfos()
        {
            return TrialsOrderList;
        }

        /// <summary>
        /// Returns null for a type that has no entry.
        /// </summary>
        public TrialInfo GetTrialInfo(TrialType type)
        {
            TrialInfo info = null;
            trialInfos.TryGetValue(type, out info);
            return info;
        }

        /// <summary>
        /// Does nothing if the trial window is already open. So a repeated start message for the
        /// same trial neither reopens the window nor resets the remaining time or auto-fight.
        /// </summary>
        public void OnEnterTrial()
        {
            if (trialData != null && !MoudlePlay.InstanceLogic.InstanceMainWndLogic.IsShowing)
            {
                MoudlePlay.InstanceLogic.InstanceMainWndLogic.ShowOpen(EInstanceMainWndType.Trial);

                // Remaining time is the absolute trial end, surplusTime, minus current server
                // time.
                var delayTime = trialData.trialLastTime - MoudlePlay.Master.CurServerTime;
                MoudlePlay.InstanceLogic.InstanceMainWndLogic.UpdateResidueTime((float)delayTime);

                MoudlePlay.LogicAutoFight.FightAutoing = true;
            }
        }

        /// <summary>
        /// Closes the trial window and the result window, the latter kept for reuse, then clears
        /// trialData. It raises OnTrialUpdate before OnTrialExit.
        /// </summary>
        public void ExitTrial()
        {
            if (MoudlePlay.InstanceLogic.InstanceMainWndLogic != null && MoudlePlay.InstanceLogic.InstanceMainWndLogic.IsShowing)
            {
                MoudlePlay.InstanceLogic.InstanceMainWndLogic.Close(EInstanceMainWndType.Trial);
            }
            if(m_InstanceResultFinishLogic != null)
            {
                m_InstanceResultFinishLogic.Close();
            }

            trialData = null;

            if (OnTrialUpdate != null)
            {
                OnTrialUpdate();
            }

            if(OnTrialExit!=null)
            {
                OnTrialExit();
            }
        }

        /// <summary>
        /// Subscribed in Create and removed in Release but takes no action on disconnect.
        /// </summary>
        private void OnNetDisconnect()
        {
        }

        /// <summary>
        /// Runs the car-follow check every frame, but only while a trial is active.
        /// </summary>
        public override void Update(float fDeltaTime)
        {
            base.Update(fDeltaTime);
            if (IsTrialing())
            {
                UpdateAutoFight(fDeltaTime);
            }
        }
        /// <summary>
        /// Once per second of accumulated frame time, checks during an auto-fighting hidden rat
        /// trial whether the car has moved more than 4 units from the auto-fight start point. If
        /// so, it pauses auto-fight and path-finds the player to the car.
        /// </summary>
        private void UpdateAutoFight(float fDeltaTime)
        {
            if (IsTrialing())
            {
                checkCounter += fDeltaTime;
                if (checkCounter > checkUpdateInterval)
                {
                    // Subtracting the interval rather than resetting keeps the leftover time, so a
                    // 1.3 s total leaves 0.3 s toward the next check.
                    checkCounter -= checkUpdateInterval;
                    var data = GetHiddenRatData();
                    if (data != null && MoudlePlay.LogicAutoFight.FightAutoing)
                    {
                        // A sprite id of 0 or one not present in the world yields null, and no
                        // move is made.
                        CSprite sprite = MoudlePlay.World.GetSprite(data.carSpriteId);
                        if (sprite != null)
                        {
                            if(Vector3.Distance(MoudlePlay.LogicAutoFight.StartPoint,sprite.Position)>carCheckDistance)
                            {
                                //自动寻路
                                MoudlePlay.LogicAutoFight.FightAutoing = false;
                                CCPFindPath paraFindPath = new CCPFindPath(0, E_FindPathLevel.User,sprite.Position);

                                // Removing before adding keeps exactly one OnFindPathEnd
                                // subscription even if a path request is issued again.
                                MoudlePlay.World.SelfController.EventFindPathEnd-= OnFindPathEnd;
                                MoudlePlay.World.Self.Stop();
                                MoudlePlay.World.SelfController.EventFindPathEnd += OnFindPathEnd;
                                MoudlePlay.World.SelfController.ApplyControl(CControllerBase.E_ControlType.FindPath, paraFindPath);

                            }
                        }


                    }
                }
            }
        }

        /// <summary>
        /// Resumes auto-fight whether or not the destination was reached, and drops its own
        /// subscription. If the trial has already ended it does neither.
        /// </summary>
        private void OnFindPathEnd(bool bArrive, CFindPathParaBase aFindPathPara)
        {
            if (IsTrialing())
            {
                MoudlePlay.World.SelfController.EventFindPathEnd -= OnFindPathEnd;
                MoudlePlay.LogicAutoFight.FightAutoing = true;
            }
        }

        /// <summary>
        /// The four getters cast trialData and return null unless that trial type is active, which
        /// is how the handlers skip messages for other trials.
        /// </summary>
        public TrialGrottoesData GetGrottoesData()
        {
            return trialData as TrialGrottoesData;
        }

        public TrialArmoryData GetArmoryData()
        {
            return trialData as TrialArmoryData;
        }
        public TrialPoolData GetPoolData()
        {
            return trialData as TrialPoolData;
        }
        public TrialHiddenRatData GetHiddenRatData()
        {
            return trialData as TrialHiddenRatData;
        }

        /// <summary>
        /// Created lazily by HandleSTrialEndMsg and reused; only Release drops it.
        /// </summary>
        private UiTrialResultLogic m_InstanceResultFinishLogic = null;
        /// <summary>
        /// Filled by HandleSTrialEnterMsg and updated in place as members accept.
        /// </summary>
        private CMatchResultMemberInfo[] m_nMatchResultMemberInfos;
        public CMatchResultMemberInfo[] MatchResultMemberInfos { get { return m_nMatchResultMemberInfos; } }
        /// <summary>
        /// Stamp taken from CTools.TickCount when a match is found; both matching timers measure
        /// from it.
        /// </summary>
        private int m_nMatchedWaitingStartTime = 0;
        public UiTrialResultLogic InstanceResultFinishLogic { get { return m_InstanceResultFinishLogic; } }
        /// <summary>
        /// Display name of the matched trial, set by HandleSTrialEnterMsg and passed to the loading
        /// panel.
        /// </summary>
        public string EnterTrialName;

        /// <summary>
        /// Distance in world units between the auto-fight start point and the car beyond which the
        /// player is sent to the car.
        /// </summary>
        private const float carCheckDistance = 4;
        /// <summary>
        /// Seconds of frame time between car distance checks.
        /// </summary>
        private const float checkUpdateInterval = 1;
        private float checkCounter = 0.0f;

        /// <summary>
        /// Signature for EventUpdateAgreeNumMsg; the array passed is the live member array, not a
        /// copy.
        /// </summary>
        public delegate void DelegateUpdateAgreeNumMsg(CMatchResultMemberInfo[] infos);
    }

}
