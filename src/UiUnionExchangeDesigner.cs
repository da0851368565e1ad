/*
 * Hosts the union exchange window's shop and record tabs, switched by two toggles. Init hands its
 * own UiLogic to both child panels before calling their Init, then hooks the toggle clicks. The
 * single flag bIsShowRecord drives both toggles and both panels through RefreshPanelsVisible, so
 * one tab is always shown and the other hidden.
 */
using UnityEngine;
using RENLABEX.Ui;

public class UiUnionExchangeDesigner : NGUIDesignerBase
{
    #region 属性

    [SerializeField]
    [Header("商店Toggle")]
    UIToggle m_toggleShop;

    [SerializeField]
    [Header("记录Toggle")]
    UIToggle m_toggleRecord;

    [SerializeField]
    [Header("商店界面")]
    UiUnionExchangeShopPanel m_aShopPanel;

    [SerializeField]
    [Header("记录界面")]
    UiUnionExchangeRecordPanel m_aRecordPanel;
    #endregion

    bool bIsShowRecord;

    public override void Init()
    {
        base.Init();
        if (m_aShopPanel != null)
        {
            m_aShopPanel.UiLogic = this.UiLogic;
            m_aShopPanel.Init();
        }
        if (m_aRecordPanel != null)
        {
            m_aRecordPanel.UiLogic = this.UiLogic;
            m_aRecordPanel.Init();
        }
        ToolsForUI.AddClickEvent(m_toggleShop, OnClickToggleShop);
        ToolsForUI.AddClickEvent(m_toggleRecord, OnClickToggleRecord);
    }
    public override void ShowFinished()
    {
        base.ShowFinished();
        // The flag starts false, so the first showing opens on the shop tab.
        RefreshPanelsVisible();
    }
    public override void Release()
    {
        // The tab is reset to shop and applied before the child panels are released, so both
        // panels receive SetVisible while still initialised and the next opening starts on the
        // shop.
        bIsShowRecord = false;
        RefreshPanelsVisible();
        if (m_aShopPanel != null)
        {
            m_aShopPanel.Release();
        }
        if (m_aRecordPanel != null)
        {
            m_aRecordPanel.Release();
        }
        base.Release();
    }

    void OnClickToggleShop(GameObject go)
    {
        bIsShowRecord = false;
        RefreshPanelsVisible();
    }
    void OnClickToggleRecord(GameObject go)
    {
        bIsShowRecord = true;
        RefreshPanelsVisible();
    }
    void RefreshPanelsVisible()
    {
        if (m_toggleShop != null)
        {
            m_toggleShop.Set(!bIsShowRecord);
        }
        if (m_aShopPanel != null)
        {
            m_aShopPanel.SetVisible(!bIsShowRecord);
        }
        if (m_toggleRecord != null)
        {
            m_toggleRecord.Set(bIsShowRecord);
        }
        if (m_aRecordPanel != null)
        {
            m_aRecordPanel.SetVisible(bIsShowRecord);
        }

    }
}
