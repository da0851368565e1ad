/*
 * Runs the union escort team window. Init wires buttons and delegates to a UiUnionEscortTeamLogic,
 * and Release removes them again. Each team or escort-cart change reported by that logic rebuilds
 * the view. RefreshPanel first calls RefreshEscortInfo, which switches between the team and
 * no-team pages and shows the leader-only buttons based on three checks: in an escort team, is
 * leader, and escort running. It then calls ShowTeamBaseInfo, which refills the member slots with
 * 3D models. The slot fields bHaveMember and nSpirteId and the m_ltModel list are shared by the
 * rebuild, click and clearing paths, so a rebuild disposes the old models and resets the slots
 * before filling them. A player without an escort team gets the list of other escort teams
 * instead.
 */
using RENLABEX;
using RENLABEX.Data;
using RENLABEX.Engine;
using RENLABEX.Game;
using LiteExtra;
using message;
using System;
using System.Collections.Generic;
using UnityEngine;

namespace RENLABEX.Ui
{
    public class UiUnionEscortTeamDesigner : NGUIDesignerBase
    {
        /// <summary>
        /// One member slot in the team display, set up in the inspector. bHaveMember and nSpirteId
        /// are runtime state written during a rebuild and reset by ClearSingleMemberUiInfo.
        /// </summary>
        [Serializable]
        public class MemberUiInfo
        {
            [SerializeField]
            public bool bMiddleMember;

            [SerializeField]
            public Transform transMemberModelAttachment;

            [SerializeField]
            public UILabel aMemberNameLabel;

            [SerializeField]
            public UILabel aMemberGsValueLabel;

            [SerializeField]
            public Transform aTransTeamLeaderIcon;

            [SerializeField]
            public UITable aUiTableTeamLeaderAndName;

            [SerializeField]
            public Transform m_traMemberGsInfo;

            [SerializeField]
            public Transform m_traClickArea;

            /// <summary>
            /// Claim flag read by GetMemberUiInfo(CTeamMemberInfo), which hands out the first
            /// unclaimed slot. It must be reset before each rebuild, or every slot stays taken and
            /// no member gets placed.
            /// </summary>
            [HideInInspector]
            public bool bHaveMember;

            /// <summary>
            /// -1 marks a slot with no member shown. ShowTeamBaseInfo tests for -1, ModelAreaClick
            /// tests for below zero to offer an invite instead of a member menu, and
            /// GetMemberUiInfo(int) returns the first empty slot when asked for -1.
            /// </summary>
            [HideInInspector]
            public int nSpirteId = -1;

            [SerializeField]
            [Header("玩家等级")]
            public UILabel m_PlayerLevel;

            [SerializeField]
            [Header("巅峰旗子")]
            public GameObject m_peakFlag;

            [SerializeField]
            [Header("头衔")]
            public UISprite m_SchoolIcon;

            [SerializeField]
            [Header("性别Icon")]
            public UISprite m_SexIcon;

            [SerializeField]
            [Header("公会名称")]
            public UILabel m_UnionName;

            [SerializeField]
            [Header("战力数值")]
            public UILabel m_GsLabel;

            [SerializeField]
            [Header("战力刷新Tabel")]
            public UITable m_GsTable;

            [SerializeField]
            [Header("邀请后收益增幅文本")]
            public UILabel m_RewardPlusLabel;

            [SerializeField]
            [Header("隐藏总挂点")]
            public GameObject m_Root;
        }

        [SerializeField]
        [Tooltip("当前押镖小队Table")]
        private UITable teamListTable;

        [SerializeField]
        [Tooltip("当前押镖小队ScrollView")]
        private UIScrollView teamListScroll;

        [SerializeField]
        [Tooltip("没有任何押镖小队的显示对象")]
        private GameObject emptyListObj;

        [SerializeField]
        [Tooltip("当前镖车")]
        private UITexture curEscortTexture;

        [SerializeField]
        [Tooltip("镖车收益比例描述")]
        private UILabel curEscortRewardDesc;

        [SerializeField]
        [Tooltip("今日运镖次数")]
        private UILabel m_uiTodayEscortTimes;

        [SerializeField]
        [Tooltip("队伍状态文本框")]
        private UILabel stateLabel;

        [SerializeField]
        [Tooltip("无队伍时显示的部分")]
        private GameObject noTeamPage;

        [SerializeField]
        [Tooltip("有队伍时显示的部分")]
        private GameObject hasTeamPage;

        [SerializeField]
        [Tooltip("状态显示区")]
        private GameObject stateShowObj;

        [SerializeField]
        [Tooltip("当前移动速度加成")]
        private UILabel curSpeedAddedLabel;

        [SerializeField]
        [Tooltip("当前收益加成")]
        private UILabel curRewardAddedLabel;

        [SerializeField]
        [Tooltip("当前加成根节点")]
        private GameObject curAddedRoot;

        [SerializeField]
        [Header("点击事件")]
        [Tooltip("点击镖车按钮")]
        private GameObject clickEscortCurBtn;

        [SerializeField]
        [Tooltip("点击查看镖车详情按钮")]
        private GameObject clickEscortDetailBtn;

        [SerializeField]
        [Tooltip("点击呼出聊天")]
        private GameObject clickTalkBtn;

        [SerializeField]
        [Tooltip("点击切换普通队伍按钮")]
        private GameObject clickSwitchNormalTeamBtn;

        [SerializeField]
        [Tooltip("点击创建运镖队伍按钮")]
        private GameObject clickCreateEscortTeamBtn;

        [SerializeField]
        [Tooltip("点击发布按钮")]
        private GameObject clickPublishBtn;

        [SerializeField]
        [Tooltip("点击申请按钮")]
        private GameObject clickApplyBtn;

        [SerializeField]
        [Tooltip("点击开始押运")]
        private GameObject clickStartBtn;

        [SerializeField]
        [Tooltip("点击退出队伍按钮")]
        private GameObject clickLeaveTeamBtn;

        [SerializeField]
        [Tooltip("点击关闭按钮")]
        private GameObject clickCloseBtn;

        [SerializeField]
        [Tooltip("点击问号按钮")]
        private GameObject clickTipsBtn;

        /// <summary>
        /// Red-point component found on the apply button in Init and bound to the team apply list.
        /// It stays null when the button lacks the component.
        /// </summary>
        private UiCommonRedPointPanel m_uiTeamApplyRedPoint;

        private UiUnionEscortTeamLogic m_iUiLogic;

        /// <summary>
        /// Pooled rows for the other escort teams. Created only when teamListTable is assigned, and
        /// cleared and dropped in Release.
        /// </summary>
        private DynamicTable<UiUnionEscortTeamItemPanel> teamItems;

        /// <summary>
        /// Tick value before which publishing is refused. It starts at 0, so the first click passes
        /// as soon as CTools.TickCount() is positive.
        /// </summary>
        private int publishColdDownTime;

        /// <summary>
        /// TeamMemberInfo does nothing unless this array has at least five entries. Entries are
        /// filled in array order.
        /// </summary>
        [SerializeField]
        [Header("UI挂点")]
        public MemberUiInfo[] m_arrMemberUiInfo = new MemberUiInfo[5];

        /// <summary>
        /// The index of a click area in this list selects the slot with the same index in
        /// m_arrMemberUiInfo inside ModelAreaClick, so both must be kept in the same order.
        /// </summary>
        public List<Transform> m_ltTransClickArea = new List<Transform>();

        /// <summary>
        /// Models currently attached to the slots. Each entry is disposed by ClearModel, or
        /// individually when a member is removed.
        /// </summary>
        private List<CMyTeamModelInfo> m_ltModel = new List<CMyTeamModelInfo>();

        public override void Init()
        {
            // The lines below dereference m_iUiLogic without a check, so UiLogic must be a
            // UiUnionEscortTeamLogic here.
            m_iUiLogic = (base.UiLogic as UiUnionEscortTeamLogic);
            // Delegate.Combine appends this handler to any already on the logic. Release removes
            // the same method again, so a released designer is no longer called back.
            m_iUiLogic.EventShowTeamInfo = (UiUnionEscortTeamLogic.DelegateShowTeamInfo)Delegate.Combine(m_iUiLogic.EventShowTeamInfo, new UiUnionEscortTeamLogic.DelegateShowTeamInfo(OnTeamUpdate));
            m_iUiLogic.RefreshChangeDartCarPage = (UiUnionEscortTeamLogic.RefreshChangeDartCar)Delegate.Combine(m_iUiLogic.RefreshChangeDartCarPage, new UiUnionEscortTeamLogic.RefreshChangeDartCar(OnRefreshChangeDartCar));
            m_iUiLogic.OnEscortTeamListUpdate += UpdateEscortLists;
            ToolsForUI.AddClickEvent(clickTalkBtn, OnClickChat);
            ToolsForUI.AddClickEvent(clickCreateEscortTeamBtn, OnClickCreateEscortTeam);
            ToolsForUI.AddClickEvent(clickSwitchNormalTeamBtn, OnClickSwitchNormalTeam);
            ToolsForUI.AddClickEvent(clickStartBtn, OnClickStartEscort);
            ToolsForUI.AddClickEvent(clickEscortDetailBtn, OnClickEscortDetailBtn);
            ToolsForUI.AddClickEvent(clickPublishBtn, OnClickPublish);
            ToolsForUI.AddClickEvent(clickApplyBtn, OnClickApply);
            ToolsForUI.AddClickEvent(clickCloseBtn, OnClickClose);
            ToolsForUI.AddClickEvent(clickTipsBtn, OnClickTips);
            ToolsForUI.AddClickEvent(clickLeaveTeamBtn, OnClickLeaveTeam);
            // The row init callback routes apply clicks to OnClickApplyTeam. UpdateEscortLists
            // later sets each filled row's handler to OnClickTeamApply, which adds an in-team
            // check.
            if (teamListTable != null)
            {
                teamItems = new DynamicTable<UiUnionEscortTeamItemPanel>(base.UiLogic, "Assets/Source_UI/UISource/Source_Prefab/package_ui_Union_EscortWindow/EscortTeamWindow_TeamListModel.prefab", teamListTable.transform, delegate (UiUnionEscortTeamItemPanel panel)
                {
                    panel.EventClickApply = OnClickApplyTeam;
                }, false);
            }
            // Click areas have no data of their own. ModelAreaClick finds their slot by their
            // position in m_ltTransClickArea.
            for (int i = 0; i < m_ltTransClickArea.Count; i++)
            {
                Transform transform = m_ltTransClickArea[i];
                if (transform != null)
                {
                    UIEventListener.Get(transform.gameObject).onClick = ModelAreaClick;
                }
            }
            if (clickApplyBtn != null)
            {
                m_uiTeamApplyRedPoint = clickApplyBtn.GetComponent<UiCommonRedPointPanel>();
                if (m_uiTeamApplyRedPoint != null)
                {
                    m_uiTeamApplyRedPoint.Init(m_iUiLogic.MoudlePlay, RedPointFunctionType.TEAM_APPLY_LIST);
                }
            }
            // The base class is initialised only after all handlers and the red point are in
            // place.
            base.Init();
        }

        /// <summary>
        /// Sends the apply request for the row's team ID as is, with no check on the player's
        /// current team.
        /// </summary>
        private void OnClickApplyTeam(CTeamListItemInfo info)
        {
            m_iUiLogic.MoudlePlay.TeamLogic.ApplyForOneTeam(info.nTeamID);
        }

        public override void Release()
        {
            // Delegate.Remove matches on target and method, so this fresh delegate instance
            // removes the one added in Init.
            m_iUiLogic.EventShowTeamInfo = (UiUnionEscortTeamLogic.DelegateShowTeamInfo)Delegate.Remove(m_iUiLogic.EventShowTeamInfo, new UiUnionEscortTeamLogic.DelegateShowTeamInfo(OnTeamUpdate));
            m_iUiLogic.RefreshChangeDartCarPage = (UiUnionEscortTeamLogic.RefreshChangeDartCar)Delegate.Remove(m_iUiLogic.RefreshChangeDartCarPage, new UiUnionEscortTeamLogic.RefreshChangeDartCar(OnRefreshChangeDartCar));
            m_iUiLogic.OnEscortTeamListUpdate -= UpdateEscortLists;
            // Models are disposed and slots reset before the base release runs, so no 3D model
            // stays attached to the closing window.
            ClearModel();
            ClearMemberUiInfo();
            // Detaches ModelAreaClick from every click area that Init bound.
            for (int i = 0; i < m_ltTransClickArea.Count; i++)
            {
                Transform transform = m_ltTransClickArea[i];
                if (transform != null)
                {
                    UIEventListener.Get(transform.gameObject).onClick = null;
                }
            }
            if (teamItems != null)
            {
                teamItems.Clear();
                teamItems = null;
            }
            base.Release();
        }
        /// <summary>
        /// A cart change refreshes only the escort section. Member slots and models stay as they
        /// are.
        /// </summary>
        private void OnRefreshChangeDartCar(DartCarServiceInfo info)
        {
            RefreshEscortInfo();
        }

        /// <summary>
        /// The first full refresh happens once the window has finished showing, not in Init.
        /// </summary>
        public override void ShowFinished()
        {
            RefreshPanel();
            base.ShowFinished();
        }

        private void OnClickClose(GameObject go)
        {
            if (m_iUiLogic != null)
            {
                m_iUiLogic.Close();
            }
        }

        private void OnClickChat(GameObject go)
        {
            if (m_iUiLogic != null)
            {
                m_iUiLogic.ShowChat();
            }
        }

        private void OnClickSwitchNormalTeam(GameObject go)
        {
            m_iUiLogic.SwitchNormalTeam();
        }

        private void OnClickEscortDetailBtn(GameObject go)
        {
            m_iUiLogic.ShowDetail();
        }

        private void OnClickCreateEscortTeam(GameObject go)
        {
            m_iUiLogic.CreateEscortTeam();
        }

        private void OnClickApply(GameObject go)
        {
            m_iUiLogic.MoudlePlay.TeamLogic.UIApplyTeamLogic.Open();
        }

        /// <summary>
        /// Ticks are treated as milliseconds, as the else branch divides by 1000 for seconds.
        /// Publishing at tick 100000 blocks until 160000, and a click at 130000 reports (160000 −
        /// 130000) / 1000 = 30.
        /// </summary>
        private void OnClickPublish(GameObject go)
        {
            if (CTools.TickCount() > publishColdDownTime)
            {
                // The message needs both the server cart info and its cart table row. If either is
                // missing, nothing is sent and no success notice appears.
                DartCarServiceInfo curDartCarServiceInfo = m_iUiLogic.UnionEscort.CurDartCarServiceInfo;
                DartCarData value;
                if (curDartCarServiceInfo != null && AData<DartCarData>.Dict.TryGetValue(curDartCarServiceInfo.DartCarId, out value))
                {
                    string dartCarName = value.name;
                    int teamRoleNum = m_iUiLogic.TeamInfo.GetTeamRoleNum();
                    m_iUiLogic.MoudlePlay.LogicUnion.UnionEscort.SendPublicityMsg(m_iUiLogic.MoudlePlay.SocialLogic.GetEscortPublicityInfo(dartCarName, teamRoleNum));
                    m_iUiLogic.MoudlePlay.ShowNotice(90094198, 0);
                }
                // The cooldown starts even when the send above was skipped.
                publishColdDownTime = CTools.TickCount() + 60000;
            }
            else
            {
                m_iUiLogic.MoudlePlay.ShowNotice(CTools.GetTextByStrID(90090844, (publishColdDownTime - CTools.TickCount()) / 1000), 0, true, false);
            }
        }

        /// <summary>
        /// Any team info event rebuilds the whole panel. The depth argument is not used.
        /// </summary>
        private void OnTeamUpdate(int depth = 0)
        {
            RefreshPanel();
        }

        /// <summary>
        /// Computes all visibility from current team state. When the logic has no current cart
        /// info, the method returns without touching anything, and the widgets keep their previous
        /// state.
        /// </summary>
        private void RefreshEscortInfo()
        {
            if (m_iUiLogic.UnionEscort.CurDartCarServiceInfo != null)
            {
                if (m_uiTodayEscortTimes != null)
                {
                    m_uiTodayEscortTimes.text = CTools.GetTextByStrID(90097241, m_iUiLogic.UnionEscort.LastEscortTimes(false));
                }
                // flag means in any team; flag2 means in an escort team; flag3 means this player
                // leads the current team; flag4 means an escort is under way. Every toggle below
                // is built from these four values.
                bool flag = m_iUiLogic.MoudlePlay.TeamLogic.InTeam();
                bool flag2 = flag && m_iUiLogic.MoudlePlay.TeamLogic.MyTeamInfo.IsEscortTeam;
                bool flag3 = m_iUiLogic.MoudlePlay.TeamLogic.SelfIsLeader();
                bool flag4 = m_iUiLogic.MoudlePlay.LogicUnion.UnionEscort.IsDoingEscort();
                if (flag2)
                {
                    if (noTeamPage != null)
                    {
                        noTeamPage.SetActive(false);
                    }
                    if (hasTeamPage != null)
                    {
                        hasTeamPage.SetActive(true);
                    }
                }
                else
                {
                    if (noTeamPage != null)
                    {
                        noTeamPage.SetActive(true);
                    }
                    if (hasTeamPage != null)
                    {
                        hasTeamPage.SetActive(false);
                    }
                }
                // The state area shows for escort members who are not leader, or for anyone in an
                // escort team once the escort runs. An idle leader sees the four leader buttons
                // instead.
                if (stateShowObj != null)
                {
                    stateShowObj.SetActive(flag2 && (!flag3 || flag4));
                }
                if (clickLeaveTeamBtn != null)
                {
                    clickLeaveTeamBtn.SetActive(flag2 && !flag3);
                }
                // Publish, apply, start and switch share one condition: escort team, leader, and
                // no escort running.
                if (clickPublishBtn != null)
                {
                    clickPublishBtn.SetActive(flag2 && flag3 && !flag4);
                }
                if (clickApplyBtn != null)
                {
                    clickApplyBtn.SetActive(flag2 && flag3 && !flag4);
                }
                if (clickStartBtn != null)
                {
                    clickStartBtn.SetActive(flag2 && flag3 && !flag4);
                }
                if (clickSwitchNormalTeamBtn != null)
                {
                    clickSwitchNormalTeamBtn.SetActive(flag2 && flag3 && !flag4);
                }
                // The state text is only written inside an escort team. Outside one it keeps
                // whatever it held, while its container stays hidden because flag2 is false.
                if (flag2 && !flag4)
                {
                    stateLabel.text = CTools.GetTextByStrID(90094179);
                }
                else if (flag2 && flag4)
                {
                    stateLabel.text = CTools.GetTextByStrID(90097238);
                }
                DartCarServiceInfo curDartCarServiceInfo = m_iUiLogic.UnionEscort.CurDartCarServiceInfo;
                DartCarData value = default(DartCarData);
                if (curDartCarServiceInfo != null && AData<DartCarData>.Dict.TryGetValue(curDartCarServiceInfo.DartCarId, out value))
                {
                    if (curEscortRewardDesc != null)
                    {
                        // With escort runs left, the cart's own display ratio is shown; otherwise
                        // the basic ratio from the union config is used. A ratio of 1.5 becomes
                        // (int)150, shown as "150%". The cast truncates any fraction.
                        if (m_iUiLogic != null && m_iUiLogic.MoudlePlay.LogicUnion.UnionEscort.LastEscortTimes(false) > 0)
                        {
                            curEscortRewardDesc.text = CTools.GetTextByStrID(90094170, (int)(value.escort_reward_display * 100f) + "%");
                        }
                        else
                        {
                            curEscortRewardDesc.text = CTools.GetTextByStrID(90094170, (int)(UnionConfigData.GetData().escort_basic_reward_display * 100f) + "%");
                        }
                    }
                    // The cart image comes from the cart row's escort_frame. Without a row, 0 is
                    // passed as the texture ID.
                    SetTexture(curEscortTexture, value.escort_frame, false);
                }
                else
                {
                    SetTexture(curEscortTexture, 0, false);
                }
                if (flag2)
                {
                    if (curAddedRoot != null)
                    {
                        curAddedRoot.SetActive(true);
                    }
                    if (curSpeedAddedLabel != null)
                    {
                        // Speed bonus = (members − 1) × rate × 100, so the player's own seat adds
                        // nothing. Three members at a rate of 0.1 give 2 × 10 = 20, shown as
                        // "20%". Unlike the reward description, this value is not truncated to an
                        // int.
                        curSpeedAddedLabel.text = CTools.GetTextByStrID(90094172, ((m_iUiLogic.TeamInfo.GetTeamRoleNum() - 1) * (UnionConfigData.GetData().escort_member_speed_increase * 100f)) + "%");
                    }
                    if (curRewardAddedLabel != null)
                    {
                        curRewardAddedLabel.text = CTools.GetTextByStrID(90094173, ((m_iUiLogic.TeamInfo.GetTeamRoleNum() - 1) * (UnionConfigData.GetData().escort_member_reward_increase * 100f)) + "%");
                    }
                }
                else if (curAddedRoot != null)
                {
                    curAddedRoot.SetActive(false);
                }
                if (!flag2)
                {
                    // Outside an escort team, a fresh list is requested and the cached list is
                    // drawn at once. The Init subscription redraws it when the logic raises
                    // OnEscortTeamListUpdate.
                    m_iUiLogic.MoudlePlay.LogicUnion.UnionEscort.RequireEscortList();
                    UpdateEscortLists();
                }
            }
        }

        /// <summary>
        /// The escort section is updated before the member slots. ShowTeamBaseInfo rebuilds the
        /// slots itself, without relying on that section.
        /// </summary>
        private void RefreshPanel()
        {
            RefreshEscortInfo();
            ShowTeamBaseInfo(0);
        }

        /// <summary>
        /// The start button does not start anything here. Like the detail button, it opens the
        /// detail view.
        /// </summary>
        private void OnClickStartEscort(GameObject go)
        {
            m_iUiLogic.ShowDetail();
        }

        /// <summary>
        /// Opens the action menu for a clicked member slot. Clicks on unknown areas or during
        /// ladder play are ignored. The player's own slot gives nothing, and an empty slot opens
        /// the invite UI, but only for the player's own team.
        /// </summary>
        private void ModelAreaClick(GameObject go)
        {
            int num = m_ltTransClickArea.IndexOf(go.transform);
            if (num < 0)
            {
                return;
            }
            if (m_iUiLogic.MoudlePlay != null && m_iUiLogic.MoudlePlay.LogicLadder != null && m_iUiLogic.MoudlePlay.LogicLadder.IsInLadder)
            {
                return;
            }
            MemberUiInfo memberUiInfo = this.m_arrMemberUiInfo[num];
            if (memberUiInfo == null)
            {
                return;
            }
            // Finds the team member shown in this slot. For an empty slot (-1) no member matches
            // and the result is null.
            CTeamMemberInfo cTeamMemberInfo = m_iUiLogic.TeamInfo.ltMemberList.Find((CTeamMemberInfo P) => P.nSpriteID == memberUiInfo.nSpirteId);
            bool flag = false;
            bool flag2 = memberUiInfo.nSpirteId == m_iUiLogic.MoudlePlay.World.Self.SpriteId;
            // Leadership is decided by comparing the team's leader sprite ID with the player's own
            // sprite ID.
            if (m_iUiLogic.TeamInfo.leaderMember != null && m_iUiLogic.TeamInfo.leaderMember.nSpriteID == m_iUiLogic.MoudlePlay.World.Self.SpriteId)
            {
                flag = true;
            }
            if (!flag2)
            {
                List<E_MenuButtonListItemType> list = new List<E_MenuButtonListItemType>();
                // A leader gets kick and captain-transfer entries on top of add-friend and
                // view-info. Others get only the latter two. Both IsSelfTeam branches add the same
                // entries.
                if (flag)
                {
                    if (memberUiInfo.nSpirteId > 0)
                    {
                        if (m_iUiLogic.IsSelfTeam)
                        {
                            list.Add(E_MenuButtonListItemType.AddFriend);
                            list.Add(E_MenuButtonListItemType.CheckInformation);
                            list.Add(E_MenuButtonListItemType.KickOutTeam);
                            list.Add(E_MenuButtonListItemType.TransferOfTheCaptain);
                        }
                        else
                        {
                            list.Add(E_MenuButtonListItemType.AddFriend);
                            list.Add(E_MenuButtonListItemType.CheckInformation);
                            list.Add(E_MenuButtonListItemType.KickOutTeam);
                            list.Add(E_MenuButtonListItemType.TransferOfTheCaptain);
                        }
                    }
                }
                else if (memberUiInfo.nSpirteId > 0)
                {
                    if (m_iUiLogic.IsSelfTeam)
                    {
                        list.Add(E_MenuButtonListItemType.AddFriend);
                        list.Add(E_MenuButtonListItemType.CheckInformation);
                    }
                    else
                    {
                        list.Add(E_MenuButtonListItemType.AddFriend);
                        list.Add(E_MenuButtonListItemType.CheckInformation);
                    }
                }
                // An empty slot leads to the invite UI, and the menu list built above is not used
                // in that path.
                if (memberUiInfo.nSpirteId < 0)
                {
                    if (!m_iUiLogic.IsSelfTeam)
                    {
                        return;
                    }
                    m_iUiLogic.OpenInviteFriendUI(E_OpenTeamType.E_STARNEDTEAM_OTHER);
                }
                else
                {
                    // The constructor gets the ID, name and GS value plus placeholders. The job,
                    // camp, union, level, sex and VIP fields are then set from the member one by
                    // one.
                    MenuListInfo menuListInfo = new MenuListInfo(cTeamMemberInfo.nSpriteID, cTeamMemberInfo.strRoleName, cTeamMemberInfo.nGsValue, 0, null, 0, 0, 0, E_Sex.E_SEX_HUMAN, 0, 0);
                    menuListInfo.AddMenuItemType(list);
                    menuListInfo.nCarrer = cTeamMemberInfo.nJobId;
                    menuListInfo.nCamp = (int)cTeamMemberInfo.CampId;
                    menuListInfo.UnionName = cTeamMemberInfo.UnionName;
                    menuListInfo.LevelNum = cTeamMemberInfo.nLevel;
                    menuListInfo.PeakLevel = cTeamMemberInfo.PeakLevel;
                    // The menu is positioned at the clicked click area.
                    menuListInfo.vPosition = go.transform.position;
                    menuListInfo.bIsOnLine = cTeamMemberInfo.bIsOnline;
                    menuListInfo.eSex = cTeamMemberInfo.eSex;
                    menuListInfo.nVipLv = cTeamMemberInfo.nVipLv;
                    m_iUiLogic.MoudlePlay.UiMenuListLogic.OpenMenuList(menuListInfo, null);
                }
            }
        }

        private void ClearMemberUiInfo()
        {
            for (int i = 0; i < m_arrMemberUiInfo.Length; i++)
            {
                ClearSingleMemberUiInfo(m_arrMemberUiInfo[i]);
            }
        }

        /// <summary>
        /// Resets one slot to empty. Labels get a single space, the leader icon and union name are
        /// hidden, and nSpirteId returns to -1. m_Root and the click area are not touched here;
        /// TeamMemberInfo sets those itself.
        /// </summary>
        private void ClearSingleMemberUiInfo(MemberUiInfo memberUiInfo)
        {
            if (memberUiInfo.aMemberNameLabel != null)
            {
                memberUiInfo.aMemberNameLabel.text = " ";
            }
            if (memberUiInfo.aMemberGsValueLabel != null)
            {
                memberUiInfo.aMemberGsValueLabel.text = " ";
            }
            if (memberUiInfo.aTransTeamLeaderIcon != null)
            {
                memberUiInfo.aTransTeamLeaderIcon.gameObject.SetActive(false);
            }
            if (memberUiInfo.m_PlayerLevel != null)
            {
                memberUiInfo.m_PlayerLevel.text = " ";
            }
            memberUiInfo.bHaveMember = false;
            memberUiInfo.nSpirteId = -1;
            if (memberUiInfo.m_UnionName != null)
            {
                ToolsForUI.FastSetActive(memberUiInfo.m_UnionName, false);
            }
        }

        /// <summary>
        /// Clears only the first slot and the first model entry that match the sprite ID. The model
        /// is disposed before removal.
        /// </summary>
        private void OnKickedOutUpdateDisplay(int spriteId)
        {
            for (int i = 0; i < m_arrMemberUiInfo.Length; i++)
            {
                if (m_arrMemberUiInfo[i].nSpirteId == spriteId)
                {
                    ClearSingleMemberUiInfo(m_arrMemberUiInfo[i]);
                    break;
                }
            }
            for (int j = 0; j < m_ltModel.Count; j++)
            {
                if (m_ltModel[j].nSpriteId == spriteId)
                {
                    ClearSingleModel(m_ltModel[j]);
                    // Removing the entry after Dispose keeps ClearModel from disposing the same
                    // model again.
                    m_ltModel.RemoveAt(j);
                    break;
                }
            }
        }

        /// <summary>
        /// Resizes the pooled rows to the logic's escort team list, fills them in order, and shows
        /// the empty marker when the list has no entries.
        /// </summary>
        private void UpdateEscortLists()
        {
            if (teamListTable != null)
            {
                List<CTeamListItemInfo> escortTeams = m_iUiLogic.EscortTeams;
                // The row count follows the list exactly, so surplus rows from a longer earlier
                // list go away.
                teamItems.Resize(escortTeams.Count, true);
                for (int i = 0; i < escortTeams.Count; i++)
                {
                    teamItems[i].SetData(escortTeams[i]);
                    // Replaces the handler set in the row's init callback, so rows filled here use
                    // the in-team check.
                    teamItems[i].EventClickApply = OnClickTeamApply;
                }
                if (teamListTable != null)
                {
                    // Repositioning after filling lays the rows out at their new sizes and count.
                    teamListTable.Reposition();
                }
                if (emptyListObj != null)
                {
                    emptyListObj.SetActive(escortTeams.Count == 0);
                }
            }
        }

        /// <summary>
        /// Refuses with a notice when the player is in any team, escort or not. Otherwise it sends
        /// the apply request.
        /// </summary>
        private void OnClickTeamApply(CTeamListItemInfo info)
        {
            if (m_iUiLogic.MoudlePlay.TeamLogic.InTeam())
            {
                m_iUiLogic.MoudlePlay.ShowNotice(90094205, 0);
                return;
            }
            m_iUiLogic.MoudlePlay.TeamLogic.ApplyForOneTeam(info.nTeamID);
        }

        private void OnClickLeaveTeam(GameObject go)
        {
            m_iUiLogic.MoudlePlay.TeamLogic.ExitTeam();
        }

        private void OnClickTips(GameObject go)
        {
            m_iUiLogic.MoudlePlay.UICommonExplainLogic.Open(E_HelpExplain.UNIONESCORT_TEAM_PANEL);
        }

        /// <summary>
        /// Disposes every model, then empties the list, so the next rebuild starts with no stale
        /// entries.
        /// </summary>
        private void ClearModel()
        {
            for (int i = 0; i < m_ltModel.Count; i++)
            {
                ClearSingleModel(m_ltModel[i]);
            }
            m_ltModel.Clear();
        }

        private void ClearSingleModel(CMyTeamModelInfo teamModelInfo)
        {
            teamModelInfo.Dispose();
        }

        /// <summary>
        /// Rebuilds the slots, then sets each slot's GS info and click area. Empty slots and
        /// members listed in DartTeamMembers show the click area; the other filled slots show their
        /// GS info. The reward bonus text is cleared for each slot that has both objects.
        /// </summary>
        private void ShowTeamBaseInfo(int nMainWndDepth = 0)
        {
            if (m_iUiLogic == null)
            {
                return;
            }
            TeamMemberInfo();
            if (m_arrMemberUiInfo != null)
            {
                for (int i = 0; i < m_arrMemberUiInfo.Length; i++)
                {
                    if (m_arrMemberUiInfo[i].m_traMemberGsInfo != null && m_arrMemberUiInfo[i].m_traClickArea != null)
                    {
                        if (m_arrMemberUiInfo[i].m_RewardPlusLabel != null)
                        {
                            m_arrMemberUiInfo[i].m_RewardPlusLabel.text = string.Empty;
                        }
                        if (m_arrMemberUiInfo[i].nSpirteId == -1 || m_iUiLogic.MoudlePlay.LogicUnion.UnionEscort.DartTeamMembers.Contains(m_arrMemberUiInfo[i].nSpirteId))
                        {
                            m_arrMemberUiInfo[i].m_traMemberGsInfo.gameObject.SetActive(false);
                            m_arrMemberUiInfo[i].m_traClickArea.gameObject.SetActive(true);
                        }
                        else
                        {
                            m_arrMemberUiInfo[i].m_traMemberGsInfo.gameObject.SetActive(true);
                            m_arrMemberUiInfo[i].m_traClickArea.gameObject.SetActive(false);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Always clears models and slots first. Any early return below therefore leaves the
        /// display empty, not stale.
        /// </summary>
        private void TeamMemberInfo()
        {
            ClearModel();
            ClearMemberUiInfo();
            // The member list comes from m_iUiLogic.TeamInfo. The escort-team check below uses
            // TeamLogic.MyTeamInfo instead.
            if (m_iUiLogic == null || m_iUiLogic.TeamInfo == null || m_arrMemberUiInfo == null || m_arrMemberUiInfo.Length < 5)
            {
                return;
            }
            bool flag = m_iUiLogic.MoudlePlay.TeamLogic.InTeam();
            bool flag2 = flag && m_iUiLogic.MoudlePlay.TeamLogic.MyTeamInfo.IsEscortTeam;
            if (!flag2)
            {
                return;
            }
            List<CTeamMemberInfo> list = new List<CTeamMemberInfo>();
            for (int i = 0; i < m_iUiLogic.TeamInfo.ltMemberList.Count; i++)
            {
                if (m_iUiLogic.TeamInfo.ltMemberList[i] != null)
                {
                    list.Add(m_iUiLogic.TeamInfo.ltMemberList[i]);
                }
            }
            // Hides every slot's root and shows its click area. Slots left without a member keep
            // this empty look.
            for (int j = 0; j < m_arrMemberUiInfo.Length; j++)
            {
                if (m_arrMemberUiInfo[j] != null)
                {
                    if (m_arrMemberUiInfo[j].m_Root != null)
                    {
                        CommonDesigner.SetObjectVisable(m_arrMemberUiInfo[j].m_Root, false);
                    }
                    if (m_arrMemberUiInfo[j].m_traClickArea != null)
                    {
                        CommonDesigner.SetObjectVisable(m_arrMemberUiInfo[j].m_traClickArea.gameObject, true);
                    }
                }
            }
            // Members take slots in list order, so slot position follows ltMemberList rather than
            // leadership. Members beyond the slot count get no slot and are skipped.
            for (int k = 0; k < list.Count; k++)
            {
                CTeamMemberInfo cTeamMemberInfo2 = list[k];
                if (cTeamMemberInfo2 == null)
                {
                    continue;
                }
                // A slot is claimed before its model loads. If loading then fails, the slot stays
                // claimed but hidden, with nSpirteId still -1.
                MemberUiInfo memberUiInfo = GetMemberUiInfo(cTeamMemberInfo2);
                if (memberUiInfo == null)
                {
                    continue;
                }
                SetMemberUiInfo(cTeamMemberInfo2, memberUiInfo);
            }
        }

        /// <summary>
        /// Loads a common player model from the member's avatar and attaches it under the slot's
        /// attachment transform. It returns null when either argument is null or the load yields
        /// nothing.
        /// </summary>
        private CSpriteModel LoadCSpriteModel(CTeamMemberInfo aMember, MemberUiInfo aMemberUiInfo)
        {
            if (aMember == null || aMemberUiInfo == null)
            {
                return null;
            }
            CSpriteModel cSpriteModel = CTools.LoadPlayerSpriteModel(CTools.E_SpriteModelType.Common, aMember.aAvatar);
            if (cSpriteModel != null)
            {
                BomberUiManager.Instance.Attach3DSpriteModel(m_iUiLogic, cSpriteModel, aMemberUiInfo.transMemberModelAttachment, true);
            }
            return cSpriteModel;
        }

        /// <summary>
        /// Fills one claimed slot. Without a model it returns early and leaves the slot hidden.
        /// Otherwise the model is recorded in m_ltModel so the next clear disposes it.
        /// </summary>
        private void SetMemberUiInfo(CTeamMemberInfo aMember, MemberUiInfo aMemberUiInfo)
        {
            CSpriteModel cSpriteModel = LoadCSpriteModel(aMember, aMemberUiInfo);
            if (cSpriteModel == null)
            {
                return;
            }
            CommonDesigner.SetObjectVisable(aMemberUiInfo.m_Root, true);
            CommonDesigner.SetObjectVisable(aMemberUiInfo.m_traClickArea.gameObject, false);
            m_ltModel.Add(new CMyTeamModelInfo(aMember.nSpriteID, cSpriteModel, aMember));
            if (aMemberUiInfo.aMemberNameLabel != null)
            {
                aMemberUiInfo.aMemberNameLabel.text = aMember.strRoleName;
                // The player's own name is wrapped in NGUI colour markup to set it apart.
                if (aMember.nSpriteID == m_iUiLogic.MoudlePlay.World.Self.SpriteId)
                {
                    aMemberUiInfo.aMemberNameLabel.text = "[78a4ff]" + aMember.strRoleName + "[-]";
                }
            }
            if (aMemberUiInfo.aMemberGsValueLabel != null)
            {
                aMemberUiInfo.aMemberGsValueLabel.text = aMember.nGsValue.ToString();
            }
            aMemberUiInfo.nSpirteId = aMember.nSpriteID;
            // The leader icon is only switched on here. The earlier clear already hid it for the
            // other slots.
            if (aMember.bIsLeader)
            {
                aMemberUiInfo.aTransTeamLeaderIcon.gameObject.SetActive(true);
            }
            if (aMemberUiInfo.m_PlayerLevel != null)
            {
                int num = 0;
                bool flag = false;
                // Players and robots take different level helpers. The returned flag picks which
                // of two text IDs formats the level number.
                if (aMember.bPlayer)
                {
                    flag = CommonLogicDesigner.GetOtherPlayerLevel(aMember.nLevel, aMember.PeakLevel, ref num);
                }
                else
                {
                    flag = CommonLogicDesigner.MathchingRobotLevel(aMember.nLevel, ref num);
                }
                if (flag)
                {
                    aMemberUiInfo.m_PlayerLevel.text = CTools.GetTextByStrID(90161012, num.ToString());
                }
                else
                {
                    aMemberUiInfo.m_PlayerLevel.text = CTools.GetTextByStrID(90161011, num.ToString());
                }
            }
            if (aMemberUiInfo.m_GsLabel != null)
            {
                aMemberUiInfo.m_GsLabel.text = aMember.nGsValue.ToString();
            }
            SetHonorIconByID(aMemberUiInfo.m_SchoolIcon, aMember.nHonorLevel, aMember.nJobId);
            if (aMemberUiInfo.m_SexIcon != null)
            {
                SetIcon(aMemberUiInfo.m_SexIcon, CommonLogicDesigner.GetSexIconID(aMember.eSex));
            }
            if (aMemberUiInfo.aUiTableTeamLeaderAndName != null)
            {
                aMemberUiInfo.aUiTableTeamLeaderAndName.Reposition();
            }
            if (aMemberUiInfo.m_GsTable != null)
            {
                aMemberUiInfo.m_GsTable.Reposition();
            }
            if (aMemberUiInfo.m_UnionName != null)
            {
                // The union name is the last step, so returning early here skips nothing else.
                if (string.IsNullOrEmpty(aMember.UnionName))
                {
                    ToolsForUI.FastSetActive(aMemberUiInfo.m_UnionName, false);
                    return;
                }
                ToolsForUI.FastSetActive(aMemberUiInfo.m_UnionName, true);
                aMemberUiInfo.m_UnionName.text = CTools.GetTextByStrID(90160999, aMember.UnionName);
            }
        }

        /// <summary>
        /// Ignores the member argument and claims the first slot with bHaveMember false. It returns
        /// null once all slots are claimed.
        /// </summary>
        private MemberUiInfo GetMemberUiInfo(CTeamMemberInfo aMember)
        {
            MemberUiInfo memberUiInfo = null;
            for (int i = 0; i < m_arrMemberUiInfo.Length; i++)
            {
                if (!m_arrMemberUiInfo[i].bHaveMember)
                {
                    memberUiInfo = m_arrMemberUiInfo[i];
                    memberUiInfo.bHaveMember = true;
                    break;
                }
            }
            return memberUiInfo;
        }

        /// <summary>
        /// Finds a slot by the sprite ID it shows, or null. Passing -1 returns the first empty
        /// slot.
        /// </summary>
        private MemberUiInfo GetMemberUiInfo(int SpriteId)
        {
            for (int i = 0; i < m_arrMemberUiInfo.Length; i++)
            {
                if (SpriteId == m_arrMemberUiInfo[i].nSpirteId)
                {
                    return m_arrMemberUiInfo[i];
                }
            }
            return null;
        }

        /// <summary>
        /// Asks the model entry of the given sprite to refresh its pet model. Nothing happens when
        /// no entry matches.
        /// </summary>
        private void RefreshChangePet(int nSpriteID)
        {
            CMyTeamModelInfo cMyTeamModelInfo = null;
            for (int i = 0; i < m_ltModel.Count; i++)
            {
                if (m_ltModel[i].nSpriteId == nSpriteID)
                {
                    cMyTeamModelInfo = m_ltModel[i];
                    break;
                }
            }
            if (cMyTeamModelInfo != null)
            {
                cMyTeamModelInfo.RefreshPetModel();
            }
        }

        /// <summary>
        /// Applies an avatar change message. It stores the new avatar on the matching team member,
        /// loads a new model into that member's slot, and hands the model to the member's existing
        /// model entry.
        /// </summary>
        private void HandleAvatarChange(BSpriteAvatarMsg162 msg)
        {
            CAvatar cAvatar = new CAvatar();
            cAvatar.GetAvatarListByMessage(msg.avatar);
            CMyTeamModelInfo cMyTeamModelInfo = null;
            for (int i = 0; i < m_ltModel.Count; i++)
            {
                if (m_ltModel[i].nSpriteId == msg.spriteId)
                {
                    cMyTeamModelInfo = m_ltModel[i];
                    break;
                }
            }
            CTeamMemberInfo cTeamMemberInfo = null;
            if (m_iUiLogic.TeamInfo == null)
            {
                return;
            }
            // The team member's avatar is replaced here, so a later full rebuild also uses the new
            // look.
            for (int j = 0; j < m_iUiLogic.TeamInfo.ltMemberList.Count; j++)
            {
                if (m_iUiLogic.TeamInfo.ltMemberList[j].nSpriteID == msg.spriteId)
                {
                    cTeamMemberInfo = m_iUiLogic.TeamInfo.ltMemberList[j];
                    cTeamMemberInfo.aAvatar = cAvatar;
                    break;
                }
            }
            MemberUiInfo memberUiInfo = GetMemberUiInfo(cTeamMemberInfo.nSpriteID);
            if (memberUiInfo == null)
            {
                // Logs when no slot shows this sprite ID. The code below still runs.
                Debug.LogError("队伍列表 位置为空");
            }
            CSpriteModel cSpriteModel = LoadCSpriteModel(cTeamMemberInfo, memberUiInfo);
            // The new model is passed to the existing entry. With no entry for this sprite,
            // m_ltModel does not track the new model.
            if (cMyTeamModelInfo != null)
            {
                cMyTeamModelInfo.SetCspriteModel(cSpriteModel);
            }
        }
    }
}
