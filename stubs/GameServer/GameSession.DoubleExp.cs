// Stand-in of the game's servers: double experience. A double experience card used from the bag (CRoleUseItem142, the bag
// part) adds the double experience of the role's weight row (weighttolevel double_exp) for each card, up to the day's
// cards of its VIP row (vip_privilege daily_item_limit); the client gets its double experience (SUseAllDoubleExpResultMsg704).
using System.Collections.Generic;
using message;

namespace GameServer
{
    public partial class GameSession
    {
        /// <summary>The double experience card (CRoleInfo.DoubleExpItemId).</summary>
        public const int DoubleExpCard = 50000036;

        /// <summary>The cards the role may use a day (VIP 0's daily_item_limit "item:count,…").</summary>
        int DoubleExpCardLimit()
        {
            foreach (int[] limit in Tables.Costs(Tables.Row("vip_privilege", 0)["daily_item_limit"]))
            {
                if (limit[0] == DoubleExpCard)
                {
                    return limit[1];
                }
            }
            return 0;
        }

        /// <summary>The cards used (taken from the bag by the bag part) give their double experience.</summary>
        void UseDoubleExpCards(int count)
        {
            int perCard = Tables.Int(Tables.Row("weighttolevel", 30000001), "double_exp");
            var ret = new SUseAllDoubleExpResultMsg704();
            ret.result = Role.DoubleExpCardsToday + count <= DoubleExpCardLimit() ? 0 : 1;
            if (ret.result == 0)
            {
                Role.DoubleExpCardsToday += count;
                Role.DoubleExp += perCard * count;
            }
            ret.currDoubleExp = Role.DoubleExp;
            ret.doubleExpLimit = perCard * DoubleExpCardLimit();
            ret.todayUseDoubleExpTimes = Role.DoubleExpCardsToday;
            Send(704, ret);
        }
    }
}
