/*
 * Builds the auction notice window. Init subscribes RefreshTheDesigner to the logic's
 * EventRefreshList, and ShowFinished draws the window once. Each refresh sizes the row list to
 * LtAuctionNotice.Count, fills each row through OnSetUp and repositions the table. The empty
 * placeholder is shown only when the list has no entries. Release clears the rows and
 * unsubscribes, so the logic keeps no handler pointing at a released window.
 */
namespace RENLABEX.Ui {
using UnityEngine;
using System.Collections.Generic;

[BomberUiPanelEditor]
public class UiAuctionNoticeWndDesigner : NGUIDesignerBase
{
    [Header("界面挂点"), SerializeField, Tooltip("Table")]
    UITable m_uiTable;
    [SerializeField, Tooltip("空obj")]
    GameObject m_objNone;
    [Header("按钮"), SerializeField, Tooltip("关闭按钮")]
    GameObject m_objCloseBtn;
    [SerializeField, Tooltip("全部忽略按钮")]
    GameObject m_objIgnoreBtn;

    UiDragonVeinAuctionNoticeLogic m_iUiLogic;

    List<UiAuctionNoticeItemPanel> m_ltPanels;
    public override void Init()
    {
        base.Init();
        m_iUiLogic = (UiDragonVeinAuctionNoticeLogic)UiLogic;
        m_iUiLogic.EventRefreshList += RefreshTheDesigner;
        ToolsForUI.AddClickEvent(m_objCloseBtn, OnClickCloseBtn);
        ToolsForUI.AddClickEvent(m_objIgnoreBtn, OnClickIgnoreBtn);
    }

    public override void ShowFinished()
    {
        base.ShowFinished();
        RefreshTheDesigner();
    }

    public override void Release()
    {
        ClearPanelList(ref m_ltPanels, UiLogic);
        m_iUiLogic.EventRefreshList -= RefreshTheDesigner;
        base.Release();
    }

    private void RefreshTheDesigner()
    {
        CTools.SetActive(m_objNone, m_iUiLogic.LtAuctionNotice.Count == 0);
        if (m_uiTable != null)
        {
            // AddPanelList gets the notice count and the row prefab path, and calls OnSetUp for
            // each row with that row's index.
            AddPanelList(ref m_ltPanels, UiLogic, m_iUiLogic.LtAuctionNotice.Count, "Assets/Source_UI/UISource/Source_Prefab/package_ui_UnionTerritoryWindow/TerritoryInfoWindow_listmodel.prefab", m_uiTable.transform, OnSetUp);
            m_uiTable.Reposition();
        }

    }

    private void OnSetUp(UiAuctionNoticeItemPanel aPanel, int index)
    {
        // Skips an index past the current list and a null row. Each row gets this window's logic
        // before Init, so the row's cast and click handler have a logic to use.
        if (m_iUiLogic.LtAuctionNotice.Count > index && aPanel != null)
        {
            aPanel.UiLogic = UiLogic;
            aPanel.Init();
            aPanel.SetUp(m_iUiLogic.LtAuctionNotice[index]);
        }


    }


    private void OnClickCloseBtn(GameObject go)
    {
        m_iUiLogic.Close();
    }

    private void OnClickIgnoreBtn(GameObject go)
    {
        m_iUiLogic.OnClickClear();
    }
}
}
