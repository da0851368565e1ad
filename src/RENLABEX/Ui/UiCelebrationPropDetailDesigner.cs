/*
 * Shows the items of UiCelebrationShowPropListLogic in a recycling list control, and closes that
 * logic from the close button. Init casts the logic, installs OnSetupCell and sets the cell count
 * from allTheItem. Each cell is reused from the control's queue or created from its prefab. It
 * then receives the whole item entry through SetupData, rather than a separate ID and count.
 */
using System;
using RENLABEX.Game;
using UnityEngine;

namespace RENLABEX.Ui
{
    public class UiCelebrationPropDetailDesigner : NGUIDesignerBase
    {
        [SerializeField, Header("道具列表scrollview")]
        private UIScrollView m_uiMutilItemScrollView;

        [SerializeField, Header("道具无限列表挂点")]
        private RENLABEXListControl m_uiMutilItemViewTable;

        [SerializeField, Header("关闭按钮")]
        private GameObject m_uiCloseBtn;

        private UiCelebrationShowPropListLogic m_Logic;
        /// <summary>
        /// UiLogic must be a UiCelebrationShowPropListLogic, or the cast throws
        /// InvalidCastException.
        /// </summary>
        public override void Init()
        {
            m_Logic = (UiCelebrationShowPropListLogic)UiLogic;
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
        /// Cells are filled by index, so nIndex must be below the allTheItem.Count set in Init. A
        /// reused cell is overwritten with the new entry.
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
                panelObj = m_Logic.AddPanelWithPathAndLoacalData("Assets/Source_UI/UISource/Source_Prefab/package_ui_CelebrationWindow/HilarityTips_listModel.prefab", m_uiMutilItemViewTable.transform);
            }
            if (panelObj != null)
            {
                UiCommonSmallItemPanel thePicPanel = panelObj.GetComponent<UiCommonSmallItemPanel>();
                thePicPanel.UiLogic = m_Logic;
                thePicPanel.SetupData(m_Logic.allTheItem[nIndex]);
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
        /// Cells go back through m_Logic, the logic that instantiated them.
        /// </summary>
        public override void Release()
        {
            m_uiMutilItemViewTable.Release(m_Logic);
            base.Release();
        }
    }

}
