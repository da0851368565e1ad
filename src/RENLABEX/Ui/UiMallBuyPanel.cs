/*
 * Drives the mall purchase screen, which has a sub-type toggle list, a grid of item panels and a
 * shared item detail panel. Init takes the mall logic, loads the detail panel under
 * m_traMallInfoPosition and subscribes to item updates, so Init must run before Setup. Setup
 * remembers the buy type, rebuilds the toggles from dicMallMenuList and clicks the one at the
 * remembered TypeIndex/SubTypeIndex. Selecting a sub-type asks the logic to request items, and
 * RefreshSelectMallItems rebuilds the grid from GetMallItemsByType and selects ItemIndex. Clicking
 * an item shows it in the detail panel, and Release undoes the subscription and frees all panels.
 */
using UnityEngine;
using RENLABEX.Game;

namespace RENLABEX.Ui
{
	/// <summary>
	/// 展示了物品类型，同类物品列表 和 物品详情 的商城购买界面，带商城公用部分
	/// </summary>
	public class UiMallBuyPanel : UiItemCommonPanelBase
	{
        /// <summary>
        /// Parent table for the sub-type toggle panels; if it is not assigned, Setup stores the
        /// type but builds no toggles and requests nothing.
        /// </summary>
        public UITable m_aTable;
		
		[Tooltip("【物品列表】<UiTable>")]
		public UITable m_uiTableItems;
		
		[Tooltip("【物品列表】<UiScrollView>")]
		public UIScrollView m_uiScrollViewItems;

		/// <summary>
		/// Scroll view around the sub-type list, reset to the top after the toggles are rebuilt.
		/// </summary>
		public UIScrollView m_uiScrollViewItemList;

        /// <summary>
        /// Parent for the detail prefab; when null, no detail panel is created and the detail calls
        /// below do nothing.
        /// </summary>
        public Transform m_traMallInfoPosition;
		
        //上一次请求的类型，用来判断是否需要及时刷新商城数据
        private EMallBuyType m_eLastType;

        /// <summary>
        /// Read-only view of the buy type that Refresh and sub-type selection reuse.
        /// </summary>
        public EMallBuyType ELastType
        {
            get { return m_eLastType; }
        }

        #region field

        //商城的逻辑
        private UiMallLogic m_aUiMallLogic;
		
		/// <summary>
		/// Toggle panels rebuilt on every Setup; the logic owns their game objects, so they are
		/// cleared through ClearPanelList.
		/// </summary>
		private System.Collections.Generic.List<UiShopSubTypePanel> m_ltMultiLists = new System.Collections.Generic.List<UiShopSubTypePanel>();
		
		/// <summary>
		/// Null until the first RefreshSelectMallItems; it is passed by ref to the ToolsForUI
		/// helpers, which build or clear it.
		/// </summary>
		private System.Collections.Generic.List<UiMallItemPanel>	m_ltShopItems;

        private UiMallItemDetialPanel m_aUiMallItemDetialPanel;

        #endregion

        public override void Init()
        {
            base.Init();
            // The 'as' cast yields null if UiLogic is some other type; Setup and Release both
            // check this field before using it.
            m_aUiMallLogic = UiLogic as UiMallLogic;

            //产生商城下方信息界面
            SetupMallBuy();
            // This subscription is undone in Release, so a released panel stops receiving item
            // updates.
            m_aUiMallLogic.EventShopItemUpdate += OnMallItemUpdate;
        }

        public override void Release()
        {
            // The panel cleanup below goes through the logic, so without it none of these panels
            // are released.
            if (m_aUiMallLogic != null)
            {
                m_aUiMallLogic.EventShopItemUpdate -= OnMallItemUpdate;
                ReleaseItemList();
                if (m_ltMultiLists != null)
                {
                    ToolsForUI.ClearPanelList<UiShopSubTypePanel>(ref m_ltMultiLists, m_aUiMallLogic);
                }
                if (m_aUiMallItemDetialPanel != null)
                {
                    m_aUiMallItemDetialPanel.Release();
                    m_aUiMallLogic.RemovePanel(m_aUiMallItemDetialPanel.gameObject);
                    m_aUiMallItemDetialPanel = null;
                }
            }
            // The logic is dropped before base.Release so later Setup calls return early.
            m_aUiMallLogic = null;
            base.Release();

        }
		
		
		/// <summary>
		/// 显示物品列表
		/// </summary>
        /// <param name="eMallBuyType">类型</param>
        public void Setup(EMallBuyType eMallBuyType)
		{
			if(m_aUiMallLogic == null)
			{
				return;
			}

			// The type is stored first because the sub-type callback reads m_eLastType when it
			// builds the request.
			m_eLastType = eMallBuyType;
			RereshSubTypeAndRequestMallItem();
		}

        /// <summary>
        /// 刷新关于商品数量的文字显示内容
        /// </summary>
        public void RefreshBuyLimitText()
        {
            if (this.m_ltShopItems != null)
            {
                for (int i = 0; i < this.m_ltShopItems.Count; i++)
                {
                    if (this.m_ltShopItems[i] != null)
                    {
                        this.m_ltShopItems[i].RefreshBuyLimitText();
                    }
                }
            }
        }
		/// <summary>
		/// 设置购买类型
		/// </summary>
        public void SetupBuyType(EMallBuyType eMallBuyType)
		{
            // Only stores the type; nothing is rebuilt until Setup, Refresh or a sub-type
            // selection runs.
            m_eLastType = eMallBuyType;
		}
        /// <summary>
        /// 刷新列表并且请求刷新最近的一次缓存的数据
        /// </summary>
        private void RereshSubTypeAndRequestMallItem()
        {
			// Unity's bool conversion is also false for a destroyed table.
			if (m_aTable)
			{
                //add 处理长度
                int length = 0;
                bool enable = false;
                int count = 0;

				ToolsForUI.ClearPanelList<UiShopSubTypePanel>(ref m_ltMultiLists, m_aUiMallLogic);
				m_ltMultiLists = new System.Collections.Generic.List<UiShopSubTypePanel>();
                // Dictionary enumeration order sets both the order of the toggles and the flat
                // index counted below.
                foreach (var item in m_aUiMallLogic.dicMallMenuList)
				{
					UiShopTypeListHelper.SetSubTypeList(m_ltMultiLists, item, m_aUiMallLogic, m_aTable.transform, OnSubTypeSelected);

                    //add 处理长度
                    if (!enable)
                    {
                        // Counting stops at the selected menu, and later menus no longer add to
                        // length.
                        if (count == m_aUiMallLogic.TypeIndex)
                        {
                            length += m_aUiMallLogic.SubTypeIndex;
                            enable = true;
                        }
                        else
                        {
                            length += item.Value.Count;
                        }
                    }
                    ++count;
				}
				
				m_aTable.Reposition();
				
				if (m_uiScrollViewItemList != null)
                {
					m_uiScrollViewItemList.ResetPosition ();
				}
                //add 处理长度
                if (m_ltMultiLists.Count > length)
				{
					// Clicking the toggle at that flat index re-selects the remembered sub-type.
					m_ltMultiLists[length].OnClickToggle ();
				}
			}
        }

        //加载出货界面，初始化获取一次
        private void SetupMallBuy()
        {
            if (m_traMallInfoPosition != null && m_aUiMallLogic != null)
            {
                // The panel is added through the logic, so Release can remove its game object with
                // RemovePanel.
                GameObject aGOMallBuy = m_aUiMallLogic.AddPanelWithPathAndLoacalData(
                    "Assets/Source_UI/UISource/Source_Prefab/package_ui_CofCWindow/CofCWindow_itemDetailModel.prefab", m_traMallInfoPosition
                    );
                if (aGOMallBuy == null)
                {
                    return;
                }
                m_aUiMallItemDetialPanel = aGOMallBuy.GetComponent<UiMallItemDetialPanel>();
                if (m_aUiMallItemDetialPanel != null)
                {
                    m_aUiMallItemDetialPanel.UiLogic = UiLogic;
                    m_aUiMallItemDetialPanel.Init(true);
                }
            }
        }

        /// <summary>
        /// 获得具体的物品信息显示区域，用来当作独立的窗口使用
        /// </summary>
        public UIPanel GetMallBuyPanel()
        {
            // Returns null when the detail prefab was never loaded.
            if (m_aUiMallItemDetialPanel != null)
            {
                return m_aUiMallItemDetialPanel.GetMallDetailPanel();
            }
            return null;
        }

        /// <summary>
        /// 刷新物品列表
        /// </summary>
        public void Refresh()
        {
            Setup(m_eLastType);
        }


        /// <summary>
        /// 刷新购买界面的购买信息
        /// </summary>
        public void RefreshDetial()
        {
            // Re-applies data to the current item panels without rebuilding them, then refreshes
            // the detail view.
            if (m_ltShopItems != null)
            {
                UiMallItemPanel aPanel = null;
                for (int i = 0; i < m_ltShopItems.Count; i++)
                {
                    aPanel = m_ltShopItems[i];
                    if (aPanel != null)
                    {
                        aPanel.ReSetup();
                    }
                }
            }
            if (m_aUiMallItemDetialPanel != null)
            {
                m_aUiMallItemDetialPanel.Refresh();
            }
        }

        /// <summary>
        /// An index that is too large leaves every item unselected.
        /// </summary>
        private void SelectOneItem(int nIdx)
        {
            if (m_ltShopItems != null)
            {
                if (m_ltShopItems.Count > nIdx)
                {
                    m_ltShopItems[nIdx].Set(true);
                }
            }
        }

        private void OnSubTypeSelected(int _nType, int _SubType)
        {
            // The enum is passed as an int, together with the clicked type and sub-type.
            SetupItemList((int)m_eLastType, _nType, _SubType);
        }

        private void SetupItemList(int _BuyType, int _nType, int _SubType)
        {
            // This only sends the request and shows nothing; the grid is rebuilt in
            // RefreshSelectMallItems.
            m_aUiMallLogic.RequestMallItemsByType(_BuyType, _nType, _SubType);
        }

        /// <summary>
        /// 刷新指定主类型和子类型对应的物品数据
        /// </summary>
        public void RefreshSelectMallItems(int _BuyType, int _nType, int _nSubType)
        {
            // The old item panels are released first so repeated calls do not add items on top of
            // the old ones.
            ReleaseItemList();

            var ltMallItemInfos = m_aUiMallLogic.GetMallItemsByType(_BuyType, _nType, _nSubType);

            if (ltMallItemInfos != null)
            {
                // Called once for each new panel; nIndex picks the matching entry from the
                // captured list.
                NGUIDesignerBase.DelegateNGUIDesignerUpdatePanel<UiMallItemPanel> updatePanel = (aPanel, nIndex) =>
                {
                    if (aPanel != null)
                    {
                        aPanel.UiLogic = UiLogic;
                        aPanel.Init();
                        aPanel.EventOnItemClick = OnItemClick;
                        // 'as' passes null for any entry that is not a CMallItemInfo.
                        aPanel.Setup(ltMallItemInfos[nIndex] as CMallItemInfo);
                    }
                };
                ToolsForUI.AddPanelList<UiMallItemPanel>(ref m_ltShopItems, UiLogic, ltMallItemInfos.Count, "Assets/Source_UI/UISource/Source_Prefab/package_ui_CofCWindow/CofCWindow_itemSelectModel.prefab", m_uiTableItems.transform, updatePanel);
                if (m_uiTableItems != null)
                {
                    m_uiTableItems.Reposition();
                }
                if (m_uiScrollViewItems != null)
                {
                    m_uiScrollViewItems.ResetPosition();
                }
            }
            // Runs even when no items came back, so the stored ItemIndex is re-selected whenever
            // the list has enough entries.
            SelectOneItem(m_aUiMallLogic.ItemIndex);
        }

        private void ReleaseItemList()
        {
            // Each panel is released before ClearPanelList drops it.
            NGUIDesignerBase.DelegateNGUIDesignerUpdatePanel<UiMallItemPanel> updatePanel = (aPanel, nIndex) =>
                {
                    if (aPanel != null)
                    {
                        aPanel.Release();
                    }
                };
            ToolsForUI.ClearPanelList<UiMallItemPanel>(ref m_ltShopItems, UiLogic, updatePanel);
        }

        private void OnItemRelease(UiMallItemPanel aPanel, int nIndex)
        {
            if (aPanel != null)
            {
                aPanel.Release();
            }
        }
        /// <summary>
        /// The detail panel is re-initialised on every click before it is filled with the clicked
        /// item.
        /// </summary>
        private void OnItemClick(CMallItemInfo aMallItemInfo)
        {
            if (m_aUiMallItemDetialPanel != null && aMallItemInfo != null)
            {
                m_aUiMallItemDetialPanel.UiLogic = UiLogic;
                m_aUiMallItemDetialPanel.Init();
                m_aUiMallItemDetialPanel.SetupMall(aMallItemInfo, null);
            }
        }

        //商城商品更新
        private void OnMallItemUpdate()
        {
            if (m_ltShopItems != null)
            {
                for (int i = 0; i < m_ltShopItems.Count; i++)
                {
                    m_ltShopItems[i].ReSetup();
                }
            }
        }
    }
}
