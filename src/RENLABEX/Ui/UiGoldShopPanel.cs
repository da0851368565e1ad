/*
 * Runs the gold shop page: a row of menu entries, a scrolling list of items for the selected
 * entry, and a detail panel for the clicked item. Init subscribes to the pay-money logic's events,
 * and SetUp builds the menu once (InitMenu) before choosing an entry (RefreshSelect).
 * OnSubTypeSelected, registered as each entry's selection callback, asks the logic for that
 * entry's items. The logic's EventShopListUpdate then reaches RefreshShopList, which stores the
 * items and resizes the list control, and the control calls SetUpObj for each cell. The fields
 * nSelectSubType, nSelectDataId and m_arrSelectItemInfoList carry state between these steps, and
 * Release must undo the subscriptions made in Init.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using LiteExtra;
using RENLABEX;
using RENLABEX.Game;
using RENLABEX.Data;
namespace RENLABEX.Ui
{
  public class UiGoldShopPanel : NGUIPanelBase
  {
    [SerializeField]
    [Tooltip("商城选中物品详细信息")]
    UiMallItemDetialPanel m_uiShopItemDetialPanel;
    [SerializeField]
    [Tooltip("商城出售的分类")]
    UITable m_uiShopTitleTable;
    [SerializeField]
    [Tooltip("售卖的物品信息")]
    RENLABEXListControl m_uiShopItemListControl;

    /// <summary>
    /// Null when UiLogic is not a UiPayMoneyLogic; in that case Init subscribes to nothing and
    /// SetUp does nothing.
    /// </summary>
    UiPayMoneyLogic m_aUiLogic;

    /// <summary>
    /// Null until InitMenu succeeds, and SetUp uses that null to decide whether the menu still has
    /// to be built.
    /// </summary>
    List<UiShopSubTypePanel> m_ltShopSubTypePanel;
    /// <summary>
    /// A value of -1 means no subtype. The field first holds the subtype requested through SetUp
    /// and later the current selection that OnSubTypeSelected compares against.
    /// </summary>
    int nSelectSubType = -1;
    /// <summary>
    /// Data id of the item whose cell gets toggled on when SetUpObj creates it.
    /// </summary>
    int nSelectDataId = -1;
    /// <summary>
    /// Items of the current menu entry; SetUpObj reads from it by cell index.
    /// </summary>
    List<CShopItemInfoBase> m_arrSelectItemInfoList;

    public override void Init()
    {
      m_aUiLogic = UiLogic as UiPayMoneyLogic;
      if (m_aUiLogic != null)
      {
        m_aUiLogic.EventShopListUpdate += RefreshShopList;
        m_aUiLogic.MoudlePlay.LogicUi.EventMallItemUpdate += RefreshShopItems;
      }
      if (m_uiShopItemDetialPanel != null)
      {
        m_uiShopItemDetialPanel.UiLogic = UiLogic;
        m_uiShopItemDetialPanel.Init(true);
      }
      if (m_uiShopItemListControl != null)
      {
        // The list control calls SetUpObj with a cell index whenever it needs a cell object.
        m_uiShopItemListControl.EventSetupObj = SetUpObj;
      }
      // Hidden until OnItemClick shows it for a clicked item.
      if (m_uiShopItemDetialPanel != null)
      {
        CommonDesigner.SetObjectVisable(
            m_uiShopItemDetialPanel.gameObject,
            false);
      }

      base.Init();
    }

    public override void Release()
    {
      if (m_aUiLogic != null)
      {
        m_aUiLogic.EventShopListUpdate -= RefreshShopList;
        m_aUiLogic.MoudlePlay.LogicUi.EventMallItemUpdate -= RefreshShopItems;
        // Handlers are removed before the menu panels are cleared, so no logic event can reach a
        // half-released panel.
        ToolsForUI.ClearPanelList(ref m_ltShopSubTypePanel, m_aUiLogic);
      }
      if (m_uiShopItemDetialPanel != null)
      {
        m_uiShopItemDetialPanel.Release();
      }
      base.Release();
    }
    #region 物品数据配置
    /// <summary>
    /// The default of -1 lets RefreshSelect fall back to the first menu entry. Later calls reuse
    /// the existing menu and only redo the selection.
    /// </summary>
    public void SetUp(int _nSelectSubType = -1)
    {
      if (m_aUiLogic != null) {
        nSelectSubType = _nSelectSubType;
        if (m_ltShopSubTypePanel == null)
        {
          InitMenu();
        }
        RefreshSelect();
      }
    }
    #endregion
    #region 菜单
    void InitMenu()
    {
      // Any early exit leaves m_ltShopSubTypePanel null, so RefreshSelect does nothing and the
      // next SetUp tries InitMenu again.
      if (m_aUiLogic == null || m_uiShopTitleTable == null || m_aUiLogic.LtGoldMenuIds == null || m_aUiLogic.LtGoldMenuIds.Count == 0) { return; }
      ToolsForUI.ClearPanelList(ref m_ltShopSubTypePanel, m_aUiLogic);
      m_ltShopSubTypePanel = new List<UiShopSubTypePanel>();
      // The same fixed value is passed as the first argument to every entry's Setup.
      int nShopId = 3;
      UiShopSubTypePanel.EPosType ePos = UiShopSubTypePanel.EPosType.Middle;
      for (int i = 0; i < m_aUiLogic.LtGoldMenuIds.Count; ++i)
      {
        GameObject obj = m_aUiLogic.AddPanelWithPathAndLoacalData("Assets/Source_UI/UISource/Source_Prefab/package_ui_RechargeWindow/GoldShopPage_righttogel.prefab", m_uiShopTitleTable.transform);

        // Returning here keeps the entries already added but skips the table Reposition.
        if (obj == null)
        {
          return;
        }

        UiShopSubTypePanel panel = obj.GetComponent<UiShopSubTypePanel>();
        if (panel == null)
        {
          GameObject.Destroy(obj);
          return;
        }
        panel.UiLogic = UiLogic;
        panel.Init();
        // The first entry gets Age, the last gets Behind and the rest get Middle. For example,
        // three ids give Age, Middle, Behind. With a single id only Age is used, because i == 0 is
        // tested first.
        if (i == 0)
        {
          ePos = UiShopSubTypePanel.EPosType.Age;
        }
        else if (i == m_aUiLogic.LtGoldMenuIds.Count - 1)
        {
          ePos = UiShopSubTypePanel.EPosType.Behind;
        }
        else
        {
          ePos = UiShopSubTypePanel.EPosType.Middle;
        }
        // Uses the menu's own nShopTypeID, except for big types 15 and 16, where the logic's
        // GetSelfCanSeeShopTyp value replaces it.
        int nRealShopId = m_aUiLogic.LtGoldMenuIds[i].nShopTypeID;
        switch (m_aUiLogic.LtGoldMenuIds[i].TempLate.nBigType)
        {
          case 15:
          case 16:
            nRealShopId = m_aUiLogic.GetSelfCanSeeShopTyp(m_aUiLogic.LtGoldMenuIds[i]);
            break;
          default:
            break;
        }
        panel.Setup(nShopId, nRealShopId, true, ePos);
        panel.EventSubTypeSelectWithType = OnSubTypeSelected;
        m_ltShopSubTypePanel.Add(panel);
      }

      m_uiShopTitleTable.Reposition();
    }

    //菜单选择
    void RefreshSelect()
    {
      if (m_ltShopSubTypePanel == null)
      {
        return;
      }
      int nDefaultTypeIndex = -1;
      int nDefaultIndex = -1;
      // A nonzero nDefaultSelectMenu that matches an entry wins and ends the loop. Otherwise the
      // last entry matching nSelectSubType is kept, or index 0 when that is -1. Example: subtypes
      // [5, 7], nSelectSubType -1 and nDefaultSelectMenu 7 give index 0 at i = 0, then a match at
      // i = 1, so entry 1 is clicked.
      for (int i = 0; i < m_ltShopSubTypePanel.Count; ++i)
      {
        if (m_aUiLogic.nDefaultSelectMenu != 0 && m_aUiLogic.nDefaultSelectMenu == m_ltShopSubTypePanel[i].m_SubType)
        {
          nDefaultIndex = i;
          break;
        }
        else if ((nSelectSubType == -1 && i == 0) || nSelectSubType == m_ltShopSubTypePanel[i].m_SubType)
        {
          nDefaultTypeIndex = i;
        }
      }
      nDefaultTypeIndex = nDefaultIndex == -1 ? nDefaultTypeIndex : nDefaultIndex;
      if (nDefaultTypeIndex != -1)
      {
        // Cleared before the click so that OnSubTypeSelected's equality check does not treat the
        // requested subtype as already current and skip the item request.
        nSelectSubType = -1;
        m_ltShopSubTypePanel[nDefaultTypeIndex].OnClickToggle();
      }
    }

    void OnSubTypeSelected(int _nType, int _SubType)
    {
      // A repeated selection of the current subtype sends no new request.
      if (nSelectSubType == _SubType)
      {
        return;
      }
      nSelectSubType = _SubType;
      if (m_aUiLogic != null)
      {
        m_aUiLogic.RequestMallItemsByType(_nType, _SubType);
      }
    }

    /// <summary>
    /// Parameters are unused; the items come from the logic's selected menu info. Updates that
    /// arrive while the panel is inactive are dropped.
    /// </summary>
    void RefreshShopList(int _nType, int _nSubType)
    {
      if (
        (!gameObject.activeSelf)
        || (m_aUiLogic.aSelectPayShopMenuInfo == null)
        || (m_aUiLogic.aSelectPayShopMenuInfo.m_ltShopItems == null)
        )
      {
        return;
      }

      m_arrSelectItemInfoList = m_aUiLogic.aSelectPayShopMenuInfo.GetLtShopItems();
      // Must be computed before RefreshCellCount, because SetUpObj compares each cell's item with
      // nSelectDataId.
      nSelectDataId = GetSelectDataId(m_arrSelectItemInfoList);
      if (m_uiShopItemListControl != null)
      {
        m_uiShopItemListControl.RefreshCellCount(m_arrSelectItemInfoList.Count, true);
      }
      // The one-time default item is cleared after use, so later refreshes select the first item
      // instead.
      if (m_aUiLogic != null && m_aUiLogic.nDefaultSelectItem > 0)
      {
        m_aUiLogic.ClearDefaultSelectParam();
      }
    }
    #endregion
    #region 物品列表
    /// <summary>
    /// Returns nDefaultSelectItem when an item with that id is in the list, else the first item's
    /// id. It returns 0 for a null or empty list or a null first entry. Example: default 12 with
    /// ids [8, 12] gives 12; default 12 with ids [8, 9] gives 8.
    /// </summary>
    int GetSelectDataId(List<CShopItemInfoBase> ltItemInfo)
    {
      if (ltItemInfo != null && ltItemInfo.Count > 0)
      {
        if (m_aUiLogic != null && m_aUiLogic.nDefaultSelectItem > 0)
        {
          for (int i = 0; i < ltItemInfo.Count; ++i)
          {
            if (ltItemInfo[i] != null && ltItemInfo[i].nDataId == m_aUiLogic.nDefaultSelectItem)
            {
              return m_aUiLogic.nDefaultSelectItem;
            }
          }
        }
        if (ltItemInfo[0] != null)
        {
          return ltItemInfo[0].nDataId;
        }
      }
      return 0;
    }

    GameObject SetUpObj(int nIndex)
    {
      // The control may ask for an index beyond the current list; returning null produces no cell.
      if (m_arrSelectItemInfoList == null || m_arrSelectItemInfoList.Count <= nIndex)
      {
        return null;
      }
      // Becomes null when the entry is not a CMallItemInfo; Setup then receives null and the cell
      // is never auto-selected.
      CMallItemInfo itemInfo = m_arrSelectItemInfoList[nIndex] as CMallItemInfo;

      GameObject obj = null;
      // Reuses a cell waiting in the control's queue before loading a new prefab instance.
      if (m_uiShopItemListControl != null && m_uiShopItemListControl.CellQueue.Count > 0)
      {
        obj = m_uiShopItemListControl.CellQueue.Dequeue();
      }
      if (obj == null)
      {
        obj = UiLogic.AddPanelWithPathAndLoacalData("Assets/Source_UI/UISource/Source_Prefab/package_ui_RechargeWindow/GoldShopPage_itemSelectModel.prefab", m_uiShopItemListControl.transform);
      }
      if (obj == null)
      {
        return null;
      }
      UiShopItemPanel panel = obj.GetComponent<UiShopItemPanel>();
      if (panel == null)
      {
        GameObject.Destroy(obj);
        return null;
      }
      panel.UiLogic = UiLogic;
      panel.Init();
      panel.EventToggleClick += OnItemClick;
      panel.EventIconClick += OnClickIconItem;
      panel.Setup(itemInfo);
      // Toggles on the cell matching GetSelectDataId's choice, so the selection appears as soon as
      // the list is built.
      if (itemInfo != null && nSelectDataId == itemInfo.nDataId)
      {
        panel.OnClickToggle();
      }
      return obj;
    }

    void OnClickIconItem(CShopItemInfoBase aShopItemInfo)
    {
      if (m_aUiLogic != null && aShopItemInfo.aItemData != null)
      {
        // Only PWing items open the fashion preview; icon clicks on other item types do nothing.
        if (aShopItemInfo.aItemData.type == (int)ItemType.PWing)
        {
          m_aUiLogic.OpenShowFashionLogic(aShopItemInfo.aItemData.iId);
        }
      }
    }

    void OnItemClick(CShopItemInfoBase aShopItemInfo)
    {
      if (m_uiShopItemDetialPanel != null)
      {
        CommonDesigner.SetObjectVisable(
            m_uiShopItemDetialPanel.gameObject,
            true);
        // Passes OnClickIconItem so that icon clicks in the detail panel act like icon clicks in
        // the list.
        m_uiShopItemDetialPanel.SetupMall(aShopItemInfo as CMallItemInfo, OnClickIconItem);
      }
    }

    /// <summary>
    /// Handles EventMallItemUpdate by re-running ReSetup on cells in use, leaving the cell count
    /// and selection unchanged.
    /// </summary>
    void RefreshShopItems()
    {
      if (m_uiShopItemListControl != null)
      {
        UiShopItemPanel panel = null;
        for (int i = 0; i < m_uiShopItemListControl.LtUsed.Count; ++i)
        {
          if (m_uiShopItemListControl.LtUsed[i] != null)
          {
            panel = m_uiShopItemListControl.LtUsed[i].GetComponent<UiShopItemPanel>();
            if (panel != null)
            {
              panel.ReSetup();
            }
          }
        }
      }
    }
    #endregion
  }
}
