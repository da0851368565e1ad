/*
 * Backs the union activity window. It loads the window together with its list-row, detail, star
 * and reward panels. It turns each union activity's configuration and live state into button text,
 * a hint type and a hint string for the view. It also routes a clicked activity to the matching
 * action, such as pathfinding, opening another window or starting a party. Activity records are
 * looked up by their E_UnionActivityType value, and their para_2 links to an ActiveBaseData entry
 * that decides timing and the required union level. Open caches the party build and registers the
 * 204 and 209 message callbacks, which forward to the two public events; Close unregisters them
 * and clears the requested activity id.
 */
using RENLABEX.Data;
using RENLABEX.Engine;
using RENLABEX.Game;
using LiteCommon;
using LiteExtra;
using message;
using System;
using UnityEngine;

namespace RENLABEX.Ui
{
    public class UiUnionBigActiviteLogic : UiFrameViewLogic
    {
        #region [Path]
        //活动页面-1
        public const string strPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_UnionMemberWindow/ui_Union_ActivityWindow.prefab";

        /// <summary>
        /// Template for one row in the activity list, queued as a panel in Open.
        /// </summary>
        public const string strActiveItemPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_UnionMemberWindow/ActivityWindow_model.prefab";

        /// <summary>
        /// Detail panel prefab; this one and the next two are all queued in Open, whichever
        /// activity ends up shown.
        /// </summary>
        public const string strActiveBossDetailPanel = "Assets/Source_UI/UISource/Source_Prefab/package_ui_UnionMemberWindow/ActivityWindow_UnionBoss.prefab";

        public const string strActiveDungeonDetailPanel = "Assets/Source_UI/UISource/Source_Prefab/package_ui_UnionMemberWindow/ActivityWindow_Shenmu.prefab";

        public const string strActiveNormalDetailPanel = "Assets/Source_UI/UISource/Source_Prefab/package_ui_UnionMemberWindow/ActivityWindow_WuZi.prefab";


        /// <summary>
        /// Star row and reward entry templates, also queued as panels in Open.
        /// </summary>
        public const string strItemStarPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_UnionMemberWindow/GuildBossMain_StarTableModel.prefab";
        public const string strAwardItemPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_UnionMemberWindow/GuildBossMain_RewardModel.prefab";

        #endregion


        /// <summary>
        /// Party state read by the button-text and hint methods, which tolerate null; Open
        /// refreshes it on every opening, and GotoPartyArea fetches it again if it is still null.
        /// </summary>
        CUnionPartyBuild m_aPartyBuild;


        public CMoudlePlay MoudlePlay
        {
            get
            {
                return m_iMoudlePlay;
            }
        }

        CMoudlePlay m_iMoudlePlay;

        /// <summary>
        /// Activity id received as nPara1 through AnalyseParas and reset to 0 on Close; it is
        /// public both directly and through CurrentOpenActivityId.
        /// </summary>
        public int m_aOpenActivityId;

        /// <summary>
        /// Raised from the message 204 callback while the window is open; the delegate takes no
        /// arguments, so the message payload does not reach subscribers.
        /// </summary>
        public DelegateLastVitalityInfoUpdate EventLastVitalityInfoUpdate;

        /// <summary>
        /// Raised the same way from the message 209 callback.
        /// </summary>
        public DelegateUnionPartyActivityUpdate EventUnionPartyActivityUpdate;

        UiActivtyTipLogic m_aActivetyTips;

        #region [属性]




        public int CurrentOpenActivityId
        {
            get { return m_aOpenActivityId; }
            set { m_aOpenActivityId = value; }
        }



        #endregion
        public UiUnionBigActiviteLogic(CMoudlePlay _iMoudle)
        {

            m_iMoudlePlay = _iMoudle;
        }
        public override void Open()
        {
            // Closing an open window first runs Close, which unregisters the two callbacks, so the
            // registrations below are not added twice.
            if (IsShowing)
            {
                Close();
            }
            AddNeedResources(strPath, TUiResourceType.EUi);
            AddNeedResources(strActiveItemPath, TUiResourceType.EPanel);
            AddNeedResources(strActiveBossDetailPanel, TUiResourceType.EPanel);

            AddNeedResources(strActiveDungeonDetailPanel, TUiResourceType.EPanel);
            AddNeedResources(strActiveNormalDetailPanel, TUiResourceType.EPanel);

            AddNeedResources(strItemStarPath, TUiResourceType.EPanel);
            AddNeedResources(strAwardItemPath, TUiResourceType.EPanel);

            // Refreshed on every open, so the hint and button methods read the current party
            // build.
            m_aPartyBuild = m_iMoudlePlay.LogicUnion.PartyBuild;

            // Paired with the unregistrations in Close; each opening adds exactly one of each.
            MessageDispatcher.Instance.RegisterMsgCallback(209, OnUnionActivityUpdate);
            MessageDispatcher.Instance.RegisterMsgCallback(204, OnLastVitalityInfoUpdate);

            base.Open();
        }

        public override void AnalyseParas(int nPara1, int nPara2)
        {
            base.AnalyseParas(nPara1, nPara2);
            // The base class sees the parameters first; only nPara1 is kept, as the activity to
            // open.
            m_aOpenActivityId = nPara1;
        }

        //列表-1中的item点击
        public void OnActiveItemClick(UnionActivityData activityData)
        {
            // Handling lives in LogicUnion, which is given this window as well as the clicked
            // record.
            MoudlePlay.LogicUnion.OnActiveItemClick(activityData, this);
        }

        #region [包含活动跳转] 活动挂点的本质是不同界面，例，寻找NPC、自动寻怪等

        public override void Close()
        {

            // Removes the callbacks added in Open before the base close runs, so no update event
            // is raised for a closed window.
            MessageDispatcher.Instance.UnRegisterMsgCallback(204, OnLastVitalityInfoUpdate);
            MessageDispatcher.Instance.UnRegisterMsgCallback(209, OnUnionActivityUpdate);
            m_aOpenActivityId = 0;
            base.Close();
        }



        /// <summary>
        /// Uses two lookups: the union activity record keyed by the enum value, then the
        /// ActiveBaseData keyed by its para_2, which LogicActivity tests against today. A miss at
        /// either step yields false.
        /// </summary>
        public bool CheckActivityIsInToday(E_UnionActivityType type)
        {
            UnionActivityData unionActivityInfo = null;
            if (AData<UnionActivityData>.Dict.TryGetValue((int)type, out unionActivityInfo))
            {
                if (unionActivityInfo != null)
                {
                    ActiveBaseData data = null;
                    if (AData<ActiveBaseData>.Dict.TryGetValue(unionActivityInfo.para_2, out data))
                    {
                        return CGameMaster.Instance.MoudlePlay.LogicActivity.IsToday(data);
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Uses the same lookup chain as CheckActivityIsInToday. When either record is missing, the
        /// current time is returned, so callers get the present moment rather than an exception.
        /// </summary>
        public DateTime GetNextOpenTimeByUnionActiveId(int unionActiveId)
        {
            UnionActivityData unionActivityInfo = null;
            if (AData<UnionActivityData>.Dict.TryGetValue(unionActiveId, out unionActivityInfo))
            {
                if (unionActivityInfo != null)
                {
                    ActiveBaseData data = null;
                    if (AData<ActiveBaseData>.Dict.TryGetValue(unionActivityInfo.para_2, out data))
                    {
                        return CGameMaster.Instance.MoudlePlay.LogicActivity.GetNextOpen(data);
                    }
                }
            }
            return DateTime.Now;
        }

        /// <summary>
        /// Refuses with a notice while the boss state is Not_Open_Level or Not_Open_Time. Otherwise
        /// it sets a user-level path to the configured boss position and closes the union window.
        /// </summary>
        public void GotoCallBoss()
        {
            UnionBossManager unionBossManager = CGameMaster.Instance.MoudlePlay.LogicUnion.M_UnionBossManager;
            if (unionBossManager.BossState == UnionBossManager.UnionBossState.Not_Open_Level)
            {
                CGameMaster.Instance.MoudlePlay.ShowNotice(CTools.GetTextByStrID(90095337), 0, true);
                return;
            }
            if (unionBossManager.BossState == UnionBossManager.UnionBossState.Not_Open_Time)
            {
                CGameMaster.Instance.MoudlePlay.ShowNotice(90095329, 0);
                return;
            }
            CUnionFindPath aPath = new CUnionFindPath(E_FindPathLevel.User);
            aPath.BSvPos = true;
            aPath.V3Set = UnionConfigData.GetData().the_boss_pos;
            CGameMaster.Instance.MoudlePlay.World.SelfController.ApplyControl(CControllerBase.E_ControlType.FindPath, aPath);
            CGameMaster.Instance.MoudlePlay.CloseUiMainFrameLogic(E_UIForType.UI_Union);
        }

        #endregion


        /// <summary>
        /// Only the party activity varies. The activity must be open and not yet full, the party
        /// itself must not have started, and the player must pass IsPresident or IsSubpresident.
        /// Then the text depends on whether the player stands in the party area. These two texts
        /// match the two paths GotoPartyArea takes for a leader: starting the party on the spot or
        /// walking there. Every other case, including a null anywhere along the party chain, gets
        /// the default text.
        /// </summary>
        public string GetUnionActivityNormalBtnText(E_UnionActivityType activityType)
        {
            if (activityType == E_UnionActivityType.Party) //帮派聚会，加上距离判定
            {
                if (m_aPartyBuild != null &&
                    m_aPartyBuild.PartyInfo != null &&
                    m_aPartyBuild.PartyInfo.UnionActivityInfo != null &&
                    m_aPartyBuild.PartyInfo.UnionActivityInfo.ActiveState == E_UnionActivityState.Open && //聚会开启中
                    !m_aPartyBuild.PartyInfo.UnionActivityInfo.JoinedMax() &&
                    !m_aPartyBuild.PartyInfo.Open
                    )
                {
                    //可申请参加，会长或者副会长
                    CLogicUnion logicUnion = CGameMaster.Instance.MoudlePlay.LogicUnion;
                    if (logicUnion.IsPresident() || logicUnion.IsSubpresident())
                    {
                        if (m_aPartyBuild.InPartyArea())
                        {
                            return CTools.GetTextByStrID(90095729);
                        }
                        return CTools.GetTextByStrID(90090318);
                    }
                }
            }
            return CTools.GetTextByStrID(90090064);
        }

        /// <summary>
        /// Hint text is produced as a side effect of GetHintType and read through UnLockHint, so
        /// GetHintType has to be called first for the activity in question; each call resets it to
        /// an empty string.
        /// </summary>
        string m_strHint;

        public String UnLockHint
        {
            get
            {
                return m_strHint;
            }
        }

        /// <summary>
        /// Classifies an activity into a hint type for the view and fills m_strHint to match. Each
        /// activity family has its own rules. A type outside the families checked here, or a
        /// missing configuration record, returns None.
        /// </summary>
        public E_HintType GetHintType(E_UnionActivityType activityType)
        {
            m_strHint = "";
            if (activityType == E_UnionActivityType.Party) //帮派聚会，加上距离判定
            {
                // Without party data nothing is known, so there is no hint at all.
                if (m_aPartyBuild == null || m_aPartyBuild.PartyInfo == null || m_aPartyBuild.PartyInfo.UnionActivityInfo == null)
                {
                    return E_HintType.None;
                }
                // A party already under way takes precedence over the activity state.
                if (m_aPartyBuild.PartyInfo.Open)
                {
                    m_strHint = CTools.GetTextByStrID(90095314);
                    return E_HintType.Open;
                }
                // Open with room left means it can still be joined; open but at its join limit
                // reports the next opening time instead.
                if (m_aPartyBuild.PartyInfo.UnionActivityInfo.ActiveState == E_UnionActivityState.Open)//聚会开启中
                {
                    if (!m_aPartyBuild.PartyInfo.UnionActivityInfo.JoinedMax())
                    {
                        m_strHint = CTools.GetTextByStrID(90095313);
                        return E_HintType.ActivityOpenFunctionNotOpen;
                    }
                    else
                    {
                        m_strHint = CTools.GetTextByStrID(90095363) + CTools.GetDeltaTimeFormated(GetNextOpenTimeByUnionActiveId((int)activityType));
                        return E_HintType.NextOpenTime;
                    }
                }


                // Not yet in its time window: the hint is the next-open label followed by the
                // formatted remaining time.
                if (m_aPartyBuild.PartyInfo.UnionActivityInfo.ActiveState == E_UnionActivityState.OpenButTimeNotReady)
                {
                    m_strHint = CTools.GetTextByStrID(90095363) + CTools.GetDeltaTimeFormated(GetNextOpenTimeByUnionActiveId((int)activityType));
                    return E_HintType.NextOpenTime;
                }
                // Closed: the hint names the union level required by the linked FunctionCondition.
                // If either record or the condition is missing, control falls through to the final
                // None. Party states such as Complete or End are not handled here and also end in
                // None.
                if (m_aPartyBuild.PartyInfo.UnionActivityInfo.ActiveState == E_UnionActivityState.Close)
                {
                    //没有开启
                    ActiveBaseData aCurActiveBaseData;
                    if (AData<ActiveBaseData>.Dict.TryGetValue(m_aPartyBuild.PartyInfo.UnionActivityInfo.ActivityData.para_2, out aCurActiveBaseData))
                    {
                        CLogicActivity act = CGameMaster.Instance.MoudlePlay.LogicActivity;
                        FunctionCondition cond = aCurActiveBaseData.FunctionCondition;
                        if (cond != null)
                        {
                            string aTip = CTools.GetTextByStrID(90095446);
                            try
                            {
                                // nPare1 is the only format argument; a malformed format string
                                // throws FormatException, which is reported by a notice and turned
                                // into None.
                                m_strHint = string.Format(aTip, cond.nPare1);
                            }
                            catch (Exception everything)
                            {
                                CGameMaster.Instance.MoudlePlay.ShowNotice("Txt为90095446的文字格式异常", 0, true);
                                return E_HintType.None;
                            }
                            return E_HintType.NextOpenUnionLevel;
                        }
                    }
                }
            }

            else if (activityType == E_UnionActivityType.Teach
                || activityType == E_UnionActivityType.Escort)//帮派传功、帮派护送没有时间
            {

                // Teach and Escort have no schedule check here: the open test is delegated to
                // LogicUnion, and anything not open reports the next opening time.
                if (m_iMoudlePlay.LogicUnion.CheckUnionActivityOpenState((int)activityType))
                {
                    m_strHint = CTools.GetTextByStrID(90098109);
                    return E_HintType.Open;
                }
                else
                {
                    m_strHint = CTools.GetTextByStrID(90095363) + CTools.GetDeltaTimeFormated(GetNextOpenTimeByUnionActiveId((int)activityType));
                    return E_HintType.NextOpenTime;
                }
            }

            else if (activityType == E_UnionActivityType.Order
                || activityType == E_UnionActivityType.Dungeon
                )
            {

                // Order and Dungeon only separate Close from every other state; both branches set
                // the same hint text and differ only in the returned type.
                UnionActivityData activityData = null;
                if (AData<UnionActivityData>.Dict.TryGetValue((int)activityType, out activityData))
                {
                    if (m_iMoudlePlay.LogicActivity.CheckActivityOpenState(activityData.para_2) == E_UnionActivityState.Close)
                    {
                        m_strHint = CTools.GetTextByStrID(90098109);
                        return E_HintType.ActivityOpenFunctionNotOpen;
                    }
                    else
                    {
                        m_strHint = CTools.GetTextByStrID(90098109);
                        return E_HintType.Open;
                    }
                }

            }

            else if (activityType == E_UnionActivityType.UnionIvade
                || activityType == E_UnionActivityType.UnionIvadeBoss
                )
            {
                UnionActivityData activityData = null;
                if (AData<UnionActivityData>.Dict.TryGetValue((int)activityType, out activityData))
                {
                    m_strHint = CTools.GetTextByStrID(90098109);
                    ActiveBaseData aCurActiveBaseData = null;
                    if (AData<ActiveBaseData>.Dict.TryGetValue(activityData.para_2, out aCurActiveBaseData))
                    {
                        // The level gate comes before the time state. Missing union info counts as
                        // not reaching the level. For example, a required level 3 against UnionLvl
                        // 2 returns NextOpenUnionLevel. The hint text set above stays in place for
                        // every outcome.
                        int tLevel = aCurActiveBaseData.FunctionCondition.nPare1;
                        if (CGameMaster.Instance.MoudlePlay.LogicUnion.playerUnionInfo == null
                            || tLevel > CGameMaster.Instance.MoudlePlay.LogicUnion.playerUnionInfo.UnionLvl)
                        {
                            return E_HintType.NextOpenUnionLevel;
                        }
                    }

                    // Complete and End are both reported as NextOpenTime, the same as
                    // OpenButTimeNotReady.
                    switch (m_iMoudlePlay.LogicActivity.CheckActivityOpenState(activityData.para_2))
                    {
                        case E_UnionActivityState.Close:
                            return E_HintType.ActivityOpenFunctionNotOpen;
                        case E_UnionActivityState.Open:
                            return E_HintType.Open;
                        case E_UnionActivityState.OpenButTimeNotReady:
                            return E_HintType.NextOpenTime;
                        case E_UnionActivityState.Complete:
                            return E_HintType.NextOpenTime;
                        case E_UnionActivityState.End:
                            return E_HintType.NextOpenTime;
                        default:
                            return E_HintType.None;
                    }
                }
            }
            return E_HintType.None;
        }

        /// <summary>
        /// The Delegram is ignored; the event carries no data.
        /// </summary>
        private void OnLastVitalityInfoUpdate(Delegram delegram)
        {
            if (EventLastVitalityInfoUpdate != null)
            {
                EventLastVitalityInfoUpdate();
            }
        }

        private void OnUnionActivityUpdate(Delegram delegram)
        {
            if (EventUnionPartyActivityUpdate != null)
            {
                EventUnionPartyActivityUpdate();
            }
        }

        public delegate void DelegateLastVitalityInfoUpdate();

        public delegate void DelegateUnionPartyActivityUpdate();

        #region 前往
        /// <summary>
        /// Leader flow: the party must not have started, and a player passing IsPresident or
        /// IsSubpresident must be inside the party area. Then it tries to start the party, closes
        /// the union window only on success, and returns either way. Everyone else, and a leader
        /// outside the area, walks to the party area. The union window closes only if that path
        /// request succeeds.
        /// </summary>
        public void GotoPartyArea()//去聚会
        {
            if (m_aPartyBuild == null)
            {
                m_aPartyBuild = m_iMoudlePlay.LogicUnion.PartyBuild;
            }

            if (m_aPartyBuild == null || m_aPartyBuild.PartyInfo == null)
            {
                return;
            }
            if (!m_aPartyBuild.PartyInfo.Open)//允许发起聚会
            {
                CLogicUnion logicUnion = CGameMaster.Instance.MoudlePlay.LogicUnion;
                if (logicUnion.IsPresident() || logicUnion.IsSubpresident())
                {//会长或者副会长直接前往或者开启聚会
                    if (m_aPartyBuild.InPartyArea())//在聚会地点
                    {
                        if (m_aPartyBuild.OpenParty())//开启聚会成功
                        {
                            CGameMaster.Instance.MoudlePlay.CloseUiMainFrameLogic(E_UIForType.UI_Union);
                        }
                        return;
                    }
                }
            }
            //去开启聚会，走到指定地点
            if (m_aPartyBuild.GotoPartyArea())
            {
                CGameMaster.Instance.MoudlePlay.CloseUiMainFrameLogic(E_UIForType.UI_Union);
            }
        }

        /// <summary>
        /// 通过帮派传功NPC接口传送去帮派传功
        /// </summary>
        public void GotoTeachPage()
        {
            // Blocked with a notice while the player is in the union teaching state. Otherwise the
            // player is sent along a user-level path to the configured entrance position and the
            // union window closes.
            if (m_iMoudlePlay.World.Self.isInUnionTeachingState)
            {
                m_iMoudlePlay.ShowNotice(90095315, 0);
                return;
            }
            CUnionFindPath aPath = new CUnionFindPath(E_FindPathLevel.User);
            aPath.BSvPos = true;
            aPath.V3Set = UnionConfigData.GetData().entrance_position;
            m_iMoudlePlay.World.SelfController.ApplyControl(CControllerBase.E_ControlType.FindPath, aPath);
            m_iMoudlePlay.CloseUiMainFrameLogic(E_UIForType.UI_Union);
        }
        /// <summary>
        /// 通过帮派护送NPC接口传送去帮派护送
        /// </summary>
        public void GotoEscortPage()
        {
            // Uses the same teaching-state check as GotoTeachPage before pathing, through
            // LogicUnion, to the configured escort start NPC.
            if (m_iMoudlePlay.World.Self.isInUnionTeachingState)
            {
                m_iMoudlePlay.ShowNotice(90095315, 0);
                return;
            }
            m_iMoudlePlay.LogicUnion.FindPathInUnion(UnionConfigData.GetData().escort_start_npc_id);
            m_iMoudlePlay.CloseUiMainFrameLogic(E_UIForType.UI_Union);
        }

        /// <summary>
        /// Dispatches on the record's iId cast to E_UnionActivityType, so union activity ids are
        /// expected to equal the enum values, as in the lookups above. Some branches close the
        /// union window and some leave it open; an unknown type is only logged.
        /// </summary>
        public void GotoPage(UnionActivityData activityData)
        {
            E_UnionActivityType type = (E_UnionActivityType)activityData.iId;
            switch (type)
            {
                case E_UnionActivityType.Party:
                    GotoPartyArea();
                    break;
                case E_UnionActivityType.Teach:
                    GotoTeachPage();
                    break;
                case E_UnionActivityType.Escort:
                    GotoEscortPage();
                    break;
                case E_UnionActivityType.Order:
                    m_iMoudlePlay.LogicUnion.UnionOrder.GetUnionOrderCurStateInfo();
                    break;
                case E_UnionActivityType.Task://修行
                    // Finds, by linear search, the live activity info whose id equals para_2; if
                    // none is found, nothing happens.
                    CActivityInfo aActivityInfo = null;
                    if (m_iMoudlePlay.LogicActivity.aSysActivityInfo != null
                        && m_iMoudlePlay.LogicActivity.aSysActivityInfo.ltActivityInfo != null)
                    {
                        for (int i = 0; i < m_iMoudlePlay.LogicActivity.aSysActivityInfo.ltActivityInfo.Count; i++)
                        {
                            if (m_iMoudlePlay.LogicActivity.aSysActivityInfo.ltActivityInfo[i].nActivityId == activityData.para_2)
                            {
                                aActivityInfo = m_iMoudlePlay.LogicActivity.aSysActivityInfo.ltActivityInfo[i];
                                break;
                            }
                        }
                    }
                    if (aActivityInfo == null)
                        return;
                    // A value of -1 skips the task check. If the linked task is in progress or
                    // ready to submit, it is continued instead of travelling.
                    if (aActivityInfo.aActiveData.join_close_jump != -1)
                    {
                        CTaskInfo aTaskInfo = m_iMoudlePlay.LogicTask.GetTaskInfoById(aActivityInfo.aActiveData.join_close_jump);
                        if (aTaskInfo != null)
                        {
                            if (aTaskInfo.eStatus == E_TaskStatus.Handing || aTaskInfo.eStatus == E_TaskStatus.CanSubmit)
                            {
                                m_iMoudlePlay.LogicTask.DoTask(aTaskInfo);
                                return;
                            }
                        }
                    }
                    // Otherwise the first close-jump entry supplies the pathing target inside the
                    // union; arrCloseJumps needs at least one entry here.
                    closeJump aCloseJumpInfo = aActivityInfo.aActiveData.arrCloseJumps[0];
                    m_iMoudlePlay.LogicUnion.FindPathInUnion(aCloseJumpInfo.nPara2);
                    CGameMaster.Instance.MoudlePlay.CloseUiMainFrameLogic(E_UIForType.UI_Union);
                    break;
                case E_UnionActivityType.Dungeon:
                    // Only requests dungeon info; the union window stays open.
                    MoudlePlay.LogicDungeon.SendGetDungeonInfo();   //打开梦渊界面
                    break;
                case E_UnionActivityType.UnionBoss:
                    GotoCallBoss();
                    break;
                case E_UnionActivityType.UnionVS:
                case E_UnionActivityType.UnionIvade:
                case E_UnionActivityType.UnionIvadeBoss:
                case E_UnionActivityType.UnionCopy:
                    // These open the window described by the record's aUiGoTo without closing the
                    // union window; UnionDragonVein below does the same and then closes it.
                    MoudlePlay.OpenUiForType(activityData.aUiGoTo.eType, activityData.aUiGoTo.nPara1, activityData.aUiGoTo.nPara2);  //跳转到界面
                    break;
                case E_UnionActivityType.UnionDragonVein:
                    MoudlePlay.OpenUiForType(activityData.aUiGoTo.eType, activityData.aUiGoTo.nPara1, activityData.aUiGoTo.nPara2);  //跳转到界面
                    CGameMaster.Instance.MoudlePlay.CloseUiMainFrameLogic(E_UIForType.UI_Union);
                    break;
                case E_UnionActivityType.NewUnionWar:
                    MoudlePlay.OpenUiForType(E_UIForType.Ui_NewUnionWarMainWnd);
                    break;
                default:
                    BLog.E(" 缺少类型： " + (E_UnionActivityType)activityData.iId);
                    break;
            }
        }


        #endregion


        #region 详细界面

        /// <summary>
        /// Issues both rank-list requests on the boss manager, then opens the rank list window.
        /// </summary>
        public void RequestBossRankInfo()
        {
            m_iMoudlePlay.LogicUnion.M_UnionBossManager.OpenTheBossRankListWindow();
            m_iMoudlePlay.LogicUnion.M_UnionBossManager.OpenTheLastHurtRankListWindow();
            CGameMaster.Instance.MoudlePlay.UnionBossRankListLogic.Open();
        }

        #endregion


    }
}
