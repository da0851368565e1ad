/*
 * Union store exchange window showing the player's DKP balance, carry limit and remaining daily
 * allowance, a row of category tabs and a paged item list. Init wires the buttons, subscribes to
 * the logic's ShowItemTypeNotify and RefreshItemNotify events and to the coin-change event,
 * registers a handler for message 1962 and sends request 1961 for the daily limit. Release undoes
 * those subscriptions and clears both panel lists. ShowFinished fills the header and asks the
 * logic for categories; ShowItemType builds the tabs and marks the first one, and UpdateList
 * rebuilds the item panels whenever the logic reports a refresh. Button and panel callbacks
 * forward to the logic, which owns paging, selection and refreshing.
 */
using RENLABEX.Data;
using RENLABEX.Net;
using RENLABEX.Ui;
using ProtoBuf;
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
/// <summary>
/// V2.3 鹏联商店UI
/// </summary>
public class UiUnionStoreExchangeDesigner : NGUIDesignerBase
{
    [Header("帮助按钮")]
    [SerializeField]
    private GameObject m_HelpBtn;

    [Header("货币ICON")]
    [SerializeField]
    private UISprite m_ScoreIcon;

    [Header("货币数量")]
    [SerializeField]
    private UILabel m_ScoreCount;

    [Header("货币携带最大值")]
    [SerializeField]
    private UILabel m_MaxScoreCount;

    [Header("货币每日使用剩余数量")]
    [SerializeField]
    private UILabel m_DailyLeftScoreCount;

    [Header("分类页签")]
    [SerializeField]
    private UITable m_uiTypeTable;

    [Header("分类页签滚动条")]
    [SerializeField]
    private UIScrollView m_uiTypeScrollView;

    [Header("物品")]
    [SerializeField]
    private UITable m_uiItemTable;

    [Header("没有物品的提示")]
    [SerializeField]
    private GameObject m_EmptyObj;

    [Tooltip("上一页")]
    [SerializeField]
    private GameObject m_aLastPage;

    [Tooltip("下一页")]
    [SerializeField]
    private GameObject m_aNextPage;

    [Tooltip("页数")]
    [SerializeField]
    private UILabel m_aPageNum;

    /// <summary>
    /// V2.3 刷新按钮
    /// </summary>
    [Header("刷新按钮")]
    [SerializeField]
    private GameObject m_RefreshBtn;

    [Header("兑换按钮")]
    [SerializeField]
    private GameObject m_ExchangeBtn;

    public override void Init()
    {
        base.Init();

        // Every other member dereferences mLogic, so Init must run before anything else.
        mLogic = UiLogic as UiUnionStoreExchangeLogic;
        ToolsForUI.AddClickEvent(m_HelpBtn, ClickHelpBtn);
        ToolsForUI.AddClickEvent(m_ExchangeBtn, ClickExchangeBtn);

        ToolsForUI.AddClickEvent(m_aLastPage, ClickPageUp);
        ToolsForUI.AddClickEvent(m_aNextPage, ClickPageDown);

        ToolsForUI.AddClickEvent(m_RefreshBtn, ClickRefreshBtn);

        // Each subscription here has a matching removal in Release.
        mLogic.PlayMoudle.EventCoinNumChanged += UpdateDKP;
        mLogic.ShowItemTypeNotify += ShowItemType;
        mLogic.RefreshItemNotify += UpdateList;

        SetLabelText(m_aPageNum, mLogic.CurPage + "/" + mLogic.MaxPage);

        ATPackage.Instance.RegistResponseCallback<message.STodayUseDKPLimit1962>(1962
            , HandleDailyUseDKPLimit);

        // The daily-limit label starts empty and is filled only when the 1962 reply reaches
        // HandleDailyUseDKPLimit.
        SetLabelText(m_DailyLeftScoreCount, string.Empty);
        AskForDailyUserDKPLimit();
    }

    public override void ShowFinished()
    {
      
        base.ShowFinished();

        // The empty hint stays hidden until UpdateList decides from the real item count.
        ToolsForUI.FastSetActive(m_EmptyObj, false);
        // The initial balance comes from RoleInfo; later changes arrive through UpdateDKP.
        ShowScore(mLogic.PlayMoudle.RoleInfo.Union_DKP);
      SetLabelText(m_MaxScoreCount, ToolsForUI.GetOverCount(GameConfigData.Get().uniontreasury_carry_limit)); 
        // Categories are requested on each show, after the header labels are filled.
        mLogic.RequestItemType();

    }

    public override void Release()
    {
        // Uses the same message id and handler as the registration in Init, so the callback is
        // removed.
        ATPackage.Instance.UnregistResponseCallBack<message.STodayUseDKPLimit1962>(1962
            , HandleDailyUseDKPLimit);

        ToolsForUI.ClearPanelList(ref ltItemTypePanel, mLogic);
        ToolsForUI.ClearPanelList(ref ltItemPanel, mLogic);

        mLogic.PlayMoudle.EventCoinNumChanged -= UpdateDKP;
        mLogic.ShowItemTypeNotify -= ShowItemType;
        mLogic.RefreshItemNotify -= UpdateList;
        base.Release();
    }

    /// <summary>
    /// Spawned tab and item panels; each rebuild clears the old list through ClearPanelList before
    /// adding new ones.
    /// </summary>
    List<UiUnionStoreTypePanel> ltItemTypePanel;
    UiUnionStoreExchangeLogic mLogic = null;
    List<UiUnionStoreBigItemPanel> ltItemPanel;
    private void ShowItemType()
    {
        ToolsForUI.ClearPanelList(ref ltItemTypePanel, mLogic);

        // Tabs are built only when the logic has at least one category and the table is bound;
        // otherwise the cleared list stays empty.
        if (mLogic.ltItemType != null && m_uiTypeTable != null && mLogic.ltItemType.Count > 0)
        {
            /// V2.3 动态生成分类标签
            ToolsForUI.AddPanelList(ref ltItemTypePanel, mLogic, mLogic.ltItemType.Count,
            "Assets/Source_UI/UISource/Source_Prefab/package_ui_UnionTreasuryWindow/UnionTreasurytWindow_categoryList_model.prefab",
            m_uiTypeTable.transform, SetupTypePanel);

            if (m_uiTypeTable != null)
            {
                // Reposition lays out the new tabs, and ResetPosition scrolls the tab view back to
                // its start.
                m_uiTypeTable.Reposition();
            }

            if (m_uiTypeScrollView != null)
            {
                m_uiTypeScrollView.ResetPosition();
            }

            // The first tab is marked selected after every rebuild.
            ltItemTypePanel[0].Set(true);
        }
    }

    /// <summary>
    /// V2.3 设置物品类型
    /// </summary>
    private void SetupTypePanel(UiUnionStoreTypePanel _panel, int _index)
    {
        if (_panel != null)
        {
            // _index runs over ltItemType, one panel per entry, as requested in AddPanelList.
            CUnionStoreTypeInfo data = mLogic.ltItemType[_index];
            _panel.Setup(data.nType, data.sName);
            _panel.EventOnItemClick = SelectType;
        }
    }

    //选择物品类型
    private void SelectType(int _type)
    {
        // Passes the clicked tab's nType on to the logic.
        mLogic.ChangeItemType(_type);
    }

    /// <summary>
    /// V3.0 显示积分数量
    /// </summary>
    private void ShowScore(int _num)
    {
        // Formatted with GetOverCount, like the carry limit and the daily remainder.
        SetLabelText(m_ScoreCount, ToolsForUI.GetOverCount(_num));
    }

    /// <summary>
    /// Reacts only to DKP changes; newValue is used as the new balance, so each listed price can
    /// recolor against it.
    /// </summary>
    private void UpdateDKP(E_CoinType coinType, int lastValue, int newValue)
    {
        if (coinType == E_CoinType.UNION_DKP)
        {
            ShowScore(newValue);
            // ltItemPanel can be null before the first list build.
            if (ltItemPanel!=null)
            {
                for (int i = 0; i < ltItemPanel.Count; i++)
                {
                    ltItemPanel[i].ChangePriceColor(newValue);
                }
            }
        }
    }

    private void ClickHelpBtn(GameObject go)
    {
        mLogic.PlayMoudle.UICommonExplainLogic.Open(E_HelpExplain.VIEW_GOLD_EXCAHNGE);
    }

    private void ClickRefreshBtn(GameObject go)
    {
        mLogic.RefreshList();
    }

    private void ClickExchangeBtn(GameObject go)
    {
        mLogic.OpenExchangeItemWindow();
    }

    /// <summary>
    /// V2.3 点击左翻页
    /// </summary>
    private void ClickPageUp(GameObject go)
    {
        mLogic.PageUp();
    }

    /// <summary>
    /// V2.3 点击右翻页
    /// </summary>
    private void ClickPageDown(GameObject go)
    {
        mLogic.PageDown();
    }
    /// <summary>
    /// V2.3 动态生成物品列表
    /// </summary>
    private void UpdateList(int _SelectIndex)
    {
        // Old item panels are always cleared first, so an empty page leaves no panels and shows
        // the hint.
        ToolsForUI.ClearPanelList(ref ltItemPanel, mLogic);

        if (mLogic.ltItem.Count > 0 && mLogic.ltItem != null && m_uiItemTable != null)
        {
            ToolsForUI.AddPanelList(ref ltItemPanel, mLogic, mLogic.ltItem.Count,
                "Assets/Source_UI/UISource/Source_Prefab/package_ui_UnionTreasuryWindow/TakeOutWindow_ItomListModel.prefab", m_uiItemTable.transform, SetUpItemPanel);
            
            // _SelectIndex chooses which newly spawned panel is marked selected.
            ltItemPanel[_SelectIndex].Set(true);
            if (m_uiItemTable != null)
            {
                m_uiItemTable.Reposition();
            }
        }

        ToolsForUI.FastSetActive(m_EmptyObj, mLogic.ltItem.Count == 0);  /// 如果没有物品

        // The page label is refreshed on every rebuild, e.g. page 2 of 5 reads "2/5".
        SetLabelText(m_aPageNum, mLogic.CurPage + "/" + mLogic.MaxPage);
    }

    private void SetUpItemPanel(UiUnionStoreBigItemPanel _panel, int _index)
    {
        if (_panel != null)
        {
            CUnionStoreItemInfo data = mLogic.ltItem[_index];
            // Each panel gets its item and the shared UiLogic, and its price is colored against
            // the current DKP; UpdateDKP recolors it later.
            _panel.UiLogic = UiLogic;
            _panel.Setup(data);
            _panel.ChangePriceColor(mLogic.PlayMoudle.RoleInfo.Union_DKP);
            // Clicks report the item's hash id to the logic's OnSelectItem.
            _panel.EventOnItemClick = OnSelectItemPanel;
            _panel.EventTimeToFresh = OnTimeLeftCallback;
        }
    }

    private void OnSelectItemPanel(string _hashid)
    {
        mLogic.OnSelectItem(_hashid);
    }

    /// <summary>
    /// When a panel's countdown ends, it triggers the same list refresh as the refresh button.
    /// </summary>
    private void OnTimeLeftCallback()
    {
        mLogic.RefreshList();
    }

    /// <summary>
    /// 请求玩家每日使用的积分限制
    /// </summary>
    private void AskForDailyUserDKPLimit()
    {
        // The request carries no fields; its reply goes to HandleDailyUseDKPLimit, registered in
        // Init.
        message.CTodayUseDKPLimit1961 msg = new message.CTodayUseDKPLimit1961();
        ATPackage.Instance.SendToServer(msg, mLogic.PlayMoudle.Master.NetGame);
    }
    /// <summary>
    /// 服务器返回了玩家积分使用限制
    /// </summary>
    private void HandleDailyUseDKPLimit(message.STodayUseDKPLimit1962 _msg)
    {
        // surplusValue is shown as the DKP still usable today.
        SetLabelText(m_DailyLeftScoreCount, ToolsForUI.GetOverCount(_msg.surplusValue));
    }



}
