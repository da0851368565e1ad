// Stand-in of the game's servers: the couple dungeon's fight. A mate's entry (CEnterMarryInstance2600), both mates online
// with entries left, asks both into the asker's grade (SMarryInstanceConfirmMsg2618, the two listed); each agreement is
// told to both (SMarryInstancePanelNumMsg2620) and a refusal closes both asks (SCancelAgreePanelForMarryInstanceMsg2621).
// Both agreed, each spends an entry (SMarryInstanceInfo2595) and goes to the dungeon's world (world_type 28), among its
// wolves, where the run's grade and end are told (SEnterMarryInstance2601). A wolf killed there by either counts for both
// (SInstanceKillInfo2602); at the grade's kill_num each mate in the dungeon has passed it (SMarryInstanceDoneMsg2603) with
// its single_reward, and its double_reward where both are in; a run short of them at its end is lost (2603 failed).
// Leaving (CQuitInstanceMsg424) brings a role back to town.
using System;
using System.Collections.Generic;
using message;

namespace GameServer
{
    public partial class GameSession
    {
        /// <summary>The couple dungeon's world.</summary>
        public const int MarryCopyMap = 3028;
        /// <summary>How long (s) the result window waits before it leaves the dungeon.</summary>
        const int MarryCopyLeaveSeconds = 15;

        void OnEnterMarryCopy(CEnterMarryInstance2600 msg)
        {
            RoleState mate = Mate();
            if (mate == null || mate.Session == null || Role.CopyTimes <= 0 || mate.CopyTimes <= 0 || Role.MapId == MarryCopyMap || mate.MapId == MarryCopyMap)
            {
                return;
            }
            var ask = new SMarryInstanceConfirmMsg2618 { type = Role.CopyGrade };
            foreach (RoleState role in new[] { Role, mate })
            {
                ask.member.Add(new MatchResultMemberInfo { roleId = role.Info.roleId, careerId = role.Info.careerId, sex = role.Info.sex, name = role.Info.roleName });
                lock (m_server.SocialLock)
                {
                    role.CopyRun = Role.CopyGrade;
                    role.CopyAgreed = false;
                }
            }
            Send(2618, ask);
            SendToRole(mate, 2618, ask);
        }

        void OnMarryCopyAgree(CMarryInstanceAgreeMsg2619 msg)
        {
            RoleState mate = Mate();
            if (mate == null || Role.CopyRun == 0 || Role.MapId == MarryCopyMap)
            {
                return;
            }
            bool both;
            lock (m_server.SocialLock)
            {
                Role.CopyAgreed = msg.result;
                both = msg.result && mate.CopyAgreed;
                if (!msg.result)
                {
                    Role.CopyRun = mate.CopyRun = 0;
                }
            }
            foreach (RoleState role in new[] { Role, mate })
            {
                if (!msg.result)
                {
                    SendToRole(role, 2621, new SCancelAgreePanelForMarryInstanceMsg2621());
                    continue;
                }
                SendToRole(role, 2620, new SMarryInstancePanelNumMsg2620 { num = both ? 2 : 1, agreeRoleId = Role.Info.roleId });
                if (both && role.Session != null)
                {
                    role.Session.EnterMarryCopy();
                }
            }
        }

        void EnterMarryCopy()
        {
            Role.CopyTimes--;
            Role.CopyKills = 0;
            long end = Role.CopyEnd = DateTimeOffset.UtcNow.ToUnixTimeMilliseconds() + m_server.MarryCopySeconds * 1000;
            System.Threading.Tasks.Task.Delay(m_server.MarryCopySeconds * 1000).ContinueWith(done => LoseMarryCopy(end));
            Send(2595, new SMarryInstanceInfo2595 { type = Role.CopyGrade, times = Role.CopyTimes, buyTimes = Role.CopyBought });
            ReviveWolves();
            Transfer(MarryCopyMap, 56, 53);
        }

        /// <summary>The wolves stand again: the dungeon's are new, and the town's are back once it is left.</summary>
        void ReviveWolves()
        {
            lock (m_foeLock)
            {
                for (int i = 0; i < s_monsters.GetLength(0); i++)
                {
                    Role.Monsters.Remove(s_monsters[i, 0]);
                }
            }
        }

        void InMarryCopy()
        {
            if (Role.MapId == MarryCopyMap)
            {
                Send(2601, new SEnterMarryInstance2601 { type = Role.CopyRun, endTime = Role.CopyEnd });
            }
        }

        /// <summary>A wolf killed in the dungeon counts for both mates; at the grade's kill_num each one in it has passed.</summary>
        void CountMarryCopyKill()
        {
            RoleState mate = Mate();
            if (Role.MapId != MarryCopyMap || Role.CopyRun == 0)
            {
                return;
            }
            var mates = new List<RoleState> { Role };
            if (mate != null && mate.MapId == MarryCopyMap && mate.CopyRun == Role.CopyRun)
            {
                mates.Add(mate);
            }
            int kills;
            lock (m_server.SocialLock)
            {
                kills = ++Role.CopyKills;
                mates.ForEach(role => role.CopyKills = kills);
            }
            Dictionary<string, string> grade = Tables.Row("marry_levelsgrade", Role.CopyRun);
            foreach (RoleState role in mates)
            {
                SendToRole(role, 2602, new SInstanceKillInfo2602 { killNum = kills });
                if (kills == Tables.Int(grade, "kill_num") && role.Session != null)
                {
                    role.Session.PassMarryCopy(grade, mates.Count == 2);
                }
            }
        }

        void PassMarryCopy(Dictionary<string, string> grade, bool both)
        {
            var done = new SMarryInstanceDoneMsg2603 { result = true, time = MarryCopyLeaveSeconds };
            GiveReward(done.singleAward, grade["single_reward"]);
            if (both)
            {
                GiveReward(done.doubleAward, grade["double_reward"]);
            }
            Send(2603, done);
        }

        /// <summary>The reward's items ("item:count,…") given, and listed for the result.</summary>
        void GiveReward(List<ItemInfo> award, string items)
        {
            foreach (int[] item in Tables.Costs(items))
            {
                award.Add(new ItemInfo { itemModelId = item[0], itemNum = item[1] });
            }
            GiveItems(items);
        }

        /// <summary>A run still short of its kills at its end is lost.</summary>
        void LoseMarryCopy(long end)
        {
            RoleState role = Role;
            if (role != null && role.MapId == MarryCopyMap && role.CopyEnd == end && role.CopyKills < Tables.Int(Tables.Row("marry_levelsgrade", role.CopyRun), "kill_num"))
            {
                Send(2603, new SMarryInstanceDoneMsg2603 { result = false, time = MarryCopyLeaveSeconds });
            }
        }

        bool QuitMarryCopy()
        {
            if (Role == null || Role.MapId != MarryCopyMap)
            {
                return false;
            }
            Role.CopyRun = 0;
            ReviveWolves();
            Transfer(m_server.FirstMapId);
            return true;
        }
    }
}
