// Stand-in of the game's servers: the operating activities that a role pays with its coins: the zero-yuan
// buy (goods bought with Jade that come back later, with a daily gift), the box chain (treasure boxes of the item table,
// type 57, opened for Silver, whose goods a box's preview lists) and the lucky cat (a wheel of Jade multipliers and the rewards of what a role recharged).
// They run for a week from the server's start; their goods are the server's own, below.
using System;
using System.Collections.Generic;
using message;

namespace GameServer
{
    public partial class GameSession
    {
        /// <summary>The zero-yuan goods: id, name (text id), Jade price (and Jade back), battle power shown, daily item, count.</summary>
        static readonly int[,] s_zeroBuys = { { 1, 90990178, 60, 120, BronzeBox, 1 }, { 2, 92160002, 300, 300, 51000002, 2 } };
        /// <summary>The days after its purchase when a zero-yuan good's Jade comes back.</summary>
        const int ZeroBuyBackDays = 7;
        /// <summary>The box chain: its boxes (item table rows of type 57) with what each gives, and what opening one costs.</summary>
        const int BronzeBox = 53000001;
        static readonly int[,] s_boxChain = { { BronzeBox, 30100001, 2 }, { 53000002, 30100002, 2 } };
        const string BoxChainCost = "50000001:100";
        /// <summary>The lucky cat's wheel: eight multipliers of the Jade paid, in hundredths, clockwise.</summary>
        static readonly int[] s_luckCatWheel = { 50, 100, 150, 200, 50, 100, 300, 100 };
        /// <summary>A turn of the lucky cat costs this much Jade; a role has this many turns a day.</summary>
        const int LuckCatCost = 10;
        const int LuckCatTurns = 5;
        /// <summary>The lucky cat's recharge rewards: id, Jade recharged, item, count.</summary>
        static readonly int[,] s_luckCatRewards = { { 1, 60, 30100001, 5 }, { 2, 300, 30100002, 5 } };
        /// <summary>The activities' end (seconds), a week after the server started.</summary>
        static readonly long s_activitiesEnd = DateTimeOffset.UtcNow.ToUnixTimeSeconds() + 7 * 86400;

        /// <summary>The role's state of a zero-yuan good (made on first use).</summary>
        ZeroBuyGood ZeroBuyOf(int dataId)
        {
            ZeroBuyGood data;
            if (!Role.ZeroBuys.TryGetValue(dataId, out data))
            {
                data = new ZeroBuyGood();
                Role.ZeroBuys.Add(dataId, data);
            }
            return data;
        }

        /// <summary>A zero-yuan good in the role's state: bought or not, the days its daily gift was taken.</summary>
        TempleZeroBuyData ZeroBuy(int i)
        {
            ZeroBuyGood state = ZeroBuyOf(s_zeroBuys[i, 0]);
            var good = new TempleZeroBuyData { dataId = s_zeroBuys[i, 0], Display_name = s_zeroBuys[i, 1].ToString(), model_ID = "0", plusGS = s_zeroBuys[i, 3] };
            good.price = RoleState.JadeItem + ":" + s_zeroBuys[i, 2];
            good.backmoney = s_zeroBuys[i, 2];
            good.isbought = state.BoughtOn != 0;
            good.leftDay = ZeroBuyBackDays;
            good.openServerDay = 1;
            good.rewardDay.AddRange(state.GiftDays);
            good.rewardItem = new ItemPair { itemId = s_zeroBuys[i, 4], itemNum = s_zeroBuys[i, 5] };
            return good;
        }

        void OnZeroBuyInfo(CRequireZeroBuyInfo2011 msg)
        {
            var ret = new SZeroBuyInfo2012 { leftMSTime = (s_activitiesEnd - DateTimeOffset.UtcNow.ToUnixTimeSeconds()) * 1000 };
            for (int i = 0; i < s_zeroBuys.GetLength(0); i++)
            {
                ret.datas.Add(ZeroBuy(i));
            }
            Send(2012, ret);
        }

        /// <summary>A zero-yuan good the role can pay: its Jade is taken (189) and it is bought (2014).</summary>
        void OnZeroBuy(CRequireBuyZeroBuyItem2013 msg)
        {
            for (int i = 0; i < s_zeroBuys.GetLength(0); i++)
            {
                if (s_zeroBuys[i, 0] == msg.dataid && ZeroBuyOf(msg.dataid).BoughtOn == 0 && Role.Coin(Jade) >= s_zeroBuys[i, 2])
                {
                    AddCoin(Jade, -s_zeroBuys[i, 2]);
                    ZeroBuyOf(msg.dataid).BoughtOn = Today();
                    Send(2014, new SBuyZeroBuyItemResult2014 { dataid = msg.dataid, leftDay = ZeroBuyBackDays });
                }
            }
        }

        /// <summary>A bought good's daily gift, once on the activity's day: the item goes to the bag (2069).</summary>
        void OnZeroBuyGift(CRewardZeroBuyReturnItem2068 msg)
        {
            for (int i = 0; i < s_zeroBuys.GetLength(0); i++)
            {
                ZeroBuyGood state = ZeroBuyOf(s_zeroBuys[i, 0]);
                if (s_zeroBuys[i, 0] == msg.dataid && state.BoughtOn != 0 && !state.GiftDays.Contains(1))
                {
                    state.GiftDays.Add(1);
                    GiveItem(s_zeroBuys[i, 4], s_zeroBuys[i, 5]);
                    TempleZeroBuyData good = ZeroBuy(i);
                    var ret = new SRewardZeroBuyItemResult2069 { dataid = msg.dataid, openServerDay = good.openServerDay, rewardItem = good.rewardItem };
                    ret.rewardDay.AddRange(good.rewardDay);
                    Send(2069, ret);
                }
            }
        }

        /// <summary>The box chain with the box asked for (the window's), what opening one costs.</summary>
        void OnBoxChain(CReqBoxChainMainMsg2030 msg)
        {
            var ret = new SBoxChainMainMsg2031 { boxChain = msg.boxChain, consumptionItembase = BoxChainCost, displayModel = "0", highestReward = "0", showPrize = "0", showSpecialPrize = "0", specialReward = "0", specialShowPrize = "0", startTime = "0", endTime = "0" };
            for (int i = 0; i < s_boxChain.GetLength(0); i++)
            {
                ret.chain.Add(s_boxChain[i, 0]);
            }
            Send(2031, ret);
        }

        /// <summary>
        /// A box's preview (2799 -> 2800), asked for a box whose itemextend row names a preview: the goods that opening a box
        /// of the chain gives, each marked as held when the role's bag holds some of it. Another box: result 0.
        /// </summary>
        void OnBoxPreview(CRequestBoxPreviewMsg2799 msg)
        {
            var ret = new SResponseBoxPreviewMsg2800 { boxid = msg.boxId };
            var goods = new List<int[]>();
            for (int i = 0; i < s_boxChain.GetLength(0); i++)
            {
                if (s_boxChain[i, 0] == msg.boxId)
                {
                    goods.Add(new[] { s_boxChain[i, 1], s_boxChain[i, 2] });
                }
            }
            ret.result = goods.Count > 0 ? 1 : 0;
            foreach (int[] good in goods)
            {
                ret.infos.Add(new BoxPreviewInfo { itemId = good[0], num = good[1], isHad = Role.Count(good[0]) > 0 ? 1 : 0 });
            }
            Send(2800, ret);
        }

        /// <summary>Boxes of the chain opened (used from the bag): each costs its Silver and gives its goods.</summary>
        void OpenedBoxes(int itemId, int count)
        {
            int[] cost = Tables.Costs(BoxChainCost)[0];
            for (int i = 0; i < s_boxChain.GetLength(0); i++)
            {
                if (s_boxChain[i, 0] == itemId && Role.Coin(Silver) >= cost[1] * count)
                {
                    AddCoin(Silver, -cost[1] * count);
                    GiveItem(s_boxChain[i, 1], s_boxChain[i, 2] * count);
                }
            }
        }

        /// <summary>The lucky cat's recharge rewards: taken (2), reached by what the role recharged (1) or not (0).</summary>
        List<PlutusCatRewardItem> LuckCatRewards()
        {
            var rewards = new List<PlutusCatRewardItem>();
            for (int i = 0; i < s_luckCatRewards.GetLength(0); i++)
            {
                var reward = new PlutusCatRewardItem { rewardId = s_luckCatRewards[i, 0], currRechargeJade = Role.RechargedInAll().ToString(), needLimit = s_luckCatRewards[i, 1].ToString() };
                reward.costItem = new ItemInfo { itemModelId = s_luckCatRewards[i, 2], itemNum = s_luckCatRewards[i, 3] };
                reward.rewardDes = s_luckCatRewards[i, 1] + " Jade";
                reward.rewardState = Role.LuckCatTaken.Contains(reward.rewardId) ? 2 : Role.RechargedInAll() >= s_luckCatRewards[i, 1] ? 1 : 0;
                rewards.Add(reward);
            }
            return rewards;
        }

        /// <summary>The lucky cat's turns the role took today.</summary>
        int LuckCatTurnsTaken()
        {
            int turns;
            Role.LuckCatTurns.TryGetValue(Today(), out turns);
            return turns;
        }

        void OnLuckCat(CRequestPlutusCatMsg2431 msg)
        {
            var ret = new SResponsePlutusCatMsg2432 { acEndTime = s_activitiesEnd, lastDoNum = LuckCatTurns - LuckCatTurnsTaken(), totalRechargeJade = Role.RechargedInAll() };
            ret.costItem.Add(new ItemInfo { itemModelId = RoleState.JadeItem, itemNum = LuckCatCost });
            foreach (int multiple in s_luckCatWheel)
            {
                ret.indexInfo.Add(new PlutusCatIndexInfo { iconId = RoleState.JadeItem, itemNum = multiple });
            }
            ret.rewardItem.AddRange(LuckCatRewards());
            ret.PlutusRecord.AddRange(Role.LuckCatRecords);
            Send(2432, ret);
        }

        /// <summary>
        /// A turn the role can pay: its Jade is taken, the wheel stops at random, the Jade times its multiplier comes back
        /// (189) and the turn is recorded (2434).
        /// </summary>
        void OnLuckCatTurn(CClickDoPlutusCatMsg2433 msg)
        {
            if (LuckCatTurnsTaken() >= LuckCatTurns || Role.Coin(Jade) < LuckCatCost)
            {
                Send(2434, new SResponseDoClickPlutusCatMsg2434 { result = false });
                return;
            }
            Role.LuckCatTurns[Today()] = LuckCatTurnsTaken() + 1;
            int index = m_random.Next(s_luckCatWheel.Length);
            int back = LuckCatCost * s_luckCatWheel[index] / 100;
            AddCoin(Jade, back - LuckCatCost);
            Role.LuckCatRecords.Add(new PlutusCatRecord { itemId = RoleState.JadeItem, itemNum = back, numRatio = s_luckCatWheel[index], roleName = Role.Info.roleName });
            var ret = new SResponseDoClickPlutusCatMsg2434 { result = true, hitIndex = index, returnItemNum = back, lastDoNum = LuckCatTurns - LuckCatTurnsTaken() };
            ret.costItem.Add(new ItemInfo { itemModelId = RoleState.JadeItem, itemNum = LuckCatCost });
            ret.PlutusRecord.AddRange(Role.LuckCatRecords);
            Send(2434, ret);
        }

        /// <summary>A reached recharge reward: its item goes to the bag (2436).</summary>
        void OnLuckCatReward(CRewardPlutusCatMsg2435 msg)
        {
            PlutusCatRewardItem reward = LuckCatRewards().Find(r => r.rewardId == msg.rewardId && r.rewardState == 1);
            if (reward != null)
            {
                Role.LuckCatTaken.Add(reward.rewardId);
                GiveItem(reward.costItem.itemModelId, reward.costItem.itemNum);
            }
            Send(2436, new SRewardPlutusCatResultMsg2436 { rewardId = msg.rewardId, result = reward != null });
        }
    }
}
