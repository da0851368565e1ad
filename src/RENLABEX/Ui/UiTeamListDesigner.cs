/*
 * Drives a team-browsing panel with three modes: platform teams by target, nearby teams, and the
 * player's own team. Init reads the logic object's mode, sets the toggles and buttons to match,
 * and subscribes to its events. Release removes those subscriptions. Team lists arrive through
 * EventReceiveTeamList and are rebuilt as one prefab row per entry in m_aTeamTable. The own-team
 * view instead shows a UiTeamInfoDesigner and hides the rows. Matching state from the team logic
 * decides which match buttons show, and while broadcast matching runs outside the own-team view,
 * Update refreshes an elapsed-time label.
 */
using UnityEngine;
using System.Collections.Generic;
using RENLABEX.Game;
using message;

namespace RENLABEX.Ui
{
    [BomberUiPanelEditor]
    public class UiTeamListDesigner : NGUIDesignerBase
    {
        /// <summary>
        /// Parent for the team row prefabs; it is repositioned after every rebuild so rows stack in
        /// order.
        /// </summary>
        public UITable m_aTeamTable;
        public UIScrollView m_aTeamScrollView;

        private UiTeamListLogic m_iUiLogic;

        [SerializeField]
        [Header("队伍Toggle的Table")]
        private UITable m_uiToggleTable;

        [SerializeField]
        [Header("组队平台Toggle")]
        private UIToggle m_TeamPlatformToggle;

        [SerializeField]
        [Header("附近队伍Toggle")]
        private UIToggle m_NearTeamToggle;

        [SerializeField]
        [Header("刷新队伍")]
        private GameObject m_RefreshBtn;

        [SerializeField]
        [Header("创建队伍")]
        private GameObject m_CreateTeamBtn;

        [SerializeField]
        [Header("自动匹配")]
        private GameObject m_MatchingBtn;

        [SerializeField]
        [Header("取消自动匹配")]
        private GameObject m_CancelMatchingBtn;

        [SerializeField]
        [Header("目标Obj")]
        private GameObject m_TargetObj;

        [SerializeField]
        [Header("显示目标文本")]
        private UILabel m_TargetLabel;

        [SerializeField]
        [Header("没有队伍的提示")]
        private GameObject m_NoTeamTipObj;

        [SerializeField]
        [Header("加入队伍有增益的提示")]
        private GameObject m_objAddonHint;

        [SerializeField]
        [Header("关闭按钮")]
        private GameObject m_closeBtn;

        [SerializeField]
        [Header("队伍信息obj")]
        private GameObject m_MyTeamInfoObj;

        [SerializeField]
        [Header("我的队伍Toggle")]
        private UIToggle m_MyTeamToggle;

        [SerializeField]
        [Header("队长需要显示的按钮")]
        private GameObject[] m_arrTeamLeaderBtn;

        [SerializeField]
        [Header("离开队伍按钮")]
        private GameObject m_QuitTeamObj;

        [SerializeField]
        [Header("跟随按钮")]
        private GameObject m_FollowingCaptainObj;

        [SerializeField]
        [Header("一键申请按钮")]
        private GameObject m_FastApplyBtn;

        [SerializeField]
        [Tooltip("匹配时间root")]
        private Transform m_traMatchTimeRoot;

        [SerializeField]
        [Tooltip("匹配时间label")]
        private UILabel m_uiLabelMatchTime;

        private TouchScreenKeyboard m_Keyboard;
        /// <summary>
        /// Rows built by ShowTeamList; ClearTeamItem releases each one and removes it through the
        /// logic before a rebuild, on entering the own-team view and on Release.
        /// </summary>
        private List<UiTeamListItemPanel> m_ltTeamItemInfo = new List<UiTeamListItemPanel>();
        /// <summary>
        /// Screening toggles, where a toggle's position in this list is cast straight to a
        /// TeamScreeningType value in ToggleClick.
        /// </summary>
        private List<UIToggle> m_ltToggle = new List<UIToggle>();
        /// <summary>
        /// None means no screening filter, so UpdateTeamListDisplay shows the whole TeamList.
        /// </summary>
        private TeamScreeningType m_SelectTeamType = TeamScreeningType.None;
        /// <summary>
        /// Local copy of the panel mode; the click handlers set it, and ShowTeamList, the refresh
        /// button and the match-button rules all read it.
        /// </summary>
        private ETeamListType TeamListType = ETeamListType.ETeamType;
        private ETeamMatchingType LastMatchType = ETeamMatchingType.ETMT_CONDITION;
        /// <summary>
        /// Tick of the last match-time label refresh; Update compares against it to refresh at most
        /// once per 1000 ticks.
        /// </summary>
        private int m_nCurTeamMatchTickCount = 0;

        private global::TimeCallBack.Timer m_uiTeamMatchTimer = new global::TimeCallBack.Timer();
        /// <summary>
        /// Cached on first entry into the own-team view and set to null by ClearTeamInfoDesigner,
        /// so each later entry fetches it again with GetComponent.
        /// </summary>
        private UiTeamInfoDesigner mTeamInfoDesigner;

        public override void Init()
        {
            base.Init();
            // The base class supplies UiLogic; every later call assumes it is a UiTeamListLogic,
            // so this cast fails for any other logic type.
            m_iUiLogic = (UiTeamListLogic)this.UiLogic;
            m_iUiLogic.EventRefreshType += RefreshType;
            m_iUiLogic.EventReceiveTeamList += ShowTeamList;
            m_iUiLogic.EventSendApplyTeamResult += OnApplyTeamResult;
            m_iUiLogic.EventRefreshTeamLeader += RefreshLeaderBtn;

            // Unchecks every screening toggle and redraws the list from the logic's current
            // TeamList before the mode is applied.
            UpdateScreeningListVisible(false, true);

            if (m_iUiLogic.TeamListType == ETeamListType.ENear)
            {
                SetToggleValue(m_NearTeamToggle, true);
                SetToggleValue(m_TeamPlatformToggle, false);
                SetToggleValue(m_MyTeamToggle, false);

                CTools.SetActive(m_TargetObj, false);
                CTools.SetActive(m_FastApplyBtn, true);
                HideMyTeam();
            }
            else if (m_iUiLogic.TeamListType == ETeamListType.ETeamType)
            {
                SetToggleValue(m_NearTeamToggle, false);
                SetToggleValue(m_TeamPlatformToggle, true);
                SetToggleValue(m_MyTeamToggle, false);

                CTools.SetActive(m_TargetObj, true);
                CTools.SetActive(m_FastApplyBtn, false);
                HideMyTeam();
            }
            else if (m_iUiLogic.TeamListType == ETeamListType.EMyTeam)
            {
                // The own-team toggle is shown here, but the IsHaveTeam check below hides it again
                // when the player has no team.
                if (m_MyTeamToggle != null)
                    CTools.SetActive(m_MyTeamToggle.gameObject, true);

                CTools.SetActive(m_TargetObj, false);
                CTools.SetActive(m_FastApplyBtn, false);

                SetToggleValue(m_NearTeamToggle, false);
                SetToggleValue(m_TeamPlatformToggle, false);
                SetToggleValue(m_MyTeamToggle, true);
                ShowMyTeam();
            }

            // Copied after the mode branches run, so the refresh button and the match-button rules
            // in SetMatchingBtnShowHide below see the starting mode.
            TeamListType = m_iUiLogic.TeamListType;
            if (m_iUiLogic.iLogicTeam.IsHaveTeam())
            {
                CommonDesigner.SetObjectVisable(m_CreateTeamBtn, false);

                if (m_MyTeamToggle != null)
                    CTools.SetActive(m_MyTeamToggle.gameObject, true);
            }
            else
            {
                CommonDesigner.SetObjectVisable(m_CreateTeamBtn, true);

                if (m_MyTeamToggle != null)
                    CTools.SetActive(m_MyTeamToggle.gameObject, false);
            }

            if (m_traMatchTimeRoot != null)
                CommonDesigner.SetObjectVisable(m_traMatchTimeRoot.gameObject, false);

            ToolsForUI.AddClickEvent(m_RefreshBtn, OnClickRefreshBtn);
            ToolsForUI.AddClickEvent(m_CreateTeamBtn, OnClickCreateTeamBtn);
            ToolsForUI.AddClickEvent(m_MatchingBtn, OnClickMatchingTeamBtn);
            // Both match buttons share one handler; the logic's MatchingTeamUpMsg decides whether
            // to start or cancel, and SetMatchBtnTxt shows only one of them at a time.
            ToolsForUI.AddClickEvent(m_CancelMatchingBtn, OnClickMatchingTeamBtn);
            ToolsForUI.AddClickEvent(m_TargetObj, OnClickTargetBtn);
            ToolsForUI.AddClickEvent(m_TeamPlatformToggle, OnClickPlatformTeam);
            ToolsForUI.AddClickEvent(m_NearTeamToggle, OnClickNearTeam);
            ToolsForUI.AddClickEvent(m_FastApplyBtn, FastApplyTeam);
            ToolsForUI.AddClickEvent(m_MyTeamToggle, OnClickMyTeam);
            ToolsForUI.AddClickEvent(m_closeBtn, OnClickClose);

            m_iUiLogic.ConfirmChangeTarget += ConfirmChangeTarget;
            m_iUiLogic.iLogicTeam.MathcingResult += MathchingResult;

            // Also refreshes the match buttons, time label and timer for the current matching type
            // and mode.
            m_TargetLabel.text = m_iUiLogic.iLogicTeam.GetCurTargetText();
            SetMatchingBtnShowHide();
        }

        public override void ShowFinished()
        {
            // Re-applied after showing and on scene entry, because the battle-server flag can
            // differ between those moments.
            BattleServerHide();
            base.ShowFinished();
        }

        public override void OnSelfEnterScene()
        {
            BattleServerHide();
            base.OnSelfEnterScene();
        }

        void CloseScreeningListClick(GameObject go)
        {
            UpdateScreeningListVisible(false, false);
        }

        void CancelScreeningClick(GameObject go)
        {
            m_SelectTeamType = TeamScreeningType.None;
            UpdateScreeningListVisible(false);
        }

        void TeamTypeLabelClickArea(GameObject go)
        {
            UpdateScreeningListVisible(true);
        }

        /// <summary>
        /// When shown, hooks ToggleClick onto active screening toggles; when hidden, unchecks and
        /// unhooks all of them and, if isUpdateTeamListDisplay is set, redraws the list with the
        /// current filter.
        /// </summary>
        void UpdateScreeningListVisible(bool bIsVisible = false, bool isUpdateTeamListDisplay = true)
        {
            if (bIsVisible)
            {
                for (int i = 0; i < m_ltToggle.Count; i++)
                {
                    UIToggle toggle = m_ltToggle[i];
                    if (toggle != null)
                    {
                        if (toggle.gameObject.activeSelf)
                        {
                            UIEventListener.Get(toggle.gameObject).onClick += ToggleClick;
                        }
                    }
                }
            }
            else
            {
                for (int i = 0; i < m_ltToggle.Count; i++)
                {
                    UIToggle toggle = m_ltToggle[i];
                    if (toggle != null)
                    {
                        toggle.Set(false);
                        UIEventListener.Get(toggle.gameObject).onClick -= ToggleClick;
                    }
                }
            }

            if (bIsVisible == false && isUpdateTeamListDisplay)
                UpdateTeamListDisplay();
        }

        void InputOnChangeEvent()
        {

        }

        /// <summary>
        /// Sends a new CFindTeamByNameMsg236 through the master module's NetGame connection.
        /// </summary>
        void InputOnSubmitEvent()
        {
            CFindTeamByNameMsg236 value = new CFindTeamByNameMsg236();
            RENLABEX.Net.ATPackage.Instance.SendToServer(value, m_iUiLogic.iMoudlePlay.Master.NetGame);
        }

        /// <summary>
        /// Maps the clicked toggle to a screening type by its index, so the list order must follow
        /// the enum: index 2 becomes (TeamScreeningType)2. A toggle not in the list returns -1 and
        /// leaves the filter unchanged.
        /// </summary>
        void ToggleClick(GameObject go)
        {
            UIToggle toggle = go.GetComponent<UIToggle>();

            int nIndex = m_ltToggle.IndexOf(toggle);
            if (nIndex >= 0)
            {
                m_SelectTeamType = (TeamScreeningType)nIndex;
                m_iUiLogic.FilterTeamByType(m_SelectTeamType);
            }

            UpdateTeamTypeText();
        }

        void SearchButtonClick(GameObject go)
        {
            if (Application.platform == RuntimePlatform.IPhonePlayer || Application.platform == RuntimePlatform.Android)
            {
                if (m_Keyboard == null)
                {
                }
            }
        }

        void Update()
        {
            if (m_Keyboard != null)
            {
                if (m_Keyboard.done || !m_Keyboard.active)
                {
                    m_Keyboard.active = false;
                    m_Keyboard = null;
                }
            }

            // Refreshes the elapsed-match label during broadcast matching outside the own-team
            // view, at most once the tick count has moved more than 1000 past the last refresh.
            if ((m_iUiLogic.iLogicTeam.MatchingType == ETeamMatchingType.ETMT_BROADCAST)&& m_MyTeamToggle.value == false && CTools.TickCount() - m_nCurTeamMatchTickCount > 1000)
            {
                SetTeamMatchTime();
            }
        }

        void UpdateTeamListDisplay()
        {
            UpdateTeamTypeText();

            // Filters by the stored screening type, then passes the result through ShowTeamList.
            // With three teams where only one has tScreeningType equal to m_SelectTeamType, one
            // row is built.
            if (m_SelectTeamType != TeamScreeningType.None)
            {
                List<CTeamListItemInfo> lt = new List<CTeamListItemInfo>();
                for (int i = 0; i < m_iUiLogic.TeamList.Count; i++)
                {
                    if (m_iUiLogic.TeamList[i].tScreeningType == m_SelectTeamType)
                        lt.Add(m_iUiLogic.TeamList[i]);
                }
                ShowTeamList(lt);
            }
            else
            {
                ShowTeamList(m_iUiLogic.TeamList);
            }
        }

        void UpdateTeamTypeText()
        {
        }

        public override void Release()
        {
            // Unsubscribes from the same logic events Init subscribed to, so a released panel
            // stops getting list, leader and result callbacks.
            m_iUiLogic.EventRefreshTeamLeader -= RefreshLeaderBtn;
            m_iUiLogic.EventReceiveTeamList -= ShowTeamList;
            m_iUiLogic.EventSendApplyTeamResult -= OnApplyTeamResult;

            for (int i = 0; i < m_ltToggle.Count; i++)
            {
                UIToggle toggle = m_ltToggle[i];
                if (toggle != null)
                {
                    // Unhooking is limited to toggles that are still active.
                    if (toggle.gameObject.activeSelf)
                    {
                        UIEventListener.Get(toggle.gameObject).onClick -= ToggleClick;
                    }
                }
            }

            m_SelectTeamType = TeamScreeningType.None;
            m_ltToggle.Clear();

            ClearTeamItem();

            m_iUiLogic.ConfirmChangeTarget -= ConfirmChangeTarget;
            // Checked for null here before unsubscribing from MathcingResult.
            if (m_iUiLogic.iLogicTeam != null)
                m_iUiLogic.iLogicTeam.MathcingResult -= MathchingResult;

            ClearTeamInfoDesigner();
            // Stops the match-time timer and resets the refresh tick so a reopened panel starts
            // counting again.
            global::TimeCallBack.StopAllSelf(m_uiTeamMatchTimer);
            m_nCurTeamMatchTickCount = 0;
            m_iUiLogic.EventRefreshType -= RefreshType;
            base.Release();
        }

        /// <summary>
        /// Releases each row and returns its GameObject through RemovePanel, skipping null slots,
        /// then empties the list.
        /// </summary>
        void ClearTeamItem()
        {
            for (int i = 0; i < m_ltTeamItemInfo.Count; i++)
            {
                if (m_ltTeamItemInfo[i] == null)
                    continue;

                m_ltTeamItemInfo[i].Release();
                m_iUiLogic.RemovePanel(m_ltTeamItemInfo[i].gameObject);
            }
            m_ltTeamItemInfo.Clear();
        }

        /// <summary>
        /// Rebuilds all rows from the given list. A null list leaves the current rows untouched,
        /// while the own-team mode clears the rows and builds none.
        /// </summary>
        void ShowTeamList(List<CTeamListItemInfo> ltTeamList)
        {
            if (null == ltTeamList)
                return;

            ClearTeamItem();

            if (TeamListType == ETeamListType.EMyTeam)
                return;

            for (int i = 0; i < ltTeamList.Count; i++)
            {
                // Each row is a new prefab instance parented under the table.
                GameObject objTeam = m_iUiLogic.AddPanelWithPathAndLoacalData("Assets/Source_UI/UISource/Source_Prefab/package_ui_TeamPlatformWindow/TeamPlatformMain_TeamListModel.prefab", m_aTeamTable.transform);
                // A failed load or a missing row script stops the build at that entry, leaving
                // rows already built without repositioning or an updated no-team tip.
                if (null == objTeam)
                {
                    LiteCommon.BLog.E("Assets/Source_UI/UISource/Source_Prefab/package_ui_TeamPlatformWindow/TeamPlatformMain_TeamListModel.prefab  Can't Load GameObject");
                    return;
                }

                UiTeamListItemPanel item = objTeam.GetComponent<UiTeamListItemPanel>();
                if (null == item)
                {
                    LiteCommon.BLog.E("Assets/Source_UI/UISource/Source_Prefab/package_ui_TeamPlatformWindow/TeamPlatformMain_TeamListModel.prefab  Can't Find <UiTeamListItemPanel> Script");
                    m_iUiLogic.RemovePanel(objTeam);
                    return;
                }

                // The row gets the logic before SetData, and its two callbacks route back to this
                // panel.
                item.UiLogic = m_iUiLogic;
                item.InitLogic(m_iUiLogic);
                item.SetData(ltTeamList[i]);
                item.EventShowTeamInfo = ShowTeamInfo;
                item.EventApplyForOneTeam = ApplyForOneTeam;

                m_ltTeamItemInfo.Add(item);
            }

            // Repositions the table and resets the scroll view so the new rows start at the top.
            m_aTeamTable.Reposition();
            m_aTeamScrollView.ResetPosition();
            m_aTeamTable.keepWithinPanel = true;

            // The no-team tip depends on the list given, so a filtered list with no matches also
            // shows it.
            ShowNoTeamListTip(ltTeamList.Count == 0);
            m_TargetLabel.text = m_iUiLogic.iLogicTeam.GetCurTargetText();
        }

        void ShowTeamInfo(int nTeamID)
        {

        }

        void ApplyForOneTeam(int nTeamID)
        {
            m_iUiLogic.ApplyForOneTeam(nTeamID);
        }

        void FastApplyTeam(GameObject go)
        {
            // With no rows on screen, shows a notice and sends no request.
            if (m_ltTeamItemInfo != null && 0 == m_ltTeamItemInfo.Count)
            {
                m_iUiLogic.iMoudlePlay.ShowNotice(90096495);
                return;
            }
            m_iUiLogic.FastApplyTeam();
        }

        /// <summary>
        /// On success, marks the first row whose TeamId matches as applied and stops there. On
        /// failure, asks for the list again through the refresh handler.
        /// </summary>
        void OnApplyTeamResult(bool bResult, int nTeamId)
        {
            if (bResult)
            {
                if (m_ltTeamItemInfo != null)
                {
                    UiTeamListItemPanel tTeamListItemPanel = null;
                    for (int i = 0; i < m_ltTeamItemInfo.Count; ++i)
                    {
                        tTeamListItemPanel = m_ltTeamItemInfo[i];
                        if (tTeamListItemPanel != null && tTeamListItemPanel.TeamId == nTeamId)
                        {
                            tTeamListItemPanel.SetApplied();
                            return;
                        }
                    }
                }
            }
            else
            {
                OnClickRefreshBtn(null);
            }
        }

        [BomberUiMethodEditor]
        void ClickTipBtn()
        {
            m_iUiLogic.OpenTeamTip();
        }

        /// <summary>
        /// Re-requests the list for the current mode; the own-team mode has no request here.
        /// </summary>
        void OnClickRefreshBtn(GameObject vObj)
        {
            if (TeamListType == ETeamListType.ETeamType)
            {
                m_iUiLogic.TargetTeamListUpMsg();
            }
            else if (TeamListType == ETeamListType.ENear)
            {
                m_iUiLogic.NearTeamUpMsg();
            }
        }

        void OnClickCreateTeamBtn(GameObject vObj)
        {
            // Creation is refused with a notice while a union escort is running.
            if (m_iUiLogic.iMoudlePlay.LogicUnion.UnionEscort.IsDoingEscort())
            {
                m_iUiLogic.iMoudlePlay.ShowNotice(CTools.GetTextByStrID(520015));
                return;
            }
            // Creates a team using the current target template's iId cast as E_TeamTargetSmall,
            // then closes the panel.
            m_iUiLogic.iMoudlePlay.CreateNormalTeam((E_TeamTargetSmall)m_iUiLogic.iMoudlePlay.TeamLogic.TeamTargetLogic.TargetTemplateData.iId);
            m_iUiLogic.Close();
        }

        void OnClickMatchingTeamBtn(GameObject vObj)
        {
            m_iUiLogic.MatchingTeamUpMsg();
        }

        void OnClickTargetBtn(GameObject vObj)
        {
            m_iUiLogic.OpenTarget();
        }

        /// <summary>
        /// Runs after a new target is confirmed: closes the target picker, refreshes match buttons
        /// and the target label, and lets the team info view refresh its own match state.
        /// </summary>
        void ConfirmChangeTarget()
        {
            m_iUiLogic.iLogicTeam.TeamTargetLogic.Close();
            SetMatchingBtnShowHide();
            m_TargetLabel.text = m_iUiLogic.iLogicTeam.GetCurTargetText();

            if(mTeamInfoDesigner != null)
                mTeamInfoDesigner.MathchingResult();
        }

        void SetMatchingBtnShowHide()
        {
            // Hides the cancel button first; SetMatchBtnTxt then shows it again only during
            // broadcast matching.
            CommonDesigner.SetObjectVisable(m_CancelMatchingBtn.gameObject, false);

            SetMatchBtnTxt();
        }

        /// <summary>
        /// Handles a matching change from the team logic. It shows one notice for condition
        /// matching and another for broadcast matching, shows none for other types, and then
        /// refreshes the buttons.
        /// </summary>
        void MathchingResult()
        {
            LastMatchType = m_iUiLogic.iMoudlePlay.TeamLogic.MatchingType;
            int nNoticeID = -1;
            if (m_iUiLogic.iMoudlePlay.TeamLogic.MatchingType == ETeamMatchingType.ETMT_CONDITION)
            {
                nNoticeID = 90095075;
            }
            else if (m_iUiLogic.iMoudlePlay.TeamLogic.MatchingType == ETeamMatchingType.ETMT_BROADCAST)
            {
                nNoticeID = 90095074;
            }
            if (nNoticeID != -1)
            {
                m_iUiLogic.iMoudlePlay.ShowNotice(nNoticeID);
            }
            SetMatchBtnTxt();
        }

        /// <summary>
        /// Cancel shows only during broadcast matching. The start button shows during condition
        /// matching, but only in the own-team or platform mode, so the nearby mode never shows it.
        /// </summary>
        void SetMatchBtnTxt()
        {
            bool bMatchBtnState = m_iUiLogic.iLogicTeam.MatchingType == ETeamMatchingType.ETMT_BROADCAST;
            CommonDesigner.SetObjectVisable(m_CancelMatchingBtn, bMatchBtnState);
            CommonDesigner.SetObjectVisable(m_MatchingBtn, (m_iUiLogic.iLogicTeam.MatchingType == ETeamMatchingType.ETMT_CONDITION) && (TeamListType == ETeamListType.EMyTeam || TeamListType == ETeamListType.ETeamType));

            if (m_traMatchTimeRoot != null)
                CommonDesigner.SetObjectVisable(m_traMatchTimeRoot.gameObject, bMatchBtnState && m_MyTeamToggle.value == false);

            // Stops any running timer before possibly showing the label, so one refresh sets the
            // label's starting value and Update keeps it current.
            global::TimeCallBack.StopAllSelf(m_uiTeamMatchTimer);
            if (bMatchBtnState && m_MyTeamToggle.value == false)
            {
                SetTeamMatchTime();
            }
        }

        /// <summary>
        /// Records this refresh's tick and shows the time since the team logic's match start tick.
        /// With a start tick of 60000 and a current tick of 125000, 65000 is passed to
        /// Get00_00TimeFormat.
        /// </summary>
        void SetTeamMatchTime()
        {
            if (null != m_uiLabelMatchTime)
            {
                m_nCurTeamMatchTickCount = CTools.TickCount();
                int nCurTeamMatchTick = m_iUiLogic.iMoudlePlay.TeamLogic.nCurTeamMatchTickCount;
                m_uiLabelMatchTime.text = CTools.Get00_00TimeFormat(CTools.TickCount() - nCurTeamMatchTick);
            }
        }

        /// <summary>
        /// Switches to the platform view and requests the list for the current target. The own-team
        /// toggle shows only when the player has a team, and the create button shows only when they
        /// have none.
        /// </summary>
        void OnClickPlatformTeam(GameObject vObj)
        {
            SetToggleValue(m_NearTeamToggle, false);
            SetToggleValue(m_TeamPlatformToggle, true);
            SetToggleValue(m_MyTeamToggle, false);

            TeamListType = ETeamListType.ETeamType;
            m_iUiLogic.TargetTeamListUpMsg();

            if (m_TargetObj != null)
            {
                CommonDesigner.SetObjectVisable(m_TargetObj, true);
            }
            HideMyTeam();
            CTools.SetActive(m_FastApplyBtn, false);
            if (m_MyTeamToggle != null)
                CTools.SetActive(m_MyTeamToggle.gameObject, m_iUiLogic.iLogicTeam.IsHaveTeam());
            CommonDesigner.SetObjectVisable(m_CreateTeamBtn, !m_iUiLogic.iMoudlePlay.TeamLogic.IsHaveTeam());
            // Called after TeamListType is set, so the start-match button can appear for this
            // mode.
            SetMatchingBtnShowHide();
            m_TargetLabel.text = m_iUiLogic.iLogicTeam.GetCurTargetText();
        }

        /// <summary>
        /// Switches to the nearby view. One-key apply and create show only without a team, and both
        /// match buttons and the match time are hidden.
        /// </summary>
        void OnClickNearTeam(GameObject vObj)
        {
            SetToggleValue(m_NearTeamToggle, true);
            SetToggleValue(m_TeamPlatformToggle, false);
            SetToggleValue(m_MyTeamToggle, false);

            TeamListType = ETeamListType.ENear;
            m_iUiLogic.NearTeamUpMsg();

            if (m_TargetObj != null)
                CommonDesigner.SetObjectVisable(m_TargetObj, false);

            if (m_traMatchTimeRoot != null)
               CommonDesigner.SetObjectVisable(m_traMatchTimeRoot.gameObject, false);
            HideMyTeam();
            CTools.SetActive(m_FastApplyBtn, !m_iUiLogic.iLogicTeam.IsHaveTeam());
            if (m_MyTeamToggle != null)
                CTools.SetActive(m_MyTeamToggle.gameObject, m_iUiLogic.iLogicTeam.IsHaveTeam());
            CommonDesigner.SetObjectVisable(m_CreateTeamBtn, !m_iUiLogic.iLogicTeam.IsHaveTeam());
            CTools.SetActive(m_MatchingBtn, false);
            CTools.SetActive(m_CancelMatchingBtn, false);
        }

        void OnClickClose(GameObject go)
        {
            m_iUiLogic.Close();
        }

        /// <summary>
        /// Sets the mode before ShowMyTeam, so its button refresh treats this as the own-team view.
        /// With the own-team toggle checked, the match time stays hidden.
        /// </summary>
        void OnClickMyTeam(GameObject go)
        {
            TeamListType = ETeamListType.EMyTeam;

            if (m_MyTeamToggle != null)
                CTools.SetActive(m_MyTeamToggle.gameObject, true);

            SetToggleValue(m_NearTeamToggle, false);
            SetToggleValue(m_TeamPlatformToggle, false);
            SetToggleValue(m_MyTeamToggle, true);

            CTools.SetActive(m_FastApplyBtn, false);
            CTools.SetActive(m_TargetObj, false);
            CTools.SetActive(m_CreateTeamBtn, false);

            ShowMyTeam();
        }

        /// <summary>
        /// Leaves the own-team view: releases the team info designer, hides its object and the quit
        /// button, switches to the non-leader buttons and shows refresh again.
        /// </summary>
        void HideMyTeam()
        {
            ClearTeamInfoDesigner();
            if (m_MyTeamInfoObj != null)
                m_MyTeamInfoObj.SetActive(false);

            if (m_QuitTeamObj != null)
                CTools.SetActive(m_QuitTeamObj, false);

            RefreshTeamLeaderbtns(false);

            if (m_RefreshBtn != null)
                CTools.SetActive(m_RefreshBtn, true);
        }

        /// <summary>
        /// Leader-only buttons and the follow-captain button are opposites: true shows the leader
        /// buttons and hides follow, false does the reverse.
        /// </summary>
        private void RefreshTeamLeaderbtns(bool _bShow)
        {
            if (m_arrTeamLeaderBtn != null)
            {
                for (int i = 0; i < m_arrTeamLeaderBtn.Length; ++i)
                {
                    CTools.SetActive(m_arrTeamLeaderBtn[i], _bShow);
                }
            }

            if (m_FollowingCaptainObj != null)
            {
                CTools.SetActive(m_FollowingCaptainObj, !_bShow);
            }
        }

        /// <summary>
        /// Clears the team rows and shows the team info object, fetching its UiTeamInfoDesigner if
        /// none is cached. It then sets the leader buttons from SelfIsLeader, shows quit, hides
        /// refresh and the no-team tip, and refreshes the match buttons.
        /// </summary>
        void ShowMyTeam()
        {
            ClearTeamItem();

            if (m_traMatchTimeRoot != null)
                CommonDesigner.SetObjectVisable(m_traMatchTimeRoot.gameObject, false);

            if (null != m_MyTeamInfoObj)
            {
                m_MyTeamInfoObj.SetActive(true);
                if (mTeamInfoDesigner == null)
                {
                    mTeamInfoDesigner = m_MyTeamInfoObj.GetComponent<UiTeamInfoDesigner>();
                    if (mTeamInfoDesigner == null)
                        LiteCommon.BLog.E(this, "QRT:对象上没有找到UiTeamInfoDesigner");
                }
        
            }

            InitTeamInfoDesigner();
            RefreshTeamLeaderbtns(m_iUiLogic.iMoudlePlay.TeamLogic.SelfIsLeader());

            if (null != m_QuitTeamObj)
                CTools.SetActive(m_QuitTeamObj, true);

            if (m_RefreshBtn != null)
                CTools.SetActive(m_RefreshBtn, false);

            SetMatchingBtnShowHide();
            ShowNoTeamListTip(false);
        }

        /// <summary>
        /// Hands this panel's logic to the team info designer; the extra-bonus hint is hidden while
        /// the own-team view is up.
        /// </summary>
        void InitTeamInfoDesigner()
        {
            if (mTeamInfoDesigner != null)
            {
                mTeamInfoDesigner.UiLogic = this.UiLogic;
                mTeamInfoDesigner.InitByTeamList(m_iUiLogic);
            }

            if (m_objAddonHint != null)
                m_objAddonHint.SetActive(false);
        }

        /// <summary>
        /// Releases the team info designer and drops the cache; the extra-bonus hint becomes
        /// visible again in the list views.
        /// </summary>
        private void ClearTeamInfoDesigner()
        {
            if (mTeamInfoDesigner != null)
            {
                mTeamInfoDesigner.Release();
                mTeamInfoDesigner = null;
            }

            if (m_objAddonHint != null)
                m_objAddonHint.SetActive(true);
        }

        void SetToggleValue(UIToggle _Toggle, bool _bTrue)
        {
            if (_Toggle != null)
                _Toggle.value = _bTrue;
        }

        /// <summary>
        /// Applies a mode change pushed by the logic by reusing the click handlers. Only the
        /// own-team and platform modes are handled; any other value just updates TeamListType.
        /// </summary>
        void RefreshType()
        {
            TeamListType = m_iUiLogic.TeamListType;
            if (TeamListType == ETeamListType.EMyTeam)
            {
                OnClickMyTeam(null);
            }
            else if (TeamListType == ETeamListType.ETeamType)
            {
                OnClickPlatformTeam(null);
            }
        }

        /// <summary>
        /// Only acts in the own-team view, where it re-evaluates leader buttons and lets the team
        /// info designer refresh its match and follow or broadcast controls.
        /// </summary>
        void RefreshLeaderBtn()
        {
            if (TeamListType == ETeamListType.EMyTeam)
            {
                RefreshTeamLeaderbtns(m_iUiLogic.iLogicTeam.SelfIsLeader());
                if (mTeamInfoDesigner != null)
                {
                    mTeamInfoDesigner.IsShowTeamMatchingBtn();
                    mTeamInfoDesigner.ChangeFollowOrBroadCastText();
                }
            }
        }

        void ShowNoTeamListTip(bool _bShow)
        {
            CTools.SetActive(m_NoTeamTipObj, _bShow);
        }

        /// <summary>
        /// Hides the platform and nearby toggles while on a battle server and shows them otherwise.
        /// It then repositions the toggle table so the remaining toggles close the gap.
        /// </summary>
        void BattleServerHide()
        {
            if (m_TeamPlatformToggle != null)
                CTools.SetActive(m_TeamPlatformToggle.gameObject, !m_iUiLogic.iMoudlePlay.bInBattleServer);
            if (m_NearTeamToggle != null)
                CTools.SetActive(m_NearTeamToggle.gameObject, !m_iUiLogic.iMoudlePlay.bInBattleServer);
            if(m_uiToggleTable != null)
                m_uiToggleTable.Reposition();
        }
    }
}
