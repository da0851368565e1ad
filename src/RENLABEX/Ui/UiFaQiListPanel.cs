/*
 * Drives the left item list through a curve list panel that holds one cell per entry of the main
 * logic's FaQiAllList. The curve panel calls back to fill a cell, to release it and to report a
 * moving cell. The moving callback selects that cell's item in the main logic, and the main window
 * calls ChangeFaQiIndex to mark and center the cell. Red points are refreshed by asking every live
 * cell to recompute.
 */
using RENLABEX;
using RENLABEX.Data;
using UnityEngine;

namespace RENLABEX.Ui
{
    [BomberUiPanelEditor]
    public class UiFaQiListPanel : UiFaQiBase
    {
        #region member

        [SerializeField] [Header("列表")] private UiFaQiListCurvePanel m_curveListPanel;

        [SerializeField] [Tooltip("法器列表Tween组")] private UITweener[] m_arrTweenerList;

        private UiFaQiMainLogic m_iLogic;

        /// <summary>
        /// The previously selected cell, kept so its selected state can be cleared when another
        /// cell is chosen.
        /// </summary>
        private UiFaQiItemPanel m_lastSelect = null;

        #endregion

        #region function

        /// <summary>
        /// UiLogic must be set before Init. The setup callback and the cell count read
        /// m_iLogic.LogicFaQi without a null check, so the logic must be a UiFaQiMainLogic.
        /// </summary>
        public override void Init()
        {
            base.Init();

            if (UiLogic != null)
            {
                m_iLogic = UiLogic as UiFaQiMainLogic;
            }

            if (m_curveListPanel != null)
            {
                m_curveListPanel.UiLogic = UiLogic;
                m_curveListPanel.Init();
                // The order is fill, release, then moving.
                m_curveListPanel.RegisterEvent(OnSetupBingYongPanel, OnUnSetUpBingYongPanel, OnMovingBingYongPanel);
                // The cell count equals FaQiAllList.Count, and cell n is filled from
                // FaQiAllList[n].
                m_curveListPanel.Setup("Assets/Source_UI/UISource/Source_Prefab/package_ui_InstrumentWindow/Instrument_MainWindow_LeftListModel.prefab",m_iLogic.LogicFaQi.FaQimainInfo.FaQiAllList.Count);
            }

            OnSelectInitPosition();
        }

        private void OnSetupBingYongPanel(UiFaQiItemPanel itemPanel, int nIndex)
        {
            itemPanel.Setup(m_iLogic.LogicFaQi.FaQimainInfo.FaQiAllList[nIndex], nIndex);
           
        }

        private void OnUnSetUpBingYongPanel(UiFaQiItemPanel itemPanel, int nIndex)
        {
            itemPanel.Release();
        }

        /// <summary>
        /// The selection follows the cell the list reports as moving, so dragging changes the
        /// current item. A cell that was never set up reports ID 0.
        /// </summary>
        private void OnMovingBingYongPanel(UiFaQiItemPanel itemPanel , int nIdx)
        {

            if (m_iLogic != null)
            {
                m_iLogic.SetSelectCurFaQi(itemPanel.FaQiItemId, nIdx);
            }

        }
        //刷新法器红点
        public void OnChangeFaQiRedPoint()
        {
            // Null entries in Panels are skipped, and every other cell recomputes its own red
            // point.
            if (m_curveListPanel != null && m_curveListPanel.Panels != null)
            {
                foreach (var panel in m_curveListPanel.Panels)
                {
                    if (panel != null)
                    {
                        panel.ReSetRedPoint();
                    }
                }
            }
        }

        /// <summary>
        /// nIdx indexes Panels directly, so it must be a valid index into Panels; it is passed as
        /// the data index. The previous selection is cleared before the new one is marked.
        /// </summary>
        public void ChangeFaQiIndex(int nIdx, bool bDrag)
        {
            if (m_curveListPanel != null)
            {
                if (m_lastSelect != null)
                    m_lastSelect.SetSelectState(false);
                m_lastSelect = m_curveListPanel.Panels[nIdx];
                m_lastSelect.SetSelectState(true);
                //如果刷新程现在已经处于选中的状态，那么不需要让列表移动
                if (!bDrag)
                {
                    m_curveListPanel.CenterOn(m_lastSelect.transform);
                }
            }


        }

        //选中玩家指定的列表
        private void OnSelectInitPosition()
        {
            // Centers the list on the first cell only when cells exist; the main logic's selection
            // is not changed here.
            if (m_curveListPanel != null && m_curveListPanel.Panels.Count > 0)
            {
                var panel = m_curveListPanel.Panels[0];
                if (panel != null)
                {
                    m_curveListPanel.CenterOn(panel.transform);
                }
            }
        }

        #endregion
    }
}
