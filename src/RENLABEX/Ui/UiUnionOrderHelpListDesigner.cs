/*
 * Runs the help-list window. On ShowFinished, on reconnect and on the help-order event it rebuilds
 * from the logic's ltAdventureHelpListInfo, shows either the empty or the filled root, and prints
 * the remaining help count. Rows are built on demand when the list control calls SetupHelpListObj,
 * which reuses a queued cell or loads the row prefab and then inits and fills a
 * UiUnionOrderHelpItemPanel. Material updates only redo each tracked row's needed-cargo check.
 * Init subscribes the two event handlers that Release removes, so Init must come first and Release
 * must run before the logic goes away.
 */
using Assets;
using RENLABEX.Game;

using LiteCommon;

using System.Collections.Generic;
using UnityEngine;
using RENLABEX.Data;

namespace RENLABEX.Ui
{
    public class UiUnionOrderHelpListDesigner : NGUIDesignerBase
    {
        [SerializeField]
        [TooltipAttribute("没有帮助信息时显示")]
        private Transform m_traNothingRoot = null;
        [SerializeField]
        [TooltipAttribute("有帮助信息显示")]
        private Transform m_traSomethingRoot = null;
        [SerializeField]
        [TooltipAttribute("列表scrollView")]
        private UIScrollView m_uiScrollViewHelpList = null;
        [SerializeField]
        [TooltipAttribute("今日剩余次数")]
        private UILabel m_uiLabelLastTime = null;
        [SerializeField]
        [TooltipAttribute("关闭")]
        private UIButton m_uiBtnClose = null;
        [SerializeField]
        [TooltipAttribute("帮助列表listControl")]
        private RENLABEXListControl m_uiListControlHelpList = null;


        /// <summary>
        /// Set in Init by an as cast; Release clears it to null.
        /// </summary>
        private UiUnionOrderHelpListLogic m_iUiLogic = null;

        /// <summary>
        /// Refers to the same list object as the logic's ltAdventureHelpListInfo, not a copy, so
        /// the Clear in Release empties that list too.
        /// </summary>
        private List<CAdventureHelpListInfo> m_ltUnionOrderHelpListInfo = null;
        /// <summary>
        /// Panels built by SetupHelpListObj, kept free of duplicates; created lazily, released and
        /// nulled by RemoveItemList.
        /// </summary>
        private List<UiUnionOrderHelpItemPanel> m_ltUnionOrderHelpItemPanel = null;



        /// <summary>
        /// Subscribes to the help-order and material events, hides both roots until Setup picks
        /// one, and hands the scroll view and row builder to the list control.
        /// </summary>
        public override void Init()
        {
            if (this.UiLogic != null)
            {

                m_iUiLogic = this.UiLogic as UiUnionOrderHelpListLogic;

                CUnionOrder aUnionOrder = m_iUiLogic.MoudlePlay.LogicUnion.UnionOrder;
                aUnionOrder.EventFRefreshHelpOtherOrde += RefreshHelpOtherOrderInfo;

                CLogicItem aLogicItem = m_iUiLogic.MoudlePlay.ItemLogic;
                aLogicItem.EventUpdateMaterial += RefreshUnionOrderMaterial;

            }



            if (m_traNothingRoot != null)
            {
                m_traNothingRoot.gameObject.SetActive(false);
            }

            if (m_traSomethingRoot != null)
            {
                m_traSomethingRoot.gameObject.SetActive(false);
            }

            if (m_uiBtnClose != null)
            {
                ToolsForUI.AddClickEvent(m_uiBtnClose.gameObject, OnClickClose);
            }

            if (m_uiListControlHelpList != null && m_uiScrollViewHelpList != null)
            {
                m_uiListControlHelpList.m_uiScrollView = m_uiScrollViewHelpList;
                // The list control calls this builder with the index of each cell it needs.
                m_uiListControlHelpList.EventSetupObj = SetupHelpListObj;
            }




            base.Init();
        }

        private GameObject SetupHelpListObj(int nIndex)
        {

            if (m_iUiLogic == null || m_uiListControlHelpList == null || m_uiScrollViewHelpList == null)
            {
                return null;
            }


            // Indices past the end of the list produce no cell.
            if (m_ltUnionOrderHelpListInfo.Count <= nIndex)
            {
                return null;
            }


            GameObject agoUiItem = null;
            // Recycled cells come from CellQueue first; the prefab is only loaded when the queue
            // is empty.
            if (m_uiListControlHelpList.CellQueue.Count > 0)
            {
                agoUiItem = m_uiListControlHelpList.CellQueue.Dequeue();
            }
            else
            {
                string strPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_UnionImburseWindow/UnionImburseHelpWindow_listModel.prefab";
                agoUiItem = m_iUiLogic.AddPanelWithPathAndLoacalData(strPath, m_uiListControlHelpList.transform);
            }

            if (agoUiItem != null)
            {

                if (m_ltUnionOrderHelpItemPanel == null)
                {
                    m_ltUnionOrderHelpItemPanel = new List<UiUnionOrderHelpItemPanel>();
                }

                UiUnionOrderHelpItemPanel aPanel = agoUiItem.GetComponent<UiUnionOrderHelpItemPanel>();
                if (aPanel != null)
                {
                    // Every reuse re-runs Init and SetupHelpItem, so a recycled cell shows the
                    // data at its new index.
                    aPanel.UiLogic = this.UiLogic;
                    aPanel.Init();
                    aPanel.SetupHelpItem(m_ltUnionOrderHelpListInfo[nIndex]);
                    // A recycled cell's panel may already be tracked, so Contains keeps each panel
                    // listed once.
                    if (!m_ltUnionOrderHelpItemPanel.Contains(aPanel))
                    {
                        m_ltUnionOrderHelpItemPanel.Add(aPanel);
                    }

                }
            }



            return agoUiItem;
            
        }

        public override void ShowFinished()
        {
            // Builds the list only after the show finishes, so each opening reads fresh data.
            Setup();

            base.ShowFinished();
        }


        public void Setup()
        {
            if (m_iUiLogic != null)
            {
                // Old rows are released before the new list is read, so no panel from the previous
                // build stays tracked.
                RemoveItemList();

                m_ltUnionOrderHelpListInfo = m_iUiLogic.aUnionOrderInfo.ltAdventureHelpListInfo;
                if (m_ltUnionOrderHelpListInfo != null && m_ltUnionOrderHelpListInfo.Count > 0)
                {
                    if (m_traNothingRoot != null)
                    {
                        m_traNothingRoot.gameObject.SetActive(false);
                    }

                    if (m_traSomethingRoot != null)
                    {
                        m_traSomethingRoot.gameObject.SetActive(true);
                    }

                    if (m_uiListControlHelpList != null)
                    {
                        // The cell count must be set before Refresh so the control asks for
                        // exactly that many indices.
                        m_uiListControlHelpList.RefreshCellCount(m_ltUnionOrderHelpListInfo.Count);
                        m_uiListControlHelpList.Refresh();
                    }
                }
                else
                {
                    if (m_traSomethingRoot != null)
                    {
                        m_traSomethingRoot.gameObject.SetActive(false);
                    }

                    if (m_traNothingRoot != null)
                    {
                        m_traNothingRoot.gameObject.SetActive(true);
                    }
                }

                if (m_uiScrollViewHelpList != null)
                {
                    m_uiScrollViewHelpList.ResetPosition();
                }

                SetHelpCountInfo();


            }
        }

        /// <summary>
        /// Both arguments are ignored and the whole list is rebuilt.
        /// </summary>
        private void RefreshHelpOtherOrderInfo(int nRoleId,int nIndex)
        {
            Setup();

        }
        
        //刷新物资
        private void RefreshUnionOrderMaterial(int nItemId)
        {
            // Only rows built so far are refreshed; their reward slots stay as they are.
            if (m_ltUnionOrderHelpItemPanel != null)
            {
                for (int i = 0; i < m_ltUnionOrderHelpItemPanel.Count; i++)
                {
                    m_ltUnionOrderHelpItemPanel[i].SetNeedHelpItemInfo();
                }
            }
        }



        private void SetHelpCountInfo()
        {
            if (m_uiLabelLastTime != null)
            {
				// Total equals the configured help times plus the VIP bonus; example: 5 + 2 = 7
				// with nHelpOtherCount 3 shows "4/7".
				int r = UnionConfigData.GetData().order_help_times + CTools.GetVipPrivilege().adventure_help;
				m_uiLabelLastTime.text = (r - m_iUiLogic.aUnionOrderInfo.nHelpOtherCount) + "/" + r;
            }
        }

        private void OnSetupOrderHelpInfo(UiUnionOrderHelpItemPanel aPanel, int nIndex)
        {
            if (aPanel != null && m_ltUnionOrderHelpListInfo != null)
            {
                if (m_ltUnionOrderHelpListInfo.Count > nIndex)
                {
                    aPanel.UiLogic = this.UiLogic;
                    aPanel.Init();
                    aPanel.SetupHelpItem(m_ltUnionOrderHelpListInfo[nIndex]);
                }
            }
        }

        /// <summary>
        /// Tracked panels are cleared through ToolsForUI first, then the list control hands each of
        /// its cells to OnReleaseListControlPanel.
        /// </summary>
        private void RemoveItemList()
        {
            if (m_ltUnionOrderHelpItemPanel != null && m_iUiLogic != null)
            {
                ToolsForUI.ClearPanelList(ref m_ltUnionOrderHelpItemPanel, m_iUiLogic);
                m_ltUnionOrderHelpItemPanel = null;
            }


            if (m_uiListControlHelpList != null)
            {
                m_uiListControlHelpList.Release(OnReleaseListControlPanel);
            }
        }

        /// <summary>
        /// Releases the row's panel component before the logic removes its GameObject.
        /// </summary>
        private void OnReleaseListControlPanel(GameObject go)
        {
            if (m_iUiLogic != null)
            {
                UiUnionOrderHelpItemPanel aPanel = go.GetComponent<UiUnionOrderHelpItemPanel>();
                if (aPanel != null)
                {
                    aPanel.Release();
                }

                m_iUiLogic.RemovePanel(go);
            }
        }


        private void OnClickClose(GameObject go)
        {
            if (m_iUiLogic != null)
            {
                m_iUiLogic.Close();
            }
        }


        public override void ReconnectRefresh()
        {
            Setup();
            base.ReconnectRefresh();
        }





        /// <summary>
        /// Rows are torn down while m_iUiLogic is still set, because both release steps depend on
        /// it; only then are the handlers unsubscribed and the reference dropped.
        /// </summary>
        public override void Release()
        {
            RemoveItemList();
            if (m_iUiLogic != null)
            {
                CUnionOrder aUnionOrder = m_iUiLogic.MoudlePlay.LogicUnion.UnionOrder;
                aUnionOrder.EventFRefreshHelpOtherOrde -= RefreshHelpOtherOrderInfo;

                CLogicItem aLogicItem = m_iUiLogic.MoudlePlay.ItemLogic;
                aLogicItem.EventUpdateMaterial -= RefreshUnionOrderMaterial;

            }

            if (m_ltUnionOrderHelpListInfo != null)
            {
                m_ltUnionOrderHelpListInfo.Clear();
                m_ltUnionOrderHelpListInfo = null;
            }
            
            m_iUiLogic = null;


            base.Release();
        }


    }
}
