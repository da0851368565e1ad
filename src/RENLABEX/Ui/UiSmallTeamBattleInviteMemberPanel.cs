/*
 * Shows one member of an invite or match list: a head icon chosen by job and sex, the name, and
 * the marker for the member's state. One Init overload takes a small-team-battle member with a
 * four-way state. The other takes a ranked-match result entry that has only an accepted flag. Both
 * do nothing on null input. Both leave the icon unchanged when the role table has no entry for the
 * job or yields an empty icon name.
 */
using UnityEngine;
using RENLABEX.Data;
using RENLABEX.Game;
using LiteExtra;

namespace RENLABEX.Ui
{
    /// <summary>
    /// 小队邀请界面成员
    /// </summary>
    public class UiSmallTeamBattleInviteMemberPanel : NGUIPanelBase
    {
        [UnityEngine.SerializeField]
        [UnityEngine.Header("头像")]
        private RenlabexUISprite m_spHeadIcon;
        [UnityEngine.SerializeField]
        [UnityEngine.Header("名字")]
        private UILabel m_lbName;

        [UnityEngine.SerializeField]
        [UnityEngine.Header("同意")]
        private GameObject m_objYes;
        [UnityEngine.SerializeField]
        [UnityEngine.Header("拒绝")]
        private GameObject m_objNo;
        [UnityEngine.SerializeField]
        [UnityEngine.Header("等待")]
        private GameObject m_objWait;

        /// <summary>
        /// Set only by the team-battle overload; the ranked-match overload leaves it untouched, so
        /// it may still hold an earlier entry.
        /// </summary>
        private CDataInviteGoldSmallTeamMember m_aMemberInfo = null;

        // 小队战时调用
        public void Init(CDataInviteGoldSmallTeamMember aInfo)
        {
            if (null == aInfo)
                return;

            m_aMemberInfo = aInfo;

            // Markers follow eState; in START none of the three is shown.
            ToolsForUI.FastSetActive(m_objYes, m_aMemberInfo.eState == CDataInviteGoldSmallTeamMember.E_MemberState.ACCEPT);
            ToolsForUI.FastSetActive(m_objNo, m_aMemberInfo.eState == CDataInviteGoldSmallTeamMember.E_MemberState.REJECT);
            ToolsForUI.FastSetActive(m_objWait, m_aMemberInfo.eState == CDataInviteGoldSmallTeamMember.E_MemberState.WAIT);

            if (null != m_spHeadIcon)
            {
                // The head is greyed only in the START state.
                m_spHeadIcon.gray = m_aMemberInfo.eState == CDataInviteGoldSmallTeamMember.E_MemberState.START;

                RoleBase aRoleBase = null;
                // If the job id is not in the role table, aRoleBase stays null and the sprite
                // keeps whatever it showed before.
                if (AData<RoleBase>.Dict.ContainsKey(m_aMemberInfo.nJobID))
                {
                    aRoleBase = AData<RoleBase>.Dict[m_aMemberInfo.nJobID];
                }
                if (null != m_spHeadIcon && null != aRoleBase)
                {
                    // The sex is stored as a number and cast to E_Sex for the lookup.
                    string strIcon = aRoleBase.GetHeadIconBySex((E_Sex)m_aMemberInfo.nSex);

                    if (!string.IsNullOrEmpty(strIcon))
                    {
                        SetIcon(m_spHeadIcon, strIcon, null, false);
                    }
                }
            }

            if (null != m_lbName)
            { 
                m_lbName.text = m_aMemberInfo.strName;
            }
        }
        // 排位战中调用
        public void Init(CMatchResultMemberInfo aInfo)
        {
            if (null == aInfo)
                return;

            // Only the accepted or waiting marker can appear here; the reject marker is always
            // hidden.
            ToolsForUI.FastSetActive(m_objYes, aInfo.accepted);
            ToolsForUI.FastSetActive(m_objNo, false);
            ToolsForUI.FastSetActive(m_objWait, !aInfo.accepted);

            if (null != m_spHeadIcon)
            {
                RoleBase aRoleBase = null;
                // If the career id is not in the role table, the current icon is kept.
                if (AData<RoleBase>.Dict.ContainsKey(aInfo.career))
                {
                    aRoleBase = AData<RoleBase>.Dict[aInfo.career];
                }
                if (null != m_spHeadIcon && null != aRoleBase)
                {
                    string strIcon = aRoleBase.GetHeadIconBySex(aInfo.sex);

                    if (!string.IsNullOrEmpty(strIcon))
                    {
                        SetIcon(m_spHeadIcon, strIcon, null, false);
                    }
                }
            }

            if (null != m_lbName)
            {
                m_lbName.text = aInfo.name;
            }
        }
    }
}
