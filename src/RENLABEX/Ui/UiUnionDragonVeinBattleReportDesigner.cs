/*
 * Shows the union's dragon-vein battle report as a pooled list. ShowFinished registers SetUpObj as
 * the cell factory and sizes the list to LtDragonVeinBattleReport. It also shows the empty-state
 * object when that list is empty and fills the three labels. SetUpObj reuses a queued cell or
 * loads the item prefab, then binds the report entry at that index to the cell's item panel.
 * Release hands the cells back through the list control.
 */
using UnityEngine;
using RENLABEX.Game;

namespace RENLABEX.Ui
{
    [BomberUiPanelEditor]
    public class UiUnionDragonVeinBattleReportDesigner : NGUIDesignerBase
    {
        #region 组件

        // 界面挂点
        [Header("界面挂点")]
        [SerializeField]
        [Tooltip("ListControl")]
        RENLABEXListControl m_uiListControl;
        [SerializeField]
        [Tooltip("未参与obj")]
        GameObject m_objNone;
        [SerializeField]
        [Tooltip("未参与说明文字")]
        UILabel m_uiNoneLabel;
        [SerializeField]
        [Tooltip("底部说明1")]
        UILabel m_uiDesLabel1;
        [SerializeField]
        [Tooltip("底部说明2")]
        UILabel m_uiDesLabel2;

        // 按钮
        [Header("按钮")]
        [SerializeField]
        [Tooltip("关闭按钮")]
        GameObject m_objCloseBtn;
        #endregion

        #region 私有变量

        private UiUnionDragonVeinBattleReportLogic m_iUiLogic = null;

        #endregion

        #region 成员方法
        public override void Init()
        {
            m_iUiLogic = (UiUnionDragonVeinBattleReportLogic)UiLogic;
            ToolsForUI.AddClickEvent(m_objCloseBtn, OnClickCloseBtn);
            base.Init();
        }

        public override void ShowFinished()
        {
            // The list is rebuilt from the logic's current report list each time showing finishes.
            RefreshTheDesigner();
            base.ShowFinished();
        }

        public override void Release()
        {
            // Cells are released through the list control before the base release.
            if (m_uiListControl != null)
                m_uiListControl.Release(UiLogic);
            base.Release();
        }
        #endregion

        #region 私有方法

        private void RefreshTheDesigner()
        {
            if (m_uiListControl != null)
            {
                // The factory is assigned before the count refresh, so cells built for this count
                // read from the same report list.
                m_uiListControl.EventSetupObj = SetUpObj;
                m_uiListControl.RefreshCellCount(m_iUiLogic.LtDragonVeinBattleReport.Count, true, true);
            }
           
            // The empty-state object is shown only when there are no report entries.
            CTools.SetActive(m_objNone, m_iUiLogic.LtDragonVeinBattleReport.Count == 0);
            SetLabelText(m_uiNoneLabel, 90162304);
            SetLabelText(m_uiDesLabel1, 90162305);
            SetLabelText(m_uiDesLabel2, 90162306);

        }

        private GameObject SetUpObj(int nIndex)
        {
            GameObject retObj = null;

            // Queued cells left from earlier refreshes are reused before any new prefab instance
            // is loaded.
            if (m_uiListControl.CellQueue.Count > 0)
            {
                retObj = m_uiListControl.CellQueue.Dequeue();
            }
            else
            {
                retObj = UiLogic.AddPanelWithPathAndLoacalData("Assets/Source_UI/UISource/Source_Prefab/package_ui_UnionTerritoryWindow/TerritoryRewardWindow_model.prefab", m_uiListControl.transform);
            }

            if (retObj == null)
                return null;

            UiUnionDragonVeinBattleReportItemPanel panel = retObj.GetComponent<UiUnionDragonVeinBattleReportItemPanel>();

            // A loaded object without the item panel is removed again, and no cell is returned for
            // that index.
            if (panel == null)
            {
                UiLogic.RemovePanel(retObj);
                return null;
            }

            // 设置数据
            panel.SetUp(m_iUiLogic.LtDragonVeinBattleReport[nIndex]);

            return retObj;
        }

        private void OnClickCloseBtn(GameObject go)
        {
            m_iUiLogic.Close();
        }
        #endregion
    }
}
