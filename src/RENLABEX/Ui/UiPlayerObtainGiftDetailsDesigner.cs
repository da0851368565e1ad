/*
 * Drives a window listing the gifts a player has received, in three scrolling areas: every gift as
 * an item icon with a count, a history of records and a recent list. Init takes the window's logic
 * object and subscribes RefreshUi to its refresh event. ShowFinished and each later refresh
 * rebuild all three areas from the logic's lists. Each rebuild removes the rows it made before
 * through ToolsForUI.ClearPanelList and creates one prefab row per entry. Release returns every
 * row and unsubscribes, so Init and Release must pair.
 */
using System.Collections.Generic;
using RENLABEX.Data;
using UnityEngine;
using UnityEngine.UI;
//-------------------------------------------------------------------------------------------
//此脚本由NguiMaker程序自动生成，请勿手动修改
//如果以下逻辑不满足需求，可以自行修改
//-------------------------------------------------------------------------------------------
namespace RENLABEX.Ui
{
public class UiPlayerObtainGiftDetailsDesigner : NGUIDesignerBase
{
    [SerializeField]
    [Tooltip("收到礼物的玩家名字")]
    UILabel m_uiPlayerName;
    [SerializeField]
    [Tooltip("礼物的Icon 挂点")]
    UITable m_uiGiftTable;
    [SerializeField]
    [Tooltip("礼物的Icon 挂点ScrollView")]
    UIScrollView m_uiGiftScrollView;
    [SerializeField]
    [Tooltip("收到的礼物历史记录描述的挂点")]
    UITable m_uiGiftHistory;
    [SerializeField]
    [Tooltip("收到的礼物历史记录描述的挂点")]
    UIScrollView m_uiGiftHistoryScrollView;
    [SerializeField]
    [Tooltip("收到的礼物历史空白挂点")]
    private GameObject m_uiGiftHistoryNullObj;
    [SerializeField]
    [Tooltip("近期礼物记录挂点")]
    UITable m_uiGiftRecently;
    [SerializeField]
    [Tooltip("近期礼物记录滚动区挂点")]
    UIScrollView m_uiGiftRecentlyScrollView;
    [SerializeField]
    [Tooltip("近期礼物记录空白挂点")]
    private GameObject m_uiGiftRecentlyNullObj;
    [SerializeField]
    [Tooltip("关闭按钮")]
    GameObject closeBtn;
    /// <summary>
    /// Cast of UiLogic; it stays null when the window's logic is another type, and then no content
    /// is ever built, because ShowFinished and the refresh subscription both require it.
    /// </summary>
    UiPlayerObtainGiftDetailsLogic m_aUiLogic;
    /// <summary>
    /// Rows currently spawned under m_uiGiftTable, kept so the next rebuild or Release can remove
    /// them.
    /// </summary>
    List<UiCommonSmallItemPanel> m_ltItemPanel;
    //按照时间倒叙的历史记录集合
    List<UiObtainGiftHistoryPanel> m_ltObtainGiftHistory;
    //最近收到的礼物列表显示
    List<UiObtainGiftRecentlyPanel> m_ltObtainGiftRecently;
	
    /// <summary>
    /// 初始化App程序入口
    /// </summary>
    public override void Init ()
    {
        m_aUiLogic = UiLogic as UiPlayerObtainGiftDetailsLogic;
        if (m_aUiLogic != null)
        {
            m_aUiLogic.EventRefreshUi += RefreshUi;
        }
        ToolsForUI.AddClickEvent(closeBtn, OnClickClose);
        base.Init();
    }

    /// <summary>
    /// 初始化显示内容
    /// </summary>
    public override void ShowFinished ()
    {
        if (m_aUiLogic != null)
        {
            //赋值内容
            InitUi();
        }
        base.ShowFinished();
    }

    /// <summary>
    /// 显示数据的填充
    /// </summary>
    void InitUi()
    {
        if (m_uiPlayerName != null)
        {
            // The role name is passed into a formatted text looked up by string ID rather than
            // shown raw.
            m_uiPlayerName.text = CTools.GetTextByStrID(90161580, m_aUiLogic.strRoleName);
        }
        InitItem();
        //历史记录
        InitObtainGiftHistory();
        //近期记录
        InitObtainGiftRecently();
    }

    /// <summary>
    /// 初始化近期记录
    /// </summary>
    void InitObtainGiftRecently()
    {
        // Returning here skips the clear step, so if either reference is null the rows from an
        // earlier fill, and the empty placeholder's state, stay as they were.
        if (m_uiGiftRecently == null || m_aUiLogic.ltObtainGiftRecently == null)
        {
            return;
        }
        GameObject goItem = null;
        UiObtainGiftRecentlyPanel aItemPanel = null;
        // Old rows are removed before the list is replaced; assigning a new list alone would leave
        // the previous instances under the table.
        ToolsForUI.ClearPanelList(ref m_ltObtainGiftRecently, UiLogic);
        m_ltObtainGiftRecently = new List<UiObtainGiftRecentlyPanel>();
        for (int i = 0; i < m_aUiLogic.ltObtainGiftRecently.Count; ++i)
        {
            goItem = UiLogic.AddPanelWithPathAndLoacalData(
                "Assets/Source_UI/UISource/Source_Prefab/package_ui_RoleInfoWindow/PlayerInfo_GiftDetailPlayerModel.prefab",
                m_uiGiftRecently.transform);
            // A failed spawn ends the loop rather than skipping the entry, so entries after it get
            // no row; with 5 records and a failure on the third, only 2 rows exist.
            if (goItem == null)
            {
                break;
            }
            aItemPanel = goItem.GetComponent<UiObtainGiftRecentlyPanel>();
            if (aItemPanel == null)
            {
                // The spawned object is handed back before stopping so that an instance without
                // the expected component is not left in the table.
                UiLogic.RemovePanel(goItem);
                break;
            }
            // Recent rows receive the window's logic before SetUp; history rows below are set up
            // without it.
            aItemPanel.UiLogic = m_aUiLogic;
            aItemPanel.SetUp(m_aUiLogic.ltObtainGiftRecently[i]);
            m_ltObtainGiftRecently.Add(aItemPanel);
        }
        // The table is laid out only after all rows exist, then the scroll view is reset so the
        // new content is shown from its start.
        m_uiGiftRecently.Reposition();
        if (m_uiGiftRecentlyScrollView != null)
        {
            m_uiGiftRecentlyScrollView.ResetPosition();
        }
        if (m_uiGiftRecentlyNullObj != null)
        {
            // The placeholder tracks rows actually built, not entries in the data: if the first
            // spawn fails it shows even though the list had records.
            m_uiGiftRecentlyNullObj.SetActive(m_ltObtainGiftRecently.Count == 0);
        }
    }
    /// <summary>
    /// 初始化礼物获取的历史记录
    /// </summary>
    void InitObtainGiftHistory()
    {
        if (m_uiGiftHistory == null || m_aUiLogic.ltObtainGiftHistory == null)
        {
            return;
        }
        GameObject goItem = null;
        UiObtainGiftHistoryPanel aItemPanel = null;
        ToolsForUI.ClearPanelList(ref m_ltObtainGiftHistory, UiLogic);
        m_ltObtainGiftHistory = new List<UiObtainGiftHistoryPanel>();
        for (int i = 0; i < m_aUiLogic.ltObtainGiftHistory.Count; ++i)
        {
            goItem = UiLogic.AddPanelWithPathAndLoacalData(
                "Assets/Source_UI/UISource/Source_Prefab/package_ui_RoleInfoWindow/PlayerInfo_GiftDetailModel.prefab",
                m_uiGiftHistory.transform);
            if (goItem == null)
            {
                break;
            }
            aItemPanel = goItem.GetComponent<UiObtainGiftHistoryPanel>();
            if (aItemPanel == null)
            {
                UiLogic.RemovePanel(goItem);
                break;
            }
            aItemPanel.SetUp(m_aUiLogic.ltObtainGiftHistory[i]);
            m_ltObtainGiftHistory.Add(aItemPanel);
        }
        m_uiGiftHistory.Reposition();
        if (m_uiGiftHistoryScrollView != null)
        {
            m_uiGiftHistoryScrollView.ResetPosition();
        }
        if (m_uiGiftHistoryNullObj != null)
        {
            m_uiGiftHistoryNullObj.SetActive(m_ltObtainGiftHistory.Count == 0);
        }
    }

    /// <summary>
    /// Builds the icon grid from ltObtainAllGift with each entry's item data and count; unlike the
    /// two record lists it has no empty placeholder.
    /// </summary>
    void InitItem()
    {
        if (m_uiGiftTable == null || m_aUiLogic.ltObtainAllGift == null)
        {
            return;
        }
        GameObject goItem = null;
        UiCommonSmallItemPanel aItemPanel = null;
        ToolsForUI.ClearPanelList(ref m_ltItemPanel, UiLogic);
        m_ltItemPanel = new List<UiCommonSmallItemPanel>();
        for (int i = 0; i < m_aUiLogic.ltObtainAllGift.Count; ++i)
        {
            goItem = UiLogic.AddPanelWithPathAndLoacalData(
                "Assets/Source_UI/UISource/Source_Prefab/package_ui_commonItem/commonItem_SmallItemModel.prefab",
                m_uiGiftTable.transform);
            if (goItem == null)
            {
                break;
            }
            aItemPanel = goItem.GetComponent<UiCommonSmallItemPanel>();
            if (aItemPanel == null)
            {
                UiLogic.RemovePanel(goItem);
                break;
            }
            aItemPanel.SetItemData(m_aUiLogic.ltObtainAllGift[i].aItemData, m_aUiLogic.ltObtainAllGift[i].nNumber);
            m_ltItemPanel.Add(aItemPanel);
        }
        m_uiGiftTable.Reposition();
        if (m_uiGiftScrollView != null)
        {
            m_uiGiftScrollView.ResetPosition();
        }
    }

    /// <summary>
    /// 释放函数
    /// </summary>
    public override void Release()
    {
        // Items, history and recent rows are handed back here.
        ToolsForUI.ClearPanelList(ref m_ltItemPanel, UiLogic);
        ToolsForUI.ClearPanelList(ref m_ltObtainGiftHistory, UiLogic);
        ToolsForUI.ClearPanelList(ref m_ltObtainGiftRecently, UiLogic);
        if (m_aUiLogic != null)
        {
            // Unsubscribing stops a later refresh event from rebuilding rows on a released window.
            m_aUiLogic.EventRefreshUi -= RefreshUi;
        }
        base.Release();
    }
    void OnClickClose(GameObject go)
    {
        UiLogic.Close();
    }

    void RefreshUi()
    {
        InitUi();
    }
}
}
