/*
 * Shows the items held by UiCelebrationGetMulitItemLogic in a recycling list control, and closes
 * that logic when the button is clicked. Init casts the window's logic, installs OnSetupCell as
 * the list's cell factory and sets the cell count from allTheItem. Each cell is either taken from
 * the control's queue of reused objects or created from a prefab, then given the item ID and count
 * at its index. Release hands the list's objects back through the same logic.
 */
using System;
using RENLABEX.Game;
using UnityEngine;

namespace RENLABEX.Ui
{
    public class UiCelebrationGetMutilItemDesigner : NGUIDesignerBase
    {
        [SerializeField, Header("打开烟花scrollview")]
        private UIScrollView m_uiMutilItemScrollView;

        [SerializeField, Header("烟花无限列表挂点")]
        private RENLABEXListControl m_uiMutilItemViewTable;

        [SerializeField, Header("继续打开按钮")]
        private GameObject m_uiCloseBtn;

        private UiCelebrationGetMulitItemLogic m_Logic;
        /// <summary>
        /// UiLogic must already be set, because both the cast and allTheItem.Count read it. The
        /// scroll view reset is scheduled through TimeCallBack with a frame count of 1 instead of
        /// being called here.
        /// </summary>
        public override void Init()
        {
            m_Logic = (UiCelebrationGetMulitItemLogic)UiLogic;
            if (m_uiMutilItemViewTable != null)
            {
                m_uiMutilItemViewTable.EventSetupObj = OnSetupCell;
                m_uiMutilItemViewTable.RefreshCellCount(m_Logic.allTheItem.Count);
            }
            if (m_uiMutilItemScrollView != null)
            {
                TimeCallBack.BeginForHowManyFramesAfterCallBack(this, 1, a => { m_uiMutilItemScrollView.ResetPosition(); });
            }
            ToolsForUI.AddClickEvent(m_uiCloseBtn, OnCloseBtnClick);
            base.Init();
        }

        /// <summary>
        /// Called with a cell index: a queued cell is reused when the queue has one, otherwise the
        /// prefab is instantiated under the table. nIndex must be below allTheItem.Count, which
        /// Init set as the cell count.
        /// </summary>
        private GameObject OnSetupCell(int nIndex)
        {
            GameObject panelObj = null;
            if (m_uiMutilItemViewTable != null && m_uiMutilItemViewTable.CellQueue.Count > 0)
            {
                panelObj = m_uiMutilItemViewTable.CellQueue.Dequeue();
            }
            if (panelObj == null)
            {
                panelObj = m_Logic.AddPanelWithPathAndLoacalData("Assets/Source_UI/UISource/Source_Prefab/package_ui_CelebrationWindow/RestrictionTips_listModel.prefab", m_uiMutilItemViewTable.transform);
            }
            if (panelObj != null)
            {
                UiCommonSmallItemPanel thePicPanel = panelObj.GetComponent<UiCommonSmallItemPanel>();
                thePicPanel.UiLogic = m_Logic;
                thePicPanel.SetData(m_Logic.allTheItem[nIndex].ItemID, m_Logic.allTheItem[nIndex].num);
            }
            return panelObj;
        }

        private void OnCloseBtnClick(GameObject go)
        {
            if (m_Logic != null)
            {
                m_Logic.Close();
            }
        }

        /// <summary>
        /// Cells are released through m_Logic, the logic whose AddPanelWithPathAndLoacalData
        /// instantiated them.
        /// </summary>
        public override void Release()
        {
            m_uiMutilItemViewTable.Release(m_Logic);
            base.Release();
        }
    }

}
