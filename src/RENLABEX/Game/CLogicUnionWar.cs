/*
 * Client logic for the union war mode. Create registers one handler per server message id, and
 * Release unregisters the same pairs. Each handler writes the message into cached state: battle
 * info, rank lists, map marks, season and join rewards, boss blood and map effects. It then either
 * raises one of the public delegate events for open windows or opens a window logic itself. Window
 * logics are built lazily by properties bound to the same CMoudlePlay. Server times are turned
 * into remaining milliseconds or CTools.TickCount-based deadlines, and Update drops expired map
 * effects each frame.
 */
#region Using

using System;
using System.Collections.Generic;
using RENLABEX.Data;
using RENLABEX.Net;
using RENLABEX.Ui;
using RENLABEX.Engine;
using LiteExtra;
using message;
using UnityEngine;

#endregion Using

namespace RENLABEX.Game
{
    /// <summary>
    ///     联盟战逻辑
    /// </summary>
    public class CLogicUnionWar : CLogicBase
    {
        #region Field

        #region NetLogic

        /// <summary>
        /// Set once by the constructor and never replaced. Every window logic, red point, notice,
        /// world query and network send in this class goes through it.
        /// </summary>
        private CMoudlePlay m_iMoudlePlay;

        #endregion NetLogic

        #region Info

        /// <summary>
        ///     联盟战战场信息
        /// </summary>
        private CUnionWarBattleInfo m_aUnionWarBattleInfo;

        /// <summary>
        /// Built lazily by UnionWarRankInfo and filled by the 1310 handler. Release calls its own
        /// Release before dropping the reference.
        /// </summary>
        private CUnionWarRankInfo m_aUnionWarRankInfo;

        /// <summary>
        ///     联盟战标记信息列表
        /// </summary>
        private List<BattleMapMarkInfo> m_ltUnionWarMapMarkInfo;

        /// <summary>
        /// Holds the type of the latest 1365 response and is reset to None in Release.
        /// </summary>
        private E_UnionWarVsRecordType m_nVsRecordType;

        /// <summary>
        /// Holds the versus list of the latest 1365 response, in reverse server order. It stays
        /// null until the first such response, so UnionWarBattleListInfos can return null.
        /// </summary>
        private List<UnionWarVSInfo> m_ltUnionWarBattleInfo;

        /// <summary>
        /// Only the 1355 handler writes it, and only when lastTime is positive. It holds an
        /// absolute CTools.TickCount deadline, not seconds.
        /// </summary>
        private int m_nUnionWarOpenTime;  //联盟战开启时间，进入界面赋值

        /// <summary>
        /// Set true by icon state 1 and false by icon state 0 in the 1374 handler. Other icon
        /// states leave it unchanged.
        /// </summary>
        private bool m_bIsShowUnionWarTip;

        /// <summary>
        /// A new object replaces it on every 1313 message. It is null until the first one arrives.
        /// </summary>
        private UnionBattleEndInfo m_aUnionBattleEndInfo;

        /// <summary>
        /// Created lazily by UnionWarSeasonRewardInfo. Its SeasonId is written by the 1383 handler
        /// and, when the object already exists, by the 1376 handler.
        /// </summary>
        private CUnionWarSeasonRewardInfos m_aUnionWarSeasonRewardInfo;

        /// <summary>
        /// Created or refreshed by 1382 type 1 and set to null by type 2, so both its property and
        /// the boss event can hand out null.
        /// </summary>
        private CUnionWarBattleBossBloodInfo m_aUnionWarBattleBossBloodInfo;

        /// <summary>
        /// Created by the 1361 or 1376 handler, whichever arrives first. It holds the top rank
        /// rows, the join count and the claimed join reward ids that RefreshJoinReward reads.
        /// </summary>
        private CUnionBattleDisplayInfo m_aUnionBattleDisplayInfos;

        /// <summary>
        /// Reused across 1367 responses and refilled in place by SetUnionInfo, so subscribers keep
        /// receiving the same instance.
        /// </summary>
        private OtherUnionInfo m_aOtherUnionInfo;

        /// <summary>
        /// Reused across 1369 responses and refilled in place by SetUnionBattleHistory.
        /// </summary>
        private UnionBattleHistory m_aUnionBattleHistory;
        #endregion Info

        #region UI

        /// <summary>
        /// Opened by the entry handler and closed and cleared unconditionally in Release.
        /// </summary>
        private UiUnionWarMainWndLogic m_uiUnionWarMainWndLogic;

        /// <summary>
        /// Opened by the 1313 handler with ECombatResult.UnionWar. Release clears it only while it
        /// is showing.
        /// </summary>
        private UiDragonVeinResultLogic m_uiUnionWarResultLogic;

        /// <summary>
        /// The first all-players 1310 response opens this window. While it is showing, later
        /// responses raise EventUnionWarDetailRankRefresh instead.
        /// </summary>
        private UiUnionWarDetailRankLogic m_uiUnionWarDetailRankLogic;

        private UiUnionWarDisplayVsRecordLogic m_uiUnionWarDisplayVsRecordLogic;

        private UiUnionWarDisplayDetailsLogic m_uiUnionWarDisplayDetailsLogic;

        private UiUnionWarSeasonRewardLogic m_uiUnionWarSeasonRewardLogic;

        /// <summary>
        /// The set-mark window logic. Marks reach the server only through
        /// SendAddBattleRoleMapMarkMsg, which sends the whole local list.
        /// </summary>
        private UiUnionWarSetMarkLogic m_uiUnionWarSetMarkLogic;

        /// <summary>
        /// Opened by the entry handler only when the entry message carries at least one leader
        /// skill.
        /// </summary>
        private UiUnionWarLeaderSkillLogic m_uiUnionWarLeaderSkillLogic;

        /// <summary>
        /// Opened by the entry handler with a callback that sends the quit-instance request.
        /// </summary>
        private UiUnionWarExitLogic m_uiUnionWarExitLogic;

        private UiUnionWarMedalTipLogic m_uiUnionWarMedalTipLogic;

        private UiUnionWarLeaderTipLogic m_uiUnionWarLeaderTipLogic;

        private UiUnionWarRankWindowLogic m_uiUnionWarRankWindowLogic;

        /// <summary>
        /// Release closes and clears it only while it is showing. Otherwise the existing object and
        /// its state are kept for the next access.
        /// </summary>
        private UiUnionWarJoinRewardLogic m_uiUnionWarJoinRewardLogic;

        #endregion UI

        #region UI_LogicEvent

        /// <summary>
        ///     联盟战阶段改变事件事件
        /// </summary>
        public DelegateUnionWarStageChange EventUnionWarStageChang;

        /// <summary>
        ///     联盟战战场积分刷新事件
        /// </summary>
        public DelegateUnionWarPointsRefresh EventUnionWarPointsRefresh;

        /// <summary>
        /// Raised by the 1315 handler for the first matching skill. It passes the skill index and
        /// its cooldown end on the TickCount clock, or 0 when there is no cooldown.
        /// </summary>
        public DelegateUnionWarLeaderSkillUsed EventUnionWarLeaderSkillUsed;

        /// <summary>
        /// Raised after every 1359 message whose list is not null, with the own union count first
        /// and the enemy count second.
        /// </summary>
        public DelegateUnionWarEnterNumChange EventUnionWarEnterNumChange;

        /// <summary>
        /// Receives the cached mark list itself, not a copy, so later in-place updates by the 1353
        /// handler show through the same reference.
        /// </summary>
        public DelegateUnionWarRefreshBattleRoleMapMark EventUnionWarRefreshBattleRoleMapMark;

        /// <summary>
        /// Raised by the 1365 handler with the cached list and the record type just stored.
        /// </summary>
        public DelegateUnionWarRefreshBattleInfo EventUnionWarRefreshBattleInfo;

        public DelegateRefreshOtherUnionInfo EventRefreshOtherUnionInfo;

        public DelegateRefreshUnionBattleHistory EventRefreshUnionBattleHistory;

        /// <summary>
        /// Raised both by the 1310 handler, while the rank window is already showing, and by
        /// SetMarkDoneAndRefreshRankListInfo after marks are merged into the rank rows.
        /// </summary>
        public DelegateUnionWarDetailRankRefresh EventUnionWarDetailRankRefresh;

        /// <summary>
        /// Raised by the 1376 handler before the join reward red point is recomputed.
        /// </summary>
        public DelegateRefreshUnionBattleDisplayInfo EventRefreshUnionBattleDisplayInfo;

        /// <summary>
        /// Raised by the 1361 handler with the live Top100RankInfoList, which the next 1361
        /// response clears and refills.
        /// </summary>
        public DelegateRefreshUnionRankInfo EventRefreshUnionRankInfo;

        /// <summary>
        /// Raised only for reward type 1 in the 1381 handler. The 1383 handler updates the same
        /// weekly info without raising it.
        /// </summary>
        public DelegateRefreshUnionWarSeasonRewardInfo EventRefreshUnionWarSeasonRewardInfo;
        /// <summary>
        /// Raised on every 1382 message whatever its type. After type 2 the argument is null, and
        /// for other types it is the unchanged previous value.
        /// </summary>
        public DelegateRefreshUnionWarBossBloodInfo EventRefreshUnionWarBossBloodInfo;
        /// <summary>
        /// Receives the winning number that the 2423 handler uses as the claimed reward id.
        /// </summary>
        public Action<int> EventJoinRewardRefresh;
        #endregion UI_LogicEvent

        #endregion Field

        #region Public API

        #region UI_LogictEevent

        /// <summary>
        /// </summary> 
        /// <param name="ownerPoint">右边（我的）盟主的积分</param>
        /// <param name="enemyPoint">左边联盟（对方）盟主的积分</param>
        public delegate void DelegateUnionWarPointsRefresh(int ownerPoint, int enemyPoint);

        /// <summary>
        ///     联盟战 阶段改变委托
        /// </summary>
        /// <param name="stage">阶段</param>
        /// <param name="EndTime"></param>
        public delegate void DelegateUnionWarStageChange(E_UnionWarBattleStage stage, int EndTime);

        /// <summary>
        /// 使用领袖技能
        /// </summary>
        /// <param name="useSkillIndex"></param>
        /// <param name="useCd"></param>
        public delegate void DelegateUnionWarLeaderSkillUsed(int useSkillIndex, int useCd);

        /// <summary>
        /// ownerNum is the count for the union whose id matches SelfUnionId; enemyNum is the last
        /// count seen for any other union.
        /// </summary>
        public delegate void DelegateUnionWarEnterNumChange(int ownerNum, int enemyNum);

        /// <summary>
        /// 联盟战标记刷新
        /// </summary>
        /// <param name="markInfos"></param>
        public delegate void DelegateUnionWarRefreshBattleRoleMapMark(List<BattleMapMarkInfo> markInfos);

        /// <summary>
        /// infos is the cached list in reverse server order; vsRecordType is the message type cast
        /// to the enum.
        /// </summary>
        public delegate void DelegateUnionWarRefreshBattleInfo(List<UnionWarVSInfo> infos, E_UnionWarVsRecordType vsRecordType);

        public delegate void DelegateRefreshOtherUnionInfo(OtherUnionInfo infos);

        public delegate void DelegateRefreshUnionBattleHistory(UnionBattleHistory infos);

        /// <summary>
        /// Carries no arguments; subscribers read the refreshed rows from UnionWarRankInfo.
        /// </summary>
        public delegate void DelegateUnionWarDetailRankRefresh();

        public delegate void DelegateRefreshUnionBattleDisplayInfo(CUnionBattleDisplayInfo infos);

        /// <summary>
        /// infos is the live Top100RankInfoList of the display info, not a copy.
        /// </summary>
        public delegate void DelegateRefreshUnionRankInfo(List<CUnionBattlePointRank> infos);

        public delegate void DelegateRefreshUnionWarSeasonRewardInfo(CUnionWarRewardInfo info);
        /// <summary>
        /// bossInfo is null after a type 2 message, so subscribers must handle null.
        /// </summary>
        public delegate void DelegateRefreshUnionWarBossBloodInfo(CUnionWarBattleBossBloodInfo bossInfo);
        #endregion UI_LogictEevent

        #endregion Public API

        #region Constructor

        /// <summary>
        /// Only stores the module. Network callbacks are registered in Create, so handlers do not
        /// run until Create has been called.
        /// </summary>
        public CLogicUnionWar(CMoudlePlay aMoudlePlay)
        {
            m_iMoudlePlay = aMoudlePlay;
        }

        #endregion Constructor

        #region Interface

        /// <summary>
        ///     当前联盟战的战场信息
        /// </summary>
        public CUnionWarBattleInfo UnionWarBattleInfo
        {
            // Builds the battle info on first read so callers never get null. Release nulls the
            // field, so the first read after Release starts from a fresh object.
            get
            {
                if (m_aUnionWarBattleInfo == null)
                {
                    m_aUnionWarBattleInfo = new CUnionWarBattleInfo();
                }
                return m_aUnionWarBattleInfo;
            }
        }

        public CUnionWarRankInfo UnionWarRankInfo
        {
            // Uses the same lazy pattern. Rank lists are reused row by row by the 1310 handler, so
            // the object kept here persists between rank responses.
            get
            {
                if (m_aUnionWarRankInfo == null)
                {
                    m_aUnionWarRankInfo = new CUnionWarRankInfo();
                }
                return m_aUnionWarRankInfo;
            }
        }

        public bool IsInUnionWar
        {
            // Reads the current world template on every call, with nothing cached here. The answer
            // follows the world as soon as it changes.
            get
            {
                // World type 12 marks the union war map.
                return m_iMoudlePlay.World.DatWorldTemplate.world_type == 12;
            }
        }

        public CMoudlePlay MoudlePlay
        {
            get { return m_iMoudlePlay; }
        }

        public List<BattleMapMarkInfo> UnionWarMapMarkInfo
        {
            // The list is reused in place: the 1353 handler overwrites rows by position, and the
            // mark merge methods read it when refreshing ranks.
            get
            {
                if (m_ltUnionWarMapMarkInfo == null)
                {
                    m_ltUnionWarMapMarkInfo = new List<BattleMapMarkInfo>();
                }
                return m_ltUnionWarMapMarkInfo;
            }
        }

        /// <summary>
        ///     当前联盟战战斗记录类型
        /// </summary>
        public E_UnionWarVsRecordType VsRecordType
        {
            // Stays at its last value until Release resets it to None.
            get
            {
                return m_nVsRecordType;
            }
        }

        public List<UnionWarVSInfo> UnionWarBattleListInfos
        {
            get
            {
                // Returns the cached reference directly, which is null before the first 1365
                // response.
                return m_ltUnionWarBattleInfo;
            }
        }

        public int UnionWarOpenTime
        {
            // To get the remaining milliseconds, subtract CTools.TickCount() from this value. It
            // is 0 before any positive 1355 countdown.
            get { return m_nUnionWarOpenTime; }
        }

        public bool IsShowUnionWarTip
        {
            // Reflects only the last 0 or 1 icon state received. Its initial value is false.
            get { return m_bIsShowUnionWarTip; }
        }

        public UnionBattleEndInfo UnionBattleEndResultInfo
        {
            // Is null until a 1313 reward message has arrived.
            get { return m_aUnionBattleEndInfo; }
        }

        /// <summary>
        /// 当前赛程Id
        /// </summary>
        private int SeasonId = -1;

        /// <summary>
        /// 当前赛程状态
        /// </summary>
        private int SeasonState = -1;

        /// <summary>
        /// Overwrites both values without checks. Passing -1 as the id makes the next
        /// GetCurUnionWarSesaonID call rescan the season config.
        /// </summary>
        public void SetCurUnionWarSeasonInfo(int _seasonid, int _seasonstate)
        {
            SeasonId = _seasonid;
            SeasonState = _seasonstate;
        }

        /// <summary>
        /// Returns through the ref parameters. When no config entry matches, both come back as -1
        /// and the config is scanned again on the next call.
        /// </summary>
        public void GetCurUnionWarSesaonID(ref int CurSeasonId, ref int CurSeasnState)
        {
            // The season is worked out from config only while nothing has set it; after a server
            // message sets SeasonId this scan is skipped.
            if (SeasonId == -1)
            {
                // Enumeration order of the config dictionary decides which entry wins when ranges
                // overlap, because the loop stops at the first match.
                foreach (var kvp in AData<UnionWarSeasonConfigData>.Dict)
                {
                    if (kvp.Value != null)
                    {
                        // Current server time in milliseconds is converted with CTools for each
                        // entry. The config strings are parsed with DateTime.Parse, which throws
                        // FormatException on text it cannot parse.
                        DateTime nowTime = CTools.ConvertIntMsDateTime(MoudlePlay.Master.CurServerTimeMS);
                        DateTime restTime = DateTime.Parse(kvp.Value.rest_end);
                        DateTime restStartTime = DateTime.Parse(kvp.Value.season_begin);
                        // A season matches when now is in [season_begin, rest_end). State 1 means
                        // before season_end, 2 means in the rest period; the first match wins.
                        if (nowTime < restTime && nowTime >= restStartTime)
                        {
                            // Example: season_begin at day 1, season_end at day 8, rest_end at day
                            // 10 and now at day 9 matches the range. Since now is not before
                            // season_end, the state is 2.
                            DateTime seasonTime = DateTime.Parse(kvp.Value.season_end);
                            SeasonState = (nowTime < seasonTime) ? 1 : 2;
                            SeasonId = kvp.Value.iId;
                            break;
                        }
                    }
                }
            }

            // Copies the cached values, so a state of -1 set by the 1383 handler is returned as
            // is, with no config scan while the id is set.
            CurSeasonId = SeasonId;
            CurSeasnState = SeasonState;
        }

        public CUnionWarSeasonRewardInfos UnionWarSeasonRewardInfo
        {
            // Created on first read so that both the 1381 and 1383 handlers can write
            // aWeekRewardInfo without null checks.
            get
            {
                if (m_aUnionWarSeasonRewardInfo == null)
                {
                    m_aUnionWarSeasonRewardInfo = new CUnionWarSeasonRewardInfos();
                }
                return m_aUnionWarSeasonRewardInfo;
            }
        }

        public CUnionWarBattleBossBloodInfo UnionWarBattleBossBloodInfo
        {
            // Not lazy: returns null before the first type 1 boss message and again after a type 2
            // message.
            get { return m_aUnionWarBattleBossBloodInfo; }
        }

        public CUnionBattleDisplayInfo UnionBattleDisplayInfos
        {
            // Not lazy: returns null until a 1361 or 1376 response has created it. Several callers
            // below check for null before using it.
            get { return m_aUnionBattleDisplayInfos; }
        }

        public UiUnionWarMainWndLogic UnionWarMainWndLogic
        {
            // Every window logic property below follows this pattern with the same MoudlePlay. A
            // property read after Release builds a new window logic if the field was cleared.
            get
            {
                if (m_uiUnionWarMainWndLogic == null)
                {
                    m_uiUnionWarMainWndLogic = new UiUnionWarMainWndLogic(MoudlePlay);
                }
                return m_uiUnionWarMainWndLogic;
            }
        }

        public UiDragonVeinResultLogic UnionWarResultLogic
        {
            get
            {
                if (m_uiUnionWarResultLogic == null)
                {
                    m_uiUnionWarResultLogic = new UiDragonVeinResultLogic(MoudlePlay);
                }
                return m_uiUnionWarResultLogic;
            }
        }

        public UiUnionWarDetailRankLogic UnionWarDetailRankLogic
        {
            get
            {
                if (m_uiUnionWarDetailRankLogic == null)
                {
                    m_uiUnionWarDetailRankLogic = new UiUnionWarDetailRankLogic(MoudlePlay);
                }
                return m_uiUnionWarDetailRankLogic;
            }
        }

        public UiUnionWarDisplayVsRecordLogic UnionWarDisplayVsRecordLogic
        {
            get
            {
                if (m_uiUnionWarDisplayVsRecordLogic == null)
                {
                    m_uiUnionWarDisplayVsRecordLogic = new UiUnionWarDisplayVsRecordLogic(MoudlePlay);
                }
                return m_uiUnionWarDisplayVsRecordLogic;
            }
        }

      

        public UiUnionWarDisplayDetailsLogic UiUnionWarDisplayDetailsLogic
        {
          get
            {
                if(m_uiUnionWarDisplayDetailsLogic == null)
                {
                    m_uiUnionWarDisplayDetailsLogic = new UiUnionWarDisplayDetailsLogic(MoudlePlay);
                }
              return m_uiUnionWarDisplayDetailsLogic;
            }
        }

        /// <summary>
        /// Release always closes and clears this one, unlike the result, rank, display and join
        /// reward windows.
        /// </summary>
        public UiUnionWarSeasonRewardLogic UnionWarSeasonRewardLogic
        {
            get
            {
                if (m_uiUnionWarSeasonRewardLogic == null)
                {
                    m_uiUnionWarSeasonRewardLogic = new UiUnionWarSeasonRewardLogic(MoudlePlay);
                }
                return m_uiUnionWarSeasonRewardLogic;
            }

        }

        public UiUnionWarSetMarkLogic UnionWarSetMarkLogic
        {
            get
            {
                if (m_uiUnionWarSetMarkLogic == null)
                {
                    m_uiUnionWarSetMarkLogic = new UiUnionWarSetMarkLogic(MoudlePlay);
                }
                return m_uiUnionWarSetMarkLogic;
            }
        }

        public UiUnionWarLeaderSkillLogic UnionWarLeaderSkillLogic
        {
            get
            {
                if (m_uiUnionWarLeaderSkillLogic == null)
                {
                    m_uiUnionWarLeaderSkillLogic = new UiUnionWarLeaderSkillLogic(MoudlePlay);
                }
                return m_uiUnionWarLeaderSkillLogic;
            }
        }

        public UiUnionWarExitLogic UnionWarExitLogic
        {
            get
            {
                if (m_uiUnionWarExitLogic == null)
                {
                    m_uiUnionWarExitLogic = new UiUnionWarExitLogic(MoudlePlay);
                }
                return m_uiUnionWarExitLogic;
            }
        }

        public UiUnionWarMedalTipLogic UnionWarMedalTipLogic
        {
            get
            {
                if (m_uiUnionWarMedalTipLogic == null)
                {
                    m_uiUnionWarMedalTipLogic = new UiUnionWarMedalTipLogic(MoudlePlay);
                }
                return m_uiUnionWarMedalTipLogic;
            }
        }

        public UiUnionWarLeaderTipLogic UnionWarLeaderTipLogic
        {
            get
            {
                if (m_uiUnionWarLeaderTipLogic == null)
                {
                    m_uiUnionWarLeaderTipLogic = new UiUnionWarLeaderTipLogic(MoudlePlay);
                }
                return m_uiUnionWarLeaderTipLogic;
            }
        }

        public UiUnionWarRankWindowLogic UnionWarRankWindowLogic
        {
            get
            {
                if (m_uiUnionWarRankWindowLogic == null)
                {
                    m_uiUnionWarRankWindowLogic = new UiUnionWarRankWindowLogic(MoudlePlay);
                }
                return m_uiUnionWarRankWindowLogic;
            }
        }

        /// <summary>
        /// Created on the first entry message and reused afterwards. It is opened on every entry.
        /// </summary>
        private UiUnionBattlefieldRuleWindowLogic ruleWindowLogic;

        public UiUnionWarJoinRewardLogic UnionWarJoinRewardLogic
        {
            // Release clears this one only while it is showing, so a hidden instance keeps its
            // state across Release.
            get
            {
                if (m_uiUnionWarJoinRewardLogic == null)
                {
                    m_uiUnionWarJoinRewardLogic = new UiUnionWarJoinRewardLogic(MoudlePlay);
                }
                return m_uiUnionWarJoinRewardLogic;
            }

        }
        #endregion Interface

        #region Process

        /// <summary>
        /// Each handler is registered under its message id. The same pairs are removed in Release,
        /// so any message added here also needs its matching unregister there. base.Create runs
        /// after all registrations.
        /// </summary>
        public override void Create()
        {
            ATPackage.Instance.RegistResponseCallback<SEnterUnionBattleMsg1312>(1312, HandleUnionWarEnterMsg);
            ATPackage.Instance.RegistResponseCallback<SUpdateUnionBattleStateMsg1311>(1311, HandleUnionWarStageMsg);
            ATPackage.Instance.RegistResponseCallback<SDemonTowerKillList1310>(1310, HandleUnionWarRankListMsg);
            ATPackage.Instance.RegistResponseCallback<SUpdateUnionBattlePointMsg1308>(1308, HandleRefereshUnionWarVsPointsMsg);
            ATPackage.Instance.RegistResponseCallback<SEndUnionBattleRewardMsg1313>(1313, HandleUnionWarRewardMsg);
            ATPackage.Instance.RegistResponseCallback<SUnionLeaderUseBattleSkillResultMsg1315>(1315, HandleLeaderUseBattleSkillResultMsg);

            ATPackage.Instance.RegistResponseCallback<SUpdateUnionBattleEnterNumMsg1359>(1359, HandleRefreshUnionBattleEnterNumMsg);
            ATPackage.Instance.RegistResponseCallback<SUpdateBattleRoleMapMarkMsg1353>(1353, HandleRefreshBattleRoleMapMarkMsg);
            ATPackage.Instance.RegistResponseCallback<SUnionWarUpdateSignMsg1355>(1355, HandleRefreshTimePushMsg);
            ATPackage.Instance.RegistResponseCallback<SReponseUnionBattlePointRankResultMsg1361>(1361, HandleBattlePointRankResultMsg);
            ATPackage.Instance.RegistResponseCallback<SReponseUnionBattleRolePointRankResultMsg1363>(1363, HandleUnionBattleRolePointRankResultMsg);

            ATPackage.Instance.RegistResponseCallback<SReponseUnionBattleCreateResultMsg1365>(1365, HandleUnionBattleInfoResultMsg);
            ATPackage.Instance.RegistResponseCallback<SResponseOtherUnionResultInfoMsg1367>(1367, HandleResponseOtherUnionResultInfoMsg);
            ATPackage.Instance.RegistResponseCallback<SResponseUnionBattleHistoryMsg1369>(1369, HandleResponseUnionBattleHistoryMsg);



            ATPackage.Instance.RegistResponseCallback<SUnionBattleIconStateMsg1374>(1374, HandleUnionBattleIconStateMsg);
            ATPackage.Instance.RegistResponseCallback<SResponseUnionBattleInfoResultMsg1376>(1376, HandleResponseUnionBattleInfoResultMsg);
            ATPackage.Instance.RegistResponseCallback<SUnionBattleKeySpriteBornMsg1349>(1349, HandleUnionImportantSpriteBornMsg);
            ATPackage.Instance.RegistResponseCallback<SUpdateUnionWarSeasonRewardMsg1381>(1381, HandleUpdateUnionWarSeasonRewardMsg);
            // BOSS专用
            ATPackage.Instance.RegistResponseCallback<BChangeToMonsterUpdateInfoMsg1382>(1382, HandleChangeToMonsterUpdateInfoMsg);
            ATPackage.Instance.RegistResponseCallback<SSendUnionWarSeasonInfoMsg1383>(1383, HandleUnionWarSeasonInfoMsg);
            ATPackage.Instance.RegistResponseCallback<BUnionBattleSendAdvertMsg1443>(1443, HandleUnionBattleShowAdvertMsg);
            ATPackage.Instance.RegistResponseCallback<SGetUnionBattleRewardResultMsg2423>(2423, HandleSGetUnionBattleRewardResultMsg2423);
            ATPackage.Instance.RegistResponseCallback<SSendUnionBattleRewardRedPointMsg2424>(2424, HandleSSendUnionBattleRewardRedPointMsg2424);
            base.Create();
        }

        /// <summary>
        /// Handlers are removed first, so messages arriving afterwards no longer reach this object
        /// while its state is being cleared.
        /// </summary>
        public override void Release()
        {
            //移除网络回调
            ATPackage.Instance.UnregistResponseCallBack<SEnterUnionBattleMsg1312>(1312, HandleUnionWarEnterMsg);
            ATPackage.Instance.UnregistResponseCallBack<SUpdateUnionBattleStateMsg1311>(1311, HandleUnionWarStageMsg);
            ATPackage.Instance.UnregistResponseCallBack<SDemonTowerKillList1310>(1310, HandleUnionWarRankListMsg);
            ATPackage.Instance.UnregistResponseCallBack<SUpdateUnionBattlePointMsg1308>(1308, HandleRefereshUnionWarVsPointsMsg);
            ATPackage.Instance.UnregistResponseCallBack<SEndUnionBattleRewardMsg1313>(1313, HandleUnionWarRewardMsg);
            ATPackage.Instance.UnregistResponseCallBack<SUnionLeaderUseBattleSkillResultMsg1315>(1315, HandleLeaderUseBattleSkillResultMsg);

            ATPackage.Instance.UnregistResponseCallBack<SUpdateUnionBattleEnterNumMsg1359>(1359, HandleRefreshUnionBattleEnterNumMsg);
            ATPackage.Instance.UnregistResponseCallBack<SUpdateBattleRoleMapMarkMsg1353>(1353, HandleRefreshBattleRoleMapMarkMsg);
            ATPackage.Instance.UnregistResponseCallBack<SUnionWarUpdateSignMsg1355>(1355, HandleRefreshTimePushMsg);
            ATPackage.Instance.UnregistResponseCallBack<SReponseUnionBattlePointRankResultMsg1361>(1361, HandleBattlePointRankResultMsg);
            ATPackage.Instance.UnregistResponseCallBack<SReponseUnionBattleRolePointRankResultMsg1363>(1363, HandleUnionBattleRolePointRankResultMsg);

            ATPackage.Instance.UnregistResponseCallBack<SReponseUnionBattleCreateResultMsg1365>(1365, HandleUnionBattleInfoResultMsg);
            ATPackage.Instance.UnregistResponseCallBack<SResponseOtherUnionResultInfoMsg1367>(1367, HandleResponseOtherUnionResultInfoMsg);
            ATPackage.Instance.UnregistResponseCallBack<SResponseUnionBattleHistoryMsg1369>(1369, HandleResponseUnionBattleHistoryMsg);



            ATPackage.Instance.UnregistResponseCallBack<SUnionBattleIconStateMsg1374>(1374, HandleUnionBattleIconStateMsg);
            ATPackage.Instance.UnregistResponseCallBack<SResponseUnionBattleInfoResultMsg1376>(1376, HandleResponseUnionBattleInfoResultMsg);
            ATPackage.Instance.UnregistResponseCallBack<SUnionBattleKeySpriteBornMsg1349>(1349, HandleUnionImportantSpriteBornMsg);
            ATPackage.Instance.UnregistResponseCallBack<SUpdateUnionWarSeasonRewardMsg1381>(1381, HandleUpdateUnionWarSeasonRewardMsg);
            ATPackage.Instance.UnregistResponseCallBack<BChangeToMonsterUpdateInfoMsg1382>(1382, HandleChangeToMonsterUpdateInfoMsg);

            ATPackage.Instance.UnregistResponseCallBack<SSendUnionWarSeasonInfoMsg1383>(1383, HandleUnionWarSeasonInfoMsg);
            ATPackage.Instance.UnregistResponseCallBack<BUnionBattleSendAdvertMsg1443>(1443, HandleUnionBattleShowAdvertMsg);
            ATPackage.Instance.UnregistResponseCallBack<SGetUnionBattleRewardResultMsg2423>(2423, HandleSGetUnionBattleRewardResultMsg2423);
            ATPackage.Instance.UnregistResponseCallBack<SSendUnionBattleRewardRedPointMsg2424>(2424, HandleSSendUnionBattleRewardRedPointMsg2424);
            // Window logics are dropped after base release. Some are closed only if showing and
            // otherwise kept with their cached state; the rest are always closed and cleared.
            base.Release();

            //先置为无，不然之前的数据会残留
            m_nVsRecordType = E_UnionWarVsRecordType.None;
            // The main window is closed and dropped unconditionally, whether or not it is showing.
            if (m_uiUnionWarMainWndLogic != null)
            {
                m_uiUnionWarMainWndLogic.Close();
                m_uiUnionWarMainWndLogic = null;
            }
            if (m_uiUnionWarResultLogic != null && m_uiUnionWarResultLogic.IsShowing)
            {
                m_uiUnionWarResultLogic.Close();
                m_uiUnionWarResultLogic = null;
            }
            if (m_uiUnionWarDetailRankLogic != null && m_uiUnionWarDetailRankLogic.IsShowing)
            {
                m_uiUnionWarDetailRankLogic.Close();
                m_uiUnionWarDetailRankLogic = null;
            }
            if (m_uiUnionWarDisplayVsRecordLogic != null && m_uiUnionWarDisplayVsRecordLogic.IsShowing)
            {
                m_uiUnionWarDisplayVsRecordLogic.Close();
                m_uiUnionWarDisplayVsRecordLogic = null;
            }
            if (m_uiUnionWarDisplayDetailsLogic != null && m_uiUnionWarDisplayDetailsLogic.IsShowing)
            {
                m_uiUnionWarDisplayDetailsLogic.Close();
                m_uiUnionWarDisplayDetailsLogic = null;
            }
            if(m_uiUnionWarJoinRewardLogic != null && m_uiUnionWarJoinRewardLogic.IsShowing)
            {
                m_uiUnionWarJoinRewardLogic.Close();
                m_uiUnionWarJoinRewardLogic = null;
            }
            if (m_uiUnionWarSeasonRewardLogic != null)
            {
                m_uiUnionWarSeasonRewardLogic.Close();
                m_uiUnionWarSeasonRewardLogic = null;
            }
            if (m_uiUnionWarSetMarkLogic != null)
            {
                m_uiUnionWarSetMarkLogic.Close();
                m_uiUnionWarSetMarkLogic = null;
            }
            if (m_uiUnionWarLeaderSkillLogic != null)
            {
                m_uiUnionWarLeaderSkillLogic.Close();
                m_uiUnionWarLeaderSkillLogic = null;
            }
            if (m_uiUnionWarExitLogic != null)
            {
                m_uiUnionWarExitLogic.Close();
                m_uiUnionWarExitLogic = null;
            }
            if (m_uiUnionWarMedalTipLogic != null)
            {
                m_uiUnionWarMedalTipLogic.Close();
                m_uiUnionWarMedalTipLogic = null;
            }
            if (m_uiUnionWarLeaderTipLogic != null)
            {
                m_uiUnionWarLeaderTipLogic.Close();
                m_uiUnionWarLeaderTipLogic = null;
            }
            if (m_uiUnionWarRankWindowLogic != null)
            {
                m_uiUnionWarRankWindowLogic.Close();
                m_uiUnionWarRankWindowLogic = null;
            }
            // These fields are simply nulled. The lazy properties rebuild empty objects on the
            // next read, while the non-lazy ones stay null until a message fills them.
            m_ltUnionWarMapMarkInfo = null;
            m_aUnionWarBattleInfo = null;
            // Rank info is released before the reference is dropped so its lists are freed too.
            if (m_aUnionWarRankInfo != null)
            {
                m_aUnionWarRankInfo.Release();
            }
            m_aUnionWarRankInfo = null;
            m_aUnionWarSeasonRewardInfo = null;
            m_aUnionWarBattleBossBloodInfo = null;
            m_aUnionBattleDisplayInfos = null;
        }

        // 打开联盟战入口窗口
        void UnionWarCallBack()
        {
            // Passed as the click callback of the notices added by the 1355 and 1374 handlers.
            m_iMoudlePlay.OpenUiForType(E_UIForType.UI_UnionWar);
        }
        /// <summary>
        ///     连枝战积分变化消息
        /// </summary>
        /// <param name="msg"></param>
        private void HandleRefereshUnionWarVsPointsMsg(SUpdateUnionBattlePointMsg1308 msg)
        {
            // Points are stored as raw values, and the event receives the message values, not the
            // stored ones.
            if (m_aUnionWarBattleInfo == null) m_aUnionWarBattleInfo = new CUnionWarBattleInfo();
            m_aUnionWarBattleInfo.OwnerBattlePoint = msg.ownerPoint;
            m_aUnionWarBattleInfo.EnemyBattlePoint = msg.enemyPoint;
            if (EventUnionWarPointsRefresh != null)
            {
                EventUnionWarPointsRefresh(msg.ownerPoint, msg.enemyPoint);
            }
        }

        private void HandleUnionWarRankListMsg(SDemonTowerKillList1310 msg)
        {
            // Only the all-players list with listType 0 is handled; other combinations are
            // ignored.
            if (msg.isAll == 1 && msg.listType == 0)//全部联盟
            {
                // The self row is created once and then refreshed in place. A message without
                // myself keeps the previous self row.
                if (msg.myself != null)
                {
                    if (UnionWarRankInfo.SelfRankInfoInBothUnion == null)
                    {
                        UnionWarRankInfo.SelfRankInfoInBothUnion = new CUnionWarPlayerRankInfo(msg.myself);
                    }
                    else
                    {
                        UnionWarRankInfo.SelfRankInfoInBothUnion.SetUp(msg.myself);
                    }
                }
                // Rows are reused by index and SetUp in place, and the lists are trimmed
                // afterwards, so the cached objects survive between refreshes and the list length
                // always ends up matching this message.
                int size = msg.killInfos.Count;
                int pos = 0;//自己的联盟
                // Row objects at each index are kept and updated with SetUp, so any window holding
                // a row reference sees the new data.
                for (int index = 0; index < size; index++)
                {
                    if (UnionWarRankInfo.UnionWarAllPlayerRankInfos.Count <= index)
                    {
                        UnionWarRankInfo.UnionWarAllPlayerRankInfos.Add(new CUnionWarPlayerRankInfo(msg.killInfos[index]));
                    }
                    else
                    {
                        UnionWarRankInfo.UnionWarAllPlayerRankInfos[index].SetUp(msg.killInfos[index]);
                    }

                    // Compares against SelfUnionId, which is written by the 1312 entry message.
                    // The own-union list therefore depends on entry having been handled first.
                    if (msg.killInfos[index].unionId == UnionWarBattleInfo.SelfUnionId)
                    {
                        if (UnionWarRankInfo.UnionWarSelfUnionPlayerRankInfos.Count <= pos)
                        {
                            UnionWarRankInfo.UnionWarSelfUnionPlayerRankInfos.Add(new CUnionWarPlayerRankInfo(msg.killInfos[index]));
                        }
                        else
                        {
                            UnionWarRankInfo.UnionWarSelfUnionPlayerRankInfos[pos].SetUp(msg.killInfos[index]);
                        }
                        // pos counts rows for the player's own union, so after the increment it is
                        // the player's 1-based rank inside that union.
                        pos++;  
                        // Example: rows with unions A, B, A, own union A, and the player on the
                        // third row. pos becomes 1, then 2 at the third row, so
                        // SelfRankInSelfUnion is 2.
                        if (msg.killInfos[index].roleId == m_iMoudlePlay.World.Self.SpriteId)//我在自己联盟的排名
                        {
                            // When the player is not in the list, SelfRankInSelfUnion keeps the
                            // value from an earlier response.
                            UnionWarRankInfo.SelfRankInSelfUnion = pos;
                        }
                    }
                }
                // Trailing rows from an earlier, longer list are removed from the end so later
                // indices stay valid during removal.
                int tempCount = UnionWarRankInfo.UnionWarAllPlayerRankInfos.Count;
                if (tempCount > size)
                {
                    for (int index = tempCount - 1; index >= size; index--)
                    {
                        UnionWarRankInfo.UnionWarAllPlayerRankInfos.RemoveAt(index);
                    }
                }
                int tempCount1 = UnionWarRankInfo.UnionWarSelfUnionPlayerRankInfos.Count;
                if (tempCount1 > pos)
                {
                    for (int index = tempCount1 - 1; index >= pos; index--)
                    {
                        UnionWarRankInfo.UnionWarSelfUnionPlayerRankInfos.RemoveAt(index);
                    }
                }
               

                // The first response opens the rank window; later ones only raise the refresh
                // event so the open window redraws.
                if (!UnionWarDetailRankLogic.IsShowing)
                {
                    UnionWarDetailRankLogic.Open(false);
                }
                else
                {
                    if (EventUnionWarDetailRankRefresh != null)
                    {
                        EventUnionWarDetailRankRefresh();
                    }
                }
            }
        }

        /// <summary>
        /// 联盟战阶段信息返回消息  (开始页面显示)
        /// </summary>
        /// <param name="msg"></param>
        private void HandleUnionWarStageMsg(SUpdateUnionBattleStateMsg1311 msg)
        {
            // The battle info is created on demand, so a stage message arriving before entry still
            // has somewhere to be stored.
            if (m_aUnionWarBattleInfo == null) m_aUnionWarBattleInfo = new CUnionWarBattleInfo();
            //联盟战 state_type 0 , 1 , 2 ,
            ////  stateEndTime 为该状态的结束时间  i, 应当是服务器该状态的结束时间，不必自己再计算. CUnionWarBattleInfo
            ///结构体里面stageEndtime 为传入进来的多少时间之后结束
            m_aUnionWarBattleInfo.Stage = (E_UnionWarBattleStage)msg.battleState;
            // StageEndTime is stored as milliseconds remaining, not as an absolute time: server
            // end time minus current server time. Example: end 1,000,500 ms, now 1,000,000 ms
            // gives 500. It goes stale as time passes and is negative if the message arrives late.
            m_aUnionWarBattleInfo.StageEndTime = (int)(msg.stateEndTime - m_iMoudlePlay.Master.CurServerTimeMS);

            if (EventUnionWarStageChang != null)
            {
                // Subscribers receive the remaining milliseconds computed above, not the server's
                // absolute end time.
                EventUnionWarStageChang(m_aUnionWarBattleInfo.Stage, m_aUnionWarBattleInfo.StageEndTime);
            }
        }

        /// <summary>
        /// 联盟战进入消息返回
        /// </summary>
        /// <param name="msg"></param>
        private void HandleUnionWarEnterMsg(SEnterUnionBattleMsg1312 msg)
        {
            if (m_aUnionWarBattleInfo == null) m_aUnionWarBattleInfo = new CUnionWarBattleInfo();
            // This id is what the 1310 rank handler and the 1359 count handler compare union ids
            // with.
            m_aUnionWarBattleInfo.SelfUnionId = msg.ownerUnionId;
            // BattleEndTime is converted to the local tick clock: remaining server milliseconds
            // plus CTools.TickCount(). Example: 60,000 ms left at tick 5,000 gives 65,000, which
            // can be compared directly with later TickCount() values.
            m_aUnionWarBattleInfo.BattleEndTime = (int)(msg.battleEndTime - m_iMoudlePlay.Master.CurServerTimeMS) + CTools.TickCount();
            ///与上一个个区别是 战场结束时间直接用的 状态结束时间 , 该时间应当由服务器给出，不必自行再计算 , 
            ///与界面显示的battleOverTime有区分， 两个是完全不同的时间
            m_aUnionWarBattleInfo.OwnerBattlePoint = msg.ownerPoint;
            m_aUnionWarBattleInfo.EnemyBattlePoint = msg.enemyPoint;
            m_aUnionWarBattleInfo.OwnerUnionName = msg.ownerUnionName;
            m_aUnionWarBattleInfo.EnemyUnionName = msg.enemyUnionName;
            // When the message carries no skill list, the skills stored from an earlier entry are
            // left unchanged.
            if (msg.leaderSkill != null)
            {
                if (m_aUnionWarBattleInfo.UnionWarLeaderSkillsInfo == null)
                {
                    m_aUnionWarBattleInfo.UnionWarLeaderSkillsInfo = new List<CUnionWarLeaderSkillItemInfo>();
                }
                else
                {
                    // The list is cleared rather than replaced, so any holder of the list
                    // reference sees the new skills.
                    m_aUnionWarBattleInfo.UnionWarLeaderSkillsInfo.Clear();
                }
                int size = msg.leaderSkill.Count;
                for (int index = 0; index < size; index++)
                {
                    CUnionWarLeaderSkillItemInfo skillItemInfo = new CUnionWarLeaderSkillItemInfo();
                    if (msg.leaderSkill[index].useCd != 0)
                    {
                        // useCd is in server seconds while the stored value is on the millisecond
                        // tick clock: (useCd - now seconds) * 1000 + tick. Example: useCd 130, now
                        // 100, tick 5,000 gives 35,000. A useCd of 0 means no cooldown and stores
                        // 0.
                        skillItemInfo.SetUp(msg.leaderSkill[index].skillIndex, (msg.leaderSkill[index].useCd - (int)MoudlePlay.Master.CurServerTime) * 1000 + CTools.TickCount());
                    }
                    else
                    {
                        skillItemInfo.SetUp(msg.leaderSkill[index].skillIndex, 0);
                    }
                    m_aUnionWarBattleInfo.UnionWarLeaderSkillsInfo.Add(skillItemInfo);
                }
            }
            //打开主界面
            UnionWarMainWndLogic.SetEnterStageTime((int)(msg.battleBeginTime - m_iMoudlePlay.Master.CurServerTimeMS));
            UnionWarMainWndLogic.Open();
            //退出界面
            UnionWarExitLogic.Open(0, () =>
            {
                //退出副本
                m_iMoudlePlay.InstanceLogic.SendQuitInstanceMsg();
            });
            // The leader skill and tip windows open only when the entry message lists at least one
            // skill.
            if (m_aUnionWarBattleInfo.UnionWarLeaderSkillsInfo.Count > 0)
            {
                if (!UnionWarLeaderSkillLogic.IsShowing)
                {
                    UnionWarLeaderSkillLogic.Open();
                }

                if (!UnionWarLeaderTipLogic.IsShowing)
                {
                    UnionWarLeaderTipLogic.Open();
                }
            }
            // The small map detail view opens only when the module has a small map.
            if(m_iMoudlePlay.UISmallMap != null)
            {
                m_iMoudlePlay.UISmallMap.OpenDetial();
            }
            if(ruleWindowLogic == null)
            {
                ruleWindowLogic = new UiUnionBattlefieldRuleWindowLogic(m_iMoudlePlay);
            }
            // The rule window opens on every entry, including re-entries, without checking whether
            // it is already showing.
            ruleWindowLogic.Open();
            // isOpenBalance of 1 also shows a record notice.
            if(msg.isOpenBalance == 1)
            {
                RecordNoticeClass noticeClass = new RecordNoticeClass();
                noticeClass.m_RecordNotice = RecordNotice.Message;
                noticeClass.m_strContent = CTools.GetTextByStrID(90161570);
                MoudlePlay.InstanceRecordNoticeLogic.Open(noticeClass);
            }

            // Joins the union chat room once the battle screens are open.
            m_iMoudlePlay.SocialLogic.JoinCurrUnionRoom();
        }

        private void HandleUnionWarRewardMsg(SEndUnionBattleRewardMsg1313 msg)
        {
            // The end info is rebuilt from each reward message and exposed through
            // UnionBattleEndResultInfo.
            m_aUnionBattleEndInfo = new UnionBattleEndInfo(msg);

            if (m_aUnionWarBattleInfo == null) m_aUnionWarBattleInfo = new CUnionWarBattleInfo();

            // A winUnionId of -1 means a draw; any other id is compared with the player's own
            // union to pick win or lose.
            if (msg.winUnionId == -1)
            {
                m_aUnionWarBattleInfo.IsUnionWarWin = E_Result.Deuce;
            }
            else
            {
                // The winner is compared with LogicUnion's player union id, not with SelfUnionId
                // from the entry message.
                m_aUnionWarBattleInfo.IsUnionWarWin = (msg.winUnionId == m_iMoudlePlay.LogicUnion.playerUnionInfo.UnionId) ? E_Result.Win : E_Result.Lose;
            }
            if (m_uiUnionWarResultLogic == null)
            {
                // The result window logic is created here directly rather than through the lazy
                // property, with the same outcome.
                m_uiUnionWarResultLogic = new UiDragonVeinResultLogic(m_iMoudlePlay);
            }
            // The result window is always opened, with the union-war result kind and the value 20.
            m_uiUnionWarResultLogic.Open(ECombatResult.UnionWar, 20);
        }

        private void HandleLeaderUseBattleSkillResultMsg(SUnionLeaderUseBattleSkillResultMsg1315 msg)
        {
            // This reads m_aUnionWarBattleInfo directly, so it relies on an earlier handler having
            // created it.
            if (m_aUnionWarBattleInfo.UnionWarLeaderSkillsInfo == null)
            {
                m_aUnionWarBattleInfo.UnionWarLeaderSkillsInfo = new List<CUnionWarLeaderSkillItemInfo>();
            }
            int size = m_aUnionWarBattleInfo.UnionWarLeaderSkillsInfo.Count;
            for (int index = 0; index < size; index++)
            {
                // Only the first skill with a matching index is updated and reported; a result
                // whose index is not known leaves everything unchanged.
                if (m_aUnionWarBattleInfo.UnionWarLeaderSkillsInfo[index].UseIndex == msg.useIndex)
                {
                    if (msg.useCd != 0)
                    {
                        // Uses the same seconds-to-tick conversion as on entry, so the cooldown
                        // compares against CTools.TickCount() the same way.
                        m_aUnionWarBattleInfo.UnionWarLeaderSkillsInfo[index].SetUp(msg.useIndex, (msg.useCd - (int)MoudlePlay.Master.CurServerTime) * 1000 + CTools.TickCount());
                    }
                    else
                    {
                        m_aUnionWarBattleInfo.UnionWarLeaderSkillsInfo[index].SetUp(msg.useIndex, 0);
                    }
                    if (EventUnionWarLeaderSkillUsed != null)
                    {
                        EventUnionWarLeaderSkillUsed(m_aUnionWarBattleInfo.UnionWarLeaderSkillsInfo[index].UseIndex, m_aUnionWarBattleInfo.UnionWarLeaderSkillsInfo[index].UseCd);
                    }
                    break;
                }
            }
        }

        private void HandleRefreshUnionBattleEnterNumMsg(SUpdateUnionBattleEnterNumMsg1359 msg)
        {
            // The battle info is created before the null check, so a message with no list still
            // leaves an empty battle info behind but raises no event.
            if (m_aUnionWarBattleInfo == null) m_aUnionWarBattleInfo = new CUnionWarBattleInfo();
            if (msg.enterNum == null) return;
            int size = msg.enterNum.Count;
            for (int index = 0; index < size; index++)
            {
                if (msg.enterNum[index] != null)
                {
                    // Any entry that is not the player's union counts as the enemy, so with more
                    // than two entries the last non-own one wins.
                    if (msg.enterNum[index].unionId == m_aUnionWarBattleInfo.SelfUnionId)
                    {
                        m_aUnionWarBattleInfo.OwnerBattleEnterNum = msg.enterNum[index].unionEnterNum;
                    }
                    else
                    {
                        m_aUnionWarBattleInfo.EnemyBattleEnterNum = msg.enterNum[index].unionEnterNum;
                    }
                }
            }
            if (EventUnionWarEnterNumChange != null)
            {
                EventUnionWarEnterNumChange(m_aUnionWarBattleInfo.OwnerBattleEnterNum, m_aUnionWarBattleInfo.EnemyBattleEnterNum);
            }
        }

        private void HandleRefreshBattleRoleMapMarkMsg(SUpdateBattleRoleMapMarkMsg1353 Msg)
        {
            // Marks are written by position, reusing existing objects. Entries beyond the new
            // count are removed afterwards.
            for (int i = 0; i < Msg.markInfo.Count; i++)
            {
                message.BattleMapMarkInfo info = Msg.markInfo[i];
                if (UnionWarMapMarkInfo.Count <= i)
                {
                    BattleMapMarkInfo tempInfo = new BattleMapMarkInfo();
                    tempInfo.SetBattleMapMarkInfo(info.roleId, info.markIndex);
                    UnionWarMapMarkInfo.Add(tempInfo);
                }
                else
                {
                    UnionWarMapMarkInfo[i].SetBattleMapMarkInfo(info.roleId, info.markIndex);
                }
            }
            if (UnionWarMapMarkInfo.Count > Msg.markInfo.Count)
            {
                UnionWarMapMarkInfo.RemoveRange(Msg.markInfo.Count, UnionWarMapMarkInfo.Count - Msg.markInfo.Count);
            }
            if (EventUnionWarRefreshBattleRoleMapMark != null)
            {
                // Subscribers receive the cached list after trimming, so its count equals the
                // message count.
                EventUnionWarRefreshBattleRoleMapMark(UnionWarMapMarkInfo);
            }
        }

        private void HandleRefreshTimePushMsg(SUnionWarUpdateSignMsg1355 Msg)
        {
            // Match type 14 gets its own prompts and its own enter request, then returns so the
            // regular open-time notice below is not touched.
            if (Msg.matchType == 14)
            {
                if (Msg.lastTime > 0)
                {
                    MoudlePlay.UiMessageBoxLogic.OpenSingleBtnBox(90096057, CTools.GetTextByStrID(90173828), 90090046, null, true, true);
                }
                else
                {
                    // With no time left, the box's button calls
                    // SendCPlayerEnterUnionBattleTowerMsg2250 on LogicNewUnionWar, not this
                    // class's enter request.
                    MoudlePlay.UiMessageBoxLogic.OpenSingleBtnBox(90096057, CTools.GetTextByStrID(90173829), 90090046, MoudlePlay.LogicNewUnionWar.SendCPlayerEnterUnionBattleTowerMsg2250, true, true);
                }
                return;
            }
            if (Msg.lastTime > 0)
            {
                // lastTime is in seconds and is turned into an absolute tick: 30 s at tick 5,000
                // gives 35,000. The notice itself gets the raw seconds.
                m_nUnionWarOpenTime = Msg.lastTime * 1000 + CTools.TickCount();
                // Both union war notices are removed before the open notice is re-added, so only
                // one countdown notice with the new time remains.
                MoudlePlay.UiMainNoticeLogic.RemoveNotice(NoticType.Union_UnionWarTip);
                MoudlePlay.UiMainNoticeLogic.RemoveNotice(NoticType.Union_UnionWarOpen);
                MoudlePlay.UiMainNoticeLogic.AddNotice(NoticType.Union_UnionWarOpen, UnionWarCallBack, false, Msg.lastTime);
                MoudlePlay.UiMessageBoxLogic.OpenSingleBtnBox(90096057, CTools.GetTextByStrID(90099992), 90090046, null, true, true);
            }
            else
            {
                // With lastTime zero or below, the box's button calls
                // SendPlayerEnterUnionBattleMsg, which may first ask about graphics.
                // m_nUnionWarOpenTime is left unchanged in this case.
                MoudlePlay.UiMessageBoxLogic.OpenSingleBtnBox(90096057, CTools.GetTextByStrID(90099993), 90090046, SendPlayerEnterUnionBattleMsg, true, true);
            }
        }

        private void HandleBattlePointRankResultMsg(SReponseUnionBattlePointRankResultMsg1361 Msg)
        {
           // The display info is created on demand. The 1376 handler fills other parts of the same
           // object.
           if(m_aUnionBattleDisplayInfos == null) m_aUnionBattleDisplayInfos = new CUnionBattleDisplayInfo();
            int ltRankCount = Msg.rankInfo.Count;
            m_aUnionBattleDisplayInfos.Top100RankInfoList.Clear();
            for (int i = 0; i < ltRankCount; i++)
            {
                CUnionBattlePointRank aUnionBattleInfo = new CUnionBattlePointRank(Msg.rankInfo[i]);
                // The list is cleared first, so it holds only the rows of the latest response.
                m_aUnionBattleDisplayInfos.Top100RankInfoList.Add(aUnionBattleInfo);
            }
           if(EventRefreshUnionRankInfo != null)
            {
                EventRefreshUnionRankInfo(m_aUnionBattleDisplayInfos.Top100RankInfoList);
            }
        }

        

        private void HandleUnionBattleRolePointRankResultMsg(SReponseUnionBattleRolePointRankResultMsg1363 Msg)
        {
        }

        private void HandleUnionBattleInfoResultMsg(SReponseUnionBattleCreateResultMsg1365 Msg)
        {
            // The list is created on first use. Afterwards the same list object is cleared and
            // refilled, so event subscribers keep a stable reference.
            if (m_ltUnionWarBattleInfo == null)
            {
                m_ltUnionWarBattleInfo = new List<UnionWarVSInfo>();
            }
            // Cleared before refilling so the list holds only the latest response.
            m_ltUnionWarBattleInfo.Clear();
            // The server list is walked backwards, so the stored list is in reverse server order.
            for (int i = Msg.unionBattleList.Count - 1; i >= 0; i--)
            {
                UnionWarVSInfo aUnionWarBattleInfo = new UnionWarVSInfo(Msg.unionBattleList[i]);
                m_ltUnionWarBattleInfo.Add(aUnionWarBattleInfo);
            }
            // The record type is stored after the list is filled, and both go to the event
            // together.
            m_nVsRecordType = (E_UnionWarVsRecordType)Msg.type;
            if (EventUnionWarRefreshBattleInfo != null)
            {
                EventUnionWarRefreshBattleInfo(m_ltUnionWarBattleInfo, m_nVsRecordType);
            }
        }

        private void HandleResponseOtherUnionResultInfoMsg(SResponseOtherUnionResultInfoMsg1367 msg)
        {
            if (m_aOtherUnionInfo == null)
            {
                m_aOtherUnionInfo = new OtherUnionInfo();
            }
            // The same instance is refilled in place, so earlier event receivers see the new data.
            m_aOtherUnionInfo.SetUnionInfo(msg);
            if (EventRefreshOtherUnionInfo != null)
            {
                EventRefreshOtherUnionInfo(m_aOtherUnionInfo);
            }
        }


        private void HandleResponseUnionBattleHistoryMsg(SResponseUnionBattleHistoryMsg1369 msg)
        {
            if (m_aUnionBattleHistory == null)
            {
                m_aUnionBattleHistory = new UnionBattleHistory();
            }
            // As above, the history object is reused and refilled in place on every response.
            m_aUnionBattleHistory.SetUnionBattleHistory(msg);
            if (EventRefreshUnionBattleHistory != null)
            {
                EventRefreshUnionBattleHistory(m_aUnionBattleHistory);
            }
        }


        private void HandleUnionBattleIconStateMsg(SUnionBattleIconStateMsg1374 msg)
        {
            // Icon states other than 0 and 1 change neither the flag nor any notice.
            if (msg.iconState == 1)
            {
                m_bIsShowUnionWarTip = true;
                // An open notice takes priority, so the plain tip notice is not added while the
                // open notice is showing.
                if (MoudlePlay.UiMainNoticeLogic.IsHasANotice(NoticType.Union_UnionWarOpen))
                {
                    return;
                }
                // The old tip notice is removed before adding it, so repeated state 1 messages
                // leave one tip notice.
                MoudlePlay.UiMainNoticeLogic.RemoveNotice(NoticType.Union_UnionWarTip);
                MoudlePlay.UiMainNoticeLogic.AddNotice(NoticType.Union_UnionWarTip, UnionWarCallBack, false, 1);
            }
            else if (msg.iconState == 0)
            {
                m_bIsShowUnionWarTip = false;
                // State 0 removes both the open notice and the tip notice.
                MoudlePlay.UiMainNoticeLogic.RemoveNotice(NoticType.Union_UnionWarOpen);
                MoudlePlay.UiMainNoticeLogic.RemoveNotice(NoticType.Union_UnionWarTip);
            }
        }

        private void HandleResponseUnionBattleInfoResultMsg(SResponseUnionBattleInfoResultMsg1376 msg)
        {
            if(m_aUnionBattleDisplayInfos == null) m_aUnionBattleDisplayInfos = new CUnionBattleDisplayInfo();
            m_aUnionBattleDisplayInfos.SetupDisplayInfo(msg);
            // This response sets both season id and state and also updates the reward info's
            // season id when that info already exists.
            SetCurUnionWarSeasonInfo(msg.seasonId, msg.seasonState);
            if (m_aUnionWarSeasonRewardInfo != null)
            {
                m_aUnionWarSeasonRewardInfo.SeasonId = msg.seasonId;
            }
            if (EventRefreshUnionBattleDisplayInfo != null)
            {
                EventRefreshUnionBattleDisplayInfo(m_aUnionBattleDisplayInfos);
            }
            // The join-reward red point is recomputed from the newly received join count.
            RefreshJoinReward();
        }

        private void HandleUpdateUnionWarSeasonRewardMsg(SUpdateUnionWarSeasonRewardMsg1381 msg)
        {
            // A message without reward info is ignored, leaving the red point unchanged.
            if (msg.rwardInfo != null)
            {
                // Only reward type 1, the weekly reward, is stored and drives the level-award red
                // point; other types are ignored.
                if (msg.rwardInfo.rewardType == 1)
                {
                    if (UnionWarSeasonRewardInfo.aWeekRewardInfo == null)
                    {
                        UnionWarSeasonRewardInfo.aWeekRewardInfo = new CUnionWarRewardInfo(msg.rwardInfo);
                    }
                    else
                    {
                        UnionWarSeasonRewardInfo.aWeekRewardInfo.SetUp(msg.rwardInfo);
                    }
                    if (EventRefreshUnionWarSeasonRewardInfo != null)
                    {
                        EventRefreshUnionWarSeasonRewardInfo(UnionWarSeasonRewardInfo.aWeekRewardInfo);
                    }
                    // Example: a state equal to CanGet turns the level award red point on, and any
                    // other state turns it off.
                    RedpointRefresh((E_UnionWarRewardState)msg.rwardInfo.rewardState);
                }
            }
        }

        private void HandleUnionWarSeasonInfoMsg(SSendUnionWarSeasonInfoMsg1383 msg)
        {
            // Uses the lazy property, so the reward info exists after this message even when it
            // lists no rewards.
            UnionWarSeasonRewardInfo.SeasonId = msg.seasonId;
            // The id comes from the server but the state is reset to -1 here; only the 1376
            // response sets a real state.
            SetCurUnionWarSeasonInfo(msg.seasonId, -1);
            // When no entry has type 1, the weekly info and the red point are left as they were.
            if (msg.rwardInfo != null)
            {
                int size = msg.rwardInfo.Count;
                for (int index = 0; index < size; index++)
                {
                    // Only the first type 1 entry is used.
                    if (msg.rwardInfo[index].rewardType == 1)
                    {
                        if (UnionWarSeasonRewardInfo.aWeekRewardInfo == null)
                        {
                            UnionWarSeasonRewardInfo.aWeekRewardInfo = new CUnionWarRewardInfo(msg.rwardInfo[index]);
                        }
                        else
                        {
                            UnionWarSeasonRewardInfo.aWeekRewardInfo.SetUp(msg.rwardInfo[index]);
                        }
                        RedpointRefresh((E_UnionWarRewardState)msg.rwardInfo[index].rewardState);
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Types other than 1 and 2 leave the boss info unchanged but still raise the event.
        /// </summary>
        private void HandleChangeToMonsterUpdateInfoMsg(BChangeToMonsterUpdateInfoMsg1382 msg)
        {
            //1显示boss生死
            if (msg.type == 1)
            {
                if (m_aUnionWarBattleBossBloodInfo == null)
                {
                    m_aUnionWarBattleBossBloodInfo = new CUnionWarBattleBossBloodInfo(msg);
                }
                else
                {
                    m_aUnionWarBattleBossBloodInfo.SetUp(msg);
                }
            }
            else if (msg.type == 2)
            {
                m_aUnionWarBattleBossBloodInfo = null;
            }
            if (EventRefreshUnionWarBossBloodInfo != null)
            {
                EventRefreshUnionWarBossBloodInfo(m_aUnionWarBattleBossBloodInfo);
            }
        }


        private void HandleUnionImportantSpriteBornMsg(SUnionBattleKeySpriteBornMsg1349 msg)
        {
            // Example: type 1 gives a value of 15 and type 2 gives 10; the SpriteEffectInfo
            // constructor receives that number.
            int bornTime = 0;
            if (msg.type == 1)
            {
                // The spawn time for type 1 is 15, for every other type 10, and SpriteEffectInfo
                // gets this value as its duration.
                bornTime = 15;
            }
            else
            {
                bornTime = 10;
            }
            // The message position's x and y become a Unity Vector2, and the type is cast to
            // E_UnionWarSpriteBornType.
            SpriteEffectInfo aSpriteEffectInfo = new SpriteEffectInfo(msg.spriteId, (E_UnionWarSpriteBornType)msg.type, new Vector2(msg.pos.x, msg.pos.y), bornTime);
            // The effect list is pruned only by UpdateMapEffect once EndTime passes, so every born
            // message adds one entry until it expires; subscribers get the new entry, not the
            // whole list.
            m_ltMapEffectInfo.Add(aSpriteEffectInfo);
            if (EventRefreshMapEffect != null)
            {
                EventRefreshMapEffect(aSpriteEffectInfo);
            }
        }
        
        /// <summary>
        /// A new advert window logic is built for every message and not kept in a field.
        /// </summary>
        private void HandleUnionBattleShowAdvertMsg(BUnionBattleSendAdvertMsg1443 msg)
        {
            // 广告
            UiUnionWarADWndLogic aUiUnionWarAdWndLogic = new UiUnionWarADWndLogic(m_iMoudlePlay);
            UnionWarADInfo aUnionWarAdInfo = new UnionWarADInfo();
            aUnionWarAdInfo.nType = msg.matchType;
            aUnionWarAdInfo.m_StrOwnerName = msg.ownerUnionName;
            aUnionWarAdInfo.m_StrEnemyName = msg.enemyUnionName;
            aUiUnionWarAdWndLogic.Open(aUnionWarAdInfo);
        }

        private void HandleSGetUnionBattleRewardResultMsg2423(SGetUnionBattleRewardResultMsg2423 msg)
        {
            // A false result changes nothing: no id is recorded, no red point is recomputed and no
            // event is raised.
            if(msg.result)
            {
                // The winning number is used as the reward id, so ids are join-count thresholds;
                // duplicates are not added twice.
                int rewardId = msg.winningNum;
                // When the display info is null, no id is recorded. The red point check that
                // follows then turns the join reward point off, and the event still fires.
                if (UnionBattleDisplayInfos != null)
                {
                    if(UnionBattleDisplayInfos.ltGotJoinRewardIds == null)
                    {
                        UnionBattleDisplayInfos.ltGotJoinRewardIds = new List<int>();
                    }
                    if (!UnionBattleDisplayInfos.ltGotJoinRewardIds.Contains(rewardId))
                    {
                        UnionBattleDisplayInfos.ltGotJoinRewardIds.Add(rewardId);
                    }
                }
                RefreshJoinReward();
                if (EventJoinRewardRefresh != null)
                {
                    EventJoinRewardRefresh(rewardId);
                }
            }
        }

        private void HandleSSendUnionBattleRewardRedPointMsg2424(SSendUnionBattleRewardRedPointMsg2424 msg)
        {
            // The server status sets the same red point that RefreshJoinReward computes locally,
            // so whichever of the two runs last decides its state.
            m_iMoudlePlay.LogicRedPoint.ChangeRedPointState(RedPointFunctionType.UnionWarJoinReward, msg.winningNumStatus);
        }
        #region 联盟战周积分奖励红点
        /// <summary>
        /// Maps the weekly reward state onto the level award red point. It is called by the 1381
        /// and 1383 handlers.
        /// </summary>
        private void RedpointRefresh(E_UnionWarRewardState state)
        {
            if (state == E_UnionWarRewardState.CanGet)
            {
                m_iMoudlePlay.LogicRedPoint.ChangeRedPointState(RedPointFunctionType.UnionWarLevelAward, true);
            }
            else
            {
                m_iMoudlePlay.LogicRedPoint.ChangeRedPointState(RedPointFunctionType.UnionWarLevelAward, false);
            }
        }
        #endregion

        #region 连续参加奖励红点
        private void RefreshJoinReward()
        {
            bool canGet = false;
            // With no display info or zero joins the red point is turned off.
            if(UnionBattleDisplayInfos != null && UnionBattleDisplayInfos.nJoinNum > 0)
            {
                // The config dictionary is read fresh on every call. A null dictionary leaves
                // canGet false.
                Dictionary<int,List<ItemNeed>> dicRewardInfo = UnionWarConfigData.GetData().GetContinuityReward();
                if(dicRewardInfo != null)
                {
                    foreach (KeyValuePair<int, List<ItemNeed>> keyValue in dicRewardInfo)
                    {
                        // A reward can be claimed if it is not yet taken and its key, the required
                        // join count, is no more than nJoinNum. Example: joins 3 with keys 1, 3, 5
                        // and 1 taken gives true because of key 3.
                        if(UnionBattleDisplayInfos.ltGotJoinRewardIds == null || UnionBattleDisplayInfos.ltGotJoinRewardIds.FindIndex(p=> { return p == keyValue.Key; }) < 0)
                        {
                            if(keyValue.Key <= UnionBattleDisplayInfos.nJoinNum)
                            {
                                canGet = true;
                                break;
                            }
                        }
                    }
                }
            }
            // The state is always written, so a false result actively clears a red point set
            // earlier.
            m_iMoudlePlay.LogicRedPoint.ChangeRedPointState(RedPointFunctionType.UnionWarJoinReward, canGet);
        }

        #endregion

        #region 客户端的UI处理
        /// <summary>
        /// 重新排序和刷新排名window 的排序信息
        /// </summary>
        public void SetMarkDoneAndRefreshRankListInfo()
        {
            // The own-union rows are merged first, then all rows, then the self row, and only then
            // is the event raised. Redraws therefore see fully merged data.
            ModifyRankInfos(UnionWarRankInfo.UnionWarSelfUnionPlayerRankInfos);
            ModifyRankInfos(UnionWarRankInfo.UnionWarAllPlayerRankInfos);
            ModifySelfRankInfo();
            if (EventUnionWarDetailRankRefresh != null)
            {
                EventUnionWarDetailRankRefresh();
            }
        }

        private void ModifySelfRankInfo()
        {
            // Unlike ModifyRankInfos, this loop stops at the first match. A role marked twice
            // takes its first mark here but its last mark in the lists.
            int MarkItemInfoCount = UnionWarMapMarkInfo.Count;
            bool bIsFindSelf = false;
            for (int j = 0; j < MarkItemInfoCount; ++j)
            {
                // SelfRankInfoInBothUnion must have been set by a rank response before this runs.
                if (UnionWarRankInfo.SelfRankInfoInBothUnion.RoleId == UnionWarMapMarkInfo[j].RoleId)
                {
                    bIsFindSelf = true;
                    UnionWarRankInfo.SelfRankInfoInBothUnion.MarkIndex = UnionWarMapMarkInfo[j].MarkIndex;
                    break;
                }
            }
            if (!bIsFindSelf)
            {
                UnionWarRankInfo.SelfRankInfoInBothUnion.MarkIndex = 0;
            }
        }

        /// <summary>
        /// Every rank row is checked against every mark, so the work grows with rows times marks.
        /// Each row ends with a mark index, or 0.
        /// </summary>
        private void ModifyRankInfos(List<CUnionWarPlayerRankInfo> ltRankInfos)
        {
            int RankInfoCount = ltRankInfos.Count;
            int MarkItemInfoCount = UnionWarMapMarkInfo.Count;
            for (int i = 0; i < RankInfoCount; ++i)
            {
                bool bIsFindCurRank = false;
                for (int j = 0; j < MarkItemInfoCount; ++j)
                {
                    // No break here, so if a role appears twice in the marks the last mark found
                    // wins. Roles with no mark are set to 0.
                    if (ltRankInfos[i].RoleId == UnionWarMapMarkInfo[j].RoleId)
                    {
                        bIsFindCurRank = true;
                        ltRankInfos[i].MarkIndex = UnionWarMapMarkInfo[j].MarkIndex;
                    }
                }
                if (!bIsFindCurRank)
                {
                    ltRankInfos[i].MarkIndex = 0;
                }
            }
        }
        #endregion

        #region 重要精灵生成

        /// <summary>
        /// Initialised at declaration, so it is not null unless reassigned. Entries are added by
        /// the 1349 handler and removed only by UpdateMapEffect.
        /// </summary>
        private List<SpriteEffectInfo> m_ltMapEffectInfo = new List<SpriteEffectInfo>();

        public List<SpriteEffectInfo> MapEffectInfos
        {
            get
            {
                return m_ltMapEffectInfo;
            }
        }
        public delegate void OnRefreshMapEffect(SpriteEffectInfo info);
        /// <summary>
        /// EventRefreshMapEffect fires once per added effect. EventRemoveRefreshMapEffect fires
        /// once per effect removed after it expires.
        /// </summary>
        public OnRefreshMapEffect EventRefreshMapEffect;
        public OnRefreshMapEffect EventRemoveRefreshMapEffect;

        private void UpdateMapEffect()
        {
            if (m_ltMapEffectInfo == null)
            {
                return;
            }
            // Walked backwards so RemoveAt does not skip the next entry.
            for (int i = m_ltMapEffectInfo.Count - 1; i >= 0; i--)
            {
                SpriteEffectInfo info = m_ltMapEffectInfo[i];
                // The comparison is strict, so an effect whose EndTime equals the current tick is
                // kept until the next Update.
                if (info.EndTime < CTools.TickCount())
                {
                    m_ltMapEffectInfo.RemoveAt(i);
                    if (EventRemoveRefreshMapEffect != null)
                    {
                        EventRemoveRefreshMapEffect(info);
                    }
                }
            }
        }

        #endregion 重要精灵生成

        public override void Update(float fDeltaTime)
        {
            // Runs the base update first and then prunes expired map effects, once per frame.
            base.Update(fDeltaTime);
            UpdateMapEffect();
        }

        /// <summary>
        /// 打开联盟战勋章界面
        /// </summary>
        public void OpenMedalTip()
        {
            // Opens the medal window only if it is not already showing, so repeated calls do not
            // reopen it.
            if (!UnionWarMedalTipLogic.IsShowing)
            {
                UnionWarMedalTipLogic.Open();
            }
        }
        #endregion Process

        #region NetMsg

        /// <summary>
        /// 请求使用领袖技能
        /// </summary>
        /// <param name="skillIndex"></param>
        public void SendUnionLeaderUseBattleSkillMsg(int skillIndex)
        {
            // No local cooldown is changed here. The stored cooldown changes only when a 1315
            // result with a matching index arrives.
            CUnionLeaderUseBattleSkillMsg1314 aMsg = new CUnionLeaderUseBattleSkillMsg1314();
            aMsg.useIndex = skillIndex;
            ATPackage.Instance.SendToServer(aMsg, m_iMoudlePlay.Master.NetGame);
        }

        /// <summary>
        ///     //排名列表选择
        /// </summary>
        /// <param name="_listType"></param>
        /// <param name="_bIsAll"></param>
        public void SendRequestUnionWarRankListMsg(int _listType, int _bIsAll)
        {
            CRequestUnionBattlePointList1309 _kRequestUnionBattlePointListMsg = new CRequestUnionBattlePointList1309();
            // The 1310 handler processes only responses with isAll 1 and listType 0, so other
            // argument pairs produce no visible update there.
            _kRequestUnionBattlePointListMsg.listType = _listType;
            _kRequestUnionBattlePointListMsg.isAll = _bIsAll;
            ATPackage.Instance.SendToServer(_kRequestUnionBattlePointListMsg, m_iMoudlePlay.Master.NetGame);
        }

        /// <summary>
        /// 发送角色的标记位置
        /// </summary>
        public void SendAddBattleRoleMapMarkMsg()
        {
            CAddBattleRoleMapMarkMsg1352 aMsg = new CAddBattleRoleMapMarkMsg1352();
            // The full local mark list is sent each time, not only the changes.
            int aMarkInfoLength = UnionWarMapMarkInfo.Count;
            for (int i = 0; i < aMarkInfoLength; ++i)
            {
                message.BattleMapMarkInfo aBattleMarkInfo = new message.BattleMapMarkInfo();
                aBattleMarkInfo.roleId = UnionWarMapMarkInfo[i].RoleId;
                aBattleMarkInfo.markIndex = UnionWarMapMarkInfo[i].MarkIndex;
                aMsg.markRoles.Add(aBattleMarkInfo);
            }
            ATPackage.Instance.SendToServer(aMsg, m_iMoudlePlay.Master.NetGame);
        }

        /// <summary>
        ///     进入联盟战
        /// </summary>
        public void SendPlayerEnterUnionBattleMsg()
        {
            // The setting logic and its setter page are read once, and both button callbacks below
            // close over them.
            var logicApp = m_iMoudlePlay.Master.LogicSetting;
            var appSetPage = logicApp.AudioConfigSetter;
            // Unless the graphics setting is Fastest or the device reports Best, the player is
            // asked first. One button enters as is; the other keeps the old level for later,
            // switches to Fastest, then enters.
            if (!(appSetPage.GraphicsChannel == E_GraphicsType.Fastest || PerformanceDeviceManager.GetInstance().GetGraphicType() == E_GraphicsType.Best))
            {
                // A new message box logic is created for each request. Its two callbacks decide
                // whether graphics are changed before the enter request is sent.
                var msgBox = new UiMessageBoxLogic();
                msgBox.OpenForLeftAndRightBtn(90096008, 90174202, 90090047, 90090046,
                    () =>
                    {
                        DoSendPlayerEnterUnionBattleMsg();
                    },
                    () =>
                    {
                        // The current level is saved through SetTempGraphicsType before switching
                        // to Fastest. SyncAudioPage then runs before the enter request is sent.
                        var kOldLevel = appSetPage.GraphicsChannel;
                        logicApp.SetTempGraphicsType(kOldLevel);
                        appSetPage.GraphicsChannel = E_GraphicsType.Fastest;
                        logicApp.SyncAudioPage();
                        DoSendPlayerEnterUnionBattleMsg();
                    }, false);
                return;
            }

            // Reached directly when graphics are already Fastest or the device reports Best, so no
            // box is shown.
            DoSendPlayerEnterUnionBattleMsg();
        }

        private void DoSendPlayerEnterUnionBattleMsg()
        {
            // The enter request carries no fields; it is sent on the game connection as is.
            CPlayerEnterUnionBattleMsg1358 aMsg = new CPlayerEnterUnionBattleMsg1358();
            ATPackage.Instance.SendToServer(aMsg, m_iMoudlePlay.Master.NetGame);
        }

        /// <summary>
        /// 请求联盟战联盟积分排名
        /// </summary>
        public void SendUnionBattlePointRankMsg()
        {
            // The union point rank request carries no fields. The 1361 handler refills
            // Top100RankInfoList.
            CRequestUnionBattlePointRankMsg1360 aMsg = new CRequestUnionBattlePointRankMsg1360();
            ATPackage.Instance.SendToServer(aMsg, m_iMoudlePlay.Master.NetGame);
        }

        /// <summary>
        /// 请求联盟战个人积分排名
        /// </summary>
        public void SendRoleBattlePointRankMsg()
        {
            // The personal point rank request carries no fields, and the 1363 handler registered
            // in Create leaves all state unchanged.
            CRequestUnionBattleRolePointRankMsg1362 aMsg = new CRequestUnionBattleRolePointRankMsg1362();
            ATPackage.Instance.SendToServer(aMsg, m_iMoudlePlay.Master.NetGame);
        }

        /// <summary>
        /// 请求挑战
        /// </summary>
        public void SendRequestUnionBattleFightMsg(E_UnionWarVsRecordType type)
        {
            CRequestUnionBattleCreateMsg1364 aMsg = new CRequestUnionBattleCreateMsg1364();
            // The enum is sent as its integer value. The 1365 handler casts the message type back
            // to E_UnionWarVsRecordType.
            aMsg.type = (int)type;
            ATPackage.Instance.SendToServer(aMsg, m_iMoudlePlay.Master.NetGame);
        }

        /// <summary>
        /// 请求联合体信息
        /// </summary>
        public void SendRequestOtherUnionInfoMsg(int unionId)
        {
            CRequestOtherUnionInfoMsg1366 aMsg = new CRequestOtherUnionInfoMsg1366();
            // The union id is passed through unchanged. The 1367 handler refills the shared
            // OtherUnionInfo object.
            aMsg.unionId = unionId;
            ATPackage.Instance.SendToServer(aMsg, m_iMoudlePlay.Master.NetGame);
        }

        /// <summary>
        /// 请求联合体挑战历史
        /// </summary>
        public void SendRequestUnionBattleHistoryInfoMsg()
        {
            CRequestUnionBattleHistoryInfoMsg1368 aMsg = new CRequestUnionBattleHistoryInfoMsg1368();
            ATPackage.Instance.SendToServer(aMsg, m_iMoudlePlay.Master.NetGame);
        }

        public void SendRequestUnionBattleInfoMsg()
        {
            // The 1376 handler updates the display info, season id, season state and join reward
            // red point.
            CRequestUnionBattleInfoMsg1375 aMsg = new CRequestUnionBattleInfoMsg1375();
            ATPackage.Instance.SendToServer(aMsg, m_iMoudlePlay.Master.NetGame);
        }

        /// <summary>
        /// 领取联盟战赛季奖励
        /// </summary>
        public void SendRequestUnionWarSeasonRewardMsg(int rewardType, int rewardIndex)
        {
            CUnionWarSeasonRewardMsg1380 aMsg = new CUnionWarSeasonRewardMsg1380();
            // Type and index are passed through unchanged. The weekly reward state shown locally
            // changes only through the 1381 or 1383 handlers.
            aMsg.rewardType = rewardType;
            aMsg.rewardIndex = rewardIndex;
            ATPackage.Instance.SendToServer(aMsg, m_iMoudlePlay.Master.NetGame);
        }

        /// <summary>
        /// 连续参加奖励
        /// </summary>
        /// <param name="nRewardId"></param>
        public void SendCGetUnionBattleRewardMsg2422(int nRewardId)
        {
            CGetUnionBattleRewardMsg2422 aMsg = new CGetUnionBattleRewardMsg2422();
            // The reward id goes out in the winningNum field, the same field the 2423 handler
            // reads back as the claimed reward id.
            aMsg.winningNum = nRewardId;
            ATPackage.Instance.SendToServer(aMsg, m_iMoudlePlay.Master.NetGame);
        }
        #endregion //NetMsg
    }
}
