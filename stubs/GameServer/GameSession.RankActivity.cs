// Stand-in of the game's servers: the rank activity. The server's one activity is the week's recharge rank (the client's
// EART_HighestReCharge, 212), open from the day's midnight (server time) for a week: the online roles that recharged at
// least its condition in Jade, most first; its tiers' rewards are the constants below, each tier showing the role at its
// first place. It is sent when the client asks (on entering, which shows its function row, and when the row is clicked).
using System;
using System.Collections.Generic;
using message;

namespace GameServer
{
    public partial class GameSession
    {
        const int RankActivityRecharge = 212;
        const int RankActivityCondition = 100;

        void OnRequestAPFActivityInfo(CRequestAPFActivityInfoMsg2811 msg)
        {
            long today = DateTimeOffset.UtcNow.ToUnixTimeSeconds() / 86400 * 86400;
            var activity = new CorssRankActivityInfo();
            activity.activityId = 1;
            activity.startTime = (int)today;
            activity.endTime = (int)(today + 7 * 86400);
            activity.desc = "Recharge the most Jade this week for the top rewards.";
            activity.rankType = RankActivityRecharge;
            activity.rankCondition = RankActivityCondition;
            activity.titleUrl = "";
            var ranked = m_server.Online().FindAll(role => role.RechargedInAll() >= RankActivityCondition);
            ranked.Sort((a, b) => b.RechargedInAll().CompareTo(a.RechargedInAll()));
            foreach (RoleState role in ranked)
            {
                activity.rankInfos.Add(RankActivityPlace(role, activity.rankInfos.Count + 1));
            }
            activity.myRankInfo = RankActivityPlace(Role, ranked.IndexOf(Role) + 1);
            // The tiers: "first:last" places and their rewards.
            string[][] tiers = { new[] { "1:1", "30100001:5" }, new[] { "2:10", "30100001:2" } };
            foreach (string[] tier in tiers)
            {
                var reward = new CorssRankActivityRewardInfo { rewardId = activity.rewardInfos.Count + 1, rank = tier[0], rewardDesc = "Recharge at least : Jade", rewardCondition = RankActivityCondition };
                foreach (int[] item in Tables.Costs(tier[1]))
                {
                    reward.rewardItems.Add(new ItemInfo { itemModelId = item[0], itemNum = item[1] });
                }
                int first = int.Parse(tier[0].Split(':')[0]);
                if (first <= activity.rankInfos.Count)
                {
                    reward.roleInfo = activity.rankInfos[first - 1];
                }
                activity.rewardInfos.Add(reward);
            }
            var ret = new SResponseAPFActivityInfoMsg2812();
            ret.activityInfos.Add(activity);
            Send(2812, ret);
        }

        /// <summary>The role at its place (0: not ranked) with the Jade it recharged.</summary>
        static CorssRankActivityRankInfo RankActivityPlace(RoleState role, int rank)
        {
            return new CorssRankActivityRankInfo { rank = rank, roleId = role.Info.roleId, career = role.Info.careerId, sex = role.Info.sex, roleName = role.Info.roleName, serverName = "", num = role.RechargedInAll() };
        }
    }
}
