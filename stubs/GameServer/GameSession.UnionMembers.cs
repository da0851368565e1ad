// Stand-in of the game's servers: the union member window's settings and its takeover. The chairman's audit setting (the
// level a role applies from, and whether an application joins at once: GameSession.Union.cs takes it), and a member's
// takeover of the chairman's job while the chairman is away (not in the world) for unionconfig's start_impeachment_time
// item ("job group:…:…:item:count", the count by the union's level; the taker's group by its job).
using System.Collections.Generic;
using message;

namespace GameServer
{
    public partial class GameSession
    {
        /// <summary>The log's entry of a new chairman (E_UnionEventMsg.Change_Chairman).</summary>
        const int UnionLogChairman = 6;
        /// <summary>The takeover's row of each job that may take over (the client's keys: a vice chairman 2; an officer, first lady
        /// or first man 3; a member 4).</summary>
        static readonly Dictionary<int, int> s_takeoverRows = new Dictionary<int, int>
        {
            { UnionViceChairman, 2 }, { 4, 3 }, { 5, 3 }, { 6, 3 }, { UnionMember, 4 },
        };

        static bool ChairmanAway(UnionState union)
        {
            return union.Members[0].Session == null;
        }

        void OnUnionJoinLimit(CUnionLimitInfo770 msg)
        {
            var ret = new SUnionLimitInfo771();
            lock (m_server.SocialLock)
            {
                UnionState union = Role.Union;
                if (union != null && union.Members[0] == Role && msg.limitLevel >= 0)
                {
                    union.JoinLevel = msg.limitLevel;
                    union.AutoJoin = msg.isAutoJoin;
                    ret.result = true;
                }
            }
            Send(771, ret);
        }

        void OnTakeChairman(CGetChairmanPositionMsg980 msg)
        {
            var ret = new SGetChairmanPositionResultMsg981 { unionId = msg.unionId, chairmanId = msg.chairmanId };
            UnionState union = Role.Union;
            RoleState chairman = null;
            List<RoleState> members = null;
            lock (m_server.SocialLock)
            {
                int group;
                if (union != null && union.Members[0] != Role && union.Members[0].Info.roleId == msg.chairmanId && ChairmanAway(union)
                    && s_takeoverRows.TryGetValue(UnionJob(union, Role), out group) && TakeItems(TakeoverCost(union, group)))
                {
                    chairman = union.Members[0];
                    union.Members.Remove(Role);
                    union.Members.Insert(0, Role);
                    union.Jobs.Remove(Role);
                    AddUnionLog(union, UnionLogChairman, Role.Info.roleName);
                    members = new List<RoleState>(union.Members);
                    ret.chairmanId = Role.Info.roleId;
                    ret.result = true;
                }
            }
            Send(981, ret);
            if (chairman != null)
            {
                foreach (RoleState changed in new[] { Role, chairman })
                {
                    SendUnionJobChange(members, changed);
                }
            }
        }

        /// <summary>The group's item of the takeover, as many as its count by the union's level.</summary>
        static List<int[]> TakeoverCost(UnionState union, int group)
        {
            string[] takeover = System.Array.Find(Tables.Row("unionconfig", UnionConfigId)["start_impeachment_time"].Split(';'),
                row => int.Parse(row.Split(':')[0]) == group).Split(':');
            return new List<int[]> { new[] { int.Parse(takeover[3]), union.Level * int.Parse(takeover[4]) } };
        }
    }
}
