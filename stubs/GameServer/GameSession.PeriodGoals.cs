// Stand-in of the game's servers: the operate window's periodic goals (its activity of form 118 in the operator's table),
// the operator's one period of its periods' table (Operation/period_goals.data, the server's period_goals, whose shape the
// client's PeriodicityTargetData declares: the period's button, its tabs' texts, the gift's prices): its goals would be
// tasks of kinds that the client reads nowhere, so it lists none; its gift (seven_goals' row of the period's id, whose
// gift_days the client reads too: its items a day and its days) is bought once for its price (1389 -> 1390), then gives
// its items once a day for its days (1387 -> 1388).
using System;
using System.Collections.Generic;
using message;

namespace GameServer
{
    public partial class GameSession
    {
        const int PeriodForm = 118;

        /// <summary>The operator's period of the periodic activity.</summary>
        static Dictionary<string, string> Period(Dictionary<string, string> activity)
        {
            return OperationFiles.Rows("period_goals").Find(r => Tables.Int(r, "activity_id") == Tables.Int(activity, "id"));
        }

        /// <summary>The period's gift: seven_goals' row of the period's id.</summary>
        static Dictionary<string, string> PeriodGift(Dictionary<string, string> period)
        {
            return Tables.Row("seven_goals", Tables.Int(period, "id"));
        }

        /// <summary>The operator's period of its periodic activity (null for none).</summary>
        static Dictionary<string, string> OperatorPeriod()
        {
            Dictionary<string, string> activity = OperationFiles.Rows("activity").Find(r => Tables.Int(r, "activity_form") == PeriodForm);
            return activity != null ? Period(activity) : null;
        }

        /// <summary>
        /// The seven-day (type 0) or periodic (1) goals the window asks for when it opens, with the role's day since it was
        /// made (as its return days count them): no seven-day goals; the period of the operator's periodic activity.
        /// </summary>
        void OnSevenGoals(CRequestSevenGoalMsg1378 msg)
        {
            var ret = new SSendSevenGoalInfoMsg1379 { goalsType = msg.goalsType, currDays = ReturnDay() };
            Dictionary<string, string> period = OperatorPeriod();
            if (msg.goalsType == 1 && period != null)
            {
                int id = Tables.Int(period, "id");
                int days = Tables.Int(PeriodGift(period), "gift_days");
                ret.periodGlals.Add(new PeriodGlals
                {
                    id = id, activityId = Tables.Int(period, "activity_id"), button_name = period["button_name"], daily_goals_txt = period["daily_goals_txt"],
                    growth_target_txt = period["growth_target_txt"], gift_bag_txt = period["gift_bag_txt"], original_price = period["original_price"],
                    present_price = period["present_price"],
                });
                var info = new SevenGoalsInfo { periodGoalsId = id, endtime = new DateTimeOffset(DateTime.Today.AddDays(days)).ToUnixTimeMilliseconds() };
                // Not bought 0, to take today 1, taken today or all taken 2.
                int state = !Role.PeriodGiftBought ? 0 : Role.PeriodGiftTakenOn != Today() && Role.PeriodGiftTaken < days ? 1 : 2;
                info.giftState = new SevenGoalsGiftState { id = id, state = state, giftdays = days, residueTimes = days - Role.PeriodGiftTaken, url = "" };
                foreach (int[] item in Tables.Costs(PeriodGift(period)["gift_bag"]))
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
            Dictionary<string, string> period = OperatorPeriod();
            int[] price = period != null ? Tables.Costs(period["present_price"])[0] : null;
            int coin = price != null ? Tables.Int(Tables.Row("itembase", price[0]), "subtype") : 0;
            var ret = new SBuySevenGoalGiftResultMsg1390 { day = msg.day, id = msg.id, goalsType = msg.goalsType };
            ret.result = msg.goalsType == 1 && price != null && msg.id == Tables.Int(period, "id") && !Role.PeriodGiftBought && Role.Coin(coin) >= price[1];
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
            Dictionary<string, string> period = OperatorPeriod();
            var ret = new SSevenGoalTakeResultMsg1388 { day = msg.day, id = msg.id, type = msg.type, goalsType = msg.goalsType };
            ret.result = msg.goalsType == 1 && msg.type == 0 && period != null && msg.id == Tables.Int(period, "id") && Role.PeriodGiftBought
                && Role.PeriodGiftTakenOn != Today() && Role.PeriodGiftTaken < Tables.Int(PeriodGift(period), "gift_days");
            if (ret.result)
            {
                Role.PeriodGiftTakenOn = Today();
                Role.PeriodGiftTaken++;
                GiveItems(PeriodGift(period)["gift_bag"]);
            }
            Send(1388, ret);
        }
    }
}
