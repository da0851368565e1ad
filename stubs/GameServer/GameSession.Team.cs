// Stand-in of the game's servers: teams. A team created, an invitation passed on to the role invited (a role in no team
// that invites forms one first), its answer (the role joins and every member hears of it; or all roles nearby or friends at
// once), the invitations cleared, a member leaving, and the leader's target, kick of a member and hand-over of the lead.
using System.Collections.Generic;
using message;

namespace GameServer
{
    public partial class GameSession
    {
        /// <summary>The answer to an invitation of a role that is in a team already (SSendInviteJoinTeamResultMsg169.reason).</summary>
        const int InvitedInTeam = 1;
        /// <summary>BQuitTeamMsg64's quitType of a member kicked out (E_TeamExit.KickedOut).</summary>
        const int TeamKicked = 1;

        static TeamMemberInfo MemberInfoOf(RoleState role, TeamState team)
        {
            var member = new TeamMemberInfo();
            member.spriteId = role.Info.roleId;
            member.roleName = role.Info.roleName;
            member.careerId = role.Info.careerId;
            member.sex = role.Info.sex;
            member.level = role.Info.level;
            member.peakLevel = role.Info.peakLevel;
            member.battlePower = role.Info.battlePower;
            member.avatar = role.Info.avatar;
            member.isLeader = team.Members[0] == role;
            member.isOnLine = role.Session != null;
            member.isRole = true;
            member.currWorldId = role.MapId;
            member.unionNmae = "";
            member.dragongroup = "";
            return member;
        }

        static TeamInfo TeamInfoOf(TeamState team)
        {
            var info = new TeamInfo();
            info.baseInfo = new TeamBaseInfo();
            info.baseInfo.nTeamId = team.Id;
            info.baseInfo.name = team.Members[0].Info.roleName;
            info.baseInfo.isDart = team.Escort;
            info.targetInfo = new TeamTargetInfo();
            info.targetInfo.targetSubType = team.Target;
            info.vid = "";
            foreach (RoleState member in team.Members)
            {
                info.teamMembers.Add(MemberInfoOf(member, team));
            }
            return info;
        }

        void OnNearRoles(CReferenceNearRoleMsg65 msg)
        {
            // The invite window's nearby roles: the others played now in the role's map.
            var ret = new SNearRoleListMsg66();
            foreach (RoleState other in m_server.Online())
            {
                if (other != Role && other.MapId == Role.MapId)
                {
                    var near = new NearRoleInfo();
                    near.spriteId = other.Info.roleId;
                    near.roleName = other.Info.roleName;
                    near.careerId = other.Info.careerId;
                    near.level = other.Info.level;
                    near.peakLevel = other.Info.peakLevel;
                    near.sex = other.Info.sex;
                    near.camp = other.Info.camp;
                    near.battlePower = other.Info.battlePower;
                    near.unionName = "";
                    ret.nearRoles.Add(near);
                }
            }
            Send(66, ret);
        }

        void OnCreateTeam(CCreateTeamMsg52 msg)
        {
            var ret = new SCreateTeamResultMsg53();
            lock (m_server.SocialLock)
            {
                if (Role.Team == null)
                {
                    ret.result = true;
                    ret.teamInfo = TeamInfoOf(FormTeam(msg.teamType));
                }
            }
            Send(53, ret);
        }

        /// <summary>A team of the target that the role, in no team, forms and leads (under the social lock).</summary>
        TeamState FormTeam(int target)
        {
            var team = new TeamState();
            team.Id = m_server.NextTeamId++;
            team.Target = target;
            team.Members.Add(Role);
            m_server.Teams.Add(team.Id, team);
            Role.Team = team;
            Role.TeamInvites.Clear();
            return team;
        }

        void OnInviteToTeam(CTeamInviteRoleMsg56 msg)
        {
            RoleState other = m_server.FindRole(msg.beInvitedId);
            var ret = new SSendInviteJoinTeamResultMsg169();
            ret.roleId = msg.beInvitedId;
            var invite = new SRoleBeInviteMsg57();
            SCreateTeamResultMsg53 formed = null;
            lock (m_server.SocialLock)
            {
                TeamState team = Role.Team;
                if (other == null || other.Session == null || other == Role)
                {
                    Send(169, ret);
                    return;
                }
                if (other.Team != null)
                {
                    ret.reason = InvitedInTeam;
                    Send(169, ret);
                    return;
                }
                // A role in no team that invites another (the menus offer it the invite) forms a team of no target first.
                if (team == null)
                {
                    team = FormTeam(0);
                    formed = new SCreateTeamResultMsg53 { result = true, teamInfo = TeamInfoOf(team) };
                }
                if (!other.TeamInvites.Contains(team.Id))
                {
                    other.TeamInvites.Add(team.Id);
                }
                invite.nTeamID = team.Id;
                invite.teamName = team.Members[0].Info.roleName;
                invite.memberNum = team.Members.Count;
                invite.targetType = team.Target;
                invite.unionName = "";
            }
            if (formed != null)
            {
                Send(53, formed);
            }
            ret.success = true;
            Send(169, ret);
            invite.spriteId = Role.Info.roleId;
            invite.spriteName = Role.Info.roleName;
            invite.carrer = Role.Info.careerId;
            invite.sex = Role.Info.sex;
            invite.level = Role.Info.level;
            invite.peakLevel = Role.Info.peakLevel;
            other.Session.Send(57, invite);
        }

        void OnInviteAllToTeam(CTeamInviteMultiRoleMsg443 msg)
        {
            // The invite window's "invite all": each role of its tab (1 the roles in the map, 2 the friends) played now and in
            // no team is invited as one by one (56).
            List<RoleState> roles;
            lock (m_server.SocialLock)
            {
                roles = m_server.Online().FindAll(r => r != Role && r.Team == null
                    && (msg.type == (int)RENLABEX.Ui.E_OpenTeamType.Type_Nearby ? r.MapId == Role.MapId : msg.type == (int)RENLABEX.Ui.E_OpenTeamType.Type_Friend && Role.Friends.Contains(r.Info.roleId)));
            }
            foreach (RoleState role in roles)
            {
                OnInviteToTeam(new CTeamInviteRoleMsg56 { beInvitedId = role.Info.roleId, spriteId = Role.Info.roleId });
            }
        }

        void OnAnswerTeamInvite(CInviteResultMsg58 msg)
        {
            var ret = new SApplyInviteResult98();
            ret.teamId = msg.nTeamID;
            ret.spriteId = msg.spriteId;
            TeamState team;
            List<RoleState> others;
            lock (m_server.SocialLock)
            {
                bool invited = Role.TeamInvites.Remove(msg.nTeamID);
                if (!msg.result || !invited || Role.Team != null || !m_server.Teams.TryGetValue(msg.nTeamID, out team))
                {
                    Send(98, ret);
                    return;
                }
                others = AddToTeam(team);
            }
            SendJoined(team, others, ret);
        }

        /// <summary>The role joins the team (under the social lock); gives the members it joined.</summary>
        List<RoleState> AddToTeam(TeamState team)
        {
            var others = new List<RoleState>(team.Members);
            team.Members.Add(Role);
            Role.Team = team;
            Role.TeamInvites.Clear();
            return others;
        }

        /// <summary>A join told: the answer to the role (98), the team to it (62), it to the members it joined (63).</summary>
        void SendJoined(TeamState team, List<RoleState> others, SApplyInviteResult98 ret)
        {
            ret.success = true;
            Send(98, ret);
            var join = new SJoinTeamMsg62();
            join.info = TeamInfoOf(team);
            join.isFirestEnterTeam = true;
            Send(62, join);
            var added = new BAddTeamMemberMsg63();
            added.memberInfo = MemberInfoOf(Role, team);
            SendToEach(others, 63, added);
        }

        void OnChangeTeamTarget(CChangeTeamTargetMsg82 msg)
        {
            // The leader's new target (a teamtarget row) for every member (418).
            var changed = new BUpdateTeamTargetInfoMsg418();
            List<RoleState> members;
            lock (m_server.SocialLock)
            {
                if (Role.Team == null || Role.Team.Members[0] != Role)
                {
                    return;
                }
                Role.Team.Target = msg.type;
                changed.targetInfo = TeamInfoOf(Role.Team).targetInfo;
                members = new List<RoleState>(Role.Team.Members);
            }
            SendToEach(members, 418, changed);
        }

        void OnClearTeamInvites(CClearInviteApplyMsg100 msg)
        {
            // The invited window's "clear all": the role's invitations end (nothing is answered).
            lock (m_server.SocialLock)
            {
                Role.TeamInvites.Clear();
            }
        }

        void OnQuitTeam(CQuitTeamMsg63 msg)
        {
            // Every member hears of the leave (quitType 0), the leaver too; the first member left leads.
            var quit = new BQuitTeamMsg64();
            quit.spriteId = Role.Info.roleId;
            var members = new List<RoleState>();
            lock (m_server.SocialLock)
            {
                TeamState team = Role.Team;
                if (team == null)
                {
                    return;
                }
                members.AddRange(team.Members);
                team.Members.Remove(Role);
                Role.Team = null;
                if (team.Members.Count == 0)
                {
                    m_server.Teams.Remove(team.Id);
                }
            }
            SendToEach(members, 64, quit);
        }

        /// <summary>The member of the role's team that its leader names (null: the role leads no team, or names itself or none of it).</summary>
        RoleState TeamMemberOfLeader(int spriteId)
        {
            TeamState team = Role.Team;
            return team != null && team.Members[0] == Role ? team.Members.Find(m => m != Role && m.Info.roleId == spriteId) : null;
        }

        void OnKickTeamMember(CKickTeamMemberMsg73 msg)
        {
            // Every member hears of the kick (quitType 1), the member kicked too.
            var quit = new BQuitTeamMsg64 { spriteId = msg.spriteId, quitType = TeamKicked };
            List<RoleState> members;
            lock (m_server.SocialLock)
            {
                RoleState member = TeamMemberOfLeader(msg.spriteId);
                if (member == null)
                {
                    return;
                }
                members = new List<RoleState>(Role.Team.Members);
                Role.Team.Members.Remove(member);
                member.Team = null;
            }
            SendToEach(members, 64, quit);
        }

        void OnChangeTeamLeader(CChangeTeamLeaderMsg71 msg)
        {
            var changed = new BChangeTeamLeaderMsg72 { oldLeaderId = Role.Info.roleId, newLeaderId = msg.newLeaderId };
            List<RoleState> members;
            lock (m_server.SocialLock)
            {
                RoleState member = TeamMemberOfLeader(msg.newLeaderId);
                if (member == null)
                {
                    return;
                }
                Role.Team.Members.Remove(member);
                Role.Team.Members.Insert(0, member);
                members = new List<RoleState>(Role.Team.Members);
            }
            SendToEach(members, 72, changed);
        }
    }
}
