// Stand-in of the game's servers: the operate window's dragon chase (its activity of form 23 in the operator's table).
// The server holds the chase's tasks and prize tiers and sends them when the page asks (1682 -> 1683, then the role's
// state, 1660): a task's kind is a library kind of the operator's activities (E_Operate_Activity_Type: 5 days logged in,
// 38 a level reached), done when the role's count of it reaches its goal, which gives its points once; the role's dragon
// points are its tasks' points, and a tier reached gives its items once (1661 -> 116, 1662). Nothing resets.
using System;
using System.Collections.Generic;
using message;

namespace GameServer
{
    public partial class GameSession
    {
        const int ChaseForm = 23;
        const int LoginDaysKind = 5;

        /// <summary>The tasks: id, kind:goal, text (title|points), points.</summary>
        static readonly (int Id, string Conditions, string Described, int Points)[] s_chaseTasks =
        {
            (1, LoginDaysKind + ":1", "Log in|10 dragon points", 10),
            (2, LevelGift + ":10", "Reach level 10|20 dragon points", 20),
        };

        /// <summary>The prize tiers: id, dragon points, text, items.</summary>
        static readonly (int Id, int Points, string Described, string Reward)[] s_chaseTiers =
        {
            (1, 10, "Collect {0} dragon points", "30100001:2"),
            (2, 30, "Collect {0} dragon points", "51000002:3"),
        };

        /// <summary>The operator's chase activity asked for, or null.</summary>
        static Dictionary<string, string> ChaseActivity(int id)
        {
            return OperationFiles.Rows("activity").Find(r => Tables.Int(r, "id") == id && Tables.Int(r, "activity_form") == ChaseForm);
        }

        /// <summary>The points the role has of a task: all of them once its kind's count reaches the goal.</summary>
        int ChaseTaskPoints((int Id, string Conditions, string Described, int Points) task)
        {
            string[] condition = task.Conditions.Split(':');
            int count;
            lock (m_server.SocialLock)
            {
                count = int.Parse(condition[0]) == LoginDaysKind ? Role.LoginDays.Count : Role.Info.level;
            }
            return count >= int.Parse(condition[1]) ? task.Points : 0;
        }

        int ChasePoints()
        {
            int points = 0;
            foreach (var task in s_chaseTasks)
            {
                points += ChaseTaskPoints(task);
            }
            return points;
        }

        /// <summary>The page's tasks and tiers, then the role's state of them; the replies carry the activity's classification.</summary>
        void OnChaseDragonData(CReqTimeLimitActDataMsg1682 msg)
        {
            Dictionary<string, string> activity = ChaseActivity(msg.id);
            if (activity == null)
            {
                return;
            }
            var data = new SRspTimeLimitActDataMsg1683 { id = Tables.Int(activity, "classification") };
            foreach (var task in s_chaseTasks)
            {
                data.taskData.Add(new TimeLimitTask { id = task.Id, sort = task.Id, conditions = task.Conditions, described = task.Described, link = "", oncePoint = task.Points, maxPoint = task.Points });
            }
            foreach (var tier in s_chaseTiers)
            {
                data.configData.Add(new TimeLimitConfig { id = tier.Id, sort = tier.Id, point = tier.Points, described = tier.Described, reward = tier.Reward });
            }
            Send(1683, data);
            SendChaseState(activity);
        }

        /// <summary>Each task's points and each tier's state: 0 not reached, 1 to take, 2 taken.</summary>
        void SendChaseState(Dictionary<string, string> activity)
        {
            var ret = new SSendTimeLimitTaskActivityListMsg1660 { currPoint = ChasePoints(), id = Tables.Int(activity, "classification") };
            ret.endTime = (int)new DateTimeOffset(DateTime.Today.AddDays(1)).ToUnixTimeSeconds();
            foreach (var task in s_chaseTasks)
            {
                ret.taskListInfo.Add(new TimeLimitTaskInfo { timeTaskId = task.Id, currTaskPoint = ChaseTaskPoints(task) });
            }
            foreach (var tier in s_chaseTiers)
            {
                int state = Role.ChaseTiersTaken.Contains(tier.Id) ? 2 : ret.currPoint >= tier.Points ? 1 : 0;
                ret.activityListInfo.Add(new TimeLimitActivityInfo { activityId = tier.Id, activityState = state });
            }
            Send(1660, ret);
        }

        /// <summary>A tier's items, once, for a role of its points.</summary>
        void OnChaseDragonReward(CGetTimeLimitActivityRewardMsg1661 msg)
        {
            Dictionary<string, string> activity = ChaseActivity(msg.id);
            int at = Array.FindIndex(s_chaseTiers, t => t.Id == msg.activityId);
            var ret = new SGetTimeLimitActivityResultMsg1662 { activityId = msg.activityId };
            ret.result = activity != null && at >= 0 && !Role.ChaseTiersTaken.Contains(msg.activityId) && ChasePoints() >= s_chaseTiers[at].Points;
            if (ret.result)
            {
                ret.id = Tables.Int(activity, "classification");
                Role.ChaseTiersTaken.Add(msg.activityId);
                GiveItems(s_chaseTiers[at].Reward);
            }
            Send(1662, ret);
        }
    }
}
