// Stand-in of the game's servers: the camp battle's small team, a started dragon team asked by one of its members to fight
// together (1400): each member in the world gets the invitation with every member's answer (1440: the inviter's yes, the
// others waiting, or away when not in the world), answers it (1402 -> 1401 to them all), and the inviter may call it off
// (1403 -> 1407 to the others).
using System.Collections.Generic;
using message;

namespace GameServer
{
    public partial class GameSession
    {
        /// <summary>A member's answer (CDataInviteGoldSmallTeamMember.E_MemberState): waiting, away, yes (the window's
        /// accept), no (its reject).</summary>
        const int SmallTeamWaiting = 0;
        const int SmallTeamAway = 1;
        const int SmallTeamYes = 2;
        const int SmallTeamNo = 3;
        /// <summary>CDragongroupLadderCreaterArgeeOrRefuseMsg1403's type of the inviter's call-off.</summary>
        const int SmallTeamCallOff = 1;

        /// <summary>A member of a started dragon team invites the team: each member in the world gets the invitation.</summary>
        void OnSmallTeamInvite(CDragongroupLadderMemberMsg1400 msg)
        {
            lock (m_server.SocialLock)
            {
                DragonTeamState team = StartedDragonTeam();
                if (team == null)
                {
                    return;
                }
                team.SmallTeamInviter = Role;
                team.SmallTeamAnswers.Clear();
                var ret = new SDragongroupLadderMemberMsg1440 { isCreater = Role.Info.roleId };
                foreach (RoleState member in team.Members())
                {
                    team.SmallTeamAnswers[member] = member == Role ? SmallTeamYes : member.Session != null ? SmallTeamWaiting : SmallTeamAway;
                    ret.info.Add(SmallTeamMember(member, team.SmallTeamAnswers[member]));
                }
                foreach (RoleState member in team.Members())
                {
                    if (member.Session != null)
                    {
                        member.Session.Send(1440, ret);
                    }
                }
            }
        }

        static DragongroupLadderMemberInfo SmallTeamMember(RoleState member, int answer)
        {
            return new DragongroupLadderMemberInfo { roleId = member.Info.roleId, roleName = member.Info.roleName, job = member.Info.careerId, sex = member.Info.sex, statueLine = answer };
        }

        /// <summary>A waiting member's answer: yes for the window's accept, else no; every member in the world sees it.</summary>
        void OnSmallTeamAnswer(CDragongroupLadderMemberInfoMsg1402 msg)
        {
            lock (m_server.SocialLock)
            {
                DragonTeamState team = StartedDragonTeam();
                int answer;
                if (team == null || !team.SmallTeamAnswers.TryGetValue(Role, out answer) || answer != SmallTeamWaiting)
                {
                    return;
                }
                team.SmallTeamAnswers[Role] = msg.statueLine == SmallTeamYes ? SmallTeamYes : SmallTeamNo;
                var ret = new SDragongroupLadderMemberInfoMsg1401();
                ret.info.Add(SmallTeamMember(Role, team.SmallTeamAnswers[Role]));
                foreach (RoleState member in team.SmallTeamAnswers.Keys)
                {
                    if (member.Session != null)
                    {
                        member.Session.Send(1401, ret);
                    }
                }
            }
        }

        /// <summary>The inviter calls the invitation off: the others' windows close.</summary>
        void OnSmallTeamCallOff(CDragongroupLadderCreaterArgeeOrRefuseMsg1403 msg)
        {
            lock (m_server.SocialLock)
            {
                DragonTeamState team = StartedDragonTeam();
                if (team == null || team.SmallTeamInviter != Role || msg.type != SmallTeamCallOff)
                {
                    return;
                }
                foreach (RoleState member in team.SmallTeamAnswers.Keys)
                {
                    if (member != Role && member.Session != null)
                    {
                        member.Session.Send(1407, new SDragonGroupMatchCancleMsg1407());
                    }
                }
                team.SmallTeamInviter = null;
                team.SmallTeamAnswers.Clear();
            }
        }
    }
}
