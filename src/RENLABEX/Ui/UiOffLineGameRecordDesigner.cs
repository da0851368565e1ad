/*
 * Lists every offline blessing record in its own window. Init caches the logic and hooks the
 * record-refresh event and the list's cell callback; ShowFinished draws once, each later event
 * redraws, and Release unhooks both. OnRecordRefresh only sets the row count and toggles the
 * empty-state object, and the list control then calls OnSetUpObj for each row it builds.
 */
using System.Collections.Generic;
using RENLABEX.Game;
using UnityEngine;

namespace RENLABEX.Ui
{
    public class UiOffLineGameRecordDesigner : NGUIDesignerBase
    {
        [SerializeField]
        [Header("Listcontrol")]
        private RENLABEXListControl m_listControl = null;

        [SerializeField]
        [Header("关闭按钮")]
        private GameObject m_objClose = null;

        [SerializeField]
        [Header("无显示")]
        private GameObject m_objNoPanel = null;

        private UiOffLineGameRecordLogic m_iLogic = null;

        /// <summary>
        /// Read from the logic module on each access, so rows always index the current list.
        /// </summary>
        private List<COffLineRecordInfo> ltAllRecord { get { return m_iLogic.MoudlePlay.LogicOffLineGame.LtAllRecord; } }

        public override void Init()
        {
            base.Init();

            m_iLogic = UiLogic as UiOffLineGameRecordLogic;

            m_iLogic.MoudlePlay.LogicOffLineGame.EventOffLineRecordRefresh += OnRecordRefresh;

            ToolsForUI.AddClickEvent(m_objClose, OnClickClose);

            if (m_listControl != null)
            {
                m_listControl.EventSetupObj = OnSetUpObj;
            }
        }

        public override void ShowFinished()
        {
            base.ShowFinished();

            OnRecordRefresh();
        }

        public override void Release()
        {
            m_iLogic.MoudlePlay.LogicOffLineGame.EventOffLineRecordRefresh -= OnRecordRefresh;

            if (m_listControl != null)
            {
                m_listControl.EventSetupObj = null;
                m_listControl.Release(UiLogic);
            }

            base.Release();
        }

        private void OnRecordRefresh()
        {
            // If the list is null nothing changes, the empty-state object included.
            if (ltAllRecord != null)
            {
                if (m_listControl != null)
                {
                    m_listControl.RefreshCellCount(ltAllRecord.Count);
                }

                CTools.SetActive(m_objNoPanel, ltAllRecord.Count == 0);
            }
        }

        /// <summary>
        /// Takes a recycled cell from CellQueue if one exists, else loads the giving-list prefab; a
        /// cell lacking UiOffLineGameRecordPanel is removed and null returned.
        /// </summary>
        private GameObject OnSetUpObj(int nIndex)
        {
            GameObject objCell = null;

            if (m_listControl.CellQueue.Count > 0)
            {
                objCell = m_listControl.CellQueue.Dequeue();
            }
            else
            {
                objCell = UiLogic.AddPanelWithPathAndLoacalData("Assets/Source_UI/UISource/Source_Prefab/package_ui_OfflineWindow/GivingInformationWindow_GivingList.prefab", m_listControl.transform);
            }
            if (objCell == null)
            {
                return null;
            }

            var panelRecord = objCell.GetComponent<UiOffLineGameRecordPanel>();
            if (panelRecord == null)
            {
                UiLogic.RemovePanel(objCell);
                return null;
            }

            panelRecord.UiLogic = UiLogic;
            panelRecord.Init();
            // No second argument, so the panel uses its full-list text, which includes the date.
            panelRecord.SetData(ltAllRecord[nIndex]);

            return objCell;
        }
        
        private void OnClickClose(GameObject go)
        {
            UiLogic.Close();
        }

    }

}
