/*
 * Drives the union exchange panel, which shows the union warehouse and the player's bag as two
 * grids of item cells, along with filter toggles, filter dropdowns and two dropdowns for the
 * president's exchange rules. Data and actions belong to UiUnionExchangeLogic. The panel reads its
 * item lists, page numbers and flags, and forwards every click and dropdown choice to it. The
 * logic's bag, storage and rule events trigger redraws. Dropdown indices are mapped to and from
 * level values through arrays in UnionConfigData. Init must run before anything else, because the
 * handlers dereference the logic it stores. Release detaches the logic events and clears the
 * dropdowns and lists.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using RENLABEX.Game;
using RENLABEX.Data;
using RENLABEX.Ui;
using RENLABEX;
using RENLABEX.Net;
using LiteExtra;

namespace RENLABEX.Ui
{
    //==============================================================================
    /// <summary>
    /// 公会兑换界面逻辑层
    /// </summary>
    [BomberUiPanelEditor()]
    public class UiUnionExchangeShopPanel : BomberUiPanel
    {
        //==========================================================================
        //Field

        #region Ann


        //筛选区域

        //勾选本职业
        [SerializeField]
        [HeaderAttribute("显示本职业")]
        private UIToggle m_toggleCareer;

        //勾选可兑换
        [SerializeField]
        [HeaderAttribute("显示可兑换")]
        private UIToggle m_toggleCanExchange;

        //帮助
        [SerializeField]
        [HeaderAttribute("帮助按钮")]
        private GameObject m_HelpBtn;

        //刷新
        [SerializeField]
        [HeaderAttribute("刷新按钮")]
        private GameObject m_RefreshBtn;

        //装备阶数控制下拉—会长权限设置
        [SerializeField]
        [HeaderAttribute("会长权限设置—装备阶数")]
        private RENLABEXPopupList m_PopupFilterEquip;

        //会员职位控制下拉—会长权限设置
        [SerializeField]
        [HeaderAttribute("会长权限设置—公会职位")]
        private RENLABEXPopupList m_PopupFilterUnionTitle;

        //装备阶数筛选控制下拉
        [SerializeField]
        [HeaderAttribute("装备阶数筛选")]
        private RENLABEXPopupList m_PopupFilterEquipLevel;

        //装备部位筛选控制下拉
        [SerializeField]
        [HeaderAttribute("装备部位筛选")]
        private RENLABEXPopupList m_PopupFilterEquipType;

        //装备阶数下拉按键图片
        [SerializeField]
        [HeaderAttribute("下拉按键图片—装备阶数")]
        private RenlabexUISprite m_spriteDetailEquip;

        //公会职位下拉按键图片
        [SerializeField]
        [HeaderAttribute("下拉按键图片—公会职位")]
        private RenlabexUISprite m_spriteDetailTitle;


        //仓库列表

        //上一页按键
        [SerializeField]
        [HeaderAttribute("上一页")]
        private GameObject m_aLastPage;

        //下一页按键
        [SerializeField]
        [HeaderAttribute("下一页")]
        private GameObject m_aNextPage;

        //当前页码文本
        [SerializeField]
        [HeaderAttribute("页数")]
        private UILabel m_aPageNum;

        //仓库物品列表
        [SerializeField]
        [HeaderAttribute("仓库列表")]
        public RENLABEXListControl m_aListControlStorage;

        //背包列表
        [SerializeField]
        [HeaderAttribute("背包列表")]
        public RENLABEXListControl m_aListControlBag;

        //仓库列表空提示
        [SerializeField]
        [HeaderAttribute("仓库列表空提示")]
        private GameObject m_aStorageTip;

        //背包列表空提示
        [SerializeField]
        [HeaderAttribute("背包列表空提示")]
        private GameObject m_aBagTip;

        #endregion

        //----------------------逻辑控制属性----------------------
        private UiUnionExchangeLogic          m_iUiLogic;
        /// <summary>
        /// Index of the highlighted warehouse cell, or -1 for none; together with m_nBagSelect, the
        /// selection handlers keep at most one of the two above -1, and the setup callbacks read
        /// them to mark a cell as selected.
        /// </summary>
        private int m_nStorageSelect = -1;
        private int m_nBagSelect = -1;

        //==========================================================================



        //==========================================================================
        //Function

        #region MonoBehaviour


        //------------------------------------------------------------------------------
        public override void Init()
        {
            // The base runs first, then the logic is fetched, and only then are events attached,
            // because SetEvents dereferences m_iUiLogic and its UnionExchange.
            base.Init();

            m_iUiLogic = (UiLogic as UiUnionExchangeLogic);

            SetEvents( true );

            if(m_aListControlStorage != null)
            {
                // The cell-setup callbacks are attached before RefreshBag and OnStorageRefresh at
                // the end of Init request their cell counts.
                m_aListControlStorage.EventSetupObj            = OnSetupStorageItem;
            }

            if(m_aListControlBag != null)
            {
                m_aListControlBag.EventSetupObj            = OnSetupBagItem;
            }

            // The rule dropdowns are set up first; InitRuleStatus locks them for members who are
            // not the president.
            InitRuleStatus();

            InitEquipLevelStatus();

            InitEquipPosSelectStatus();

            // The bag passes true for its position flag on this first fill, while OnBagRefresh
            // passes false on later refreshes.
            RefreshBag(true);

            OnStorageRefresh();
        }

        //------------------------------------------------------------------------------
        public override void Release()
        {
            // Events are detached while m_iUiLogic is still set, since SetEvents dereferences it
            // and the field is cleared further down; only the three logic events are removed
            // there, not the click handlers.
            SetEvents( false );

            // Clears both selections, so the next Init starts with no cell highlighted.
            m_nStorageSelect = -1;
            m_nBagSelect = -1;

            if(m_PopupFilterEquip!=null)
            {
                // Each dropdown's index callback is dropped before its entries are cleared, so no
                // handler stays attached to a released panel.
                m_PopupFilterEquip.EventCallBackIndex = null;
                m_PopupFilterEquip.Clear();
            }
            if(m_PopupFilterUnionTitle!=null)
            {
                m_PopupFilterUnionTitle.EventCallBackIndex = null;
                m_PopupFilterUnionTitle.Clear();
            }
            if (m_PopupFilterEquipLevel != null)
            {
                m_PopupFilterEquipLevel.EventCallBackIndex = null;
                m_PopupFilterEquipLevel.Clear();
            }
            if (m_PopupFilterEquipType != null)
            {
                m_PopupFilterEquipType.EventCallBackIndex = null;
                m_PopupFilterEquipType.Clear();
            }

            if(m_aListControlStorage!=null)
            {
                m_aListControlStorage.EventSetupObj            = null;
                // Both lists are released against the same UiLogic whose
                // AddPanelWithPathAndLoacalData created their cells.
                m_aListControlStorage.Release(UiLogic);
            }

            if (m_aListControlBag != null)
            {
                m_aListControlBag.EventSetupObj = null;
                m_aListControlBag.Release(UiLogic);
            }

            m_iUiLogic = null;

            base.Release();
        }
        #endregion
        /// <summary>
        /// Shows or hides the whole panel object.
        /// </summary>
        public void SetVisible(bool bIsVisible)
        {
            CTools.SetActive(gameObject, bIsVisible);
        }
        #region Function

        //------------------------------------------------------------------------------
        private void SetEvents( bool IsListen )
        {
            if(IsListen)
            {
                m_iUiLogic.EventBagRefresh          += OnBagRefresh;
                m_iUiLogic.EventStorageRefresh      += OnStorageRefresh;

                // The rule event comes from the logic's UnionExchange object, not from the logic
                // itself.
                m_iUiLogic.UnionExchange.EventRuleRefresh         += OnRuleRefresh;

                //toggle
                ToolsForUI.AddClickEvent(m_toggleCareer, OnClickCareer);

                ToolsForUI.AddClickEvent(m_toggleCanExchange, OnClickCanExchange);

                ToolsForUI.AddClickEvent(m_HelpBtn, OnClickHelp);

                ToolsForUI.AddClickEvent(m_RefreshBtn, OnClickRefresh);

                ToolsForUI.AddClickEvent(m_aLastPage,OnClickLastPage);

                ToolsForUI.AddClickEvent(m_aNextPage,OnClickNextPage);

            }
            else
            {
                m_iUiLogic.EventBagRefresh          -= OnBagRefresh;
                m_iUiLogic.EventStorageRefresh      -= OnStorageRefresh;

                m_iUiLogic.UnionExchange.EventRuleRefresh         -= OnRuleRefresh;
            }
        }

        /// <summary>
        /// 背包刷新
        /// </summary>
        //------------------------------------------------------------------------------
        private void OnBagRefresh()
        {
            RefreshBag( false );
        }

        /// <summary>
        /// 仓库刷新
        /// </summary>
        //------------------------------------------------------------------------------
        private void OnStorageRefresh()
        {
            //勾选本职业
            if(m_toggleCareer != null)
            {
                // The toggles are reset from the logic's flags on every storage refresh, so the
                // logic's values always decide what they show.
                m_toggleCareer.Set(m_iUiLogic.IsSelfCareer);
            }
            if(m_toggleCanExchange!=null)
            {
                m_toggleCanExchange.Set(m_iUiLogic.IsCanExchange);
            }
            if(m_aPageNum != null)
            {
                // Page numbers are zero-based in the logic and shown one-based: current page 0
                // with total page 2 is passed as 1 and 3.
                m_aPageNum.text = CTools.GetTextByStrID( 90098343, m_iUiLogic.UnionExchange.CurStoragePage + 1, m_iUiLogic.UnionExchange.TotalStoragePage + 1);
            }
            //是否有物品
            if(m_aListControlStorage!=null)
            {
                // The grid is padded to at least the configured warehouse size: 7 items with
                // warehouse_grid 30 give 30 cells, while 45 items give 45.
                int nGridCount          = Mathf.Max(m_iUiLogic.LtStorageItemsCelledShow.Count, UnionConfigData.GetData().warehouse_grid);

                // The empty-warehouse tip appears only when no item passes the current filters.
                CTools.SetActive(m_aStorageTip, m_iUiLogic.LtStorageItemsCelledShow.Count == 0);

                // The warehouse always passes true for the argument that RefreshBag forwards as
                // bIsRefreshPos.
                m_aListControlStorage.RefreshCellCount(nGridCount, true, true);
            }
        }

        /// <summary>
        /// 会员可兑换刷新
        /// </summary>
        //------------------------------------------------------------------------------
        private void OnRuleRefresh()
        {
            if (m_PopupFilterEquip != null)
            {
                // Turns the stored rule level back into a dropdown index; a level not in the
                // config selects index 0.
                int index = GetEquipRuleIndex( m_iUiLogic.UnionExchange.RuleOneLv);

                m_PopupFilterEquip.SetSelect(index);

            }

            if (m_PopupFilterUnionTitle != null)
            {
                int index = GetMemberRuleIndex(  m_iUiLogic.UnionExchange.RuleTwoLv);

                m_PopupFilterUnionTitle.SetSelect(index);
            }
        }
        /// <summary>
        /// 刷新背包
        /// </summary>
        //------------------------------------------------------------------------------
        private void RefreshBag(bool bIsRefreshPos)
        {
            if(m_aListControlBag!=null)
            {
                // A null bag list counts as empty, so the tip shows and the grid still gets
                // bag_grid cells.
                int nBagCount = (m_iUiLogic.LtBagItemsCell != null ? m_iUiLogic.LtBagItemsCell.Count : 0);

                // Same padding as the warehouse: 12 bag items with bag_grid 40 give 40 cells.
                int nGridCount          = Mathf.Max(nBagCount, UnionConfigData.GetData().bag_grid);

                CTools.SetActive(m_aBagTip, nBagCount == 0);

                m_aListControlBag.RefreshCellCount(nGridCount, bIsRefreshPos, true);
            }
        }

        /// <summary>
        /// 初始化会长权限设置的下拉菜单
        /// </summary>
        //------------------------------------------------------------------------------
        private void InitRuleStatus()
        {
            // The president check is read once per Init; members who are not the president get
            // both rule dropdowns with their colliders off and their arrow sprites greyed.
            bool bIsPresident = CGameMaster.Instance.MoudlePlay.LogicUnion.IsPresident();

            //会长权限设置下拉菜单--装备阶数
            if (m_PopupFilterEquip != null)
            {
                // All four dropdowns in this panel get the same depth increase of 15.
                m_PopupFilterEquip.AddPopUpListDepth(15);

                m_PopupFilterEquip.InitPopupList(m_iUiLogic.LtStrEquipLvRules, null);

                var collider                = m_PopupFilterEquip.GetComponent<Collider>();
                if(collider!=null)
                {
                    // Turning the collider off keeps the dropdown visible but stops members who
                    // are not the president from opening it.
                    collider.enabled        = bIsPresident;
                }
            }

            //会长权限设置下拉菜单--公会职位
            if(m_PopupFilterUnionTitle!=null)
            {
                m_PopupFilterUnionTitle.AddPopUpListDepth(15);

                m_PopupFilterUnionTitle.InitPopupList(m_iUiLogic.LtStrMemberLvRules,  null);

                var collider                = m_PopupFilterUnionTitle.GetComponent<Collider>();
                if(collider!=null)
                {
                    collider.enabled        = bIsPresident;
                }
            }
            

            if( m_spriteDetailEquip != null )
            {
                m_spriteDetailEquip.gray    = bIsPresident == false;
            }

            if ( m_spriteDetailTitle != null )
            {
                m_spriteDetailTitle.gray    = bIsPresident == false;
            }


            // The current rules are selected before the index callbacks are attached just below,
            // so this initial selection is applied while no handler is attached.
            OnRuleRefresh();


            if (m_PopupFilterEquip != null)
            {
                m_PopupFilterEquip.EventCallBackIndex = OnClickEquipRuleIndex;
            }
            if(m_PopupFilterUnionTitle!=null)
            {
                m_PopupFilterUnionTitle.EventCallBackIndex = OnClickMemberRuleIndex;
            }
        }

        /// <summary>
        /// 初始化装备阶数筛选的下拉菜单
        /// </summary>
        //------------------------------------------------------------------------------
        private void InitEquipLevelStatus()
        {
            //装备阶数筛选下拉菜单
            if (m_PopupFilterEquipLevel != null)
            {
                m_PopupFilterEquipLevel.AddPopUpListDepth(15);

                m_PopupFilterEquipLevel.InitPopupList(m_iUiLogic.LtStrFilterEquipLvRules, null);

                // Index 0 is selected before the callback is attached; OnClickEquipFilterIndex
                // passes index 0 on unchanged rather than looking it up.
                m_PopupFilterEquipLevel.SetSelect(0);//默认
 
                m_PopupFilterEquipLevel.EventCallBackIndex = OnClickEquipFilterIndex;
            }
        }

        /// <summary>
        /// 初始化装备部位筛选的下拉菜单
        /// </summary>
        //------------------------------------------------------------------------------
        private void InitEquipPosSelectStatus()
        {
            //装备部位筛选下拉菜单
            if (m_PopupFilterEquipType != null)
            {
                m_PopupFilterEquipType.AddPopUpListDepth(15);

                m_PopupFilterEquipType.InitPopupList(m_iUiLogic.LtStrFilterEquipPosRules, null);

                // Same order as the level filter: default entry first, callback after.
                m_PopupFilterEquipType.SetSelect(0);//默认

                m_PopupFilterEquipType.EventCallBackIndex = OnClickEquipPosFilterIndex;
            }
        }

        /// <summary>
        /// 构建背包
        /// </summary>
        //------------------------------------------------------------------------------
        private GameObject OnSetupBagItem(int nIndex)
        {
            GameObject        aRes     = null;

            if(m_aListControlBag != null)
            {
                // Cells waiting in the list's CellQueue are reused before a new one is created
                // from the prefab.
                if(m_aListControlBag.CellQueue.Count > 0)
                {
                    aRes     = m_aListControlBag.CellQueue.Dequeue();
                }

                if(aRes == null)
                {
                    // A new cell is created from the bag item prefab under the list's own
                    // transform.
                    aRes     = UiLogic.AddPanelWithPathAndLoacalData("Assets/Source_UI/UISource/Source_Prefab/package_ui_RoleInfoWindow/BackpackWindow_itemModel.prefab", m_aListControlBag.transform);
                }

                if(aRes != null)
                {
                    UiItemCommonPanel       aPanel      = aRes.GetComponent<UiItemCommonPanel>();

                    // A cell without UiItemCommonPanel is removed and null is returned, so no
                    // broken cell stays in the list.
                    if(aPanel==null)
                    {
                        UiLogic.RemovePanel(aRes);
                        return null;
                    }

                    List<CItemBaseCell>     aList       = m_iUiLogic.LtBagItemsCell;

                    // Reused cells are initialised again on every setup, so nothing from their
                    // previous index carries over.
                    aPanel.Init();

                    // Cells past the end of the list, the padding up to bag_grid, get a null item;
                    // the second argument marks the cell whose index matches m_nBagSelect.
                    aPanel.Setup((aList != null && aList.Count > nIndex) ? aList[nIndex] : null, (m_nBagSelect == nIndex), true, false, false);

                    aPanel.nIndex                       = nIndex;

                    // The index and select handler are overwritten on every setup, so a reused
                    // cell reports its new index.
                    aPanel.EventOnSelected              = OnSelectedBagItem;
                }
            }
            return aRes;
        }

        /// <summary>
        /// 构建仓库
        /// </summary>
        //------------------------------------------------------------------------------
        private GameObject OnSetupStorageItem(int nIndex)
        {
            GameObject aRes = null;

            if (m_aListControlStorage != null)
            {
                if (m_aListControlStorage.CellQueue.Count > 0)
                {
                    aRes = m_aListControlStorage.CellQueue.Dequeue();
                }

                if( aRes == null )
                {
                    aRes = UiLogic.AddPanelWithPathAndLoacalData("Assets/Source_UI/UISource/Source_Prefab/package_ui_RoleInfoWindow/BackpackWindow_itemModel.prefab", m_aListControlStorage.transform);
                }

                if( aRes != null )
                {
                    UiItemCommonPanel   panel               = aRes.GetComponent<UiItemCommonPanel>();

                    if(panel == null)
                    {
                        UiLogic.RemovePanel(aRes);

                        return null;
                    }

                    List<CItemBaseCell> ltItems             = m_iUiLogic.LtStorageItemsCelledShow;

                    panel.Init();

                    //设置
                    panel.Setup(ltItems.Count > nIndex ? ltItems[nIndex] : null, (m_nStorageSelect == nIndex), true, false, false);
             
                    panel.nIndex                            = nIndex;

                    panel.EventOnSelected                   = OnSelectedStorageItem;
                }
            }
            return aRes;
        }

        /// <summary>
        /// 点击背包物品
        /// </summary>
        //------------------------------------------------------------------------------
        private void OnSelectedBagItem(UiItemCommonPanel panel)
        {
            // Clicks on empty padding cells, which have no ModelData, are ignored.
            if (panel == null||panel.ModelData == null)
            {
                return;
            }

            // The selection index is stored before the popup check below, so it changes even when
            // the popup is already open; it only affects cells set up after this point.
            m_nBagSelect = panel.nIndex;

            m_nStorageSelect = -1;

            UiItemCompareDiffBackgroundLogic itemCompareDiffBackgroundLogic = m_iUiLogic.MoudlePlay.ItemCompareDiffBackgroundLogic;

            //防止弹窗不消失，会再次弹窗的BUG;
            if(itemCompareDiffBackgroundLogic.IsShowing)
            {
                return;
            }

            // Opens the compare popup in its bag-item mode for the clicked item.
            itemCompareDiffBackgroundLogic.OpenWithUnionExchangeType(panel.ModelData , UiItemCompareDiffBackgroundLogic.E_UnionExchangeType.UnionExchangeBagItem);
        }

        /// <summary>
        /// 点击仓库物品
        /// </summary>
        //------------------------------------------------------------------------------
        private void OnSelectedStorageItem(UiItemCommonPanel panel)
        {
            if (panel == null || panel.ModelData == null)
            {
                return;
            }

            // Choosing a warehouse item clears the bag selection, mirroring OnSelectedBagItem.
            m_nBagSelect = -1;

            m_nStorageSelect = panel.nIndex;

            UiItemCompareDiffBackgroundLogic itemCompareDiffBackgroundLogic = m_iUiLogic.MoudlePlay.ItemCompareDiffBackgroundLogic;

            //防止弹窗不消失，会再次弹窗的BUG;
            if (itemCompareDiffBackgroundLogic.IsShowing)
            {
                return;
            }

            // Same popup as for the bag, but in its warehouse-item mode.
            itemCompareDiffBackgroundLogic.OpenWithUnionExchangeType(panel.ModelData, UiItemCompareDiffBackgroundLogic.E_UnionExchangeType.UnionExchangeWarehouseItem);
        }

        /// <summary>
        /// 点击刷新
        /// </summary>
        //------------------------------------------------------------------------------
        private void OnClickRefresh(GameObject go)
        {
            // This handler and the ones below forward to the logic without looking at the clicked
            // object.
            m_iUiLogic.OnClickRefresh();
        }

        /// <summary>
        /// 点击仅显示本职业装备
        /// </summary>
        //------------------------------------------------------------------------------
        private void OnClickCareer(GameObject go)
        {
            m_iUiLogic.OnClickCareer();
        }

        /// <summary>
        /// 点击显示可兑换装备
        /// </summary>
        //------------------------------------------------------------------------------
        private void OnClickCanExchange(GameObject go)
        {
            m_iUiLogic.OnClickCanExchange();
        }

        /// <summary>
        /// 点击帮助
        /// </summary>
        //------------------------------------------------------------------------------
        private void OnClickHelp(GameObject go)
        {
            m_iUiLogic.OnClickHelp();
        }

        /// <summary>
        /// 点击仓库列表上一页
        /// </summary>
        //------------------------------------------------------------------------------
        private void OnClickLastPage(GameObject go)
        {
            m_iUiLogic.OnClickStorageLastPage();
        }

        /// <summary>
        /// 点击仓库列表下一页
        /// </summary>
        //------------------------------------------------------------------------------
        private void OnClickNextPage(GameObject go)
        {
            m_iUiLogic.OnClickStorageNextPage();
        }

        /// <summary>
        /// 点击会长权限设置装备阶数下拉菜单按键
        /// </summary>
        //------------------------------------------------------------------------------
        private void OnClickEquipRuleIndex( int nIndex)
        {
            // The dropdown index is looked up in exchange_weight_level; an index past the array's
            // end, or a missing array, sends nothing to the logic.
            if (UnionConfigData.GetData().exchange_weight_level != null && UnionConfigData.GetData().exchange_weight_level.Length > nIndex)
            {
                // Example: choosing entry 2 sends the level stored at exchange_weight_level[2];
                // GetEquipRuleIndex does the reverse lookup.
                int nLevel = UnionConfigData.GetData().exchange_weight_level[nIndex];

                m_iUiLogic.OnClickEquipLevel(nLevel);
            }
        }

        /// <summary>
        /// 点击会长权限设置会员下拉菜单按键
        /// </summary>
        //------------------------------------------------------------------------------
        private void OnClickMemberRuleIndex( int nIndex)
        {
            if (UnionConfigData.GetData().exchange_member_level != null && UnionConfigData.GetData().exchange_member_level.Length > nIndex)
            {
                // Same lookup as for the equipment rule, but in exchange_member_level.
                int nLevel = UnionConfigData.GetData().exchange_member_level[nIndex];

                m_iUiLogic.OnClickMemberLevel( nLevel );
            }
        }

        /// <summary>
        /// 点击装备阶数筛选下拉菜单按键
        /// </summary>
        //------------------------------------------------------------------------------
        private void OnClickEquipFilterIndex( int nIndex)
        {
            // Entry 0 is sent as the value 0 itself, with no config lookup.
            if ( nIndex == 0 )
            {
                m_iUiLogic.OnClickEquipLevelFilter( nIndex );
            }
            else if(UnionConfigData.GetData().exchange_weight_level2 != null && UnionConfigData.GetData().exchange_weight_level2.Length > nIndex-1)
            {
                // Entries from 1 on are shifted down by one: dropdown entry 3 sends
                // exchange_weight_level2[2], and an entry past the array's end sends nothing.
                int nLevel = UnionConfigData.GetData().exchange_weight_level2[nIndex - 1];//配置表的数据默认0是全部，1以上才是阶数

                m_iUiLogic.OnClickEquipLevelFilter( nLevel );
            }
        }

        /// <summary>
        /// 点击装备部位筛选下拉菜单按键
        /// </summary>
        //------------------------------------------------------------------------------
        private void OnClickEquipPosFilterIndex(int nIndex)
        {
            if (nIndex == 0)
            {
                m_iUiLogic.OnClickEquipPosFilter(nIndex);
            }
            else if (UnionConfigData.GetData().exchange_weight_level3 != null && UnionConfigData.GetData().exchange_weight_level3.Length > nIndex - 1)
            {
                // Same one-place shift as the level filter: entry 1 sends
                // exchange_weight_level3[0].
                int nLevel = UnionConfigData.GetData().exchange_weight_level3[nIndex - 1];//配置表的数据默认0是全部，1以上才是部位

                m_iUiLogic.OnClickEquipPosFilter(nLevel);
            }
        }
        /// <summary>
        /// 根据兑换配置的等级获得下拉框对应的序号
        /// </summary>
        //------------------------------------------------------------------------------
        private int GetEquipRuleIndex( int nEquipLv)
        {
            // Returns the first position whose value equals the level, so with duplicate values
            // the earliest one wins; a missing array or a level not found returns 0, the same
            // index as the first entry.
            int[] nListLevel = UnionConfigData.GetData().exchange_weight_level;

            if(nListLevel!=null )
            {
                for(int i=0;i<nListLevel.Length;i++)
                {
                    if(nListLevel[i]== nEquipLv)
                    {
                        return i;
                    }
                }
            }

            return 0;
        }

        /// <summary>
        /// 根据兑换配置的等级获得下拉框对应的序号
        /// </summary>
        //------------------------------------------------------------------------------
        private int GetMemberRuleIndex( int nMemberLv)
        {
            // Same lookup over exchange_member_level: first match wins, and 0 is the fallback.
            int[] nListLevel = UnionConfigData.GetData().exchange_member_level;

            if (nListLevel != null)
            {
                for (int i = 0; i < nListLevel.Length; i++)
                {
                    if (nListLevel[i] == nMemberLv)
                    {
                        return i;
                    }
                }
            }

            return 0;
        }

        #endregion

    }
}
