/*
 * Shows the alliance war past battle records in a virtual list built from the window logic's
 * UnionWarBattleListInfos. Init binds to the logic, subscribes to its battle-info refresh event
 * and wires the close button. ShowFinished and each refresh event rebuild the list. The list
 * control pulls each row through SetUpObj, which reuses a queued cell or loads the row prefab.
 * Each row receives the record type held by the war module.
 */
using System.Collections.Generic;
using RENLABEX.Game;
using UnityEngine;

namespace RENLABEX.Ui
{
    /// <summary>
    /// 查看往期战绩列表
    /// </summary>
    [BomberUiPanelEditor]
    public class UiUnionWarVsRecordDesigner : NGUIDesignerBase
    {
        [SerializeField,
        Tooltip("排行列表"),]
        private RENLABEXListControl m_uiRecordList;

        [Header("按键"),
        SerializeField,
        Tooltip("关闭按键")]
        private GameObject m_aObjClose;

        private UiUnionWarDisplayVsRecordLogic m_uiLogic = null;

        /// <summary>
        /// 初始化
        /// </summary>
        public override void Init()
        {
            // If UiLogic is not this logic type, Init returns before subscribing or calling
            // base.Init.
            m_uiLogic = UiLogic as UiUnionWarDisplayVsRecordLogic;
            if (null == m_uiLogic)
            {
                return;
            }
            m_uiLogic.EventRefreshBattleInfo += OnRefreshBattleInfo;
            ToolsForUI.AddClickEvent(m_aObjClose, OnClickClose);
            base.Init();
        }

        /// <summary>
        /// 释放
        /// </summary>
        public override void Release()
        {
            if(m_uiRecordList != null)
                m_uiRecordList.Release(UiLogic);

            // Removes the subscription added in Init so a released window stops rebuilding on
            // refresh events.
            m_uiLogic.EventRefreshBattleInfo -= OnRefreshBattleInfo;

            base.Release();
        }

        public override void ShowFinished()
        {
            InitUnionVsRecordList();
        }

        /// <summary>
        /// The event's arguments are not used. The list is always rebuilt from the logic's current
        /// record list.
        /// </summary>
        private void OnRefreshBattleInfo(List<UnionWarVSInfo> infos, E_UnionWarVsRecordType vsRecordtype)
        {
            InitUnionVsRecordList();
        }

        /// <summary>
        /// 更新往期战绩列表
        /// </summary>
        private void InitUnionVsRecordList()
        {
            // A null record list leaves the list control untouched.
            if (m_uiLogic.UnionWarBattleListInfos == null)
            {
                return;
            }
            if (m_uiRecordList != null)
            {
                m_uiRecordList.EventSetupObj = SetUpObj;
                // The reposition flag is always true here, both on first show and after a refresh.
                m_uiRecordList.RefreshCellCount(m_uiLogic.UnionWarBattleListInfos.Count, true, true);
            }
        }

        private GameObject SetUpObj(int nIndex)
        {
            GameObject go = null;

            // A queued cell is reused before a new row prefab is loaded under the list.
            if (m_uiRecordList.CellQueue.Count > 0)
                go = m_uiRecordList.CellQueue.Dequeue();
            else
                go = UiLogic.AddPanelWithPathAndLoacalData("Assets/Source_UI/UISource/Source_Prefab/package_ui_UnionBattlefieldWindow/BattlefieldSurfaceWindow_listmodel.prefab", m_uiRecordList.transform);

            if (go == null)
                return null;

            UiUnionWarVsRecordItemPanel panel = go.GetComponent<UiUnionWarVsRecordItemPanel>();
            // A loaded object without the row component is removed and not handed to the list.
            if (panel == null)
            {
                UiLogic.RemovePanel(go);
                return null;
            }

            panel.UiLogic = UiLogic;
            // Init runs before SetUp so the row has its logic before filling itself.
            panel.Init();

            // Each row gets the module's current VsRecordType along with its record, so all rows
            // in one build share the same type.
            panel.SetUp(m_uiLogic.UnionWarBattleListInfos[nIndex], m_uiLogic.m_iMoudlePlay.LogicUnionWar.VsRecordType);
            panel.transform.localPosition = Vector3.zero;

            return go;
        }

        private void OnClickRecentVsRecord(GameObject go)
        {
            m_uiLogic.GetRecentVsRecord();
        }

        private void OnClickHistoryVsRecord(GameObject go)
        {
            m_uiLogic.GetHistoryVsRecord();
        }

        private void OnClickClose(GameObject go)
        {
            m_uiLogic.Close();
        }
    }
}
