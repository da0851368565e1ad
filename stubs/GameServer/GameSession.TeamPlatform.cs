// Stand-in of the game's servers: the team platform. The teams nearby (their leaders in the role's map) and those of a
// target, an application passed on to the team's leader (or one to each team nearby at one key), the leader's answer
// (the applicant joins) or its one-key clearing of them (CClearJoinApplyMsg99), the leader's recruitment as its world line,
// and a team shown again to its member entering the world.
using System.Collections.Generic;
using message;

namespace GameServer
{
    public partial class GameSession
    {
        static TeamListItemInfo TeamRowOf(TeamState team)
        {
            RoleState leader = team.Members[0];
            var row = new TeamListItemInfo { nTeamId = team.Id, leaderId = leader.Info.roleId, leaderName = leader.Info.roleName, teamName = leader.Info.roleName, leadercareer = leader.Info.careerId, leaderlevel = leader.Info.level, leadercamp = leader.Info.camp, sex = leader.Info.sex, teamNums = team.Members.Count, type = team.Target };
            row.membersCareer.AddRange(team.Members.ConvertAll(m => m.Info.careerId));
            return row;
        }

        /// <summary>The teams (not escorts, not the role's own) whose leader is played now in the role's map.</summary>
        List<TeamState> TeamsNearby()
        {
            lock (m_server.SocialLock)
            {
                return new List<TeamState>(m_server.Teams.Values).FindAll(t => !t.Escort && t != Role.Team && t.Members[0].Session != null && t.Members[0].MapId == Role.MapId);
            }
        }

        void OnRequestNearTeams(CRequestTeamsInfo67 msg)
        {
            var ret = new STeamsInfoListsResult68();
            lock (m_server.SocialLock)
            {
                ret.items.AddRange(TeamsNearby().ConvertAll(TeamRowOf));
            }
            Send(68, ret);
        }

        void OnRequestTeamsByTarget(CRequestTeamByTargetMsg673 msg)
        {
            var ret = new SSendTeamsListsMsg674();
            lock (m_server.SocialLock)
            {
                foreach (TeamState team in m_server.Teams.Values)
                {
                    if (!team.Escort && team != Role.Team && team.Target == msg.targetId)
                    {
                        ret.items.Add(TeamRowOf(team));
                    }
                }
            }
            Send(674, ret);
        }

        /// <summary>The role (in no team) asks to join the team: the answer to it (168) and the application to its leader (60).</summary>
        void ApplyToTeam(TeamState team)
        {
            var ret = new SSendApplyJoinTeamResultMsg168 { teamId = team.Id };
            RoleState leader;
            lock (m_server.SocialLock)
            {
                leader = team.Members.Count > 0 ? team.Members[0] : null;
                ret.success = Role.Team == null && leader != null && m_server.Teams.ContainsKey(team.Id);
                if (ret.success && !team.Applies.Contains(Role))
                {
                    team.Applies.Add(Role);
                }
            }
            Send(168, ret);
            if (ret.success && leader.Session != null)
            {
                leader.Session.Send(60, ApplicationOf(Role));
            }
        }

        static SBeApplyJoinTeamMsg60 ApplicationOf(RoleState role)
        {
            return new SBeApplyJoinTeamMsg60 { spriteId = role.Info.roleId, roleName = role.Info.roleName, careerId = role.Info.careerId, level = role.Info.level, peakLevel = role.Info.peakLevel, battlePower = role.Info.battlePower, sex = role.Info.sex, camp = role.Info.camp, unionName = "" };
        }

        void OnOneKeyApplyTeams(COnekeyReqJoinTeamMsg825 msg)
        {
            foreach (TeamState team in TeamsNearby())
            {
                ApplyToTeam(team);
            }
        }

        void OnAnswerTeamApplication(CApplyJoinResultMsg61 msg)
        {
            // The leader's answer: an applicant still in no team joins on agreement; the application is gone either way.
            RoleState applicant = m_server.FindRole(msg.applyRoleId);
            var ret = new SApplyJoinResult96 { spriteId = msg.applyRoleId };
            TeamState team;
            List<RoleState> others = null;
            lock (m_server.SocialLock)
            {
                team = Role.Team;
                if (team == null || team.Members[0] != Role || applicant == null || !team.Applies.Remove(applicant))
                {
                    Send(96, ret);
                    return;
                }
                ret.success = msg.applayResult && applicant.Team == null && applicant.Session != null;
                if (ret.success)
                {
                    others = applicant.Session.AddToTeam(team);
                    foreach (TeamState other in m_server.Teams.Values)
                    {
                        other.Applies.Remove(applicant);
                    }
                }
            }
            Send(96, ret);
            if (ret.success)
            {
                applicant.Session.SendJoined(team, others, new SApplyInviteResult98 { teamId = team.Id, spriteId = Role.Info.roleId });
            }
        }

        /// <summary>The wait between two recruitments of a leader (as the escort team's window waits between two of its own).</summary>
        const int PublishWaitSeconds = 60;

        void OnPublishRecruitment(CTeamInviteMsg430 msg)
        {
            // The leader's text goes out as its world line (type 0); within the wait, the seconds left (type 3).
            var ret = new STeamInviteMsg431();
            lock (m_server.SocialLock)
            {
                if (Role.Team == null || Role.Team.Members[0] != Role)
                {
                    return;
                }
                int waited = (int)(System.DateTime.UtcNow - Role.TeamPublished).TotalSeconds;
                if (waited < PublishWaitSeconds)
                {
                    ret.type = 3;
                    ret.countDown = PublishWaitSeconds - waited;
                }
                else
                {
                    Role.TeamPublished = System.DateTime.UtcNow;
                }
            }
            Send(431, ret);
            if (ret.type == 0)
            {
                OnChatAdd(new CChatAddMsg287 { ctype = WorldChannel, content = msg.msg });
            }
        }

        /// <summary>The leader's application list cleared at one key (the client clears its own): the team keeps none to show again.</summary>
        void OnClearJoinApply(CClearJoinApplyMsg99 msg)
        {
            lock (m_server.SocialLock)
            {
                if (Role.Team != null && Role.Team.Members[0] == Role)
                {
                    Role.Team.Applies.Clear();
                }
            }
        }

        void EnteredTeam()
        {
            // The team the role is still in, and to its leader the applications waiting.
            var join = new SJoinTeamMsg62();
            var applies = new List<RoleState>();
            lock (m_server.SocialLock)
            {
                if (Role.Team == null)
                {
                    return;
                }
                join.info = TeamInfoOf(Role.Team);
                if (Role.Team.Members[0] == Role)
                {
                    applies.AddRange(Role.Team.Applies);
                }
            }
            Send(62, join);
            foreach (RoleState applicant in applies)
            {
                Send(60, ApplicationOf(applicant));
            }
        }
    }
}
