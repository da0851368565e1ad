/*
 * Lists the privileges that belong to the dragon group's current level, inside the team details
 * window. Init takes the details logic from UiLogic. SetUp(int) places the scroll panel above a
 * given depth. SetUp() reads the group level, looks up that level's data, and builds one row per
 * privilege before laying them out. ClearList releases every row and is called both before each
 * rebuild and on Release.
 */
using System.Collections.Generic;
using UnityEngine;
using LiteCommon;
using RENLABEX.Game;
using RENLABEX.Data;

namespace RENLABEX.Ui
{
    public class UiMyPeculiarityPanel : NGUIPanelBase
    {
        /// <summary>
        /// 基础特性的滑动
        /// </summary>
        [SerializeField, Tooltip("特性的滑动")]
        private UIScrollView m_uiPreogativeScrollView;
        /// <summary>
        /// 基础特性的挂点
        /// </summary>
        [SerializeField, Tooltip("特性的挂点")]
        private UITable m_uiPreogativePoint;
        /// <summary>
        /// 特权的说明
        /// </summary>
        [SerializeField, Tooltip("特权说明")]
        private UILabel m_uiPreogativeDeclare;

        /// <summary>
        /// Rows built by SetUp(); ClearList releases and clears them.
        /// </summary>
        private List<UiMyDragonTeamDetailsPeculiarityPanel> m_uiLtPreogativeModel;
        private UiMyDragonTeamDetailsLogic m_iUiLogic;
        /// <summary>
        /// Group info read on the last SetUp(); its level picks the privilege data and is passed to
        /// each row.
        /// </summary>
        private MyDragonGroupMajorInfo m_aMyDragonGroupMajorInfo;

        public override void Init()
        {
            m_iUiLogic = UiLogic as UiMyDragonTeamDetailsLogic;
            base.Init();
        }

        public override void Release()
        {
            ClearList();
            base.Release();
        }

        public void ClearList()
        {
            // Passed to ClearPanelList so each row's own Release runs while the list is cleared;
            // null entries are skipped.
            NGUIDesignerBase.DelegateNGUIDesignerUpdatePanel<UiMyDragonTeamDetailsPeculiarityPanel> aClear = (aPanel, nIndex) =>
            {
                if (aPanel != null)
                {
                    aPanel.Release();
                }
            };
            ToolsForUI.ClearPanelList(ref m_uiLtPreogativeModel, m_iUiLogic, aClear);
        }

        /// <summary>
        /// Sets the scroll panel's depth 50 above the given depth, for example 10 gives 60, so it
        /// draws over panels at the caller's depth.
        /// </summary>
        public void SetUp(int nPanelDepth)
        {
            if (m_uiPreogativeScrollView != null)
            {
                var aPanel = m_uiPreogativeScrollView.GetComponent<UIPanel>();
                if (aPanel != null)
                {
                    aPanel.depth = nPanelDepth + 50;
                }
            }
        }
        
        public void SetUp()
        {
            // Without the details logic there is no group info to read, so nothing is built.
            if (m_iUiLogic == null)
            {
                return;
            }

            m_aMyDragonGroupMajorInfo = m_iUiLogic.DragonGroupMajorInfo;
            if (m_aMyDragonGroupMajorInfo == null)
            {
                BLog.E("寻龙团信息为空");
                return;
            }

            if (m_uiPreogativeDeclare != null)
            {
                m_uiPreogativeDeclare.text = CTools.GetTextByStrID(90095626);
            }

            // Level data is looked up by the current group level; if none is found, the previous
            // rows stay in place.
            var aNowTeamModel = DragonTeamData.GetDragonTeamDataByLevel(m_aMyDragonGroupMajorInfo.grouplevel);
            if (aNowTeamModel == null)
            {
                return;
            }

            if (aNowTeamModel.LtTeamPrivilege != null && m_uiPreogativePoint != null)
            {
                // Old rows are released before the rebuild so they don't pile up.
                ClearList();

                if (m_uiLtPreogativeModel == null)
                {
                    m_uiLtPreogativeModel = new List<UiMyDragonTeamDetailsPeculiarityPanel>();
                }

                GameObject aObject = null;
                UiMyDragonTeamDetailsPeculiarityPanel aPanel = null;
                for (int i = 0; i < aNowTeamModel.LtTeamPrivilege.Count; i++)
                {
                    aObject = m_iUiLogic.AddPanelWithPathAndLoacalData("Assets/Source_UI/UISource/Source_Prefab/package_ui_GoldTeamWindow/DragonGroupMainWindow_GroupPower_ListModel.prefab", m_uiPreogativePoint.transform);
                    if (aObject == null)
                    {
                        continue;
                    }
                    aPanel = aObject.GetComponent<UiMyDragonTeamDetailsPeculiarityPanel>();
                    if (aPanel == null)
                    {
                        // An instance without the row component is removed, so no empty object is
                        // left in the table.
                        m_iUiLogic.RemovePanel(aObject);
                        continue;
                    }
                    aPanel.UiLogic = m_iUiLogic;
                    aPanel.Init();
                    // Each row gets its privilege entry together with the current group level.
                    aPanel.SetUp(aNowTeamModel.LtTeamPrivilege[i], m_aMyDragonGroupMajorInfo.grouplevel);
                    m_uiLtPreogativeModel.Add(aPanel);
                }

                if (m_uiPreogativeScrollView == null)
                {
                    // Falls back to a scroll view on the table's parent when none was assigned in
                    // the inspector.
                    m_uiPreogativeScrollView = m_uiPreogativePoint.transform.parent.GetComponent<UIScrollView>();
                }

                // Layout runs after all rows exist, then the scroll is reset to its start.
                m_uiPreogativePoint.Reposition();
                if (m_uiPreogativeScrollView != null)
                {
                    m_uiPreogativeScrollView.ResetPosition();
                }
            }

        }

    }
}
