/*
 * Lists the experience bonuses as label panels in a table and stretches a background to fit them.
 * Init hooks the logic's update event and the table's reposition callback. ShowFinished and each
 * update call Setup, which clears the old panels, adds one per positive bonus and repositions the
 * table. The reposition callback then resizes the background, and Release clears the panels.
 */
using System.Collections.Generic;
using UnityEngine;
using RENLABEX.Game;

namespace RENLABEX.Ui
{
    public class UiExpPlusDesigner : NGUIDesignerBase
    {
        #region 成员变量

        public UITable m_uiTable;
        public Transform m_trsRoot;
        public UISprite m_uiSpriteBg;

        /// <summary>
        /// Stays null if UiLogic is not a UiExpPlusLogic, and Setup then does nothing.
        /// </summary>
        private UiExpPlusLogic m_aLogic;

        /// <summary>
        /// Holds every panel created by SetupOne so that ClearExpPlusLabel can release all of them.
        /// </summary>
        private List<UiLabelPanel> m_ltTextPanels = new List<UiLabelPanel>();

        #endregion

        #region 方法

        public override void Init()
        {
            base.Init();
            if (UiLogic != null && m_uiTable != null)
            {
                m_aLogic = UiLogic as UiExpPlusLogic;
                // Plain assignment replaces any handler already set on the event, rather than
                // adding to it.
                m_aLogic.EventExpPlusUpdate = OnExpPlusUpdate;
                m_uiTable.onReposition = OnReposition;
            }
        }

        public override void ShowFinished()
        {
            base.ShowFinished();
            Setup();
        }

        private void OnReposition()
        {
            if (m_uiSpriteBg != null)
            {
                Bounds bd = NGUIMath.CalculateRelativeWidgetBounds(m_trsRoot);
                // The background height is the content height plus a 40-unit margin. For example,
                // bounds 200 high give a height of 240.
                m_uiSpriteBg.height = (int)bd.size.y + 40;
            }
        }

        private void OnExpPlusUpdate()
        {
            Setup();
        }

        public override void Release()
        {
            ClearExpPlusLabel();
            base.Release();
        }

        private void SetupOne(string strText)
        {
            // The tip prefab is created as a child of the table, so the table's Reposition lays it
            // out.
            GameObject objPanel = UiLogic.AddPanelWithPathAndLoacalData("Assets/Source_UI/UISource/Source_Prefab/package_ui_ExpTipsWindow/exptipswindow_tipsModel.prefab", m_uiTable.transform);
            if(objPanel == null)
            {
                return;
            }
            UiLabelPanel panel = objPanel.GetComponent<UiLabelPanel>();
            if(panel == null)
            {
                // An object without a UiLabelPanel is destroyed so that no untracked object is
                // left in the table.
                GameObject.Destroy(objPanel);
                return;
            }
            panel.Init();
            panel.Setup(strText);
            m_ltTextPanels.Add(panel);
        }
        private void Setup()
        {
            if(m_aLogic != null && m_uiTable != null)
            {
                // Old panels are removed first, so calling Setup again replaces the lines instead
                // of duplicating them.
                ClearExpPlusLabel();
                CExpPlus aExpPlus = m_aLogic.ExpPlus;
                if(aExpPlus != null)
                {
                    // A line is added only for a bonus above zero, and lines are added in the
                    // order team, full level, prop int, prop percent.
                    if(aExpPlus.nTeamExpPlus > 0)
                    {
                        string strInfo = CTools.GetTextByStrID(90090232);
                        SetupOne(string.Format(strInfo, aExpPlus.nTeamExpPlus));
                    }
                    if(aExpPlus.aFullLevelExpPlus != null && aExpPlus.aFullLevelExpPlus.nFullLevelCount > 0)
                    {
                        string strInfo = CTools.GetTextByStrID(90090233);
                        // This text takes two values, the full-level count and its bonus.
                        SetupOne(string.Format(strInfo, aExpPlus.aFullLevelExpPlus.nFullLevelCount, aExpPlus.aFullLevelExpPlus.nFullLevelExpPlus));
                    }
                    if (aExpPlus.nPropInt > 0)
                    {
                        string strInfo = CTools.GetTextByStrID(90090234);
                        SetupOne(string.Format(strInfo, aExpPlus.nPropInt));
                    }
                    if (aExpPlus.nPropPercent > 0)
                    {
                        string strInfo = CTools.GetTextByStrID(90090235);
                        SetupOne(string.Format(strInfo, aExpPlus.nPropPercent));
                    }
                }
                // Reposition runs even when no lines were added, so the background is recomputed
                // for the empty list.
                m_uiTable.Reposition();
            }
        }

        private void ClearExpPlusLabel()
        {
            if(m_ltTextPanels != null)
            {
                UiLabelPanel panel = null;
                for(int i =0; i < m_ltTextPanels.Count; ++i)
                {
                    panel = m_ltTextPanels[i];
                    if(panel != null)
                    {
                        panel.Release();
                        // Each panel is released, then removed through the UI logic, and the list
                        // is cleared for the next Setup.
                        UiLogic.RemovePanel(panel.gameObject);
                    }
                }
                m_ltTextPanels.Clear();
            }
        }
        #endregion
    }
}
