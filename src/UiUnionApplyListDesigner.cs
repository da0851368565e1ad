/*
 * Shows the union's pending join requests in a recycled list. Init subscribes UpdateList and
 * ReturnDelApplyItem to the union logic's refresh and remove events, and gives the list control
 * the scroll view and SetupObj as its cell builder. SetupObj reuses a queued cell or loads the
 * item prefab, then binds the applicant at that index from unionApplyInfoList. The refuse-all
 * button sends one message with every applicant's role id. Release unsubscribes both handlers,
 * closes the menu list if it is showing and hands each cell to OnReleaseListControlPanel.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

using LiteExtra;
using RENLABEX.Game;
using RENLABEX.Ui;
using RENLABEX;

public class UiUnionApplyListDesigner : NGUIDesignerBase
{
    [SerializeField]
    public RENLABEXListControl m_uiListControl;

    public UIScrollView m_uiScrollView;

    [SerializeField]
    [Header("没有申请文字")]
    public GameObject m_uiNotHaveApplyObj;

    public GameObject m_ObjRefuseAll;

    public GameObject m_uiCloseBtn;

    private UiUnionApplyListLogic m_uiLogic;

    public override void Init()
    {
        base.Init();

        m_uiLogic = (UiUnionApplyListLogic)UiLogic;
        if (m_uiLogic != null)
        {
            // Both handlers must be removed in Release, since the union logic holds them for as
            // long as it lives.
            m_uiLogic.MoudlePlay.LogicUnion.EventRefreshApplyJoinUnion += UpdateList;
            m_uiLogic.MoudlePlay.LogicUnion.EventRemoveApplyJoinUnion += ReturnDelApplyItem;

            if (m_uiListControl != null)
            {
                m_uiListControl.m_uiScrollView = m_uiScrollView;
                m_uiListControl.EventSetupObj = SetupObj;
            }
        }

        ToolsForUI.AddClickEvent(m_ObjRefuseAll, OnClickRefuseAllBtn);
        ToolsForUI.AddClickEvent(m_uiCloseBtn, OnClickClose);
    }

    private void OnClickClose(GameObject go)
    {
        if (m_uiLogic != null)
        {
            m_uiLogic.Close();
        }
    }

    private GameObject SetupObj(int nindex)
    {
        if (m_uiLogic == null && m_uiListControl == null && m_uiScrollView == null)
        {
            return null;
        }

        var List = m_uiLogic.MoudlePlay.LogicUnion.unionApplyInfoList;
        GameObject go = null;
        // Cells returned by the list control wait in CellQueue, and reusing one skips loading the
        // prefab again.
        if (m_uiListControl.CellQueue.Count > 0)
        {
            go = m_uiListControl.CellQueue.Dequeue();
        }
        else
        {
            go = m_uiLogic.AddPanelWithPathAndLoacalData("Assets/Source_UI/UISource/Source_Prefab/package_ui_UnionMemberWindow/UnionDisposeApply_ApplylistModel.prefab",
                                                         m_uiListControl.transform);
        }

        if (go != null)
        {
            UiUnionApplyListItemPanel itempanel = go.GetComponent<UiUnionApplyListItemPanel>();
            if (itempanel != null)
            {
                itempanel.UiLogic = m_uiLogic;
                // The cell count given to RefreshCellCount is this list's Count, so each index
                // asked for is expected to lie inside it.
                itempanel.SetData(List[nindex]);
            }

            return go;
        }
        throw new Exception(@"Assets/Source_UI/UISource/Source_Prefab/package_ui_Antique_MyCollectionWindow/ui_Antique_MyCollectionWindow.prefabnot found!!!");
    }

    private void OnClickRefuseAllBtn(GameObject go)
    {
        if (m_uiLogic != null)
        {
            // If the list is null or empty, the message is still sent, with an empty role id list.
            var RoleIdList = new List<int>();
            if (m_uiLogic.MoudlePlay.LogicUnion.unionApplyInfoList != null)
            {
                for (int i = 0; i < m_uiLogic.MoudlePlay.LogicUnion.unionApplyInfoList.Count; i++)
                {
                    RoleIdList.Add(m_uiLogic.MoudlePlay.LogicUnion.unionApplyInfoList[i].RoleId);
                }
            }
            m_uiLogic.MoudlePlay.LogicUnion.SendDealUnionApplyMsg(3, 0, RoleIdList);
        }
    }

    public override void ShowFinished()
    {
        base.ShowFinished();

        // The first fill happens here rather than in Init, after the window has finished showing.
        UpdateList();
    }

    public override void Release()
    {
        if (m_uiLogic != null && m_uiLogic.MoudlePlay != null)
        {
            m_uiLogic.MoudlePlay.LogicUnion.EventRefreshApplyJoinUnion -= UpdateList;
            m_uiLogic.MoudlePlay.LogicUnion.EventRemoveApplyJoinUnion -= ReturnDelApplyItem;

            // The menu list opened from a row is shared through MoudlePlay. It is closed here so
            // that it does not stay open after this window goes.
            if (m_uiLogic.MoudlePlay.UiMenuListLogic.IsShowing)
            {
                m_uiLogic.MoudlePlay.UiMenuListLogic.CloseMenuList(E_MenuButtonListItemType.None);
            }

            if (m_uiListControl != null)
            {
                m_uiListControl.Release(OnReleaseListControlPanel);
            }
        }

        base.Release();
    }

    /// <summary>
    /// Called once for each cell the list control holds. The item panel is released before the
    /// logic removes the cell object.
    /// </summary>
    private void OnReleaseListControlPanel(GameObject go)
    {
        UiUnionApplyListItemPanel itempanel = go.GetComponent<UiUnionApplyListItemPanel>();
        if (itempanel != null)
        {
            itempanel.Release();
        }

        m_uiLogic.RemovePanel(go);
    }

    /// <summary>
    /// Sets the cell count and refreshes the list with true for every flag, then shows the
    /// empty-list text when the list is missing or has no entries.
    /// </summary>
    private void UpdateList()
    {
        if (m_uiLogic.MoudlePlay.LogicUnion.unionApplyInfoList != null)
        {
            var iCount = m_uiLogic.MoudlePlay.LogicUnion.unionApplyInfoList.Count;
            if (m_uiListControl != null)
            {
                m_uiListControl.RefreshCellCount(iCount, true, true);
                m_uiListControl.Refresh(true);
            }
            SetHaveNoApply(iCount == 0);
        }
        else
        {
            SetHaveNoApply(true);
        }
    }

    /// <summary>
    /// Called after an applicant is removed. It re-reads the count from the list and passes false
    /// instead of true in both refresh calls, otherwise acting like UpdateList.
    /// </summary>
    private void ReturnDelApplyItem(int roleId)
    {
        if (m_uiLogic.MoudlePlay.LogicUnion.unionApplyInfoList != null)
        {
            int iCount = m_uiLogic.MoudlePlay.LogicUnion.unionApplyInfoList.Count;
            if (m_uiListControl != null)
            {
                m_uiListControl.RefreshCellCount(iCount, false, true);
                m_uiListControl.Refresh(false);
            }
            SetHaveNoApply(iCount == 0);
        }
        else
        {
            SetHaveNoApply(true);
        }
    }

    private void SetHaveNoApply(bool state)
    {
        if (m_uiNotHaveApplyObj != null)
        {
            CommonDesigner.SetObjectVisable(m_uiNotHaveApplyObj, state);
        }
    }
}
