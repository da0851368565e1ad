/*
 * Shows the list of team invitations the player has received and keeps it in step with the
 * invitation logic. Init casts UiLogic to the invitation logic and subscribes to its new-invite
 * and refuse-or-fail events. It then builds one row per entry in BeInviteTeamList. Each row is
 * created by SetUpOneItem from a prefab under the table, gets the logic's agree, refuse and
 * open-instance handlers, and is recorded in ltBeInviteItemList. RemoveOne and ReleaseAllTeamItem
 * use that list to release and remove rows. Release unsubscribes and removes all rows, and it
 * relies on Init having set the logic.
 */
namespace RENLABEX.Ui
{
    using UnityEngine;
    using System.Collections.Generic;
    using RENLABEX;
    using RENLABEX.Game;

    [BomberUiPanelEditor]
    public class UiBeInvitedTeamDesigner : NGUIDesignerBase
    {
        public UITable m_UITableInviteList;
        public UIScrollView m_uiScrollView;

        UiBeInvitedTeamLogic m_BeInviteTeamLogic = null;

        /// <summary>
        /// Holds every row created by SetUpOneItem and not yet removed. RemoveOne searches it by
        /// team id and sprite id.
        /// </summary>
        List<UiBeInviteTeamInfoItem> ltBeInviteItemList = new List<UiBeInviteTeamInfoItem>();

        public override void Init()
        {
            // With no logic there is nothing to subscribe to, so base.Init and the first build are
            // skipped as well.
            if (UiLogic == null)
                return;
            m_BeInviteTeamLogic = (UiBeInvitedTeamLogic)UiLogic;
            m_BeInviteTeamLogic.EventBeInvite += ShowNew;
            m_BeInviteTeamLogic.EventApplyInviteRefuseOrFail += RemoveOne;
            base.Init();
            ShowAllList();
        }

        public override void Release()
        {
            m_BeInviteTeamLogic.EventBeInvite -= ShowNew;
            m_BeInviteTeamLogic.EventApplyInviteRefuseOrFail -= RemoveOne;
            ReleaseAllTeamItem();
            base.Release();
        }

        /// <summary>
        /// Returns false only when the prefab or its row component cannot be loaded. A null info
        /// adds nothing but still returns true, so callers treat it as success.
        /// </summary>
        private bool SetUpOneItem(CLogicTeam.CBeInviteTeamInfo info)
        {
            if (info != null)
            {
                GameObject pPanel = m_BeInviteTeamLogic.AddPanelWithPathAndLoacalData("Assets/Source_UI/UISource/Source_Prefab/package_ui_InviteTeamWindow/InviteTeamWindow_InviteModel.prefab",
                                     m_UITableInviteList.transform);
                if (pPanel == null)
                {
                    LiteCommon.BLog.E("Assets/Source_UI/UISource/Source_Prefab/package_ui_InviteTeamWindow/InviteTeamWindow_InviteModel.prefab Can't Load GameObject!");
                    return false;
                }
                UiBeInviteTeamInfoItem cTemp = pPanel.GetComponent<UiBeInviteTeamInfoItem>();
                if (cTemp == null)
                {
                    m_BeInviteTeamLogic.RemovePanel(pPanel);
                    LiteCommon.BLog.E("Assets/Source_UI/UISource/Source_Prefab/package_ui_InviteTeamWindow/InviteTeamWindow_InviteModel.prefab Can't Load <UiBeInviteTeamInfoItem> Script!");
                    return false;
                }

                // Init comes before SetData so the row is initialised before its widgets are
                // filled.
                cTemp.Init();
                cTemp.SetData(info);

                // Removing each handler before adding it keeps every handler attached exactly
                // once, even if this row object already had them.
                cTemp.EventAgree -= m_BeInviteTeamLogic.AgreeInvite;
                cTemp.EventRefuse -= m_BeInviteTeamLogic.RefuseInvite;
                cTemp.EventOpenInstance -= m_BeInviteTeamLogic.OpenInstance;

                cTemp.EventAgree += m_BeInviteTeamLogic.AgreeInvite;
                cTemp.EventRefuse += m_BeInviteTeamLogic.RefuseInvite;
                cTemp.EventOpenInstance += m_BeInviteTeamLogic.OpenInstance;

                ltBeInviteItemList.Add(cTemp);
            }
            return true;
        }

        private void ShowAllList()
        {
            if (m_BeInviteTeamLogic != null && m_UITableInviteList != null)
            {
                List<CLogicTeam.CBeInviteTeamInfo> ltTemp1 = this.m_BeInviteTeamLogic.BeInviteTeamList;
                if (ltTemp1 != null)
                {
                    for (int i = 0; i < ltTemp1.Count; i++)
                    {
                        CLogicTeam.CBeInviteTeamInfo info = ltTemp1[i];
                        // A load failure stops the whole build at once. Rows after the failing one
                        // are not created, and the table is neither repositioned nor scrolled
                        // back.
                        if (!SetUpOneItem(info))
                            return;
                    }
                    m_UITableInviteList.Reposition();
                    if (m_uiScrollView != null)
                        m_uiScrollView.ResetPosition();
                }
            }
        }

        /// <summary>
        /// Runs for each new invitation the logic raises. The table is laid out again only when a
        /// row was actually added.
        /// </summary>
        private void ShowNew(CLogicTeam.CBeInviteTeamInfo teamInfo)
        {
            if (SetUpOneItem(teamInfo))
            {
                m_UITableInviteList.Reposition();
                if (m_uiScrollView != null)
                    m_uiScrollView.ResetPosition();
            }
        }

        /// <summary>
        /// Runs when an invitation is refused or fails. Up to two rows can go in one call: first
        /// the row whose team id matches, then the row whose sender sprite id matches. For example,
        /// with nTeamId 0 only the sprite id pass runs.
        /// </summary>
        private void RemoveOne(int nTeamId, int nSpriteId)
        {
            if (m_BeInviteTeamLogic != null && m_UITableInviteList != null)
            {
                if (nTeamId != 0)
                {
                    for (int ii = 0; ii < ltBeInviteItemList.Count; ii++)
                    {
                        UiBeInviteTeamInfoItem teamItem = ltBeInviteItemList[ii];
                        if (teamItem != null && teamItem.gameObject != null && teamItem.TeamId == nTeamId)
                        {
                            teamItem.Release();
                            m_BeInviteTeamLogic.RemovePanel(teamItem.gameObject);
                            // Breaking right after RemoveAt keeps the loop from reading shifted
                            // indices. Only the first match is removed.
                            ltBeInviteItemList.RemoveAt(ii);
                            break;
                        }
                    }
                }
                for (int ii = 0; ii < ltBeInviteItemList.Count; ii++)
                {
                    UiBeInviteTeamInfoItem teamItem = ltBeInviteItemList[ii];
                    if (teamItem != null && teamItem.gameObject != null && teamItem.m_SpriteId == nSpriteId)
                    {
                        teamItem.Release();
                        m_BeInviteTeamLogic.RemovePanel(teamItem.gameObject);
                        ltBeInviteItemList.RemoveAt(ii);
                        break;
                    }
                }

                m_UITableInviteList.Reposition();
                if (m_uiScrollView != null)
                    m_uiScrollView.ResetPosition();
            }
        }

        private void ReleaseAllTeamItem()
        {
            // If the logic or the table is missing, no row is released and the list is left as it
            // was.
            if (m_BeInviteTeamLogic != null && m_UITableInviteList != null)
            {
                for (int ii = 0; ii < ltBeInviteItemList.Count; ii++)
                {
                    UiBeInviteTeamInfoItem teamItem = ltBeInviteItemList[ii];
                    if (teamItem != null)
                    {
                        teamItem.Release();
                        m_BeInviteTeamLogic.RemovePanel(teamItem.gameObject);
                    }
                }
                // Cleared only after the loop, because the loop indexes into this list.
                ltBeInviteItemList.Clear();
                m_UITableInviteList.Reposition();
                if (m_uiScrollView != null)
                    m_uiScrollView.ResetPosition();
            }
        }

        [BomberUiMethodEditor]
        public void ClickClearAll()
        {
            if (m_BeInviteTeamLogic != null)
            {
                // The logic's stored invitations are cleared first, then the rows, so both the
                // data and the view end up empty.
                m_BeInviteTeamLogic.ClearAllInvite();
                ReleaseAllTeamItem();
                m_UITableInviteList.Reposition();
                if (m_uiScrollView != null)
                    m_uiScrollView.ResetPosition();
            }
        }
    }
}
