/*
 * Runs the invitation window for a small team battle. Init takes its logic from UiLogic, shows
 * Yes/No to invitees and Cancel to the creator, builds one member panel per LtMemberInfo entry and
 * starts a countdown. UpdateMemberInfo is subscribed to the logic's EventUpdateMemberInfo and
 * rebuilds the member list and the bottom tip each time it fires. Release unsubscribes and removes
 * the panels. TimeTick reschedules itself through TimeCallBack and closes the window once the
 * deadline passes. Pressing Yes, No or Cancel disables all three of those buttons, so no second
 * choice can be made.
 */
using System.Collections.Generic;
using RENLABEX;
using RENLABEX.Data;
using RENLABEX.Game;
using LiteExtra;

namespace RENLABEX.Ui
{
    /// <summary>
    /// 小队战邀请界面
    /// </summary>
    public class UiSmallTeamBattleInviteDesigner : NGUIDesignerBase
    {
        [UnityEngine.SerializeField]
        [UnityEngine.Header("成员列表Table")]
        private UITable m_tabMember;

        [UnityEngine.SerializeField]
        [UnityEngine.Header("同意按钮")]
        private UIButton m_btnYes;
        [UnityEngine.SerializeField]
        [UnityEngine.Header("拒绝按钮")]
        private UIButton m_btnNo;
        [UnityEngine.SerializeField]
        [UnityEngine.Header("取消邀请按钮")]
        private UIButton m_btnCancel;

        [UnityEngine.SerializeField]
        [UnityEngine.Header("关闭按钮")]
        private UIButton m_btnClose;

        [UnityEngine.SerializeField]
        [UnityEngine.Header("倒计时的提示label")]
        private UILabel m_lbTimeTips;
        [UnityEngine.SerializeField]
        [UnityEngine.Header("最下面的提示label")]
        private UILabel m_lbTips;

        private UiSmallTeamBattleInviteLogic m_aUILogic = null;
        /// <summary>
        /// Deadline in CTools.TickCount units; the label divides the remaining value by 1000, so
        /// the 15000 added in Init is shown as 15.
        /// </summary>
        private int m_nTimeFinish = 0;
        /// <summary>
        /// Reused across rebuilds; RemoveMemberPanelList empties it before each refill.
        /// </summary>
        private List<UiSmallTeamBattleInviteMemberPanel> m_ltMemberPanel = new List<UiSmallTeamBattleInviteMemberPanel>();

        #region UNITY
        public override void Init()
        {
            m_aUILogic = base.UiLogic as UiSmallTeamBattleInviteLogic;
            m_nTimeFinish = CTools.TickCount() + 15000;

            if (null != m_aUILogic)
            {
                m_aUILogic.EventUpdateMemberInfo += UpdateMemberInfo;
            }

            if (null != m_btnYes)
            {
                m_btnYes.isEnabled = true;
                // Invitees get Yes and No, while the creator gets only Cancel.
                ToolsForUI.FastSetActive(m_btnYes.gameObject, !m_aUILogic.IsCreater);
                ToolsForUI.AddClickEvent(m_btnYes.gameObject, OnClickYes);
            }

            if (null != m_btnNo)
            {
                m_btnNo.isEnabled = true;
                ToolsForUI.FastSetActive(m_btnNo.gameObject, !m_aUILogic.IsCreater);
                ToolsForUI.AddClickEvent(m_btnNo.gameObject, OnClickNo);
            }

            if (null != m_btnCancel)
            {
                m_btnCancel.isEnabled = true;
                ToolsForUI.FastSetActive(m_btnCancel.gameObject, m_aUILogic.IsCreater);
                ToolsForUI.AddClickEvent(m_btnCancel.gameObject, OnClickCancel);
            }

            if (null != m_btnClose)
            {
                m_btnClose.isEnabled = true;
                // Close is never disabled by ForbidBtn, so the window can always be dismissed.
                ToolsForUI.AddClickEvent(m_btnClose.gameObject, OnClickClose);	
            }

            // Fills the list once right away; later changes arrive through the subscribed event.
            UpdateMemberInfo();

            // The first tick runs immediately to set the label, and each tick schedules the next.
            TimeTick(null);
            base.Init();
        }

        public override void Release()
        {
            // Panels are removed through the logic, so this runs before the logic reference is
            // dropped by base.Release.
            RemoveMemberPanelList();

            if (null != m_aUILogic)
            {
                m_aUILogic.EventUpdateMemberInfo -= UpdateMemberInfo;
            }
			
            base.Release();
        }

        public override void ShowFinished()
        {
            base.ShowFinished();
        }

        #endregion

        private void RemoveMemberPanelList()
        {
            // Does nothing when there are no panels; otherwise each panel goes back through the
            // logic and the list is cleared for refilling.
            if (null != m_aUILogic && null != m_ltMemberPanel && m_ltMemberPanel.Count > 0)
            {
                for (int i = 0; i < m_ltMemberPanel.Count; ++i)
                {
                    m_aUILogic.RemovePanel(m_ltMemberPanel[i].gameObject);
                }

                m_ltMemberPanel.Clear();
            }
        }

        private void TimeTick(object iTarget)
        {
            // A remaining value of exactly zero still counts as running, and the next tick closes
            // the window.
            if (m_nTimeFinish - CTools.TickCount() >= 0)
            {
                if (null != m_lbTimeTips)
                {
                    // Integer division truncates, e.g. 14999 remaining shows as 14.
                    m_lbTimeTips.text = CTools.GetTextByStrID(90099667, (m_nTimeFinish - CTools.TickCount()) / 1000);
                }

                TimeCallBack.BeginForNormalCallBack(this, 1, TimeTick);
            }
            else
            {
                m_aUILogic.Close();
            }
        }

        private void UpdateMemberInfo()
        {
            if (null == m_aUILogic)
                return;

            // Rebuilds from scratch, so the panel count always matches LtMemberInfo.
            RemoveMemberPanelList();

            ToolsForUI.AddPanelList<UiSmallTeamBattleInviteMemberPanel>(ref m_ltMemberPanel,
                                                                        m_aUILogic,
                                                                        m_aUILogic.LtMemberInfo.Count,
                                                                        "Assets/Source_UI/UISource/Source_Prefab/package_ui_Rank_TipsWindow/Rank10v10TipsWindow_Model.prefab",
                                                                        m_tabMember.transform,
                                                                        OnSetOneMemberInfo);
            if (null != m_lbTips)
            {
                // The number of joined members is used as the index into the reward table.
                int nCount = m_aUILogic.GetCurrentJoinMemberCount();

                int nReward = 0;
                if (null != m_aUILogic.MoudlePlay.RoleInfo
                    && null != m_aUILogic.MoudlePlay.RoleInfo.DragonGroupMajorInfo)
                {
                    DragonTeamData aDragonTeamData;
                    // The reward row is chosen by the player's group level. For example, with 2
                    // joined members and a win_glorynum_every of length 5, nReward is
                    // win_glorynum_every[2]. Without role or group info, without a matching row,
                    // or with a count outside the array, nReward stays 0.
                    if (AData<DragonTeamData>.Dict.TryGetValue(m_aUILogic.MoudlePlay.RoleInfo.DragonGroupMajorInfo.grouplevel, out aDragonTeamData))
                    {
                        if (nCount >= 0 && nCount < aDragonTeamData.win_glorynum_every.Length)
                        {
                            nReward = aDragonTeamData.win_glorynum_every[nCount];
                        }
                        else
                        {
                            nReward = 0;
                        }
                    }
                }

                int nPersent = m_aUILogic.GetGloryAddPerecent();

                // Tip text is formatted with the joined count, the glory bonus percentage and the
                // reward.
                m_lbTips.text = CTools.GetTextByStrID(90099323, nCount, nPersent, nReward);
            }
            
            m_tabMember.Reposition();
        }

        private void OnClickYes(UnityEngine.GameObject aObj)
        {
            // The choice goes through the logic; the window stays open until closed by the logic,
            // the timer or the Close button.
            m_aUILogic.YesOrNo(CDataInviteGoldSmallTeamMember.E_MemberState.ACCEPT);
            ForbidBtn();
        }

        private void OnClickNo(UnityEngine.GameObject aObj)
        {
            m_aUILogic.YesOrNo(CDataInviteGoldSmallTeamMember.E_MemberState.REJECT);
            ForbidBtn();
        }

        private void OnClickCancel(UnityEngine.GameObject aObj)
        {
            m_aUILogic.CancelInvite();
            ForbidBtn();
        }
		
        private void OnClickClose(UnityEngine.GameObject aObj)
        {
            m_aUILogic.Close();
        }

        /// <summary>
        /// Disables only the choice buttons; Close stays usable.
        /// </summary>
        private void ForbidBtn()
        {
            if (null != m_btnYes)
            {
                m_btnYes.isEnabled = false;
            }

            if (null != m_btnNo)
            {
                m_btnNo.isEnabled = false;
            }

            if (null != m_btnCancel)
            {
                m_btnCancel.isEnabled = false;
            }
        }

        private void OnSetOneMemberInfo(UiSmallTeamBattleInviteMemberPanel aPanel, int nIndex)
        {
            if (null != aPanel && nIndex < m_aUILogic.LtMemberInfo.Count)
            {
                // Gives the panel this window's logic before Init fills it.
                aPanel.UiLogic = this.UiLogic;
                aPanel.Init(m_aUILogic.LtMemberInfo[nIndex]);
            }
        }
    }
}
