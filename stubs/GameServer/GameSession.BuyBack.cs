// Stand-in of the game's servers: the activities' buy-back (the welfare window's buy-back tab, function 79000104). When
// the server's day turns (the console's "open day"), the joins that a role left of each activity that can be bought back
// (activebase buyback_ornot 1, up to its buyback_times) can be recovered, and its joins start over; the welfare state
// (631) lists them. A buy-back (CActivityRewardRecoveryMsg1077 -> SRewardRecoveryResultMsg1078) of that many times takes
// the price of a time (buyback_cheap for silver, buyback_expensive for gold) from the coin of the price's item and
// gives the activity's buyback_box items for each; more than are left, or more than the role's coins pay, is refused.
using System.Collections.Generic;
using message;

namespace GameServer
{
    public partial class GameSession
    {
        /// <summary>The server's day turns for the role: the joins it left of the buy-back activities can be recovered, and its
        /// days registered (the eight days' gifts) count one more.</summary>
        public static void DayPassed(RoleState role)
        {
            role.Recovery.Clear();
            foreach (Dictionary<string, string> row in Tables.Rows("activebase"))
            {
                int id = Tables.Int(row, "id");
                int joins;
                role.ActivityCounts.TryGetValue(id, out joins);
                int left = System.Math.Min(Tables.Int(row, "activity_time") - joins, Tables.Int(row, "buyback_times"));
                if (Tables.Int(row, "buyback_ornot") == 1 && left > 0)
                {
                    role.Recovery[id] = left;
                }
            }
            role.ActivityCounts.Clear();
            role.DragonVeinDailyReward = true;
            role.DaysTurned++;
        }

        /// <summary>The new day's activities and welfare state, sent to the role in the world.</summary>
        public void NewDay()
        {
            EnteredActivities();
            OnWelfareState(null);
            DragonVeinDailyRewardWaits();
        }

        void RecoveryState(SAwardReceivedStateMsg631 state)
        {
            foreach (KeyValuePair<int, int> left in Role.Recovery)
            {
                state.rewardRecovery.Add(new ActivityRewardRecoveryInfo { activityId = left.Key, surplusTimes = left.Value });
            }
        }

        void OnBuyBack(CActivityRewardRecoveryMsg1077 msg)
        {
            var ret = new SRewardRecoveryResultMsg1078 { activityId = msg.activityId };
            Dictionary<string, string> row = Tables.Row("activebase", msg.activityId);
            int left;
            Role.Recovery.TryGetValue(msg.activityId, out left);
            // The quick-buy window sends Silver (0) or RMB (1), the row's own buttons theSlivers (2) or theRMB (3).
            string price = row == null ? "" : msg.type % 2 == 0 ? row["buyback_cheap"] : row["buyback_expensive"];
            int[] cost = price.Length > 0 ? Tables.Costs(price)[0] : null;
            int coin = cost != null ? Tables.Int(Tables.Row("itembase", cost[0]), "subtype") : 0;
            if (cost != null && msg.times > 0 && msg.times <= left && Role.Coin(coin) >= cost[1] * msg.times)
            {
                AddCoin(coin, -cost[1] * msg.times);
                Role.Recovery[msg.activityId] = left - msg.times;
                foreach (int[] item in Tables.Costs(row["buyback_box"]))
                {
                    GiveItem(item[0], item[1] * msg.times);
                }
                ret.result = true;
            }
            Role.Recovery.TryGetValue(msg.activityId, out left);
            ret.surplusTimes = left;
            Send(1078, ret);
        }
    }
}
