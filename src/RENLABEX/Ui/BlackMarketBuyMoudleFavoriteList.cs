/*
 * Shows the favorites list of the black-market buy view. UpdateUi keeps the caller's item list and
 * resizes a pool of goods panels to match it. Each panel is filled from the same list by index and
 * reports clicks back through EventSelectGoods. Realease returns the panels through ToolsForUI.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace RENLABEX.Ui
{
    [Serializable]
    public class BlackMarketBuyMoudleFavoriteList : BlackMarketMoudleBase
    {
        [SerializeField]
        [Tooltip("类型名称")]
        UILabel m_aTypeName;

        [SerializeField]
        [Tooltip("商品列表")]
        UITable m_aGoodsTable;

        [SerializeField]
        [Tooltip("没有商品标签")]
        Transform m_trsNoGoods;

        [SerializeField]
        [Tooltip("列表的scrollview")]
        private UIScrollView m_UIScrollView;

        public delegate void DelegateSelectGoods(UiBlackMarketLogic.CBlackMarketItemInfo aItem);
        public DelegateSelectGoods EventSelectGoods;

        private List<UiBlackMarketGoodsPanel> m_ltBlackMarketGoodsList;
        private List<UiBlackMarketLogic.CBlackMarketItemInfo> m_ltItemInfo;

        /// <summary>
        /// The caller's list is kept by reference, so UpdateCells reads it later and the list must
        /// stay unchanged while the panels use it.
        /// </summary>
        public void UpdateUi(List<UiBlackMarketLogic.CBlackMarketItemInfo> ltItemInfo)
        {
            m_ltItemInfo = ltItemInfo;
            if (m_ltItemInfo != null)
            {
                // The panels are only resized when a list is given; with null, the earlier panels
                // stay in place. The table must be assigned here because it is used without a
                // check.
                ToolsForUI.AddPanelList(ref m_ltBlackMarketGoodsList, m_iLogic, ltItemInfo.Count
                                        , "Assets/Source_UI/UISource/Source_Prefab/package_ui_BlackMarketWindow/BlackMarketWindow_ConcernList_model.prefab"
                                        , m_aGoodsTable.transform, UpdateCells);
                m_aGoodsTable.Reposition();
            }
            if (m_UIScrollView != null)
            {
                m_UIScrollView.ResetPosition();
            }
            if (m_aTypeName)
            {
                m_aTypeName.text = CTools.GetTextByStrID(90090402);
            }
            if (m_trsNoGoods)
            {
                // The empty label shows for a null or empty list, and its text is set on every
                // call.
                m_trsNoGoods.gameObject.SetActive((ltItemInfo == null || ltItemInfo.Count <= 0));
                var label = m_trsNoGoods.gameObject.GetComponentInChildren<UILabel>();
                if (label)
                {
                    label.text = CTools.GetTextByStrID(90090966);
                }
            }
        }

        /// <summary>
        /// Only the upper bound is checked; an index at or past the panel count does nothing.
        /// </summary>
        public void DirectSelect(int nIndex)
        {
            if (m_ltBlackMarketGoodsList != null && m_ltBlackMarketGoodsList.Count > nIndex)
            {
                m_ltBlackMarketGoodsList[nIndex].DirectSelectMe();
            }
        }

        /// <summary>
        /// Maps a panel to the item at the same index. The fourth argument is true here, while the
        /// item list passes false.
        /// </summary>
        private void UpdateCells(UiBlackMarketGoodsPanel aPanel, int nIndex)
        {
            aPanel.Init(m_ltItemInfo[nIndex], m_iLogic,
                            this.OnSelectIt, true, null, null, m_iLogic.m_eBlackMarketType);
        }

        private void OnSelectIt(UiBlackMarketGoodsPanel aPanel)
        {
            if (EventSelectGoods != null)
            {
                EventSelectGoods(aPanel.m_aItemInfo);
            }
        }

        /// <summary>
        /// Returns the pooled panels, calling Release on each, before the base cleanup. The stored
        /// item list is not cleared.
        /// </summary>
        public override void Realease()
        {
            ToolsForUI.ClearPanelList(ref m_ltBlackMarketGoodsList, m_iLogic, OnReleasePanel);
            base.Realease();
        }

        private void OnReleasePanel(UiBlackMarketGoodsPanel aPanel, int nIndex)
        {
            aPanel.Release();
        }
    }
}
