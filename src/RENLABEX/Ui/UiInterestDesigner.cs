/*
 * Lists every interest as a panel in a scrolling table, one panel per entry in the logic's
 * InterestInfoList. Init subscribes Setup to the role info's EventInterestUpdate, so any interest
 * update rebuilds the whole list. It also sets the logic's upgrade-success callback, which
 * refreshes only the matching panel. Release unsubscribes before clearing the panels and nulling
 * the logic.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using RENLABEX.Game;
using RENLABEX.Data;

namespace RENLABEX.Ui
{
    public class UiInterestDesigner : NGUIDesignerBase
    {
        public UITable m_uiTable;

        public UIScrollView m_uiScrollView;

        List<UiInterestPanel> m_ltInterestPanels;

        UiInterestLogic m_aUiLogic = null;

        public override void Init()
        {
            base.Init();
            m_aUiLogic = UiLogic as UiInterestLogic;
            if (m_aUiLogic != null)
            {
                // The callback is assigned, not added, so it replaces any earlier upgrade-success
                // handler on this logic.
                m_aUiLogic.EventInterestUpgradeSuccess = OnUpgradeSuccess;
                m_aUiLogic.MoudlePlay.RoleInfo.EventInterestUpdate += Setup;
                Setup();
            }
        }

        void Setup()
        {
            // Old panels are cleared first, so each rebuild triggered by an interest update does
            // not stack duplicate rows.
            ClearInterestsList();
            if (m_uiTable != null && m_aUiLogic.InterestInfoList != null)
            {
                DelegateNGUIDesignerUpdatePanel<UiInterestPanel> EventUpdata = (UiInterestPanel aPanel, int nIndex) =>
                {
                    if (aPanel != null)
                    {
                        // Each panel is given the shared UiLogic and initialised before its
                        // interest info is applied.
                        aPanel.UiLogic = UiLogic;
                        aPanel.Init();
                        aPanel.Setup(m_aUiLogic.InterestInfoList[nIndex]);
                    }
                };
                ToolsForUI.AddPanelList<UiInterestPanel>(ref m_ltInterestPanels, UiLogic, m_aUiLogic.InterestInfoList.Count, "Assets/Source_UI/UISource/Source_Prefab/package_ui_SecondaryJobWindow/secondaryjob.prefab", m_uiTable.transform, EventUpdata);
                m_uiTable.Reposition();
                if (m_uiScrollView != null)
                {
                    // The scroll position is reset to the start after the table layout changes.
                    m_uiScrollView.ResetPosition();
                }
            }
        }

        public override void Release()
        {
            if (m_aUiLogic != null)
            {
                // The event is removed before m_aUiLogic is nulled, because Setup dereferences
                // m_aUiLogic and must not run after Release.
                m_aUiLogic.MoudlePlay.RoleInfo.EventInterestUpdate -= Setup;
                m_aUiLogic = null;
            }
            ClearInterestsList();
            base.Release();
        }

        void ClearInterestsList()
        {
            ToolsForUI.ClearPanelList<UiInterestPanel>(ref m_ltInterestPanels, UiLogic, OnReleasePanel);
        }


        void OnReleasePanel(UiInterestPanel aPanel, int nIndex)
        {
            if (aPanel != null)
            {
                aPanel.Release();
            }
        }

        void OnUpgradeSuccess(int nInterestId)
        {
            if (m_ltInterestPanels == null)
            {
                return;
            }
            UiInterestPanel aInterestPanel = null;
            for (int i = 0; i < m_ltInterestPanels.Count; i++)
            {
                aInterestPanel = m_ltInterestPanels[i];
                // Panels are matched by nID, and only the first match is refreshed, from its own
                // stored info. If no panel matches, nothing happens.
                if (aInterestPanel != null && aInterestPanel.CurInterestInfo != null && aInterestPanel.CurInterestInfo.nID == nInterestId)
                {
                    aInterestPanel.Setup(aInterestPanel.CurInterestInfo);
                    return;
                }
            }
        }
    }
}
