/*
 * Drives a jade shop page made of a row of top-level menu toggles, an optional left column of
 * child-type toggles, a recycled item list and a detail panel for the chosen item. SetUp stores
 * the requested types, builds the top toggles once and clicks the matching one, whose handler asks
 * the pay-money logic for that sub type's items. When the logic raises EventShopListUpdate,
 * RefreshShopList takes the selected menu's item list, picks a default item, refreshes the list
 * and rebuilds the left menu. The list control calls SetUpObj for each cell index. Init must run
 * before SetUp, and Release removes the event handlers Init added.
 */
using UnityEngine;
using System.Collections.Generic;
using LiteExtra;
using RENLABEX.Data;

namespace RENLABEX.Ui
{
  /// <summary>
  /// Selection state lives in fields because it survives the request and refresh cycle: the sub
  /// type asked for, the child menu type and the data id of the item to highlight.
  /// </summary>
  public class UiJadeShopPanel : NGUIPanelBase
    {
      [SerializeField]
      [Tooltip("商城选中物品详细信息")]
      UiShopItemDetialPanel m_uiShopItemDetialPanel;
      [Tooltip("商城出售的分类")]
      [SerializeField]
      UITable m_uiShopTitleTable;
      [SerializeField]
      [Tooltip("售卖的物品信息")]
      RENLABEXListControl m_uiShopItemListControl;
      [SerializeField]
      [Tooltip("左侧分类挂点")]
      UITable m_uiShopLeftType;
      [SerializeField]
      [Tooltip("左侧分类的开关")]
      GameObject m_uiShopLeftTypeSwitch;
      /// <summary>
      /// Typed view of UiLogic, null when UiLogic is not a UiPayMoneyLogic; in that case no events
      /// are subscribed and SetUp does nothing.
      /// </summary>
      UiPayMoneyLogic m_aUiLogic;
      List<UiShopSubTypePanel> m_ltShopSubTypePanel;
      List<UiShopLeftMenuPanel> m_ltLeftMenuPanel;
      /// <summary>
      /// A value of -1 makes RefreshSelect pick the first top toggle.
      /// </summary>
      int nSelectSubType = -1;   //外部调用的值
      /// <summary>
      /// A value of -1 in InitLeftMenu selects the first left entry.
      /// </summary>
      int nChildMenuType = -1;
      List<CShopItemInfoBase> m_arrSelectItemInfoList = null; //当前需显示物品
      /// <summary>
      /// SetUpObj clicks the toggle of the cell whose data id equals this; GetSelectDataId yields 0
      /// for an empty list or a null first entry.
      /// </summary>
      int nSelectDataId = -1;
      public override void Init()
      {
        m_aUiLogic = UiLogic as UiPayMoneyLogic;
        if (m_aUiLogic != null)
        {
          // These two handlers are removed again in Release.
          m_aUiLogic.EventShopListUpdate += RefreshShopList;
          m_aUiLogic.MoudlePlay.LogicUi.EventShopItemUpdate += RefreshShopItems;
        }

        if (m_uiShopItemListControl != null)
        {
          // The list control asks SetUpObj for each cell's GameObject by index.
          m_uiShopItemListControl.EventSetupObj = new RENLABEXListControl.DelegateSetupObj(SetUpObj);
        }

        if (m_uiShopItemDetialPanel != null)
        {
          m_uiShopItemDetialPanel.UiLogic = this.UiLogic;
          m_uiShopItemDetialPanel.Init();
        }
        if (m_uiShopItemDetialPanel != null)
        {
          // The detail panel stays hidden until OnItemClick shows it.
          CommonDesigner.SetObjectVisable(m_uiShopItemDetialPanel.gameObject, false);
        }
        base.Init();
      }
      GameObject SetUpObj(int nIndex)
      {
        // Indexes at or past the end return no cell, e.g. index 5 of a 5-item list.
        if (m_arrSelectItemInfoList == null || nIndex >= m_arrSelectItemInfoList.Count)
        {
          return null;
        }

        // An entry that is not a CShopItemInfo gives null data, which is still passed to Setup.
        CShopItemInfo aData = m_arrSelectItemInfoList[nIndex] as CShopItemInfo;

        GameObject aGameObj = null;
        // A recycled cell from CellQueue is reused before a new prefab instance is loaded under
        // the list.
        if (m_uiShopItemListControl != null && m_uiShopItemListControl.CellQueue.Count > 0)
        {
          aGameObj = m_uiShopItemListControl.CellQueue.Dequeue();
        }
        if (aGameObj == null)
        {
          aGameObj = UiLogic.AddPanelWithPathAndLoacalData("Assets/Source_UI/UISource/Source_Prefab/package_ui_RechargeWindow/GoldShopPage_itemSelectModel.prefab", m_uiShopItemListControl.transform);
        }
        if (aGameObj == null) { return null; }


        UiShopItemPanel ShopItemPanel = aGameObj.GetComponent<UiShopItemPanel>();
        // A loaded object without UiShopItemPanel is destroyed so it does not stay under the list.
        if (ShopItemPanel == null)
        {
          Destroy(aGameObj);
          return null;
        }
        ShopItemPanel.UiLogic = this.UiLogic;
        ShopItemPanel.Init();
        ShopItemPanel.EventToggleClick = OnItemClick;
        ShopItemPanel.EventIconClick = OnClickItemIcon;
        ShopItemPanel.Setup(aData, 0);

        // Cells are rebuilt as they are recycled, so the remembered item's toggle is clicked again
        // whenever its cell is set up.
        if (aData != null && nSelectDataId == aData.nDataId)
        {
          ShopItemPanel.OnClickToggle(null);
        }
        return aGameObj;

      }

      /// <summary>
      /// Opens the fashion view for the item's iId, and does nothing when the item has no item
      /// data.
      /// </summary>
      private void OnClickItemIcon(CShopItemInfoBase aShopItemInfo)
      {
        //打开衣服展示界面，并显示衣服
        if (m_aUiLogic != null && aShopItemInfo.aItemData!=null)
        m_aUiLogic.OpenShowFashionLogic(aShopItemInfo.aItemData.iId);
      }

      /// <summary>
      /// Shows the detail panel, re-inits it on every click and fills it with the clicked item;
      /// items that are not CShopItemInfo arrive as null.
      /// </summary>
      private void OnItemClick(CShopItemInfoBase aShopItemInfo)
      {
        if (m_uiShopItemDetialPanel != null)
        {
          CommonDesigner.SetObjectVisable(m_uiShopItemDetialPanel.gameObject, true);
          m_uiShopItemDetialPanel.UiLogic = this.UiLogic;
          m_uiShopItemDetialPanel.Init();
          m_uiShopItemDetialPanel.Setup(null, aShopItemInfo as CShopItemInfo, OnClickItemIcon);
        }
      }

      /// <summary>
      /// _nSelectSubType  大分类
      /// nSelectChildType 二级分类
      /// </summary>
      /// <param name="_nSelectSubType"></param>
      public void SetUp(int _nSelectSubType = -1, int nSelectChildType = -1)
      {
        if (m_aUiLogic != null)
        {
          // Both types are stored before any toggle is clicked, because RefreshSelect and the
          // toggle handlers read them.
          nSelectSubType = _nSelectSubType;
          nChildMenuType = nSelectChildType;

          // The top toggles are built only on the first call; later calls just reselect.
          if (m_ltShopSubTypePanel == null)
          {
            InitMenu();
          }
          RefreshSelect();
        }
      }
      /// <summary>
      /// Reads items from the logic's aSelectPayShopMenuInfo, not from its arguments, and skips the
      /// work while the panel is inactive.
      /// </summary>
      void RefreshShopList(int _nType, int _nSubType)
      {
        //只有当前显示才刷新
        if (!gameObject.activeSelf) { return; }
        //在这里更新玉的售卖信息

        if (m_aUiLogic.aSelectPayShopMenuInfo == null || m_aUiLogic.aSelectPayShopMenuInfo.m_ltShopItems == null)
        {
          return;
        }

        // The field now refers to the menu info's own list, so SetUpObj reads it directly.
        m_arrSelectItemInfoList = m_aUiLogic.aSelectPayShopMenuInfo.m_ltShopItems;
        int nIndex = -1;
        nSelectDataId = GetSelectDataId(m_arrSelectItemInfoList, out nIndex);
        if (m_uiShopItemListControl != null)
        {
          m_uiShopItemListControl.RefreshCellCount(m_arrSelectItemInfoList.Count, true, true);
          // Scrolls so that one row comes before the default item: index 4 goes to 3, while 0 or
          // -1 become 0.
          nIndex = nIndex <= 0 ? 0 : nIndex - 1;
          m_uiShopItemListControl.GotoIndex(nIndex);
        }
        // The left column is shown only when the menu info has child types.
        bool bVisable = m_aUiLogic.aSelectPayShopMenuInfo.LtChildShopType != null;
        CommonDesigner.SetObjectVisable(m_uiShopLeftTypeSwitch, bVisable);
        if (bVisable)
        {
          nChildMenuType = m_aUiLogic.aSelectPayShopMenuInfo.GetDefaultSelectChildType();
          // A nonnegative nDefaultSelectLeftMenu from the logic overrides the menu's default child
          // type.
          int nChildSelectChildType = m_aUiLogic.nDefaultSelectLeftMenu < 0 ? nChildMenuType : m_aUiLogic.nDefaultSelectLeftMenu;
          InitLeftMenu(m_aUiLogic.aSelectPayShopMenuInfo.LtChildShopType, nChildSelectChildType);
        }

        //清掉默认参数
        if (m_aUiLogic != null && m_aUiLogic.nDefaultSelectItem > 0)
        {
          // The default selection set by the logic is cleared after this refresh, so later
          // refreshes fall back to the first item.
          m_aUiLogic.ClearDefaultSelectParam();
        }
      }

      /// <summary>
      /// 找到需要默认选择的
      /// </summary>
      /// <param name="ltItemInfo"></param>
      /// <param name="nIndex"></param>
      /// <returns></returns>
      int GetSelectDataId(List<CShopItemInfoBase> ltItemInfo, out int nIndex)
      {
        // Returns the default item's id and index when nDefaultSelectItem is positive and present,
        // otherwise the first entry's id with index 0; an empty or null list or a null first entry
        // gives 0 and -1. With ids 7, 9, 12 and a default of 9 the result is 9 with index 1, and a
        // default of 5 gives 7 with index 0.
        if (ltItemInfo != null && ltItemInfo.Count > 0)
        {
          if (m_aUiLogic != null && m_aUiLogic.nDefaultSelectItem > 0)
          {
            for (int nCount = 0; nCount < ltItemInfo.Count; nCount++)
            {
              if (ltItemInfo[nCount] != null && ltItemInfo[nCount].nDataId == m_aUiLogic.nDefaultSelectItem)
              {
                nIndex = nCount;
                return m_aUiLogic.nDefaultSelectItem;
              }
            }
          }

          if (ltItemInfo[0] != null)
          {
            nIndex = 0;
            return ltItemInfo[0].nDataId;
          }
        }
        nIndex = -1;
        return 0;
      }

      /// <summary>
      /// Without a mount point no buttons exist, so the chosen child type goes straight to
      /// OnClickLeftMenu. When the cached button count equals the child type count, the buttons are
      /// re-setup in place; otherwise they are cleared and recreated. In both paths the button
      /// matching nSelectChildType, or the first one when it is -1, is clicked once after the loop.
      /// </summary>
      void InitLeftMenu(List<int> ltChildShopType,int nSelectChildType=-1)
      {
        //如果不存在挂点，默认调动回调
        if (m_uiShopLeftType == null)
        {
          OnClickLeftMenu(nSelectChildType);
          return;
        }
        UiShopLeftMenuPanel aSelectPanel = null;
        if (m_ltLeftMenuPanel != null && m_ltLeftMenuPanel.Count == ltChildShopType.Count)
        {
          //存在，则只刷新
          for (int nIndex = 0; nIndex < m_ltLeftMenuPanel.Count; nIndex++)
          {
            if (m_ltLeftMenuPanel[nIndex] != null)
            {
              m_ltLeftMenuPanel[nIndex].UiLogic = this.UiLogic;
              m_ltLeftMenuPanel[nIndex].Init();
              m_ltLeftMenuPanel[nIndex].Setup(ltChildShopType[nIndex]);
              m_ltLeftMenuPanel[nIndex].EventOnClickMenu = OnClickLeftMenu;
              //设置选择项
              if ((nSelectChildType == -1 && nIndex == 0)  || nSelectChildType == ltChildShopType[nIndex])
              {
                aSelectPanel = m_ltLeftMenuPanel[nIndex];
              }
            }
          }
          if (aSelectPanel != null)
          {
            aSelectPanel.OnClickMenu(null);
          }
        }
        else
        {
          // Old buttons are released before the list is replaced and refilled.
          ToolsForUI.ClearPanelList(ref m_ltLeftMenuPanel, UiLogic);
          m_ltLeftMenuPanel = new List<UiShopLeftMenuPanel>();
          for (int nIndex = 0; nIndex < ltChildShopType.Count; nIndex++)
          {
            GameObject m_aGameObj = m_aUiLogic.AddPanelWithPathAndLoacalData("Assets/Source_UI/UISource/Source_Prefab/package_ui_RechargeWindow/GoldShopPage_lefttogel.prefab", m_uiShopLeftType.transform);
            if (m_aGameObj == null)
            {
              return;
            }
            UiShopLeftMenuPanel aMenuPanel = m_aGameObj.GetComponent<UiShopLeftMenuPanel>();
            if (aMenuPanel == null)
            {
              Destroy(m_aGameObj);
              return;
            }
            aMenuPanel.UiLogic = this.UiLogic;
            aMenuPanel.Init();
            aMenuPanel.Setup(ltChildShopType[nIndex]);
            aMenuPanel.EventOnClickMenu = OnClickLeftMenu;
            if ((nSelectChildType == -1 && nIndex == 0) || nSelectChildType == ltChildShopType[nIndex])
            {
              aSelectPanel = aMenuPanel;
            }

            m_ltLeftMenuPanel.Add(aMenuPanel);
          }
          if (aSelectPanel != null)
          {
            aSelectPanel.OnClickMenu(null);
          }
          // Lays out the newly added buttons in the table.
          m_uiShopLeftType.Reposition();
        }
      }

      /// <summary>
      /// Filters the selected menu's items by child type, refreshes the list to the new count and
      /// recomputes the highlighted item; with no menu info the list refreshes to 0 cells.
      /// </summary>
      void OnClickLeftMenu(int _nChildMenuType = -1)
      {
        nChildMenuType = _nChildMenuType;
        int nCount = 0;
        if (m_aUiLogic.aSelectPayShopMenuInfo != null)
        {
          List<CShopItemInfoBase> ltList = m_aUiLogic.aSelectPayShopMenuInfo.GetLtShopItems(nChildMenuType);
          nCount = ltList.Count;
          m_arrSelectItemInfoList = ltList;
          int nIndex = -1;
          nSelectDataId = GetSelectDataId(ltList, out nIndex);
        }
        if (m_uiShopItemListControl != null)
        {
          m_uiShopItemListControl.RefreshCellCount(nCount, true, true);
        }

      }
      /// <summary>
      /// Creates one top toggle per LtJadeMenuIds entry; with no entries it returns before
      /// building, leaving m_ltShopSubTypePanel null so SetUp tries again on its next call.
      /// </summary>
      void InitMenu()
      {
        if (m_aUiLogic == null || m_uiShopTitleTable == null || m_aUiLogic.LtJadeMenuIds == null || m_aUiLogic.LtJadeMenuIds.Count == 0)
        {
          return;
        }

        ToolsForUI.ClearPanelList(ref m_ltShopSubTypePanel, m_aUiLogic);
        m_ltShopSubTypePanel = new List<UiShopSubTypePanel>();

        // This type goes to every toggle's Setup and comes back through OnSubTypeSelected as
        // _nType.
        int nType = 3; //玉界面
        UiShopSubTypePanel.EPosType aPosType = UiShopSubTypePanel.EPosType.Middle;
        for (int nIndex = 0; nIndex < m_aUiLogic.LtJadeMenuIds.Count; nIndex++)
        {
          GameObject m_aGameObj = m_aUiLogic.AddPanelWithPathAndLoacalData("Assets/Source_UI/UISource/Source_Prefab/package_ui_RechargeWindow/GoldShopPage_righttogel.prefab", m_uiShopTitleTable.transform);
          if (m_aGameObj == null)
          {
            return;
          }
          UiShopSubTypePanel aMenuPanel = m_aGameObj.GetComponent<UiShopSubTypePanel>();
          if (aMenuPanel == null)
          {
            Destroy(m_aGameObj);
            return;
          }
          aMenuPanel.UiLogic = this.UiLogic;
          aMenuPanel.Init();

          // The first toggle gets Age, the last gets Behind and the rest get Middle; with a single
          // entry, index 0 takes Age.
          if (nIndex == 0)
          {
            aPosType = UiShopSubTypePanel.EPosType.Age;
          }
          else if (nIndex == (m_aUiLogic.LtJadeMenuIds.Count - 1))
          {
            aPosType = UiShopSubTypePanel.EPosType.Behind;
          }
          else
          {
            aPosType = UiShopSubTypePanel.EPosType.Middle;
          }

          aMenuPanel.Setup(nType, m_aUiLogic.LtJadeMenuIds[nIndex].nShopTypeID, true, aPosType);
          aMenuPanel.EventSubTypeSelectWithType = OnSubTypeSelected;

          m_ltShopSubTypePanel.Add(aMenuPanel);
        }

        m_uiShopTitleTable.Reposition();
      }

      //根据信息刷新选择项

      void RefreshSelect()
      {
        // Does nothing until InitMenu has built the toggles.
        if (m_ltShopSubTypePanel == null) { return; }

        int nSelectIndex = -1;
        //先查找type是否匹配
        int nRecommendIndex = -1;
        for (int nIndex = 0; nIndex < m_ltShopSubTypePanel.Count; nIndex++)
        {
          // A nonzero nDefaultSelectMenu matching a toggle's TempLate.nBigType wins and stops the
          // scan; otherwise the match is the last toggle whose m_SubType equals nSelectSubType, or
          // the first toggle when it is -1.
          if (m_aUiLogic.nDefaultSelectMenu != 0 && m_ltShopSubTypePanel[nIndex].TempLate != null && m_aUiLogic.nDefaultSelectMenu == m_ltShopSubTypePanel[nIndex].TempLate.nBigType)
          {
            nRecommendIndex = nIndex;
            break;
          }
          else if ((nSelectSubType == -1 && nIndex == 0) || nSelectSubType == m_ltShopSubTypePanel[nIndex].m_SubType)
          {
            nSelectIndex = nIndex;
          }
        }
        //服务器给了预订值
        nSelectIndex = nRecommendIndex == -1 ? nSelectIndex : nRecommendIndex;
        if (nSelectIndex != -1)
        {
          // Cleared before the click, so the early return in OnSubTypeSelected, which compares
          // against this field, does not skip the chosen sub type.
          nSelectSubType = -1;
          m_ltShopSubTypePanel[nSelectIndex].OnClickToggle();
        }


      }
      void OnSubTypeSelected(int _nType, int _SubType)
      {
        // A repeat of the current sub type returns here, so no second request is sent for it.
        if (nSelectSubType == _SubType)
        {
          return;
        }
        nSelectSubType = _SubType;

        if (m_aUiLogic != null)
        {
          m_aUiLogic.RequestShopItemsByType(_nType, _SubType, null);
        }
      }

      /// <summary>
      /// Removes the handlers added in Init; the generated button lists are cleared only when the
      /// typed logic exists.
      /// </summary>
      public override void Release()
      {
        if (m_aUiLogic != null)
        {
          m_aUiLogic.EventShopListUpdate -= RefreshShopList;
          m_aUiLogic.MoudlePlay.LogicUi.EventShopItemUpdate -= RefreshShopItems;
          ToolsForUI.ClearPanelList(ref m_ltShopSubTypePanel, m_aUiLogic);
          ToolsForUI.ClearPanelList(ref m_ltLeftMenuPanel, m_aUiLogic);
        }
        if (m_uiShopItemDetialPanel != null)
        {
          m_uiShopItemDetialPanel.Release();
        }
        base.Release();
      }

      /// <summary>
      /// Handler for EventShopItemUpdate: calls ReSetup on every cell in use and refills the detail
      /// panel with the item it already shows, which keeps the current selection.
      /// </summary>
      void RefreshShopItems()
      {
        if (m_uiShopItemListControl != null)
        {
          UiShopItemPanel aUiShopItemPanel = null;
          for (int nCount = 0; nCount < m_uiShopItemListControl.LtUsed.Count; nCount++)
          {
            if (m_uiShopItemListControl.LtUsed[nCount] != null)
            {
              aUiShopItemPanel = m_uiShopItemListControl.LtUsed[nCount].GetComponent<UiShopItemPanel>();
              if (aUiShopItemPanel != null)
              {
                aUiShopItemPanel.ReSetup();
              }
            }
          }
        }
        if (m_uiShopItemDetialPanel != null)
        {
          m_uiShopItemDetialPanel.Setup(null, m_uiShopItemDetialPanel.ShopItemInfo, OnClickItemIcon);
        }
      }
    }



}
