/*
 * Drives the antique trading window, which has a list of dealer cards and a list of trade-history
 * rows. Init subscribes SetUp to the logic's update event and then sends the antique-sell request.
 * Each later update rebuilds both lists from the logic's data and resets the arrow hints. While
 * the dealer list scrolls, OnScrollViewStopEnding shows or hides the left and right arrows from
 * the scrollbar value. Release destroys the spawned panels through the logic and detaches both
 * handlers, undoing what Init set up.
 */
using System.Collections.Generic;
using UnityEngine;
using static RENLABEX.Game.CNpcServiceWindowControl;
using RENLABEX.Game;
using RENLABEX.Data;

namespace RENLABEX.Ui
{
    /// <summary>
    /// NGUI设计
    /// </summary>
    public class UiDealAntiqueDesigner : NGUIDesignerBase
    {
        #region SerializeField

        [SerializeField]
        [Tooltip("NPC售卖信息")]
        UITable m_uiNpcDealTable = null;

        [SerializeField]
        [Tooltip("交易详情信息")]
        UITable m_uiDealDetails = null;

        [SerializeField]
        [Tooltip("NPC售卖信息")]
        UIScrollView m_uiNpcDealScrollview = null;

        [SerializeField]
        [Tooltip("交易详情信息")]
        UIScrollView m_uiDealDetailsScrollview = null;

        [SerializeField]
        [Tooltip("左边箭头")]
        Transform m_traLeftArrow = null;

        [SerializeField]
        [Tooltip("右边箭头")]
        Transform m_traRightArrow = null;

        [SerializeField]
        [Tooltip("scrollBar")]
        UIScrollBar m_uiScrollView = null;
        #endregion

        #region Private
        /// <summary>
        /// Dealer cards spawned by SetUp, one per deal entry whose prefab loaded and carries the
        /// component; its count drives the four-card arrow threshold while scrolling.
        /// </summary>
        List<UiDealAntiqueNpcPanel> m_ltpcDealObj;

        /// <summary>
        /// History row GameObjects spawned by SetUp, kept even when the row lacks its component so
        /// that Release still removes them.
        /// </summary>
        List<GameObject> m_ltSellRecordObj;
        #endregion

        #region Private

        /// <summary>
        /// Set in Init by casting UiLogic; if the cast yields null, no event is subscribed, no
        /// request is sent and Release clears nothing.
        /// </summary>
        UiDealAntiqueLogic m_iUiLogic;
        #endregion
        /// <summary>
        /// 初始化函数,在Awake()调用
        /// </summary>
        public override void Init()
        {
            m_iUiLogic = UiLogic as UiDealAntiqueLogic;
            if (null != m_iUiLogic)
            {
                // The handler is attached before the request is sent, so an update raised in
                // response to it already reaches SetUp.
                m_iUiLogic.EventUpdateDesigner += SetUp;
                m_iUiLogic.m_aMoudlePlay.LogicNpc.SendCRequestAntiqueSellMsg();
            }
            if (null!= m_uiNpcDealScrollview)
            {
                m_uiNpcDealScrollview.onMoveing += OnScrollViewStopEnding;
            }
            base.Init();
        }

        /// <summary>
        /// Arrow rule: fewer than four cards hides both arrows; a scrollbar value in [0, 0.05]
        /// shows only the right arrow, [0.95, 1] only the left, and anything between shows both,
        /// e.g. 0.5 shows both and 0.97 shows only the left.
        /// </summary>
        void OnScrollViewStopEnding()
        {
            if (null!= m_uiNpcDealScrollview && null!=m_traLeftArrow && null!=m_traRightArrow && null!=m_uiScrollView)
            {
                // A null card list is not counted as fewer than four; it falls through to the
                // scrollbar checks.
                if (m_ltpcDealObj!=null&&m_ltpcDealObj.Count<4)
                {
                    m_traLeftArrow.gameObject.SetActive(false);
                    m_traRightArrow.gameObject.SetActive(false);
                    return;
                }
                if(null!=m_uiScrollView)
                if (m_uiScrollView.value >= 0.0f && m_uiScrollView.value <= 0.05)
                {
                    m_traLeftArrow.gameObject.SetActive(false);
                    m_traRightArrow.gameObject.SetActive(true);
                }
                else if (m_uiScrollView.value >= 0.95 && m_uiScrollView.value <= 1.0f)
                {
                    m_traLeftArrow.gameObject.SetActive(true);
                    m_traRightArrow.gameObject.SetActive(false);
                }
                else
                {
                    m_traLeftArrow.gameObject.SetActive(true);
                    m_traRightArrow.gameObject.SetActive(true);
                }
            }
        }
        /// <summary>
        /// 释放
        /// </summary>
        public override void Release()
        {
            if (m_iUiLogic != null)
            {
                // History rows go through the shared helper, while cards use the local
                // ClearObjList so each card's Release runs before its GameObject is removed.
                ToolsForUI.ClearObjList(ref m_ltSellRecordObj, m_iUiLogic);
                ClearObjList(ref m_ltpcDealObj,m_iUiLogic);
            }
            if (m_iUiLogic != null)
            {
                m_iUiLogic.EventUpdateDesigner -= SetUp;
            }
            if(null!=m_uiNpcDealScrollview)
            {
                m_uiNpcDealScrollview.onMoveing -= OnScrollViewStopEnding;
            }
            base.Release();
        }

        /// <summary>
        /// Releases every non-null card, then has the logic remove its GameObject, skipping null
        /// entries; because the list is passed by ref, the caller's field ends up null.
        /// </summary>
        public void ClearObjList(ref List<UiDealAntiqueNpcPanel> ltItemList, UiDealAntiqueLogic iLogic)
        {
            if (ltItemList != null)
            {
                for (int i = 0; i < ltItemList.Count; i++)
                {
                    if (ltItemList[i] != null)
                    {
                        (ltItemList[i] as BomberUiPanel).Release();
                        iLogic.RemovePanel(ltItemList[i].gameObject);
                    }
                }
                ltItemList = null;
            }
        }

        /// <summary>
        /// Each section is rebuilt only when both its data list and its table exist; otherwise the
        /// previously spawned rows stay as they are.
        /// </summary>
        public void SetUp()
        {
            List<NpcServiceWindow> ltDataList = m_iUiLogic.GetNpcDealList();
            if (null!=ltDataList&&null!=m_uiNpcDealTable)
            {
                // Old cards are destroyed before the new list is built, so repeated updates don't
                // stack duplicate cards.
                ClearObjList(ref m_ltpcDealObj,m_iUiLogic);
                m_ltpcDealObj = new List<UiDealAntiqueNpcPanel>();
                GameObject aObj = null;
                UiDealAntiqueNpcPanel uiDealNpcModel = null;
                for (int i = 0; i < ltDataList.Count; i++)
                {
                    // One card per data entry; an entry whose prefab fails to load or lacks
                    // UiDealAntiqueNpcPanel is skipped, so the card count can be lower than the
                    // entry count.
                    aObj = m_iUiLogic.AddPanelWithPathAndLoacalData("Assets/Source_UI/UISource/Source_Prefab/package_ui_Antique_TradingMarketWindow/AntiqueSell_DealerCard.prefab",m_uiNpcDealTable.transform);
                    if (null!=aObj)
                    {
                        uiDealNpcModel = aObj.GetComponent<UiDealAntiqueNpcPanel>();
                        if (null!=uiDealNpcModel)
                        {
                            uiDealNpcModel.SetUp(ltDataList[i], m_iUiLogic);
                            m_ltpcDealObj.Add(uiDealNpcModel);
                        }
                    }
                }
                // The table is laid out right away and the scroll view is then reset to its start,
                // which the initial arrow state further down assumes.
                m_uiNpcDealTable.Reposition();
                if (null!=m_uiNpcDealScrollview)
                {
                    m_uiNpcDealScrollview.ResetPosition();
                }
            }
            List<SellRecord> ltRecordList = m_iUiLogic.GetNpcSellRecordList();
            if (null!=ltRecordList&&null!=m_uiDealDetails)
            {
                ToolsForUI.ClearObjList(ref m_ltSellRecordObj, m_iUiLogic);
                m_ltSellRecordObj = new List<GameObject>();

                GameObject aObj = null;
                UiDealAntiqueShowTextPanel uiDealAntiqueShowTextPanel = null;

                for (int i = 0; i < ltRecordList.Count; i++)
                {
                    aObj = m_iUiLogic.AddPanelWithPathAndLoacalData("Assets/Source_UI/UISource/Source_Prefab/package_ui_Antique_TradingMarketWindow/TradingHistory_column.prefab", m_uiDealDetails.transform);
                    if (null!=aObj)
                    {
                        uiDealAntiqueShowTextPanel = aObj.GetComponent<UiDealAntiqueShowTextPanel>();
                        if (null!=uiDealAntiqueShowTextPanel)
                        {
                            uiDealAntiqueShowTextPanel.SetUp(ltRecordList[i]);
                        }
                        m_ltSellRecordObj.Add(aObj);
                    }
                }
                // This flags a deferred relayout on NGUI's next update rather than calling
                // Reposition right away as the dealer table does.
                m_uiDealDetails.repositionNow = true;
                if (null != m_uiDealDetailsScrollview)
                {
                    m_uiDealDetailsScrollview.ResetPosition();
                }
            }
            // The initial arrows use the data count, not the card count: 3 entries hide both
            // arrows, while 5 entries show only the right arrow, matching a list reset to its
            // start.
            if (null!=ltDataList)
            {
                if (ltDataList.Count<4)
                {
                    if (null!=m_traLeftArrow)
                    {
                        m_traLeftArrow.gameObject.SetActive(false);
                    }
                    if (null!=m_traRightArrow)
                    {
                        m_traRightArrow.gameObject.SetActive(false);
                    }
                    return;
                }
                if (null!=m_traLeftArrow)
                {
                    m_traLeftArrow.gameObject.SetActive(false);
                }
                if (null!=m_traRightArrow)
                {
                    m_traRightArrow.gameObject.SetActive(true);
                }
            }
        }
    }
}
