/*
 * Shows union review logs in a scrolling list control. Init links the list to the scroll view and
 * subscribes to the logic's refresh event, and ShowFinished draws any logs the logic already
 * holds. The first refresh installs the cell setup and get-more callbacks and fully refreshes the
 * list; later refreshes only update the cell count. Dragging for more asks the logic to request
 * further logs, and Release hands the cells back to the logic and unsubscribes.
 */
using System.Collections.Generic;
using UnityEngine;
using RENLABEX.Game;
namespace RENLABEX.Ui
{
    public class UiUnionReviewWindowDesigner : NGUIDesignerBase
    {


        [SerializeField, TooltipAttribute("滑动的ScrollView")]
        public UIScrollView m_uiReviewListView = null;

        [SerializeField, TooltipAttribute("listControl")]
        public RENLABEXListControl m_aListControl = null;

        [SerializeField, TooltipAttribute("关闭按钮")]
        public GameObject m_aCloseBtn = null;


        private UiUnionReviewWindowLogic m_iUiLogic = null;


        /// <summary>
        /// True until the first refresh has configured the list control; Init resets it so a reused
        /// window configures the list again.
        /// </summary>
        bool firstRefresh = true;

        public UiUnionReviewWindowDesigner() : base()
        {

        }

        public override void Init()
        {
            base.Init();
            m_iUiLogic = (UiUnionReviewWindowLogic)UiLogic;

            if (m_aListControl != null)
            {
                if (m_aListControl.enabled == false)
                {
                    m_aListControl.enabled = true;
                }
                m_aListControl.m_uiScrollView = this.m_uiReviewListView;              
            }
            // This must be matched by the removal in Release, or the logic keeps calling this
            // window after it is released.
            m_iUiLogic.EventRefreshUnionReviewLog += RefreshUnionReviewLog;
            firstRefresh = true;

            ToolsForUI.AddClickEvent(this.m_aCloseBtn, OnClickClose);
        }

        public void OnClickClose(GameObject go)
        {
            m_iUiLogic.Close();
        }

        public override void ShowFinished()
        {
            if (m_iUiLogic.ReviewAllUnionLogInfos != null)
            {
                RefreshUnionReviewLog(m_iUiLogic.ReviewAllUnionLogInfos);
            }
            
            base.ShowFinished();
        }
             

        void RefreshUnionReviewLog(List<CUnionLogInfo> logsInfo)
        {

            if (m_aListControl != null && firstRefresh == true)
            {
                m_aListControl.CanDragToGetMore = true;
                m_aListControl.EventSetupObj = this.SetupObjs;
                m_aListControl.EventGetMoreAction = this.OnGetMoreHandler;
                // The cell count follows logsInfo, but cells read ReviewAllUnionLogInfos, so both
                // must hold the same entries for every index to stay in range.
                m_aListControl.RefreshCellCount(logsInfo.Count, true);
                m_aListControl.Refresh(true);
                firstRefresh = false;
            }
            else if (m_aListControl != null)
            {
                // Later refreshes pass false and skip the full Refresh done the first time.
                m_aListControl.RefreshCellCount(logsInfo.Count, false);
            }
        }
        GameObject SetupObjs(int nIndex)
        {
            GameObject obj = null;
            // Cells recycled into the control's queue are reused before a new prefab instance is
            // loaded under the list.
            if (m_aListControl.CellQueue.Count > 0)
            {
                obj = m_aListControl.CellQueue.Dequeue();
            }
            else
            {
                obj = m_iUiLogic.AddPanelWithPathAndLoacalData("Assets/Source_UI/UISource/Source_Prefab/package_ui_UnionWindow/UnionReview_ReviewModel.prefab", m_aListControl.transform);
            }
            if (obj != null)
            {
                UiUnionReviewReviewMpdelPanle comp = obj.GetComponent<UiUnionReviewReviewMpdelPanle>();
                if (comp != null)
                {
                    comp.SetData(m_iUiLogic.ReviewAllUnionLogInfos[nIndex]);
                }
                return obj;
            }
            else
            {
                throw new System.Exception("Assets/Source_UI/UISource/Source_Prefab/package_ui_Antique_MyCollectionWindow/ui_Antique_MyCollectionWindow.prefabnot found!!!");
            }
        }


        void OnGetMoreHandler()
        {
            m_iUiLogic.SendRequestUnionLogMsg();
        }

        public override void Release()
        {
            if (this.m_iUiLogic != null && this.m_aListControl)
            {
                // Each cell is removed through the logic, which created it in SetupObjs.
                RENLABEXListControl.DelegateReleaseOne releaseAction = (GameObject go) =>
                {
                    m_iUiLogic.RemovePanel(go);
                };
                m_aListControl.Release(releaseAction);
            }

            m_iUiLogic.EventRefreshUnionReviewLog -= RefreshUnionReviewLog;
            base.Release();
        }


    }
}
