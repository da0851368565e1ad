/*
 * Client-side controller for two union battle modes: an invade mode with invader and defender
 * sides, and a boss contend mode tied to a single world template id. The constructor registers one
 * handler per server message. Each handler writes its message into a lazily created battle, match
 * or result info object, then opens or closes the matching UI logic object and raises the public
 * Action events so listeners redraw. Map changes, entering the mirror state and reconnects all
 * funnel into ClearUnionInvade, and Release removes every registration the constructor made and
 * drops all held state.
 */
using RENLABEX.Ui;
using RENLABEX.Net;
using System;
using message;

namespace RENLABEX.Game{
	/// <summary>
	/// Holds one set of info objects and windows per mode, reaching the play module only through
	/// the CLogicUnion given to the constructor. Release is the counterpart that removes every
	/// callback and event subscription the constructor adds.
	/// </summary>
	public class CUnionInvade {
        /// <summary>
        /// 匹配阶段信息
        /// </summary>
        private CUnionInvadeMatchInfo m_aUnionInvadeMatchInfo;
        /// <summary>
        /// 战斗阶段信息
        /// </summary>
        private CUnionInvadeBattleInfo m_aUnionInvadeBattleInfo;
        /// <summary>
        /// 结算阶段信息
        /// </summary>
        private CUnionInvadeResultInfo m_aUnionInvadeResultInfo;
        /// <summary>
        /// 问鼎九州战斗阶段信息
        /// </summary>
        private CUnionInvadeBattleInfo m_aUnionInvadeBossContendBattleInfo;
        /// <summary>
        /// 问鼎九州结算阶段信息
        /// </summary>
        private CUnionInvadeResultInfo m_aUnionInvadeBossContendResultInfo;
        /// <summary>
        /// 问鼎九州结算帮派信息
        /// </summary>
        private UnionMatchInfo m_aUnionMatchInfo;
        /// <summary>
        /// 问鼎开战信息界面
        /// </summary>
        private UiUnionInvadeBossLogic m_uiUnionInvadeBossLogic;
        /// <summary>
        /// 问鼎战斗界面
        /// </summary>
        private UiUnionInvadeBossContendFightLogic m_uiUnionInvadeBossContendFightLogic;
        /// <summary>
        /// 问鼎结算奖励界面
        /// </summary>
        private UiUnionInvadeBossContendMvpWndLogic m_uiUnionInvadeBossContendMvpWndLogic;
        /// <summary>
        /// 问鼎帮派匹配结算界面
        /// </summary>
        private UiUnionInvadeMatchResultLogic m_uiUnionInvadeMatchResultLogic;
        /// <summary>
        /// 侵略者开启界面
        /// </summary>
        private UiUnionInvadeOpenWndLogic m_uiUnionInvadeOpenWndLogic;
        /// <summary>
        /// 侵略者战斗界面
        /// </summary>
        private UiUnionInvadeFightLogic m_uiUnionInvadeFightLogic;
        /// <summary>
        /// 侵略者战斗结果界面
        /// </summary>
        private UiUnionInvadeResultLogic m_uiUnionInvadeResultLogic;
        /// <summary>
        /// mvp奖励界面
        /// </summary>
        private UiUnionInvadeMvpWndLogic m_uiUnionInvadeMvpWndLogic;
        /// <summary>
        /// 规则界面
        /// </summary>
        private UiUnionInvadeRuleWndLogic m_uiUnionInvadeRuleWndLogic;
        /// <summary>
        /// 公会逻辑类
        /// </summary>
        private CLogicUnion m_aUnionLogic;

        /// <summary>
        /// 侵略者状态变化回调
        /// true为进入侵略者，false为退出侵略者
        /// </summary>
        public Action<bool> EventUnionInvadeStateChange;
        /// <summary>
        /// 刷新排行数据回调
        /// </summary>
        public Action EventUnionInvadeRankRefresh;
        /// <summary>
        /// 刷新boss血量回调
        /// </summary>
        public Action EventUnionInvadeBossBloodRefresh;
        /// <summary>
        /// 刷新技能回调
        /// </summary>
        public Action EventUnionInvadeSkillRefresh;
        /// <summary>
        /// Activity id shared by CheckUnionInvadeOpen and GetUnionInvadeActivityInfo, so both query
        /// the same activity.
        /// </summary>
        private const int const_nUnionInvadeActivityId = 94000044;

        /// <summary>
        /// True only when four checks pass in order: battle info exists, an end point has been set,
        /// that end point is still later than CTools.TickCount(), and the current world template
        /// has world_type 5. Testing the field for null first means this property never creates
        /// battle info by itself. Example: end point 60000 with TickCount 59000 leaves 1000 and
        /// passes; at TickCount 60000 the difference is 0 and the result is false.
        /// </summary>
        public bool IsInUnionInvade {
            get {
                if (m_aUnionInvadeBattleInfo == null) {
                    return false;
                }
                // Zero is the cleared value written by HandleInvadeEndMsg, so it is tested before
                // the subtraction and is never read as a time.
                if (UnionInvadeBattleInfo.nInvadeEndPoint == 0) {
                    return false;
                }
                if ((UnionInvadeBattleInfo.nInvadeEndPoint - CTools.TickCount()) <= 0) {
                    return false;
                }
                // Guards both World and its template, which can be null while a map is loading, so
                // the world_type read below cannot throw.
                if (m_iMoudlePlay.World == null || m_iMoudlePlay.World.DatWorldTemplate == null) {
                    return false;
                }
                return m_iMoudlePlay.World.DatWorldTemplate.world_type == 5;
            }
        }

        /// <summary>
        /// Created on first read and then reused, so handlers can call SetUp on it without a null
        /// check.
        /// </summary>
        public CUnionInvadeMatchInfo UnionInvadeMatchInfo {
            get {
                if(m_aUnionInvadeMatchInfo == null) {
                    m_aUnionInvadeMatchInfo = new CUnionInvadeMatchInfo();
                }
                return m_aUnionInvadeMatchInfo;
            }
        }

        public CUnionInvadeBattleInfo UnionInvadeBattleInfo {
            get {
                if(m_aUnionInvadeBattleInfo == null) {
                    m_aUnionInvadeBattleInfo = new CUnionInvadeBattleInfo();
                }
                return m_aUnionInvadeBattleInfo;
            }
        }

        /// <summary>
        /// Unlike the other info getters this one is not lazy: it stays null until the first
        /// SInvadeEndMsg1420 arrives and goes back to null in Release, so callers must handle null.
        /// </summary>
        public CUnionInvadeResultInfo UnionInvadeResultInfo {
            get {
                return m_aUnionInvadeResultInfo;
            }
        }
        //问鼎九州数据区
        /// <summary>
        /// 当前是否在问鼎九州活动中
        /// </summary>
        public bool IsInUnionInvadeBossContend {
            // Depends only on the current world template id, not on any battle info or end time,
            // so it stays true for the whole time the player is in that world.
            get {
                if (m_iMoudlePlay.World == null || m_iMoudlePlay.World.DatWorldTemplate == null) {
                    return false;
                }
                return m_iMoudlePlay.World.DatWorldTemplate.iId == 32000037;
            }
        }
        /// <summary>
        /// 问鼎九州公会战斗信息
        /// </summary>
        public CUnionInvadeBattleInfo UnionInvadeBossContendBattleInfo {
            get {
                if (m_aUnionInvadeBossContendBattleInfo == null) {
                    m_aUnionInvadeBossContendBattleInfo = new CUnionInvadeBattleInfo();
                }
                return m_aUnionInvadeBossContendBattleInfo;
            }
        }
        /// <summary>
        /// 问鼎九州公会结算信息
        /// </summary>
        public CUnionInvadeResultInfo UnionInvadeBossContendResultInfo {
            get {
                if (m_aUnionInvadeBossContendResultInfo == null) {
                    m_aUnionInvadeBossContendResultInfo = new CUnionInvadeResultInfo();
                }
                return m_aUnionInvadeBossContendResultInfo;
            }
        }
        /// <summary>
        /// 开战界面
        /// </summary>
        public UiUnionInvadeBossLogic UnionInvadeBossLogic {
            // Each UI logic getter from here on builds its object on first use with the shared
            // CMoudlePlay and keeps returning that instance; Release clears a field only if that
            // window is showing at the time, so a hidden instance survives.
            get {
                if (m_uiUnionInvadeBossLogic == null) {
                    m_uiUnionInvadeBossLogic = new UiUnionInvadeBossLogic(m_iMoudlePlay);
                }
                return m_uiUnionInvadeBossLogic;
            }
        }
        /// <summary>
        /// 战斗界面
        /// </summary>
        public UiUnionInvadeBossContendFightLogic UnionInvadeBossContendFightLogic {
            get {
                if (m_uiUnionInvadeBossContendFightLogic == null) {
                    m_uiUnionInvadeBossContendFightLogic = new UiUnionInvadeBossContendFightLogic(m_iMoudlePlay);
                }
                return m_uiUnionInvadeBossContendFightLogic;
            }
        }
        /// <summary>
        /// 结算界面
        /// </summary>
        public UiUnionInvadeBossContendMvpWndLogic UnionInvadeBossContendMvpWndLogic {
            get {
                if (m_uiUnionInvadeBossContendMvpWndLogic == null) {
                    m_uiUnionInvadeBossContendMvpWndLogic = new UiUnionInvadeBossContendMvpWndLogic(m_iMoudlePlay);
                }
                return m_uiUnionInvadeBossContendMvpWndLogic;
            }
        }
        /// <summary>
        /// 帮派匹配结算界面
        /// </summary>
        public UiUnionInvadeMatchResultLogic UnionInvadeMatchResultLogic {
            get {
                if (m_uiUnionInvadeMatchResultLogic == null) {
                    m_uiUnionInvadeMatchResultLogic = new UiUnionInvadeMatchResultLogic(m_iMoudlePlay);
                }
                return m_uiUnionInvadeMatchResultLogic;
            }
        }
        /// <summary>
        /// 开启界面
        /// </summary>
        public UiUnionInvadeOpenWndLogic UnionInvadeOpenWndLogic {
            get {
                if(m_uiUnionInvadeOpenWndLogic == null) {
                    m_uiUnionInvadeOpenWndLogic = new UiUnionInvadeOpenWndLogic(m_iMoudlePlay);
                }
                return m_uiUnionInvadeOpenWndLogic;
            }
        }
        /// <summary>
        /// 战斗界面
        /// </summary>
        public UiUnionInvadeFightLogic UnionInvadeFightLogic {
            get {
                if(m_uiUnionInvadeFightLogic == null) {
                    m_uiUnionInvadeFightLogic = new UiUnionInvadeFightLogic(m_iMoudlePlay);
                }
                return m_uiUnionInvadeFightLogic;
            }
        }
        /// <summary>
        /// 结算界面
        /// </summary>
        public UiUnionInvadeResultLogic UnionInvadeResultLogic {
            get {
                if(m_uiUnionInvadeResultLogic == null) {
                    m_uiUnionInvadeResultLogic = new UiUnionInvadeResultLogic(m_iMoudlePlay);
                }
                return m_uiUnionInvadeResultLogic;
            }
        }
        /// <summary>
        /// mvp界面
        /// </summary>
        public UiUnionInvadeMvpWndLogic UiUnionInvadeMvpWndLogic {
            get {
                if(m_uiUnionInvadeMvpWndLogic == null) {
                    m_uiUnionInvadeMvpWndLogic = new UiUnionInvadeMvpWndLogic(m_iMoudlePlay);
                }
                return m_uiUnionInvadeMvpWndLogic;
            }
        }
        /// <summary>
        /// 规则界面
        /// </summary>
        public UiUnionInvadeRuleWndLogic UnionInvadeRuleWndLogic {
            get {
                if (m_uiUnionInvadeRuleWndLogic == null) {
                    m_uiUnionInvadeRuleWndLogic = new UiUnionInvadeRuleWndLogic(m_iMoudlePlay);
                }
                return m_uiUnionInvadeRuleWndLogic;
            }
        }

        /// <summary>
        /// Read through the union logic on every access rather than cached, so it always reflects
        /// the CLogicUnion's current MoudlePlay.
        /// </summary>
        private CMoudlePlay m_iMoudlePlay {
            get {
                return m_aUnionLogic.MoudlePlay;
            }
        }

        /// <summary>
        /// Handlers are registered by protocol id with the message type as generic argument. Ids
        /// 1422 and 1436 both bind to methods named HandleInvadeSkillResultMsg, and C# overload
        /// resolution picks the one whose parameter type matches each generic argument.
        /// </summary>
        public CUnionInvade(CLogicUnion alogic) {
            m_aUnionLogic = alogic;
            ATPackage.Instance.RegistResponseCallback<SJoinInvadeResultMsg1418>((int)ProtocolId.Server.SJoinInvadeResultMsg1418, HandleJoinInvadeResultMsg);
            ATPackage.Instance.RegistResponseCallback<SUpdateInvadeInfoMsg1419>((int)ProtocolId.Server.SUpdateInvadeInfoMsg1419, HandleUpdateInvadeInfoMsg);
            ATPackage.Instance.RegistResponseCallback<SInvadeEndMsg1420>((int)ProtocolId.Server.SInvadeEndMsg1420, HandleInvadeEndMsg);
            ATPackage.Instance.RegistResponseCallback<SInvadeSkillResultMsg1422>((int)ProtocolId.Server.SInvadeSkillResultMsg1422, HandleInvadeSkillResultMsg);
            ATPackage.Instance.RegistResponseCallback<SEnterInvadeWorldMsg1423>((int)ProtocolId.Server.SEnterInvadeWorldMsg1423, HandleEnterInvadeWorldMsg);
            ATPackage.Instance.RegistResponseCallback<BGuardSkillResultMsg1425>((int)ProtocolId.Server.BGuardSkillResultMsg1425, HandleGuardSkillResultMsg);
            ATPackage.Instance.RegistResponseCallback<SBeInvadeUnionResultMsg1427>((int)ProtocolId.Server.SBeInvadeUnionResultMsg1427, HandleInvadeUnionInfoMsg);
            ATPackage.Instance.RegistResponseCallback<BUpdateInvadeBossInfoMsg1428>((int)ProtocolId.Server.BUpdateInvadeBossInfoMsg1428, HandleUpdateInvadeBossInfoMsg);
            ATPackage.Instance.RegistResponseCallback<SAboutOpenUnionInvadeMsg1429>((int)ProtocolId.Server.SAboutOpenUnionInvadeMsg1429, HandleAboutOpenUnionInvadeMsg);
            ATPackage.Instance.RegistResponseCallback<SEnterBossFightMsg1434>((int)ProtocolId.Server.SEnterBossFightMsg1434, HandleEnterBossFightMsg);
            ATPackage.Instance.RegistResponseCallback<SInvadeSkillResultMsg1436>((int)ProtocolId.Server.SInvadeSkillResultMsg1436, HandleInvadeSkillResultMsg);
            ATPackage.Instance.RegistResponseCallback<BUpdateFightBossInfoMsg1437>((int)ProtocolId.Server.BUpdateFightBossInfoMsg1437, HandleUpdateFightBossInfoMsg);
            ATPackage.Instance.RegistResponseCallback<SUpdateFightRankInfoMsg1438>((int)ProtocolId.Server.SUpdateFightRankInfoMsg1438, HandleUpdateFightRankInfoMsg);
            ATPackage.Instance.RegistResponseCallback<SInvadeEndMsg1439>((int)ProtocolId.Server.SInvadeEndMsg1439, HandleInvadeEndMsg1439);
            // Both subscriptions dereference m_iMoudlePlay and its World here, so MoudlePlay and
            // World must already be non-null when the object is constructed, or a
            // NullReferenceException is thrown.
            m_iMoudlePlay.EventChangingMap += EventChangeMap;
            m_iMoudlePlay.World.EventRefreshInMirrorState += EventEnterMirror;
        }

        /// <summary>
        /// Unregistration repeats the constructor call for call with the same ids and method
        /// groups, so the same handlers are removed; a handler left registered would keep running
        /// against the nulled state below.
        /// </summary>
        public void Release() {
            ATPackage.Instance.UnregistResponseCallBack<SJoinInvadeResultMsg1418>((int)ProtocolId.Server.SJoinInvadeResultMsg1418, HandleJoinInvadeResultMsg);
            ATPackage.Instance.UnregistResponseCallBack<SUpdateInvadeInfoMsg1419>((int)ProtocolId.Server.SUpdateInvadeInfoMsg1419, HandleUpdateInvadeInfoMsg);
            ATPackage.Instance.UnregistResponseCallBack<SInvadeEndMsg1420>((int)ProtocolId.Server.SInvadeEndMsg1420, HandleInvadeEndMsg);
            ATPackage.Instance.UnregistResponseCallBack<SInvadeSkillResultMsg1422>((int)ProtocolId.Server.SInvadeSkillResultMsg1422, HandleInvadeSkillResultMsg);
            ATPackage.Instance.UnregistResponseCallBack<SEnterInvadeWorldMsg1423>((int)ProtocolId.Server.SEnterInvadeWorldMsg1423, HandleEnterInvadeWorldMsg);
            ATPackage.Instance.UnregistResponseCallBack<BGuardSkillResultMsg1425>((int)ProtocolId.Server.BGuardSkillResultMsg1425, HandleGuardSkillResultMsg);
            ATPackage.Instance.UnregistResponseCallBack<SBeInvadeUnionResultMsg1427>((int)ProtocolId.Server.SBeInvadeUnionResultMsg1427, HandleInvadeUnionInfoMsg);
            ATPackage.Instance.UnregistResponseCallBack<BUpdateInvadeBossInfoMsg1428>((int)ProtocolId.Server.BUpdateInvadeBossInfoMsg1428, HandleUpdateInvadeBossInfoMsg);
            ATPackage.Instance.UnregistResponseCallBack<SAboutOpenUnionInvadeMsg1429>((int)ProtocolId.Server.SAboutOpenUnionInvadeMsg1429, HandleAboutOpenUnionInvadeMsg);
            ATPackage.Instance.UnregistResponseCallBack<SEnterBossFightMsg1434>((int)ProtocolId.Server.SEnterBossFightMsg1434, HandleEnterBossFightMsg);
            ATPackage.Instance.UnregistResponseCallBack<SInvadeSkillResultMsg1436>((int)ProtocolId.Server.SInvadeSkillResultMsg1436, HandleInvadeSkillResultMsg);
            ATPackage.Instance.UnregistResponseCallBack<BUpdateFightBossInfoMsg1437>((int)ProtocolId.Server.BUpdateFightBossInfoMsg1437, HandleUpdateFightBossInfoMsg);
            ATPackage.Instance.UnregistResponseCallBack<SUpdateFightRankInfoMsg1438>((int)ProtocolId.Server.SUpdateFightRankInfoMsg1438, HandleUpdateFightRankInfoMsg);
            ATPackage.Instance.UnregistResponseCallBack<SInvadeEndMsg1439>((int)ProtocolId.Server.SInvadeEndMsg1439, HandleInvadeEndMsg1439);
            // Closing happens only for showing windows, and only then is the field set to null.
            if(m_uiUnionInvadeFightLogic != null && m_uiUnionInvadeFightLogic.IsShowing) {
				m_uiUnionInvadeFightLogic.Close();
				m_uiUnionInvadeFightLogic = null;
            }
            if (m_uiUnionInvadeMvpWndLogic != null && m_uiUnionInvadeMvpWndLogic.IsShowing) {
				m_uiUnionInvadeMvpWndLogic.Close();
				m_uiUnionInvadeMvpWndLogic = null;
            }
            if (m_uiUnionInvadeOpenWndLogic != null && m_uiUnionInvadeOpenWndLogic.IsShowing) {
				m_uiUnionInvadeOpenWndLogic.Close();
				m_uiUnionInvadeOpenWndLogic = null;
            }
            if (m_uiUnionInvadeResultLogic != null && m_uiUnionInvadeResultLogic.IsShowing) {
				m_uiUnionInvadeResultLogic.Close();
				m_uiUnionInvadeResultLogic = null;
            }
            if (m_uiUnionInvadeRuleWndLogic != null && m_uiUnionInvadeRuleWndLogic.IsShowing) {
                m_uiUnionInvadeRuleWndLogic.Close();
                m_uiUnionInvadeRuleWndLogic = null;
            }
            if (m_uiUnionInvadeBossContendMvpWndLogic != null && m_uiUnionInvadeBossContendMvpWndLogic.IsShowing) {
                m_uiUnionInvadeBossContendMvpWndLogic.Close();
                m_uiUnionInvadeBossContendMvpWndLogic = null;
            }
            if (m_uiUnionInvadeBossContendFightLogic != null && m_uiUnionInvadeBossContendFightLogic.IsShowing) {
                m_uiUnionInvadeBossContendFightLogic.Close();
                m_uiUnionInvadeBossContendFightLogic = null;
            }
            if (m_uiUnionInvadeMatchResultLogic != null && m_uiUnionInvadeMatchResultLogic.IsShowing) {
                m_uiUnionInvadeMatchResultLogic.Close();
                m_uiUnionInvadeMatchResultLogic = null;
            }
            m_iMoudlePlay.EventChangingMap -= EventChangeMap;
            m_iMoudlePlay.World.EventRefreshInMirrorState -= EventEnterMirror;
            // After these fields are dropped, the lazy getters build fresh empty objects on next
            // use, while UnionInvadeResultInfo returns null until the next end message.
            m_aUnionInvadeResultInfo = null;
            m_aUnionInvadeMatchInfo = null;
            m_aUnionInvadeBattleInfo = null;
            m_aUnionInvadeBossContendBattleInfo = null;
            m_aUnionInvadeBossContendResultInfo = null;
            m_aUnionMatchInfo = null;
        }

        /// <summary>
        /// Only a successful join closes the open window; a failed result changes nothing.
        /// </summary>
        private void HandleJoinInvadeResultMsg(SJoinInvadeResultMsg1418 msg) {
            if (msg.result) {
                if(UnionInvadeOpenWndLogic.IsShowing) {
                    UnionInvadeOpenWndLogic.Close();
                }
            }
        }

        /// <summary>
        /// Rank data is stored before the event fires so listeners read the updated values.
        /// </summary>
        private void HandleUpdateInvadeInfoMsg(SUpdateInvadeInfoMsg1419 msg) {
            UnionInvadeBattleInfo.SetRankInfos(msg);
            if (EventUnionInvadeRankRefresh != null) {
                EventUnionInvadeRankRefresh();
            }
        }

        /// <summary>
        /// Setting the end point to zero first makes IsInUnionInvade false before any window closes
        /// or listener runs. The result info object is created once and refilled by SetUp on later
        /// end messages.
        /// </summary>
        private void HandleInvadeEndMsg(SInvadeEndMsg1420 msg) {
            UnionInvadeBattleInfo.nInvadeEndPoint = 0;
            if (m_aUnionInvadeResultInfo == null) {
                m_aUnionInvadeResultInfo = new CUnionInvadeResultInfo();
            }
            m_aUnionInvadeResultInfo.SetUp(msg);
            
            // Both the fight window and the shared union war exit window opened on entry are
            // closed, since the battle is over.
            if(UnionInvadeFightLogic.IsShowing) {
                UnionInvadeFightLogic.Close();
            }
            if (m_iMoudlePlay.LogicUnionWar.UnionWarExitLogic.IsShowing) {
                m_iMoudlePlay.LogicUnionWar.UnionWarExitLogic.Close();
            }
            // Called with true here and with false in HandleEnterInvadeWorldMsg, so entry and end
            // send opposite values to the main window.
            if (m_iMoudlePlay.UIMainWnd.EventHideTipsbuttonActive != null) {
                m_iMoudlePlay.UIMainWnd.EventHideTipsbuttonActive(true);
            }

            // Deuce is the fallback for any combination not matched below. A side of None shows
            // as Deuce.
            E_Result eResult = E_Result.Deuce;
            // Success when the winning side equals our side: IsDefendWin true with side Defender,
            // or IsDefendWin false with side Invader. Example: IsDefendWin true while we are
            // Invader skips this branch and lands in the Faild branch below. The result info read
            // here was filled just above, so it is non-null.
            if((UnionInvadeResultInfo.IsDefendWin && UnionInvadeBattleInfo.eUnionInvadeSide == E_UnionInvadeSide.Defender)
                || (!UnionInvadeResultInfo.IsDefendWin && UnionInvadeBattleInfo.eUnionInvadeSide == E_UnionInvadeSide.Invader)) {
                //本方胜利
                eResult = E_Result.Success;
            }
            else if(UnionInvadeBattleInfo.eUnionInvadeSide == E_UnionInvadeSide.Invader || UnionInvadeBattleInfo.eUnionInvadeSide == E_UnionInvadeSide.Defender) {
                //本方失败
                eResult = E_Result.Faild;
            }
            // OpenMvpWnd is handed over as a callback, so the MVP window opens only when the
            // result window invokes it; if the result window is already showing it is not reopened
            // with the new result.
            if(!UnionInvadeResultLogic.IsShowing) {
                UnionInvadeResultLogic.Open(eResult, OpenMvpWnd);
            }
            // Raised last, after the result data and windows are in place.
            if(EventUnionInvadeStateChange != null) {
                EventUnionInvadeStateChange(false);
            }
        }

        /// <summary>
        /// Reacts only to a successful reply while our side is Invader; failed replies and replies
        /// on the Defender or None side are ignored. The skill info is created on demand, then
        /// SetSkillInfo records the side and the server's currTime.
        /// </summary>
        private void HandleInvadeSkillResultMsg(SInvadeSkillResultMsg1422 msg) {
            if (msg.result && UnionInvadeBattleInfo.eUnionInvadeSide == E_UnionInvadeSide.Invader) {
                if(UnionInvadeBattleInfo.aInvadeSkillInfo == null) {
                    UnionInvadeBattleInfo.aInvadeSkillInfo = new CUnionInvadeSkillInfo();
                }
                UnionInvadeBattleInfo.aInvadeSkillInfo.SetSkillInfo(UnionInvadeBattleInfo.eUnionInvadeSide, msg.currTime);
                if(EventUnionInvadeSkillRefresh != null) {
                    EventUnionInvadeSkillRefresh();
                }
                // The success notice is shown only on this accepted path, after listeners have
                // refreshed.
                m_iMoudlePlay.ShowNotice((int)E_ErrorCodeEx.invadeSkillSuccess);
            }
        }

        /// <summary>
        /// SetUp runs before the IsInUnionInvade check because that check reads the end point this
        /// message supplies; if the end point is already past or the world type is not 5, nothing
        /// opens and no event fires.
        /// </summary>
        private void HandleEnterInvadeWorldMsg(SEnterInvadeWorldMsg1423 msg) {
            UnionInvadeBattleInfo.SetUp(msg);
            if (IsInUnionInvade) {
                if(!UnionInvadeFightLogic.IsShowing) {
                    UnionInvadeFightLogic.Open();
                }
                // The exit window gets the remaining ticks, e.g. end point 90000 minus TickCount
                // 30000 gives 60000, plus a callback that calls SendTransmitToWorldMsg(-1) when
                // the window invokes it.
                m_iMoudlePlay.LogicUnionWar.UnionWarExitLogic.Open((UnionInvadeBattleInfo.nInvadeEndPoint - CTools.TickCount()), delegate {
                    m_iMoudlePlay.SendTransmitToWorldMsg(-1);
                });
                if (m_iMoudlePlay.UIMainWnd.EventHideTipsbuttonActive != null) {
                    m_iMoudlePlay.UIMainWnd.EventHideTipsbuttonActive(false);
                }
                // The rule window opens only while SelfRankInfo is still null after SetUp, and not
                // a second time if it is already showing.
                if(UnionInvadeBattleInfo.SelfRankInfo == null && !UnionInvadeRuleWndLogic.IsShowing) {
                    UnionInvadeRuleWndLogic.Open();
                }
                if (EventUnionInvadeStateChange != null) {
                    EventUnionInvadeStateChange(true);
                }
            }
        }

        /// <summary>
        /// Defender counterpart of the attack skill handler, accepted only on a successful reply
        /// while our side is Defender.
        /// </summary>
        private void HandleGuardSkillResultMsg(BGuardSkillResultMsg1425 msg) {
            if(msg.result && UnionInvadeBattleInfo.eUnionInvadeSide == E_UnionInvadeSide.Defender) {
                if (UnionInvadeBattleInfo.aInvadeSkillInfo == null) {
                    UnionInvadeBattleInfo.aInvadeSkillInfo = new CUnionInvadeSkillInfo();
                }
                // Converts the cooldown from the server clock to the local TickCount clock:
                // remaining = cd minus CurServerTimeMS, then TickCount is added. Example: cd
                // 100000, server time 95000 and TickCount 20000 give 5000 + 20000 = 25000. A cd of
                // 0 or less gives 0.
                int nCurrTime = msg.info.cd > 0 ? ((int)(msg.info.cd - CGameMaster.Instance.CurServerTimeMS)) + CTools.TickCount() : 0;
                UnionInvadeBattleInfo.aInvadeSkillInfo.SetSkillInfo(UnionInvadeBattleInfo.eUnionInvadeSide, msg.info.currTime, nCurrTime);
                if (EventUnionInvadeSkillRefresh != null) {
                    EventUnionInvadeSkillRefresh();
                }
            }
        }

        /// <summary>
        /// Stores the match data and then opens the open window without checking IsShowing, unlike
        /// the other handlers.
        /// </summary>
        private void HandleInvadeUnionInfoMsg(SBeInvadeUnionResultMsg1427 msg) {
            UnionInvadeMatchInfo.SetUp(msg);
            //打开开启界面
            UnionInvadeOpenWndLogic.Open();
        }

        /// <summary>
        /// Boss info is created on demand inside the invade battle info, so the first boss update
        /// also initialises it.
        /// </summary>
        private void HandleUpdateInvadeBossInfoMsg(BUpdateInvadeBossInfoMsg1428 msg) {
            if(UnionInvadeBattleInfo.aBossInfo == null) {
                UnionInvadeBattleInfo.aBossInfo = new CUnionInvadeBossInfo();
            }
            UnionInvadeBattleInfo.aBossInfo.SetUp(msg.bossInfo);
            if(EventUnionInvadeBossBloodRefresh != null) {
                EventUnionInvadeBossBloodRefresh();
            }
        }

        /// <summary>
        /// A notice is added only when none of type UnionInvade exists, so repeated 1429 messages
        /// never stack; OpenUnionInvade is the callback handed to the notice.
        /// </summary>
        private void HandleAboutOpenUnionInvadeMsg(SAboutOpenUnionInvadeMsg1429 msg) {
            //添加新的通知
            if(!m_iMoudlePlay.UiMainNoticeLogic.IsHasANotice(NoticType.UnionInvade)) {
                m_iMoudlePlay.UiMainNoticeLogic.AddNotice(NoticType.UnionInvade, OpenUnionInvade);
            }
        }

        /// <summary>
        /// The fight window opens only when SetUp left boss info, its BossData and skill info all
        /// non-null and at least one whole second remains.
        /// </summary>
        private void HandleEnterBossFightMsg(SEnterBossFightMsg1434 msg) {
            UnionInvadeBossContendBattleInfo.SetUp(msg);
            if(UnionInvadeBossContendBattleInfo.aBossInfo != null && UnionInvadeBossContendBattleInfo.aBossInfo.BossData != null && UnionInvadeBossContendBattleInfo.aInvadeSkillInfo != null) {
                // Remaining ticks divided by 1000 with integer truncation: 4500 left gives 4 and
                // the window opens, while 999 left gives 0 and nothing opens.
                int nEndTime = (UnionInvadeBossContendBattleInfo.nInvadeEndPoint - CTools.TickCount()) / 1000;
                if (nEndTime > 0) {
                    UnionInvadeBossContendFightLogic.ShowOpen(nEndTime);
                }
            }
        }

        /// <summary>
        /// Boss contend skill reply: no side check is made and the side is recorded as None;
        /// otherwise it follows the same steps as the invade attack skill reply, including the
        /// success notice.
        /// </summary>
        private void HandleInvadeSkillResultMsg(SInvadeSkillResultMsg1436 msg) {
            if (msg.result) {
                if (UnionInvadeBossContendBattleInfo.aInvadeSkillInfo == null) {
                    UnionInvadeBossContendBattleInfo.aInvadeSkillInfo = new CUnionInvadeSkillInfo();
                }
                UnionInvadeBossContendBattleInfo.aInvadeSkillInfo.SetSkillInfo(E_UnionInvadeSide.None, msg.currTime);
                if (EventUnionInvadeSkillRefresh != null) {
                    EventUnionInvadeSkillRefresh();
                }
                m_iMoudlePlay.ShowNotice((int)E_ErrorCodeEx.invadeSkillSuccess);
            }
        }

        /// <summary>
        /// Same on-demand pattern as the invade boss update, but writes into the boss contend
        /// battle info while raising the same shared blood refresh event.
        /// </summary>
        private void HandleUpdateFightBossInfoMsg(BUpdateFightBossInfoMsg1437 msg) {
            if (UnionInvadeBossContendBattleInfo.aBossInfo == null) {
                UnionInvadeBossContendBattleInfo.aBossInfo = new CUnionInvadeBossInfo();
            }
            UnionInvadeBossContendBattleInfo.aBossInfo.SetUp(msg.bossInfo);
            if (EventUnionInvadeBossBloodRefresh != null) {
                EventUnionInvadeBossBloodRefresh();
            }
        }

        /// <summary>
        /// Uses the same rank refresh event as the invade mode, so listeners must check which mode
        /// is active to know which battle info to read.
        /// </summary>
        private void HandleUpdateFightRankInfoMsg(SUpdateFightRankInfoMsg1438 msg) {
            UnionInvadeBossContendBattleInfo.SetRankInfos(msg);
            if (EventUnionInvadeRankRefresh != null) {
                EventUnionInvadeRankRefresh();
            }
        }

        /// <summary>
        /// Boss contend end: zeroes the end point, stores the result, closes the fight and instance
        /// main windows, then builds a new UnionMatchInfo from the defender name and attacker names
        /// in the message. That object is what OpenInvadeMatchResultWnd later shows, replaced on
        /// each end message and kept until Release.
        /// </summary>
        private void HandleInvadeEndMsg1439(SInvadeEndMsg1439 msg) {
            UnionInvadeBossContendBattleInfo.nInvadeEndPoint = 0;
            UnionInvadeBossContendResultInfo.SetUp(msg);

            if (UnionInvadeBossContendFightLogic.IsShowing) {
                UnionInvadeBossContendFightLogic.Close();
            }
            if (m_iMoudlePlay.InstanceLogic.InstanceMainWndLogic.IsShowing) {
                m_iMoudlePlay.InstanceLogic.InstanceMainWndLogic.Close(EInstanceMainWndType.UnionInvadeBossContend);
            }
            m_aUnionMatchInfo = new UnionMatchInfo();
            m_aUnionMatchInfo.strDefendUnionName = msg.beInvadeUnionName;
            m_aUnionMatchInfo.ltAttackUnionNames = msg.invadeUnionName;
            if (!UnionInvadeBossContendMvpWndLogic.IsShowing) {
                UnionInvadeBossContendMvpWndLogic.Open();
            }
        }


        /// <summary>
        /// 发送参加侵略者
        /// </summary>
        public void SendJoinInvadeMsg() {
            // Each send method builds an empty request and sends it on
            // CGameMaster.Instance.NetGame with null as the third argument; nothing is stored
            // locally when sending.
            CJoinInvadeMsg1417 msg = new CJoinInvadeMsg1417();
            ATPackage.Instance.SendToServer(msg, CGameMaster.Instance.NetGame, null);
        }

        /// <summary>
        /// 发送点击攻击技能
        /// </summary>
        public void SendClickAttackSkill() {
            CInvadeSkillMsg1421 msg = new CInvadeSkillMsg1421();
            ATPackage.Instance.SendToServer(msg, CGameMaster.Instance.NetGame, null);
        }

        /// <summary>
        /// 发送点击防御技能
        /// </summary>
        public void SendClickGuardSkill() {
            CGuardSkillMsg1424 msg = new CGuardSkillMsg1424();
            ATPackage.Instance.SendToServer(msg, CGameMaster.Instance.NetGame, null);
        }

        /// <summary>
        /// 发送侵略者信息
        /// </summary>
        public void SendGetInvadeUnionInfoMsg() {
            CBeInvadeUnionInfoMsg1426 msg = new CBeInvadeUnionInfoMsg1426();
            ATPackage.Instance.SendToServer(msg, CGameMaster.Instance.NetGame, null);
        }

        /// <summary>
        /// Boss contend skill request; its counterpart on the receiving side here is the
        /// SInvadeSkillResultMsg1436 overload, which records side None.
        /// </summary>
        public void SendBossContendFightSkillMsg() {
            CBossFightSkillMsg1435 msg = new CBossFightSkillMsg1435();
            ATPackage.Instance.SendToServer(msg, CGameMaster.Instance.NetGame, null);
        }

        /// <summary>
        /// Opens the open window through the UI router by type rather than through
        /// UnionInvadeOpenWndLogic; it is the callback given to the main notice.
        /// </summary>
        public void OpenUnionInvade() {
            m_iMoudlePlay.OpenUiForType(E_UIForType.UI_UnionInvadeOpenWnd);
        }

        /// <summary>
        /// Callback passed to the result window; the IsShowing check keeps a repeated invocation
        /// from opening the MVP window twice.
        /// </summary>
        private void OpenMvpWnd() {
            if(!UiUnionInvadeMvpWndLogic.IsShowing) {
                UiUnionInvadeMvpWndLogic.Open();
            }
        }
        /// <summary>
        /// 进入镜像世界
        /// </summary>
        private void EventEnterMirror(bool MirrorState) {
            // Only entering the mirror state (true) clears battle state; leaving it does nothing.
            if (MirrorState) {
                ClearUnionInvade();
            }
        }
        /// <summary>
        /// 地图变化回调函数
        /// </summary>
        public void EventChangeMap() {
            // Every map change clears battle state, so windows from a battle do not survive
            // leaving its map.
            ClearUnionInvade();
        }

        /// <summary>
        /// Two independent parts. The invade part runs only when battle info exists with a non-zero
        /// end point, meaning entry data arrived and no end message has zeroed it; it releases the
        /// battle info, closes the windows opened on entry and raises the state change with false.
        /// No fields are nulled here, so the getters keep returning the same objects.
        /// </summary>
        private void ClearUnionInvade() {
            if (m_aUnionInvadeBattleInfo != null && m_aUnionInvadeBattleInfo.nInvadeEndPoint != 0) {
                m_aUnionInvadeBattleInfo.Release();
                if (m_uiUnionInvadeFightLogic != null && m_uiUnionInvadeFightLogic.IsShowing) {
                    m_uiUnionInvadeFightLogic.Close();
                }
                if (m_uiUnionInvadeRuleWndLogic != null && m_uiUnionInvadeRuleWndLogic.IsShowing) {
                    m_uiUnionInvadeRuleWndLogic.Close();
                }
                if (m_iMoudlePlay.LogicUnionWar.UnionWarExitLogic.IsShowing) {
                    m_iMoudlePlay.LogicUnionWar.UnionWarExitLogic.Close();
                }
                if (EventUnionInvadeStateChange != null) {
                    EventUnionInvadeStateChange(false);
                }
            }
            
            // Gated on the current world id rather than on an end point, so this part runs
            // whenever clearing happens while the player is in that world, even if no fight window
            // was ever opened.
            if(IsInUnionInvadeBossContend) {
                if (m_aUnionInvadeBossContendBattleInfo != null) {
                    m_aUnionInvadeBossContendBattleInfo.Release();
                }
                if (m_uiUnionInvadeBossContendFightLogic != null && m_uiUnionInvadeBossContendFightLogic.IsShowing) {
                    m_uiUnionInvadeBossContendFightLogic.Close();
                }
                if (m_iMoudlePlay.InstanceLogic.InstanceMainWndLogic.IsShowing) {
                    m_iMoudlePlay.InstanceLogic.InstanceMainWndLogic.Close(EInstanceMainWndType.UnionInvadeBossContend);
                }
            }
        }

        /// <summary>
        /// 断线重连成功之后触发
        /// </summary>
        public void ReconnectSuccess() {
            // A reconnect takes the same clearing path as a map change, dropping local battle
            // state.
            ClearUnionInvade();
        }

        /// <summary>
        /// 侵略者是否有开启
        /// </summary>
        public bool CheckUnionInvadeOpen() {
            // Compares the activity state with Open, so any other state returns false.
            return m_iMoudlePlay.LogicActivity.CheckActivityOpenState(const_nUnionInvadeActivityId) == E_UnionActivityState.Open;
        }

        /// <summary>
        /// 获取侵略者活动信息
        /// </summary>
        public CActivityInfo GetUnionInvadeActivityInfo() {
            return m_iMoudlePlay.LogicActivity.GetActivityInfo(const_nUnionInvadeActivityId);
        }

        /// <summary>
        /// 跳转地图之后打开帮派匹配结果界面
        /// </summary>
        public void OpenInvadeMatchResultWnd() {
            // Removes itself first so each ExitBossContend call opens the match result window
            // once, then passes m_aUnionMatchInfo, which is null if no 1439 end message arrived
            // since construction or the last Release.
            m_iMoudlePlay.EventChangingMapFinish -= OpenInvadeMatchResultWnd;
            UnionInvadeMatchResultLogic.Open(m_aUnionMatchInfo);
        }

        /// <summary>
        /// Removing before adding keeps at most one subscription even if this is called repeatedly.
        /// The transmit request is sent last so the handler is already in place before any map
        /// change the request triggers finishes.
        /// </summary>
        public void ExitBossContend() {
            m_iMoudlePlay.EventChangingMapFinish -= OpenInvadeMatchResultWnd;
            m_iMoudlePlay.EventChangingMapFinish += OpenInvadeMatchResultWnd;
            m_iMoudlePlay.SendTransmitToWorldMsg(-1);
        }
	}
}
