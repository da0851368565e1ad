// Stand-in of the game's servers: the operate window's periodic goals (its activity of form 118 in the operator's table),
// the operator's one period below: its goals would be tasks of kinds that the client reads nowhere, so it lists none; its
// gift is bought once for its price (1389 -> 1390), then gives its items once a day for its days (1387 -> 1388).
using System;
using System.Collections.Generic;
using message;

namespace GameServer
{
    public partial class GameSession
    {
        const int PeriodForm = 118;

        /// <summary>The period (its gift has its id): its button, its tabs' texts, the gift's prices, days and items a day.</summary>
        static readonly (int Id, string Button, string Daily, string Growth, string Gift, string Original, string Present, int Days, string Items) s_period =
            (97035401, "This week", "Daily goals", "Growth goals", "Weekly gift", "50000002:300", "50000002:200", 7, "30100001:2");

        /// <summary>
        /// The seven-day (type 0) or periodic (1) goals the window asks for when it opens, with the role's day since it was
        /// made (as its return days count them): no seven-day goals; the period of the operator's periodic activity.
        /// </summary>
        void OnSevenGoals(CRequestSevenGoalMsg1378 msg)
        {
            var ret = new SSendSevenGoalInfoMsg1379 { goalsType = msg.goalsType, currDays = ReturnDay() };
            Dictionary<string, string> activity = OperationFiles.Rows("activity").Find(r => Tables.Int(r, "activity_form") == PeriodForm);
            if (msg.goalsType == 1 && activity != null)
            {
                ret.periodGlals.Add(new PeriodGlals
                {
                    id = s_period.Id, activityId = Tables.Int(activity, "id"), button_name = s_period.Button, daily_goals_txt = s_period.Daily,
                    growth_target_txt = s_period.Growth, gift_bag_txt = s_period.Gift, original_price = s_period.Original, present_price = s_period.Present,
                });
                var info = new SevenGoalsInfo { periodGoalsId = s_period.Id, endtime = new DateTimeOffset(DateTime.Today.AddDays(s_period.Days)).ToUnixTimeMilliseconds() };
                // Not bought 0, to take today 1, taken today or all taken 2.
                int state = !Role.PeriodGiftBought ? 0 : Role.PeriodGiftTakenOn != Today() && Role.PeriodGiftTaken < s_period.Days ? 1 : 2;
                info.giftState = new SevenGoalsGiftState { id = s_period.Id, state = state, giftdays = s_period.Days, residueTimes = s_period.Days - Role.PeriodGiftTaken, url = "" };
                foreach (int[] item in Tables.Costs(s_period.Items))
                {
                    info.giftState.itemPairs.Add(new ItemPair { itemId = item[0], itemNum = item[1] });
                }
                ret.info.Add(info);
            }
            Send(1379, ret);
        }

        /// <summary>The period's gift, bought once for its present price.</summary>
        void OnBuyPeriodGift(CBuySevenGoalGiftPackageMsg1389 msg)
        {
            int[] price = Tables.Costs(s_period.Present)[0];
            int coin = Tables.Int(Tables.Row("itembase", price[0]), "subtype");
            var ret = new SBuySevenGoalGiftResultMsg1390 { day = msg.day, id = msg.id, goalsType = msg.goalsType };
            ret.result = msg.goalsType == 1 && msg.id == s_period.Id && !Role.PeriodGiftBought && Role.Coin(coin) >= price[1];
            if (ret.result)
            {
                AddCoin(coin, -price[1]);
                Role.PeriodGiftBought = true;
            }
            Send(1390, ret);
        }

        /// <summary>The bought gift's items, once a day for its days (type 0: the gift).</summary>
        void OnTakePeriodGift(CTakeSvenGoalAwardMsg1387 msg)
        {
            var ret = new SSevenGoalTakeResultMsg1388 { day = msg.day, id = msg.id, type = msg.type, goalsType = msg.goalsType };
            ret.result = msg.goalsType == 1 && msg.type == 0 && msg.id == s_period.Id && Role.PeriodGiftBought && Role.PeriodGiftTakenOn != Today() && Role.PeriodGiftTaken < s_period.Days;
            if (ret.result)
            {
                Role.PeriodGiftTakenOn = Today();
                Role.PeriodGiftTaken++;
                GiveItems(s_period.Items);
            }
            Send(1388, ret);
        }
    }
}
