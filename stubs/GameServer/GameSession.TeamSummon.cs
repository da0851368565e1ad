// Stand-in of the game's servers: a team's leader and its members. The leader's summon passed on to the members played
// now (each asked to come to its map) and their refusals back to it; where the leader is for a member that follows it
// out of sight, and the member taken to the leader's map and place where that is another map (231); a leader gone
// offline told to the members, the first of whom to ask leads the team.
using System.Collections.Generic;
using message;

namespace GameServer
{
    public partial class GameSession
    {
        void OnSummonTeammates(CConveningMemberMsg1067 msg)
        {
            // Result 1 once a member played now is asked to come to the leader's map.
            var members = new List<RoleState>();
            lock (m_server.SocialLock)
            {
                if (Role.Team != null && Role.Team.Members[0] == Role)
                {
                    members = Role.Team.Members.FindAll(m => m != Role && m.Session != null);
                }
            }
            Send(1068, new SRspConveningResultMsg1068 { result = members.Count > 0 ? 1 : 0 });
            SendToEach(members, 1069, new SNotifyPositionMsg1069 { mapId = Role.MapId });
        }

        void OnAnswerSummon(CAccedeConveningMsg1070 msg)
        {
            RoleState leader;
            lock (m_server.SocialLock)
            {
                leader = Role.Team != null ? Role.Team.Members[0] : null;
            }
            if (leader != null && leader != Role && leader.Session != null)
            {
                leader.Session.Send(1071, new SSendLadderConveningResultMsg1071 { memberName = Role.Info.roleName, accede = msg.accede });
            }
        }

        void OnRequestLeaderPlace(CRequestFollowInfoMsg645 msg)
        {
            var ret = new SFollowInfoMsg646();
            lock (m_server.SocialLock)
            {
                RoleState leader = Role.Team != null ? Role.Team.Members[0] : null;
                ret.canFollow = leader != null && leader != Role && leader.Session != null;
                if (ret.canFollow)
                {
                    ret.mapId = leader.MapId;
                    ret.position = new Vector2Msg { x = leader.X, y = leader.Y };
                }
            }
            Send(646, ret);
        }

        /// <summary>
        /// A member that follows its leader into another map (its code's transfer to a team member, type 1) goes to that
        /// member's map and place (93); type 0, a summon refused, is answered by nothing.
        /// </summary>
        void OnTransmitToAnotherOne(CTransmitToAnotherOneMsg231 msg)
        {
            RoleState other;
            lock (m_server.SocialLock)
            {
                other = msg.type == 1 && Role.Team != null ? Role.Team.Members.Find(m => m != Role && m.Info.roleId == msg.roleId && m.Session != null) : null;
            }
            if (other != null)
            {
                Transfer(other.MapId, other.X, other.Y);
            }
        }

        /// <summary>The leader's session is gone: the members played now are told, and may ask to lead.</summary>
        void TeamLeaderWentOffline()
        {
            var members = new List<RoleState>();
            lock (m_server.SocialLock)
            {
                if (Role != null && Role.Session == this && Role.Team != null && Role.Team.Members[0] == Role)
                {
                    members = Role.Team.Members.FindAll(m => m != Role && m.Session != null);
                }
            }
            SendToEach(members, 1466, new BTeamLeaderDownlineMsg1466());
        }

        void OnApplyToLead(CApplyBeLeaderMsg1513 msg)
        {
            // While the leader is offline the first member to ask leads; the others' questions close.
            var changed = new BChangeTeamLeaderMsg72 { newLeaderId = Role.Info.roleId };
            var others = new List<RoleState>();
            lock (m_server.SocialLock)
            {
                TeamState team = Role.Team;
                if (team == null || team.Members[0] == Role || team.Members[0].Session != null)
                {
                    return;
                }
                changed.oldLeaderId = team.Members[0].Info.roleId;
                team.Members.Remove(Role);
                team.Members.Insert(0, Role);
                others = team.Members.FindAll(m => m != Role);
            }
            Send(72, changed);
            SendToEach(others, 72, changed);
            SendToEach(others, 1514, new BCloseChangeLeaderUIMsg1514());
        }
    }
}
