// Stand-in of the game's servers: the union escort's teams. The escort windows ask for the escort teams (1446 -> 1447:
// the teams made escort teams, with their leader and size) and for the role's escort (1456 -> 1477: the team's cart,
// the first of union_escort_tabel); making the role's team an escort team (1448, a team of its own made first when it
// has none: 53) tells its members (1453); a role that asks to join an escort team (59) joins it at once (98, 62 and 63
// to the members, as an invitation answered; another team's application waits for its leader: TeamPlatform); the team's publicity goes out as its sender's world line (1478 -> 288).
// Starting the escort and its cart are not answered.
using System.Collections.Generic;
using message;

namespace GameServer
{
    public partial class GameSession
    {
        /// <summary>The team target an escort team is made with (E_TeamTargetSmall.All, the client's default target).</summary>
        const int EscortTeamTarget = 59000001;

        void OnEscortTeams(CDartTeamListMsg1446 msg)
        {
            var ret = new SDartTeamListResultMsg1447();
            lock (m_server.SocialLock)
            {
                foreach (TeamState team in m_server.Teams.Values)
                {
                    if (team.Escort && team.Members.Count > 0)
                    {
                        TeamListItemInfo row = TeamRowOf(team);
                        row.carModelId = EscortCart();
                        row.type = EscortTeamTarget;
                        ret.dartTeamInfo.Add(row);
                    }
                }
            }
            Send(1447, ret);
        }

        /// <summary>The cart an escort team takes: the first of the union escort's carts.</summary>
        static int EscortCart()
        {
            List<Dictionary<string, string>> carts = Tables.Rows("union_escort_tabel");
            return carts.Count > 0 ? Tables.Int(carts[0], "id") : 0;
        }

        void OnEscortInfo(CGetTeamDartInfoMsg1456 msg)
        {
            Send(1477, new STeamDartInfoResultMsg1477 { theDartServiceInfo = new TheDartServiceInfo { currModelId = EscortCart() } });
        }

        void OnMakeEscortTeam(CTeamToDartMsg1448 msg)
        {
            if (Role == null)
            {
                return;
            }
            List<RoleState> members;
            TeamState made = null;
            lock (m_server.SocialLock)
            {
                if (Role.Team == null)
                {
                    // A team of its own first, an escort team from the start (its client opens the escort team's window).
                    made = new TeamState { Id = m_server.NextTeamId++, Target = EscortTeamTarget, Escort = true };
                    made.Members.Add(Role);
                    m_server.Teams.Add(made.Id, made);
                    Role.Team = made;
                    Role.TeamInvites.Clear();
                }
                else if (Role.Team.Members[0] != Role || Role.Team.Escort)
                {
                    return;
                }
                Role.Team.Escort = true;
                members = new List<RoleState>(Role.Team.Members);
            }
            if (made != null)
            {
                Send(53, new SCreateTeamResultMsg53 { result = true, teamInfo = TeamInfoOf(made) });
            }
            SendToEach(members, 1453, new SUpdateTeamDartStateMsg1453 { result = true });
        }

        /// <summary>The text the client made (the cart, the team's size and a link that asks to join the team).</summary>
        void OnPublishEscortTeam(CDartTeamIssueMsg1478 msg)
        {
            if (!string.IsNullOrEmpty(msg.dartIssueInfo))
            {
                OnChatAdd(new CChatAddMsg287 { ctype = WorldChannel, content = msg.dartIssueInfo });
            }
        }

        void OnApplyToTeam(CApplyJoinTeamMsg59 msg)
        {
            TeamState team;
            List<RoleState> others;
            var ret = new SApplyInviteResult98 { teamId = msg.nTeamID, spriteId = Role != null ? Role.Info.roleId : 0 };
            lock (m_server.SocialLock)
            {
                if (Role == null || Role.Team != null || !m_server.Teams.TryGetValue(msg.nTeamID, out team))
                {
                    Send(98, ret);
                    return;
                }
                if (!team.Escort)
                {
                    // Another team: the application waits for its leader (TeamPlatform).
                    ApplyToTeam(team);
                    return;
                }
                others = AddToTeam(team);
            }
            SendJoined(team, others, ret);
        }
    }
}
