/*
 * A two-column picker for team targets. Init builds one left panel per TeamTargetData category,
 * and each left panel's setup caches that category's child names. The first category also builds
 * the right column with its first child selected. Clicking a left item rebuilds the right column
 * for that category, and clicking a right item records the child index. The cancel-button handler
 * turns the chosen category and child into one flat target id for the logic's EventOnClick, while
 * the ensure button closes the window.
 */
using RENLABEX.Data;
using System.Collections.Generic;
using RENLABEX;
using UnityEngine;

namespace RENLABEX.Ui
{
    public class UiTeamObjectivesDesigner : NGUIDesignerBase
    {
        [SerializeField]
        [Tooltip("左边ScrollView")]
        private UIScrollView m_uiLeftScrollView;

        [SerializeField]
        [Tooltip("右边ScrollView")]
        private UIScrollView m_uiRightScrollView;

        [SerializeField]
        [Tooltip("左边按钮挂点")]
        private UITable m_uiLeftTable;

        [SerializeField]
        [Tooltip("右边按钮挂点")]
        private UITable m_uiRightTable;

        [SerializeField]
        [Tooltip("取消按钮")]
        private UIButton m_uiEnsureButton;

        [SerializeField]
        [Tooltip("确定按钮")]
        private UIButton m_uiCancelButton;

        private UiTeamObjectivesLogic m_Logic;
        private TeamTargetData[] m_aTeamTargetData;
        /// <summary>
        /// Selected category index (left column) and selected child index within it (right column);
        /// together they make up the flat id in CancelButton.
        /// </summary>
        private int m_nIndex;
        private int m_nListIndex;

        /// <summary>
        /// Entry k is the child-name list added by the k-th left-panel callback, and
        /// EventButtonDown reads it by category index, so the two line up only when the callbacks
        /// come in index order.
        /// </summary>
        List<ChildNames> m_ArrChildNames = new List<ChildNames>();
        List<UiTeamObjectivesPanle> m_LeftUiTeamObjectivesPanle = new List<UiTeamObjectivesPanle>();
        List<UiTeamObjectivesPanle> m_RightUiTeamObjectivesPanle = new List<UiTeamObjectivesPanle>();

        public override void Init()
        {
            base.Init();
            // The cast assumes the attached logic is a UiTeamObjectivesLogic.
            m_Logic = (UiTeamObjectivesLogic)UiLogic;
            m_aTeamTargetData = TeamTargetData.GetNames();
            if (m_uiEnsureButton != null)
            {
                UIEventListener.Get(m_uiEnsureButton.gameObject).onClick = EnsureButton;
            }
            if (m_uiCancelButton != null)
            {
                UIEventListener.Get(m_uiCancelButton.gameObject).onClick = CancelButton;
            }

            ToolsForUI.AddPanelList(ref m_LeftUiTeamObjectivesPanle, m_Logic, m_aTeamTargetData.Length,"Assets/Source_UI/UISource/Source_Prefab/package_ui_Team_SelectTargetWindow/SelectTarget_Class1.prefab",m_uiLeftTable.transform, EventLeftTeamObjectives);
            m_uiLeftTable.Reposition();
        }

        void CancelButton(GameObject go)
        {
            int nTargetid = 0;
            // The id counts the children of every earlier category and then adds the child index.
            // For example, with categories of 3 and 4 children, category 1 child 2 gives 3 + 2 =
            // 5.
            for (int i = 0; i < m_nIndex; ++i)
            {
                nTargetid += m_aTeamTargetData[i].GetChildNames().m_Names.Length;
            }

            nTargetid += m_nListIndex;
            m_Logic.EventOnClick(nTargetid);
        }

        void EnsureButton(GameObject go)
        {
            m_Logic.Close();
        }

        void EventLeftTeamObjectives(UiTeamObjectivesPanle aPanel, int nIndex)
        {
            aPanel.DataID = nIndex;
            aPanel.EventButtonDown = EventButtonDown;
            aPanel.m_aName = m_aTeamTargetData[nIndex].c_name;
            aPanel.Init();
            m_ArrChildNames.Add(m_aTeamTargetData[nIndex].GetChildNames());
            // Only the first category's callback selects itself and fills the right column, so the
            // window opens on category 0, child 0.
            if (nIndex == 0)
            {
                ClearRightUiTeam();
                aPanel.SetButtonDown();
                m_nIndex = 0;
                m_nListIndex = 0;
              
                // m_nListIndex is reset to 0 when the category changes, matching the first child
                // shown selected.
                ToolsForUI.AddPanelList(ref m_RightUiTeamObjectivesPanle, m_Logic, m_ArrChildNames[nIndex].m_Names.Length, "Assets/Source_UI/UISource/Source_Prefab/package_ui_Team_SelectTargetWindow/SelectTarget_Class2.prefab",m_uiRightTable.transform, EventRightTeamObjectives);

                m_uiRightTable.Reposition();
            }
        }

        void EventButtonDown(int Index)
        {
            // The old right panels are removed before the new ones are built, so the column holds
            // only the chosen category's children.
            ClearRightUiTeam();
            m_nIndex = Index;
            m_nListIndex = 0;
            ToolsForUI.AddPanelList(ref m_RightUiTeamObjectivesPanle, m_Logic, m_ArrChildNames[Index].m_Names.Length, "Assets/Source_UI/UISource/Source_Prefab/package_ui_Team_SelectTargetWindow/SelectTarget_Class2.prefab", m_uiRightTable.transform, EventRightTeamObjectives);
            m_uiRightTable.Reposition();
        }

        void ClearRightUiTeam()
        {
            for (int i = 0; i < m_RightUiTeamObjectivesPanle.Count; ++i)
            {
                if (m_RightUiTeamObjectivesPanle[i] != null)
                {
                    m_Logic.RemovePanel(m_RightUiTeamObjectivesPanle[i].gameObject);
                }
            }
            m_RightUiTeamObjectivesPanle.Clear();
        }

        void EventRightTeamObjectives(UiTeamObjectivesPanle aPanel, int nIndex)
        {
            aPanel.DataID = nIndex;
            aPanel.EventButtonDown = EventListButtonDown;
            // Names are read from m_aTeamTargetData[m_nIndex], so m_nIndex must be set before
            // AddPanelList runs; both callers set it first.
            aPanel.m_aName = m_aTeamTargetData[m_nIndex].GetChildNames().m_Names[nIndex].Txt;

            aPanel.Init();
            // The first child is toggled on visually, matching m_nListIndex after a category change.
            if (nIndex == 0)
            {
                aPanel.SetButtonDown();
            }
        }

        void EventListButtonDown(int Index)
        {
            // Only the index is stored; nothing is sent until the cancel-button handler builds the
            // id.
            m_nListIndex = Index;
        }

        public override void Release()
        {
            base.Release();
        }
    }
}
