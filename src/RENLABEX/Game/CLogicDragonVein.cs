/*
 * Runs the client side of the dragon vein battle mode. It turns server messages into state held in
 * a shared CDragonVeinInfoBattle record, then raises events or opens windows that are created on
 * first use. Create registers the network handlers and map-change listeners, and Release removes
 * them. The start message sets the current dragon vein id, which keys the config lookup used to
 * rebuild the list of target sprites, so it must be handled before anything that reads aims or
 * config. Beginning a map change and a reconnect both drop the per-battle record and skill list;
 * leaving for a world whose type is not 4 also clears the id, the config cache and the aim arrow.
 */
namespace RENLABEX.Game
{
    using RENLABEX.Data;
    using RENLABEX.Ui;
    using LiteExtra;
    using message;
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using UnityEngine;

    /// <summary>
    /// Uses the CLogicBase lifecycle: Create calls base.Create before registering anything, Release
    /// calls base.Release only after every handler, window and timer here is torn down, and
    /// ReconnectSuccess clears per-battle data before calling the base.
    /// </summary>
    public class CLogicDragonVein : CLogicBase
    {
        /// <summary>
        /// Backing field for DragonVeinBattleInfo. Release and ReleaseInfo set it to null, and the
        /// property then builds a fresh record on the next access, so code should go through the
        /// property rather than this field.
        /// </summary>
        private CDragonVeinInfoBattle m_aDragonVeinBattleInfo;
        /// <summary>
        /// The window logic fields below start as null and are built on first access by their
        /// properties, each bound to the play module. Release and DelyCloseLeaderSelectWnd use
        /// these fields directly so that tearing down never creates a window.
        /// </summary>
        private UiDragonVeinProgressLogic m_uiDragonVeinProgressLogic;
        private UiDragonVeinSelectLeaderLogic m_aggDragonVeinSelectLeaderLogic;
        private UiDragonVeinMvpLogic m_aggDragonVeinPresidentMvpLogic;
        private UiDragonVeinPreBattleStateLogic m_aggDragonVeinPreBattleStateLogic;
        private UiBattleSkillLogic m_uiBattleSkillLogic;
        private UiDragonVeinRuleWndLogic m_uiDragonVeinRuleWndLogic;
        /// <summary>
        /// Replaced with a new object by every MVP message; it stays null until the first one
        /// arrives.
        /// </summary>
        private CDragonVeinMvpInfo m_mvpInfo;
        private CMoudlePlay m_iMoudlePlay;
        /// <summary>
        /// Set from the start message and reset to 0 when the player moves to a world whose type is
        /// not 4; GetDragonVeinConfigData uses it as the lookup key.
        /// </summary>
        private int m_nCurDragonVeinId;
        /// <summary>
        /// Cached config row; it counts as valid only while its iId equals m_nCurDragonVeinId.
        /// </summary>
        private DragonVeinConfigData m_aDragonVeinData;
        /// <summary>
        /// Null until a non-empty skill list arrives; ReleaseInfo and Release set it back to null,
        /// and later skill results are then ignored.
        /// </summary>
        private List<BattleSkillInfo> m_ltBattleSkillInfos;
        /// <summary>
        /// Starts as true, and Release and OnChangeMap set it back to true.
        /// </summary>
        private bool isNeedShowTheDetailInfo = true;
        /// <summary>
        /// Public delegate fields that subscribers attach to; every raise below checks for null
        /// first, so raising with no subscriber does nothing.
        /// </summary>
        public DelegateDragonVeinLeaderCallResulte EventDragonVeinLeaderCallResulte;
        public DelegateDragonVeinStartOrEndChange EventDragonVeinStartOrEndChange;
        public DelegateDragonVeinOpenMVPListChange EventDragonVeinOpenMVPListChange;
        public DelegateDragonVeinChangeTarget EventDragonVeinChangeTarget;
        public DelegateDragonVeinPointsRank EventDragonVeinPointsRank;
        public DelegateDragonVeinPreBattleStageChange EventDragonVeinPreBattleStageChange;
        public DelegateDragonVeinSmallBattleCaptureChange EventDragonVeinSmallBattleCaptureChange;
        public Action EventRefreshLeaderVote;
        public Action EventDragonVeinAimsUpdate;
        public Action<bool> EventDangerNoticeRefresh;
        public Action<BattleSkillInfo> EventBattleSkillUpdate;
        public DelegateCallItemChange EventCallItemChange;
        /// <summary>
        /// The single call-request message box, reused or replaced by
        /// HandleSRoleDragonCallPlayerMsg.
        /// </summary>
        private UiMessageBoxLogic m_aCallBox;
        /// <summary>
        /// True only when a world and its template exist and the template's world_type is 4;
        /// OnChangeMap uses the same value to decide whether per-battle state is cleared.
        /// </summary>
        public bool IsInDragonVein
        {
            get
            {
                // Either null check short-circuits to false, so the world_type read below never
                // meets a null world or template.
                if (((this.m_iMoudlePlay.World == null) || (this.m_iMoudlePlay.World.DatWorldTemplate == null)) || (this.m_iMoudlePlay.World == null))
                {
                    return false;
                }
                return (this.m_iMoudlePlay.World.DatWorldTemplate.world_type == 4);
            }
        }
        public int curDragonVeinId =>
            this.m_nCurDragonVeinId;
        /// <summary>
        /// Builds the battle record on demand, so callers never get null even right after Release
        /// or ReleaseInfo.
        /// </summary>
        public CDragonVeinInfoBattle DragonVeinBattleInfo
        {
            get
            {
                if (this.m_aDragonVeinBattleInfo == null)
                {
                    this.m_aDragonVeinBattleInfo = new CDragonVeinInfoBattle();
                }
                return this.m_aDragonVeinBattleInfo;
            }
        }
        /// <summary>
        /// Returns the config row for the current dragon vein id, or null when the table has none.
        /// A cache hit avoids the dictionary lookup on repeated reads.
        /// </summary>
        public DragonVeinConfigData GetDragonVeinConfigData
        {
            get
            {
                // Cache hit only when the cached row belongs to the current id; a row left from an
                // earlier id falls through to a new lookup.
                if (((this.m_aDragonVeinData != null) && (this.m_aDragonVeinData.iId == this.m_nCurDragonVeinId)) && (this.m_aDragonVeinData != null))
                {
                    return this.m_aDragonVeinData;
                }
                // The out argument writes straight into the cache field, so every lookup replaces
                // the cache, whether it hits or misses.
                if ((!AData<DragonVeinConfigData>.Dict.TryGetValue(this.m_nCurDragonVeinId, out this.m_aDragonVeinData) || (this.m_aDragonVeinData == null)) || (this.m_aDragonVeinData == null))
                {
                    return null;
                }
                return this.m_aDragonVeinData;
            }
        }
        public List<BattleSkillInfo> LtBattleSkillInfos =>
            this.m_ltBattleSkillInfos;
        /// <summary>
        /// Same lazy pattern as the other window properties: one instance per logic object, created
        /// on first access and recreated after Release sets the field to null.
        /// </summary>
        public UiBattleSkillLogic UiBattleSkillLogic
        {
            get
            {
                if (this.m_uiBattleSkillLogic == null)
                {
                    this.m_uiBattleSkillLogic = new UiBattleSkillLogic(this.m_iMoudlePlay);
                }
                return this.m_uiBattleSkillLogic;
            }
        }
        public UiDragonVeinSelectLeaderLogic UiDragonVeinSelectLeaderLogic
        {
            get
            {
                if (this.m_aggDragonVeinSelectLeaderLogic == null)
                {
                    this.m_aggDragonVeinSelectLeaderLogic = new UiDragonVeinSelectLeaderLogic(this.m_iMoudlePlay);
                }
                return this.m_aggDragonVeinSelectLeaderLogic;
            }
        }
        public UiDragonVeinMvpLogic UiDragonVeinMvpLogic
        {
            get
            {
                if (this.m_aggDragonVeinPresidentMvpLogic == null)
                {
                    this.m_aggDragonVeinPresidentMvpLogic = new UiDragonVeinMvpLogic(this.m_iMoudlePlay);
                }
                return this.m_aggDragonVeinPresidentMvpLogic;
            }
        }
        public UiDragonVeinPreBattleStateLogic UiDragonVeinPreBattleStateLogic
        {
            get
            {
                if (this.m_aggDragonVeinPreBattleStateLogic == null)
                {
                    this.m_aggDragonVeinPreBattleStateLogic = new UiDragonVeinPreBattleStateLogic(this.m_iMoudlePlay);
                }
                return this.m_aggDragonVeinPreBattleStateLogic;
            }
        }
        public UiDragonVeinProgressLogic DragonVeinProgressLogic
        {
            get
            {
                if (this.m_uiDragonVeinProgressLogic == null)
                {
                    this.m_uiDragonVeinProgressLogic = new UiDragonVeinProgressLogic(this.m_iMoudlePlay);
                }
                return this.m_uiDragonVeinProgressLogic;
            }
        }
        public UiDragonVeinRuleWndLogic DragonVeinRuleWndLogic
        {
            get
            {
                if (this.m_uiDragonVeinRuleWndLogic == null)
                {
                    this.m_uiDragonVeinRuleWndLogic = new UiDragonVeinRuleWndLogic(this.m_iMoudlePlay);
                }
                return this.m_uiDragonVeinRuleWndLogic;
            }
        }
        /// <summary>
        /// Only stores the module; no network handler or map listener is attached until Create
        /// runs.
        /// </summary>
        public CLogicDragonVein(CMoudlePlay aMoudlePlay)
        {
            this.m_iMoudlePlay = aMoudlePlay;
        }
        /// <summary>
        /// Each registration here has a matching unregistration in Release with the same message id
        /// and handler method, so the two lists must be changed together.
        /// </summary>
        public override void Create()
        {
            base.Create();
            // Handlers are bound by message id and message type; the id literals must stay paired
            // with their message classes.
            RENLABEX.Net.ATPackage.Instance.RegistResponseCallback<BEnterDragonMsg302>(302, new Action<BEnterDragonMsg302>(this.ReceiveDragonVeinStartMsg));
            RENLABEX.Net.ATPackage.Instance.RegistResponseCallback<SRoleDragonCallPlayerMsg478>(0x1de, new Action<SRoleDragonCallPlayerMsg478>(this.HandleSRoleDragonCallPlayerMsg));
            RENLABEX.Net.ATPackage.Instance.RegistResponseCallback<SDragonLeaderSelectCountMsg488>(0x1e8, new Action<SDragonLeaderSelectCountMsg488>(this.HandleSDragonLeaderSelectCountMsg));
            RENLABEX.Net.ATPackage.Instance.RegistResponseCallback<BBeginSelectLeaderMsg484>(0x1e4, new Action<BBeginSelectLeaderMsg484>(this.HandleBBeginSelectLeaderMsg));
            RENLABEX.Net.ATPackage.Instance.RegistResponseCallback<BSelectDragonLeaderResult486>(0x1e6, new Action<BSelectDragonLeaderResult486>(this.HandleBSelectDragonLeaderResult));
            RENLABEX.Net.ATPackage.Instance.RegistResponseCallback<BSelectTargetResultMsg490>(0x1ea, new Action<BSelectTargetResultMsg490>(this.HandleBSelectTargetResultMsg));
            RENLABEX.Net.ATPackage.Instance.RegistResponseCallback<SLeaderSelectTargetResultMsg495>(0x1ef, new Action<SLeaderSelectTargetResultMsg495>(this.HandleSLeaderSelectTargetResultMsg));
            RENLABEX.Net.ATPackage.Instance.RegistResponseCallback<BSendTopDragonPointsMsg491>(0x1eb, new Action<BSendTopDragonPointsMsg491>(this.HandleBSendTopDragonPointsMsg));
            RENLABEX.Net.ATPackage.Instance.RegistResponseCallback<SSendDragonMvpMsg493>(0x1ed, new Action<SSendDragonMvpMsg493>(this.HandleSSendDragonMvpMsg));
            RENLABEX.Net.ATPackage.Instance.RegistResponseCallback<SDragonBattleStageUpdateMsg498>(0x1f2, new Action<SDragonBattleStageUpdateMsg498>(this.HandleSDragonBattleStageUpdateMsg));
            RENLABEX.Net.ATPackage.Instance.RegistResponseCallback<SDragonWarLeaderCallResultMsg1229>(0x4cd, new Action<SDragonWarLeaderCallResultMsg1229>(this.HandleSDragonWarLeaderCallResultMsg));
            RENLABEX.Net.ATPackage.Instance.RegistResponseCallback<SDragonSmallBattleCaptureMsg1206>(0x4b6, new Action<SDragonSmallBattleCaptureMsg1206>(this.HandleSDragonSmallBattleCaptureMsg));
            RENLABEX.Net.ATPackage.Instance.RegistResponseCallback<SSendBattleSkillListMsg1721>(0x6b9, new Action<SSendBattleSkillListMsg1721>(this.HandleSendBattleSkillListMsg));
            RENLABEX.Net.ATPackage.Instance.RegistResponseCallback<SUseBattleSkillResultMsg1723>(0x6bb, new Action<SUseBattleSkillResultMsg1723>(this.HandleUseBattleSkillResultMsg));
            RENLABEX.Net.ATPackage.Instance.RegistResponseCallback<BDragonCaptureEnemyOrganMsg1235>(0x4d3, new Action<BDragonCaptureEnemyOrganMsg1235>(this.HandleDragonCaptureEnemyOrganMsg));
            // Map-change listeners: OnBeginChangeMap drops per-battle data when a change begins,
            // and OnChangeMap clears targeting once the new map is known.
            this.m_iMoudlePlay.EventChangingMapFinish += new CMoudlePlay.DelegateChangeMapFinish(this.OnChangeMap);
            this.m_iMoudlePlay.EventChangingMap += new CMoudlePlay.DelegateChangeMapSuccess(this.OnBeginChangeMap);
        }

        /// <summary>
        /// Shows a two-button prompt asking whether to go to the role that sent the call. An old
        /// box that is still showing is closed and discarded first, so only one prompt exists at a
        /// time.
        /// </summary>
        private void HandleSRoleDragonCallPlayerMsg(SRoleDragonCallPlayerMsg478 msg)
        {
            // A box that exists but is no longer showing is kept and reused below rather than
            // replaced.
            if (((this.m_aCallBox != null) && this.m_aCallBox.IsShowing) && (this.m_aCallBox != null))
            {
                this.m_aCallBox.Close();
                this.m_aCallBox = null;
            }
            if (this.m_aCallBox == null)
            {
                this.m_aCallBox = new UiMessageBoxLogic();
            }
            // All four texts come from the localized string table; the content string receives the
            // calling role's name as its first format argument.
            string title = CTools.GetTextByStrID(0x55eaee2);
            string content = string.Format(CTools.GetTextByStrID(0x55eaee3), msg.callRoleName);
            string leftString = CTools.GetTextByStrID(0x55eaee5);
            string rightString = CTools.GetTextByStrID(0x55eaee4);
            // Set before opening so the prompt stays above other windows.
            this.m_aCallBox.HoldTop = true;
            // The left button only closes the prompt; nothing is sent.
            this.m_aCallBox.OpenForLeftAndRightBtn(title, content, leftString, rightString, delegate {
                this.m_aCallBox.Close();
            }, delegate {
                // The right button sends the transfer request carrying the caller's role id,
                // captured from this message by the closure, and then closes the prompt.
                CDragonTranCallRoleMsg479 callMsg = new CDragonTranCallRoleMsg479 {
                    callRoleId = msg.callRoleId
                };
                RENLABEX.Net.ATPackage.Instance.SendToServer(callMsg, CGameMaster.Instance.NetGame, null);
                this.m_aCallBox.Close();
            }, false, false);
        }

        public bool IsNeedShowTheDetailInfo =>
            this.isNeedShowTheDetailInfo;

        /// <summary>
        /// Sets up a new battle from the entry message. It resets the chosen target, copies union
        /// names, kill counts, end time and roles, then rebuilds aims and opens the windows.
        /// </summary>
        private void ReceiveDragonVeinStartMsg(BEnterDragonMsg302 msg)
        {
            // A new target record with type None means the arrow has no target until a target
            // result message arrives.
            this.DragonVeinBattleInfo.DragonVeinSelectTargetInfo = new CDragonVeinSelectTargetInfo();
            this.DragonVeinBattleInfo.DragonVeinSelectTargetInfo.CurrTragetType = E_DragonVeinChangeTarget.None;
            this.DragonVeinBattleInfo.IsSelfPresident = msg.isLeader;
            this.DragonVeinBattleInfo.OwnerUnionName = msg.ownerUnionName;
            this.DragonVeinBattleInfo.EnemyUnionName = msg.enemyUnionName;
            this.DragonVeinBattleInfo.DragonVeinPointsRankInfo.OwnerKillsCount = msg.ownerKillNum;
            this.DragonVeinBattleInfo.DragonVeinPointsRankInfo.EnemyKillsCount = msg.enemyKillNum;
            this.DragonVeinBattleInfo.BattleEndTime = msg.endTime;
            this.DragonVeinBattleInfo.SelfUnionId = msg.ownerUnionId;
            // Attack when the defending camp is not the player's union. For example, ownerUnionId
            // 7 with defendCamp 9 gives Attack, and defendCamp 7 gives Defend. The MVP handler
            // later uses this to pick which union name belongs to the player's side.
            this.DragonVeinBattleInfo.AttackState = (msg.defendCamp != this.DragonVeinBattleInfo.SelfUnionId) ? E_AttackStateType.Attack : E_AttackStateType.Defend;
            // The defending camp is taken as the holder at start; capture messages update it
            // later.
            this.DragonVeinBattleInfo.HoldingUnionId = msg.defendCamp;
            // Must be set before SetupDragonBattleStage, because that method reads the config
            // through this id.
            this.m_nCurDragonVeinId = msg.dranonId;
            // Seeds the cooldown of the Call command from the gather cooldown left on the server,
            // which also raises EventDragonVeinLeaderCallResulte.
            this.RefreshCommandCd(E_DragonVeinChangeTarget.Call, msg.gatherLastCd);
            // On a miss the old cache stays, but the getter rejects it because its iId no longer
            // matches the new id.
            if (AData<DragonVeinConfigData>.Dict.ContainsKey(this.m_nCurDragonVeinId))
            {
                this.m_aDragonVeinData = AData<DragonVeinConfigData>.Dict[this.m_nCurDragonVeinId];
            }
            // Rebuilds the aim sprites, hides the arrow and makes sure a None-type cooldown entry
            // exists.
            this.SetupDragonBattleStage();
            if (!this.UiDragonVeinPreBattleStateLogic.IsShowing)
            {
                this.UiDragonVeinPreBattleStateLogic.Open();
            }
            // The progress window is opened here only for the president, and only once the stage
            // has reached APREPAREDONE; HandleSDragonBattleStageUpdateMsg applies the same test
            // when the stage changes later.
            if ((this.DragonVeinBattleInfo.Stage >= E_DragonVeinBattleStage.APREPAREDONE) && (this.DragonVeinBattleInfo.IsSelfPresident && !this.DragonVeinProgressLogic.IsShowing))
            {
                this.DragonVeinProgressLogic.Open();
            }
            // The rule window is opened on every start message, with no IsShowing check.
            this.DragonVeinRuleWndLogic.Open();
        }

        /// <summary>
        /// Rebuilds aims only when the given organ id is one of the configured small posts or the
        /// big post. Zero and unrelated ids do nothing.
        /// </summary>
        public void UpdateBattleInfoAims(int nOrganId)
        {
            // Inside the parentheses, && binds tighter than ||, so the test reads (small list
            // exists and contains the id) or (id equals the big post). The config null check comes
            // earlier, so neither branch reads a null config.
            if (nOrganId != 0 && this.GetDragonVeinConfigData != null && (this.GetDragonVeinConfigData.small_dragonpost != null && this.GetDragonVeinConfigData.small_dragonpost.Contains(nOrganId) || nOrganId == this.GetDragonVeinConfigData.big_dragonpost))
            {
                this.GetBattleInfoAims();
            }
        }

        /// <summary>
        /// Rebuilds DragonVeinBattleInfo.Aims from the world's current sprites and then raises
        /// EventDragonVeinAimsUpdate. GetCurAim later searches this list by each sprite's para9.
        /// </summary>
        private void GetBattleInfoAims()
        {
            if (this.GetDragonVeinConfigData == null) return;

            // The list is cleared first, so each call yields exactly one pass over the configured
            // posts.
            this.DragonVeinBattleInfo.Aims.Clear();
            // For id 68000003 the small posts are skipped and only the big post can be added.
            if (this.curDragonVeinId != 68000003)
            {
                for (int index = 0; index < this.GetDragonVeinConfigData.small_dragonpost.Length; index++)
                {
                    COrganSpriteBase organSpriteByModelId = this.m_iMoudlePlay.World.GetOrganSpriteByModelId(this.GetDragonVeinConfigData.small_dragonpost[index], false);
                    // A missing sprite adds a null placeholder, keeping the small-post entries in
                    // config order. For example, three small posts with the second one absent give
                    // [s0, null, s2, big]. Readers of Aims must skip nulls.
                    if (organSpriteByModelId == null)
                    {
                        this.DragonVeinBattleInfo.Aims.Add(null);
                    }
                    else
                    {
                        // Every found small post gets a handler for its first entry into the dead
                        // state, so the death of any tracked post hides the arrow through
                        // OnAimLose.
                        organSpriteByModelId.MechStatus.AddFirstStateEnterDelegate(CSpriteStatusMechanism.T_SpriteStatus.E_Dead, new CSpriteStatusMechanism.FirstStateEvt(this.OnAimLose));
                        this.DragonVeinBattleInfo.Aims.Add(organSpriteByModelId);
                    }
                }
            }
            // The big post is added only when found; unlike small posts, it gets no placeholder
            // and no death handler.
            COrganSpriteBase item = this.m_iMoudlePlay.World.GetOrganSpriteByModelId(this.GetDragonVeinConfigData.big_dragonpost, false);
            if (item != null)
            {
                this.DragonVeinBattleInfo.Aims.Add(item);
            }
            // Raised even when no sprite was found, so listeners can refresh an empty target list.
            if (this.EventDragonVeinAimsUpdate != null)
            {
                this.EventDragonVeinAimsUpdate();
            }
        }

        /// <summary>
        /// Rebuilds aims, hides the arrow and makes sure the president cooldown list holds a
        /// None-type entry with EndCDTime 0. Returns false without touching anything when there is
        /// no config row for the current id.
        /// </summary>
        private bool SetupDragonBattleStage()
        {
            if (this.GetDragonVeinConfigData != null)
            {
                this.GetBattleInfoAims();
                // Hides any arrow left from earlier targeting, since the chosen target was reset
                // to None.
                this.CloseAimProjector(null);
                if (this.DragonVeinBattleInfo.DragonVeinPresidentConfigInfo == null)
                {
                    this.DragonVeinBattleInfo.DragonVeinPresidentConfigInfo = new List<CDragonVeinPresidentConfigInfo>();
                }
                // Looks for an existing None entry and zeroes its cooldown. If there is none, one
                // is appended, so repeated calls keep a single None entry.
                int count = this.DragonVeinBattleInfo.DragonVeinPresidentConfigInfo.Count;
                bool flag = false;
                for (int i = 0; i < count; i++)
                {
                    if (this.DragonVeinBattleInfo.DragonVeinPresidentConfigInfo[i].TragetWayType == E_DragonVeinChangeTarget.None)
                    {
                        this.DragonVeinBattleInfo.DragonVeinPresidentConfigInfo[i].TragetWayType = E_DragonVeinChangeTarget.None;
                        this.DragonVeinBattleInfo.DragonVeinPresidentConfigInfo[i].EndCDTime = 0;
                        flag = true;
                        break;
                    }
                }
                if (!flag)
                {
                    CDragonVeinPresidentConfigInfo item = new CDragonVeinPresidentConfigInfo();
                    item.TragetWayType = E_DragonVeinChangeTarget.None;
                    item.EndCDTime = 0;
                    this.DragonVeinBattleInfo.DragonVeinPresidentConfigInfo.Add(item);
                }
                return true;
            }
            return false;
        }

        /// <summary>
        /// Its signature matches the state-machine callback; any tracked post dying simply turns
        /// the arrow off.
        /// </summary>
        private void OnAimLose(CSpriteStatusMechanism.T_SpriteStatus eOldState, CSpriteStatusMechanism.T_SpriteStatus eCurState, params object[] param)
        {
            this.CloseAimProjector(null);
        }

        /// <summary>
        /// Reverses Create and drops all battle state. Removing the events with newly built
        /// delegates works because delegate equality compares target and method.
        /// </summary>
        public override void Release()
        {
            this.m_iMoudlePlay.EventChangingMapFinish -= new CMoudlePlay.DelegateChangeMapFinish(this.OnChangeMap);
            this.m_iMoudlePlay.EventChangingMap -= new CMoudlePlay.DelegateChangeMapSuccess(this.OnBeginChangeMap);
            // Unregisters the same fifteen ids and handlers that Create registered.
            RENLABEX.Net.ATPackage.Instance.UnregistResponseCallBack<BEnterDragonMsg302>(302, new Action<BEnterDragonMsg302>(this.ReceiveDragonVeinStartMsg));
            RENLABEX.Net.ATPackage.Instance.UnregistResponseCallBack<SRoleDragonCallPlayerMsg478>(0x1de, new Action<SRoleDragonCallPlayerMsg478>(this.HandleSRoleDragonCallPlayerMsg));
            RENLABEX.Net.ATPackage.Instance.UnregistResponseCallBack<SDragonLeaderSelectCountMsg488>(0x1e8, new Action<SDragonLeaderSelectCountMsg488>(this.HandleSDragonLeaderSelectCountMsg));
            RENLABEX.Net.ATPackage.Instance.UnregistResponseCallBack<BBeginSelectLeaderMsg484>(0x1e4, new Action<BBeginSelectLeaderMsg484>(this.HandleBBeginSelectLeaderMsg));
            RENLABEX.Net.ATPackage.Instance.UnregistResponseCallBack<BSelectDragonLeaderResult486>(0x1e6, new Action<BSelectDragonLeaderResult486>(this.HandleBSelectDragonLeaderResult));
            RENLABEX.Net.ATPackage.Instance.UnregistResponseCallBack<BSelectTargetResultMsg490>(0x1ea, new Action<BSelectTargetResultMsg490>(this.HandleBSelectTargetResultMsg));
            RENLABEX.Net.ATPackage.Instance.UnregistResponseCallBack<SLeaderSelectTargetResultMsg495>(0x1ef, new Action<SLeaderSelectTargetResultMsg495>(this.HandleSLeaderSelectTargetResultMsg));
            RENLABEX.Net.ATPackage.Instance.UnregistResponseCallBack<BSendTopDragonPointsMsg491>(0x1eb, new Action<BSendTopDragonPointsMsg491>(this.HandleBSendTopDragonPointsMsg));
            RENLABEX.Net.ATPackage.Instance.UnregistResponseCallBack<SSendDragonMvpMsg493>(0x1ed, new Action<SSendDragonMvpMsg493>(this.HandleSSendDragonMvpMsg));
            RENLABEX.Net.ATPackage.Instance.UnregistResponseCallBack<SDragonBattleStageUpdateMsg498>(0x1f2, new Action<SDragonBattleStageUpdateMsg498>(this.HandleSDragonBattleStageUpdateMsg));
            RENLABEX.Net.ATPackage.Instance.UnregistResponseCallBack<SDragonWarLeaderCallResultMsg1229>(0x4cd, new Action<SDragonWarLeaderCallResultMsg1229>(this.HandleSDragonWarLeaderCallResultMsg));
            RENLABEX.Net.ATPackage.Instance.UnregistResponseCallBack<SDragonSmallBattleCaptureMsg1206>(0x4b6, new Action<SDragonSmallBattleCaptureMsg1206>(this.HandleSDragonSmallBattleCaptureMsg));
            RENLABEX.Net.ATPackage.Instance.UnregistResponseCallBack<SSendBattleSkillListMsg1721>(0x6b9, new Action<SSendBattleSkillListMsg1721>(this.HandleSendBattleSkillListMsg));
            RENLABEX.Net.ATPackage.Instance.UnregistResponseCallBack<SUseBattleSkillResultMsg1723>(0x6bb, new Action<SUseBattleSkillResultMsg1723>(this.HandleUseBattleSkillResultMsg));
            RENLABEX.Net.ATPackage.Instance.UnregistResponseCallBack<BDragonCaptureEnemyOrganMsg1235>(0x4d3, new Action<BDragonCaptureEnemyOrganMsg1235>(this.HandleDragonCaptureEnemyOrganMsg));
            // The progress window is closed and the field cleared only while it is showing.
            if ((this.m_uiDragonVeinProgressLogic != null) && this.m_uiDragonVeinProgressLogic.IsShowing)
            {
                this.m_uiDragonVeinProgressLogic.Close();
                this.m_uiDragonVeinProgressLogic = null;
            }
            if (this.m_aggDragonVeinPresidentMvpLogic != null)
            {
                if (this.m_aggDragonVeinPresidentMvpLogic.IsShowing)
                {
                    this.m_aggDragonVeinPresidentMvpLogic.Close();
                }
                this.m_aggDragonVeinPresidentMvpLogic = null;
            }
            if (this.m_uiBattleSkillLogic != null)
            {
                if (this.m_uiBattleSkillLogic.IsShowing)
                {
                    this.m_uiBattleSkillLogic.Close();
                }
                this.m_uiBattleSkillLogic = null;
            }
            // Restores the default so the next battle begins with the detail flag set.
            this.isNeedShowTheDetailInfo = true;
            if (this.m_aDragonVeinBattleInfo != null)
            {
                this.m_aDragonVeinBattleInfo.Release();
            }
            this.m_aDragonVeinBattleInfo = null;
            this.m_ltBattleSkillInfos = null;
            // All three timer keys are stopped, so no pending leader-close, result-open or
            // arrow-close callback fires after release.
            TimeCallBack.StopAllSelf(this.m_timer);
            TimeCallBack.StopAllSelf(this.m_leaderTimer);
            TimeCallBack.StopAllSelf(this.m_objProjectorTimer);
            base.Release();
        }

        /// <summary>
        /// Sends the vote and records it at once without waiting for a reply. A non-zero
        /// MyVoteRoleId then stops HandleBBeginSelectLeaderMsg from reopening the selection window.
        /// </summary>
        public void SendCSelectDragonLeaderMsg(int roleId)
        {
            CSelectDragonLeaderMsg485 msg = new CSelectDragonLeaderMsg485 {
                roleId = roleId
            };
            RENLABEX.Net.ATPackage.Instance.SendToServer(msg, this.m_iMoudlePlay.Master.NetGame, null);
            this.DragonVeinBattleInfo.MyVoteRoleId = roleId;
            this.DragonVeinBattleInfo.IsSelectedLeader = true;
        }

        /// <summary>
        /// Sends the chosen target as its enum's integer value; nothing local changes here.
        /// </summary>
        public void SendCSelectChangeTargetMsg(E_DragonVeinChangeTarget targetIndex)
        {
            CSelectChangeTargetMsg489 msg = new CSelectChangeTargetMsg489 {
                targetIndex = (int) targetIndex
            };
            RENLABEX.Net.ATPackage.Instance.SendToServer(msg, this.m_iMoudlePlay.Master.NetGame, null);
        }

        /// <summary>
        /// Requests the MVP data, which arrives in HandleSSendDragonMvpMsg.
        /// </summary>
        public void SendCRequestDragonMvpMsg()
        {
            CRequestDragonMvpMsg492 msg = new CRequestDragonMvpMsg492();
            RENLABEX.Net.ATPackage.Instance.SendToServer(msg, this.m_iMoudlePlay.Master.NetGame, null);
        }

        /// <summary>
        /// Sends the leader's gather call; the cooldown is set when the call result message
        /// arrives.
        /// </summary>
        public void SendCLeaderCallGatherMsg()
        {
            CDragonWarLeaderCallGatherMsg1228 msg = new CDragonWarLeaderCallGatherMsg1228();
            RENLABEX.Net.ATPackage.Instance.SendToServer(msg, this.m_iMoudlePlay.Master.NetGame, null);
        }

        /// <summary>
        /// Sends the skill id; the local skill entry is updated only by a successful result in
        /// HandleUseBattleSkillResultMsg.
        /// </summary>
        public void SendUseBattleSkillMsg(int nSkillId)
        {
            CUseBattleSkillMsg1722 msg = new CUseBattleSkillMsg1722 {
                battleskillId = nSkillId
            };
            RENLABEX.Net.ATPackage.Instance.SendToServer(msg, this.m_iMoudlePlay.Master.NetGame, null);
        }

        /// <summary>
        /// Asks for current vote counts, which arrive in HandleSDragonLeaderSelectCountMsg.
        /// </summary>
        public void SendCRequestLeaderSelectCountMsg()
        {
            CRequestLeaderSelectCountMsg487 msg = new CRequestLeaderSelectCountMsg487();
            RENLABEX.Net.ATPackage.Instance.SendToServer(msg, this.m_iMoudlePlay.Master.NetGame, null);
        }

        /// <summary>
        /// Loads the candidate list into the battle record, then shows the selection window.
        /// </summary>
        private void HandleBBeginSelectLeaderMsg(BBeginSelectLeaderMsg484 msg)
        {
            this.DragonVeinBattleInfo.SetUpLeaderInfos(msg);
            // The window opens only when the player has not voted, no president is known and it is
            // not already open, so a repeated begin message does not bring it back.
            if(this.DragonVeinBattleInfo.MyVoteRoleId == 0 && this.DragonVeinBattleInfo.PresidentRoleId == 0 && !this.UiDragonVeinSelectLeaderLogic.IsShowing)
            {
                this.UiDragonVeinSelectLeaderLogic.Open();
            }                  
        }

        /// <summary>
        /// Updates vote counts in the record and then tells listeners to redraw them.
        /// </summary>
        private void HandleSDragonLeaderSelectCountMsg(SDragonLeaderSelectCountMsg488 msg)
        {
            this.DragonVeinBattleInfo.RefreshLeaderInfos(msg);
            if (this.EventRefreshLeaderVote != null)
            {
                this.EventRefreshLeaderVote();
            }
        }

        /// <summary>
        /// Key object that groups the leader-window close timer so it can be stopped as a unit.
        /// </summary>
        private object m_leaderTimer = new object();

        /// <summary>
        /// Stores the election result and shows it in the selection window.
        /// </summary>
        private void HandleBSelectDragonLeaderResult(BSelectDragonLeaderResult486 msg)
        {
            this.DragonVeinBattleInfo.SetSelectDoneLeaderInfos(msg);
            // If the window was closed, it is reopened with the true flag and set to close itself.
            // If it is already open, only its animation state is refreshed and no close timer is
            // started.
            if (!this.UiDragonVeinSelectLeaderLogic.IsShowing)
            {
                this.UiDragonVeinSelectLeaderLogic.Open(true);
                TimeCallBack.StopAllSelf(m_leaderTimer);
                // Stopping first means a second result restarts the one-shot delay of 20 instead
                // of queuing another close.
                TimeCallBack.BeginForNormalCallBack(m_leaderTimer, 20, DelyCloseLeaderSelectWnd, TimeCallBack.E_Style.E_Style_Once);
            }
            else
            {
                this.UiDragonVeinSelectLeaderLogic.RefreshAniState(true);
            }
        }

        /// <summary>
        /// Timer callback. It uses the field, not the property, so a window that was never created
        /// is not created just to be closed.
        /// </summary>
        private void DelyCloseLeaderSelectWnd(object obj)
        {
            TimeCallBack.StopAllSelf(m_leaderTimer);
            if(m_aggDragonVeinSelectLeaderLogic != null && m_aggDragonVeinSelectLeaderLogic.IsShowing)
                m_aggDragonVeinSelectLeaderLogic.Close();
        }

        /// <summary>
        /// Records the server's current target and points the arrow at it.
        /// </summary>
        private void HandleBSelectTargetResultMsg(BSelectTargetResultMsg490 msg)
        {
            // The record can be missing if the battle info was rebuilt after the start message, so
            // it is recreated before use.
            if (this.DragonVeinBattleInfo.DragonVeinSelectTargetInfo == null)
            {
                this.DragonVeinBattleInfo.DragonVeinSelectTargetInfo = new CDragonVeinSelectTargetInfo();
            }
            this.DragonVeinBattleInfo.DragonVeinSelectTargetInfo.CurrTragetType = (E_DragonVeinChangeTarget) msg.tragetIndexId;
            this.DragonVeinBattleInfo.DragonVeinSelectTargetInfo.SpriteId = msg.spriteId;
            // When no aim has a para9 equal to the target index, the sprite named by the message
            // is appended. Without it, GetCurAim could not find a target that is not one of the
            // configured posts.
            if (this.DragonVeinBattleInfo.Aims.Find(p =>(( (p != null) && (p.TemplateData != null)) && (p.TemplateData.para9 == msg.tragetIndexId))) == null)
            {
                // A sprite id that is unknown or not an organ sprite gives null and is not added.
                COrganSpriteBase sprite = this.m_iMoudlePlay.World.GetSprite(msg.spriteId) as COrganSpriteBase;
                if (sprite != null)
                {
                    this.DragonVeinBattleInfo.Aims.Add(sprite);
                }
            }
            // Runs after the list update so the projector can find a newly added target.
            this.SetupAimProjector();
            if (this.EventDragonVeinChangeTarget != null)
            {
                this.EventDragonVeinChangeTarget(this.DragonVeinBattleInfo.DragonVeinSelectTargetInfo, (E_DragonVeinChangeTarget) msg.tragetIndexId);
            }
        }

        /// <summary>
        /// Points the player's arrow at the current target and schedules it to turn off after the
        /// config's arrows_update_time.
        /// </summary>
        private void SetupAimProjector()
        {
            // Stops any earlier close timer so it cannot hide this new arrow early.
            TimeCallBack.StopAllSelf(this.m_objProjectorTimer);
            if (this.m_iMoudlePlay.World.Self != null)
            {
                // The target type is matched against para9; a missing match leaves the arrow as it
                // was.
                COrganSpriteBase curAim = this.GetCurAim((int) this.DragonVeinBattleInfo.DragonVeinSelectTargetInfo.CurrTragetType);
                if (curAim != null)
                {
                    this.m_iMoudlePlay.World.Self.SetupAimProjector(true, curAim.Position);
                    // Reads the config without a null check, so a config row must exist once a
                    // target is set.
                    TimeCallBack.BeginForNormalCallBack(this.m_objProjectorTimer, (float) this.GetDragonVeinConfigData.arrows_update_time, new TimeCallBack.DelegateNormalCallBack(this.CloseAimProjector), TimeCallBack.E_Style.E_Style_Once);
                }
            }
        }

        /// <summary>
        /// The object parameter fits the timer callback signature; direct callers pass null.
        /// </summary>
        private void CloseAimProjector(object iTarget)
        {
            TimeCallBack.StopAllSelf(this.m_objProjectorTimer);
            if (this.m_iMoudlePlay.World.Self != null)
            {
                // Hiding passes false with a zero vector, and the position is ignored.
                this.m_iMoudlePlay.World.Self.SetupAimProjector(false, new Vector3());
            }
        }

        /// <summary>
        /// Key object for the arrow-close timer, shared by SetupAimProjector, CloseAimProjector,
        /// OnChangeMap and Release.
        /// </summary>
        private object m_objProjectorTimer = new object();

        /// <summary>
        /// Starts the cooldown of the command the leader just used, stored as an absolute local
        /// tick deadline per target type.
        /// </summary>
        private void HandleSLeaderSelectTargetResultMsg(SLeaderSelectTargetResultMsg495 msg)
        {
            if (this.DragonVeinBattleInfo.DragonVeinPresidentConfigInfo == null)
            {
                this.DragonVeinBattleInfo.DragonVeinPresidentConfigInfo = new List<CDragonVeinPresidentConfigInfo>();
            }
            int count = this.DragonVeinBattleInfo.DragonVeinPresidentConfigInfo.Count;
            bool flag = false;
            for (int i = 0; i < count; i++)
            {
                // Entries are matched by target type, so each type keeps one entry that is
                // overwritten on reuse.
                if (((int) this.DragonVeinBattleInfo.DragonVeinPresidentConfigInfo[i].TragetWayType) == msg.targetIndex)
                {
                    this.DragonVeinBattleInfo.DragonVeinPresidentConfigInfo[i].TragetWayType = (E_DragonVeinChangeTarget) msg.targetIndex;
                    // selectCd is scaled by 0x3e8 and added to the current tick. For example,
                    // selectCd 0 gives a deadline equal to now, which reads as no cooldown left.
                    this.DragonVeinBattleInfo.DragonVeinPresidentConfigInfo[i].EndCDTime = (msg.selectCd * 0x3e8) + CTools.TickCount();
                    flag = true;
                    break;
                }
            }
            // The first use of a type appends a new entry with the same deadline rule.
            if (!flag)
            {
                CDragonVeinPresidentConfigInfo item = new CDragonVeinPresidentConfigInfo();
                item.TragetWayType = (E_DragonVeinChangeTarget) msg.targetIndex;
                item.EndCDTime = (msg.selectCd * 0x3e8) + CTools.TickCount();
                this.DragonVeinBattleInfo.DragonVeinPresidentConfigInfo.Add(item);
            }
            // Passes the current selected-target record, which may still be null if no target
            // result has arrived yet.
            if (this.EventDragonVeinChangeTarget != null)
            {
                this.EventDragonVeinChangeTarget(this.DragonVeinBattleInfo.DragonVeinSelectTargetInfo, (E_DragonVeinChangeTarget) msg.targetIndex);
            }
        }

        /// <summary>
        /// Overwrites all score fields from the message, then hands the same rank object to
        /// listeners.
        /// </summary>
        private void HandleBSendTopDragonPointsMsg(BSendTopDragonPointsMsg491 msg)
        {
            this.DragonVeinBattleInfo.DragonVeinPointsRankInfo.OwnerKillsCount = msg.ownerKills;
            this.DragonVeinBattleInfo.DragonVeinPointsRankInfo.EnemyKillsCount = msg.enemyKills;
            this.DragonVeinBattleInfo.DragonVeinPointsRankInfo.KillNum = msg.killNum;
            this.DragonVeinBattleInfo.DragonVeinPointsRankInfo.DeadNum = msg.deadNum;
            this.DragonVeinBattleInfo.DragonVeinPointsRankInfo.HelpKillNum = msg.helpkillNum;
            this.DragonVeinBattleInfo.DragonVeinPointsRankInfo.Points = msg.battlePoint;
            if (this.EventDragonVeinPointsRank != null)
            {
                this.EventDragonVeinPointsRank(this.DragonVeinBattleInfo.DragonVeinPointsRankInfo);
            }
        }

        /// <summary>
        /// Null until the first MVP message; each later message replaces it with a new object.
        /// </summary>
        public CDragonVeinMvpInfo DragonVeinMvpInfo =>
            this.m_mvpInfo;

        /// <summary>
        /// Builds the end-of-battle summary and opens the result window after a delay of 5.
        /// </summary>
        private void HandleSSendDragonMvpMsg(SSendDragonMvpMsg493 msg)
        {
            int count;
            // A new object each time, so entries from an earlier message never pile up.
            this.m_mvpInfo = new CDragonVeinMvpInfo();
            this.m_mvpInfo.m_MvpInfo = new CDragonRoleInfo(msg.mvpInfo);
            this.m_mvpInfo.m_MvpInfo.MvpType = E_DragonVeinMvpType.MVP;
            // Kill, serial-kill and assist leaders are tagged with their MVP type and split by
            // union. For example, an entry whose unionId equals SelfUnionId goes to the player's
            // list, and any other goes to the enemy list. Each list keeps the order kill, serial
            // kill, assist, points.
            for (int i = 0; i < msg.killMost.Count; i++)
            {
                CDragonRoleInfo item = new CDragonRoleInfo(msg.killMost[i]);
                item.MvpType = E_DragonVeinMvpType.MaxKill;
                if (msg.killMost[i].unionId == this.DragonVeinBattleInfo.SelfUnionId)
                {
                    this.m_mvpInfo.m_ltOwnerMvpRoleInfos.Add(item);
                }
                else
                {
                    this.m_mvpInfo.m_ltEnemyMvpInfos.Add(item);
                }
            }
            for (int j = 0; j < msg.contKillMost.Count; j++)
            {
                CDragonRoleInfo info2 = new CDragonRoleInfo(msg.contKillMost[j]);
                info2.MvpType = E_DragonVeinMvpType.MaxSerialKill;
                if (msg.contKillMost[j].unionId == this.DragonVeinBattleInfo.SelfUnionId)
                {
                    this.m_mvpInfo.m_ltOwnerMvpRoleInfos.Add(info2);
                }
                else
                {
                    this.m_mvpInfo.m_ltEnemyMvpInfos.Add(info2);
                }
            }
            for (int k = 0; k < msg.helpKillMost.Count; k++)
            {
                CDragonRoleInfo info3 = new CDragonRoleInfo(msg.helpKillMost[k]);
                info3.MvpType = E_DragonVeinMvpType.MaxAssisKill;
                if (msg.helpKillMost[k].unionId == this.DragonVeinBattleInfo.SelfUnionId)
                {
                    this.m_mvpInfo.m_ltOwnerMvpRoleInfos.Add(info3);
                }
                else
                {
                    this.m_mvpInfo.m_ltEnemyMvpInfos.Add(info3);
                }
            }
            // Point leaders are split the same way but get no MvpType, so they keep whatever the
            // constructor sets.
            for (int m = 0; m < msg.pointMost.Count; m++)
            {
                if (msg.pointMost[m].unionId == this.DragonVeinBattleInfo.SelfUnionId)
                {
                    this.m_mvpInfo.m_ltOwnerMvpRoleInfos.Add(new CDragonRoleInfo(msg.pointMost[m]));
                    continue;
                }
                this.m_mvpInfo.m_ltEnemyMvpInfos.Add(new CDragonRoleInfo(msg.pointMost[m]));
            }
            this.m_mvpInfo.m_OwnerInfo = new CDragonRoleInfo(msg.ownerInfo);
            // Attack and defend names are mapped onto the player's side using the AttackState
            // fixed at battle start.
            if (this.DragonVeinBattleInfo.AttackState == E_AttackStateType.Attack)
            {
                this.m_mvpInfo.m_strOwnerMvpUnionName = msg.attackUnionName;
                this.m_mvpInfo.m_strEnemyMvpUnionName = msg.defendUnionName;
            }
            else
            {
                this.m_mvpInfo.m_strOwnerMvpUnionName = msg.defendUnionName;
                this.m_mvpInfo.m_strEnemyMvpUnionName = msg.attackUnionName;
            }
            this.m_mvpInfo.isWin = msg.isWin;
            // A null reward list leaves ltItemNeeds as constructed.
            if (msg.rewardItem != null)
            {
                count = msg.rewardItem.Count;
                for(int k = 0; k < count; k++)
                    this.m_mvpInfo.ltItemNeeds.Add(new ItemNeed(msg.rewardItem[k].itemModelId, msg.rewardItem[k].itemNum));               
            }
            // Stopping first means a repeated MVP message restarts the delay instead of opening
            // the result window twice.
            TimeCallBack.StopAllSelf(m_timer);
            TimeCallBack.BeginForNormalCallBack(m_timer, 5, DelayDragonVeinResult, TimeCallBack.E_Style.E_Style_Once);
        }

        private object m_timer = new object();

        /// <summary>
        /// One-shot timer callback that opens the win-or-lose window for the DragonVein result with
        /// the value 30.
        /// </summary>
        private void DelayDragonVeinResult(object obj)
        {
            TimeCallBack.StopAllSelf(m_timer);
            this.m_iMoudlePlay.WinOrLoseResultLogic.Open(ECombatResult.DragonVein, 30 * 1.0f);
        }

        /// <summary>
        /// Stores the new stage and converts its server end time into a local tick deadline.
        /// </summary>
        private void HandleSDragonBattleStageUpdateMsg(SDragonBattleStageUpdateMsg498 msg)
        {
            this.DragonVeinBattleInfo.Stage = (E_DragonVeinBattleStage) msg.stageIndex;
            // Remaining server seconds are scaled by 0x3e8 and added to the local tick. For
            // example, stageLastTime 1060 with server time 1000 gives 60 * 0x3e8 + tick. A zero
            // stageLastTime gives 0, which means no countdown.
            this.DragonVeinBattleInfo.CDEndTime = (msg.stageLastTime == 0) ? 0 : (((msg.stageLastTime - ((int) CGameMaster.Instance.CurServerTime)) * 0x3e8) + CTools.TickCount());
            if (this.EventDragonVeinPreBattleStageChange != null)
            {
                this.EventDragonVeinPreBattleStageChange(this.DragonVeinBattleInfo.Stage, this.DragonVeinBattleInfo.CDEndTime);
            }
            // Same test as in the start handler, so the president gets the progress window as soon
            // as the stage reaches APREPAREDONE.
            if ((this.DragonVeinBattleInfo.Stage >= E_DragonVeinBattleStage.APREPAREDONE) && (this.DragonVeinBattleInfo.IsSelfPresident && !this.DragonVeinProgressLogic.IsShowing))
            {
                this.DragonVeinProgressLogic.Open();
            }
        }

        /// <summary>
        /// The call cooldown arrives already in the unit RefreshCommandCd adds to the tick, so it
        /// is passed through unscaled.
        /// </summary>
        private void HandleSDragonWarLeaderCallResultMsg(SDragonWarLeaderCallResultMsg1229 msg)
        {
            this.RefreshCommandCd(E_DragonVeinChangeTarget.Call, msg.callCd);
        }

        /// <summary>
        /// Updates or adds the cooldown entry for one command type as an absolute local deadline,
        /// then raises EventDragonVeinLeaderCallResulte with the raw cooldown.
        /// </summary>
        private void RefreshCommandCd(E_DragonVeinChangeTarget TargetType, int cdTimeMs)
        {
            if (this.DragonVeinBattleInfo.DragonVeinPresidentConfigInfo == null)
            {
                this.DragonVeinBattleInfo.DragonVeinPresidentConfigInfo = new List<CDragonVeinPresidentConfigInfo>();
            }
            int count = this.DragonVeinBattleInfo.DragonVeinPresidentConfigInfo.Count;
            bool flag = false;
            for (int i = 0; i < count; i++)
            {
                if (this.DragonVeinBattleInfo.DragonVeinPresidentConfigInfo[i].TragetWayType == TargetType)
                {
                    // Unlike the target handler, no 0x3e8 scaling is applied here. For example,
                    // cdTimeMs 3000 at tick 120000 gives EndCDTime 123000.
                    this.DragonVeinBattleInfo.DragonVeinPresidentConfigInfo[i].EndCDTime = cdTimeMs + CTools.TickCount();
                    flag = true;
                    break;
                }
            }
            if (!flag)
            {
                CDragonVeinPresidentConfigInfo item = new CDragonVeinPresidentConfigInfo();
                item.TragetWayType = TargetType;
                item.EndCDTime = cdTimeMs + CTools.TickCount();
                this.DragonVeinBattleInfo.DragonVeinPresidentConfigInfo.Add(item);
            }
            // Listeners get the raw duration, not the deadline.
            if (this.EventDragonVeinLeaderCallResulte != null)
            {
                this.EventDragonVeinLeaderCallResulte(cdTimeMs);
            }
        }

        /// <summary>
        /// Records which union holds the small battle point and when the capture completes.
        /// </summary>
        private void HandleSDragonSmallBattleCaptureMsg(SDragonSmallBattleCaptureMsg1206 msg)
        {
            // The holder set at start from the defending camp is replaced here.
            this.DragonVeinBattleInfo.HoldingUnionId = msg.unionId;
            // This stores the capture time in milliseconds plus the current local tick, so the
            // value is an absolute deadline like the cooldown end times.
            this.DragonVeinBattleInfo.CaptureTime = (msg.captureTime * 0x3e8) + CTools.TickCount();
            // A finished capture clears the danger warning, which HandleDragonCaptureEnemyOrganMsg
            // can raise again.
            this.DragonVeinBattleInfo.IsShowDanger = false;
            if (this.EventDragonVeinSmallBattleCaptureChange != null)
            {
                this.EventDragonVeinSmallBattleCaptureChange();
            }
        }

        /// <summary>
        /// Shows or clears the danger warning from the capture state.
        /// </summary>
        private void HandleDragonCaptureEnemyOrganMsg(BDragonCaptureEnemyOrganMsg1235 msg)
        {
            // Only captureState 1 turns the warning on; any other value turns it off.
            this.DragonVeinBattleInfo.IsShowDanger = msg.captureState == 1;
            if (this.EventDangerNoticeRefresh != null)
            {
                this.EventDangerNoticeRefresh(this.DragonVeinBattleInfo.IsShowDanger);
            }
        }

        /// <summary>
        /// Replaces the skill list with the server's skills and shows the skill window.
        /// </summary>
        private void HandleSendBattleSkillListMsg(SSendBattleSkillListMsg1721 msg)
        {
            int count;
            // A null or empty message changes nothing: the old list stays and the window is not
            // opened.
            if (((msg.battleSkillInfo != null) && (msg.battleSkillInfo.Count != 0)) && (msg.battleSkillInfo != null))
            {
                if (this.m_ltBattleSkillInfos == null)
                {
                    this.m_ltBattleSkillInfos = new List<BattleSkillInfo>();
                }
                // The list is reused and cleared rather than replaced, so the object handed to the
                // window keeps the same reference.
                if (this.m_ltBattleSkillInfos.Count > 0)
                {
                    this.m_ltBattleSkillInfos.Clear();
                }
                count = msg.battleSkillInfo.Count;
                for (int i = 0; i < count; i++)
                {
                    this.m_ltBattleSkillInfos.Add(new BattleSkillInfo(msg.battleSkillInfo[i]));
                }
                // Opened even when already showing, passing the refreshed list.
                this.UiBattleSkillLogic.Open(this.m_ltBattleSkillInfos);
            }
        }

        /// <summary>
        /// Applies a successful skill use to the matching local entry in place.
        /// </summary>
        private void HandleUseBattleSkillResultMsg(SUseBattleSkillResultMsg1723 msg)
        {
            // Failed results, and results that arrive after the list was released, are ignored.
            if (msg.result && (this.m_ltBattleSkillInfos != null))
            {
                // The first entry with the same skill id wins; an unknown id changes nothing and
                // raises no event.
                BattleSkillInfo info = this.m_ltBattleSkillInfos.Find(p => (((p != null) && (p.BattleSkillId == msg.battleSkill.battleSkillId))));
                if (info != null)
                {
                    info.SetUp(msg.battleSkill);
                    if (this.EventBattleSkillUpdate != null)
                    {
                        this.EventBattleSkillUpdate(info);
                    }
                }
            }
        }

        /// <summary>
        /// Returns the first aim whose para9 equals type, in Aims order, skipping null
        /// placeholders. It returns null when there is no match.
        /// </summary>
        public COrganSpriteBase GetCurAim(int type)
        {
            // Negative types always return null.
            if (type < 0)
            {
                return null;
            }
            // No aims are searched until a target record exists; the start message creates one.
            if (this.DragonVeinBattleInfo.DragonVeinSelectTargetInfo != null)
            {
                int count = this.DragonVeinBattleInfo.Aims.Count;
                for (int i = 0; i < count; i++)
                {
                    COrganSpriteBase base2 = this.DragonVeinBattleInfo.Aims[i];
                    if (((base2 != null) && (base2.TemplateData != null)) && (base2.TemplateData.para9 == type))
                    {
                        return base2;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Sends the player walking toward the target of the given type; nothing happens when
        /// GetCurAim finds none.
        /// </summary>
        public void FindAim(E_DragonVeinChangeTarget type)
        {
            COrganSpriteBase organSpriteByModelId = this.GetCurAim((int) type);
            if (organSpriteByModelId != null)
            {
                // Builds a user-level path request to the target's current position, handed to the
                // player's controller as a FindPath control.
                CCPFindPath iTarget = new CCPFindPath(0, E_FindPathLevel.User, organSpriteByModelId.Position);
                this.m_iMoudlePlay.World.SelfController.ApplyControl(CControllerBase.E_ControlType.FindPath, new object[] { iTarget });
            }
        }

        /// <summary>
        /// Runs after a map change completes. It clears targeting only when the new world is not
        /// type 4, so moving between type-4 worlds keeps the current id and config.
        /// </summary>
        private void OnChangeMap()
        {
            if (((this.m_iMoudlePlay != null) && (this.m_iMoudlePlay.World != null)) && (this.m_iMoudlePlay.World.DatWorldTemplate != null))
            {
                // The arrow is hidden directly rather than through CloseAimProjector, and the
                // timer is stopped right after.
                if (4 != this.m_iMoudlePlay.World.DatWorldTemplate.world_type)
                {
                    this.DragonVeinBattleInfo.Aims.Clear();
                    if (this.m_iMoudlePlay.World.Self != null)
                    {
                        this.m_iMoudlePlay.World.Self.SetupAimProjector(false, new Vector3());
                    }
                    TimeCallBack.StopAllSelf(this.m_objProjectorTimer);
                    this.isNeedShowTheDetailInfo = true;
                    // Clearing the id and config means a later start message must set them again
                    // before aims can be rebuilt.
                    this.m_nCurDragonVeinId = 0;
                    this.m_aDragonVeinData = null;
                }
            }
        }

        /// <summary>
        /// Runs when a map change begins: it drops battle data and closes the MVP window if it is
        /// open, keeping its object.
        /// </summary>
        private void OnBeginChangeMap()
        {
            this.ReleaseInfo();
            if ((this.m_aggDragonVeinPresidentMvpLogic != null) && this.m_aggDragonVeinPresidentMvpLogic.IsShowing)
            {
                this.m_aggDragonVeinPresidentMvpLogic.Close();
            }
        }

        /// <summary>
        /// Drops cached battle data before the base reconnect logic runs, so state from before the
        /// reconnect is not reused.
        /// </summary>
        public override void ReconnectSuccess()
        {
            this.ReleaseInfo();
            base.ReconnectSuccess();
        }

        /// <summary>
        /// Shared by map-change start and reconnect. It drops the skill list, closes the skill
        /// window and releases the battle record.
        /// </summary>
        private void ReleaseInfo()
        {
            // After this, skill results are ignored until a new skill list arrives.
            this.m_ltBattleSkillInfos = null;
            if ((this.m_uiBattleSkillLogic != null) && this.m_uiBattleSkillLogic.IsShowing)
            {
                this.m_uiBattleSkillLogic.Close();
            }
            if (this.m_aDragonVeinBattleInfo != null)
            {
                this.m_aDragonVeinBattleInfo.Release();
            }
            // The next DragonVeinBattleInfo access creates an empty record.
            this.m_aDragonVeinBattleInfo = null;
        }

        public delegate void DelegateCallItemChange(int nNumber);

        /// <summary>
        /// Raised with the current selected-target record, which can be null from the leader
        /// handler, and the target type from the message.
        /// </summary>
        public delegate void DelegateDragonVeinChangeTarget(CDragonVeinSelectTargetInfo info, E_DragonVeinChangeTarget CdType);

        /// <summary>
        /// cdTime is the raw cooldown passed to RefreshCommandCd, not its deadline.
        /// </summary>
        public delegate void DelegateDragonVeinLeaderCallResulte(int cdTime);

        public delegate void DelegateDragonVeinOpenMVPListChange(bool bIsOpen);

        public delegate void DelegateDragonVeinPointsRank(CDragonVeinPointsRankInfo info);

        /// <summary>
        /// cd is CDEndTime: an absolute local tick deadline, or 0 when the stage has no countdown.
        /// </summary>
        public delegate void DelegateDragonVeinPreBattleStageChange(E_DragonVeinBattleStage stage, int cd);

        public delegate void DelegateDragonVeinSmallBattleCaptureChange();

        public delegate void DelegateDragonVeinStartOrEndChange(bool bIsStart);
    }
}
