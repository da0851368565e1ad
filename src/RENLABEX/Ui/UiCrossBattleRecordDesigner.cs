/*
 * A window that lists cross-server battle records in a recycling list control and shows a
 * placeholder when there are none. Init subscribes to the logic's EventRecordRefresh and installs
 * OnSetUpObj as the cell factory. ShowFinished and each refresh event pass the record count to the
 * list control and toggle the empty hint. Release unsubscribes, detaches the factory and lets the
 * list control return its cells to the logic.
 */
namespace RENLABEX.Ui
{
    using System;
    using UnityEngine;

    [BomberUiPanelEditor]
    public class UiCrossBattleRecordDesigner : NGUIDesignerBase
    {
        [SerializeField]
        [Header("Listcontrol")]
        private RENLABEXListControl m_listControl;
        [SerializeField]
        [Header("关闭按钮")]
        private GameObject m_objClose;
        [Header("无显示")]
        [SerializeField]
        private GameObject m_objNoPanel;
        private UiCrossBattleRecordLogic m_iUiLogic;

        public override void Init()
        {
            base.Init();
            // This is a direct cast taken after base.Init. Release relies on it being set, because
            // it dereferences m_iUiLogic without a null check.
            this.m_iUiLogic = (UiCrossBattleRecordLogic) base.UiLogic;
            this.m_iUiLogic.EventRecordRefresh += new System.Action(this.OnRecordRefresh);
            ToolsForUI.AddClickEvent(this.m_objClose, new UIEventListener.VoidDelegate(this.OnClickClose));
            if (this.m_listControl != null)
            {
                this.m_listControl.EventSetupObj = new RENLABEXListControl.DelegateSetupObj(this.OnSetUpObj);
            }
        }

        public override void Release()
        {
            // Removing a freshly built delegate works because delegates compare equal by target
            // and method.
            this.m_iUiLogic.EventRecordRefresh -= new System.Action(this.OnRecordRefresh);
            if (this.m_listControl != null)
            {
                this.m_listControl.EventSetupObj = null;
                this.m_listControl.Release(base.UiLogic);
            }
            this.m_iUiLogic = null;
            base.Release();
        }

        public override void ShowFinished()
        {
            base.ShowFinished();
            this.OnRecordRefresh();
        }

        private void OnClickClose(GameObject go)
        {
            base.UiLogic.Close();
        }

        private GameObject OnSetUpObj(int nIndex)
        {
            GameObject target = null;
            // Cells already queued by the list control are reused before a new prefab instance is
            // loaded.
            if (this.m_listControl.CellQueue.Count > 0)
            {
                target = this.m_listControl.CellQueue.Dequeue();
            }
            else
            {
                target = base.UiLogic.AddPanelWithPathAndLoacalData("Assets/Source_UI/UISource/Source_Prefab/package_ui_ServiceBattleWindow/ServiceBattleLogWindow_Model.prefab", this.m_listControl.transform);
            }
            if (target == null)
            {
                return null;
            }
            UiCrossBattleRecordItemPanel component = target.GetComponent<UiCrossBattleRecordItemPanel>();
            if (component == null)
            {
                // An object that lacks the row component is handed back to the logic, and null
                // tells the list control that no cell was made.
                base.UiLogic.RemovePanel(target);
                return null;
            }
            component.UiLogic = base.UiLogic;
            component.Init();
            // nIndex is used directly on LtRecords, so it must stay below the count passed to
            // RefreshCellCount in OnRecordRefresh.
            component.SetData(this.m_iUiLogic.LtRecords[nIndex]);
            return target;
        }

        private void OnRecordRefresh()
        {
            // A null record list counts as empty, which gives zero cells and turns the no-record
            // placeholder on.
            int count = (this.m_iUiLogic.LtRecords != null) ? this.m_iUiLogic.LtRecords.Count : 0;
            if (this.m_listControl != null)
            {
                this.m_listControl.RefreshCellCount(count, true, true);
            }
            CTools.SetActive(this.m_objNoPanel, count == 0);
        }
    }
}
