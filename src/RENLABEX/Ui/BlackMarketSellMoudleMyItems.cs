/*
 * Lists the player's bag items for the black market's sell flow, with one tab per bag type, and
 * lets a click on an item open the sell board. A tab click or SelectItem goes through an
 * OnSet*BagType handler to OnToggleChange(E_BagType). That method stores the current bag type,
 * fetches and sorts the items, and builds one pooled panel per item; UpdateCells then fills each
 * panel by index from m_ltItemList. Bag-update events rebuild the list only for the bag currently
 * shown. Init must run before the tabs respond, and Realease undoes its subscriptions and click
 * handlers and releases the panels.
 */
using RENLABEX.Data;
using RENLABEX.Game;
using RENLABEX.Ui;
using System;
using System.Collections.Generic;
using UnityEngine;

namespace RENLABEX.Ui
{
    [Serializable]
    public class BlackMarketSellMoudleMyItems : BlackMarketMoudleBase
    {
        [SerializeField]
        [Tooltip("物品计数标签")]
        private UILabel m_aItemCount;
        [SerializeField]
        [Tooltip("物品列表")]
        private UITable m_aItemTable;
        [SerializeField]
        [Tooltip("划动列表")]
        private UIScrollView m_aItemScroll;
        [SerializeField]
        [Tooltip("装备页签")]
        private UIToggle m_aEquipToggle;
        [SerializeField]
        [Tooltip("道具页签")]
        private UIToggle m_aItemToggle;
        [SerializeField]
        [Tooltip("古董页签（剧情背包）")]
        private UIToggle m_uiAntiqueToggle;
        [SerializeField]
        [Tooltip("材料页签（材料页签）")]
        private UIToggle m_uiMaterialToggle;
        [SerializeField]
        [Tooltip("圣灵石页签（坐骑圣灵石）")]
        private UIToggle m_uiSpiritStoneToggle;
        [SerializeField]
        [Tooltip("没有物品时label")]
        private Transform m_traEmpty;

        /// <summary>
        /// Sorted items for the current tab. UpdateCells reads entry nIndex for panel nIndex, so
        /// this list must be assigned before the panels are built.
        /// </summary>
        private List<CItemBaseInfo> m_ltItemList = null;
        /// <summary>
        /// Panels built by ToolsForUI.AddPanelList and released in Realease through OnReleasePanel.
        /// </summary>
        private List<UiBlackMarketBackPackItemPanel> m_ltItemPanelList = null;
        /// <summary>
        /// Tab shown now. Bag-update events are ignored unless their bag type equals this one.
        /// </summary>
        private E_BagType m_eCurBagType = E_BagType.Normal;


        /// <summary>
        /// The eMarketType argument is not used: the base always receives Taobao.
        /// </summary>
        public override void Init(UiBlackMarketLogic iLogic, E_BlackMarketType eMarketType = E_BlackMarketType.Taobao)
        {
            base.Init(iLogic, E_BlackMarketType.Taobao);

            if (m_aEquipToggle)
            {
                ToolsForUI.AddClickEvent(m_aEquipToggle.gameObject, OnSetEquipBagType);
                // Each tab starts inactive. The Normal tab is switched on further down by
                // OnSetNomalBagType.
                m_aEquipToggle.startsActive = false;
            }

            if (m_aItemToggle)
            {
                ToolsForUI.AddClickEvent(m_aItemToggle.gameObject, OnSetNomalBagType);
                m_aItemToggle.startsActive = false;
            }
            if (m_uiAntiqueToggle)
            {
                ToolsForUI.AddClickEvent(m_uiAntiqueToggle.gameObject, OnSetAntiqueBagType);
                m_uiAntiqueToggle.startsActive = false;
            }

            if (m_uiMaterialToggle != null)
            {
                ToolsForUI.AddClickEvent(m_uiMaterialToggle.gameObject, OnSetMaterialBagType);
                m_uiMaterialToggle.startsActive = false;
            }

            if (m_uiSpiritStoneToggle)
            {
                ToolsForUI.AddClickEvent(m_uiSpiritStoneToggle.gameObject, OnSetSpiritStoneBagType);
                m_uiSpiritStoneToggle.startsActive = false;
            }
            
            
            if (iLogic != null)
            {
                // Opening the view always lands on the Normal tab.
                OnSetNomalBagType(null);
                // Removing before adding keeps a single subscription when Init runs more than
                // once.
                m_iLogic.MoudlePlay.ItemLogic.EventOnBagUpdate -= OnToggleChange;
                m_iLogic.MoudlePlay.ItemLogic.EventOnBagUpdate += OnToggleChange;
            }
        }

        public void SelectItem(E_BagType eBagType, string selectItemSpriteId)
        {
            // Each bag type switches to its own tab before the search runs.
            switch (eBagType)
            {
                case E_BagType.Normal:
                    OnSetNomalBagType(null);
                    break;
                case E_BagType.SpiritStone:
                    OnSetSpiritStoneBagType(null);
                    break;
                case E_BagType.Equip:
                    OnSetEquipBagType(null);
                    break;
                case E_BagType.Material:
                    OnSetMaterialBagType(null);
                    break;
                case E_BagType.Antique:
                    OnSetAntiqueBagType(null);
                    break;
            }

            // The first panel whose BSelectMeBtSpriteId returns true ends the search, and with no
            // match nothing is selected. A bag type missing from the switch keeps the current tab,
            // and that tab is searched.
            if (m_ltItemPanelList != null)
            {
                for (int i = 0; i < m_ltItemPanelList.Count; ++i)
                {
                    if (m_ltItemPanelList[i] != null && m_ltItemPanelList[i].BSelectMeBtSpriteId(selectItemSpriteId))
                    {
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Each tab handler first rebuilds the list for its bag type and then turns its own toggle
        /// on. This keeps the toggle in step when the call comes from code with a null GameObject.
        /// </summary>
        private void OnSetEquipBagType(GameObject go)
        {
            OnToggleChange(E_BagType.Equip);
            if (m_aEquipToggle != null)
            {
                m_aEquipToggle.Set(true);
            }
        }

        private void OnSetSpiritStoneBagType(GameObject go)
        {
            OnToggleChange(E_BagType.SpiritStone);
            if (m_uiSpiritStoneToggle != null)
            {
                m_uiSpiritStoneToggle.Set(true);
            }
        }
        private void OnSetNomalBagType(GameObject go)
        {
            OnToggleChange(E_BagType.Normal);
            if (m_aItemToggle != null)
            {
                m_aItemToggle.Set(true);
            }
        }
        private void OnSetAntiqueBagType(GameObject go)
        {
            OnToggleChange(E_BagType.Antique);
            if (m_uiAntiqueToggle != null)
            {
                m_uiAntiqueToggle.Set(true);
            }
        }
        private void OnSetMaterialBagType(GameObject go)
        {
            OnToggleChange(E_BagType.Material);
            if (m_uiMaterialToggle != null)
            {
                m_uiMaterialToggle.Set(true);
            }
        }

        /// <summary>
        /// Bag update handler; it rebuilds the list when the bag that changed is the one shown.
        /// </summary>
        void OnToggleChange(CBagInfo bagInfo, E_BagUpdateType eType)
        {
            // eType is not checked. Any update to the shown bag rebuilds the whole list, and
            // updates to other bags are ignored.
            if (bagInfo != null && (E_BagType)bagInfo.BagType == m_eCurBagType)
            {
                OnToggleChange(m_eCurBagType);
            }
        }

        public override void Realease()
        {
            // Unsubscribing first stops bag updates from rebuilding panels during teardown.
            if (m_iLogic != null && m_iLogic.MoudlePlay != null)
            {
                m_iLogic.MoudlePlay.ItemLogic.EventOnBagUpdate -= OnToggleChange;
            }

            if (m_aEquipToggle)
            {
                // Clearing onClick drops the handlers added in Init, and Set(false) leaves the tab
                // off for the next Init.
                UIEventListener.Get(m_aEquipToggle.gameObject).onClick = null;
                m_aEquipToggle.Set(false);
            }
            if (m_aItemToggle)
            {
                UIEventListener.Get(m_aItemToggle.gameObject).onClick = null;
                m_aItemToggle.Set(false);
            }
            if (m_uiAntiqueToggle)
            {
                UIEventListener.Get(m_uiAntiqueToggle.gameObject).onClick = null;
                m_uiAntiqueToggle.Set(false);
            }
            if (m_uiMaterialToggle)
            {
                UIEventListener.Get(m_uiMaterialToggle.gameObject).onClick = null;
                m_uiMaterialToggle.Set(false);
            }
            if (m_uiSpiritStoneToggle)
            {
                UIEventListener.Get(m_uiSpiritStoneToggle.gameObject).onClick = null;
                m_uiSpiritStoneToggle.Set(false);
            }

            if (m_ltItemPanelList != null && m_iLogic != null)
            {
                // OnReleasePanel is handed each panel so that its Release runs as the list is
                // cleared.
                ToolsForUI.ClearPanelList(ref m_ltItemPanelList, m_iLogic, OnReleasePanel);
                m_iLogic = null;
            }
            base.Realease();
        }

        void OnToggleChange(E_BagType eBagType)
        {
            // Stored first so that the bag-update handler compares against the new tab.
            m_eCurBagType = eBagType;
            CBagInfo bagInfo = m_iLogic.MoudlePlay.ItemLogic.GetBagByType((int)eBagType);
            m_ltItemList = m_iLogic.MoudlePlay.ItemLogic.GetCanBlackMarketSellItems(eBagType);
            // Equipment uses the equip comparer, which looks at sellability and equip weight.
            // Every other bag uses the item comparer, which looks at quality and stack size.
            if (m_ltItemList != null && eBagType == E_BagType.Equip)
            {
                m_ltItemList.Sort(CompareBlackMarketBackPackEquips.Instance);
            }
            else if (m_ltItemList != null)
            {
                // A null list is left unsorted.
                m_ltItemList.Sort(CompareBlackMarketBackPackItems.Instance);
            }

            // The empty label shows for a null list as well as for an empty one.
            ShowEmptyLabel(!(m_ltItemList != null && m_ltItemList.Count > 0));

            if (m_aItemTable && m_ltItemList != null)
            {
                // Builds one panel per item. UpdateCells fills each panel from m_ltItemList by
                // index.
                ToolsForUI.AddPanelList(ref m_ltItemPanelList, m_iLogic, m_ltItemList.Count, "Assets/Source_UI/UISource/Source_Prefab/package_ui_BlackMarketWindow/BlackMarketWindow_MyItom_molde.prefab",
                    m_aItemTable.transform, UpdateCells);
                m_aItemTable.Reposition();
            }

            if (m_aItemScroll)
            {
                // Every rebuild, whether from a tab switch or a bag update, scrolls back to the
                // start.
                m_aItemScroll.ResetPosition();
            }

            if (m_aItemCount)
            {
                // Only the Normal bag shows its capacity. With 12 listed items in a bag of size 60
                // the label reads "[12/60]", while other bags read "[12]".
                if (eBagType == E_BagType.Normal)
                {
                    m_aItemCount.text = string.Format("[{0}/{1}]", m_ltItemList != null ? m_ltItemList.Count : 0, bagInfo.BagSize);
                }
                else
                {
                    m_aItemCount.text = string.Format("[{0}]", m_ltItemList != null ? m_ltItemList.Count : 0);
                }
                
            }
        }

        private void ShowEmptyLabel(bool bIsShow)
        {
            // The empty-state transform is switched on or off; nothing happens when it isn't
            // assigned.
            if (m_traEmpty != null)
            {
                if (bIsShow)
                {
                    m_traEmpty.gameObject.SetActive(true);

                }
                else
                {
                    m_traEmpty.gameObject.SetActive(false);
                }
            }
        }

        /// <summary>
        /// Called by AddPanelList for each panel. nIndex matches the item's position in the sorted
        /// list.
        /// </summary>
        void UpdateCells(UiBlackMarketBackPackItemPanel aPanel, int nIndex)
        {
            aPanel.Init(m_ltItemList[nIndex], OnClickCell);
        }

        void OnClickCell(CItemBaseInfo aItem)
        {
            // A full sell list is checked first. With MaxSellCount 8 and 8 items already listed,
            // the notice shows even for a sellable item. A null sell list skips this check.
            if (m_iLogic.MySellItemList != null && m_iLogic.MySellItemList.Count >= m_iLogic.MaxSellCount)
            {
                m_iLogic.MoudlePlay.ShowNotice(CTools.GetTextByStrID(90090818), 0, true, false);
            }
            else
            {
                // Below the cap, only items that pass CanSellInBlackMarket open the sell board;
                // the others get a notice.
                if (ToolsForUI.CanSellInBlackMarket(aItem))
                {
                    m_iLogic.OpenBlackMarketSellBoard(aItem);
                }
                else
                {
                    m_iLogic.MoudlePlay.ShowNotice(90090426, 0);
                }
            }
            
        }

        void OnReleasePanel(UiBlackMarketBackPackItemPanel aPanel, int nIndex)
        {
            if (aPanel != null)
            {
                aPanel.Release();
            }
        }


        /// <summary>
        /// Orders equipment in this order: sellable before unsellable, unbound before bound, then
        /// auction_type, type descending, subtype descending, equip weight ascending and finally
        /// item id ascending.
        /// </summary>
        public class CompareBlackMarketBackPackEquips : IComparer<CItemBaseInfo>
        {
            public static CompareBlackMarketBackPackEquips Instance = new CompareBlackMarketBackPackEquips();

            public CompareBlackMarketBackPackEquips()
            {
            }

            public int Compare(CItemBaseInfo x, CItemBaseInfo y)
            {
                int iResult = 0;

                // The same reference compares equal without evaluating any keys.
                if (x == y)
                {
                    return 0;
                }

                bool xCanSell = ToolsForUI.CanSellInBlackMarket(x);
                bool yCanSell = ToolsForUI.CanSellInBlackMarket(y);
                if (xCanSell != yCanSell)
                {
                    if (xCanSell)
                    {
                        return -1;
                    }
                    else
                    {
                        return 1;
                    }
                }

                if (x.bIsBind != y.bIsBind)
                {
                    return x.bIsBind ? 1 : -1;
                }


                // For x with 0 and y with 1 the result is 1, so y comes first. For 2 and 3,
                // 2.CompareTo(3) puts x first.
                if (x.aModelData.auction_type != y.aModelData.auction_type)
                {
                    // auction_type 1 is put ahead; other different values are ordered ascending.
                    return x.aModelData.auction_type == 1 ? -1 : (y.aModelData.auction_type == 1 ? 1 : x.aModelData.auction_type.CompareTo(y.aModelData.auction_type));
                }


                // Swapped operands make type sort descending, so type 5 comes before type 3.
                iResult = y.aModelData.type.CompareTo(x.aModelData.type);
                if (iResult != 0)
                {
                    return iResult;
                }

                iResult = y.aModelData.subtype.CompareTo(x.aModelData.subtype);
                if (iResult != 0)
                {
                    return iResult;
                }

                // Weight is compared only when both items have equip data. Otherwise iResult stays
                // 0 from the subtype step and the id decides.
                if (x.aModelData.equip != null && y.aModelData.equip != null)
                {
                    iResult = x.aModelData.equip.weight.CompareTo(y.aModelData.equip.weight);
                }
                if (iResult != 0)
                {
                    return iResult;
                }

                iResult = x.aModelData.iId.CompareTo(y.aModelData.iId);
                if (iResult != 0)
                {
                    return iResult;
                }

                return 0;
            }
        }

        /// <summary>
        /// Uses the equip comparer's order without the sellability step. In place of weight it
        /// compares quality descending, then id, then stack size, with larger stacks first.
        /// </summary>
        public class CompareBlackMarketBackPackItems : IComparer<CItemBaseInfo>
        {
            public static CompareBlackMarketBackPackItems Instance = new CompareBlackMarketBackPackItems();

            public CompareBlackMarketBackPackItems()
            {
            }

            public int Compare(CItemBaseInfo x, CItemBaseInfo y)
            {
                int iResult = 0;
                if (x == y)
                {
                    return 0;
                }
                if (x.bIsBind != y.bIsBind)
                {
                    return x.bIsBind ? 1 : -1;
                }

                if (x.aModelData.auction_type != y.aModelData.auction_type)
                {
                    return x.aModelData.auction_type == 1 ? -1 : (y.aModelData.auction_type == 1 ? 1 : x.aModelData.auction_type.CompareTo(y.aModelData.auction_type));
                }

                iResult = y.aModelData.type.CompareTo(x.aModelData.type);
                if (iResult != 0)
                {
                    return iResult;
                }

                iResult = y.aModelData.subtype.CompareTo(x.aModelData.subtype);
                if (iResult != 0)
                {
                    return iResult;
                }
                iResult = y.aModelData.quality.CompareTo(x.aModelData.quality);
                if (iResult != 0)
                {
                    return iResult;
                }
                iResult = x.aModelData.iId.CompareTo(y.aModelData.iId);
                if (iResult != 0)
                {
                    return iResult;
                }

                // Stack size sorts descending. For x with 5 and y with 20, 20.CompareTo(5) is 1,
                // so the stack of 20 comes first.
                iResult = y.nCount.CompareTo(x.nCount);

                if (iResult != 0)
                {
                    return iResult;
                }
                return 0;
            }
        }
    }
}
