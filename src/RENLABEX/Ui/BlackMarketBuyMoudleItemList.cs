/*
 * Shows the item list of the black-market buy view. UpdateUi copies the caller's items into its
 * own list, filtered by market type, and resizes a pool of goods panels to that count. It then
 * auto-selects the first panel, sets the sub-type title and shows an empty label when nothing
 * passed the filter. Clicks are reported through EventSelectGoods, and Realease returns the panels
 * and clears the list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace RENLABEX.Ui
{
    [Serializable]
    public class BlackMarketBuyMoudleItemList : BlackMarketMoudleBase
    {
        [SerializeField]
        [Tooltip("类型名称")]
        UILabel m_aTypeName;

        [SerializeField]
        [Tooltip("商品列表")]
        UITable m_aGoodsTable;

        [SerializeField]
        [Tooltip("没有商品标签")]
        public Transform m_trsNoGoods;

        [SerializeField]
        [Tooltip("列表的scrollview")]
        private UIScrollView m_UIScrollView;

        public delegate void DelegateSelectGoods(UiBlackMarketLogic.CBlackMarketItemInfo aItem);
        public DelegateSelectGoods EventSelectGoods;

        private List<UiBlackMarketGoodsPanel> m_ltBlackMarketGoodsList;
        private List<UiBlackMarketLogic.CBlackMarketItemInfo> m_ltItemInfo;

        /// <summary>
        /// A null list returns at once and leaves the previous panels and items in place.
        /// </summary>
        public void UpdateUi(List<UiBlackMarketLogic.CBlackMarketItemInfo> ltItemInfo, E_BlackMarketType eMarketType = default(E_BlackMarketType))
        {
            if (ltItemInfo == null)
                return;
            
            if (m_ltItemInfo == null)
                m_ltItemInfo = new List<UiBlackMarketLogic.CBlackMarketItemInfo>();
            
            // The items are copied into this class's own list, so later changes to the caller's
            // list don't affect the panels.
            m_ltItemInfo.Clear();
            for(int i=0; i<ltItemInfo.Count; ++i)
            {
                // OrginChangeMarket keeps only items with IsDisplay false, and BlackMarket keeps
                // only items with IsDisplay true. Any other market type keeps nothing, so the list
                // ends up empty.
                if(eMarketType == E_BlackMarketType.OrginChangeMarket)
                {
                    if(!ltItemInfo[i].IsDisplay)
                    {
                        m_ltItemInfo.Add(ltItemInfo[i]);
                    }
                }
                else if(eMarketType == E_BlackMarketType.BlackMarket)
                {
                    if(ltItemInfo[i].IsDisplay)
                    {
                        m_ltItemInfo.Add(ltItemInfo[i]);
                    }
                }
            }
            if (m_aGoodsTable != null && m_ltItemInfo != null)
            {
                // The panel count follows the filtered list, and UpdateCells indexes that same
                // list.
                ToolsForUI.AddPanelList(ref m_ltBlackMarketGoodsList, m_iLogic, m_ltItemInfo.Count
                                        , "Assets/Source_UI/UISource/Source_Prefab/package_ui_BlackMarketWindow/BlackMarketWindow_ItomListModel.prefab"
                                        , m_aGoodsTable.transform, UpdateCells);
                m_aGoodsTable.Reposition();
            }
            if (m_UIScrollView != null)
            {
                m_UIScrollView.ResetPosition();
            }
            // Selecting the first panel after the rebuild raises OnSelectIt and so
            // EventSelectGoods. How DirectSelectMe reaches the callback is not traced here.
            if (m_ltBlackMarketGoodsList != null && m_ltBlackMarketGoodsList.Count > 0)
            {
                m_ltBlackMarketGoodsList[0].DirectSelectMe();
            }
            // The title is only set for the Immortal type; other types keep their previous text.
            // It assumes m_iLogic is set, as it is read without a check.
            if (m_iLogic.CurrentType.m_eBlackType == UiBlackMarketLogic.EBlackMarketType.Immortal && m_aTypeName)
            {
                m_aTypeName.text= RENLABEX.Data.ItemSortData.GetSubTypeName((int)m_iLogic.CurrentType.m_eItemType, m_iLogic.CurrSubType);
            }
            if (m_trsNoGoods)
            {
                m_trsNoGoods.gameObject.SetActive((m_ltItemInfo == null || m_ltItemInfo.Count <= 0));
                var label = m_trsNoGoods.gameObject.GetComponentInChildren<UILabel>();
                if(label)
                {
                    label.text = CTools.GetTextByStrID(90090965);
                }
            }
        }

        public void DirectSelect(int nIndex)
        {
            if (m_ltBlackMarketGoodsList != null && m_ltBlackMarketGoodsList.Count > nIndex)
            {
                m_ltBlackMarketGoodsList[nIndex].DirectSelectMe();
            }
        }

        /// <summary>
        /// The fourth argument is false here, unlike the favorites list.
        /// </summary>
        private void UpdateCells(UiBlackMarketGoodsPanel aPanel, int nIndex)
        {
            aPanel.Init(m_ltItemInfo[nIndex], m_iLogic,
                            this.OnSelectIt, false, null, null,m_iLogic.m_eBlackMarketType);
        }

        private void OnSelectIt(UiBlackMarketGoodsPanel aPanel)
        {
            if (EventSelectGoods != null)
            {
                EventSelectGoods(aPanel.m_aItemInfo);
            }
        }

        /// <summary>
        /// Clears the stored item list after returning the panels, so a later DirectSelect finds no
        /// panels until the next UpdateUi.
        /// </summary>
        public override void Realease()
        {
            ToolsForUI.ClearPanelList(ref m_ltBlackMarketGoodsList, m_iLogic, OnReleasePanel);
            if (m_ltItemInfo != null)
            {
                m_ltItemInfo.Clear();
            }
            base.Realease();
        }

        private void OnReleasePanel(UiBlackMarketGoodsPanel aPanel, int nIndex)
        {
            aPanel.Release();
        }
    }
}
