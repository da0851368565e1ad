// Stand-in of the game's servers: the union member window's settings and its takeover. The chairman's audit setting (the
// level a role applies from, and whether an application joins at once: GameSession.Union.cs takes it), and a member's
// takeover of the chairman's job while the chairman is away (not in the world) for unionconfig's start_impeachment_time
// item ("job group:…:…:item:count", the count by the union's level; a member's group is 4).
using System.Collections.Generic;
using message;

namespace GameServer
{
    public partial class GameSession
    {
        /// <summary>The log's entry of a new chairman (E_UnionEventMsg.Change_Chairman).</summary>
        const int UnionLogChairman = 6;
        /// <summary>The takeover's row of a member (the client's key of E_UnionPositionType.Normal).</summary>
        const int TakeoverMemberRow = 4;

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
            string[] takeover = System.Array.Find(Tables.Row("unionconfig", UnionConfigId)["start_impeachment_time"].Split(';'),
                row => int.Parse(row.Split(':')[0]) == TakeoverMemberRow).Split(':');
            var cost = new List<int[]> { new[] { int.Parse(takeover[3]), int.Parse(takeover[4]) } };
            UnionState union = Role.Union;
            RoleState chairman = null;
            List<RoleState> members = null;
            lock (m_server.SocialLock)
            {
                if (union != null && union.Members[0] != Role && union.Members[0].Info.roleId == msg.chairmanId && ChairmanAway(union) && TakeItems(cost))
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
    }
}
