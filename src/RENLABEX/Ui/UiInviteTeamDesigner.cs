/*
 * Runs the invite-to-team window, where the player picks a source tab (nearby, friend, union or
 * dragon team) and sees online players to invite. ShowFinished opens the tab the logic requests.
 * Each tab change goes through ShowMembers, which checks the escort-team rule and asks the logic
 * for a fresh list. It then draws the cached members at once, and UpdateList redraws when the
 * logic reports new data for the current tab. On the first draw after Init, an empty tab can fall
 * back to another tab. Rows are created from a prefab and kept in m_ltInfoPanel. Invite cooldowns
 * come from the team logic's dictionary and its EventTeamMemberInviteTime event.
 */
namespace RENLABEX.Ui
{
    using System.Collections.Generic;
    using RENLABEX;
    using LiteCommon;
    using UnityEngine;
    using LiteExtra;
    using RENLABEX.Data;

    [BomberUiPanelEditor]
    public class UiInviteTeamDesigner : NGUIDesignerBase
    {

        [SerializeField]
        UITable m_tabelInfoList = null;

        [SerializeField]
        UIToggle m_toggleInviteNearby = null;
        [SerializeField]
        UIToggle m_toggleInviteFriend = null;
        [SerializeField]
        [Header("工会成员按钮")]
        UIToggle m_UnionMembersToggle = null;
        [SerializeField]
        [Header("寻龙团成员按钮")]
        UIToggle m_DragonTeamMembersToggle = null;

        [SerializeField]
        UIButton m_buttonAllInvite = null;

        [SerializeField]
        [Tooltip("邀请列表的ScrollView")]
        UIScrollView m_uiScrollViewInfoList = null;

        UiInviteTeamLogic m_inviteTeamLogic = null;

        /// <summary>
        /// The tab currently shown. UpdateList, the empty-tip text and the fallback check all
        /// compare against it.
        /// </summary>
        E_OpenTeamType eOpenTeamType;

        E_OpenTeamType curOpenedType;

        UiInviteTeamItemPanel m_uiInviteTeamItemPanel = null;
        /// <summary>
        /// Every row currently shown. ClearInfoList removes them all before each redraw, and
        /// UpdateInviteTime searches it by sprite id.
        /// </summary>
        List<UiInviteTeamItemPanel> m_ltInfoPanel = new List<UiInviteTeamItemPanel>();

        [SerializeField]
        [Header("没有邀请人的底板提示")]
        GameObject EmptyTipsObj;

        [SerializeField]
        [Header("底板提示label")]
        UILabel EmptyTipsLabel;

        /// <summary>
        /// Reset in each Init, so the empty-tab fallback in UpdateMembers happens at most once per
        /// opening of the window.
        /// </summary>
        bool IsTheFirstTime = true;

        public override void Init()
        {
            base.Init();
            if (UiLogic != null)
            {
                m_inviteTeamLogic = (UiInviteTeamLogic)UiLogic;
            }
            if (m_toggleInviteNearby != null)
                UIEventListener.Get(m_toggleInviteNearby.gameObject).onClick = OnClickNearbyRole;
            if (m_toggleInviteFriend != null)
                UIEventListener.Get(m_toggleInviteFriend.gameObject).onClick = OnClickFriendlyRole;
            if (m_buttonAllInvite != null)
                UIEventListener.Get(m_buttonAllInvite.gameObject).onClick = OnClickAllInivte;

            ToolsForUI.AddClickEvent(m_UnionMembersToggle, OnClickUnion);
            ToolsForUI.AddClickEvent(m_DragonTeamMembersToggle, OnClickDragonGroup);
            // Both subscriptions are undone in Release. Without that, the logic would keep calling
            // into this window after it closes.
            m_inviteTeamLogic.OnRecvUpdateList += UpdateList;
            m_inviteTeamLogic.MoudlePlay.TeamLogic.EventTeamMemberInviteTime += UpdateInviteTime;

            IsTheFirstTime = true;
        }

        public override void ShowFinished()
        {
            base.ShowFinished();

            OnChangeCheckInvite();
        }

        /// <summary>
        /// The first tab shown comes from the logic's InviteType, not from whichever toggle is
        /// checked in the prefab.
        /// </summary>
        void OnChangeCheckInvite()
        {
            eOpenTeamType = m_inviteTeamLogic.InviteType;
            ShowMembers(eOpenTeamType);
        }

        void OnClickNearbyRole(GameObject go)
        {
            ShowMembers(E_OpenTeamType.Type_Nearby);
        }

        void OnClickUnion(GameObject pObj)
        {
            ShowMembers(E_OpenTeamType.Type_Union);
        }

        void OnClickDragonGroup(GameObject pObj)
        {
            ShowMembers(E_OpenTeamType.Type_DragonTeam);
        }

        void ShowNearPlayerList()
        {
            ShowMembers(E_OpenTeamType.Type_Nearby);
        }

        void OnClickFriendlyRole(GameObject go)
        {
            ShowMembers(E_OpenTeamType.Type_Friend);
        }

        void ShowUnionMembers()
        {
            ShowMembers(E_OpenTeamType.Type_Union);
        }

        /// <summary>
        /// The logic can report lists for any tab. Only a list for the tab now shown is redrawn, so
        /// a late reply for an earlier tab is ignored.
        /// </summary>
        void UpdateList(E_OpenTeamType type)
        {
            if (type == eOpenTeamType)
            {
                UpdateMembers(eOpenTeamType);
            }
        }

        /// <summary>
        /// Every toggle is cleared first, then only the one for the given type is checked. A type
        /// outside the four cases leaves all of them unchecked.
        /// </summary>
        void SetToggle(E_OpenTeamType type)
        {
            if (m_UnionMembersToggle != null)
            {
                m_UnionMembersToggle.Set(false);
            }
            if (m_toggleInviteFriend != null)
            {
                m_toggleInviteFriend.Set(false);
            }
            if (m_toggleInviteNearby != null)
            {
                m_toggleInviteNearby.Set(false);
            }
            if (m_DragonTeamMembersToggle != null)
            {
                m_DragonTeamMembersToggle.Set(false);
            }
            switch (type)
            {
                case E_OpenTeamType.Type_Union:
                    if (m_UnionMembersToggle != null)
                    {
                        m_UnionMembersToggle.Set(true);
                    }
                    break;
                case E_OpenTeamType.Type_Friend:
                    if (m_toggleInviteFriend != null)
                    {
                        m_toggleInviteFriend.Set(true);
                    }
                    break;
                case E_OpenTeamType.Type_Nearby:
                    if (m_toggleInviteNearby != null)
                    {
                        m_toggleInviteNearby.Set(true);
                    }
                    break;
                case E_OpenTeamType.Type_DragonTeam:
                    if (m_DragonTeamMembersToggle != null)
                    {
                        m_DragonTeamMembersToggle.Set(true);
                    }
                    break;
            }
        }

        /// <summary>
        /// RequireRankList asks the logic for fresh data, and UpdateMembers draws what the logic
        /// holds now. Newer data arrives later through UpdateList. SetToggle runs even when the
        /// check fails, which puts the toggles back on the tab that stays current.
        /// </summary>
        void ShowMembers(E_OpenTeamType type)
        {
            if (CheckCanShowMembers(type))
            {
                eOpenTeamType = type;

                m_inviteTeamLogic.RequireRankList(type);

                UpdateMembers(eOpenTeamType);

                if (m_uiScrollViewInfoList != null)
                {
                    m_uiScrollViewInfoList.ResetPosition();
                }
            }
            SetToggle(eOpenTeamType);
        }

        /// <summary>
        /// The parameter hides the field of the same name, so this.eOpenTeamType means the current
        /// tab. On the first draw, an empty list calls FirstEmptyCheck, which can switch tabs by
        /// calling ShowMembers again. For example, Union is empty and the player has no union, so
        /// Friend is tried; Friend is empty, so Nearby is drawn. Each outer call then sees that the
        /// current tab differs from its own type and returns.
        /// </summary>
        private void UpdateMembers(E_OpenTeamType eOpenTeamType)
        {
            List<ShowMemberStructure> info = m_inviteTeamLogic.GetMembers(eOpenTeamType);

            if (IsTheFirstTime)
            {
                if (info == null || info.Count == 0)
                {
                    FirstEmptyCheck(eOpenTeamType);
                    // Set only after FirstEmptyCheck, so a nested ShowMembers still counts as the
                    // first draw. That lets the fallback chain go on from Friend to Nearby.
                    IsTheFirstTime = false;
                    if (this.eOpenTeamType != eOpenTeamType)
                    {
                        return;
                    }
                }
            }

            IsTheFirstTime = false;

            // When a fallback has already redrawn another tab, the original type's list is not
            // drawn over it.
            SetupMembersList(info);
        }

        /// <summary>
        /// For a player in an escort team, the nearby and friend tabs are refused with a notice.
        /// The union and dragon team tabs are always allowed.
        /// </summary>
        bool CheckCanShowMembers(E_OpenTeamType type)
        {
            if (type != E_OpenTeamType.Type_Union
                && type != E_OpenTeamType.Type_DragonTeam
                && m_inviteTeamLogic.MoudlePlay.TeamLogic.InTeam() == true
                && m_inviteTeamLogic.MoudlePlay.TeamLogic.MyTeamInfo.IsEscortTeam == true)
            {
                m_inviteTeamLogic.MoudlePlay.ShowNotice(CTools.GetTextByStrID(90190113));
                return false;
            }

            return true;
        }

        /// <summary>
        /// Only two fallbacks exist: Union goes to Friend when the player has no union, and Friend
        /// goes to Nearby. An empty Nearby or dragon team tab stays empty and shows the empty tip.
        /// </summary>
        void FirstEmptyCheck(E_OpenTeamType type)
        {
            switch (type)
            {
                case E_OpenTeamType.Type_Union:
                    if (m_inviteTeamLogic.MoudlePlay.LogicUnion.playerUnionInfo == null)
                    {
                        ShowMembers(E_OpenTeamType.Type_Friend);
                    }
                    break;
                case E_OpenTeamType.Type_Friend:
                    {
                        ShowMembers(E_OpenTeamType.Type_Nearby);
                    }
                    break;
            }
        }

        void SetupMembersList(List<ShowMemberStructure> membersList)
        {
            ClearInfoList();

            for (int ii = 0; ii < membersList.Count; ii++)
            {
                //不在线则不显示
                if (membersList[ii].IsOnLine == false)
                {
                    continue;
                }
                //自己不显示
                if (m_inviteTeamLogic.MoudlePlay.RoleInfo == null
                    || m_inviteTeamLogic.MoudlePlay.RoleInfo.RoleId == membersList[ii].MemberSpriteId)
                {
                    continue;
                }
                AddMember(membersList[ii]);
            }

            if (m_tabelInfoList != null)
            {
                m_tabelInfoList.Reposition();
            }

            // Runs after the rows are added, so the empty tip depends on how many rows passed both
            // filters, not on how many members the logic returned.
            ShowEmptyTip();
        }

        void AddMember(ShowMemberStructure info)
        {
            GameObject pPanel = m_inviteTeamLogic.AddPanelWithPathAndLoacalData("Assets/Source_UI/UISource/Source_Prefab/package_ui_TeamPlatformWindow/TeamPlatformInvite_InviteModel.prefab",
                                 m_tabelInfoList.transform);
            if (pPanel == null)
            {
                BLog.E("load invite team panel error!!!");
                return;
            }
            m_uiInviteTeamItemPanel = pPanel.GetComponent<UiInviteTeamItemPanel>();
            if (m_uiInviteTeamItemPanel == null)
            {
                pPanel.transform.parent = null;
                m_inviteTeamLogic.RemovePanel(pPanel);
                BLog.E("cant find UiInviteTeamItemPanel component !!!");
                return;
            }

            // ShowInviteState reads this field, so the field must hold the row just created when
            // it is called.
            m_uiInviteTeamItemPanel.Show(info);
            if (m_uiInviteTeamItemPanel != null)
            {
                ShowInviteState(m_uiInviteTeamItemPanel.SpriteId);
            }
            m_ltInfoPanel.Add(m_uiInviteTeamItemPanel);
        }

        /// <summary>
        /// The cooldown dictionary stores the tick at which a player may be invited again. The row
        /// gets the time left. For example, a stored 5000 with TickCount 3000 gives 2000, and an
        /// expired or missing entry gives 0.
        /// </summary>
        void ShowInviteState(int nSpriteId)
        {
            if (m_inviteTeamLogic.MoudlePlay.TeamLogic == null)
            {
                return;
            }
            if (m_inviteTeamLogic.MoudlePlay.TeamLogic.dicInivteCoolTime.ContainsKey(nSpriteId))
            {
                int inviteTime = m_inviteTeamLogic.MoudlePlay.TeamLogic.dicInivteCoolTime[nSpriteId];

                if (inviteTime > CTools.TickCount())
                {
                    m_uiInviteTeamItemPanel.SetInviteTime(inviteTime - CTools.TickCount());
                }
                else
                {
                    m_uiInviteTeamItemPanel.SetInviteTime(0);
                }
            }
            else
            {
                m_uiInviteTeamItemPanel.SetInviteTime(0);
            }
        }

        public override void Release()
        {
            ClearInfoList();
            m_inviteTeamLogic.OnRecvUpdateList -= UpdateList;
            m_inviteTeamLogic.MoudlePlay.TeamLogic.EventTeamMemberInviteTime -= UpdateInviteTime;
            base.Release();
        }

        /// <summary>
        /// Driven by the team logic's event. Every shown row for that sprite id takes the new time.
        /// </summary>
        void UpdateInviteTime(int nSpriteId, int inviteTime)
        {
            for (int i = 0; i < m_ltInfoPanel.Count; i++)
            {
                if (m_ltInfoPanel[i].SpriteId == nSpriteId)
                {
                    m_ltInfoPanel[i].SetInviteTime(inviteTime);
                }
            }
        }

        /// <summary>
        /// Only the nearby and friend toggles trigger a group invite. On the union or dragon team
        /// tab this click sends nothing.
        /// </summary>
        void OnClickAllInivte(GameObject go)
        {
            if (m_toggleInviteNearby.value)
            {
                m_inviteTeamLogic.InviteAllTeam((int)E_OpenTeamType.Type_Nearby);
            }
            if (m_toggleInviteFriend.value)
            {
                m_inviteTeamLogic.InviteAllTeam((int)E_OpenTeamType.Type_Friend);
            }
        }

        private void ClearInfoList()
        {
            // Without UiLogic, no row is removed and the list is kept.
            if (UiLogic != null && m_ltInfoPanel != null)
            {
                for (int i = 0; i < m_ltInfoPanel.Count; i++)
                {
                    if (m_ltInfoPanel[i] == null)
                    {
                        continue;
                    }
                    // Release runs before RemovePanel, and Clear runs after the loop, which
                    // indexes into the list.
                    m_ltInfoPanel[i].Release();
                    UiLogic.RemovePanel(m_ltInfoPanel[i].gameObject);
                }
                m_ltInfoPanel.Clear();
            }
        }
        [BomberUiMethodEditor]
        void Refresh()
        {
            m_inviteTeamLogic.RequireRankList(E_OpenTeamType.Type_Nearby);
        }
        [BomberUiMethodEditor]
        void Invite(int nSpriteId)
        {
            m_inviteTeamLogic.InvitePlayer(nSpriteId);
        }
        [BomberUiMethodEditor]
        void CloseWnd()
        {
            UiLogic.Close();
        }
        [BomberUiMethodEditor]
        void ClickClose()
        {
            UiLogic.Close();
        }

        void RemoveOneNearPlayer(int _spriteId)
        {
            for (int ii = 0; ii < m_ltInfoPanel.Count; ii++)//当在线时下线，自动移除已经存在的item
            {
                if (m_ltInfoPanel[ii] != null)
                {
                    if (m_ltInfoPanel[ii].SpriteId == _spriteId)
                    {
                        m_ltInfoPanel[ii].Release();
                        UiLogic.RemovePanel(m_ltInfoPanel[ii].gameObject);
                        m_tabelInfoList.Reposition();
                        if (m_uiScrollViewInfoList != null)
                        {
                            m_uiScrollViewInfoList.ResetPosition();
                        }
                        break;
                    }
                }
            }
            ShowEmptyTip();
        }

        /// <summary>
        /// The tip shows when no rows are listed. Its text ID depends on the current tab, and a tab
        /// outside the four known types keeps the ID 0.
        /// </summary>
        void ShowEmptyTip()
        {
            CTools.SetActive(EmptyTipsObj, (m_ltInfoPanel.Count == 0));
            if (m_ltInfoPanel.Count == 0 && EmptyTipsLabel != null)
            {
                int TipsID = 0;

                if (eOpenTeamType == E_OpenTeamType.Type_Friend)
                {
                    TipsID = 90095443;
                }
                else if (eOpenTeamType == E_OpenTeamType.Type_Nearby)
                {
                    TipsID = 90095442;
                }
                else if (eOpenTeamType == E_OpenTeamType.Type_Union)
                {
                    TipsID = 90095444;
                }
                else if (eOpenTeamType == E_OpenTeamType.Type_DragonTeam)
                {
                    TipsID = 90160806;
                }

                EmptyTipsLabel.text = CTools.GetTextByStrID(TipsID);
            }
        }
    }
}
