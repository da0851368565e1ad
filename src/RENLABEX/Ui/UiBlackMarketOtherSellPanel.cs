/*
 * Lists other players' listings of one item model in a paged scroll view. Init stores the item and
 * logic, subscribes to the logic's other-sell event and asks for page 0. Scrolling near the bottom
 * asks for further pages. Each reply is placed into m_ltOtherSells at its page offset, and the
 * goods panels are then rebuilt from that list. Clicking a goods panel opens a comparison view,
 * and Release unhooks the scroll and event callbacks and releases the panels.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using RENLABEX.Game;

namespace RENLABEX.Ui
{
    /// <summary>
    /// 成员拎出的玩家添加的其他出售列表界面
    /// </summary>
    public class UiBlackMarketOtherSellPanel : BomberUiPanel
    {
        /// <summary>
        /// 商品Tabel
        /// </summary>
        [SerializeField]
        [Tooltip("商品Tabel")]
        private UITable m_uiTableOthers = null;

        /// <summary>
        /// 滚动列表
        /// </summary>
        [SerializeField]
        [Tooltip("滚动列表")]
        private UIScrollView m_uiScrollOthers = null;
        /// <summary>
        /// 没有商品标签
        /// </summary>
        [SerializeField]
        [Tooltip("没有商品标签")]
        private Transform m_trsNoGoods;
        /// <summary>
        /// 黑市logic
        /// </summary>
        private UiBlackMarketLogic m_iLogic = null;

        /// <summary>
        /// 该物品所有的商品列表
        /// </summary>
        private List<UiBlackMarketLogic.CBlackMarketItemInfo> m_ltOtherSells;

        /// <summary>
        /// 商品界面列表
        /// </summary>
        private List<UiBlackMarketGoodsPanel> m_ltItemPanelList;

        /// <summary>
        /// 同款物品信息
        /// </summary>
        private CItemBaseInfo m_aItem = null;

        /// <summary>
        /// 当前页面数
        /// </summary>
        private int m_nPage = 0;

        /// <summary>
        /// 是否已经初始化
        /// </summary>
        private bool m_bInit = false;

        private UiItemCompareDiffBackgroundLogic iDiffLogic;

        public override void Init()
        {
            base.Init();
        }

        /// <summary>
        /// 加上透明背景，显示其他人出租信息
        /// </summary>
        public void SetPanel(UIPanel aPanel)
        {
            if (aPanel != null)
            {
                int nPanelDepth = aPanel.depth;
                // A depth of 0 is replaced by 10000, and the scroll view's panel is set three
                // above it: depth 5 gives 8, and depth 0 gives 10003.
                if (nPanelDepth == 0)
                {
                    nPanelDepth = 10000;
                }
                UIPanel aOtherBagUIPanel = null;
                aOtherBagUIPanel = m_uiScrollOthers.GetComponent<UIPanel>();
                if (aOtherBagUIPanel && aPanel)
                {
                    aOtherBagUIPanel.depth = nPanelDepth + 3;
                }
            }
        }

        public UIPanel GetUiPanel()
        {
            if (m_uiScrollOthers != null)
            {
                UIPanel aOtherBagUIPanel = null;
                aOtherBagUIPanel = m_uiScrollOthers.GetComponent<UIPanel>();
                return aOtherBagUIPanel;
            }
            return null;
        }


        public void Init(CItemBaseInfo aItem, UiBlackMarketLogic iLogic)
        {
            Init();
            // Clearing m_bInit makes the first reply after this call reset the scroll position
            // again.
            m_bInit = false;
            m_iLogic = iLogic;
            m_aItem = aItem;
            if (m_uiScrollOthers)
            {
                m_uiScrollOthers.onMomentumMove = OnScrollMove;
                m_uiScrollOthers.ResetPosition();
            }  
            if (m_iLogic != null)
            {
                // Removing before adding keeps a single subscription when Init runs more than once
                // on the same logic.
                m_iLogic.EventOtherSell -= OnOtherSellFresh;
                m_iLogic.EventOtherSell += OnOtherSellFresh;
            }    
            m_nPage = 0;
            m_ltOtherSells = new List<UiBlackMarketLogic.CBlackMarketItemInfo>();
            // The direct call requests page 0 without the scroll checks and leaves m_nPage at 1.
            OnScrollMove(true);
        }

        /// <summary>
        /// 滑动列表协议
        /// </summary>
        void OnScrollMove()
        {
            OnScrollMove(false);
        }

     

        void OnScrollMove(bool bDirect)
        {
            // The && chain is ORed with bDirect as a whole, so a direct call always requests.
            // Otherwise a page is requested only when the scrollbar is at 0.8 or more, fewer than
            // 20 entries are held, and at least m_nPage times 6 entries are held. For example, if
            // page 0 returned 6 entries and m_nPage is 1, then 6 >= 6 and page 1 is requested; had
            // it returned 4, 4 < 6 and no more are asked for. With full pages, 18 entries still
            // pass, so loading stops at 24.
            if(m_uiScrollOthers && 
               m_uiScrollOthers.verticalScrollBar && 
               m_uiScrollOthers.verticalScrollBar.value >= 0.8f&&
               m_ltOtherSells != null &&
               m_ltOtherSells.Count < 20 && 
               m_ltOtherSells.Count >= m_nPage * 6 ||bDirect)
            {
                if(m_iLogic != null && m_aItem != null)
                {
                    // m_nPage++ sends the current page number and then advances it.
                    m_iLogic.GetOthersSell(m_aItem.nModelId, m_nPage++);
                }
            }
        }

        /// <summary>
        /// 商品列表刷新
        /// </summary>
        private void OnOtherSellFresh( int nItemId, List<UiBlackMarketLogic.CBlackMarketItemInfo> ltInfo, int nPage)
        {
            // Replies for any other item model are ignored.
            if (m_aItem == null || nItemId != m_aItem.nModelId)
            {
                return;
            }
            //刷新设置
            if (m_ltOtherSells == null)
            {
                m_ltOtherSells = new List<UiBlackMarketLogic.CBlackMarketItemInfo>();
            }
            int nPageCount = 6;
            int nStart = nPage * nPageCount;
            int nEnd = nPage * nPageCount + ltInfo.Count;
            int nCellIndex = 0;
            for ( nCellIndex = nStart; nCellIndex < nEnd; nCellIndex++)
            {
                // The list is padded with nulls up to each slot, so a page lands at its offset
                // even when earlier pages are absent. For example, page 2 with 3 entries arriving
                // into an empty list leaves slots 0 to 11 null and fills slots 12 to 14.
                while (m_ltOtherSells.Count < nCellIndex + 1)
                {
                    m_ltOtherSells.Add(null);
                }
                m_ltOtherSells[nCellIndex] = ltInfo[nCellIndex - nPage*nPageCount];
            }

            //刷新
            if (m_uiTableOthers)
            {
               // The panel count follows the whole list, null gaps included; UpdateCells leaves
               // the panels for null slots uninitialised.
               ToolsForUI.AddPanelList(ref m_ltItemPanelList,
                                        m_iLogic,
                                        m_ltOtherSells.Count,
                                       "Assets/Source_UI/UISource/Source_Prefab/package_ui_BlackMarketWindow/BlackMarketWindow_ItomListModel.prefab",
                                        m_uiTableOthers.transform, UpdateCells);
               m_uiTableOthers.Reposition();
            }

            if (m_trsNoGoods)
            {
                m_trsNoGoods.gameObject.SetActive(m_ltOtherSells == null||!(m_ltOtherSells.Count > 0));
            }
          
            // Only the first reply after Init resets the scroll position and refreshes the panel.
            // Later replies only update the scrollbars, which keeps the position the user scrolled
            // to.
            if (!m_bInit)
            {
                m_bInit = true;
                if (m_uiScrollOthers)
                {
                    m_uiScrollOthers.ResetPosition();
                    if (m_uiScrollOthers.panel)
                    {
                        m_uiScrollOthers.panel.Refresh();
                    }
                }
            }
            else
            {
              if (m_uiScrollOthers)
                    m_uiScrollOthers.UpdateScrollbars();
            }
        }

        /// <summary>
        /// 刷新cell,这个数据不是一次性提供的，而是一页一页的提供的，所以不能拿nPage刷新，nPage只表示刚刚刷新的是第几页
        /// </summary>
        /// <param name="aPanel"></param>
        /// <param name="nIndex"></param>
        private void UpdateCells(UiBlackMarketGoodsPanel aPanel, int nIndex)
        {     
            // Null slots are padding for pages not yet received.
            if (m_ltOtherSells[nIndex] != null)
            {
                aPanel.Init(m_ltOtherSells[nIndex], m_iLogic, OnClickMe,false);
            }
        }

        /// <summary>
        /// 点中cell的回调
        /// </summary>
        /// <param name="aPanel"></param>
        private void OnClickMe(UiBlackMarketGoodsPanel aPanel)
        {
            // Any comparison view already open is closed first, so this panel holds at most one.
            if(iDiffLogic != null)
            {
                iDiffLogic.Close();
                iDiffLogic = null;
            }
            iDiffLogic = new UiItemCompareDiffBackgroundLogic(m_iLogic.MoudlePlay);
            // The comparison is opened for m_aItem, the item this list was built for.
            iDiffLogic.OpenWithItemInfo(m_aItem, false);
        }

        public override void Release()
        {
            if(iDiffLogic != null)
            {
                iDiffLogic.Close();
                iDiffLogic = null;
            }
            if(m_uiScrollOthers)
            {
                m_uiScrollOthers.onMomentumMove = null;
            }
            m_ltOtherSells = null;
            // Event removal and panel clearing both need m_iLogic, so they run before it is
            // nulled.
            if(m_iLogic != null)
            {
                m_iLogic.EventOtherSell -= OnOtherSellFresh;
                ToolsForUI.ClearPanelList(ref m_ltItemPanelList, m_iLogic, ClearCells);
            }
            m_iLogic = null;
            base.Release();
        }

        void ClearCells(UiBlackMarketGoodsPanel aPanel, int nIndex)
        {
            aPanel.Release();
        }
    }
}
