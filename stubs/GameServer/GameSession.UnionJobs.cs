// Stand-in of the game's servers: the union member window's menu. The chairman, or a vice-chairman for the members below
// it, gives a member a job (369: a vice-chairman, officer, first lady or man within unionlevel's limit, a member again, or
// the chairman's own job, which hands the union over) or kicks it out (356); every member hears of it (366, 357), and the
// union's log keeps it (E_UnionEventMsg ChangeUnionJob with the job's name, KickMember). The member whose job changed
// gets its union's info too (347): the client takes its own job from 366 only through the member window's list, which
// it may not have loaded, and else from 347's myJob.
using System.Collections.Generic;
using message;

namespace GameServer
{
    public partial class GameSession
    {
        /// <summary>The jobs beside chairman and member (E_UnionPositionType), with unionlevel's column of their limit.</summary>
        const int UnionViceChairman = 2;
        static readonly Dictionary<int, string> s_unionJobLimits = new Dictionary<int, string>
        {
            { UnionViceChairman, "deputy_leader" }, { 4, "officer_limit" }, { 5, "woman_limit" }, { 6, "man_limit" },
        };
        /// <summary>BQuitUnionMsg357's quitType of a member kicked out.</summary>
        const int UnionKicked = 2;
        /// <summary>The log's entries of a member kicked out and of a job given (E_UnionEventMsg KickMember, ChangeUnionJob), and the
        /// jobs' names that it gives (CLogicUnion.GetUnionPositionString's texts).</summary>
        const int UnionLogKick = 13;
        const int UnionLogJob = 15;
        static readonly Dictionary<int, int> s_unionJobNames = new Dictionary<int, int>
        {
            { UnionMember, 90090612 }, { UnionViceChairman, 90090611 }, { 4, 90096476 }, { 5, 90096477 }, { 6, 90096478 },
        };

        static int UnionJob(UnionState union, RoleState role)
        {
            int job;
            return union.Members[0] == role ? UnionChairman : union.Jobs.TryGetValue(role, out job) ? job : UnionMember;
        }

        static List<int> UnionJobHolders(UnionState union, int job)
        {
            return union.Members.FindAll(r => UnionJob(union, r) == job).ConvertAll(r => r.Info.roleId);
        }

        /// <summary>The role's job as its union's members hear of it, with the union's jobs after the change.</summary>
        static BChangeUnionJobMsg366 UnionJobChange(UnionState union, RoleState role)
        {
            var change = new BChangeUnionJobMsg366();
            change.roleId = role.Info.roleId;
            change.job = UnionJob(union, role);
            change.chairmanId = union.Members[0].Info.roleId;
            change.chairmanName = union.Members[0].Info.roleName;
            change.viceChairmanRoleIds.AddRange(UnionJobHolders(union, UnionViceChairman));
            change.officerRoleIds.AddRange(UnionJobHolders(union, 4));
            change.womanRoleIds.AddRange(UnionJobHolders(union, 5));
            change.manRoleIds.AddRange(UnionJobHolders(union, 6));
            return change;
        }

        /// <summary>The members hear of the role's job (366); the role, in the world, gets its union's info with it (347).</summary>
        static void SendUnionJobChange(List<RoleState> members, RoleState role)
        {
            SendToEach(members, 366, UnionJobChange(role.Union, role));
            if (role.Session != null)
            {
                role.Session.Send(347, UnionDetailOf(role));
            }
        }

        /// <summary>The member the role may give a job or kick out: the chairman any other, a vice-chairman those below it.</summary>
        RoleState UnionMemberBelow(int roleId)
        {
            UnionState union = Role.Union;
            RoleState member = union != null ? union.Members.Find(r => r.Info.roleId == roleId) : null;
            if (member == null || member == Role)
            {
                return null;
            }
            int own = UnionJob(union, Role);
            int other = UnionJob(union, member);
            return own == UnionChairman || own == UnionViceChairman && other != UnionChairman && other != UnionViceChairman ? member : null;
        }

        void OnChangeUnionJob(CChangeUnionJobMsg369 msg)
        {
            var changed = new List<RoleState>();
            List<RoleState> members = null;
            lock (m_server.SocialLock)
            {
                UnionState union = Role.Union;
                RoleState member = UnionMemberBelow(msg.roleId);
                string limit = null;
                bool known = msg.job == UnionMember || msg.job == UnionChairman || s_unionJobLimits.TryGetValue(msg.job, out limit);
                bool chairmans = msg.job == UnionChairman || msg.job == UnionViceChairman;
                if (member == null || !known || chairmans && UnionJob(union, Role) != UnionChairman
                    || limit != null && UnionJobHolders(union, msg.job).Count >= Tables.Int(Tables.Row("unionlevel", 1), limit))
                {
                    return;
                }
                union.Jobs.Remove(member);
                if (msg.job == UnionChairman)
                {
                    union.Members.Remove(member);
                    union.Members.Insert(0, member);
                    AddUnionLog(union, UnionLogChairman, member.Info.roleName);
                    changed.Add(Role);
                }
                else if (msg.job != UnionMember)
                {
                    union.Jobs[member] = msg.job;
                }
                if (msg.job != UnionChairman)
                {
                    // The job's name is a text id (a parameter of type 1).
                    AddUnionLog(union, UnionLogJob, member.Info.roleName, s_unionJobNames[msg.job].ToString());
                    union.Log[0].mParams[1].type = 1;
                }
                changed.Add(member);
                members = new List<RoleState>(union.Members);
            }
            foreach (RoleState role in changed)
            {
                SendUnionJobChange(members, role);
            }
        }

        void OnKickoutUnion(CKickoutUnionMsg356 msg)
        {
            var quit = new BQuitUnionMsg357();
            quit.quitType = UnionKicked;
            List<RoleState> members;
            lock (m_server.SocialLock)
            {
                RoleState member = UnionMemberBelow(msg.roleId);
                if (member == null)
                {
                    return;
                }
                members = new List<RoleState>(Role.Union.Members);
                Role.Union.Members.Remove(member);
                Role.Union.Jobs.Remove(member);
                member.Union = null;
                ShowSide(member);
                AddUnionLog(Role.Union, UnionLogKick, member.Info.roleName);
                quit.roleId = member.Info.roleId;
                quit.roleName = member.Info.roleName;
            }
            SendToEach(members, 357, quit);
        }
    }
}
