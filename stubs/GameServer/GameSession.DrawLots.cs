// Stand-in of the game's servers: the operate window's draw (its activity of form 2 in the operator's table), after the
// game's draw_lots row 99000101: a round of `number` draws that lasts `countdown` minutes from the role's first look at
// it; a draw costs the Gold of its place in `cost` and gives, at random, the low, ordinary or senior lot's item of that
// place; its time over with draws left, a refresh (for `update_cost` crown coins, which no role holds) gives it its time
// again. The activity's daily reward once a day.
using System;
using System.Collections.Generic;
using message;

namespace GameServer
{
    public partial class GameSession
    {
        const int DrawForm = 2;
        const int DrawLotsId = 99000101;
        const int GoldCoin = 1;

        /// <summary>Milliseconds left of the role's round of draws (0: over); the first look starts it.</summary>
        long DrawRoundLeft()
        {
            if (Role.DrawRoundStart == DateTime.MinValue)
            {
                Role.DrawRoundStart = DateTime.Now;
            }
            DateTime end = Role.DrawRoundStart.AddMinutes(Tables.Int(Tables.Row("draw_lots", DrawLotsId), "countdown"));
            return Math.Max(0, (long)(end - DateTime.Now).TotalMilliseconds);
        }

        void OnDrawInfo(CReqDrawInfoMsg1549 msg)
        {
            Send(1269, new SDrawInfo1269 { drawCount = Role.DrawCount, remainTime = DrawRoundLeft(), dailyReward = Role.DrawDailyOn == Today() ? 1 : 0 });
        }

        /// <summary>A draw of the round still open, with draws left and its Gold held: rst 0 and the lot (0 senior, 1 ordinary, 2 low).</summary>
        void OnDoDraw(CDoDraw1272 msg)
        {
            Dictionary<string, string> lots = Tables.Row("draw_lots", DrawLotsId);
            string[] costs = lots["cost"].Split(',');
            var ret = new SDoDrawRst1273 { rst = 1, drawCount = Role.DrawCount };
            if (DrawRoundLeft() > 0 && Role.DrawCount < Tables.Int(lots, "number") && Role.Coin(GoldCoin) >= int.Parse(costs[Role.DrawCount]))
            {
                AddCoin(GoldCoin, -int.Parse(costs[Role.DrawCount]));
                ret.drawLevel = m_random.Next(3);
                string lot = lots[new[] { "senior_reward", "ordinary_reward", "low_reward" }[ret.drawLevel]];
                GiveItems(lot.Split(',')[Role.DrawCount]);
                ret.drawCount = ++Role.DrawCount;
                ret.rst = 0;
            }
            Send(1273, ret);
        }

        /// <summary>A round whose time is over (its page offers the refresh while draws are left) gets its time again.</summary>
        void OnBuyDraw(CBuyDraw1270 msg)
        {
            var ret = new SBuyDrawRst1271 { rst = 1, drawCount = Role.DrawCount, remainTime = DrawRoundLeft() };
            if (ret.remainTime == 0 && Tables.Int(Tables.Row("draw_lots", DrawLotsId), "update_cost") == 0)
            {
                Role.DrawRoundStart = DateTime.Now;
                ret.remainTime = DrawRoundLeft();
                ret.rst = 0;
            }
            Send(1271, ret);
        }

        /// <summary>The draw activity's daily reward, once a day.</summary>
        void OnDrawDailyReward(CReceiveDrawDailyReward1274 msg)
        {
            Dictionary<string, string> activity = OperationFiles.Rows("activity").Find(r => Tables.Int(r, "activity_form") == DrawForm);
            var ret = new SReceiveDrawDailyReward1275 { rst = 1 };
            if (activity != null && Role.DrawDailyOn != Today())
            {
                Role.DrawDailyOn = Today();
                GiveItems(activity["daily_reward"]);
                ret.rst = 0;
            }
            Send(1275, ret);
        }
    }
}
