// Stand-in of the game's servers: the backflow activity (returning players and recalled friends). Every role is a
// returning role here, its return beginning when it was made (the state that lets a new role use the window): its day of
// return counts from then, its login rewards are the days of gameconfig's return_loginreward ("day|items;…"), one taken
// once from its day on; its recall tasks are the rows of the return_invite table, each reached when as many roles entered
// its recall code (task_para1), whose reward it takes once. The rewards are sent on entering, and each part when the window asks. A role binds once to
// another online role's return code (its friend's return), which counts it recalled and gives gameconfig's return_blindreward;
// a return code is the role's id, six digits, as many as the bind tab's input keeps.
using System;
using System.Collections.Generic;
using message;

namespace GameServer
{
    public partial class GameSession
    {
        void EnteredBackflow()
        {
            SendReturnRewards();
        }

        /// <summary>Kind 1: the login rewards of the return (20041); kind 2: the recall tasks (20042).</summary>
        void OnGetReturnInfo(CGetReturnInfoMsg20040 msg)
        {
            if (msg.type == 1)
            {
                SendReturnRewards();
            }
            else if (msg.type == 2)
            {
                SendReturnTasks();
            }
        }

        /// <summary>Each day's items of gameconfig's return_loginreward, by the day.</summary>
        static Dictionary<int, string> ReturnLoginRewards()
        {
            var days = new Dictionary<int, string>();
            foreach (string day in Tables.Rows("gameconfig")[0]["return_loginreward"].Split(';', StringSplitOptions.RemoveEmptyEntries))
            {
                string[] parts = day.Split('|');
                days[int.Parse(parts[0])] = parts[1];
            }
            return days;
        }

        int ReturnDay()
        {
            return (int)((DateTimeOffset.UtcNow.ToUnixTimeSeconds() - Role.Info.roleCTime) / 86400) + 1;
        }

        void SendReturnRewards()
        {
            var ret = new SReturnRewardInfoMsg20041();
            ret.currDay = ReturnDay();
            ret.endTime = ((long)Role.Info.roleCTime + 7 * 86400) * 1000;
            lock (m_server.SocialLock)
            {
                ret.isBind = Role.CodeUsed.ContainsKey(RecallCode);
            }
            foreach (int day in ReturnLoginRewards().Keys)
            {
                // 1: can be taken, 2: taken; a day not reached is not sent.
                if (Role.ReturnRewardsTaken.Contains(day) || day <= ret.currDay)
                {
                    ret.rewardInfo.Add(new InstanceWelfTakeState { id = day, state = Role.ReturnRewardsTaken.Contains(day) ? 2 : 1 });
                }
            }
            Send(20041, ret);
        }

        /// <summary>A day's reward, reached and not taken, goes to the bag; the rewards' state again.</summary>
        void OnReceiveReturnReward(CReceiveReturnRewardMsg20043 msg)
        {
            string items;
            if (ReturnLoginRewards().TryGetValue(msg.id, out items) && msg.id <= ReturnDay() && Role.ReturnRewardsTaken.Add(msg.id))
            {
                GiveItems(items);
            }
            Send(20044, new SReceiveReturnRewardResultMsg20044());
            SendReturnRewards();
        }

        /// <summary>The return code of another online role, the role not yet bound: bound, its reward in the bag (20048: true).</summary>
        void OnUseOtherReturnCode(CUseOtherReturnCodeMsg20047 msg)
        {
            RoleState owner = m_server.Online().Find(r => r.Info.roleId.ToString() == msg.otherCode);
            var ret = new SUseOtherReturnCodeResultMsg20048();
            lock (m_server.SocialLock)
            {
                if (owner != null && owner != Role && !Role.CodeUsed.ContainsKey(RecallCode))
                {
                    Role.CodeUsed[RecallCode] = owner.Info.roleId;
                    owner.Recalled.Add(Role.Info.roleId);
                    ret.result = true;
                }
            }
            if (ret.result)
            {
                GiveItems(Tables.Rows("gameconfig")[0]["return_blindreward"]);
            }
            Send(20048, ret);
        }

        /// <summary>A recall task reached and not taken: its reward to the bag; the tasks' state again.</summary>
        void OnReceiveRecallTaskReward(CReceiveRTaskRewardMsg20045 msg)
        {
            Dictionary<string, string> task = Tables.Rows("return_invite").Find(t => Tables.Int(t, "id") == msg.id);
            bool reached;
            lock (m_server.SocialLock)
            {
                reached = task != null && Role.Recalled.Count >= Tables.Int(task, "task_para1") && Role.RecallTasksTaken.Add(msg.id);
            }
            if (reached)
            {
                GiveItems(task["reward"]);
            }
            Send(20046, new SReceiveRTaskRewardResultMsg20046());
            SendReturnTasks();
        }

        void SendReturnTasks()
        {
            var ret = new SReturnTaskInfoMsg20042();
            lock (m_server.SocialLock)
            {
                ret.code = Role.Info.roleId.ToString();
                ret.num = Role.Recalled.Count;
            }
            foreach (Dictionary<string, string> task in Tables.Rows("return_invite"))
            {
                int id = Tables.Int(task, "id");
                // 0: not reached, 1: reached (its reward to take), 2: its reward taken.
                ret.infos.Add(new ReturnTaskInfo { id = id, progress = ret.num, state = Role.RecallTasksTaken.Contains(id) ? 2 : ret.num >= Tables.Int(task, "task_para1") ? 1 : 0 });
            }
            Send(20042, ret);
        }
    }
}
