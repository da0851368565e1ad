/*
 * Drives the union member list window, with three views: base info, detail info and dragon-team
 * info. Init wires the buttons and toggles, subscribes to the window logic and union events, and
 * gives the list control two callbacks: SetupObj builds a cell for an index and GetObjUiType
 * reports a cell's kind. A toggle or sort change updates the logic's view state or order, then
 * RefreshMemberList resizes the list, which calls SetupObj for each shown index. Clicking a member
 * opens a menu whose union actions depend on both players' positions; picking one opens a
 * confirmation box, and confirming sends the request. m_otherCUnionMemberInfo and
 * m_eClickMenuItemType carry the choice across those three steps, and Release undoes Init's
 * subscriptions before dropping the logic.
 */
using UnityEngine;
using System.Collections.Generic;
using RENLABEX.Game;

namespace RENLABEX.Ui
{
    /// <summary>
    /// Holds no union data itself: everything shown is read through m_uiLogic.MoudlePlay.LogicUnion
    /// each time a refresh or cell setup runs.
    /// </summary>
    public class UiUnionMemberListDesigner : NGUIDesignerBase
    {
        #region 在Designer里赋值的Ui组件
        [UnityEngine.Tooltip("ScrollView")]
        public UIScrollView m_uiScrollView;

        [UnityEngine.Tooltip("RENLABEXListControl")]
        public RENLABEXListControl m_uiBaseInfoListControl;

        [UnityEngine.Tooltip("基本信息Toggle")]
        public UIToggle m_uiToggleBaseInfo;

        [UnityEngine.Tooltip("详细信息Toggle")]
        public UIToggle m_uiToggleDetailInfo;

        [UnityEngine.Tooltip("寻龙小队信息Toggle")]
        public UIToggle m_uiToggleDragonTeamInfo;

        [UnityEngine.Tooltip("基本信息标题")]
        public GameObject m_uiObjBasicTitle;

        [UnityEngine.Tooltip("详细信息标题")]
        public GameObject m_uiObjDetailTitle;

        [UnityEngine.Tooltip("寻龙小队信息标题")]
        public GameObject m_uiObjDragonTeamTitle;

        [UnityEngine.Tooltip("处理申请按钮")]
        public GameObject m_uiDisposeApply;

        [UnityEngine.Tooltip("退出公会按钮")]
        public GameObject m_uiExitUnion;

        [UnityEngine.Tooltip("审核设置按钮")]
        public GameObject m_uiAuditSetting;

        [UnityEngine.Tooltip("接管会长按钮")]
        public GameObject m_uiChangeToChairman;

        [UnityEngine.Tooltip("职权表")]
        public GameObject m_uiShowUnionJobPage;

        [UnityEngine.Tooltip("下面排序按钮的Table")]
        public UITable m_uiTable;

        [UnityEngine.Tooltip("名称排序集合")]
        public UiUnionMemberListTitlePanel[] m_uiMemberListSortTitle;

        [UnityEngine.Tooltip("在线人数")]
        public UILabel m_uiOnlineNum;

        [UnityEngine.Tooltip("帮助按钮")]
        public GameObject m_uiHelpBtn;
        #endregion

        /// <summary>
        /// Red point panels taken from the dispose-apply and audit-setting buttons; Init gives them
        /// their function types and Release releases them.
        /// </summary>
        private UiCommonRedPointPanel m_aApplyRedPointPanel = null;
        private UiCommonRedPointPanel m_aAuditRedPoint = null;

        /// <summary>
        /// UiLogic cast to the member list logic; it is null when the cast fails, and Init then
        /// returns before wiring anything. Release sets it back to null.
        /// </summary>
        private UiUnionMemberListLogic m_uiLogic = null;
        /// <summary>
        /// The member whose menu was opened last; OnClickMenuListItem builds its prompt from this
        /// and OnSendMessage sends its RoleId, so it must not change between opening the menu and
        /// confirming.
        /// </summary>
        private CUnionMemberInfo m_otherCUnionMemberInfo = null;
        /// <summary>
        /// Created on the first menu item click and dropped by OnCloseMessageBox, so at most one
        /// confirmation box is held at a time.
        /// </summary>
        private UiMessageBoxLogic m_aMessageBoxLogic = null;
        /// <summary>
        /// The action the open confirmation box stands for; OnSendMessage switches on it when the
        /// right button is pressed. Release resets it to None.
        /// </summary>
        private E_MenuButtonListItemType m_eClickMenuItemType = E_MenuButtonListItemType.None;

        public override void Init()
        {
            base.Init();
            m_uiLogic = UiLogic as UiUnionMemberListLogic;
            // Release checks the same two nulls before unsubscribing, so a window that returned
            // here is not unsubscribed from events it never joined.
            if (null == m_uiLogic
                || null == m_uiLogic.MoudlePlay)
            {
                return;
            }
            // Each += here has a matching -= in Release; without that pair, union events would
            // keep calling this designer after it is released.
            m_uiLogic.EventShowMenuList += OnShowMenuList;
            m_uiLogic.EventReceiveUnionMemberInfoList += ReturnUpdateList;
            m_uiLogic.MoudlePlay.LogicUnion.EventRemoveUnionMember += ReturnRemoveUnionMember;
            m_uiLogic.MoudlePlay.LogicUnion.EventUnionMemberInfoChange += ReturnUnionMemberInfoChange;
            m_uiLogic.MoudlePlay.LogicUnion.EventUnionAddNewMember += UnionAddNewMember;

            if (null != m_uiToggleBaseInfo)
            {
                ToolsForUI.AddClickEvent(m_uiToggleBaseInfo.gameObject, OnClickToggleBaseInfo);
                // The toggles start with only base info on, which matches the title objects shown
                // further down and the first view drawn.
                m_uiToggleBaseInfo.value = true;
            }

            if (null != m_uiToggleDetailInfo)
            {
                ToolsForUI.AddClickEvent(m_uiToggleDetailInfo.gameObject, OnClickToggleDetailInfo);
                m_uiToggleDetailInfo.value = false;
            }

            if (null != m_uiToggleDragonTeamInfo)
            {
                ToolsForUI.AddClickEvent(m_uiToggleDragonTeamInfo.gameObject, OnClickToggleDragonTeamInfo);
                m_uiToggleDragonTeamInfo.value = false;
            }

            if (null != m_uiExitUnion)
            {
                ToolsForUI.AddClickEvent(m_uiExitUnion.gameObject, OnClickExitUnion);
            }

            if (null != m_uiDisposeApply)
            {
                ToolsForUI.AddClickEvent(m_uiDisposeApply.gameObject, OnClickDisposeApply);
                // The red point component, if any, sits on the same object as the button and
                // tracks pending applications.
                m_aApplyRedPointPanel = m_uiDisposeApply.GetComponent<UiCommonRedPointPanel>();
                if (null != m_aApplyRedPointPanel)
                {
                    m_aApplyRedPointPanel.Init(m_uiLogic.MoudlePlay, RedPointFunctionType.GUILD_APPLY);
                }
            }

            if (null != m_uiAuditSetting)
            {
                // The audit button's red point uses its own function type, so the two buttons show
                // separate indicators.
                ToolsForUI.AddClickEvent(m_uiAuditSetting,OnClickAuditSettingBtn);
                m_aAuditRedPoint = m_uiAuditSetting.GetComponent<UiCommonRedPointPanel>();
                if (null != m_aAuditRedPoint)
                {
                    m_aAuditRedPoint.Init(m_uiLogic.MoudlePlay, RedPointFunctionType.AUDIT_APPLY);
                }
            }

            ToolsForUI.AddClickEvent(m_uiChangeToChairman, OnClickChangeToChairmanBtn);

            // The sort title panels report clicks through the logic, and ReSortMemberListCallback
            // handles them here.
            m_uiLogic.SortMemberListCallback += ReSortMemberListCallback;

            if (null != m_uiMemberListSortTitle)
            {
                // Each title panel receives this window's UiLogic before its Init, since its own
                // setup runs through that logic.
                for (int i = 0; i < m_uiMemberListSortTitle.Length; i++)
                {
                    m_uiMemberListSortTitle[i].UiLogic = UiLogic;
                    m_uiMemberListSortTitle[i].Init();
                }
            }

            // The exit button is always shown. The takeover button starts hidden and is only shown
            // again by ReturnUpdateList or ReturnUnionMemberInfoChange.
            CommonDesigner.SetObjectVisable(m_uiExitUnion, true);

            SetApplyAndAuditButtonState();

            CommonDesigner.SetObjectVisable(m_uiChangeToChairman, false);

            SetOnLineNum();

            // The list control takes the scroll view and both callbacks before its first refresh;
            // without them it would have nothing to build cells from.
            if (null != m_uiBaseInfoListControl)
            {
                m_uiBaseInfoListControl.m_uiScrollView = m_uiScrollView;
                m_uiBaseInfoListControl.EventSetupObj = SetupObj;
                m_uiBaseInfoListControl.EventSetupObjType = GetObjUiType;
                
            }

            CommonDesigner.SetObjectVisable(m_uiObjBasicTitle, true);
            CommonDesigner.SetObjectVisable(m_uiObjDetailTitle, false);
            CommonDesigner.SetObjectVisable(m_uiObjDragonTeamTitle, false);

            ToolsForUI.AddClickEvent(m_uiShowUnionJobPage, OnClickShowUnionJobPage);
            ToolsForUI.AddClickEvent(m_uiHelpBtn, OnClickHelpBtn);

            // Lays the table of sort buttons out again once their visibility has been set above.
            if (null != m_uiTable)
            {
                m_uiTable.Reposition();
            }
        }

        private void OnClickShowUnionJobPage(GameObject go)
        {
            m_uiLogic.MoudlePlay.UnionJobDescriptionLogic.Open();
        }

        /// <summary>
        /// Counts the members flagged online and shows "online/total"; for example, 3 of 20 online
        /// gives "3/20", and an empty list gives "0/0". With no label or no member list, the text
        /// stays unchanged.
        /// </summary>
        private void SetOnLineNum()
        {
            if (null != m_uiOnlineNum
                && null != m_uiLogic.MoudlePlay.LogicUnion.unionMemberList)
            {
                List<CUnionMemberInfo> unionMemberList = m_uiLogic.MoudlePlay.LogicUnion.unionMemberList;
                int onLineNum = 0;
                int totolNum = unionMemberList.Count;
                for (int i = 0; i < unionMemberList.Count; i++)
                {
                    if (unionMemberList[i].RoleIsOnLine)
                    {
                        ++onLineNum;
                    }
                }
                m_uiOnlineNum.text = string.Format("{0}/{1}", onLineNum, totolNum);
            }
        }

        /// <summary>
        /// With no playerUnionInfo, neither button is touched. The audit button follows
        /// CanSetAudit. The dispose-apply button is shown when CanDisposeApply is true and hidden
        /// for a Normal job; in any other case it keeps its current visibility.
        /// </summary>
        private void SetApplyAndAuditButtonState()
        {
            if (null == m_uiLogic.MoudlePlay.LogicUnion.playerUnionInfo)
            {
                return;
            }

            CUnionInfo cUnionInfo = m_uiLogic.MoudlePlay.LogicUnion.playerUnionInfo;

            CommonDesigner.SetObjectVisable(m_uiAuditSetting, m_uiLogic.MoudlePlay.LogicUnion.CanSetAudit());

            if (m_uiLogic.MoudlePlay.LogicUnion.CanDisposeApply())
            {
                CommonDesigner.SetObjectVisable(m_uiDisposeApply, true);
            }
            else if (cUnionInfo.PlayerJob == (int)E_UnionPositionType.Normal)
            {
                CommonDesigner.SetObjectVisable(m_uiDisposeApply, false);
            }
        }

        /// <summary>
        /// Each toggle handler shows its own title and hides the other two, then sets the view
        /// state. That state must be set before RefreshMemberList, because SetupObj picks the
        /// prefab and data source from it.
        /// </summary>
        private void OnClickToggleBaseInfo(GameObject go)
        {
            CommonDesigner.SetObjectVisable(m_uiObjBasicTitle, true);
            CommonDesigner.SetObjectVisable(m_uiObjDetailTitle, false);
            CommonDesigner.SetObjectVisable(m_uiObjDragonTeamTitle, false);
            m_uiLogic.CurrentMemberViewState = MemberViewState.BaseInfoView;
            RefreshMemberList();
        }
        private void OnClickToggleDetailInfo(GameObject go)
        {
            CommonDesigner.SetObjectVisable(m_uiObjBasicTitle, false);
            CommonDesigner.SetObjectVisable(m_uiObjDetailTitle, true);
            CommonDesigner.SetObjectVisable(m_uiObjDragonTeamTitle, false);
            m_uiLogic.CurrentMemberViewState = MemberViewState.DetailInfoView;
            RefreshMemberList();
        }
        private void OnClickToggleDragonTeamInfo(GameObject go)
        {
            CommonDesigner.SetObjectVisable(m_uiObjBasicTitle, false);
            CommonDesigner.SetObjectVisable(m_uiObjDetailTitle, false);
            CommonDesigner.SetObjectVisable(m_uiObjDragonTeamTitle, true);
            m_uiLogic.CurrentMemberViewState = MemberViewState.DragonTeamInfoView;
            RefreshMemberList();
        }

/// <summary>
        /// 点击相关排序按钮时候，重新刷新排序
        /// </summary>
        /// <param name="sorttype">Sorttype.</param>
        /// <param name="sortorder">Sortorder.</param>
        private void ReSortMemberListCallback(UnionMemberSortType sorttype, SortOrder sortorder)
        {
            if (null == m_uiLogic)
            {
                return;
            }
            m_uiLogic.SortMemberListBySortType(sorttype, sortorder);
            RefreshMemberList();
        }

        private void OnClickAuditSettingBtn(GameObject go)
        {
            m_uiLogic.OpenAuditSettingWindow();
        }

        public void OnClickExitUnion(GameObject go)
        {
            if (null != m_uiLogic)
            {
                m_uiLogic.ExitUnion();
            }
        }

        /// <summary>
        /// Opening the apply list also clears the union logic's IsNeedAgreeUnionApplyDisplay flag.
        /// </summary>
        private void OnClickDisposeApply(GameObject go)
        {
            m_uiLogic.OpenDisposeApplyList();
            m_uiLogic.MoudlePlay.LogicUnion.IsNeedAgreeUnionApplyDisplay = false;
        }

        private void OnClickChangeToChairmanBtn(GameObject go)
        {
            m_uiLogic.ChangeUnionPresident();
        }

        private void OnClickHelpBtn(GameObject go)
        {
            m_uiLogic.OnClickHelp();
        }

        public override void ShowFinished()
        {
            base.ShowFinished();

        }
        /// <summary>
        /// The order here matters. OnReleaseListControlPanel calls m_uiLogic.RemovePanel for each
        /// cell, so the list control has to be released while m_uiLogic is still set, before it is
        /// nulled below.
        /// </summary>
        public override void Release()
        {
            OnCloseMessageBox();

            m_eClickMenuItemType = E_MenuButtonListItemType.None;

            if (null != m_uiLogic
                && null != m_uiLogic.MoudlePlay)
            {
                m_uiLogic.EventShowMenuList -= OnShowMenuList;
                m_uiLogic.EventReceiveUnionMemberInfoList -= ReturnUpdateList;
                m_uiLogic.MoudlePlay.LogicUnion.EventRemoveUnionMember -= ReturnRemoveUnionMember;
                m_uiLogic.MoudlePlay.LogicUnion.EventUnionMemberInfoChange -= ReturnUnionMemberInfoChange;
                m_uiLogic.MoudlePlay.LogicUnion.EventUnionAddNewMember -= UnionAddNewMember;
                // Closes a member menu that is still open, so its click callback cannot reach this
                // released designer.
                if (m_uiLogic.MoudlePlay.UiMenuListLogic.IsShowing)
                {
                    m_uiLogic.MoudlePlay.UiMenuListLogic.CloseMenuList(E_MenuButtonListItemType.None);
                }

                if (null != m_uiBaseInfoListControl)
                {
                    m_uiBaseInfoListControl.Release(OnReleaseListControlPanel);
                }

                if (null != m_uiMemberListSortTitle)
                {
                    for (int i = 0; i < m_uiMemberListSortTitle.Length; i++)
                    {
                        m_uiMemberListSortTitle[i].Release();
                    }
                }

                m_uiLogic.SortMemberListCallback -= ReSortMemberListCallback;
            }
            m_uiLogic = null;

            if (null != m_aApplyRedPointPanel)
            {
                m_aApplyRedPointPanel.Release();
            }
            if (null != m_aAuditRedPoint)
            {
                m_aAuditRedPoint.Release();
            }


            base.Release();
        }

        /// <summary>
        /// Called by the list control for each cell it releases: it releases the cell's panel
        /// component when it has one, then hands the object to the logic's RemovePanel.
        /// </summary>
        private void OnReleaseListControlPanel(GameObject go)
        {
            MemberListBasePanel tempPanel = go.GetComponent<MemberListBasePanel>();
            if (null != tempPanel)
            {
                tempPanel.Release();
            }

            m_uiLogic.RemovePanel(go);
        }

        /// <summary>
        /// 显示成员菜单
        /// </summary>
        /// <param name="cUnionMemberInfo">C union member info.</param>
        private void OnShowMenuList(CUnionMemberInfo cUnionMemberInfo)
        {
            m_otherCUnionMemberInfo = cUnionMemberInfo;
            if (null != m_uiLogic
                && null != m_otherCUnionMemberInfo)
            {
                CUnionInfo cUnionInfo = m_uiLogic.MoudlePlay.LogicUnion.playerUnionInfo;
                // The constructor takes id, name and power; the remaining fields get placeholder
                // arguments and are then set from the member one by one.
                MenuListInfo menuListInfo = new MenuListInfo(m_otherCUnionMemberInfo.RoleId, m_otherCUnionMemberInfo.RoleName
                    , m_otherCUnionMemberInfo.RolePower, 0, null, 0, 0, 0, E_Sex.E_sex_non, 0);
                menuListInfo.nTeamId = m_otherCUnionMemberInfo.RoleTeamId;
                menuListInfo.bIsOnLine = m_otherCUnionMemberInfo.RoleIsOnLine;
                menuListInfo.nCarrer = m_otherCUnionMemberInfo.RoleCareer;
                menuListInfo.eSex = (E_Sex)m_otherCUnionMemberInfo.RoleSex;
                menuListInfo.LevelNum = m_otherCUnionMemberInfo.RoleLvl;
                menuListInfo.PeakLevel = m_otherCUnionMemberInfo.RolePeakLvl;
                menuListInfo.HonorLevel = m_otherCUnionMemberInfo.HonorLevel;
                menuListInfo.nCarrer = m_otherCUnionMemberInfo.RoleCareer;
                menuListInfo.nVipLv = m_otherCUnionMemberInfo.RoleVip;
                // Passed by ref so the menu logic can add its general buttons into the same info
                // before the union buttons are appended.
                m_uiLogic.MoudlePlay.UiMenuListLogic.GetGeneralButtonMenuList(ref menuListInfo,true);
                E_UnionPositionType otherPosition = (E_UnionPositionType)m_otherCUnionMemberInfo.RolePosition;
                if (m_uiLogic.MoudlePlay.LogicUnion.CanSdjustMembers())
                {
                    menuListInfo.AddMenuItemType(this.GetMenuListBtnListType((E_UnionPositionType)cUnionInfo.PlayerJob, otherPosition, (E_Sex)m_otherCUnionMemberInfo.RoleSex));
                }
                m_uiLogic.MoudlePlay.UiMenuListLogic.OpenMenuList(menuListInfo, OnClickMenuListItem);
            }
        }

        /// <summary>
        /// A President always gets TransferPresident, plus position moves and the shared moves. For
        /// example, a President viewing a Sub_President girl gets TransferPresident, ToOfficer,
        /// ToUnionFirstLady and ToMembers, then only KickedOutGuild from GetShareBtnJudge. A
        /// Sub_President gets only the shared moves, and only for members below both presidents.
        /// Any other job gets an empty list.
        /// </summary>
        private List<E_MenuButtonListItemType> GetMenuListBtnListType(E_UnionPositionType ownPosition, E_UnionPositionType otherPosition, E_Sex otherSex)
        {
            List<E_MenuButtonListItemType> list = new List<E_MenuButtonListItemType>();

            if (ownPosition == E_UnionPositionType.President)
            {
                list.Add(E_MenuButtonListItemType.TransferPresident);
                if (otherPosition != E_UnionPositionType.Sub_President)
                {
                    list.Add(E_MenuButtonListItemType.UpToVicePresident);
                }
                else
                {
                    list.Add(E_MenuButtonListItemType.ToOfficer);

                    // A sex of E_sex_non adds neither first-man nor first-lady.
                    if (otherSex == E_Sex.E_Sex_Boy)
                    {                
                        list.Add(E_MenuButtonListItemType.ToUnionFirstMan);
                    }
                    else if (otherSex == E_Sex.E_Sex_Girl)
                    {
                        list.Add(E_MenuButtonListItemType.ToUnionFirstLady);
                    }
                    list.Add(E_MenuButtonListItemType.ToMembers);
                }

                list.AddRange(this.GetShareBtnJudge(otherPosition, otherSex));
            }
            else if (ownPosition == E_UnionPositionType.Sub_President)
            {
                if (otherPosition != E_UnionPositionType.President && otherPosition != E_UnionPositionType.Sub_President)
                {                    
                    list.AddRange(this.GetShareBtnJudge(otherPosition, otherSex));
                }
            }


            return list;

        }

        /// <summary>
        /// Offers moves to positions other than the member's current one, picking first man or
        /// first lady by sex. For example, a Normal boy gets ToOfficer and ToUnionFirstMan.
        /// KickedOutGuild is always appended last, including for positions the switch doesn't list.
        /// </summary>
        private List<E_MenuButtonListItemType> GetShareBtnJudge(E_UnionPositionType otherPosition,E_Sex sex)
        {
            List<E_MenuButtonListItemType> menuList = new List<E_MenuButtonListItemType>();
            switch (otherPosition)
            {
                case E_UnionPositionType.Officer:
                    {
                        if (sex == E_Sex.E_Sex_Boy)
                        {
                            menuList.Add(E_MenuButtonListItemType.ToUnionFirstMan);
                        }
                        else if (sex == E_Sex.E_Sex_Girl)
                        {
                            menuList.Add(E_MenuButtonListItemType.ToUnionFirstLady);
                        }
                        menuList.Add(E_MenuButtonListItemType.ToMembers);
                    }
                    break;
                case E_UnionPositionType.UnionFirstLady:
                case E_UnionPositionType.UnionFirstMan:
                    {
                        menuList.Add(E_MenuButtonListItemType.ToOfficer);
                        menuList.Add(E_MenuButtonListItemType.ToMembers);
                    }
                    break;
                case E_UnionPositionType.Normal:
                    {
                        menuList.Add(E_MenuButtonListItemType.ToOfficer);

                        if (sex == E_Sex.E_Sex_Boy)
                        {
                            menuList.Add(E_MenuButtonListItemType.ToUnionFirstMan);
                        }
                        else if (sex == E_Sex.E_Sex_Girl)
                        {
                            menuList.Add(E_MenuButtonListItemType.ToUnionFirstLady);
                        }
                    }
                    break;
            }
            
            menuList.Add(E_MenuButtonListItemType.KickedOutGuild);
            return menuList;
        }


        /// <summary>
        /// Raises the click menu list item event.
        /// </summary>
        /// <param name="menuItemType">Menu item type.</param>
        private void OnClickMenuListItem(E_MenuButtonListItemType menuItemType)
        {
            if (null != m_uiLogic
                && null != m_uiLogic.MoudlePlay
                && null != m_otherCUnionMemberInfo)
            {
                m_eClickMenuItemType = menuItemType;
                if (null == m_aMessageBoxLogic)
                {
                    m_aMessageBoxLogic = new UiMessageBoxLogic();
                }
                switch (menuItemType)
                {
                    case E_MenuButtonListItemType.KickedOutGuild:
                        {
                            // The prompt is a string-table text formatted with the member's name.
                            // Every case uses the same two button text ids and differs only in
                            // title and prompt.
                            string temp = string.Format(CTools.GetTextByStrID(90090619), m_otherCUnionMemberInfo.RoleName);
                            m_aMessageBoxLogic.OpenForLeftAndRightBtn(CTools.GetTextByStrID(90090592), temp, CTools.GetTextByStrID(90090047), CTools.GetTextByStrID(90090046), OnCloseMessageBox, OnSendMessage);
                        }
                        break;
                    case E_MenuButtonListItemType.ToMembers:
                        {
                            string temp = string.Format(CTools.GetTextByStrID(90090618), m_otherCUnionMemberInfo.RoleName);
                            m_aMessageBoxLogic.OpenForLeftAndRightBtn(CTools.GetTextByStrID(90090591), temp, CTools.GetTextByStrID(90090047), CTools.GetTextByStrID(90090046), OnCloseMessageBox, OnSendMessage);
                        }
                        break;
                    case E_MenuButtonListItemType.TransferPresident:
                        {
                            string temp = string.Format(CTools.GetTextByStrID(90090616), m_otherCUnionMemberInfo.RoleName);
                            m_aMessageBoxLogic.OpenForLeftAndRightBtn(CTools.GetTextByStrID(90090589), temp, CTools.GetTextByStrID(90090047), CTools.GetTextByStrID(90090046), OnCloseMessageBox, OnSendMessage);
                        }
                        break;
                    case E_MenuButtonListItemType.UpToVicePresident:
                        {
                            string temp = string.Format(CTools.GetTextByStrID(90090617), m_otherCUnionMemberInfo.RoleName);
                            m_aMessageBoxLogic.OpenForLeftAndRightBtn(CTools.GetTextByStrID(90090590), temp, CTools.GetTextByStrID(90090047), CTools.GetTextByStrID(90090046), OnCloseMessageBox, OnSendMessage);
                        }
                        break;
                    case E_MenuButtonListItemType.ToOfficer:
                        {
                            string temp = string.Format(CTools.GetTextByStrID(90096504), m_otherCUnionMemberInfo.RoleName);
                            m_aMessageBoxLogic.OpenForLeftAndRightBtn(CTools.GetTextByStrID(90097061), temp, CTools.GetTextByStrID(90090047), CTools.GetTextByStrID(90090046), OnCloseMessageBox, OnSendMessage);
                        }
                        break;
                    case E_MenuButtonListItemType.ToUnionFirstLady:
                        {
                            string temp = string.Format(CTools.GetTextByStrID(90096505), m_otherCUnionMemberInfo.RoleName);
                            m_aMessageBoxLogic.OpenForLeftAndRightBtn(CTools.GetTextByStrID(90097062), temp, CTools.GetTextByStrID(90090047), CTools.GetTextByStrID(90090046), OnCloseMessageBox, OnSendMessage);
                        }
                        break;
                    case E_MenuButtonListItemType.ToUnionFirstMan:
                        {
                            string temp = string.Format(CTools.GetTextByStrID(90097060), m_otherCUnionMemberInfo.RoleName);
                            m_aMessageBoxLogic.OpenForLeftAndRightBtn(CTools.GetTextByStrID(90097063),temp,CTools.GetTextByStrID(90090047),CTools.GetTextByStrID(90090046),OnCloseMessageBox, OnSendMessage);
                        }
                        break;
                }
            }
        }

        /// <summary>
        /// Picks the dragon-team list or the member list from the view state, sets the cell count
        /// and rebuilds the cells. When ResetPosition is false, the scroll position is kept.
        /// </summary>
        private void RefreshMemberList(bool ResetPosition = true)
        {
            if (null == m_uiLogic && null == m_uiBaseInfoListControl && null == m_uiScrollView)
            {
                return;
            }
            SetOnLineNum();
            if (m_uiLogic.CurrentMemberViewState == MemberViewState.DragonTeamInfoView)
            {
                if (null != m_uiLogic.MoudlePlay.LogicUnion.unionDragonTeamList)
                {
                    m_uiBaseInfoListControl.RefreshCellCount(m_uiLogic.MoudlePlay.LogicUnion.unionDragonTeamList.Count, true, true);
                    m_uiBaseInfoListControl.Refresh(ResetPosition);
                }
            }
            else
            {
                if (null != m_uiLogic.MoudlePlay.LogicUnion.unionMemberList)
                {
                    m_uiBaseInfoListControl.RefreshCellCount(m_uiLogic.MoudlePlay.LogicUnion.unionMemberList.Count, true, true);
                    m_uiBaseInfoListControl.Refresh(ResetPosition);

                    // After a member-list refresh, scrolls to the slot just before the last
                    // removed member; an index of 5 goes to 4, and an index of 0 or less does not
                    // scroll. The dragon-team view skips this.
                    if (m_uiLogic.MoudlePlay.LogicUnion.removeUnionMemberIndex - 1 >= 0)
                    {
                        m_uiBaseInfoListControl.GotoIndex(m_uiLogic.MoudlePlay.LogicUnion.removeUnionMemberIndex - 1);
                    }
                }

            }
        }

        /// <summary>
        /// A new member changes the count, so the list is rebuilt and the scroll position reset.
        /// </summary>
        private void UnionAddNewMember(CUnionMemberInfo memberInfo)
        {
            RefreshMemberList(true);
        }

        void ReturnUpdateList()
        {
            RefreshMemberList(true);
            if (null == m_uiLogic.MoudlePlay.LogicUnion.playerUnionInfo)
            {
                return;
            }

            // After a full list update, the takeover button follows ChairmanCanLeavePosition
            // alone, without the job check done on a member change.
            CommonDesigner.SetObjectVisable(m_uiChangeToChairman, m_uiLogic.MoudlePlay.LogicUnion.ChairmanCanLeavePosition);
        }

        /// <summary>
        /// Reports a cell's kind from its MemberListBasePanel, so the list control can sort reused
        /// objects by kind.
        /// </summary>
        int GetObjUiType(GameObject obj)
        {
            MemberListBasePanel tempPanel = obj.GetComponent<MemberListBasePanel>();
            return tempPanel.GetObjUiType();
        }
        /// <summary>
        /// First tries to reuse a pooled object keyed by the view state's int value; if none is
        /// pooled, it loads the view's prefab under the list control. It then binds the data at
        /// nindex, which must be within the list for the current view, since RefreshCellCount set
        /// the count from that same list. It returns null when no object could be obtained.
        /// </summary>
        private GameObject SetupObj(int nindex)
        {
            if (null == m_uiLogic && null == m_uiBaseInfoListControl && null == m_uiScrollView)
            {
                return null;
            }

            GameObject newObj = null;

            if (null != m_uiBaseInfoListControl)
            {
                newObj = m_uiBaseInfoListControl.ObjDequeue((int)m_uiLogic.CurrentMemberViewState);
                if (null == newObj)
                {
                    if (m_uiLogic.CurrentMemberViewState == MemberViewState.BaseInfoView)
                    {
                        newObj = m_uiLogic.AddPanelWithPathAndLoacalData("Assets/Source_UI/UISource/Source_Prefab/package_ui_UnionMemberWindow/UnionMember_baseInfoListModel.prefab", m_uiBaseInfoListControl.transform);
                    }
                    else if (m_uiLogic.CurrentMemberViewState == MemberViewState.DetailInfoView)
                    {
                        newObj = m_uiLogic.AddPanelWithPathAndLoacalData("Assets/Source_UI/UISource/Source_Prefab/package_ui_UnionMemberWindow/UnionMember_MemberListModel.prefab", m_uiBaseInfoListControl.transform);
                    }
                    else if (m_uiLogic.CurrentMemberViewState == MemberViewState.DragonTeamInfoView)
                    {
                        newObj = m_uiLogic.AddPanelWithPathAndLoacalData("Assets/Source_UI/UISource/Source_Prefab/package_ui_UnionMemberWindow/UnionMember_TeamInfoListModel.prefab", m_uiBaseInfoListControl.transform);
                    }
                }

                // Each view has its own panel component and data source: base and detail read
                // unionMemberList, and dragon team reads unionDragonTeamList.
                if (null != newObj)
                {
                    if (m_uiLogic.CurrentMemberViewState == MemberViewState.BaseInfoView)
                    {
                        UiUnionMemberBasicListItemPanel tempItem = newObj.GetComponent<UiUnionMemberBasicListItemPanel>();
                        tempItem.UiLogic = m_uiLogic;
                        tempItem.Init();
						tempItem.SetData(m_uiLogic.MoudlePlay.LogicUnion.unionMemberList[nindex]);

                    }
                    else if (m_uiLogic.CurrentMemberViewState == MemberViewState.DetailInfoView)
                    {
                        UiUnionMemberDetailListItemPanel tempItem = newObj.GetComponent<UiUnionMemberDetailListItemPanel>();
                        tempItem.UiLogic = m_uiLogic;
                        tempItem.Init();
                        // The detail panel's SetData gets an extra true flag that the base panel's
                        // call does not take.
                        tempItem.SetData(m_uiLogic.MoudlePlay.LogicUnion.unionMemberList[nindex], true);
                    }
                    else if (m_uiLogic.CurrentMemberViewState == MemberViewState.DragonTeamInfoView)
                    {
                        UiUnionDragonTeamListItemPanel tempItem = newObj.GetComponent<UiUnionDragonTeamListItemPanel>();
                        tempItem.UiLogic = m_uiLogic;
                        tempItem.Init();
                        tempItem.InitData(m_uiLogic.MoudlePlay.LogicUnion.unionDragonTeamList[nindex]);
                    }
                }
            }

            return newObj;
        }

        /// <summary>
        /// When the removed role is the local player and the exit type is kicked, the parent window
        /// is closed and no refresh runs. Any other removal updates the online count and rebuilds
        /// the list.
        /// </summary>
        void ReturnRemoveUnionMember(int roleId)
        {
            if (m_uiLogic.MoudlePlay.LogicUnion.ExitUnionType == (int)UnionExitType.UNION_KICKED
                && roleId == m_uiLogic.MoudlePlay.RoleInfo.RoleId)
            {
                UiLogic.ParentLogic.Close();
                return;
            }
            SetOnLineNum();
            RefreshMemberList(true);
        }

        /// <summary>
        /// Refreshes without resetting the scroll position, so the viewed row stays put when
        /// someone's info changes. It then rechecks the buttons, since the player's own job may
        /// have changed.
        /// </summary>
        void ReturnUnionMemberInfoChange(CUnionMemberInfo memberInfo)
        {
            RefreshMemberList(false);
            SetApplyAndAuditButtonState();

            // Here the takeover button also requires the player to be a Sub_President.
            CommonDesigner.SetObjectVisable(m_uiChangeToChairman, m_uiLogic.MoudlePlay.LogicUnion.ChairmanCanLeavePosition && m_uiLogic.MoudlePlay.LogicUnion.playerUnionInfo.PlayerJob==(int)E_UnionPositionType.Sub_President);
        }


        /// <summary>
        /// Sends the request matching the stored action for the stored member: a kick, or a
        /// position change to Normal, President, Sub_President, Officer, UnionFirstLady or
        /// UnionFirstMan.
        /// </summary>
        private void OnSendMessage()
        {
            if (null != m_uiLogic
                && null != m_otherCUnionMemberInfo)
            {
                switch(m_eClickMenuItemType)
                {
                    case E_MenuButtonListItemType.KickedOutGuild:
                        {
                            m_uiLogic.MoudlePlay.LogicUnion.SendKickUnionMemberMsg(m_otherCUnionMemberInfo.RoleId);
                        }
                        break;
                    case E_MenuButtonListItemType.ToMembers:
                        {
                            m_uiLogic.MoudlePlay.LogicUnion.SendChangeMemberPositionMsg(m_otherCUnionMemberInfo.RoleId, (int)E_UnionPositionType.Normal);
                        }
                        break;
                    case E_MenuButtonListItemType.TransferPresident:
                        {
                            m_uiLogic.MoudlePlay.LogicUnion.SendChangeMemberPositionMsg(m_otherCUnionMemberInfo.RoleId, (int)E_UnionPositionType.President);
                        }
                        break;
                    case E_MenuButtonListItemType.UpToVicePresident:
                        {
                            m_uiLogic.MoudlePlay.LogicUnion.SendChangeMemberPositionMsg(m_otherCUnionMemberInfo.RoleId, (int)E_UnionPositionType.Sub_President);
                        }
                        break;
                    case E_MenuButtonListItemType.ToOfficer:
                        {
                            m_uiLogic.MoudlePlay.LogicUnion.SendChangeMemberPositionMsg(m_otherCUnionMemberInfo.RoleId, (int)E_UnionPositionType.Officer);
                        }
                        break;
                    case E_MenuButtonListItemType.ToUnionFirstLady:
                        {
                            m_uiLogic.MoudlePlay.LogicUnion.SendChangeMemberPositionMsg(m_otherCUnionMemberInfo.RoleId, (int)E_UnionPositionType.UnionFirstLady);
                        }
                        break;
                    case E_MenuButtonListItemType.ToUnionFirstMan:
                        {
                            m_uiLogic.MoudlePlay.LogicUnion.SendChangeMemberPositionMsg(m_otherCUnionMemberInfo.RoleId, (int)E_UnionPositionType.UnionFirstMan);
                        }
                        break;
                }
                
            }
            // The box and the member menu close whether or not a request was sent.
            OnCloseMessageBox();
            if (m_uiLogic.MoudlePlay.UiMenuListLogic.IsShowing)
            {
                m_uiLogic.MoudlePlay.UiMenuListLogic.CloseMenuList(E_MenuButtonListItemType.None);
            }
        }

        private void ClearAllUnionMemberListItem()
        {
        }

        private void ClearSingleUnionMemberListItem(UiUnionMemberDetailListItemPanel itemPanel)
        {
        }

        /// <summary>
        /// Nulling the box after closing it makes the next menu click create a new one; Release,
        /// the box's left button and OnSendMessage all come through here.
        /// </summary>
        private void OnCloseMessageBox()
        {
            if (null != m_aMessageBoxLogic)
            {
                m_aMessageBoxLogic.Close();
                m_aMessageBoxLogic = null;
            }
        }
    }
}
