// Stand-in of the game's servers: the tomb orders (the normal one, type 0, and the super one, type 1), which the welfare
// window asks for with each welfare state. The server runs one season of each, this week and the three after: its
// levels below (the first, 0, is where a role starts), its one shop item; no tasks, so the order's experience stays 0.
// The master order and bought levels are paid for through their recharges (the payment stand-in, unpaid unless a test's
// own call pays). The day's reward, once a day, gives nothing: the client names none.
using System;
using System.Collections.Generic;
using message;

namespace GameServer
{
    public partial class GameSession
    {
        /// <summary>The season's levels: level, experience to the next, reward, master reward, special (1) or not.</summary>
        static readonly AllLvIdList[] s_tombLevels =
        {
            new AllLvIdList { id = 1, level = 0, needExp = 100 },
            new AllLvIdList { id = 2, level = 1, needExp = 100, reward = "30100001:1", extraReward = "30100002:1" },
            new AllLvIdList { id = 3, level = 2, needExp = 100, reward = "30100001:2", extraReward = "30100002:2", isSpecial = 1 },
        };

        /// <summary>The levels to buy ("levels,recharge id,price;…") and the master order's recharge of each order.</summary>
        const string TombLevelRecharges = "1,96000233,6;5,96000234,30";
        static readonly string[] s_tombMasterRecharges = { "96000231,60,30", "96000232,128,68" };
        /// <summary>The season's text (its start and end).</summary>
        const int TombSeasonText = 90177990;

        TombOrderState Tomb(int type)
        {
            return Role.TombOrders[type == 1 ? 1 : 0];
        }

        /// <summary>The order's season, with the role's level and master order.</summary>
        STombOrderDataMsg20060 TombOrderData(int type)
        {
            TombOrderState tomb = Tomb(type);
            DateTime start = DateTime.Today.AddDays(-(((int)DateTime.Today.DayOfWeek + 6) % 7));
            var ret = new STombOrderDataMsg20060 { type = type, curLv = tomb.Level, maxLevel = s_tombLevels[s_tombLevels.Length - 1].level,
                isBuyMaster = tomb.Master, dailyReward = tomb.DailyTakenOn != Today(), des = TombSeasonText,
                startTime = new DateTimeOffset(start).ToUnixTimeMilliseconds(), endTime = new DateTimeOffset(start.AddDays(28)).ToUnixTimeMilliseconds(),
                weekEndTime = new DateTimeOffset(start.AddDays(7)).ToUnixTimeMilliseconds(),
                levelRecharge = TombLevelRecharges, upgradeRecharge = s_tombMasterRecharges[type == 1 ? 1 : 0] };
            ret.allLvIdList.AddRange(s_tombLevels);
            ret.shopInfos.Add(new TombOrderItemInfo { itemId = 1, item = "30100001:1", price = 10, limitNum = 1, needLevel = -1, sort = 1, tombOrder = type });
            return ret;
        }

        void OnTombOrder(CTombOrderInfoMsg20059 msg)
        {
            Send(20060, TombOrderData(msg.type));
        }

        /// <summary>The day's reward: taken (2842: none left today) once a day.</summary>
        void OnTombDailyReward(CTakeTombDailyReward2841 msg)
        {
            Tomb(msg.type).DailyTakenOn = Today();
            Send(2842, new STombDailyReward2842 { type = msg.type, tombDailyReward = false });
        }

        /// <summary>The master order's window: the master rewards of all levels and of the levels reached (2815).</summary>
        void OnTombMasterRewards(CRequestTombOrderRewardMsg2814 msg)
        {
            var ret = new SResponseTombOrderRewardMsg2815 { type = msg.type };
            foreach (AllLvIdList level in s_tombLevels)
            {
                foreach (int[] item in Tables.Costs(level.extraReward))
                {
                    ret.allReward.Add(new openBoxItem { itemId = item[0], num = item[1] });
                    if (level.level <= Tomb(msg.type).Level)
                    {
                        ret.nowReward.Add(new openBoxItem { itemId = item[0], num = item[1] });
                    }
                }
            }
            Send(2815, ret);
        }

        /// <summary>
        /// Levels bought (the levels of a TombLevelRecharges entry): its recharge goes to the payment stand-in; paid, the role
        /// rises that many levels, up to the last (2780 code 0, then the order again); unpaid or unknown, code 1.
        /// </summary>
        void OnTombBuyLevels(CTombOrderBuyLevelMsg2779 msg)
        {
            string entry = Array.Find(TombLevelRecharges.Split(';'), e => e.StartsWith(msg.level + ","));
            bool paid = entry != null && m_server.Payments.IsPaid(m_server.Payments.Open(Role.Info.roleId, int.Parse(entry.Split(',')[1])));
            if (paid)
            {
                Tomb(msg.type).Level = Math.Min(Tomb(msg.type).Level + msg.level, s_tombLevels[s_tombLevels.Length - 1].level);
            }
            Send(2780, new STombOrderBuyLevelResultMsg2780 { type = msg.type, code = paid ? 0 : 1 });
            if (paid)
            {
                Send(20060, TombOrderData(msg.type));
            }
        }

        /// <summary>A paid recharge of an order's master recharge makes it the master order (the order again).</summary>
        void TombMasterPaid(int rechargeId)
        {
            for (int type = 0; type < s_tombMasterRecharges.Length; type++)
            {
                if (s_tombMasterRecharges[type].StartsWith(rechargeId + ","))
                {
                    Tomb(type).Master = true;
                    Send(20060, TombOrderData(type));
                }
            }
        }
    }
}
