// Stand-in of the game's servers: the union teaching (unionconfig's teach_action_id: the union activity 2, its activebase
// open all day). A member's list of the union's members carries the teaching's state (666) and its teachings left of the
// day (848; each member's in the list: unionconfig's teach_times_teacher); the teachers' list (1084 -> 1085) lists the
// members in the world with teachings left. A member asks another in the world to teach it or be taught (824 -> 804,
// and 805 to the other, who keeps it). The other takes an ask from its asks' window (806 -> 807): the two teach for
// unionconfig's teach_length (808 to both; a teaching of the teacher's day), then it ends (809 to both); an ask whose
// asker left the world or has no teachings left is refused (807 false). The window's clear drops its asks (844).
using System;
using System.Collections.Generic;
using message;

namespace GameServer
{
    public partial class GameSession
    {
        /// <summary>The teaching's activity (the union activity of unionconfig's teach_action_id).</summary>
        static int TeachingActivity()
        {
            return Tables.Int(Tables.Row("unionactivity", UnionConfigInt("teach_action_id")), "para_2");
        }

        /// <summary>The role's teachings left today.</summary>
        static int TeachingsLeft(RoleState role)
        {
            if (role.TeachDay != Today())
            {
                role.TeachDay = Today();
                role.Teachings = 0;
            }
            return UnionConfigInt("teach_times_teacher") - role.Teachings;
        }

        /// <summary>The teaching's activity, enterable in its hours, and the role's teachings left.</summary>
        void TeachingState()
        {
            int activity = TeachingActivity();
            TimeSpan now = DateTime.Now.TimeOfDay;
            var open = new SUpdateActCanEnterMsg666();
            open.actStateInfo.Add(new UpdateActCanEnterInfo { actId = activity, updateState = ActivityTime(activity, "open_time") <= now && now < ActivityTime(activity, "end_time") });
            Send(666, open);
            Send(848, new SUpdateTranNumMsg848 { tranNum = TeachingsLeft(Role) });
        }

        void OnTeachers(CGetTranerInfoListMsg1084 msg)
        {
            var ret = new STranerInfoListMsg1085();
            lock (m_server.SocialLock)
            {
                if (Role != null && Role.Union != null)
                {
                    foreach (RoleState member in Role.Union.Members)
                    {
                        if (member.Session != null && TeachingsLeft(member) > 0)
                        {
                            UnionMemberInfo info = UnionMemberOf(member, Role.Union);
                            ret.tranerInfo.Add(new TranerInfo { roleId = info.roleId, name = info.name, level = info.level, peakLevel = info.peakLevel, career = info.career, sex = info.sex, job = info.job, battlePower = info.battlePower, tranNum = info.tranNum });
                        }
                    }
                }
            }
            Send(1085, ret);
        }

        /// <summary>The role asks a member in the world to teach it or be taught by it.</summary>
        void OnAskTeaching(CInviteIsBeTranMsg824 msg)
        {
            RoleState other;
            lock (m_server.SocialLock)
            {
                other = Role == null || Role.Union == null ? null : Role.Union.Members.Find(m => m.Info.roleId == msg.roleId && m.Session != null);
                if (other == null || other == Role || TeachingsLeft(Role) <= 0 || TeachingsLeft(other) <= 0)
                {
                    return;
                }
                Send(804, new SInviteIsBeTranResultMsg804 { unionMemberInfo = UnionMemberOf(other, Role.Union) });
                other.TeachAsks[Role.Info.roleId] = msg.isTran;
            }
            other.Session.Send(805, new SBInviteTranMsg805 { roleId = Role.Info.roleId, roleName = Role.Info.roleName, roleLevel = Role.Info.level, rolePeakLevel = Role.Info.peakLevel,
                career = Role.Info.careerId, sex = Role.Info.sex, tranNum = TeachingsLeft(Role), beTranNum = TeachingsLeft(other), isTran = msg.isTran });
        }

        /// <summary>The role takes a member's ask: the asker (isTran 0) or the role teaches the other.</summary>
        void OnTakeTeachAsk(CAcceptIsBeTranMsg806 msg)
        {
            RoleState asker;
            RoleState teacher;
            lock (m_server.SocialLock)
            {
                int isTran;
                if (Role == null || !Role.TeachAsks.TryGetValue(msg.roleId, out isTran))
                {
                    return;
                }
                Role.TeachAsks.Remove(msg.roleId);
                asker = Role.Union == null ? null : Role.Union.Members.Find(m => m.Info.roleId == msg.roleId && m.Session != null);
                teacher = isTran == 0 ? asker : Role;
                if (asker == null || TeachingsLeft(teacher) <= 0)
                {
                    Send(807, new SAcceptIsBeTranResultMsg807 { result = false, roleId = msg.roleId });
                    return;
                }
                teacher.Teachings++;
            }
            Send(807, new SAcceptIsBeTranResultMsg807 { result = true, roleId = msg.roleId });
            int length = UnionConfigInt("teach_length");
            foreach (RoleState role in new[] { Role, asker })
            {
                RoleState other = role == Role ? asker : Role;
                role.Session.Send(808, new SStartTranMsg808 { roleId = role.Info.roleId, otherRoleId = other.Info.roleId, isBeTran = role == teacher ? 0 : 1, remainingTime = length * 1000, isInit = true });
            }
            teacher.Session.Send(848, new SUpdateTranNumMsg848 { tranNum = TeachingsLeft(teacher) });
            RoleState self = Role;
            System.Threading.Tasks.Task.Delay(length * 1000).ContinueWith(done =>
            {
                foreach (RoleState role in new[] { self, asker })
                {
                    RoleState other = role == self ? asker : self;
                    if (role.Session != null)
                    {
                        role.Session.Send(809, new SEndTranMsg809 { otherRoleId = other.Info.roleId, isFriend = role.Friends.Contains(other.Info.roleId) });
                    }
                }
            });
        }

        void OnClearTeachAsks(CClearTranListMsg844 msg)
        {
            lock (m_server.SocialLock)
            {
                if (Role != null)
                {
                    Role.TeachAsks.Clear();
                }
            }
        }
    }
}
