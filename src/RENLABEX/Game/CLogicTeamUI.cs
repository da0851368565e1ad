/*
 * Resets team state on disconnect or logout and offers the leader a trip to the team target.
 * ClearTeamInfo restores the default target before ClearMyTeamInfo clears the team, and
 * UpdateTeamMemInfo overwrites one member entry from a server update.
 */
using LiteExtra;
using RENLABEX.Net;
using RENLABEX.Map;
using message;
using LiteCommon;
using UnityEngine;
using RENLABEX.Data;
using RENLABEX.Ui;

namespace RENLABEX.Game 
{
    public partial class CLogicTeam
    {
        /// <summary>
        /// 重置队伍系统
        /// </summary>
        private void ClearTeamInfo()
        {
            //重置目标ID
            TeamTargetId = 59000001;
            // The instance id is cleared and the group id recomputed for the restored target
            // before the team itself is cleared.
            TeamTargetLogic.TargetInstanceId = 0;
            TeamTargetLogic.MatchingGroupId();

            //清理自己的队伍
            ClearMyTeamInfo();
        }

        /// <summary>
        /// 前往队伍目标
        /// </summary>
        private void GoTeamTarget()
        {
            // Asks only a leader of a full team with a target other than E_None whose template has
            // a name; the box counts down 10 and yes calls GotoTarget.
            if (SelfIsLeader() && IsFullTeam() && m_aMyTeamInfo.aTeamTarget != null &&
               m_aMyTeamInfo.aTeamTarget.Type != E_TeamTarget.E_None)
            {
                TeamMatchingData _target = TeamTargetTempLate;
                if (_target != null && _target.TargetName != null)
                {
                    m_iMoudlePlay.UiMessageBoxLogic.nRemainingTime = 10;
                    string content = CTools.GetTextByStrID(90097510, _target.TargetName);
                    m_iMoudlePlay.UiMessageBoxLogic.OpenAskBox(content, new UiMessageBoxLogic.DelegateBtnCallBack(() => 
                        {
                            GotoTarget();
                        }), ""
                    );
                }
            }
        }

        //刷新队伍成员信息
        private void UpdateTeamMemInfo(SUpdateTeamMemberInfoMsg951 _msg)
        {
            // Overwrites every field of the member with the same sprite id, building a fresh
            // avatar from the message, then raises EventTeamInfoUpdate; without a team or a match
            // nothing is raised.
            if (m_aMyTeamInfo == null) return;
            for (int i = 0; i < m_aMyTeamInfo.ltMemberList.Count; i++)
            {
                if (m_aMyTeamInfo.ltMemberList[i].nSpriteID == _msg.teamMembers.spriteId)
                {
                    m_aMyTeamInfo.ltMemberList[i].nSpriteID = _msg.teamMembers.spriteId;
                    m_aMyTeamInfo.ltMemberList[i].strRoleName = _msg.teamMembers.roleName;
                    m_aMyTeamInfo.ltMemberList[i].nJobId = _msg.teamMembers.careerId;
                    m_aMyTeamInfo.ltMemberList[i].eSex = (E_Sex)_msg.teamMembers.sex;
                    m_aMyTeamInfo.ltMemberList[i].nLevel = _msg.teamMembers.level;
                    m_aMyTeamInfo.ltMemberList[i].nGsValue = _msg.teamMembers.battlePower;
                    m_aMyTeamInfo.ltMemberList[i].bIsOnline = _msg.teamMembers.isOnLine;
                    m_aMyTeamInfo.ltMemberList[i].bIsLeader = _msg.teamMembers.isLeader;
                    m_aMyTeamInfo.ltMemberList[i].aAvatar = new CAvatar();
                    m_aMyTeamInfo.ltMemberList[i].aAvatar.GetAvatarListByMessage(_msg.teamMembers.avatar);
                    m_aMyTeamInfo.ltMemberList[i].nCurHp = _msg.teamMembers.currHp;
                    m_aMyTeamInfo.ltMemberList[i].nMaxHp = _msg.teamMembers.maxHp;
                    m_aMyTeamInfo.ltMemberList[i].nWorldId = _msg.teamMembers.currWorldId;
                    m_aMyTeamInfo.ltMemberList[i].CampId = (E_Camp)_msg.teamMembers.camp;
                    m_aMyTeamInfo.ltMemberList[i].UnionName = _msg.teamMembers.unionNmae;
                    m_aMyTeamInfo.ltMemberList[i].PeakLevel = _msg.teamMembers.peakLevel;
                    m_aMyTeamInfo.ltMemberList[i].bPlayer = _msg.teamMembers.isRole;
                    m_aMyTeamInfo.ltMemberList[i].nUnionId = _msg.teamMembers.union;
                    m_aMyTeamInfo.ltMemberList[i].strDragonGroupId = _msg.teamMembers.dragongroup;
                    if (EventTeamInfoUpdate != null)
                        EventTeamInfoUpdate(m_aMyTeamInfo);
                    break;
                }
            }
        }
    }
}
