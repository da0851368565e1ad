/*
 * Shows the union store record list held in the logic's ltItem, growing it page by page.
 * ShowFinished and each drag past the end call RequestItemList, and the logic then raises
 * RefreshItemNotify, which runs UpdateList. The list control pulls each visible row through
 * SetupObjs, reusing queued rows before it instantiates new ones.
 */
using UnityEngine;
using RENLABEX;
using RENLABEX.Ui;
using RENLABEX.Game;
using RENLABEX.Data;
using RENLABEX.Net;
using message;
using System.Collections.Generic;
using System;

/// <summary>
/// UiUnionStoreRecordDesigner:界面设计器 
/// </summary>
public class UiUnionStoreRecordDesigner : NGUIDesignerBase
{
    [SerializeField]
    [Header("物品")]
    RENLABEXListControl m_uiListControl;
    [SerializeField]
    [Header("滚动条")]
    UIScrollView m_uiItemScrollView;
    [SerializeField]
    [Header("空提示")]
    GameObject m_uiEmptyObj;
    [SerializeField]
    [Header("底部描述文字")]
    UILabel m_DesText;
    UiUnionStoreRecordLogic mLogic = null;
    List<UiUnionStoreRecordItemPanel> ltItemPanel;
    /// <summary>
    /// Tells the first fill of the list, which passes true and calls Refresh(true), apart from
    /// later pages, which pass false.
    /// </summary>
    bool bFirstUpdateListControl = true;
    public override void Init()
    {
        base.Init();
        mLogic = this.UiLogic as UiUnionStoreRecordLogic;
        mLogic.RefreshItemNotify += UpdateList;

        if (m_uiListControl != null)
        {
            // Enables drag-to-load; EventGetMoreAction is what answers the drag.
            m_uiListControl.CanDragToGetMore = true;

            m_uiListControl.EventSetupObj = SetupObjs;
            m_uiListControl.EventGetMoreAction = OnGetMoreHandler;
        }
    }

    public override void ShowFinished()
    {
        base.ShowFinished();
        // The empty hint stays hidden until the first list arrives, so it does not flash before
        // the request completes.
        ToolsForUI.FastSetActive(m_uiEmptyObj, false);
        mLogic.RequestItemList();
    }

    public override void Release()
    {
        mLogic.RefreshItemNotify -= UpdateList;
        bFirstUpdateListControl = false;
        m_uiListControl.Release(OnReleaseListControlPanel);

        base.Release();
    }

    void OnReleaseListControlPanel(GameObject go)
    {
        UiUnionStoreRecordItemPanel mUiListControlPanel = go.GetComponent<UiUnionStoreRecordItemPanel>();
        if (mUiListControlPanel != null)
        {
            mUiListControlPanel.Release();
        }
        mLogic.RemovePanel(go);
    }

    void UpdateList()
    {
        ToolsForUI.FastSetActive(m_uiEmptyObj, mLogic.ltItem.Count == 0);
        if (m_uiListControl != null && bFirstUpdateListControl)
        {
            m_uiListControl.RefreshCellCount(mLogic.ltItem.Count, true, true);
            m_uiListControl.Refresh(true);
            bFirstUpdateListControl = false;
        }
        else if (m_uiListControl != null)
        {
            m_uiListControl.RefreshCellCount(mLogic.ltItem.Count, false, true);
        }
    }

    /// <summary>
    /// nIndex indexes mLogic.ltItem directly, so the cell count given to RefreshCellCount must
    /// match that list. When no row can be reused or created, an exception is thrown instead of
    /// null being returned.
    /// </summary>
    GameObject SetupObjs(int nIndex)
    {
        GameObject tmpObj = null;

        if (m_uiListControl.CellQueue.Count > 0)
        {
            tmpObj = m_uiListControl.CellQueue.Dequeue();
        }
        else
        {
            tmpObj = mLogic.AddPanelWithPathAndLoacalData("Assets/Source_UI/UISource/Source_Prefab/package_ui_UnionTreasuryWindow/RecordWindow_lableModel.prefab", m_uiListControl.transform);
        }

        if (tmpObj != null)
        {
            UiUnionStoreRecordItemPanel mUiPanel = tmpObj.GetComponent<UiUnionStoreRecordItemPanel>();
            if (mUiPanel != null)
            {
                mUiPanel.UiLogic = UiLogic;
                mUiPanel.Setup(mLogic.ltItem[nIndex]);
            }
            return tmpObj;
        }
        else
        {
            throw new Exception("Assets/Source_UI/UISource/Source_Prefab/package_ui_UnionTreasuryWindow/RecordWindow_lableModel.prefabnot found!!!"); ;
        }
    }

    void OnGetMoreHandler()
    {
        mLogic.RequestItemList();
    }
}
