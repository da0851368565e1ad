/*
 * Drives the friend window: four tabs for friends, blacklist, recommendations and incoming
 * applications, each filled with one instantiated item panel per FriendInfo entry. Init subscribes
 * to the social logic's events and builds the first list, and Release undoes every subscription
 * and destroys the panels. Data flows in through the list-update event, UpdateList picks the
 * source list for the current type, and SetNormalListData or SetRecommendListData turns it into
 * panels. ResetUi shows the per-tab buttons and hooks their click handlers, while ResetButtonState
 * hides and unhooks them. Row pop-ups become a menu whose buttons depend on the list type, the
 * union job and team state.
 */
using System.Collections.Generic;
using UnityEngine;
using RENLABEX.Game;
using static RENLABEX.Ui.UiMainWndLogic;

public class UiFriendDesigner : RENLABEX.Ui.NGUIDesignerBase
{
    /// <summary>
    /// Toggle order must match the integer values of CLogicSocial.E_FriendType, because Init turns
    /// on the toggle at index (int)CurrentFriendType and OnToggleClick compares the clicked index
    /// against that same integer.
    /// </summary>
    public List<UIToggle> m_ltUiToggles; // 页签列表

    public Transform m_TransListPoint; // 列表界面点
    public UILabel m_uiLabelCount; // 列表计数文本
    public UIButton m_uiButtonAllAgree;
    public UIButton m_uiButtonAllApply;
    public UIButton m_uiButtonRefreshList;
    public Transform m_TransApplyRed;

    public Transform m_TransMenuListPoint; // 菜单界面点
    public GameObject m_objOnlineClick;
    public UISprite m_uiSpriteOnlineBg;

    public UIScrollView m_uiScrollViewNormal; // 普通列表滚动列表
    public UITable m_uiTableNormal; // 普通列表
    public GameObject m_objNormalListPoint;

    public UIScrollView m_uiScrollViewRecommend; // 推荐列表滚动列表
    public UITable m_uiTableRecommend; // 推荐列表
    public UIInput m_uiInputRecommend;
    public UIButton m_uiButtonFindRecommend;
    public GameObject m_objRecommendListPoint;

    private UiFriendLogic m_uiLogic;
    /// <summary>
    /// When UpdateList is not handed a list, this holds the social logic's own list object for the
    /// current type, not a copy.
    /// </summary>
    private List<FriendInfo> m_ltCurrentFriendInfo; // 当前列表数据
    /// <summary>
    /// Last type passed to UpdateList; ResetUi, ResetListPanelPoint and the item panels all read
    /// it. Release sets it to -1 so it matches no tab.
    /// </summary>
    private CLogicSocial.E_FriendType m_eCurrentFriendType;
    /// <summary>
    /// Set when a row's menu is opened and cleared again once a menu button has been handled.
    /// </summary>
    private FriendInfo m_currentMenuListInfo;

    /// <summary>
    /// Every item panel created by the two list builders; ClearList releases and removes them, and
    /// the in-place recommend update indexes into it by position.
    /// </summary>
    private List<UiFriendListItemPanel> m_ltUiFriendListItemPanel = new List<UiFriendListItemPanel>();

    public override void Init()
    {
        base.Init();

        // Cast once so the rest of the class can reach LogicSocial and MoudlePlay without casting
        // again.
        m_uiLogic = (UiFriendLogic)UiLogic;

        if (m_ltUiToggles != null)
        {
            for (int i = 0; i < m_ltUiToggles.Count; i++)
            {
                // All toggles are first forced off, then only the one for the current type is
                // switched on, so exactly one tab starts selected.
                m_ltUiToggles[i].value = false;
                UIEventListener.Get(m_ltUiToggles[i].gameObject).onClick += OnToggleClick;
            }

            m_ltUiToggles[(int)m_uiLogic.LogicSocial.CurrentFriendType].value = true;
        }

        if (m_uiButtonFindRecommend != null)
        {
            UIEventListener.Get(m_uiButtonFindRecommend.gameObject).onClick += OnFindClick;
        }

        if (m_uiLogic != null && m_uiLogic.LogicSocial != null)
        {
            m_uiLogic.LogicSocial.EventFriendUpdateList += ReturnSeverInfo;
            m_uiLogic.LogicSocial.EventPopUpMenuList += OnPopUpMenuList;
            m_uiLogic.LogicSocial.EventUpdateApplyFriendButtonDisplay += UpdateApplyRedSpriteState;
        }


        // 初始化界面
        UpdateList();

        UpdateApplyRedSpriteState(false);
    }

    public override void Release()
    {
        // 清空数据
        m_eCurrentFriendType = (CLogicSocial.E_FriendType)(-1);
        // Panels are destroyed before the button and list points are reset, so nothing built for
        // the last tab outlives the window.
        ClearList();
        ResetButtonState();
        // Passing true hides both the normal and the recommend list containers instead of choosing
        // one by type.
        ResetListPanelPoint(true);

        if (m_ltCurrentFriendInfo != null)
        {
            m_ltCurrentFriendInfo.Clear();
            m_ltCurrentFriendInfo = null;
        }

        // Unsubscribing mirrors Init one for one; a handler left attached would fire again when
        // the window is shown the next time.
        if (m_ltUiToggles != null)
        {
            for (int i = 0; i < m_ltUiToggles.Count; i++)
            {
                UIEventListener.Get(m_ltUiToggles[i].gameObject).onClick -= OnToggleClick;
            }
        }

        if (m_uiButtonFindRecommend != null)
        {
            UIEventListener.Get(m_uiButtonFindRecommend.gameObject).onClick -= OnFindClick;
        }

        if (m_uiLogic != null && m_uiLogic.LogicSocial != null)
        {
            m_uiLogic.LogicSocial.EventPopUpMenuList -= OnPopUpMenuList;
            m_uiLogic.LogicSocial.EventFriendUpdateList -= ReturnSeverInfo;
            m_uiLogic.LogicSocial.EventUpdateApplyFriendButtonDisplay -= UpdateApplyRedSpriteState;
        }

        base.Release();
    }

    public override void ShowFinished()
    {
        base.ShowFinished();

        if (m_uiLogic != null)
        {
            // Asks the logic side to open the current friend type once the show animation is done.
            m_uiLogic.OpenFrendType();
        }

        // 检测申请红点是否需要去掉
        if (m_uiLogic.LogicSocial.CurrentFriendType == CLogicSocial.E_FriendType.Apply
            && m_TransApplyRed != null)
        {
            m_TransApplyRed.gameObject.SetActive(false);
        }
    }

    private void OnPopUpMenuList(FriendInfo info, CLogicSocial.E_FriendType type)
    {
        // Kept so the selected entry is known while the menu is open; OnClickMenuListButon drops
        // it again.
        m_currentMenuListInfo = info;

        List<E_MenuButtonListItemType> ltMenuButtonList = new List<E_MenuButtonListItemType>();
        // InfoDetail is always the first button. Friends add Chat, Invite, ApplyJoinTeam and
        // Delete; blacklisted players get InfoDetail only; applicants and recommendations get
        // Black instead of Delete.
        ltMenuButtonList.Add(E_MenuButtonListItemType.InfoDetail);

        switch (type)
        {
            case CLogicSocial.E_FriendType.FriendList:
                ltMenuButtonList.Add(E_MenuButtonListItemType.Chat);
                ltMenuButtonList.Add(E_MenuButtonListItemType.Invite);
                ltMenuButtonList.Add(E_MenuButtonListItemType.ApplyJoinTeam);
                ltMenuButtonList.Add(E_MenuButtonListItemType.Delete);
                break;
            case CLogicSocial.E_FriendType.Blacklist:
                break;
            case CLogicSocial.E_FriendType.Apply:
            case CLogicSocial.E_FriendType.Recommend:
                ltMenuButtonList.Add(E_MenuButtonListItemType.Chat);
                ltMenuButtonList.Add(E_MenuButtonListItemType.Invite);
                ltMenuButtonList.Add(E_MenuButtonListItemType.ApplyJoinTeam);
                ltMenuButtonList.Add(E_MenuButtonListItemType.Black);
                break;
        }

        if (m_uiLogic != null && m_uiLogic.MoudlePlay.LogicUnion.playerUnionInfo != null)
        {
            // 团长或副团长
            if (m_uiLogic.MoudlePlay.LogicUnion.playerUnionInfo.PlayerJob == 1 ||
                m_uiLogic.MoudlePlay.LogicUnion.playerUnionInfo.PlayerJob == 2)
            {
                ltMenuButtonList.Add(E_MenuButtonListItemType.UnionInvite);
            }
        }

        // 结果筛选
        if (m_uiLogic != null)
        {
            if (m_uiLogic.MoudlePlay != null && m_uiLogic.LogicSocial != null)
            {
                // 结果筛选
                ScreeningButton(info, ref ltMenuButtonList);
            }

            // 打开界面
            if (m_uiLogic.MoudlePlay != null)
            {
                // Only the role id, name and power come from the FriendInfo in the constructor;
                // team id, online flag and VIP level are copied right after, and the remaining
                // arguments are fixed.
                MenuListInfo tempMenuInfo = new MenuListInfo(info.RoleId, info.Name, info.Power, 0, null, 0, 0, 0, E_Sex.E_Sex_Boy, 0, 0);
                tempMenuInfo.AddMenuItemType(ltMenuButtonList);
                tempMenuInfo.nTeamId = info.TeamId;
                tempMenuInfo.bIsOnLine = info.IsOnline;
                tempMenuInfo.nVipLv = info.Viplevel;

                // The menu calls back into OnClickMenuListButon with the button the player picked.
                m_uiLogic.MoudlePlay.UiMenuListLogic.OpenMenuList(tempMenuInfo, OnClickMenuListButon);
            }
        }
    }

    private void OnClickMenuListButon(E_MenuButtonListItemType eItemType)
    {
        if (m_uiLogic != null && m_uiLogic.MoudlePlay != null)
        {
            // The action itself is carried out by the menu logic, which already has the target
            // from the MenuListInfo it was opened with.
            m_uiLogic.MoudlePlay.UiMenuListLogic.ExecuteAction(eItemType);
        }

        m_currentMenuListInfo = null;
    }

    private void ScreeningButton(FriendInfo info, ref List<E_MenuButtonListItemType> list)
    {
        // Builds a fresh list holding only the buttons that pass every test, in their original
        // order, then swaps it in for the caller's list.
        List<E_MenuButtonListItemType> rltList = new List<E_MenuButtonListItemType>();

        for (int i = 0; i < list.Count; i++)
        {
            // Invite and ApplyJoinTeam are each kept in only one of the four combinations of the
            // row's TeamId being above zero or not and the local player having a team or not;
            // every other combination skips the button.
            if (list[i] == E_MenuButtonListItemType.Invite)
            {
                if (info.TeamId <= 0 && m_uiLogic.MoudlePlay.TeamLogic.MyTeamInfo != null)
                {
                    continue;
                }
                else if (info.TeamId <= 0 && m_uiLogic.MoudlePlay.TeamLogic.MyTeamInfo == null)
                {
                    continue;
                }
                else if (info.TeamId > 0 && m_uiLogic.MoudlePlay.TeamLogic.MyTeamInfo != null)
                {
                    continue;
                }
            }
            else if (list[i] == E_MenuButtonListItemType.ApplyJoinTeam)
            {
                if (m_uiLogic.MoudlePlay.TeamLogic.MyTeamInfo == null && info.TeamId > 0)
                {
                    continue;
                }
                else if (info.TeamId <= 0 && m_uiLogic.MoudlePlay.TeamLogic.MyTeamInfo == null)
                {
                    continue;
                }
                else if (info.TeamId > 0 && m_uiLogic.MoudlePlay.TeamLogic.MyTeamInfo != null)
                {
                    continue;
                }
            }

            // 如果是好友就去掉好友按钮
            if (list[i] == E_MenuButtonListItemType.AddFriend && m_uiLogic.LogicSocial.IsMyFriend(info.RoleId))
            {
                continue;
            }

            if (list[i] == E_MenuButtonListItemType.Black && m_uiLogic.LogicSocial.isMyBalckList(info.RoleId))
            {
                continue;
            }

            rltList.Add(list[i]);
        }

        list = rltList;
    }

    private void OnToggleClick(GameObject go)
    {
        if (m_uiLogic != null && m_uiLogic.LogicSocial != null)
        {
            // The clicked object is mapped back to its tab index; an object that is not in the
            // toggle list gives -1 and is ignored.
            int eIndex = m_ltUiToggles.IndexOf(go.GetComponent<UIToggle>());
            if (eIndex >= 0)
            {
                int eCurrentIndex = (int)m_uiLogic.LogicSocial.CurrentFriendType;
                // Clicking the tab that is already active sends no request and keeps the built
                // list.
                if (eIndex == eCurrentIndex)
                {
                    return;
                }

                // Buttons from the previous tab are hidden and unhooked before the new tab is
                // requested, so they don't act on the wrong list while the reply is pending.
                ResetButtonState(); // 重置按钮状态

                switch (eIndex)
                {
                    case 0:
                        // Each tab only sends a request and records the new type; the panels are
                        // rebuilt later, when the reply raises EventFriendUpdateList and reaches
                        // ReturnSeverInfo.
                        m_uiLogic.LogicSocial.SendRequestFriendListMsg();
                        m_uiLogic.LogicSocial.CurrentFriendType = CLogicSocial.E_FriendType.FriendList;
                        break;
                    case 1:
                        m_uiLogic.LogicSocial.SendRequestBlackListMsg();
                        m_uiLogic.LogicSocial.CurrentFriendType = CLogicSocial.E_FriendType.Blacklist;
                        break;
                    case 2:
                        m_uiLogic.LogicSocial.SendRequestRecommendListMsg();
                        // The recommend tab sends both the list request and the refresh request,
                        // and clears any earlier search text.
                        m_uiLogic.LogicSocial.SendRreshenRecommendListMsg();
                        m_uiLogic.LogicSocial.CurrentFriendType = CLogicSocial.E_FriendType.Recommend;

                        if (m_uiInputRecommend != null)
                        {
                            m_uiInputRecommend.value = string.Empty;
                        }
                        break;
                    case 3:
                        m_uiLogic.LogicSocial.SendCRequestApplyListMsg();
                        m_uiLogic.LogicSocial.CurrentFriendType = CLogicSocial.E_FriendType.Apply;

                        if (m_TransApplyRed != null && m_uiLogic != null && m_uiLogic.LogicSocial != null)
                        {
                            m_TransApplyRed.gameObject.SetActive(false);
                            // Opening the applications tab counts as having seen them, so the red
                            // dot is hidden and the logic is told not to show it again.
                            m_uiLogic.LogicSocial.IsNeedAddFriendApplyDisplay = false;
                        }
                        m_uiLogic.LogicSocial.UpdateFriendButtonDisplay(false);
                        break;
                }
            }
        }
    }

    //--------------------------- 列表 --------------------------------

    private void ReturnSeverInfo(CLogicSocial.E_FriendType type = CLogicSocial.E_FriendType.FriendList, bool bIsResetScrollViewPosition = true)
    {
        // Event handler for list replies: it always reloads from the social logic's lists, since
        // it passes no list of its own.
        UpdateList(type, null, true, bIsResetScrollViewPosition);
    }

    /// <summary>
    /// bIsResetScrollViewPosition controls whether existing panels are destroyed; bIsResetUi only
    /// matters when they are, and then decides whether the tab's buttons are rebuilt. A null
    /// ltFriendInfo means take the list for the type from the social logic.
    /// </summary>
    private void UpdateList(CLogicSocial.E_FriendType type = CLogicSocial.E_FriendType.FriendList, List<FriendInfo> ltFriendInfo = null, bool bIsResetUi = true, bool bIsResetScrollViewPosition = true)
    {
        m_eCurrentFriendType = type;

        // 释放数据
        if (m_ltCurrentFriendInfo != null)
        {
            m_ltCurrentFriendInfo = null;
        }

        // 释放滚动数据
        if (bIsResetScrollViewPosition)
        {
            ClearList();

            // 重新设置界面
            if (bIsResetUi)
            {
                ResetUi();
            }
        }

        // Types not listed in the switch leave the current list null, so no panels are built.
        if (ltFriendInfo == null) // 获取数据
        {
            switch (m_eCurrentFriendType)
            {
                case CLogicSocial.E_FriendType.Apply:
                    m_ltCurrentFriendInfo = m_uiLogic.LogicSocial.ApplyFriendList;
                    break;
                case CLogicSocial.E_FriendType.Blacklist:
                    m_ltCurrentFriendInfo = m_uiLogic.LogicSocial.Blacklist;
                    break;
                case CLogicSocial.E_FriendType.FriendList:
                    m_ltCurrentFriendInfo = m_uiLogic.LogicSocial.FriendList;
                    break;
                case CLogicSocial.E_FriendType.Recommend:
                    m_ltCurrentFriendInfo = m_uiLogic.LogicSocial.RecommendList;
                    break;
            }
        }
        else // 使用数据
        {
            m_ltCurrentFriendInfo = ltFriendInfo;
        }

        // 设置列表数据
        if (m_ltCurrentFriendInfo != null)
        {
            // The recommend tab uses its own table and scroll view, and is the only one that
            // supports updating existing panels in place.
            if (type == CLogicSocial.E_FriendType.Recommend) // 推荐列表
            {
                SetRecommendListData(bIsResetScrollViewPosition);
            }
            else // 非推荐列表
            {
                SetNormalListData();
            }
        }
    }

    private void SetNormalListData()
    {
        // An empty or missing list, or a missing table or scroll view, builds nothing.
        if (m_uiTableNormal != null && m_uiScrollViewNormal != null && m_ltCurrentFriendInfo != null
            && m_ltCurrentFriendInfo.Count > 0)
        {
            for (int i = 0; i < m_ltCurrentFriendInfo.Count; i++)
            {
                FriendInfo info = m_ltCurrentFriendInfo[i];

                // 添加Item
                GameObject go = base.UiLogic.AddPanelWithPathAndLoacalData("Assets/Source_UI/UISource/Source_Prefab/package_ui_FriendSystemWindow/FirendsSystem.prefab", m_uiTableNormal.transform);
                if (go != null)
                {
                    UiFriendListItemPanel uiPanel = go.GetComponent<UiFriendListItemPanel>();
                    if (uiPanel != null)
                    {
                        // The local transform is reset so each item starts at the table origin
                        // with no rotation and unit scale; Reposition then lays the items out.
                        uiPanel.transform.localPosition = Vector3.zero;
                        uiPanel.transform.localRotation = Quaternion.identity;
                        uiPanel.transform.localScale = Vector3.one; ;
                        uiPanel.UiLogic = m_uiLogic;
                        // The item reads the list type to decide how it shows itself.
                        uiPanel.SetData(info, m_eCurrentFriendType);

                        m_ltUiFriendListItemPanel.Add(uiPanel);
                    }
                }
            }

            // Reposition lays the new children out and ResetPosition then scrolls back to the top,
            // so the order of these two calls matters.
            m_uiTableNormal.Reposition();
            m_uiScrollViewNormal.ResetPosition();
        }
    }

    private void SetRecommendListData(bool bIsResetScrollViewPosition = true)
    {
        if (m_uiScrollViewRecommend != null && m_uiTableRecommend != null && m_ltCurrentFriendInfo != null
            && m_ltCurrentFriendInfo.Count > 0)
        {
            // True rebuilds every panel; false keeps the panels and hands each one its new entry
            // by index.
            if (bIsResetScrollViewPosition)
            {
                for (int i = 0; i < m_ltCurrentFriendInfo.Count; i++)
                {
                    FriendInfo info = m_ltCurrentFriendInfo[i];

                    // 添加Item
                    GameObject go = base.UiLogic.AddPanelWithPathAndLoacalData("Assets/Source_UI/UISource/Source_Prefab/package_ui_FriendSystemWindow/FirendsSystem.prefab", m_uiTableRecommend.transform);
                    if (go != null)
                    {
                        UiFriendListItemPanel uiPanel = go.GetComponent<UiFriendListItemPanel>();
                        if (uiPanel != null)
                        {
                            uiPanel.transform.localPosition = Vector3.zero;
                            uiPanel.transform.localRotation = Quaternion.identity;
                            uiPanel.transform.localScale = Vector3.one; ;
                            uiPanel.UiLogic = m_uiLogic;
                            uiPanel.SetData(info, m_eCurrentFriendType);

                            m_ltUiFriendListItemPanel.Add(uiPanel);
                        }
                    }
                }

                m_uiTableRecommend.Reposition();
                m_uiScrollViewRecommend.ResetPosition();
            }
            else
            {
                // The in-place branch expects the panel list to hold at least as many entries as
                // the data, in the same order, as left by an earlier full rebuild of this list.
                for (int i = 0; i < m_ltCurrentFriendInfo.Count; i++)
                {
                    if (m_ltUiFriendListItemPanel[i] != null)
                    {
                        m_ltUiFriendListItemPanel[i].SetData(m_ltCurrentFriendInfo[i], m_eCurrentFriendType);
                    }
                }
            }
        }
    }

    private void OnFindClick(GameObject go)
    {
        if (m_uiInputRecommend != null)
        {
            // Text equal to the input's default text counts as empty, since CompareTo returns 0
            // only for equal strings. The notice then reports empty search text.
            if (string.IsNullOrEmpty(m_uiInputRecommend.value) || m_uiInputRecommend.value.CompareTo(m_uiInputRecommend.defaultText) == 0)
            {
                m_uiLogic.MoudlePlay.ShowNotice(90090438, (int)E_NoticeType.Notice_1); // 搜索文本为空
                return;
            }

            // The search result is expected to come back through the list-update event like the
            // other requests.
            m_uiLogic.LogicSocial.SendCRueryFriendMsg(m_uiInputRecommend.value);
        }

        if (m_uiInputRecommend != null)
        {
            m_uiInputRecommend.value = m_uiInputRecommend.value;
        }
    }

    /// <summary>
    /// Each panel is released before its object is removed, and the list is emptied at the end so
    /// later rebuilds start from zero.
    /// </summary>
    private void ClearList()
    {
        for (int i = 0; i < m_ltUiFriendListItemPanel.Count; i++)
        {
            if (UiLogic != null)
            {
                m_ltUiFriendListItemPanel[i].Release();
                UiLogic.RemovePanel(m_ltUiFriendListItemPanel[i].gameObject);
            }
        }
        m_ltUiFriendListItemPanel.Clear();
    }

    //-----------------------界面改变逻辑-----------------------
    private void ResetUi()
    {
        // ResetButtonState runs first, so the click handlers hooked below are attached once even
        // if ResetUi runs many times.
        if (m_uiLogic != null && m_uiLogic.LogicSocial != null)
        {
            ResetButtonState();
            ResetListPanelPoint();

            switch (m_eCurrentFriendType)
            {
                case CLogicSocial.E_FriendType.FriendList:
                case CLogicSocial.E_FriendType.Blacklist:
                    if (m_uiLabelCount != null)
                    {
                        m_uiLabelCount.transform.parent.gameObject.SetActive(true);
                        if (m_eCurrentFriendType == CLogicSocial.E_FriendType.FriendList)
                        {
                            // The count label is filled from a localized format string with two
                            // values: the current count and the maximum for that list.
                            m_uiLabelCount.text = string.Format(CTools.GetTextByStrID(90090443), m_uiLogic.LogicSocial.FriendListCount, m_uiLogic.LogicSocial.MaxFriendListCount);
                        }
                        else
                        {
                            m_uiLabelCount.text = string.Format(CTools.GetTextByStrID(90090444), m_uiLogic.LogicSocial.BlacklistCount, m_uiLogic.LogicSocial.MaxFriendBlackListCount);
                        }
                    }
                    break;
                case CLogicSocial.E_FriendType.Recommend:
                    if (m_uiButtonAllApply != null && m_uiButtonRefreshList != null && m_uiButtonRefreshList.transform.parent != null)
                    {
                        m_uiButtonAllApply.gameObject.SetActive(true);
                        m_uiButtonRefreshList.transform.parent.gameObject.SetActive(true);
                        // These handlers stay attached until the next ResetButtonState, which
                        // removes exactly the ones added here.
                        UIEventListener.Get(m_uiButtonAllApply.gameObject).onClick += OnAllApplyClick;
                        UIEventListener.Get(m_uiButtonRefreshList.gameObject).onClick += OnRefreshListClick;
                    }
                    break;
                case CLogicSocial.E_FriendType.Apply:
                    if (m_uiButtonAllAgree != null)
                    {
                        m_uiButtonAllAgree.gameObject.SetActive(true);
                        UIEventListener.Get(m_uiButtonAllAgree.gameObject).onClick += OnAllAgreeClick;
                    }
                    break;
            }

            // The online filter switch is shown only on the friend list tab.
            if (m_eCurrentFriendType == CLogicSocial.E_FriendType.FriendList && m_objOnlineClick != null)
            {
                if (m_objOnlineClick.transform.parent != null)
                {
                    m_objOnlineClick.transform.parent.gameObject.SetActive(true);
                }
                UIEventListener.Get(m_objOnlineClick).onClick += OnRefreshOnlineFriendListClick;
            }
        }
    }

    private void ResetButtonState()
    {
        if (m_uiLabelCount != null)
        {
            m_uiLabelCount.transform.parent.gameObject.SetActive(false);
        }

        if (m_uiButtonAllAgree != null)
        {
            UIEventListener.Get(m_uiButtonAllAgree.gameObject).onClick -= OnAllAgreeClick;
            m_uiButtonAllAgree.gameObject.SetActive(false);
        }

        if (m_uiButtonAllApply != null)
        {
            UIEventListener.Get(m_uiButtonAllApply.gameObject).onClick -= OnAllApplyClick;
            m_uiButtonAllApply.gameObject.SetActive(false);
        }

        if (m_uiButtonRefreshList != null)
        {
            UIEventListener.Get(m_uiButtonRefreshList.gameObject).onClick -= OnRefreshListClick;
            // For the refresh button it is the parent object that is hidden, matching ResetUi,
            // which shows that parent.
            m_uiButtonRefreshList.transform.parent.gameObject.SetActive(false);
        }

        if (m_objOnlineClick != null)
        {
            UIEventListener.Get(m_objOnlineClick).onClick -= OnRefreshOnlineFriendListClick;
            if (m_objOnlineClick.transform.parent != null)
            {
                m_objOnlineClick.transform.parent.gameObject.SetActive(false);
            }
        }

        // Hiding this sprite also returns the online filter to show all, since
        // OnRefreshOnlineFriendListClick reads the sprite's active state as the filter state.
        if (m_uiSpriteOnlineBg != null)
        {
            m_uiSpriteOnlineBg.gameObject.SetActive(false);
        }
    }

    private void ResetListPanelPoint(bool bRelease = false)
    {
        if (bRelease)
        {
            if (m_objNormalListPoint != null)
            {
                m_objNormalListPoint.SetActive(false);
            }
            if (m_objRecommendListPoint != null)
            {
                m_objRecommendListPoint.SetActive(false);
            }
        }
        else
        {
            // Exactly one of the two list containers is shown for the current type: the recommend
            // one for Recommend, the normal one for every other type.
            if (m_eCurrentFriendType == CLogicSocial.E_FriendType.Recommend)
            {
                if (m_objNormalListPoint != null)
                {
                    m_objNormalListPoint.SetActive(false);
                }
                if (m_objRecommendListPoint != null)
                {
                    m_objRecommendListPoint.SetActive(true);
                }
            }
            else
            {
                if (m_objNormalListPoint != null)
                {
                    m_objNormalListPoint.SetActive(true);
                }
                if (m_objRecommendListPoint != null)
                {
                    m_objRecommendListPoint.SetActive(false);
                }
            }
        }

    }

    private void OnUpdateListControlInfo(GameObject aCellObj, int nIndex)
    {
        // Ignores a null list or an index past the end; otherwise fills the given cell with the
        // entry at that index.
        if (m_ltCurrentFriendInfo == null || nIndex >= m_ltCurrentFriendInfo.Count)
        {
            return;
        }

        UiFriendListItemPanel uiPanel = aCellObj.GetComponent<UiFriendListItemPanel>();
        if (uiPanel != null)
        {
            uiPanel.SetData(m_ltCurrentFriendInfo[nIndex], m_eCurrentFriendType);
        }
    }

    private void OnRefreshListClick(GameObject go)
    {
        if (m_uiLogic != null && m_uiLogic.LogicSocial != null)
        {
            // Asks for a new set of recommendations; the reply rebuilds the list through the
            // update event.
            m_uiLogic.LogicSocial.SendRreshenRecommendListMsg();
        }
    }

    private void OnAllApplyClick(GameObject go)
    {
        if (m_uiLogic != null && m_uiLogic.MoudlePlay != null && m_uiLogic.LogicSocial != null)
        {
            // Notices are shown and nothing is sent when the recommend list is empty or when every
            // entry already has bIsApplyFriend set. For example, with three entries flagged true,
            // true, false, the loop stops at the third and the apply-all request is sent.
            if (m_uiLogic.LogicSocial.RecommendList.Count <= 0)
            {
                m_uiLogic.MoudlePlay.ShowNotice(90090522, (int)E_NoticeType.Notice_1);
                return;
            }

            // 检测是否都是申请过了的
            bool bIsAllApply = true;
            for (int i = 0; i < m_uiLogic.LogicSocial.RecommendList.Count; i++)
            {
                if (!m_uiLogic.LogicSocial.RecommendList[i].bIsApplyFriend)
                {
                    bIsAllApply = false;
                    break;
                }
            }

            if (bIsAllApply)
            {
                m_uiLogic.MoudlePlay.ShowNotice(90090437, (int)E_NoticeType.Notice_1); // 已全部申请过
                return;
            }

            m_uiLogic.LogicSocial.SendAllApplayMsg();
        }
    }

    private void OnAllAgreeClick(GameObject go)
    {
        if (m_uiLogic != null && m_uiLogic.LogicSocial != null)
        {
            // With no pending applications a notice is shown and no request is sent.
            if (m_uiLogic.LogicSocial.ApplyFriendList.Count <= 0)
            {
                if (m_uiLogic.MoudlePlay != null)
                {
                    m_uiLogic.MoudlePlay.ShowNotice(90090441, (int)E_NoticeType.Notice_1); // 没有申请列表
                }
                return;
            }

            m_uiLogic.LogicSocial.SendAgreeAllFriendMsg();
        }
    }

    private void OnRefreshOnlineFriendListClick(GameObject go)
    {
        if (m_uiLogic != null && m_uiLogic.LogicSocial != null && m_uiSpriteOnlineBg != null)
        {
            // The sprite's active state serves as the filter flag: it is flipped and then read
            // back, so true means only online friends are shown.
            bool bActive = m_uiSpriteOnlineBg.gameObject.activeSelf;
            m_uiSpriteOnlineBg.gameObject.SetActive(!bActive);
            bActive = m_uiSpriteOnlineBg.gameObject.activeSelf;
            // 检测即将显示列表
            if (m_uiLogic.LogicSocial.FriendListCount <= 0)
            {
                // With no friends the flag still flips, but the list is left as it is.
                return;
            }

            List<FriendInfo> ltFriendList = new List<FriendInfo>();
            if (bActive) // 选择显示在线
            {
                // For example, with five friends of whom two are online, turning the filter on
                // gives a two-entry list, sorted by PowerSort.
                for (int i = 0; i < m_uiLogic.LogicSocial.FriendListCount; i++)
                {
                    FriendInfo info = m_uiLogic.LogicSocial.FriendList[i];
                    if (info != null && info.IsOnline)
                    {
                        ltFriendList.Add(info);
                    }
                }
            }
            else // 选择全部显示
            {
                // Show all uses the social logic's own friend list, so the Sort below reorders
                // that shared list itself.
                ltFriendList = m_uiLogic.LogicSocial.FriendList;
            }

            ltFriendList.Sort(m_uiLogic.LogicSocial.PowerSort);
            // Passing false for bIsResetUi destroys and rebuilds the panels while keeping the
            // count label, buttons and filter switch as they are.
            UpdateList(CLogicSocial.E_FriendType.FriendList, ltFriendList, false);
        }
    }

    private void UpdateApplyRedSpriteState(bool bIsActive)
    {
        // 好友申请
        if (m_uiLogic != null && m_uiLogic.LogicSocial != null && m_TransApplyRed != null)
        {
            // The dot is shown only when the social logic still asks for the applications display
            // and the list held here has entries; the bIsActive argument is not read.
            m_TransApplyRed.gameObject.SetActive(m_uiLogic.LogicSocial.IsNeedAddFriendApplyDisplay && m_ltCurrentFriendInfo.Count > 0);
        }
    }
}
