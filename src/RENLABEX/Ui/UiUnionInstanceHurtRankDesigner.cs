/*
 * Shows the damage ranking for a guild instance in a recycling list control, with the player's own
 * rank in a separate row and a tip when the list is empty. Data comes from the module's cached
 * hurt list when the window is shown, and again whenever the module raises
 * RefreshUnionInstanceHurtList. The list control builds its cells through SetUpObj, which reads
 * m_ltMemberInfo by index. Release unsubscribes the event and releases the list and the own-rank
 * row.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using RENLABEX;
using RENLABEX.Engine;
using RENLABEX.Ui;
using RENLABEX.Game;
using RENLABEX.Data;

namespace RENLABEX.Ui
{
    public class UiUnionInstanceHurtRankDesigner : NGUIDesignerBase
    {
        [SerializeField]
        [Header("排行ListControl挂点")]
        RENLABEXListControl m_aListControl;

        [SerializeField]
        [Header("自己的排行挂点")]
        UiUnionInstanceHurtRankItemPanel m_aSelfRank;
        
        [SerializeField]
        [Header("无排行信息提示")]
        GameObject m_ObjTip;

        [SerializeField]
        [Header("关闭按钮")]
        private GameObject m_ObjCloseBtn;
        public UiUnionInstanceHurtRankLogic m_uiLogic;
        /// <summary>
        /// Holds the list passed to the latest RefreshList call. SetUpObj reads from it by cell
        /// index, so it must stay in step with the cell count given to the list control.
        /// </summary>
        private List<CUnionInstanceMemberInfo> m_ltMemberInfo;

        public override void Init()
        {
            base.Init();

            m_uiLogic = this.UiLogic as UiUnionInstanceHurtRankLogic;
            m_uiLogic.MoudlePlay.LogicUnion.UnionInstance.RefreshUnionInstanceHurtList += RefreshList;

            ToolsForUI.AddClickEvent(m_ObjCloseBtn, OnClickCloseBtn);
            if (m_aSelfRank != null)
            {
                // The own-rank row is set up once here and then only fed new data on each refresh.
                m_aSelfRank.UiLogic = this.UiLogic;
                m_aSelfRank.Init();
            }
        }

        private void RefreshList(List<CUnionInstanceMemberInfo> ltInfos)
        {
            // With an empty or null list, the tip is shown and the own-rank row is hidden; the
            // list control and cached data are cleared.
            if (ltInfos == null || ltInfos.Count == 0)
            {
                if (m_aListControl != null)
                {
                    m_aListControl.RefreshCellCount(0, true);
                }
                m_ltMemberInfo = null;
                CommonDesigner.SetObjectVisable(m_aSelfRank, false);
                CTools.SetActive(m_ObjTip, true);
                return;
            }
            m_ltMemberInfo = ltInfos;
            CTools.SetActive(m_ObjTip,  false);
            CommonDesigner.SetObjectVisable(m_aSelfRank, true);
            if (m_aListControl != null)
            {
                // The setup callback is set before the cell count changes, so the new cells are
                // built through SetUpObj.
                m_aListControl.EventSetupObj = SetUpObj;
                m_aListControl.RefreshCellCount(m_ltMemberInfo.Count, true);
            }
            if (m_aSelfRank != null)
            {
                m_aSelfRank.SetData(m_uiLogic.GetSelfRank());
            }
        }

        /// <summary>
        /// Reuses a queued cell when one is available and loads the row prefab otherwise, then
        /// binds member nIndex to it. A cell that lacks the row component is removed and no cell is
        /// returned.
        /// </summary>
        private GameObject SetUpObj(int nIndex)
        {
            GameObject go = null;
            if (m_aListControl.CellQueue.Count > 0)
                go = m_aListControl.CellQueue.Dequeue();
            else
                go = UiLogic.AddPanelWithPathAndLoacalData("Assets/Source_UI/UISource/Source_Prefab/package_ui_UnionCopyWindow/unioncopy_RankWindowList.prefab", m_aListControl.transform);
            if (go == null)
                return null;
            UiUnionInstanceHurtRankItemPanel uiPanel = go.GetComponent<UiUnionInstanceHurtRankItemPanel>();
            if (uiPanel == null)
            {
                UiLogic.RemovePanel(go);
                return null;
            }
            uiPanel.UiLogic = this.UiLogic;
            uiPanel.Init();
            uiPanel.SetData(m_ltMemberInfo[nIndex]);
            return go;
        }

        public override void ShowFinished()
        {
            base.ShowFinished();
            // Draws whatever list the module already holds; a null or empty list shows the tip.
            RefreshList(m_uiLogic.MoudlePlay.LogicUnion.UnionInstance.UnionInstanceHurtList);
        }

        public override void Release()
        {
            // Paired with the subscription in Init, so a reopened window does not receive the
            // refresh twice.
            m_uiLogic.MoudlePlay.LogicUnion.UnionInstance.RefreshUnionInstanceHurtList -= RefreshList;
            if (m_aListControl != null)
            {
                m_aListControl.Release(UiLogic);
            }
            if (m_aSelfRank != null)
            {
                m_aSelfRank.Release();
            }

            base.Release();
        }

        private void OnClickCloseBtn(GameObject go)
        {
            m_uiLogic.Close();
        }
    }
}
