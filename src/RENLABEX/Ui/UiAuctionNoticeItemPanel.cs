/*
 * Shows one territory row in the auction notice list. SetUp stores a territory id, then looks it
 * up in the DragonWarTerritoryData table to fill the big icon and the localized name. The click
 * handler sends the same id to the shared notice logic. Init must run first so that the logic
 * reference and the click handler exist.
 */
namespace RENLABEX.Ui {
using Data;
using UnityEngine;
using LiteExtra;

[BomberUiPanelEditor]
public class UiAuctionNoticeItemPanel : NGUIPanelBase
{
    [SerializeField, Header("领地图标")]
    UISprite m_uiTerritoryIcon;
    [SerializeField, Header("领地名称")]
    UILabel m_TerritoryName;
    [SerializeField, Header("查看按键")]
    GameObject m_objClick;

    private int m_nTerritoryId;
    UiDragonVeinAuctionNoticeLogic m_iUiLogic;
    public override void Init()
    {
        m_iUiLogic = (UiDragonVeinAuctionNoticeLogic)UiLogic;
        ToolsForUI.AddClickEvent(m_objClick, OnClickTerritoryItem);
        base.Init();
    }

    public override void Release()
    {
        m_nTerritoryId = 0;
        base.Release();
    }

    public void SetUp(int nTerritoryId)
    {
        m_nTerritoryId = nTerritoryId;
        SetUi();
    }

    private void SetUi()
    {
        // Zero means no territory is assigned, and Release resets the id to zero, so a released
        // row neither redraws nor forwards clicks.
        if (m_nTerritoryId == 0)
        {
            return;
        }
        DragonWarTerritoryData territoryData = null;
        if (AData<DragonWarTerritoryData>.Dict.TryGetValue(m_nTerritoryId, out territoryData))
        {
            SetIcon(m_uiTerritoryIcon, territoryData.BigIcon);
            if (m_TerritoryName != null)
            {
                m_TerritoryName.text = CTools.GetTextByStrID(territoryData.Name);
            }
        }
    }

    private void OnClickTerritoryItem(GameObject go)
    {
        if (m_nTerritoryId == 0)
        {
            return;
        }
        m_iUiLogic.OnClickTerritoryItem(m_nTerritoryId);
    }

}
}
