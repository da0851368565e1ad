/*
 * Displays the dragon team's member list as one of the tab pages of the team details window, and
 * keeps it in step with the details logic. Init subscribes to the logic's team-list update event
 * and Release unsubscribes from it. When that event fires, the list is rebuilt if the panel is
 * visible; if it is hidden, bInit is cleared so the page is rebuilt when it next opens. SetUp
 * clears the old rows, creates one row prefab per member, and lays them out. It then refreshes the
 * leader-only buttons and the apply-list red point. The click handlers only forward to the logic,
 * apart from the full-team check before world recruiting.
 */
using System.Collections.Generic;
using UnityEngine;
using LiteCommon;
using RENLABEX.Game;
using RENLABEX.Data;

namespace RENLABEX.Ui
{
    /// <summary>
    /// 寻龙团队成员列表界面
    /// </summary>
    public class UiMyDragonTeamListPanel : UiMyDragonTeamDetailsParentPanel
    {
        /// <summary>
        /// 小队人数
        /// </summary>
        [SerializeField, Tooltip("小队人数")]
        UILabel m_uiRoleNum;

        /// <summary>
        /// 小队人数btn
        /// </summary>
        [SerializeField, Tooltip("小队人数的按钮")]
        GameObject m_uiRoleNumBtn;

        /// <summary>
        /// 世界招募_按钮
        /// </summary>
        [SerializeField, Tooltip("世界招募的按钮")]
        GameObject m_uiWorldRecruit;
        /// <summary>
        /// 邀请团员_按钮
        /// </summary>
        [SerializeField, Tooltip("邀请新团员的按钮")]
        GameObject m_uiInviteRole;
        /// <summary>
        /// 申请列表_按钮
        /// </summary>
        [SerializeField, Tooltip("申请列表的按钮")]
        GameObject m_uiEntryList;
        /// <summary>
        /// 退出队伍按钮
        /// </summary>
        [SerializeField, Tooltip("退出团队按钮")]
        GameObject m_uiExitTeamBtn;
        /// <summary>
        /// 一键邀请
        /// </summary>
        [SerializeField, Tooltip("一键邀请按钮")]
        GameObject m_uiInviteTeamBtn;
        //红点
        /// <summary>
        /// 申请列表红点
        /// </summary>
        [SerializeField, Tooltip("申请列表的红点")]
        GameObject m_uiEntryRedPoint;
        /// <summary>
        /// 列表挂点
        /// </summary>
        [SerializeField, Tooltip("队员列表的挂点")]
        UITable m_uiDragonTeamListPoint;

        /// <summary>
        /// Reset after each rebuild so the list scrolls back to its start.
        /// </summary>
        [SerializeField, Tooltip("队员列表的滑动")]
        private UIScrollView m_uiDragonTeamListScrollView;

        /// <summary>
        /// Cast from UiLogic in Init; it is null if the logic is some other type, and then no event
        /// is subscribed and SetUp does nothing past the base call.
        /// </summary>
        private UiMyDragonTeamDetailsLogic m_iUiLogic;
        /// <summary>
        /// Row panels created by SetUp; they are cleared through ToolsForUI.ClearPanelList at the
        /// start of every SetUp.
        /// </summary>
        private List<UiDragonTeamMemberInfoPanel> m_ltTeamList;
        /// <summary>
        /// Member manager cached by the last SetUp; OnClickWorldRecruit reads its member count.
        /// </summary>
        private MyDragonTeamMemberManage m_aTeamManage;

        /// <summary>
        /// 初始化
        /// </summary>
        public override void Init()
        {
            m_iUiLogic = UiLogic as UiMyDragonTeamDetailsLogic;
            if (m_iUiLogic != null)
            {
                // Removing the handler before adding it means repeated Init calls leave a single
                // subscription, since removing a handler that was never added does nothing.
                m_iUiLogic.EventUpdateTeamList -= UpDataTeamList;
                m_iUiLogic.EventUpdateTeamList += UpDataTeamList;
            }
            // Wired once here, unlike the leader buttons, which InitBtn rewires on every refresh.
            ToolsForUI.AddClickEvent(m_uiInviteTeamBtn, OnClickInviteTeam);
            base.Init();
        }

        /// <summary>
        /// 删除
        /// </summary>
        public override void Release()
        {
            if (m_iUiLogic != null)
            {
                // Unsubscribing stops the logic from calling UpDataTeamList on a released panel.
                m_iUiLogic.EventUpdateTeamList -= UpDataTeamList;
            }

            base.Release();
        }

        /// <summary>
        /// 更新列表
        /// </summary>
        void UpDataTeamList()
        {
            // Guards against the update event arriving after the panel's GameObject is gone.
            if (gameObject == null)
            {
                return;
            }

            if (gameObject.activeSelf)
            {
                SetUp();
                InitBtn();
            }
            else//当界面没显示时，当界面再打开的时候刷新一遍界面
            {
                bInit = false;
            }
        }

        /// <summary>
        /// 刷新列表信息
        /// </summary>
        public override void SetUp()
        {
            base.SetUp();

            // Both the logic and its member manager are required; if either is missing, the rows
            // from the previous build stay as they are.
            if (m_iUiLogic != null && m_iUiLogic.m_aTeamMeberManage != null)
            {
                // Clearing first keeps repeated refreshes from stacking duplicate rows; the list
                // may come back null, which the next check handles.
                ToolsForUI.ClearPanelList(ref m_ltTeamList, m_iUiLogic);
                if (m_ltTeamList == null)
                {
                    m_ltTeamList = new List<UiDragonTeamMemberInfoPanel>();
                }

                m_aTeamManage = m_iUiLogic.m_aTeamMeberManage;

                if (m_aTeamManage == null)
                {
                    return;
                }

                if (m_uiRoleNum != null)
                {
                    // Shown as current/maximum, for example 3 members with a configured maximum of
                    // 10 gives "3/10".
                    m_uiRoleNum.text = m_aTeamManage.nRoleNum + "/" + GameConfigData.Get().DragonTeamMaxRoleNum;
                }

                if (m_uiDragonTeamListPoint != null)
                {
                    GameObject aObj;
                    UiDragonTeamMemberInfoPanel aPanel;
                    // The local player's role id is passed to every row along with that row's
                    // member entry.
                    int nRoleId = m_iUiLogic.MoudlePlay.RoleInfo.RoleId;
                    // One row per member, in list order; an empty list creates no rows, but
                    // layout, buttons and red point are still refreshed.
                    for (int i = 0; i < m_aTeamManage.m_ltDragonTeamMenberList.Count; i++)
                    {
                        aObj = m_iUiLogic.AddPanelWithPath("Assets/Source_UI/UISource/Source_Prefab/package_ui_GoldTeamWindow/DragonGroupMain_GroupListModel.prefab", m_uiDragonTeamListPoint.transform);
                        if (aObj == null)
                        {
                            // A failed load skips only this member.
                            continue;
                        }
                        aPanel = aObj.GetComponent<UiDragonTeamMemberInfoPanel>();
                        if (aPanel == null)
                        {
                            BLog.E("Assets/Source_UI/UISource/Source_Prefab/package_ui_GoldTeamWindow/DragonGroupMain_GroupListModel.prefab No Has UiDragonTeamMemberInfoPanel");
                            // A prefab without the row component ends SetUp here, before
                            // Reposition, InitBtn and UpdateRedPoint run.
                            return;
                        }
                        // The logic is assigned before Init and SetUp, the same order used for
                        // every child row in these panels.
                        aPanel.UiLogic = m_iUiLogic;
                        aPanel.Init();
                        aPanel.SetUp(m_aTeamManage.m_ltDragonTeamMenberList[i], nRoleId);
                        // Scale and position are reset so that the table's Reposition alone
                        // decides where the row sits.
                        aPanel.transform.localScale = Vector3.one;
                        aPanel.transform.localPosition = Vector3.zero;

                        m_ltTeamList.Add(aPanel);
                    }

                    // Layout runs once after all rows are added, then the scroll view is moved
                    // back to its start.
                    m_uiDragonTeamListPoint.Reposition();
                    if (m_uiDragonTeamListScrollView != null)
                    {
                        m_uiDragonTeamListScrollView.ResetPosition();
                    }
                    // Buttons are refreshed after the rebuild so their visibility follows the
                    // current IsTeamLeader result.
                    InitBtn();
                    UpdateRedPoint();
                }
            }
        }

        /// <summary>
        /// 初始化红点
        /// </summary>
        /// <param name="aToggle"></param>
        public override void InitRedPoint(UIToggle aToggle)
        {
            // After the base setup, the badge is synced at once with the logic's current
            // apply-list state.
            base.InitRedPoint(aToggle);
            UpdateRedPoint();
        }

        /// <summary>
        /// 更新红点
        /// </summary>
        public override void UpdateRedPoint()
        {
            // The badge state is only queried while group info exists; otherwise both badges keep
            // their current state.
            if (m_iUiLogic.DragonGroupMajorInfo != null)
            {
                UpdateRedPoint(m_iUiLogic.MoudlePlay.DragonLogic.BDragonTeamRedPoint(EDragonTeamRedPointType.EDragonTeamRedPointType_ApplyList));
            }
        }

        /// <summary>
        /// Drives both this page's apply-list badge and the inherited m_redPoint, so the two always
        /// show the same state.
        /// </summary>
        private void UpdateRedPoint(bool bActive)
        {
            if (m_uiEntryRedPoint != null)
            {
                m_uiEntryRedPoint.SetActive(bActive);
            }
            
            if (m_redPoint != null)
            {
                m_redPoint.RedPointStateChange(bActive);
            }
        }

        /// <summary>
        /// Leaders get the recruit, invite and apply-list buttons, shown and given handlers;
        /// non-leaders have them hidden. Handlers are assigned with "=", so calling this on every
        /// refresh replaces them rather than adding more. The role-count and exit buttons are wired
        /// for every member.
        /// </summary>
        private void InitBtn()
        {
            if (m_iUiLogic.IsTeamLeader())
            {
                if (m_uiWorldRecruit != null)
                {
                    NGUITools.SetActive(m_uiWorldRecruit, true);
                    UIEventListener.Get(m_uiWorldRecruit).onClick = OnClickWorldRecruit;
                }
                if (m_uiInviteRole != null)
                {
                    NGUITools.SetActive(m_uiInviteRole, true);
                    UIEventListener.Get(m_uiInviteRole).onClick = OnClickInviteRole;
                }
                if (m_uiEntryList != null)
                {
                    NGUITools.SetActive(m_uiEntryList, true);
                    UIEventListener.Get(m_uiEntryList).onClick = OnClickEntryList;
                }
            }
            else//如果不是队长
            {
                if (m_uiWorldRecruit != null)
                {
                    NGUITools.SetActive(m_uiWorldRecruit, false);
                }
                if (m_uiInviteRole != null)
                {
                    NGUITools.SetActive(m_uiInviteRole, false);
                }
                if (m_uiEntryList != null)
                {
                    NGUITools.SetActive(m_uiEntryList, false);
                }
            }

            if (m_uiRoleNumBtn != null)
            {
                UIEventListener.Get(m_uiRoleNumBtn).onClick = OnClickRoleNumBtn;
            }

            if (m_uiExitTeamBtn != null)
            {
                UIEventListener.Get(m_uiExitTeamBtn).onClick = OnClickExitTeam;
            }
        }


        /// <summary>
        /// 点击申请列表
        /// </summary>
        /// <param name="go"></param>
        private void OnClickEntryList(GameObject go)
        {
            // The badge is refreshed before the apply list opens.
            UpdateRedPoint();
            m_iUiLogic.OpenApplyTeamLogic();
        }

        /// <summary>
        /// 点击邀请新成员
        /// </summary>
        /// <param name="go"></param>
        private void OnClickInviteRole(GameObject go)
        {
            m_iUiLogic.OpenDragonTeamInviteList();
        }

        /// <summary>
        /// 点击一键邀请
        /// </summary>
        /// <param name="go"></param>
        private void OnClickInviteTeam(GameObject go)
        {
            m_iUiLogic.InviteAllTeam();
        }

        /// <summary>
        /// 点击退出队伍
        /// </summary>
        /// <param name="go"></param>
        private void OnClickExitTeam(GameObject go)
        {
            // The list is rebuilt right after exiting instead of waiting for the update event.
            m_iUiLogic.ExitTeam();
            UpDataTeamList();
        }

        /// <summary>
        /// 点击世界招募
        /// </summary>
        /// <param name="go"></param>
        private void OnClickWorldRecruit(GameObject go)
        {
            // Blocks recruiting when the team is full. For example, with 10 members and a maximum
            // of 10, a notice is shown and nothing is published. If SetUp never cached a manager,
            // the check is skipped and publishing goes ahead.
            if (m_aTeamManage != null && m_aTeamManage.nRoleNum >= GameConfigData.Get().DragonTeamMaxRoleNum)
            {
                m_iUiLogic.MoudlePlay.ShowNotice(90095649);
                return;
            }
            m_iUiLogic.PublishApplyFor();
        }

        /// <summary>
        /// 点击头像显示的人数
        /// </summary>
        /// <param name="go"></param>
        private void OnClickRoleNumBtn(GameObject go)
        {
            // Shows the text for this string id as a normal-type notice.
            m_iUiLogic.MoudlePlay.ShowNotice(CTools.GetTextByStrID(90095298), (int)UiMainNoticeLogic.ENoticeType.Normal, true, false);
        }

        /// <summary>
        /// Identifies this page as the list tab among the team details pages.
        /// </summary>
        public override EMyDragonTeamDetails GetEMyDragonTeamDetailsType()
        {
            return EMyDragonTeamDetails.EList;
        }
    }
}
