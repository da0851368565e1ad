/*
 * Shows the items the player has listed for sale, a count against the listing limit and an
 * empty-state marker. Init refreshes the logic's sell list, builds the panels and subscribes
 * UpdateGoodList to EventMySellItemFresh, so later refreshes rebuild the view. Selecting a panel
 * opens the resell view for its item, and a panel whose sale time runs out triggers a refresh and
 * a rebuild. Realease unsubscribes and clears the panels.
 */
using RENLABEX.Data;
using RENLABEX.Game;
using LiteExtra;
using System;
using System.Collections.Generic;
using UnityEngine;

namespace RENLABEX.Ui
{
    [Serializable]
    public class BlackMarketSellMoudleMySell : BlackMarketMoudleBase
    {
        [SerializeField]
        [Tooltip("没有商品的标签")]
        private Transform m_trsNoGoods;
        [SerializeField]
        [Tooltip("商品列表")]
        private UITable m_aGoods;
        [SerializeField]
        [Tooltip("滚动列表")]
        private UIScrollView m_aScrollGood;
        [SerializeField]
        [Tooltip("出售数量")]
        private UILabel m_aSaleCountLabel;
        /// <summary>
        /// Pooled goods panels, one per entry of m_iLogic.MySellItemList.
        /// </summary>
        private List<UiBlackMarketGoodsPanel> m_ltMyList = null;

        /// <summary>
        /// Last item chosen for resell. UpdateGoodList clears it once the sell list no longer
        /// contains it.
        /// </summary>
        private UiBlackMarketLogic.CBlackMarketItemInfo m_aItemInfo;

        public override void Init(UiBlackMarketLogic iLogic, E_BlackMarketType eMarketType = E_BlackMarketType.Taobao)
        {
            base.Init(iLogic, E_BlackMarketType.Taobao);
            if (iLogic != null)
            {
                m_aItemInfo = null;
                m_iLogic.FreshMySellList();
                UpdateGoodList();
                
                if (m_aScrollGood != null)
                {
                    m_aScrollGood.ResetPosition();
                }
                AddCallBack();
                SetRedPointState();
            }
        }

        /// <summary>
        /// Opening the sell view clears the sell red point if it is set.
        /// </summary>
        private void SetRedPointState()
        {
            if (m_iLogic.MoudlePlay.LogicRedPoint.CheckRedPointState(RedPointFunctionType.eBlackMarketSell))
            {
                m_iLogic.MoudlePlay.LogicRedPoint.ChangeRedPointState(RedPointFunctionType.eBlackMarketSell, false, false);
            }
        }

        private void AddCallBack()
        {
            if (m_iLogic != null)
            {
                // Removing first keeps a single subscription when Init repeats.
                RemoveCallBack();
                m_iLogic.EventMySellItemFresh += UpdateGoodList;
            }
        }

        private void RemoveCallBack()
        {
            m_iLogic.EventMySellItemFresh -= UpdateGoodList;
        }

        private void OnClickTakeOff(GameObject go)
        {
        }

        private void UpdateGoodList()
        {
            if (m_iLogic == null)
            {
                return;
            }
            if (m_aGoods)
            {
                if (m_iLogic.MySellItemList != null)
                {
                    // The panel count follows MySellItemList, and a null list clears all panels
                    // instead.
                    ToolsForUI.AddPanelList<UiBlackMarketGoodsPanel>(ref m_ltMyList, m_iLogic, m_iLogic.MySellItemList.Count,
                        "Assets/Source_UI/UISource/Source_Prefab/package_ui_BlackMarketWindow/BlackMarketWindow_ItomListModel.prefab", m_aGoods.transform, new NGUIDesignerBase.DelegateNGUIDesignerUpdatePanel<UiBlackMarketGoodsPanel>(UpdateCells));
                }
                else
                {
                    ToolsForUI.ClearPanelList(ref m_ltMyList, m_iLogic);
                }
                m_aGoods.Reposition();
            }
            if (m_trsNoGoods)
            {
                m_trsNoGoods.gameObject.SetActive(!(m_iLogic.MySellItemList != null && m_iLogic.MySellItemList.Count > 0));
            }
            if (m_aSaleCountLabel)
            {
                // The text is formatted with the listed count and MaxSellCount.
                m_aSaleCountLabel.text = string.Format(CTools.GetTextByStrID(90090407), m_iLogic.MySellItemList != null ? m_iLogic.MySellItemList.Count : 0, m_iLogic.MaxSellCount);
            }
            if (m_aItemInfo != null && m_iLogic.MySellItemList != null && !m_iLogic.MySellItemList.Contains(m_aItemInfo))
            {
                m_aItemInfo = null;
            }
            if (m_aScrollGood && m_aGoods && m_aScrollGood.panel)
            {
                // When the content is shorter than the view, for example panel height 600 and
                // content height 400, the scroll snaps back. Otherwise UpdatePosition keeps the
                // current offset.
                if (m_aScrollGood.panel.height > NGUIMath.CalculateRelativeWidgetBounds(m_aGoods.transform).size.y)
                {
                    m_aScrollGood.ResetPosition();
                }
                else
                {
                    m_aScrollGood.UpdatePosition();
                }
            }
        }

        private void UpdateCells(UiBlackMarketGoodsPanel aPanel, int nIndex)
        {
            // Panels here are not in favorite mode and get no display-end handler. They call
            // OnItemTimeUpFresh when their sale time runs out.
            aPanel.Init(m_iLogic.MySellItemList[nIndex], m_iLogic, SelectGood, false, OnItemTimeUpFresh, null, m_iLogic.m_eBlackMarketType);
        }

        private void OnItemTimeUpFresh()
        {
            m_iLogic.FreshMySellList();
            UpdateGoodList();
        }

        private void SelectGood(UiBlackMarketGoodsPanel aPanel)
        {
            m_aItemInfo = aPanel.m_aItemInfo;
            m_iLogic.OpenBlackMarketReSell(aPanel.m_aItemInfo);
            // Resetting the toggle lets the same panel be chosen again, since selection fires only
            // when the toggle switches on.
            aPanel.ResetToggleState();
        }

        public override void Realease()
        {
            // Unsubscribing is skipped when no logic is set; panels are cleared only when built.
            if (m_iLogic != null)
            {
                RemoveCallBack();
            }
            if (m_ltMyList != null && m_iLogic != null)
            {
                ToolsForUI.ClearPanelList<UiBlackMarketGoodsPanel>(ref m_ltMyList, m_iLogic);
            }
            base.Realease();
        }
    }
}
