/*
 * Shows every antique in the logic's current list inside a recycling list control and lets the
 * player pick one. ShowFinished wires the close button and gives SetupObj to the list control
 * together with the list's count. The control then asks SetupObj for a cell per index. Each cell
 * is reused from the control's queue or instantiated from the antique model prefab, then bound to
 * its data, index and click handler, with its toggle set from the current selection. A click
 * passes the cell's antique info to the logic's OnClickSelectAntique.
 */
using UnityEngine;
using System;
using RENLABEX.Data;
using RENLABEX.Game;

namespace RENLABEX.Ui
{
    public class UiAppraisalCheckAllAntiqueDesigner : NGUIDesignerBase
    {
        [UnityEngine.SerializeField]
        [UnityEngine.Tooltip("关闭按钮")]
        private GameObject m_btnClose = null;

        [UnityEngine.SerializeField]
        [UnityEngine.Tooltip("古董的无线列表")]
        private RENLABEXListControl m_uiListControl = null;

        private UiAppraisalCheckAllAntiqueLogic m_aUiLogic = null;

        public UiAppraisalCheckAllAntiqueDesigner()
        {
        }

        public override void Init()
        {
            this.m_aUiLogic = this.UiLogic as UiAppraisalCheckAllAntiqueLogic;

            base.Init();
        }

        public override void ShowFinished()
        {
            base.ShowFinished();

            if (this.m_btnClose != null)
            {
                // Assigned with = rather than +=, so each show replaces the handler instead of
                // adding another.
                UIEventListener.Get(this.m_btnClose).onClick = this.OnClickClose;
            }

            // The list is only set up when the logic has a current antique list.
            if (this.m_uiListControl != null && this.m_aUiLogic.CurrentAntiqueItemList != null)
            {
                this.m_uiListControl.EventSetupObj = this.SetupObj;
                this.m_uiListControl.RefreshCellCount(m_aUiLogic.CurrentAntiqueItemList.Count, true);
            }
        }

        private GameObject SetupObj(int nIndex)
        {
            // An index outside the list yields no cell.
            if (nIndex >= m_aUiLogic.CurrentAntiqueItemList.Count || nIndex < 0)
            {
                return null;
            }

            GameObject obj = null;
            // Queued cells are reused before any new prefab instance is created.
            if (this.m_uiListControl.CellQueue.Count > 0)
            {
                obj = this.m_uiListControl.CellQueue.Dequeue();
            }
            else
            {
                obj = m_aUiLogic.AddPanelWithPathAndLoacalData("Assets/Source_UI/UISource/Source_Prefab/package_ui_Antique_CommonMowdel/Antiquecommon_AntiqueModel.prefab", m_uiListControl.transform);
            }

            if (obj != null)
            {
                UiAntiqueItemPanel panelInfo = obj.GetComponent<UiAntiqueItemPanel>();

                if (panelInfo != null)
                {
                    // Binding runs for reused and new cells alike, so a dequeued cell is
                    // overwritten with this index's data and toggle state.
                    panelInfo.UiLogic = this.UiLogic;
                    panelInfo.Init(m_aUiLogic.MoudlePlay);

                    panelInfo.EventAntiqueItemPanel = OnClickItem;
                    panelInfo.SetAntiqueData(this.m_aUiLogic.CurrentAntiqueItemList[nIndex], nIndex);

                    // A selection is matched by uid. With no selection the first entry is shown as
                    // picked and every other cell is shown unpicked.
                    if (this.m_aUiLogic.aSelectAntiqueItemInfo != null)
                    {
                        bool bSelect = this.m_aUiLogic.CurrentAntiqueItemList[nIndex].strUid == m_aUiLogic.aSelectAntiqueItemInfo.strUid;
                        panelInfo.SetToggle(bSelect);
                    }
                    else
                    {
                        panelInfo.SetToggle(nIndex == 0);
                    }
                }

                return obj;
            }

            return null;
        }

        private void OnClickItem(UiAntiqueItemPanel panel, int nIndex)
        {
            if (panel != null)
            {
                // The selection is passed on as the cell's antique info, not its index.
                m_aUiLogic.OnClickSelectAntique(panel.AntiqueItemInfo);
            }
        }

        private void OnClickClose(GameObject go)
        {
            UiLogic.Close();
        }

        public override void Release()
        {
            base.Release();
        }
    }
}
