// Stand-in of the game's servers: the luck wheel. The server's wheel is open (1546, which shows its function row) for a
// week from the day's midnight (server time) and is of the exchange-box kind (type 2, no ranking); its cells, prices and
// spins are the constants below. A spin of one is free once a day (the next one from the next midnight), else it costs
// the one-spin price; a spin of lotNumber costs the many-spin price; the Jade leaves the role. Each spin lands on a cell
// at random, whose items go to the bag; the role's score grows by gameconfig's single_lucky_coin (one spin) or
// more_lucky_coin (many). Its exchange boxes (the constant below) give their items once each to a role whose score
// reached the box's trigger; the score stays.
using System;
using message;

namespace GameServer
{
    public partial class GameSession
    {
        /// <summary>The wheel's sixteen cells (its window's CircleCount; "item:count", clockwise), one-spin and many-spin prices ("item:count", Jade).</summary>
        const string LuckWheelCells =
            "30100001:1,30100002:1,51000002:1,30100001:2,30100002:2,51000002:2,30100001:3,30100002:3,51000002:3,30100001:4,30100002:4,51000002:4,30100001:5,30100002:5,51000002:5,30100001:6";
        const int LuckWheelOncePrice = 50;
        const int LuckWheelManyPrice = 225;
        const int LuckWheelMany = 5;
        /// <summary>The wheel's exchange boxes: "box:trigger score:item:count", one a box.</summary>
        static readonly string[] s_luckWheelBoxes = { "1:10:30100001:2", "2:50:30100002:1" };

        /// <summary>The week's end (ms), a week from the day's midnight.</summary>
        static long LuckWheelEnd()
        {
            return (DateTimeOffset.UtcNow.ToUnixTimeSeconds() / 86400 + 7) * 86400 * 1000;
        }

        /// <summary>The wheel is open (its function row, which the client locks until this says so).</summary>
        void OnNowLuckDraw(CReqNowLuckDrawMsg1545 msg)
        {
            var ret = new SRspNowLuckDrawMsg1546();
            ret.nowLuckDraw = 1;
            ret.endTime = LuckWheelEnd();
            ret.remainFreeTime = LuckDrawInfo().freeRemainTime;
            Send(1546, ret);
        }

        void OnLuckDrawInit(CReqLuckDrawInitMsg1543 msg)
        {
            var ret = new SRspLuckDrawInitMsg1544();
            ret.luckDrawData = new LuckDrawGameData
            {
                type = 2,
                endTime = LuckWheelEnd(),
                showPrize = LuckWheelCells,
                unitPrice = RoleState.JadeItem + ":" + LuckWheelOncePrice,
                fivePrice = RoleState.JadeItem + ":" + LuckWheelManyPrice,
                lotNumber = LuckWheelMany,
                headerImage = "",
                luckySpecialEffects = "",
                specialShowPrice = "",
                rankingReward = "",
                weaponShow = "0",
                fashionShow = "0",
                mountShow = "0",
                petShow = "0",
                wingShow = "0",
            };
            foreach (string box in s_luckWheelBoxes)
            {
                string[] part = box.Split(':');
                ret.luckDrawData.boxList.Add(new LuckDrawBoxData { box = int.Parse(part[0]), trigger = int.Parse(part[1]), reward = part[2] + ":" + part[3] });
            }
            ret.luckDrawInfo = LuckDrawInfo();
            Send(1544, ret);
        }

        LuckDrawInfo LuckDrawInfo()
        {
            var info = new LuckDrawInfo();
            info.rankScore = Role.LuckWheelScore;
            info.freeRemainTime = Math.Max(0, Role.LuckWheelFreeAt - DateTimeOffset.UtcNow.ToUnixTimeSeconds());
            info.rewardReceived.AddRange(Role.LuckWheelBoxes);
            return info;
        }

        /// <summary>Type 0: one spin (free when its time came, else the one-spin price); else as many as lotNumber (the window's 5).</summary>
        void OnLuckDraw(CReqLuckDrawMsg1541 msg)
        {
            long now = DateTimeOffset.UtcNow.ToUnixTimeSeconds();
            bool free = msg.type == 0 && Role.LuckWheelFreeAt <= now;
            int price = free ? 0 : msg.type == 0 ? LuckWheelOncePrice : LuckWheelManyPrice;
            if (Role.Coin(Jade) < price)
            {
                return;
            }
            if (free)
            {
                Role.LuckWheelFreeAt = (now / 86400 + 1) * 86400;
            }
            AddCoin(Jade, -price);
            string[] cells = LuckWheelCells.Split(',');
            var ret = new SRspLuckDrawMsg1542();
            ret.type = msg.type;
            for (int i = msg.type == 0 ? 1 : LuckWheelMany; i > 0; i--)
            {
                int cell = Random.Shared.Next(cells.Length);
                GiveItems(cells[cell]);
                ret.dropList.Add(cell);
                ret.luckScoreList.Add(0);
            }
            Role.LuckWheelScore += Tables.Int(Tables.Rows("gameconfig")[0], msg.type == 0 ? "single_lucky_coin" : "more_lucky_coin");
            ret.luckDrawInfo = LuckDrawInfo();
            Send(1542, ret);
        }
    
        /// <summary>An exchange box not taken yet whose trigger the role's score reached: its items to the bag (rst 0); else rst 1.</summary>
        void OnLuckWheelBox(CReceiveLuckDrawReward1547 msg)
        {
            string box = Array.Find(s_luckWheelBoxes, b => b.StartsWith(msg.reward + ":"));
            string[] part = box == null ? null : box.Split(':');
            var ret = new SReceiveLuckDrawReward1548 { rst = 1 };
            if (part != null && !Role.LuckWheelBoxes.Contains(msg.reward) && Role.LuckWheelScore >= int.Parse(part[1]))
            {
                Role.LuckWheelBoxes.Add(msg.reward);
                GiveItem(int.Parse(part[2]), int.Parse(part[3]));
                ret.rst = 0;
            }
            ret.luckDrawInfo = LuckDrawInfo();
            Send(1548, ret);
        }
    }
}
