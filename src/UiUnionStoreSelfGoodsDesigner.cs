/*
 * Shows the items the player has deposited in the union store, with union DKP, its carry limit,
 * the daily amount left and a "count/maximum" label. ShowFinished asks the logic for the list, and
 * its RefreshItemNotify runs UpdateList, which throws away all item panels and rebuilds one per
 * entry of mLogic.ltItem. UpdateSingleItem changes one panel's amount by index, so the logic's
 * indices must follow the order of the last rebuild. Clicking a panel passes its hash id to the
 * logic, and the take-back button opens the logic's take-out window.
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
/// UiUnionStoreSelfGoodsDesigner:界面设计器 
/// </summary>
public class UiUnionStoreSelfGoodsDesigner : NGUIDesignerBase
{
    //GameObject

    [SerializeField]
    [Header("帮助按钮")]
    GameObject m_HelpBtn;
    //AddControls
    [SerializeField]
    [Header("货币ICON")]
    UISprite m_ScoreIcon;
    [SerializeField]
    [Header("货币数量")]
    UILabel m_ScoreCount;
    [SerializeField]
    [Header("货币携带最大值")]
    UILabel m_MaxScoreCount;
    [SerializeField]
    [Header("货币每日使用剩余数量")]
    UILabel m_DailyLeftScoreCount;
    [SerializeField]
    [Header("物品")]
    UITable m_uiItemTable;
    [SerializeField]
    [Header("物品滚动条")]
    UIScrollView m_uiItemScrollView;
    [SerializeField]
    [Header("没有物品的提示")]
    GameObject m_EmptyObj;
    [SerializeField]
    [Header("个数显示")]
    UILabel m_PlaceCount;
    [SerializeField]
    [Header("撤回按钮")]
    GameObject m_PutOffBtn;
    UiUnionStoreSelfGoodsLogic mLogic = null;
    List<UiUnionStoreBigItemPanel> ltItemPanel;
    public override void Init()
    {
        base.Init();
        mLogic = this.UiLogic as UiUnionStoreSelfGoodsLogic;
        mLogic.PlayMoudle.EventCoinNumChanged += UpdateDKP;
        //button/delegate init
        ToolsForUI.AddClickEvent(m_HelpBtn, ClickHelpBtn);
        ToolsForUI.AddClickEvent(m_PutOffBtn, ClickTakbackBtn);
        mLogic.RefreshItemNotify += UpdateList;
        mLogic.UpdateSingleItem += UpdateSingleItem;
        // Shows "0/max" until the first list arrives; here the count comes from the list length,
        // not from a server reply.
        ShowStoredNum(0);

        // Registered before the request is sent so the reply is handled. It is unregistered in
        // Release.
        ATPackage.Instance.RegistResponseCallback<STodayUseDKPLimit1962>(1962, HandleDailyUseDKPLimit);
        SetLabelText(m_DailyLeftScoreCount, string.Empty);
        AskForDailyUserDKPLimit();
    }
    public override void ShowFinished()
    {
        base.ShowFinished();
        ShowScore(mLogic.PlayMoudle.RoleInfo.Union_DKP);
        ToolsForUI.FastSetActive(m_EmptyObj, false);
        mLogic.RequestItemList();
        ShowScore(mLogic.PlayMoudle.RoleInfo.Union_DKP);
        SetLabelText(m_MaxScoreCount, ToolsForUI.GetOverCount(GameConfigData.Get().uniontreasury_carry_limit));
    }
    public override void Release()
    {
        ATPackage.Instance.UnregistResponseCallBack<STodayUseDKPLimit1962>(1962, HandleDailyUseDKPLimit);
        // Panels are cleared before the events are removed, and mLogic is still set while this
        // happens.
        ToolsForUI.ClearPanelList(ref ltItemPanel, mLogic);
        mLogic.RefreshItemNotify -= UpdateList;
        mLogic.UpdateSingleItem -= UpdateSingleItem;
        mLogic.PlayMoudle.EventCoinNumChanged -= UpdateDKP;
        base.Release();
    }

    void ClickHelpBtn(GameObject go)
    {
        mLogic.PlayMoudle.UICommonExplainLogic.Open(E_HelpExplain.Union_Deposit_Withdraw);
    }
    void ClickTakbackBtn(GameObject go)
    {
        mLogic.OpenTakeOutWindow();
    }

    /// <summary>
    /// 显示已存入数量
    /// </summary>
    void ShowStoredNum(int _count)
    {
        SetLabelText(m_PlaceCount, _count + "/" + GameConfigData.Get().unionstoremaxsize);
    }

    void ShowScore(int _num)
    {
        SetLabelText(m_ScoreCount, ToolsForUI.GetOverCount(_num));
    }

    void UpdateDKP(E_CoinType coinType, int lastValue, int newValue)
    {
        if (coinType == E_CoinType.UNION_DKP)
        {
            ShowScore(newValue);
        }
    }

    /// <summary>
    /// Example: with 3 entries the label reads "3/max", three panels are built in list order, and
    /// the first panel is marked through Set(true). With 0 entries no panels are built and only the
    /// empty hint shows.
    /// </summary>
    void UpdateList()
    {
        ShowStoredNum(mLogic.ltItem.Count);
        ToolsForUI.ClearPanelList(ref ltItemPanel, mLogic);
        if (mLogic.ltItem.Count > 0 && mLogic.ltItem != null && m_uiItemTable != null)
        {
            ToolsForUI.AddPanelList(ref ltItemPanel, mLogic, mLogic.ltItem.Count, "Assets/Source_UI/UISource/Source_Prefab/package_ui_UnionTreasuryWindow/MyDepositWindow_MyDepositModel.prefab", m_uiItemTable.transform, SetUpItemPanel);
            ltItemPanel[0].Set(true);

            if (m_uiItemTable != null)
            {
                // After panels are added, the table is repositioned and the scroll view reset to
                // its start.
                m_uiItemTable.Reposition();
            }
            if (m_uiItemScrollView != null)
            {
                m_uiItemScrollView.ResetPosition();
            }
        }
        ToolsForUI.FastSetActive(m_EmptyObj, mLogic.ltItem.Count == 0);
    }

    /// <summary>
    /// Called once per new panel with its index into mLogic.ltItem. Each panel's click handler is
    /// replaced here rather than added, so a panel holds only this handler.
    /// </summary>
    void SetUpItemPanel(UiUnionStoreBigItemPanel _panel, int _index)
    {
        if (_panel != null)
        {
            CUnionStoreItemInfo info = mLogic.ltItem[_index];
            _panel.Setup(info);
            _panel.EventOnItemClick = OnSelectItemPanel;
        }
    }

    void OnSelectItemPanel(string _hashid)
    {
        mLogic.OnSelectItem(_hashid);
    }

    /// <summary>
    /// _index refers to ltItemPanel, which UpdateList builds in the same order as mLogic.ltItem.
    /// </summary>
    void UpdateSingleItem(int _index, int _leftnum)
    {
        ltItemPanel[_index].RefreshNum(_leftnum);
    }

    void AskForDailyUserDKPLimit()
    {
        CTodayUseDKPLimit1961 msg = new CTodayUseDKPLimit1961();
        ATPackage.Instance.SendToServer(msg, mLogic.PlayMoudle.Master.NetGame);
    }

    void HandleDailyUseDKPLimit(STodayUseDKPLimit1962 _msg)
    {
        SetLabelText(m_DailyLeftScoreCount, ToolsForUI.GetOverCount(_msg.surplusValue));
    }
}
