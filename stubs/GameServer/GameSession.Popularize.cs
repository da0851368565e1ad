// Stand-in of the game's servers: recruiting, recalling and the returning role's days. On entering the world a role
// gets its recruit and recall state (its codes, the roles that entered them, the rewards of the recruit and recall
// tables with the times it can take each) and its returning days (back_reward, by the days it entered the world on);
// the events stay open a week from now. A code entered joins the role to the list of the code's owner; a reward
// taken goes to the bag and the state is sent again.
using System;
using System.Collections.Generic;
using message;

namespace GameServer
{
    public partial class GameSession
    {
        /// <summary>The code types of the code window: a recruit code, a recall code.</summary>
        const int RecruitCode = 1;
        const int RecallCode = 2;
        /// <summary>The states of a returning day (the client's ERegressionItemState): taken, can be taken, not yet.</summary>
        const int DayTaken = 0;
        const int DayCanTake = 1;
        const int DayNotYet = 2;

        static int WeekFromNow()
        {
            return (int)DateTimeOffset.UtcNow.AddDays(7).ToUnixTimeSeconds();
        }

        void EnteredPopularize()
        {
            lock (m_server.SocialLock)
            {
                if (!Role.LoginDays.Contains(DateTime.UtcNow.Date))
                {
                    Role.LoginDays.Add(DateTime.UtcNow.Date);
                }
            }
            SendRecruit(Role);
            SendRecall(Role);
            SendBackDays();
        }

        List<PopularizeRoleData> RolesOf(List<int> ids)
        {
            var roles = new List<PopularizeRoleData>();
            foreach (int id in ids)
            {
                var data = new PopularizeRoleData();
                data.roleId = id;
                data.roleName = m_server.FindRole(id).Info.roleName;
                roles.Add(data);
            }
            return roles;
        }

        /// <summary>The times a recruit row can be taken: once for each recruit at its recruit_level, recruit_num at most.</summary>
        int RecruitRewardTimes(RoleState role, Dictionary<string, string> row)
        {
            int level = Tables.Int(row, "recruit_level");
            return Math.Min(role.Recruits.FindAll(id => m_server.FindRole(id).Info.level >= level).Count, Tables.Int(row, "recruit_num"));
        }

        void SendRecruit(RoleState role)
        {
            var ret = new SResponseNewPlayerRecruit2752();
            lock (m_server.SocialLock)
            {
                ret.code = role.PopularizeCode(RecruitCode);
                ret.subRoles.AddRange(RolesOf(role.Recruits));
                foreach (Dictionary<string, string> row in Tables.Rows("recruit"))
                {
                    var reward = new PopularizeRewardData();
                    reward.rewardId = Tables.Int(row, "id");
                    reward.maxRewardTimes = Tables.Int(row, "recruit_num");
                    int taken;
                    role.RecruitTaken.TryGetValue(reward.rewardId, out taken);
                    reward.rewardTimes = taken;
                    reward.canRewardTimes = RecruitRewardTimes(role, row);
                    ret.rewardDatas.Add(reward);
                }
            }
            if (role.Session != null)
            {
                role.Session.Send(2752, ret);
            }
        }

        /// <summary>A recall reward (recall_reward "count;items|…" of the event's row) can be taken once when as many roles entered the code.</summary>
        void SendRecall(RoleState role)
        {
            Dictionary<string, string> activity = Tables.Rows("recall")[0];
            var ret = new SResponseOldPlayerRecruit2757();
            ret.activityId = Tables.Int(activity, "id");
            ret.endTime = WeekFromNow();
            lock (m_server.SocialLock)
            {
                ret.code = role.PopularizeCode(RecallCode);
                ret.subRoles.AddRange(RolesOf(role.Recalled));
                foreach (string part in activity["recall_reward"].Split('|'))
                {
                    var reward = new PopularizeRewardData();
                    reward.rewardId = int.Parse(part.Split(';')[0]);
                    reward.maxRewardTimes = 1;
                    int taken;
                    role.RecallTaken.TryGetValue(reward.rewardId, out taken);
                    reward.rewardTimes = taken;
                    reward.canRewardTimes = role.Recalled.Count >= reward.rewardId ? 1 : 0;
                    ret.rewardDatas.Add(reward);
                }
            }
            if (role.Session != null)
            {
                role.Session.Send(2757, ret);
            }
        }

        /// <summary>The items of a recall reward: the part of recall_reward whose count is the reward id.</summary>
        static string RecallItems(int rewardId)
        {
            foreach (string part in Tables.Rows("recall")[0]["recall_reward"].Split('|'))
            {
                string[] keyItems = part.Split(';');
                if (int.Parse(keyItems[0]) == rewardId)
                {
                    return keyItems[1];
                }
            }
            return null;
        }

        /// <summary>The back_reward row of the role's level band ("from:to").</summary>
        Dictionary<string, string> BackRow()
        {
            return Tables.Rows("back_reward").Find(row =>
            {
                string[] band = row["level_interval"].Split(':');
                return Role.Info.level >= int.Parse(band[0]) && Role.Info.level <= int.Parse(band[1]);
            });
        }

        /// <summary>Seven days: a day reached by the days the role entered the world on can be taken once.</summary>
        void SendBackDays()
        {
            var ret = new SResponseBackRewardResult2760();
            ret.endTime = WeekFromNow();
            Dictionary<string, string> row = BackRow();
            lock (m_server.SocialLock)
            {
                ret.loginTimes = Role.LoginDays.Count;
                for (int day = 1; day <= 7 && row != null; day++)
                {
                    var info = new BackRewardDayInfo();
                    info.day = day;
                    foreach (int[] cost in Tables.Costs(row["back_reward" + day]))
                    {
                        info.itemPairs.Add(new ItemPair { itemId = cost[0], itemNum = cost[1] });
                    }
                    info.state = Role.BackDaysTaken.Contains(day) ? DayTaken : day <= ret.loginTimes ? DayCanTake : DayNotYet;
                    ret.dayInfos.Add(info);
                }
            }
            Send(2760, ret);
        }

        void OnGetRecruitReward(CGetNewPlayerRecruitReward2753 msg)
        {
            var row = Tables.Row("recruit", msg.rewardId);
            SResponseNewPlayerRecruit2752 state = null;
            lock (m_server.SocialLock)
            {
                int taken;
                Role.RecruitTaken.TryGetValue(msg.rewardId, out taken);
                if (row == null || taken >= RecruitRewardTimes(Role, row))
                {
                    row = null;
                }
                else
                {
                    Role.RecruitTaken[msg.rewardId] = taken + 1;
                }
            }
            if (row != null)
            {
                GiveItems(row["recruit_reward"]);
            }
            SendRecruit(Role);
        }

        void OnGetRecallReward(CGetOldPlayerRecruitReward2758 msg)
        {
            string items = RecallItems(msg.rewardId);
            lock (m_server.SocialLock)
            {
                if (items == null || Role.RecallTaken.ContainsKey(msg.rewardId) || Role.Recalled.Count < msg.rewardId)
                {
                    items = null;
                }
                else
                {
                    Role.RecallTaken[msg.rewardId] = 1;
                }
            }
            if (items != null)
            {
                GiveItems(items);
            }
            SendRecall(Role);
        }

        /// <summary>Another role's code of the type, entered once: this role joins that role's list (result 1, else 0).</summary>
        void OnUseCode(CUsePopularizeCode2754 msg)
        {
            RoleState owner = null;
            foreach (RoleState role in m_server.Online())
            {
                if (role.PopularizeCode(msg.codeType) == msg.code)
                {
                    owner = role;
                }
            }
            var ret = new SUsePopularizeCode2755();
            ret.codeType = msg.codeType;
            lock (m_server.SocialLock)
            {
                if (owner != null && owner != Role && !Role.CodeUsed.ContainsKey(msg.codeType) && (msg.codeType == RecruitCode || msg.codeType == RecallCode))
                {
                    Role.CodeUsed[msg.codeType] = owner.Info.roleId;
                    (msg.codeType == RecruitCode ? owner.Recruits : owner.Recalled).Add(Role.Info.roleId);
                    ret.result = 1;
                }
            }
            Send(2755, ret);
            if (ret.result == 1)
            {
                if (msg.codeType == RecruitCode)
                {
                    SendRecruit(owner);
                }
                else
                {
                    SendRecall(owner);
                }
            }
        }

        void OnGetBackDay(CGetBackRewardMsg2761 msg)
        {
            Dictionary<string, string> row = BackRow();
            bool give;
            lock (m_server.SocialLock)
            {
                give = row != null && msg.day >= 1 && msg.day <= 7 && msg.day <= Role.LoginDays.Count && !Role.BackDaysTaken.Contains(msg.day);
                if (give)
                {
                    Role.BackDaysTaken.Add(msg.day);
                }
            }
            if (give)
            {
                GiveItems(row["back_reward" + msg.day]);
            }
            SendBackDays();
        }
    }
}
