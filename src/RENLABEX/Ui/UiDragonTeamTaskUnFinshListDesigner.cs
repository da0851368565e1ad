/*
 * Builds a scrollable list of unfinished-task entries for a dragon-team window from the logic
 * object's LtDragonTeamUnFinshModel list. Init captures the typed logic before base
 * initialization, and ShowFinished fills the labels, rebuilds the entries and wires the close
 * button only when that cast succeeded. Each entry is made from a prefab under the table, bound to
 * the same logic, initialized and given one model. The created panels are tracked in
 * m_ltDragonTeamRole so that a rebuild, an empty list or Release can hand them back through
 * ToolsForUI.ClearPanelList.
 */
using RENLABEX.Data;
using System.Collections.Generic;
using UnityEngine;

namespace RENLABEX.Ui
{
    public class UiDragonTeamTaskUnFinshListDesigner : NGUIDesignerBase
    {
        #region UI

        [UnityEngine.Tooltip("列表的挂点")]
        [UnityEngine.SerializeField]
        private UITable m_uiDragonTeamPoint;
        [UnityEngine.Tooltip("列表的滑动条")]
        [UnityEngine.SerializeField]
        private UIScrollView m_uiDragonTeamScrollView;
        [UnityEngine.Tooltip("底部的文字")]
        [UnityEngine.SerializeField]
        private UILabel m_uiDownText;
        [UnityEngine.Tooltip("关闭按钮")]
        [UnityEngine.SerializeField]
        private GameObject m_uiClose;
        [UnityEngine.Tooltip("没有列表的时候显示的UI")]
        [UnityEngine.SerializeField]
        private GameObject m_uiUnSeeListSwitch;
        [UnityEngine.Tooltip("没有列表的时候显示的文字")]
        [UnityEngine.SerializeField]
        private UILabel m_uiUnSeeListText;
        
        #endregion
        #region 缓存数据

        private UiDragonTeamTaskUnFinshListLogic m_iUiLogic;
        
        /// <summary>
        /// Panels made by InitUi; the old ones are cleared before a new list is built, so entries
        /// from an earlier show do not pile up.
        /// </summary>
        List<UiDragonTeamTaskUnFinshPanel> m_ltDragonTeamRole;
        
        #endregion

        public override void Init()
        {
            m_iUiLogic = UiLogic as UiDragonTeamTaskUnFinshListLogic;
            base.Init();
        }
        public override void ShowFinished()
        {
            if (m_iUiLogic != null)
            {
                InitUi();
                InitBtn();
            }
            base.ShowFinished();
        }

        private void InitBtn()
        {
            if (m_uiClose != null)
            {
                UIEventListener.Get(m_uiClose).onClick = OnClickClose;
            }
        }

        private void OnClickClose(GameObject go)
        {
            if (m_iUiLogic != null)
            {
                m_iUiLogic.Close();
            }
        }

        private void InitUi()
        {
            if (m_uiDownText != null)
            {
                m_uiDownText.text = CTools.GetTextByStrID( 90095293);
            }
            // A null or empty model list shows the placeholder text and clears any entries left
            // from an earlier show, then stops before touching the table.
            if (m_iUiLogic.LtDragonTeamUnFinshModel == null 
                || m_iUiLogic.LtDragonTeamUnFinshModel.Count == 0)
            {
                CommonDesigner.SetObjectVisable(m_uiUnSeeListSwitch, true);
                if (m_uiUnSeeListText != null)
                {
                    m_uiUnSeeListText.text = CTools.GetTextByStrID( 90095294);
                }
                ToolsForUI.ClearPanelList<UiDragonTeamTaskUnFinshPanel>(ref m_ltDragonTeamRole, m_iUiLogic);
                return;
            }
            CommonDesigner.SetObjectVisable(m_uiUnSeeListSwitch, false);

            if (m_uiDragonTeamPoint == null)
            {
                return;
            }
            ToolsForUI.ClearPanelList<UiDragonTeamTaskUnFinshPanel>(ref m_ltDragonTeamRole, m_iUiLogic);
            m_ltDragonTeamRole = new List<UiDragonTeamTaskUnFinshPanel>();
            GameObject obj = null;
            UiDragonTeamTaskUnFinshPanel aPanel = null;
            // One prefab instance per model, in list order. A failed load or a prefab without the
            // panel component stops the loop, so fewer entries than models may be shown; the
            // rejected instance is returned through RemovePanel.
            for (int i = 0; i < m_iUiLogic.LtDragonTeamUnFinshModel.Count; i++)
            {
                obj = m_iUiLogic.AddPanelWithPathAndLoacalData("Assets/Source_UI/UISource/Source_Prefab/package_ui_GoldTeamWindow/DragonGroupTaskSituation_situationModel.prefab", m_uiDragonTeamPoint.transform);
                if (obj == null)
                {
                    break;
                }
                aPanel = obj.GetComponent<UiDragonTeamTaskUnFinshPanel>();
                if (aPanel == null)
                {
                    m_iUiLogic.RemovePanel(obj);
                    break;
                }
                // The logic is assigned before Init and the model is applied after it; the entry's
                // click handler later reads this UiLogic to reach LookMemberInfo.
                aPanel.UiLogic = m_iUiLogic;
                aPanel.Init();
                aPanel.SetUp(m_iUiLogic.LtDragonTeamUnFinshModel[i]);
                m_ltDragonTeamRole.Add(aPanel);
            }
            // Reposition lays out the new children in the table, and ResetPosition returns the
            // scroll view to its start so a rebuilt list is not shown at the old scroll offset.
            m_uiDragonTeamPoint.Reposition();
            if (m_uiDragonTeamScrollView != null)
            {
                m_uiDragonTeamScrollView.ResetPosition();
            }
        }

        /// <summary>
        /// Clearing needs the typed logic, because ClearPanelList is given it to return the panels.
        /// </summary>
        public override void Release()
        {
            if (m_iUiLogic != null)
            {
                ToolsForUI.ClearPanelList<UiDragonTeamTaskUnFinshPanel>(ref m_ltDragonTeamRole, m_iUiLogic);
            }
            base.Release();
        }
    }
}
