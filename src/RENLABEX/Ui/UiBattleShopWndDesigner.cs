// 文件名（File Name）：        UiBattleShopWndDesigner.cs

using UnityEngine;
using System.Collections.Generic;
using RENLABEX.Game;
using RENLABEX.Data;
using LiteExtra;

namespace RENLABEX.Ui
{
    /// <summary>
    /// Battle shop window: a row of shop-type tabs, a left menu of child types for the chosen tab,
    /// a recycled item list, a detail panel and a currency display. The title and the currency item
    /// id are read from a config array picked by the logic's open type.
    /// </summary>
    public class UiBattleShopWndDesigner : NGUIDesignerBase
    {
        [SerializeField]
        [Tooltip("商城选中物品详细信息")]
        private UiShopItemDetialPanel m_uiShopItemDetialPanel;
        [SerializeField]
        [Tooltip("商城出售的分类")]
        private UITable m_uiShopTitleTable;
        [SerializeField]
        [Tooltip("售卖的物品信息")]
        private RENLABEXListControl m_uiShopItemListControl;
        [SerializeField]
        [Tooltip("左侧分类挂点")]
        private UITable m_uiShopLeftType;
        [SerializeField]
        [Tooltip("当前货币展示")]
        private UiCurrencyPanel m_uiCurrencyPanel;
        [SerializeField]
        [Tooltip("商城名称")]
        private UILabel m_uiTitleLabel;
        [SerializeField]
        [Tooltip("关闭按钮")]
        private GameObject m_objClose;

        /// <summary>
        /// The window's logic cast to UiBattleShopLogic. It is null when UiLogic is another type;
        /// then Init subscribes nothing and ShowFinished builds no menu.
        /// </summary>
        private UiBattleShopLogic m_aUiLogic;

        /// <summary>
        /// Spawned tab panels, cleared and rebuilt on every InitMenu call.
        /// </summary>
        private List<UiShopSubTypePanel> m_ltShopBigTypePanel;
        /// <summary>
        /// Spawned left menu panels, rebuilt each time InitLeftMenu runs for a newly chosen tab.
        /// </summary>
        private List<UiShopLeftMenuPanel> m_ltLeftMenuPanel;
        /// <summary>
        /// Entries bound to the list control. SetUpObj reads them by cell index, so this must be
        /// replaced before RefreshCellCount runs.
        /// </summary>
        private List<CShopItemInfoBase> m_ltShopItem;

        /// <summary>
        /// Big type of the current tab, -1 for none. OnSubTypeSelected ignores a tab whose big type
        /// equals this, so clicking another tab of the same big type changes nothing.
        /// </summary>
        private int m_nSelectBigType = -1;
        /// <summary>
        /// Id of the child type whose items are listed. It is set by OnSubTypeSelected or
        /// OnClickLeftMenu and read by InitLeftMenu and RefreshShopList.
        /// </summary>
        private int m_nLeftShopTypeId = -1;
        /// <summary>
        /// Data id of the selected item. SetUpObj re-clicks the cell whose entry has this id.
        /// </summary>
        private int m_nSelectDataId = -1;
        /// <summary>
        /// Set by RefreshShopList the first time it applies the logic's default item. Until then,
        /// OnSubTypeSelected keeps honouring the logic's default left menu.
        /// </summary>
        private bool m_bDefaultSelected = false;

        public override void Init()
        {
            // The two handlers are removed in Release with new delegates of the same target and
            // method, which C# delegate equality matches.
            m_aUiLogic = UiLogic as UiBattleShopLogic;
            if (m_aUiLogic != null) 
            {
                m_aUiLogic.EventShopListUpdate+=new UiBattleShopLogic.DelegateShopListUpdate(OnShopListUpdate);
                m_aUiLogic.EventShopItemUpdate+=new UiBattleShopLogic.DelegateShopItemUpdate(OnBuyItemResult);
                m_aUiLogic.EventRefreshTag+=new UiBattleShopLogic.DelegateRefreshTag(OnRefreshTag);
                m_aUiLogic.MoudlePlay.EventCoinNumChanged+= RefreshCoinChanged;
                m_aUiLogic.MoudlePlay.ItemLogic.EventOnBagUpdate+=new CLogicItem.DelegateUpdateBag(OnBagUpdate);
            }
            // Clicking the close object closes the window through the logic.
            ToolsForUI.AddClickEvent(m_objClose, OnClickClose);
            if (m_uiShopItemListControl != null)
            {
                // The list control asks SetUpObj for a GameObject for each cell index it shows.
                m_uiShopItemListControl.EventSetupObj = SetUpObj;
            }
            if (m_uiCurrencyPanel != null)
            {
                m_uiCurrencyPanel.UiLogic = UiLogic;
                m_uiCurrencyPanel.Init();
                // Shows the count of the currency item for this open type, counted ignoring bind
                // state. GetConfigParaByIndex returns 0 when the config has no entry for this open
                // type.
                int _itemId = GetConfigParaByIndex((int) E_BATTLE_SHOP_CONFIG_TYPE.E_INDEX_ITEM_ID);
                m_uiCurrencyPanel.SetUp(_itemId , CGameMaster.Instance.MoudlePlay.ItemLogic.GetItemCountIgnoreBind(_itemId));
            }
            if (m_uiShopItemDetialPanel != null)
            {
                m_uiShopItemDetialPanel.UiLogic = UiLogic;
                m_uiShopItemDetialPanel.Init();
            }
            if (m_uiShopItemDetialPanel != null)
            {
                // The detail panel stays hidden until OnItemClick shows it.
                CommonDesigner.SetObjectVisable(m_uiShopItemDetialPanel.gameObject, false);
            }
            
            
            base.Init();
        }

        public override void ShowFinished()
        {
            base.ShowFinished();
            if (m_aUiLogic != null) 
            {
                // The title and menu are built on show, not in Init, so both read the logic's open
                // type and menu ids as they are at that point.
                SetLabelText(m_uiTitleLabel , GetConfigParaByIndex((int) E_BATTLE_SHOP_CONFIG_TYPE.E_INDEX_TITLE_NAME));
                InitMenu();
            }
        }

        public override void Release()
        {
          // Clears the selection and the default flag so a reopened window applies the logic's
          // defaults again.
          m_bDefaultSelected = false;
          m_nSelectBigType = -1;
          m_nLeftShopTypeId = -1;
          m_nSelectDataId = -1;

            if (m_aUiLogic != null)
            {
                m_aUiLogic.EventShopListUpdate-=new UiBattleShopLogic.DelegateShopListUpdate(OnShopListUpdate);
                m_aUiLogic.EventShopItemUpdate-=new UiBattleShopLogic.DelegateShopItemUpdate(OnBuyItemResult);
                m_aUiLogic.EventRefreshTag-=new UiBattleShopLogic.DelegateRefreshTag(OnRefreshTag);
                m_aUiLogic.MoudlePlay.EventCoinNumChanged-= RefreshCoinChanged;
                m_aUiLogic.MoudlePlay.ItemLogic.EventOnBagUpdate-=new CLogicItem.DelegateUpdateBag(OnBagUpdate);
                // The spawned tab and left menu panels are returned through the logic only when
                // the logic cast succeeded.
                ToolsForUI.ClearPanelList(ref m_ltShopBigTypePanel, UiLogic);
                ToolsForUI.ClearPanelList(ref m_ltLeftMenuPanel, UiLogic);
            }
            if (m_uiShopItemDetialPanel != null)
            {
                m_uiShopItemDetialPanel.Release();
            }
            if (m_uiShopItemListControl != null)
            {
                // Detaching the setup callback before Release stops the control from calling back
                // into this designer while its cells are released.
                m_uiShopItemListControl.EventSetupObj = null;
                m_uiShopItemListControl.Release(UiLogic);
            }
            if (m_uiCurrencyPanel != null)
            {
                m_uiCurrencyPanel.Release();
            }
            
            
            base.Release();
        }

        /// <summary>
        /// 初始化菜单
        /// </summary>
        private void InitMenu()
        {
            // With no logic, no tab table or no menu ids, the existing tabs are left untouched.
            if (m_aUiLogic == null || m_uiShopTitleTable == null || m_aUiLogic.LtMenuIds == null || m_aUiLogic.LtMenuIds.Count == 0)
            {
                return;
            }
            ToolsForUI.ClearPanelList(ref m_ltShopBigTypePanel, m_aUiLogic);
            // Sets up each spawned tab. The first tab gets Age, the last gets Behind and the rest
            // get Middle. With three menu ids, indexes 0, 1 and 2 get Age, Middle and Behind. With
            // one id, index 0 takes the first branch and gets Age.
            DelegateNGUIDesignerUpdatePanel<UiShopSubTypePanel> delegate_NGUIDesigner_subtype = (UiShopSubTypePanel aPanel, int nIndex) =>
            {
                if (aPanel != null) 
                {
                    aPanel.UiLogic = UiLogic;
                    aPanel.Init();
                    UiShopSubTypePanel.EPosType _type = UiShopSubTypePanel.EPosType.Middle;
                    int _eOpenType = (int)m_aUiLogic.eOpenType;
                    
                    if (nIndex == 0)
                    {
                        _type = UiShopSubTypePanel.EPosType.Age;
                    }
                    else if (nIndex == m_aUiLogic.LtMenuIds.Count - 1)
                    {
                        _type = UiShopSubTypePanel.EPosType.Behind;
                    }
                    else
                    {
                        _type = UiShopSubTypePanel.EPosType.Middle;
                    }
                    aPanel.Setup(_eOpenType, m_aUiLogic.LtMenuIds[nIndex].nShopTypeID, true, _type);
                    aPanel.EventSubTypeSelectWithType = OnSubTypeSelected;
                }
            };
            ToolsForUI.AddPanelList(ref m_ltShopBigTypePanel, UiLogic, m_aUiLogic.LtMenuIds.Count, "Assets/Source_UI/UISource/Source_Prefab/package_ui_RechargeWindow/GoldShopPage_righttogel.prefab", m_uiShopTitleTable.transform, delegate_NGUIDesigner_subtype);
            // Lays out the new tabs after they are added.
            m_uiShopTitleTable.Reposition();
            if (m_ltShopBigTypePanel != null && m_ltShopBigTypePanel.Count > 0)
            {
                //默认选中
                int _defaultSelectIndex = 0;
                // Picks the first tab whose ShopTypeData big type equals the logic's default big
                // type. If no tab matches, or a tab's type is missing from the data, index 0 is
                // used. With tabs of big types 1, 2 and 2 and a default of 2, index 1 is chosen.
                for (int i = 0 , iMax = m_ltShopBigTypePanel.Count; i < iMax; i ++)
                {
                    var _TypeData = AData<ShopTypeData>.Dict;
                    ShopTypeData typeData = null;
                    if (_TypeData.TryGetValue(m_ltShopBigTypePanel[i].m_SubType, out typeData) && typeData.nBigType == m_aUiLogic.nDefaultSelectBigType)
                    {
                        _defaultSelectIndex = i;
                        break;
                    }
                }
                m_ltShopBigTypePanel[_defaultSelectIndex].Select(true);
            }
        }

        /// <summary>
        /// 初始左侧菜单
        /// </summary>
        private void InitLeftMenu(List<int> ltChildShopType)
        {
            // The old left panels are cleared even when the new list is empty or null, so a tab
            // without child types shows no left menu.
            ToolsForUI.ClearPanelList(ref m_ltLeftMenuPanel, UiLogic);
            if (ltChildShopType != null && ltChildShopType.Count > 0)
            {
                DelegateNGUIDesignerUpdatePanel<UiShopLeftMenuPanel> delegate_NGUIDesigner_LeftMenu = (UiShopLeftMenuPanel aPanel, int nIndex) =>
                {
                    if (aPanel != null) 
                    {
                        aPanel.UiLogic = UiLogic;
                        aPanel.Init();
                        // Each panel gets the child type id at its index, in list order.
                        aPanel.Setup(ltChildShopType[nIndex]);
                        aPanel.EventOnClickMenu = OnClickLeftMenu;
                    }
                };
                ToolsForUI.AddPanelList(ref m_ltLeftMenuPanel, UiLogic, ltChildShopType.Count, "Assets/Source_UI/UISource/Source_Prefab/package_ui_RechargeWindow/GoldShopPage_lefttogel.prefab", m_uiShopLeftType.transform, delegate_NGUIDesigner_LeftMenu);
                m_uiShopLeftType.Reposition();

                // Clicks the left panel whose id matches m_nLeftShopTypeId, which the caller sets
                // first. If no panel matches, nothing is auto-selected here.
                if (m_ltLeftMenuPanel != null && m_ltLeftMenuPanel.Count > 0)
                {
                    for (int i = 0 ; i < m_ltLeftMenuPanel.Count; i ++)
                    {
                        if (m_ltLeftMenuPanel[i].nShopTypeMenuId == m_nLeftShopTypeId)
                        {
                            m_ltLeftMenuPanel[i].OnClickMenu(null);
                            break;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// 刷新出售列表
        /// </summary>
        private void RefreshShopList()
        {
            // A null menu info leaves the list and the selection as they were.
            PayShopMenuInfo _payShopMenuInfo = m_aUiLogic.GetMenuInfo(m_nLeftShopTypeId);
            if (_payShopMenuInfo != null)
            {
                // A menu with child types lists only the entries for the current child id. A menu
                // without child types lists its own entries.
                List<CShopItemInfoBase> _ltShopItem = _payShopMenuInfo.LtChildShopType != null ? _payShopMenuInfo.GetLtShopItems(m_nLeftShopTypeId) : _payShopMenuInfo.m_ltShopItems;
                m_ltShopItem = _ltShopItem;
                int index = -1;
                if (m_ltShopItem != null && m_ltShopItem.Count > 0)
                {
                    // By default the first entry is selected. The logic's default item overrides
                    // this once, and only if it appears in this list.
                    m_nSelectDataId = m_ltShopItem[0].nDataId;
                    //判断是否有默认选中物品
                    if (m_aUiLogic.nDefaultSelectItemShopId > 0 && !m_bDefaultSelected)
                    {
                        // The flag is set even if no entry matches, so later lists never re-apply
                        // the default item.
                        m_bDefaultSelected = true;
                        for (int i = 0 ; i < m_ltShopItem.Count; i ++)
                        {
                            if (m_ltShopItem[i].nDataId == m_aUiLogic.nDefaultSelectItemShopId)
                            {
                                m_nSelectDataId = m_aUiLogic.nDefaultSelectItemShopId;
                                index = i;
                                break;
                            }
                        }
                    }
                }
                if (m_uiShopItemListControl != null)
                {
                    // Rebuilding the cells calls SetUpObj for each shown index. An empty or null
                    // list gives zero cells.
                    m_uiShopItemListControl.RefreshCellCount(m_ltShopItem != null ? m_ltShopItem.Count : 0, true , true);
                    // Scrolls only when the default item is past the first cell. For example, a
                    // match at index 4 jumps to cell 4, while index 0 or no match (-1) leaves the
                    // scroll alone.
                    if (index > 0)
                    {
                        m_uiShopItemListControl.GotoIndex(index);
                    }
                }
            }
        }

        /// <summary>
        /// Builds one cell. It returns null when the index is past the list, when no object can be
        /// reused or loaded, or when the object has no UiShopItemPanel.
        /// </summary>
        private GameObject SetUpObj(int nIndex)
        {
            if (m_ltShopItem == null || nIndex >= m_ltShopItem.Count)
            {
                return null;
            }
            // The entry is null when it is not a CShopItemInfo. It is still passed to Setup, but
            // it is never auto-selected.
            CShopItemInfo _shopInfo = m_ltShopItem[nIndex] as CShopItemInfo;
            
            GameObject _objItem = null;
            // Reuses a recycled cell from the control's queue before loading a new prefab instance
            // under the control.
            if (m_uiShopItemListControl.CellQueue.Count > 0)
            {
                _objItem = m_uiShopItemListControl.CellQueue.Dequeue();
            }
            else
            {
                _objItem = UiLogic.AddPanelWithPathAndLoacalData("Assets/Source_UI/UISource/Source_Prefab/package_ui_RechargeWindow/GoldShopPage_itemSelectModel.prefab" , m_uiShopItemListControl.transform);
            }
            if (_objItem == null)
            {
                return null;
            }
            UiShopItemPanel _itemPanel = _objItem.GetComponent<UiShopItemPanel>();
            if (_itemPanel == null)
            {
                // An object without the item panel component is removed rather than returned.
                UiLogic.RemovePanel(_objItem);
                return null;
            }
            _itemPanel.UiLogic = UiLogic;
            _itemPanel.Init();
            _itemPanel.EventToggleClick = OnItemClick;
            _itemPanel.EventIconClick = OnClickItemIcon;
            _itemPanel.Setup(_shopInfo , GetConfigParaByIndex((int) E_BATTLE_SHOP_CONFIG_TYPE.E_INDEX_ITEM_ID));
            // Re-clicks the selected item's toggle, so the selection and detail panel follow it
            // after a refresh or a scroll.
            if (_shopInfo != null && m_nSelectDataId == _shopInfo.nDataId)
            {
                _itemPanel.OnClickToggle(null);
            }
            return _objItem;
        }

        /// <summary>
        /// 刷新标签
        /// </summary>
        private void OnRefreshTag()
        {
            // Rebuilds the tabs from the logic's current menu ids.
            InitMenu();
        }

        /// <summary>
        /// 刷新商品列表
        /// </summary>
        private void OnShopListUpdate()
        {
            // Relists items for the current child type, for example after RequestShopItemsByType
            // returns.
            RefreshShopList();
        }

        /// <summary>
        /// 购买商品
        /// </summary>
        private void OnBuyItemResult()
        {
            // After a purchase, each cell currently in use re-runs its setup. Null entries and
            // cells without the panel component are skipped.
            if (m_uiShopItemListControl != null)
            {
                UiShopItemPanel _itemPanel = null;
                for (int i =0 , iMax = m_uiShopItemListControl.LtUsed.Count; i < iMax; i ++)
                {
                    if (m_uiShopItemListControl.LtUsed[i] != null)
                    {
                        _itemPanel = m_uiShopItemListControl.LtUsed[i].GetComponent<UiShopItemPanel>();
                        if (_itemPanel != null) 
                        {
                            _itemPanel.ReSetup();
                        }
                    }
                }
            }
            if (m_uiShopItemDetialPanel != null)
            {
                // Refreshes the detail panel with the item it already holds, so stock or price
                // changes show without a new click.
                m_uiShopItemDetialPanel.SetUpFromBattleShop(null , m_uiShopItemDetialPanel.ShopItemInfo , OnClickItemIcon , (int)m_aUiLogic.eOpenType ,  GetConfigParaByIndex((int) E_BATTLE_SHOP_CONFIG_TYPE.E_INDEX_ITEM_ID));
            }
        }

        /// <summary>
        /// 刷新货币
        /// </summary>
        private void RefreshCoinChanged(E_CoinType eCoinType, int nOldNum, int nNowNum)
        {
            if (m_uiCurrencyPanel != null)
            {
                // The event's coin type and numbers are not used. The count of the config currency
                // item is re-read instead.
                m_uiCurrencyPanel.UpdateCurrency(CGameMaster.Instance.MoudlePlay.ItemLogic.GetItemCountIgnoreBind(GetConfigParaByIndex((int) E_BATTLE_SHOP_CONFIG_TYPE.E_INDEX_ITEM_ID)));
            }
        }

        private void OnBagUpdate(CBagInfo bagInfo, E_BagUpdateType eType)
        {
            if (m_uiCurrencyPanel != null)
            {
                // A bag change can alter the currency item's count, so it is re-read the same way
                // as for coin changes.
                m_uiCurrencyPanel.UpdateCurrency(CGameMaster.Instance.MoudlePlay.ItemLogic.GetItemCountIgnoreBind(GetConfigParaByIndex((int)E_BATTLE_SHOP_CONFIG_TYPE.E_INDEX_ITEM_ID)));
            }
        }

        /// <summary>
        /// 大类被选中
        /// </summary>
        private void OnSubTypeSelected(int _nType , int _nShopTypeId)
        {
            var _TypeData = AData<ShopTypeData>.Dict;
            ShopTypeData typeData = null;
            // Reacts only to shop type ids found in ShopTypeData whose big type differs from the
            // current one.
            if (_TypeData.TryGetValue(_nShopTypeId , out typeData) && typeData.nBigType != m_nSelectBigType)
            {
                m_nSelectBigType = typeData.nBigType;
                PayShopMenuInfo _payInfo = m_aUiLogic.GetMenuInfo(_nShopTypeId); 
                if (_payInfo != null)
                {
                    // On the first selection of the default's big type the requested default left
                    // menu wins; other tabs and later selections take a child type's default, else
                    // the tab itself.
                    if (m_aUiLogic.nDefaultSelectLeftTypeId > 0 && !m_bDefaultSelected && typeData.nBigType == m_aUiLogic.nDefaultSelectBigType) 
                    {
                        m_nLeftShopTypeId = m_aUiLogic.nDefaultSelectLeftTypeId;
                    }
                    else
                    {
                        // With child types, the child default is used when it is positive,
                        // otherwise the tab's own id. For example, a child default of 12 gives 12,
                        // and 0 gives _nShopTypeId. A tab without child types always uses its own
                        // id.
                        m_nLeftShopTypeId = _payInfo.LtChildShopType != null ? (_payInfo.GetDefaultSelectChildType() > 0 ? _payInfo.GetDefaultSelectChildType() : _nShopTypeId) : _nShopTypeId;
                    }
                    
                  // The left menu is built, and its matching panel auto-clicked, before items are
                  // requested for the tab. Once the request completes, EventShopListUpdate lists
                  // the items again.
                  InitLeftMenu(_payInfo.LtChildShopType);
                    if (m_aUiLogic != null)
                    {
                        m_aUiLogic.RequestShopItemsByType(_nShopTypeId);
                    }
                }
            }
        }

        /// <summary>
        /// 小类被选中
        /// </summary>
        private void OnClickLeftMenu(int _nShopTypeId)
        {
            // Switches the listed child type and relists at once, without a new request.
            m_nLeftShopTypeId = _nShopTypeId;
            RefreshShopList();
        }

        /// <summary>
        /// 物品被点击
        /// </summary>
        private void OnItemClick(CShopItemInfoBase aShopItemInfo)
        {
            // Records the selection, so SetUpObj re-selects this entry when cells are rebuilt.
            m_nSelectDataId = aShopItemInfo.nDataId;
            if (m_uiShopItemDetialPanel != null)
            {
                CommonDesigner.SetObjectVisable(m_uiShopItemDetialPanel.gameObject, true);
                m_uiShopItemDetialPanel.UiLogic = UiLogic;
                // Init runs on every click before the detail panel is set up for the clicked item.
                m_uiShopItemDetialPanel.Init();
                m_uiShopItemDetialPanel.SetUpFromBattleShop(null , aShopItemInfo as CShopItemInfo , OnClickItemIcon ,(int)m_aUiLogic.eOpenType , GetConfigParaByIndex((int) E_BATTLE_SHOP_CONFIG_TYPE.E_INDEX_ITEM_ID));
            }
        }

        /// <summary>
        /// 物品图标被点击
        /// </summary>
        private void OnClickItemIcon(CShopItemInfoBase aShopItemInfo)
        {
            if (m_aUiLogic != null && aShopItemInfo.aItemData != null)
            {
                // Passes the item data id to the logic. Entries without item data do nothing.
                m_aUiLogic.OpenShowFashionLogic(aShopItemInfo.aItemData.iId);
            }
        }

        /// <summary>
        /// 关闭
        /// </summary>
        private void OnClickClose(GameObject go)
        {
            UiLogic.Close();
        }

        /// <summary>
        /// 获取战场商店配置参数
        /// </summary>
        private int GetConfigParaByIndex(int index)
        {
            // Returns entry index of the int array stored under the logic's open type. It returns
            // 0 when the config, the dictionary or the key is missing, or when the index is not
            // below the array length. For example, with an array of length 2, index 2 returns 0.
            if (NewUnionWarConfigData.GetData() != null && NewUnionWarConfigData.GetData().dicBattleShopConfig != null)
            {
                int[] _aConfig = null;
                if (NewUnionWarConfigData.GetData().dicBattleShopConfig.TryGetValue((int) m_aUiLogic.eOpenType , out _aConfig)&& _aConfig.Length > index)
                {
                    return _aConfig[index];
                }
            }
            return 0;
        }
    }
}
