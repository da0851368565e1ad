/*
 * Shows the union warehouse as a recycled list of item cells, with a detail panel for the selected
 * item. Init wires the list's cell factory, the close button and two warehouse events from the
 * union module. ShowFinished fills the list from the logic's current info. The list event
 * refreshes with the scroll position reset, and the info-change event refreshes while keeping it.
 * SetUpWareHousData stores the info, clears the list and asks it for one cell per entry. Each cell
 * built by UnionWarehouse reads its entry by index from that stored info and is selected
 * automatically when its item id matches nSelectDataId.
 */
using UnityEngine;
using LiteExtra;
using RENLABEX.Data;
using RENLABEX.Game;
namespace RENLABEX.Ui
{
    [BomberUiPanelEditor()]
    public class UiUnionWareHouseDesiger : NGUIDesignerBase
    {
        [Header("公会仓库列表挂点")]
        [Space(10)]
        public RENLABEXListControl unionWareHouseItemsTable;
        public UIScrollView aunionWareHouseItemsScrolView;
        public UiWareHouseItemDetialPanel uiWareHouseItemInfoPanel;
        [Header("左侧物品列表")]
        [Space(4)]
        public GameObject itemListPanelGo;
        [Header("右侧物品信息")]
        [Space(4)]
        public GameObject itemDetialInfoPanelGo;
        [Header("无物品提示")]
        [Space(4)]
        public GameObject noItemTip;
        [Header("仓库容量显示")]
        public UILabel wareHouseCountShow;
        [Header("关闭界面按钮")]
        [Space(4)]
        public GameObject closePanelBtn;
        [Header("界面底部提示")]
        [Space(4)]
        public UILabel bottomTipLabel;

        private UiUnionWareHouseLogic m_UILogic;
        private CMoudlePlay m_aModulePlay;
        private CUnionHouseInfo m_aCUnionWareHouseInfo;

        CUnionHouseInfo CunionHouseInfo
        {
            get { return m_aCUnionWareHouseInfo; }
        }

        //选中的itemDataId
        int nSelectDataId = -1;
        public override void Init()
        {
            m_UILogic = (UiUnionWareHouseLogic)base.UiLogic;
            // The play module comes from the global game master, not from the window logic.
            // Release nulls it after unsubscribing, so a second Release skips the unsubscribe.
            m_aModulePlay = CGameMaster.Instance.MoudlePlay;
            if (uiWareHouseItemInfoPanel != null)
            {
                uiWareHouseItemInfoPanel.UiLogic = UiLogic;
                uiWareHouseItemInfoPanel.Init();
            }
            if (uiWareHouseItemInfoPanel != null)
            {
                // The detail panel starts hidden when the window is initialised.
                uiWareHouseItemInfoPanel.gameObject.SetObjectVisable(false);
            }
            if (closePanelBtn != null)
            {
                UIEventListener.Get(closePanelBtn).onClick = CloseUI;
            }
            if (bottomTipLabel != null)
            {
                bottomTipLabel.text = CTools.GetTextByStrID(90162440);
            }
            if (unionWareHouseItemsTable != null)
            {
                // The list calls UnionWarehouse with a cell index each time it needs a cell built
                // or reused.
                unionWareHouseItemsTable.EventSetupObj = UnionWarehouse;
            }

            m_aModulePlay.LogicUnion.UnionWareHouse.EventUnionWareHouse += RefreshWareHouseItems;
            m_aModulePlay.LogicUnion.UnionWareHouse.EventRefreshUnionWareHouseInfoChange += OnInfoChangeRefresh;
            base.Init();
        }
        public override void ShowFinished()
        {
            SetUpWareHousData(m_UILogic.GetUnionWareHouseInfo());
            base.ShowFinished();
        }
        public override void Release()
        {
            // The selection is cleared so a reopened window starts again from the default item.
            nSelectDataId = -1;
            if (m_aModulePlay != null)
            {
                m_aModulePlay.LogicUnion.UnionWareHouse.EventUnionWareHouse -= RefreshWareHouseItems;
                m_aModulePlay.LogicUnion.UnionWareHouse.EventRefreshUnionWareHouseInfoChange -= OnInfoChangeRefresh;
                m_aModulePlay = null;
            }
            base.Release();
        }
        void OnInfoChangeRefresh(CUnionHouseInfo wareHouseInfo)
        {
            // Passing false keeps the list's scroll position, while the full list event below
            // resets it.
            SetUpWareHousData(wareHouseInfo, false);
        }
        void RefreshWareHouseItems(CUnionHouseInfo wareHouseInfo)
        {
            SetUpWareHousData(wareHouseInfo);
        }
        public void SetUpWareHousData(CUnionHouseInfo wareHouseInfo, bool bRefreshPos = true)
        {
            // The info is stored first because UnionWarehouse reads entries from it by index while
            // RefreshCellCount builds the cells.
            m_aCUnionWareHouseInfo = wareHouseInfo;
            if (unionWareHouseItemsTable != null)
            {
                unionWareHouseItemsTable.Release(UiLogic);
            }
            // A null or empty info shows the empty tip, hides both panels and leaves the capacity
            // label unchanged.
            if (wareHouseInfo == null || wareHouseInfo.m_arrAll.Count == 0)
            {
                CTools.SetActive(noItemTip, true);
                CTools.SetActive(itemListPanelGo, false);
                CTools.SetActive(itemDetialInfoPanelGo, false);
                return;
            }
            CTools.SetActive(noItemTip, false);
            CTools.SetActive(itemListPanelGo, true);
            CTools.SetActive(itemDetialInfoPanelGo, true);
            // A selected item that has left the list, such as one just bought, gives way to the
            // default item.
            if (wareHouseInfo.m_arrAll.Find(p => p != null && p.nitemId == nSelectDataId) == null)
            {
                nSelectDataId = -1;
            }
            if (unionWareHouseItemsTable != null)
            {
                // The cell count always equals the entry count, so index nIndex in UnionWarehouse
                // is within m_arrAll.
                unionWareHouseItemsTable.RefreshCellCount(wareHouseInfo.m_arrAll.Count, bRefreshPos,true);
            }
            ShowWareHouseCount(wareHouseInfo);
        }
        GameObject UnionWarehouse(int nIndex)
        {
            GameObject unionWareHouseItemGo = null;
            // A queued cell is reused before a new one is loaded from the prefab path under the
            // list's transform.
            if (unionWareHouseItemsTable != null && unionWareHouseItemsTable.CellQueue.Count > 0)
            {
                unionWareHouseItemGo = unionWareHouseItemsTable.CellQueue.Dequeue();
            }
            if (unionWareHouseItemGo == null)
            {
                unionWareHouseItemGo = m_UILogic.AddPanelWithPathAndLoacalData("Assets/Source_UI/UISource/Source_Prefab/package_ui_Shop_AuctionWindow/AuctionWarehouseWindow_itemSelectModel.prefab", unionWareHouseItemsTable.transform);
            }
            if (unionWareHouseItemGo == null) return null;

            UiUnionWareHouseItemPanel unionWareHouseItemPanel = unionWareHouseItemGo.GetComponent<UiUnionWareHouseItemPanel>();
            if (unionWareHouseItemPanel == null)
            {
                Destroy(unionWareHouseItemPanel);
                return null;
            }
            //刷物品信息
            unionWareHouseItemPanel.SetupItemInfo(CunionHouseInfo.m_arrAll[nIndex]);
            // Both toggle and item clicks report to OnSelectEvent, which records the selected id
            // and fills the detail panel.
            unionWareHouseItemPanel.EventToggleClick = OnSelectEvent;
            unionWareHouseItemPanel.EventOnItemClick = OnSelectEvent;
            //选中默认条目
            if (nSelectDataId == -1)
            {
                // The default is resolved by the first cell built after the selection was cleared,
                // and every later cell compares against it.
                nSelectDataId = GetDefaultSelectItemId();
            }
            if (CunionHouseInfo.m_arrAll[nIndex] != null && nSelectDataId == CunionHouseInfo.m_arrAll[nIndex].nitemId)
            {
                // OnClickToggle sets the toggle and fires EventToggleClick, so the matching cell
                // also fills the detail panel.
                unionWareHouseItemPanel.OnClickToggle(null);
            }
            return unionWareHouseItemGo;

        }
        //默认选中第一个item
        int GetDefaultSelectItemId()
        {
            // Example: entries with ids 37 then 12 give 37. A first id of 0 or below gives 0,
            // which then matches no positive item id.
            if (CunionHouseInfo != null && CunionHouseInfo.m_arrAll.Count > 0 && CunionHouseInfo.m_arrAll[0].nitemId > 0)
            {
                return CunionHouseInfo.m_arrAll[0].nitemId;
            }
            return 0;
        }
        //关闭
        void UnionWareHouseItemRelease(GameObject aObj)
        {
            UiUnionWareHouseItemPanel ItemPanel = aObj.GetComponent<UiUnionWareHouseItemPanel>();
            if (ItemPanel != null)
            {
                ItemPanel.Release();
            }

            UiLogic.RemovePanel(aObj);
        }
        public void OnSelectEvent(ItemBaseData aItemDate,CUnionHouseItemInfo aUnionItem)
        {
            // A cell whose item id had no config entry reports null item data and is ignored, so
            // the selection and the detail panel stay as they were.
            if (aItemDate == null) return;
            if (aUnionItem != null)
            {
                nSelectDataId = aUnionItem.nitemId;
            }
            uiWareHouseItemInfoPanel.Setup(m_UILogic.m_iMoudlePlay, aItemDate, aUnionItem);
        }
        //显示仓库容量
        public void ShowWareHouseCount(CUnionHouseInfo wareHouseInfo)
        {
            // The capacity is shown as current over max, for example 12/50.
            wareHouseCountShow.text = wareHouseInfo.nCurrCount + "/" + wareHouseInfo.nMaxCount;
        }

        private void CloseUI(GameObject go)
        {
            if (unionWareHouseItemsTable != null)
            {
                // The list's cells are released before the window is closed.
                unionWareHouseItemsTable.Release(UiLogic);
            }
            m_UILogic.Close();
        }


    }
}
