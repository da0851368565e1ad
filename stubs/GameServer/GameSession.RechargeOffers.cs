// Stand-in of the game's servers: the recharge offers (the daily charge's tiers, the welfare window's daily gift and
// growth fund, the first and second recharge, the new month card's advance, the super VIP's contact). What a role
// recharged comes from the orders that the payment service (PaymentStandIn) answered paid; the offers' rewards are the
// server's own goods below.
using System.Collections.Generic;
using message;

namespace GameServer
{
    public partial class GameSession
    {
        /// <summary>The daily charge's tiers of a day: index, Jade recharged that day, reward item, count.</summary>
        static readonly int[,] s_dailyChargeTiers = { { 1, 60, 30100001, 2 }, { 2, 300, 30100002, 2 }, { 3, 980, 51000002, 5 } };
        /// <summary>Its cumulative tiers: index, days, Jade recharged on each of them, reward item, count.</summary>
        static readonly int[,] s_dailyChargeDays = { { 1, 2, 60, 30100002, 1 }, { 2, 5, 60, 51000002, 3 } };
        /// <summary>The daily gift's packs (bought the recharge way): pack id (its recharge row), VIP level, item, count.</summary>
        static readonly int[,] s_dailyGifts = { { 96000220, 0, 30100001, 3 }, { 96000221, 1, 30100002, 3 }, { 96000222, 2, 51000002, 5 } };
        /// <summary>The daily gift's free box of a day: item, count.</summary>
        static readonly int[] s_dailyBox = { 30100001, 1 };
        /// <summary>The growth fund's recharge row; its privilege lists the fund's tiers (recharge_privilege "level;item:count").</summary>
        const int GrowthFund = 96000210;
        /// <summary>The first (type 1) and second (type 2) recharge offers: id, type, serial, RMB to recharge, item, count.</summary>
        static readonly int[,] s_rechargeOffers = { { 1, 1, 1, 6, 30100001, 5 }, { 2, 2, 1, 30, 30100002, 5 } };
        /// <summary>The game master a super VIP contacts: name, photo, and two "title:content" contacts.</summary>
        static readonly string[] s_superVipContact = { "Game Master", "", "Chat:10000", "Mail:gm10000" };

        void EnteredRechargeOffers()
        {
            var days = new SDaysRechargeInfoMsg1650();
            for (int i = 0; i < s_dailyChargeTiers.GetLength(0); i++)
            {
                days.todayRechargeInfos.Add(DailyChargeTier(i));
            }
            for (int i = 0; i < s_dailyChargeDays.GetLength(0); i++)
            {
                days.totalDaysRechageInfos.Add(DailyChargeDays(i));
            }
            Send(1650, days);
            // The welfare state (its month cards, which the new month card reads) comes with the world.
            OnWelfareState(null);
            SendRechargeOffers(0);
            Send(2701, new SResponseMonthCardMsg2701 { currLevelId = Role.MonthCardLevel });
            Send(1550, new SShowSuperVipMsg1550 { name = s_superVipContact[0], photo = s_superVipContact[1], q = s_superVipContact[2], w = s_superVipContact[3] });
        }

        /// <summary>Today's tier: its reward, the Jade recharged today, taken (3), reached (2) or not yet (1).</summary>
        TodayRechargeInfo DailyChargeTier(int i)
        {
            var tier = new TodayRechargeInfo { index = s_dailyChargeTiers[i, 0], needRechageJadeNum = s_dailyChargeTiers[i, 1], currRechageJadeNum = Role.Recharged(Today()) };
            tier.items.Add(new ItemPair { itemId = s_dailyChargeTiers[i, 2], itemNum = s_dailyChargeTiers[i, 3] });
            tier.state = Role.DailyChargeTaken.Contains(Today() + ":" + tier.index) ? 3 : tier.currRechageJadeNum >= tier.needRechageJadeNum ? 2 : 1;
            return tier;
        }

        /// <summary>A cumulative tier: the days on which the role recharged enough, taken (3), reached (2) or not yet (1).</summary>
        TotalDaysRechageInfo DailyChargeDays(int i)
        {
            var tier = new TotalDaysRechageInfo { index = s_dailyChargeDays[i, 0], maxDays = s_dailyChargeDays[i, 1], needRechageJadeNum = s_dailyChargeDays[i, 2] };
            tier.items = new ItemPair { itemId = s_dailyChargeDays[i, 3], itemNum = s_dailyChargeDays[i, 4] };
            foreach (int jade in Role.RechargedJade.Values)
            {
                tier.currSatisfyDays += jade >= tier.needRechageJadeNum ? 1 : 0;
            }
            tier.state = Role.DailyChargeTaken.Contains(tier.index.ToString()) ? 3 : tier.currSatisfyDays >= tier.maxDays ? 2 : 1;
            return tier;
        }

        /// <summary>A daily charge reward: a reached tier's reward goes to the bag and the tier is taken (1652).</summary>
        void OnDailyChargeReward(CAccumulativeRechageRewardMsg1651 msg)
        {
            var ret = new SUpdateTodayRechageInfoMsg1652();
            if (msg.type == 1)
            {
                for (int i = 0; i < s_dailyChargeTiers.GetLength(0); i++)
                {
                    if (s_dailyChargeTiers[i, 0] == msg.index && DailyChargeTier(i).state == 2)
                    {
                        Role.DailyChargeTaken.Add(Today() + ":" + msg.index);
                        GiveItem(s_dailyChargeTiers[i, 2], s_dailyChargeTiers[i, 3]);
                        ret.type = 1;
                        ret.todayRechargeInfos = DailyChargeTier(i);
                        Send(1652, ret);
                    }
                }
                return;
            }
            for (int i = 0; i < s_dailyChargeDays.GetLength(0); i++)
            {
                if (s_dailyChargeDays[i, 0] == msg.index && DailyChargeDays(i).state == 2)
                {
                    Role.DailyChargeTaken.Add(msg.index.ToString());
                    GiveItem(s_dailyChargeDays[i, 3], s_dailyChargeDays[i, 4]);
                    ret.type = 2;
                    ret.totalDaysRechageInfos = DailyChargeDays(i);
                    Send(1652, ret);
                }
            }
        }

        /// <summary>
        /// A paid order: its Jade counts for today (the daily charge's tiers, sent again), a daily gift pack (with its wheel's spins) or the growth
        /// fund is bought, and the first and second recharge offers and the lucky cat's rewards it reaches can be taken.
        /// </summary>
        void Paid(int rechargeId, int jade)
        {
            Role.RechargedJade[Today()] = Role.Recharged(Today()) + jade;
            for (int i = 0; i < s_dailyChargeTiers.GetLength(0); i++)
            {
                Send(1652, new SUpdateTodayRechageInfoMsg1652 { type = 1, todayRechargeInfos = DailyChargeTier(i) });
            }
            for (int i = 0; i < s_dailyGifts.GetLength(0); i++)
            {
                if (s_dailyGifts[i, 0] == rechargeId)
                {
                    Role.DailyGiftsBought.Add(rechargeId);
                }
            }
            PropWheelPaid(rechargeId);
            if (rechargeId == GrowthFund && Role.FundState == 0)
            {
                Role.FundState = 1;
            }
            if (MonthCardDays(rechargeId) > 0)
            {
                Role.MonthCards[rechargeId] = MonthCardDays(rechargeId);
                OnWelfareState(null);
            }
            SendRechargeOffers(0);
            var luckCat = new SRefreshPlutusCatRewardListMsg2437();
            luckCat.rewardItem.AddRange(LuckCatRewards());
            Send(2437, luckCat);
        }

        /// <summary>A month card's days: 30 for a recharge row whose privileges give a daily reward (recharge_privilege type 1).</summary>
        static int MonthCardDays(int rechargeId)
        {
            Dictionary<string, string> row = Tables.Row("recharge", rechargeId);
            foreach (string privilege in row != null ? row["privilege"].Split(',', System.StringSplitOptions.RemoveEmptyEntries) : new string[0])
            {
                if (Tables.Int(Tables.Row("recharge_privilege", int.Parse(privilege)), "type") == 1)
                {
                    return 30;
                }
            }
            return 0;
        }

        /// <summary>The welfare state's month cards: the role's, with the days left and the day's reward to take, not taken today.</summary>
        List<MonthCardInfo> MonthCards()
        {
            var cards = new List<MonthCardInfo>();
            foreach (KeyValuePair<int, int> card in Role.MonthCards)
            {
                cards.Add(new MonthCardInfo { id = card.Key, timeRemaining = card.Value, canGetTimes = MonthCardTakenToday(card.Key) ? 0 : 1 });
            }
            return cards;
        }

        bool MonthCardTakenToday(int cardId)
        {
            int day;
            return Role.MonthCardTakenOn.TryGetValue(cardId, out day) && day == Today();
        }

        /// <summary>
        /// A month card's day's reward: a card of the role's, not taken today, gives the items of its daily privilege
        /// (recharge_privilege type 1, w_data "item:count"), once a day; else the answer refuses it.
        /// </summary>
        void OnTakeMonthCardAward(CTakeMonthCardAwardMsg1209 msg)
        {
            var ret = new STakeMonthCardAwardResultMsg1210 { id = msg.id };
            if (Role.MonthCards.ContainsKey(msg.id) && !MonthCardTakenToday(msg.id))
            {
                Role.MonthCardTakenOn[msg.id] = Today();
                foreach (string privilege in Tables.Row("recharge", msg.id)["privilege"].Split(','))
                {
                    Dictionary<string, string> row = Tables.Row("recharge_privilege", int.Parse(privilege));
                    if (Tables.Int(row, "type") == 1)
                    {
                        GiveItems(row["w_data"]);
                    }
                }
                ret.result = true;
            }
            Send(1210, ret);
        }

        /// <summary>
        /// The new month card's advance, for a role with a month card: the level's cost (monthlycard_strengthen "item:count")
        /// leaves the bag and the next level is the card's (2695, result 1); without a card, the cost or a next level, 0.
        /// </summary>
        void OnMonthCardAdvance(CUpgradeMonthCardMsg2694 msg)
        {
            var ret = new SUpgradeMonthCardResultMsg2695 { currLevelId = Role.MonthCardLevel };
            Dictionary<string, string> level = Tables.Row("monthlycard_strengthen", Role.MonthCardLevel);
            List<int[]> costs = level != null ? Tables.Costs(level["cost"]) : new List<int[]>();
            if (Role.MonthCards.Count > 0 && Tables.Row("monthlycard_strengthen", Role.MonthCardLevel + 1) != null && TakeItems(costs))
            {
                ret.currLevelId = ++Role.MonthCardLevel;
                ret.resultCode = 1;
            }
            Send(2695, ret);
        }

        /// <summary>
        /// The new month card's help pool, the open help requests of other roles: a request needs a month card and the
        /// chances to ask that 2701 gives (none), so no role has one open and the pool is empty.
        /// </summary>
        void OnMonthCardHelpList(CRequestMonthCardHelpListMsg2702 msg)
        {
            Send(2703, new SResponseMonthCardHelpListMsg2703());
        }

        /// <summary>The first and second recharge offers in the role's state: taken (2), reached (1) or not (0).</summary>
        void SendRechargeOffers(int type)
        {
            var ret = new SUpdateFirstRechargeInfoMsg1306 { type = type };
            // A second offer counts what was recharged beyond the first.
            int first = 0;
            for (int i = 0; i < s_rechargeOffers.GetLength(0); i++)
            {
                var offer = new FirstRechageInfo { id = s_rechargeOffers[i, 0], rechargeType = s_rechargeOffers[i, 1], conditionsDays = s_rechargeOffers[i, 2], needRechargeNum = s_rechargeOffers[i, 3] };
                offer.itemList.Add(new IntIntKeyVal { key = s_rechargeOffers[i, 4], value = s_rechargeOffers[i, 5] });
                int recharged = Role.RechargedInAll() - (offer.rechargeType == 2 ? first : 0);
                offer.state = Role.OffersTaken.Contains(offer.id) ? 2 : recharged >= offer.needRechargeNum * 10 ? 1 : 0;
                if (offer.rechargeType == 1)
                {
                    first = offer.needRechargeNum * 10;
                }
                ret.info.Add(offer);
            }
            Send(1306, ret);
        }

        /// <summary>The first (1) or second (2) recharge window asks for its offers: they come with that type, which opens it.</summary>
        void OnRechargeOffers(CTakeFirstRechargeListMsg2204 msg)
        {
            SendRechargeOffers(msg.type);
        }

        /// <summary>A reached offer's reward goes to the bag; the offers are sent again.</summary>
        void OnRechargeOfferAward(CTakeFirstRechargeAwardMsg1204 msg)
        {
            for (int i = 0; i < s_rechargeOffers.GetLength(0); i++)
            {
                if (s_rechargeOffers[i, 0] == msg.id && !Role.OffersTaken.Contains(msg.id) && Role.RechargedInAll() >= s_rechargeOffers[i, 3] * 10)
                {
                    Role.OffersTaken.Add(msg.id);
                    GiveItem(s_rechargeOffers[i, 4], s_rechargeOffers[i, 5]);
                    SendRechargeOffers(0);
                }
            }
        }

        /// <summary>The welfare state's daily gift: today's free box (not yet taken: true) and the packs, bought or not.</summary>
        EveryDayRechargeInfo DailyGiftState()
        {
            var info = new EveryDayRechargeInfo { everyDayBox = Role.DailyBoxTakenOn != Today() };
            for (int i = 0; i < s_dailyGifts.GetLength(0); i++)
            {
                bool bought = Role.DailyGiftsBought.Contains(s_dailyGifts[i, 0]);
                var pack = new EveryDayAward { id = s_dailyGifts[i, 0], state = bought ? 1 : 0, purchasableCount = bought ? 0 : 1, totalPurchase = 1 };
                pack.giftBag.Add(new GiftBag { itemId = s_dailyGifts[i, 2], itemNum = s_dailyGifts[i, 3], vipLimit = s_dailyGifts[i, 1] });
                info.awardInfo.Add(pack);
            }
            return info;
        }

        /// <summary>The welfare state's growth fund: not bought (0), bought (1), its Jade taken (2); its tiers taken.</summary>
        FundInfo GrowthFundState()
        {
            var info = new FundInfo { fundState = Role.FundState };
            info.fundList.AddRange(Role.FundTaken);
            return info;
        }

        /// <summary>
        /// The daily gift's rewards: today's free box (type 1), once a day, or a bought pack's goods (type 2); the item goes to
        /// the bag. Anything else is refused (result false).
        /// </summary>
        void OnDailyGiftReward(CTakeEveryDayRechargeMsg1265 msg)
        {
            var ret = new SEveryDayTakeResultMsg1266 { id = msg.id, type = msg.type };
            if (msg.type == 1 && Role.DailyBoxTakenOn != Today())
            {
                Role.DailyBoxTakenOn = Today();
                GiveItem(s_dailyBox[0], s_dailyBox[1]);
                ret.result = true;
            }
            for (int i = 0; i < s_dailyGifts.GetLength(0) && msg.type == 2; i++)
            {
                if (s_dailyGifts[i, 0] == msg.id && Role.DailyGiftsBought.Remove(msg.id))
                {
                    GiveItem(s_dailyGifts[i, 2], s_dailyGifts[i, 3]);
                    ret.result = true;
                    ret.status = 2;
                }
            }
            Send(1266, ret);
        }

        /// <summary>
        /// The growth fund's rewards, for a role that bought it: its Jade (type 1, the recharge row's gain_jade), once; a
        /// tier whose level the role reached (type 2, its recharge_privilege row "level;item:count"). Anything else is
        /// refused (result false).
        /// </summary>
        void OnGrowthFundReward(CTakeFundAwardMsg1233 msg)
        {
            var ret = new STakeFundAwardResultMsg1234 { id = msg.id, type = msg.type };
            Dictionary<string, string> tier = Tables.Row("recharge_privilege", msg.id);
            if (msg.type == 1 && Role.FundState == 1)
            {
                Role.FundState = 2;
                AddCoin(Jade, Tables.Int(Tables.Row("recharge", GrowthFund), "gain_jade"));
                ret.result = true;
            }
            else if (Role.FundState > 0 && msg.type == 2 && tier != null && !Role.FundTaken.Contains(msg.id))
            {
                string[] fund = tier["w_data"].Split(';');
                if (Role.Info.level >= int.Parse(fund[0]))
                {
                    Role.FundTaken.Add(msg.id);
                    GiveItems(fund[1]);
                    ret.result = true;
                }
            }
            Send(1234, ret);
        }
    }
}
