/*
 * Shows a scrollable list of union relationship records and refills it whenever the union logic
 * raises its refresh event, and once when the window finishes showing if a list is already held.
 * Init connects the list control to the scroll view, makes SetupObj its row factory and subscribes
 * to the event. SetUnionList stores the list that SetupObj reads by index, so rows always show the
 * latest list passed in. Rows reuse cells queued in the list control, or else load a row prefab
 * through the logic. Release unsubscribes and hands each row back through
 * OnReleaseListControlPanel.
 */
using System.Collections.Generic;
using UnityEngine;
using RENLABEX.Game;
using RENLABEX.Ui;

/// <summary>
/// UiUnionRelationshipList的设计器
/// </summary>
namespace Assets.Scripts.UI.UiUnion.UiUnionRelationship
{
    public class UiUnionRelationshipListDesigner : NGUIDesignerBase
    {
        #region UI挂件引用

        [SerializeField]
        [Tooltip("关闭按钮")]
        private GameObject m_uiCloseBtn;

        [SerializeField]
        [Tooltip("列表的UIScrollView")]
        private UIScrollView m_uiScrollView;

        [SerializeField]
        [Tooltip("listControl")]
        private RENLABEXListControl m_uiListControl;

        [SerializeField]
        [Tooltip("没有列表的挂点文字")]
        private GameObject m_uiNotHaveMemberObj;

        [SerializeField]
        [Tooltip("公会列表")]
        public GameObject m_uiOtherUnionListBtn;

        #endregion


        #region 成员
        
        //逻辑
        private UiUnionRelationshipListLogic m_uiLogic;

        /// <summary>
        /// The list last given to SetUnionList; SetupObj indexes into it, so it must be set before
        /// the list control asks for any cell.
        /// </summary>
        private List<CUnionRelationshipInfo> m_ltUnionList;

        #endregion


        #region 生命周期
        public override void Init()
        {
            // If UiLogic is not a UiUnionRelationshipListLogic, Init returns before base.Init and
            // no buttons or events are wired.
            m_uiLogic = this.UiLogic as UiUnionRelationshipListLogic;
            if (m_uiLogic == null)
            {
                return;
            }

            if (m_uiListControl != null && m_uiScrollView != null)
            {
                // The list control needs the scroll view and the row factory before
                // RefreshCellCount can build any cells.
                m_uiListControl.m_uiScrollView = m_uiScrollView;
                m_uiListControl.EventSetupObj = SetupObj;
            }

            ToolsForUI.AddClickEvent(m_uiCloseBtn, OnClickCloseBtn);
            ToolsForUI.AddClickEvent(m_uiOtherUnionListBtn, OnClickOtherUnionListBtn);
            // Paired with the removal in Release, so the logic stops calling SetUnionList once
            // this designer is released.
            m_uiLogic.MoudlePlay.LogicUnion.EventRefreshUnionRelationship += SetUnionList;

            base.Init();
        }

        public override void ShowFinished()
        {
            base.ShowFinished();
            // Data already held when the window opens is shown at once; later changes arrive
            // through the event.
            if (m_uiLogic.MoudlePlay.LogicUnion.UnionRelationshipInfoList != null)
            {
                SetUnionList(m_uiLogic.MoudlePlay.LogicUnion.UnionRelationshipInfoList);
            }
        }

        public override void Release()
        {

            m_uiLogic.MoudlePlay.LogicUnion.EventRefreshUnionRelationship -= SetUnionList;

            if (m_uiListControl != null)
            {
                // The list control passes each of its cell objects to OnReleaseListControlPanel.
                m_uiListControl.Release(OnReleaseListControlPanel);
            }
            base.Release();
        }

        /// <summary>
        /// Releases the row panel component if the object has one, then returns the object to the
        /// logic with RemovePanel.
        /// </summary>
        private void OnReleaseListControlPanel(GameObject go)
        {
            UiUnionRelationshipItemPanel panel = go.GetComponent<UiUnionRelationshipItemPanel>();
            if (panel != null)
            {
                panel.Release();
            }
            m_uiLogic.RemovePanel(go);
        }

        #endregion

        #region event

        /// <summary>
        /// A null list shows the empty hint and leaves the list control as it was. A non-null list
        /// replaces the stored one, resizes the control and refreshes it. Example: 3 entries give
        /// RefreshCellCount(3, ...) and hide the hint; 0 entries give no cells and show the hint.
        /// </summary>
        private void SetUnionList(List<CUnionRelationshipInfo> unionList)
        {
            if (unionList != null)
            {
                m_ltUnionList = unionList;
                int count = unionList.Count;
                if (m_uiListControl != null)
                {
                    m_uiListControl.RefreshCellCount(count, true, true);
                    m_uiListControl.Refresh(true);
                }
                SetHaveNoApply(count == 0);
            }
            else
            {
                SetHaveNoApply(true);
            }
        }

        /// <summary>
        /// True shows the empty-list object and false hides it; nothing happens if that object is
        /// not assigned.
        /// </summary>
        private void SetHaveNoApply(bool state)
        {
            if (m_uiNotHaveMemberObj != null)
            {
                CommonDesigner.SetObjectVisable(m_uiNotHaveMemberObj, state);
            }
        }

        /// <summary>
        /// Called by the list control for row nindex. A queued cell is reused if one exists,
        /// otherwise the row prefab is loaded under the list control. Its panel, if present, gets
        /// the logic, Init and the entry at nindex.
        /// </summary>
        private GameObject SetupObj(int nindex)
        {
            if (m_uiLogic == null && m_uiListControl == null && m_uiScrollView == null)
            {
                return null;
            }
            GameObject go = null;
            // Reused cells also pass through Init again below, each time they are set up for a new
            // index.
            if (m_uiListControl.CellQueue.Count > 0)
            {
                go = m_uiListControl.CellQueue.Dequeue();
            }
            else
            {
                go = m_uiLogic.AddPanelWithPathAndLoacalData("Assets/Source_UI/UISource/Source_Prefab/package_ui_UnionWindow/UnionRelationship_ListModel.prefab", m_uiListControl.transform);
            }
            if (go != null)
            {
                UiUnionRelationshipItemPanel panel = go.GetComponent<UiUnionRelationshipItemPanel>();
                if (panel != null)
                {
                    panel.UiLogic = m_uiLogic;
                    panel.Init();
                    panel.SetData(m_ltUnionList[nindex]);
                }
                return go;
            }
            // Reached only when neither the cell queue nor the prefab load gave an object.
            throw new System.Exception("Assets/Source_UI/UISource/Source_Prefab/package_ui_UnionWindow/UnionRelationship_ListModel.prefab not found!!!");
        }
        #endregion



        #region event  关闭

        private void OnClickCloseBtn(GameObject go)
        {
            if (m_uiLogic != null)
            {
                m_uiLogic.Close();
            }
        }
        #endregion

        #region event 跳转 Other公会列表


        private void OnClickOtherUnionListBtn(GameObject go)
        {
            // Opens the union list of other unions with the Mine toggle selected.
            m_uiLogic.MoudlePlay.UiUnionListLogic.OpenUnionList(E_UnionListType.type_other, E_UnionListToggle.Mine);
        }

        #endregion
  
    }
}
