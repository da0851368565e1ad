/*
 * Runs the mall's sell tab: a scrolling list of sellable items or equipment on the left and a
 * detail panel for the selected entry on the right. A tab click releases the old cells and fetches
 * the sellable list from UiMallLogic into ltEquipCell. It creates the detail panel if needed,
 * refreshes the list control and selects the first entry. The list control calls SetupMallSaleObjs
 * for each index; that method reuses pooled cells or instantiates a prefab and routes clicks back
 * to OnSelectOne. m_IDKey is the selected index shared across these rebuilds. Release unhooks the
 * events and hands panels back to the logic.
 */
using System.Collections.Generic;
using RENLABEX.Game;
using LiteCommon.Package;
using static TimeCallBack;
using UnityEngine;

namespace RENLABEX.Ui
{
    [BomberUiPanelEditor]
    public class UiMallSalePanel : NGUIPanelBase
    {
        #region Enums
        /// <summary>
        /// Selects which sellable list SetupItemData fetches. None is the starting value, and it
        /// fetches no list.
        /// </summary>
        public enum ESaleType
        {
            None = 0,
            NormalItem = 1,    //物品
            Equip = 2,         //装备
        }
        #endregion

        #region 委托
        public delegate void DelegateOnClickSalePanel(UIPanel panel);
        #endregion

        #region 事件

        /// <summary>
        /// Invoked with the detail panel's UIPanel each time SetMallDetail creates a new detail
        /// panel. RemoveMallSalePanel clears it.
        /// </summary>
        public DelegateOnClickSalePanel EventOnClickSalePanel;

        #endregion

        #region public property
        //Ui下的组件
        [BomberUiDesignable]
        public UIScrollView m_uiScrollViewItems;
        [BomberUiDesignable]
        public UILabel m_uiLabelEmpty;
        [BomberUiDesignable]
        public Transform m_traMallSalePosition;
        [BomberUiDesignable]
        public UILabel m_uiHaveCount;
        [BomberUiDesignable]
        public UIToggle m_uiToggleEquip;
        [BomberUiDesignable]
        public UIToggle m_uiToggleProp;
        [BomberUiDesignable]
        public RENLABEXListControl m_aListControl;
        [BomberUiDesignable]
        [SerializeField]
        [Header("没有物品的显示开关")]
        public GameObject m_uiNoHaveItemSwitch;
        #endregion

        #region private
        /// <summary>
        /// Backs the left list, and its indices match list-cell indices and m_IDKey. It becomes
        /// null when SetupItemData runs with None.
        /// </summary>
        private List<CItemBaseCell> ltEquipCell = new List<CItemBaseCell>();                //左侧列表，物品、装备的一级筛选出来的列表
        private TimeCallBack.Timer mallTimer = new Timer();
        private UiMallLogic m_aUiLogic;
        private UiMallItemDetialPanel m_aUiMallItemDetialPanel;
        private int m_nDepthSize;                               //深度尺寸
        /// <summary>
        /// Index into ltEquipCell of the selected entry. SetupMallSaleObjs reads it to decide which
        /// cell to highlight.
        /// </summary>
        private int m_IDKey;                                    //用于保存所点的按钮的Key
        /// <summary>
        /// Lets RefreshList re-fetch the same kind of list, and lets SetupEmpty pick its message.
        /// </summary>
        private ESaleType m_eLastSaleType = ESaleType.None;
        /// <summary>
        /// The one cell whose EventUpdateCell is currently routed to OnCellUpdate.
        /// </summary>
        private CItemBaseCell m_aLastCell;
        /// <summary>
        /// The cell panel of the current selection, which SetItemCount updates.
        /// </summary>
        private UiItemCommonPanel m_uiItemCommonPanel;

        #endregion

        #region override base NGUIPanel function

        /// <summary>
        /// 初始化
        /// </summary>
        public override void Init()
        {
            base.Init();
            if (UiLogic != null)
            {
                m_aUiLogic = UiLogic as UiMallLogic;
            }
            if (m_aListControl != null)
            {
                // Hands the scroll view to the list control and registers SetupMallSaleObjs as the
                // factory it calls for each cell index.
                m_aListControl.m_uiScrollView = m_uiScrollViewItems;
                m_aListControl.EventSetupObj = SetupMallSaleObjs;  //委托传值
            }
            // This subscription is undone in Release.
            m_aUiLogic.EventItemMetaInfoUpdate += OnItemMetaInfoUpdate;
        }

        public UIPanel GetMallSalePanel()
        {
            // Returns null until SetMallDetail has created the detail panel, and again after the
            // panel is removed.
            if (m_aUiMallItemDetialPanel != null)
            {
                return m_aUiMallItemDetialPanel.GetMallDetailPanel();
            }
            return null;
        }

        /// <summary>
        /// 设置右侧详情
        /// </summary>
        private void SetMallDetail()
        {
            // Instantiates the detail prefab under m_traMallSalePosition. Callers invoke this only
            // when no detail panel exists, so at most one is kept.
            GameObject goMallDetialPanel = m_aUiLogic.AddPanelWithPathAndLoacalData(
                "Assets/Source_UI/UISource/Source_Prefab/package_ui_CofCWindow/CofCWindow_itemDetailModel.prefab", m_traMallSalePosition);
            if (goMallDetialPanel == null) return;
            m_aUiMallItemDetialPanel = goMallDetialPanel.GetComponent<UiMallItemDetialPanel>();
            if (m_aUiMallItemDetialPanel != null)
            {
                m_aUiMallItemDetialPanel.UiLogic = UiLogic;
                m_aUiMallItemDetialPanel.Init(false);
                // Listeners are told only when a new panel with the detail component was created.
                if (EventOnClickSalePanel != null)
                    EventOnClickSalePanel(GetMallSalePanel());
            }
        }

        /// <summary>
        /// 设置不同类型的售卖数据
        /// </summary>
        /// <param name="eSaleType">NormalItem表示点击物品，Equip表示点击装备</param>
        private void SetupItemData(ESaleType eSaleType)
        {
            // With no logic, both the recorded type and the current list stay as they were.
            if (m_aUiLogic == null)
                return;
            m_eLastSaleType = eSaleType;
            List<CItemBaseCell> tempItemCell = null;
            if (eSaleType == ESaleType.NormalItem)            //点击物品 传至 1
                tempItemCell = m_aUiLogic.GetItemsCanSell();
            else if (eSaleType == ESaleType.Equip)
                tempItemCell = m_aUiLogic.GetEquipsCanSell();
            // For None the list becomes null, so SetupItems later skips the list control entirely.
            ltEquipCell = tempItemCell;
        }

        //非复杂数据结构，通过SetupItems刷新UI Obj
        // 复杂数据结构和按照时间分批加载， 先RefreshCellCount， 再Refresh
        public void SetupItems(bool bResetPosition)
        {
            if (ltEquipCell == null)
                return;
            SetupMallSaleList(bResetPosition);
        }

        //设置物品或装备的显示界面
        private void SetupMallSaleList(bool bResetPosition)
        {
            if (m_aUiLogic != null && m_aListControl != null)
            {
                // Tells the control how many indices exist before rebuilding. Tab clicks pass true
                // for bResetPosition and RefreshList passes false.
                m_aListControl.RefreshCellCount(ltEquipCell.Count, true, true);
                m_aListControl.Refresh(bResetPosition);
            }
        }

        //释放Cell缓冲，调用Cell的Release函数
        public void RemoSetupObj()
        {
            ReleaseItems();
        }

        /// <summary>
        /// 设置物品/装备的详情
        /// </summary>
        /// <param name="nIndex">cell中的某一个元素下标</param>
        /// <returns></returns>
        private GameObject SetupMallSaleObjs(int nIndex)
        {
            GameObject goCell = null;
            if (m_aListControl == null)
                return null;
            // Reuses a pooled cell when the control's queue has one, and only otherwise
            // instantiates the item prefab under the control.
            if (m_aListControl.CellQueue.Count > 0)
                goCell = m_aListControl.CellQueue.Dequeue();
            else
            {
                goCell = m_aUiLogic.AddPanelWithPathAndLoacalData("Assets/Source_UI/UISource/Source_Prefab/package_ui_RoleInfoWindow/BackpackWindow_itemModel.prefab", m_aListControl.transform);
            }
            if (goCell != null)
            {
                UiItemCommonPanel item = goCell.GetComponent<UiItemCommonPanel>();  //根据预设物体的路径得到对应的UI脚本实例
                if (item != null)
                {
                    item.UiLogic = UiLogic;
                    item.Init();
                    // nIndex must lie within ltEquipCell. The cell at m_IDKey is built highlighted
                    // and remembered as the selection's panel.
                    item.Setup(ltEquipCell[nIndex], nIndex == m_IDKey, true);
                    if (nIndex == m_IDKey)
                    {
                        m_uiItemCommonPanel = item;
                    }
                    // Storing the index lets OnSelectOne map a click back to its position in
                    // ltEquipCell.
                    item.m_ID = nIndex;
                    item.EventOnSelected = OnSelectOne;
                }
                else
                {
                    // An object without UiItemCommonPanel is handed back to the logic, and null is
                    // returned for that index.
                    m_aUiLogic.RemovePanel(goCell);
                    return null;
                }
                return goCell;
            }
            return null;
        }

        /// <summary>
        /// 得到Ui按钮关系数据 调用表项且更换右侧物体详情
        /// </summary>
        public void RefreshList()
        {
            // Order matters: reload the list, update the count and the selection detail (clamping
            // m_IDKey), then rebuild the cells so the highlight uses the clamped index.
            SetupItemData(m_eLastSaleType);
            RefreshDetial();
            SetupItems(false);
        }

        public void RefreshDetial()
        {
            if (m_uiHaveCount != null)
                m_uiHaveCount.text = ltEquipCell == null || ltEquipCell.Count == 0 ? "[0]" : "[" + ltEquipCell.Count.ToString() + "]";
            if (ltEquipCell != null && ltEquipCell.Count > 0)					//为空表示物品为空
            {
                // If the list shrank below the selection, the selection moves to the last entry.
                // For example, m_IDKey 4 with 3 entries becomes 2.
                if (m_IDKey > ltEquipCell.Count - 1)
                {
                    m_IDKey = ltEquipCell.Count - 1;
                }
                SetSelect(ltEquipCell[m_IDKey], m_IDKey);
            }
            else
            {
                // An empty list destroys the detail panel. Only a tab click recreates it, through
                // SetMallDetail, so until then later selections have no panel to update.
                if (m_aUiMallItemDetialPanel != null && m_aUiLogic != null)
                {
                    m_aUiMallItemDetialPanel.Release();
                    m_aUiLogic.RemovePanel(m_aUiMallItemDetialPanel.gameObject);
                    m_aUiMallItemDetialPanel = null;
                }
                SetupEmpty();
            }
        }

        public void SetupEmpty()
        {
            // With None neither branch runs. The no-item switch is shown only when m_uiLabelEmpty
            // is also assigned.
            if (m_eLastSaleType == ESaleType.NormalItem)
            {
                if (m_uiLabelEmpty != null)
                {
                    CommonDesigner.SetObjectVisable(m_uiNoHaveItemSwitch, true);
                    m_uiLabelEmpty.text = CTools.GetTextByStrID(90090300);
                }
            }
            else if (m_eLastSaleType == ESaleType.Equip)
            {
                if (m_uiLabelEmpty != null)
                {
                    CommonDesigner.SetObjectVisable(m_uiNoHaveItemSwitch, true);
                    m_uiLabelEmpty.text = CTools.GetTextByStrID(90090299);
                }
            }
        }

        private void _OnSelectOne(CItemBaseCell aCell)
        {
            // Moves the update subscription from the previous cell to the new one, so only the
            // selected cell's changes refresh the detail. aCell must be non-null, because its Meta
            // is read before any check.
            if (m_aLastCell != null)
            {
                m_aLastCell.EventUpdateCell -= OnCellUpdate;
            }
            CItemBaseInfo aItemMetaInfo = aCell.Meta;       //枚举所有类型的物品
            m_aLastCell = aCell;
            if (m_aLastCell != null)
            {
                m_aLastCell.EventUpdateCell += OnCellUpdate;
            }
            if (m_aUiLogic != null)
            {
                m_aUiLogic.CheckItemInfoUpdate(aItemMetaInfo);
            }

            // Sends each item type to its matching detail setup. Other types leave the detail
            // showing the previous item.
            ItemType eItemType = aItemMetaInfo.GetItemType();
            if (eItemType == ItemType.EEquip)
            {
                if (m_aUiMallItemDetialPanel != null)
                {
                    m_aUiMallItemDetialPanel.SetupEquipItem(aItemMetaInfo as CEquipItemInfo, EMallBuyType.Default);   //对右侧的Ui进行设置
                }
            }
            else if (eItemType == ItemType.ENormal)
            {
                if (m_aUiMallItemDetialPanel != null)
                {
                    m_aUiMallItemDetialPanel.Setup(aItemMetaInfo as CNormalItemInfo);
                }
            }
            else if (eItemType == ItemType.EMountEquip)
            {
                if (m_aUiMallItemDetialPanel != null)
                {
                    m_aUiMallItemDetialPanel.SetupMountEquipItem(aItemMetaInfo as CMountPartItemInfo);
                }
            }
            else if (eItemType == ItemType.EMountSpiritStoneEquip)
            {
                if (m_aUiMallItemDetialPanel != null)
                {
                    m_aUiMallItemDetialPanel.SetupMountEquipItem(aItemMetaInfo as CMountSpiritStonePartItemInfo);
                }
            }
        }

        /// <summary>
        /// 当背包中的物品使用后 且物品数量发生改变 右侧的数量显示 进行修改
        /// </summary>
        public void SetItemCount()
        {
            if (m_uiItemCommonPanel != null)
            {
                // A used-up item re-runs the selection with the same cell data so the detail
                // reflects the new state. Otherwise the new count comes from the cell data and the
                // list control refreshes the counts shown on its cells.
                if (m_uiItemCommonPanel.ItemCount <= 0)
                {
                    //物品使用完后物品数量为空，不在显示
                    _OnSelectOne(m_uiItemCommonPanel.CellData);
                }
                else
                {
                    //物品使用完后物品不为空 右侧显示物品数量改变
                    int nItemCount = m_uiItemCommonPanel.CellData.Count;
                    m_uiItemCommonPanel.SetItemCount(nItemCount);
                    //物品列表
                    if (m_aListControl != null)
                    {
                        m_aListControl.RefreshPanelInfo<UiItemCommonPanel>(RefreshItemCount);
                    }
                }
            }
        }

        private void RefreshItemCount(UiItemCommonPanel aPenel)
        {
            if (aPenel != null)
            {
                aPenel.RefreshItemCount();
            }
        }

        private void SetSelect(CItemBaseCell aCell, int nCellIdx)
        {
            // The index is stored before the detail update so later cell rebuilds highlight this
            // entry.
            m_IDKey = nCellIdx;
            _OnSelectOne(aCell);
        }

        /// <summary>
        /// 设置左侧列表选中的Cell 右侧详情
        /// </summary>
        /// <param name="panel">item Ui</param>
        private void OnSelectOne(UiItemCommonPanel panel)
        {
            // Click handler wired in SetupMallSaleObjs. panel.m_ID is the list index assigned
            // there.
            m_uiItemCommonPanel = panel;
            SetSelect(panel.CellData, panel.m_ID);
        }

        /// <summary>
        /// Both this handler and OnItemMetaInfoUpdate only redraw the existing detail panel and do
        /// nothing while it is absent.
        /// </summary>
        private void OnCellUpdate(CItemBaseCell cell)
        {
            if (m_aUiMallItemDetialPanel != null)
            {
                m_aUiMallItemDetialPanel.Refresh();
            }
        }

        private void OnItemMetaInfoUpdate(CItemBaseInfo aItemInfo)
        {
            if (m_aUiMallItemDetialPanel != null)
            {
                m_aUiMallItemDetialPanel.Refresh();
            }
        }

        /// <summary>
        /// 释放物体
        /// Item
        /// </summary>
        public void ReleaseItems()
        {
            // The list control passes each cell object here. Objects carrying UiItemCommonPanel
            // are released and handed back to the logic, and others are skipped.
            RENLABEXListControl.DelegateReleaseOne eventReleaseOne = delegate (GameObject go)
            {
                if (go != null)
                {
                    UiItemCommonPanel item = go.GetComponent<UiItemCommonPanel>();
                    if (item != null)
                    {
                        item.Release();
                        if (m_aUiLogic != null)
                            m_aUiLogic.RemovePanel(item.gameObject);
                    }
                }
            };
            if (m_aListControl != null)
            {
                m_aListControl.Release(eventReleaseOne);
            }
        }

        private void RemoveMallSalePanel()
        {
            if (m_aUiMallItemDetialPanel != null && UiLogic != null)
            {
                m_aUiMallItemDetialPanel.Release();
                m_aUiLogic.RemovePanel(m_aUiMallItemDetialPanel.gameObject);
                m_aUiMallItemDetialPanel = null;
            }
            // Drops every listener on the detail-panel event as the panel goes away.
            EventOnClickSalePanel = null;
            ReleaseItems();
        }

        /// <summary>
        /// Unhooks the events first, then removes the detail panel and cells, drops the
        /// selected-cell subscription and clears the logic before the base release.
        /// </summary>
        public override void Release()
        {
            if (m_aUiLogic != null)
            {
                m_aUiLogic.EventItemMetaInfoUpdate -= OnItemMetaInfoUpdate;
                if (m_aListControl != null)
                {
                    m_aListControl.EventSetupObj -= SetupMallSaleObjs;  //解绑
                }
                RemoveMallSalePanel();
            }
            if (m_aUiMallItemDetialPanel != null)
            {
                m_aUiMallItemDetialPanel.Release();
                m_aUiLogic.RemovePanel(m_aUiMallItemDetialPanel.gameObject);
                m_aUiMallItemDetialPanel = null;
            }
            if (m_uiItemCommonPanel != null)
            {
                // Stops the remembered cell from calling back into this released panel.
                m_uiItemCommonPanel.EventOnSelected = null;
            }
            if (m_aLastCell != null)
            {
                m_aLastCell.EventUpdateCell -= OnCellUpdate;
                m_aLastCell = null;
            }
            m_aUiLogic = null;
            base.Release();
        }

        #endregion

        [BomberUiMethodEditor]
        public void OnClickNormalItem()
        {
            // Old cells are released before ltEquipCell is replaced, because they were built from
            // the previous list.
            RemoSetupObj();
            SetupItemData(ESaleType.NormalItem);
            if (m_uiHaveCount != null)
                m_uiHaveCount.text = ltEquipCell.Count == 0 || ltEquipCell == null ? "[0]" : "[" + ltEquipCell.Count.ToString() + "]";
            if (ltEquipCell.Count == 0 || ltEquipCell == null)
            {
                if (m_aUiMallItemDetialPanel != null)
                {
                    m_aUiMallItemDetialPanel.Release();
                    m_aUiLogic.RemovePanel(m_aUiMallItemDetialPanel.gameObject);
                    m_aUiMallItemDetialPanel = null;
                }
            }
            else
            {
                // Creates the detail panel only when there is something to show and no panel
                // exists yet.
                if (m_aUiMallItemDetialPanel == null)
                    SetMallDetail();
                SetupItems(true);
            }
            // Selects index 0 and fills the detail, or shows the empty message.
            SelectFirst();
            if (m_aListControl != null)
                m_aListControl.Refresh(false);
            if (m_uiToggleProp != null)
            {
                m_uiToggleProp.Set(true);
            }
        }

        [BomberUiMethodEditor]
        public void OnClickEquip()
        {
            RemoSetupObj();
            SetupItemData(ESaleType.Equip);
            if (m_uiHaveCount != null)
                m_uiHaveCount.text = ltEquipCell.Count == 0 || ltEquipCell == null ? "[0]" : "[" + ltEquipCell.Count.ToString() + "]";
            if (ltEquipCell.Count == 0 || ltEquipCell == null)
            {
                if (m_aUiMallItemDetialPanel != null)
                {
                    m_aUiMallItemDetialPanel.Release();
                    m_aUiLogic.RemovePanel(m_aUiMallItemDetialPanel.gameObject);
                    m_aUiMallItemDetialPanel = null;
                }
            }
            else
            {
                if (m_aUiMallItemDetialPanel == null)
                    SetMallDetail();
                // Sets the selection to 0 before the cells are built, so the first cell is built
                // highlighted.
                m_IDKey = 0;
                SetupItems(true);
            }
            SelectFirst();
            if (m_uiToggleEquip != null)
            {
                m_uiToggleEquip.Set(true);
            }
        }

        private void SelectFirst()
        {
            // A non-empty list hides the no-item switch and selects index 0, updating m_IDKey
            // through SetSelect.
            if (ltEquipCell != null && ltEquipCell.Count > 0)
            {
                CommonDesigner.SetObjectVisable(m_uiNoHaveItemSwitch, false);
                SetSelect(ltEquipCell[0], 0);
            }
            else
            {
                SetupEmpty();
            }
        }
    }
}
