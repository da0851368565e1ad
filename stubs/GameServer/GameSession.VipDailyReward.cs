// Stand-in of the game's servers: the VIP level's daily reward (the vip table's vip_daily_rewards), taken once a day by a
// role of that VIP level; whether the day's reward is there goes to the role on entering, when its VIP level rises and
// when it takes the reward (1184).
using System.Collections.Generic;
using message;

namespace GameServer
{
    public partial class GameSession
    {
        void EnteredVipDailyReward()
        {
            SendVipDailyReward();
        }

        /// <summary>The day's reward of the role's VIP level, not taken today: its items to the bag (116); then 1184.</summary>
        void OnTakeVipReward(CTakeVIPReward1183 msg)
        {
            string reward = VipDailyReward();
            if (reward != "" && Role.VipRewardOn != Today())
            {
                Role.VipRewardOn = Today();
                GiveItems(reward);
            }
            SendVipDailyReward();
        }

        /// <summary>The reward of the role's VIP level's row ("" for none).</summary>
        string VipDailyReward()
        {
            Dictionary<string, string> row = Tables.Rows("vip").Find(vip => Tables.Int(vip, "viplevel") == VipLevel());
            string reward;
            return row != null && row.TryGetValue("vip_daily_rewards", out reward) && reward != null ? reward : "";
        }

        void SendVipDailyReward()
        {
            Send(1184, new SVIPDailyReward1184 { vipDailyReward = VipDailyReward() != "" && Role.VipRewardOn != Today(), vipLevel = VipLevel() });
        }
    }
}
