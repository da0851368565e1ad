/*
 * Lists the antique dynasties held by the logic as panels in a table inside a scroll view.
 * ShowFinished first calls the logic's OpenCollectPanel and then rebuilds the list. Old panels are
 * removed through the logic, one prefab panel is instantiated for each dynasty entry, bound to the
 * logic and its entry, and kept in m_ltAntiqueDynastyListPanel. After the panels are added, the
 * table is repositioned and the scroll view reset. Release hands the kept panels to
 * ToolsForUI.ClearPanelList.
 */
using UnityEngine;
using System.Collections.Generic;

namespace RENLABEX.Ui
{
    [BomberUiPanelEditor]
    public class UiAuthenticateSelecDesigner : NGUIDesignerBase
    {
        [SerializeField]
        private UIScrollView m_aSelectScroll;

        [SerializeField]
        private UITable m_uiTableAntiqueDynmsty;

        private UiAuthenticateSelectLogic m_iUiLogic;

        /// <summary>
        /// Panels from the latest build. An entry whose prefab load or component lookup failed is
        /// not added, so this list can be shorter than the dynasty list.
        /// </summary>
        private List<UiAntiqueDynstyListPanel> m_ltAntiqueDynastyListPanel;

        public UiAuthenticateSelecDesigner()
        {
        }

        public override void Init()
        {
            base.Init();

            if (this.UiLogic != null)
            {
                m_iUiLogic = (UiAuthenticateSelectLogic)this.UiLogic;
            }
        }

        public override void Release()
        {
            ToolsForUI.ClearPanelList(ref m_ltAntiqueDynastyListPanel, m_iUiLogic);
            base.Release();
        }

        public override void ShowFinished()
        {
            base.ShowFinished();

            m_iUiLogic.OpenCollectPanel();

            ShowAuthenticateSelec();
        }

        void ShowAuthenticateSelec()
        {
            if (m_uiTableAntiqueDynmsty == null)
            {
                return;
            }

            // Panels from a previous show are removed before a new list replaces the old one.
            RemoveAntiqueDynastyList();
            m_ltAntiqueDynastyListPanel = new List<UiAntiqueDynstyListPanel>();

            UiAntiqueDynstyListPanel antiqueDynstyPanl = null;
            if (m_iUiLogic.ltAntiqueDynasty != null && m_iUiLogic.ltAntiqueDynasty.Count>0)
            {
                RemoveAntiqueDynastyList();

                for (int i = 0; i < m_iUiLogic.ltAntiqueDynasty.Count; i++)
                {
                    // Each dynasty entry gets its own prefab instance parented under the table.
                    GameObject obj = m_iUiLogic.AddPanelWithPathAndLoacalData("Assets/Source_UI/UISource/Source_Prefab/package_ui_Antique_SelectDynastyWindow/Antique_SelectDynastyWindow_DynastyModel.prefab", m_uiTableAntiqueDynmsty.transform);

                    if (obj != null)
                    {
                        antiqueDynstyPanl = obj.GetComponent<UiAntiqueDynstyListPanel>();

                        if (antiqueDynstyPanl != null)
                        {
                            antiqueDynstyPanl.UiLogic = UiLogic;
                            antiqueDynstyPanl.InitLogic(m_iUiLogic);

                            antiqueDynstyPanl.Setup(m_iUiLogic.ltAntiqueDynasty[i]);

                            antiqueDynstyPanl.EvntOnClickAntiqueDynastyPanel = OnClickAntiqueDynastyPanel;

                            m_ltAntiqueDynastyListPanel.Add(antiqueDynstyPanl);
                        }
                    }
                }

                // Repositioned once, after all panels have been added.
                m_uiTableAntiqueDynmsty.Reposition();
            }

            if (m_aSelectScroll != null)
            {
                // The scroll reset also runs when there are no dynasties to show.
                m_aSelectScroll.ResetPosition();
            }
        }

        void OnClickAntiqueDynastyPanel(UiAntiqueDynstyListPanel panel)
        {
        }

        void RemoveAntiqueDynastyList()
        {
           if (m_ltAntiqueDynastyListPanel != null && m_ltAntiqueDynastyListPanel.Count>0)
            {
                // Each panel's GameObject is removed through the logic, and the list is then
                // emptied so a later call finds nothing to remove.
                for (int i = 0; i < m_ltAntiqueDynastyListPanel.Count; i++)
                {
                    m_iUiLogic.RemovePanel(m_ltAntiqueDynastyListPanel[i].gameObject);
                }
                m_ltAntiqueDynastyListPanel.Clear();
            }
        }
    }

}
