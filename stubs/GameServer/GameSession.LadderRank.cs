// Stand-in of the game's servers: a ladder's ranking (the ladder window's ranking: the role and its friends, its union's
// members or every role), by the ladder's points each role won, the most first.
using System.Collections.Generic;
using message;

namespace GameServer
{
    public partial class GameSession
    {
        /// <summary>E_RankType: the role's friends, its union ("family"), every role.</summary>
        const int RankFriends = 1;
        const int RankUnion = 2;

        void OnRequestLadderRanks(CRequestLadderRanksMsg611 msg)
        {
            var roles = new List<RoleState>();
            lock (m_server.SocialLock)
            {
                if (msg.rankType == RankFriends)
                {
                    roles.Add(Role);
                    roles.AddRange(Role.Friends.ConvertAll(m_server.FindRole));
                }
                else if (msg.rankType == RankUnion)
                {
                    roles.AddRange(Role.Union != null ? Role.Union.Members : new List<RoleState> { Role });
                }
                else
                {
                    roles.AddRange(m_server.Roles().ConvertAll(r => m_server.FindRole(r.roleId)));
                }
            }
            roles.Sort((a, b) => b.Record(msg.ladderType).Points.CompareTo(a.Record(msg.ladderType).Points));
            var ret = new SResponseLadderRanksMsg612 { rankType = msg.rankType, ladderType = msg.ladderType };
            for (int i = 0; i < roles.Count; i++)
            {
                LoginRoleInfo info = roles[i].Info;
                int points = roles[i].Record(msg.ladderType).Points;
                if (msg.ladderType == LadderCamp)
                {
                    ret.campRank.Add(new CampRankInfo { rank = i + 1, level = info.level, peakLevel = info.peakLevel, carrer = info.careerId, name = info.roleName, sex = info.sex, ladderGrade = FirstLadderLevel, source = points, roleId = info.roleId, camp = info.camp });
                }
                else
                {
                    ret.ladderRank.Add(new LadderRankInfo { rank = i + 1, level = info.level, peakLevel = info.peakLevel, carrer = info.careerId, name = info.roleName, sex = info.sex, ladderGrade = FirstLadderLevel, ladderStar = points, roleId = info.roleId, camp = info.camp });
                }
            }
            Send(612, ret);
        }
    }
}
