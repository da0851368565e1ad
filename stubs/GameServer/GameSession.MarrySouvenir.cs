// Stand-in of the game's servers: the mates' memorial day. Each week of a marriage (from the time the two became mates)
// a mate takes the week's keepsake once (marry_giftweekbox's gift_free) and may buy up to gift_num of its box (gift_pay)
// for gift_cost_now each; the state goes to the role with the mates' goods (on entering the world, on becoming mates)
// and again after each take or purchase.
using System;
using System.Collections.Generic;
using message;

namespace GameServer
{
    public partial class GameSession
    {
        const long MarryWeekSeconds = 7 * 86400;

        /// <summary>The week of the role's marriage that now is (0: the week they became mates).</summary>
        static int MarryWeek(RoleState role)
        {
            return (int)((Now() - role.MateTime) / MarryWeekSeconds);
        }

        /// <summary>The week's state: its keepsake to take (dayRewardState 1) until taken, then the next week's start (ms).</summary>
        void SendMarrySouvenir(RoleState role)
        {
            List<Dictionary<string, string>> rows = Tables.Rows("marry_giftweekbox");
            if (role.MateId == 0 || rows.Count == 0)
            {
                return;
            }
            int id = Tables.Int(rows[0], "id");
            int week = MarryWeek(role);
            long weekEnd = (role.MateTime + (week + 1) * MarryWeekSeconds) * 1000;
            var ret = new SMarrySouvenirWeek2611();
            ret.marrySouvenirWeek = new MarrySouvenirInfo
            {
                modelId = id,
                rewardInfo = id,
                dayRewardState = role.SouvenirTakenWeek == week ? 0 : 1,
                surplusWeekDay = weekEnd,
                monthDaySurplus = weekEnd,
                showBuyInfo = true,
                souvenirDayBuyNum = role.SouvenirBuyWeek == week ? role.SouvenirBought : 0,
            };
            SendToRole(role, 2611, ret);
        }

        /// <summary>The week's keepsake taken (getType 1) or getNum of its box bought (2); refused, nothing changes.</summary>
        void OnMarrySouvenirGift(CMarrySouvenirDayGetGift2613 msg)
        {
            Dictionary<string, string> row = Tables.Row("marry_giftweekbox", msg.modelId);
            if (Role.MateId == 0 || row == null)
            {
                return;
            }
            int week = MarryWeek(Role);
            if (msg.getType == 1 && Role.SouvenirTakenWeek != week)
            {
                Role.SouvenirTakenWeek = week;
                GiveItems(row["gift_free"]);
            }
            else if (msg.getType == 2)
            {
                int bought = Role.SouvenirBuyWeek == week ? Role.SouvenirBought : 0;
                List<int[]> price = Tables.Costs(row["gift_cost_now"]);
                if (msg.getNum <= 0 || bought + msg.getNum > Tables.Int(row, "gift_num") || price.Count == 0
                    || !TakeCosts(price[0][0] + ":" + price[0][1] * msg.getNum))
                {
                    return;
                }
                Role.SouvenirBuyWeek = week;
                Role.SouvenirBought = bought + msg.getNum;
                GiveItem(Tables.Int(row, "gift_pay"), msg.getNum);
            }
            else
            {
                return;
            }
            SendMarrySouvenir(Role);
        }
    }
}
