// Stand-in of the game's servers: the tomb orders (the normal one, type 0, and the super one, type 1), which the welfare
// window asks for with each welfare state. The server runs one season of each, this week and the three after: its
// levels below (the first, 0, is where a role starts), its one shop item, its task and its season task, both counting
// the monsters the role defeats: a task done gives the order its experience (within the week's limit), which raises
// its level at each level's need (the order again, 20060); a new week starts the week's experience and task over. The
// first level's reward holds the order's coin.
// The master order and bought levels are paid for through their recharges (the payment stand-in, unpaid unless a test's
// own call pays). The day's reward and the week's sign-in, once a day and once a week, give nothing: the client names none.
// The shop sells for the order's coin (E_CoinType.TombOrder); a level reached gives its rewards once (its master
// rewards with the master order).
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
            new AllLvIdList { id = 2, level = 1, needExp = 100, reward = "30100001:1,50002514:10", extraReward = "30100002:1" },
            new AllLvIdList { id = 3, level = 2, needExp = 100, reward = "30100001:2", extraReward = "30100002:2", isSpecial = 1 },
        };

        /// <summary>The task type that counts the monsters the role defeats (its para1 the goal), the week's limit of the
        /// order's experience, and the tasks (of the week: goto "0" opens nothing; and of the season) of each order.</summary>
        const int TombKillTask = 1;
        const int TombWeekExpLimit = 1000;
        static readonly TombOrderTaskInfo[] s_tombTasks =
        {
            new TombOrderTaskInfo { taskId = 1, name = 90178010, des = 90178010, type = TombKillTask, para1 = 1, exp = 100, sort = 1, week = 1, @goto = "0" },
        };
        static readonly TombOrderTaskInfo[] s_tombSeasonTasks =
        {
            new TombOrderTaskInfo { taskId = 2, name = 90178011, des = 90178012, type = TombKillTask, para1 = 3, exp = 100, sort = 1, pic = 0 },
        };

        /// <summary>The levels to buy ("levels,recharge id;…") and the master order's recharge of each order ("recharge id,former price");
        /// each is sent with its recharge row's rmb, its price.</summary>
        const string TombLevelRecharges = "1,96000233;5,96000234";
        static readonly string[] s_tombMasterRecharges = { "96000231,60", "96000232,128" };
        /// <summary>The season's text (its start and end).</summary>
        const int TombSeasonText = 90177990;
        /// <summary>The coin of the order's shop (E_CoinType.TombOrder).</summary>
        const int TombOrderCoin = 42;

        /// <summary>The role's order as this week finds it: a new week's experience and tasks of the week start over.</summary>
        TombOrderState Tomb(int type)
        {
            TombOrderState tomb = Role.TombOrders[type == 1 ? 1 : 0];
            if (tomb.Week != TombWeekStart())
            {
                tomb.Week = TombWeekStart();
                tomb.WeekExp = 0;
                tomb.WeekKills = 0;
                tomb.TasksDone.RemoveAll(id => Array.Exists(s_tombTasks, task => task.taskId == id));
            }
            return tomb;
        }

        /// <summary>The order's season, with the role's level and master order.</summary>
        STombOrderDataMsg20060 TombOrderData(int type)
        {
            TombOrderState tomb = Tomb(type);
            DateTime start = TombWeekStart();
            var ret = new STombOrderDataMsg20060 { type = type, curLv = tomb.Level, maxLevel = s_tombLevels[s_tombLevels.Length - 1].level,
                isBuyMaster = tomb.Master, dailyReward = tomb.DailyTakenOn != Today(), des = TombSeasonText,
                startTime = new DateTimeOffset(start).ToUnixTimeMilliseconds(), endTime = new DateTimeOffset(start.AddDays(28)).ToUnixTimeMilliseconds(),
                weekEndTime = new DateTimeOffset(start.AddDays(7)).ToUnixTimeMilliseconds(),
                levelRecharge = string.Join(";", Array.ConvertAll(TombLevelRecharges.Split(';'), e => WithRechargePrice(e, 1))),
                upgradeRecharge = WithRechargePrice(s_tombMasterRecharges[type == 1 ? 1 : 0], 0),
                weekRewardStatus = tomb.WeekTakenOn == start ? 1 : 0, curExp = tomb.Exp, curWeekExp = tomb.WeekExp, expLimit = TombWeekExpLimit };
            ret.allLvIdList.AddRange(s_tombLevels);
            ret.taskInfos.AddRange(Array.ConvertAll(s_tombTasks, task => TombTask(task, type, tomb)));
            ret.seasonTaskInfos.AddRange(Array.ConvertAll(s_tombSeasonTasks, task => TombTask(task, type, tomb)));
            ret.commonList.AddRange(tomb.RewardsTaken);
            ret.masterList.AddRange(tomb.MasterRewardsTaken);
            ret.shopInfos.Add(TombShopItem(type));
            return ret;
        }

        /// <summary>This week's first day (a Monday), where the season starts.</summary>
        static DateTime TombWeekStart()
        {
            return DateTime.Today.AddDays(-(((int)DateTime.Today.DayOfWeek + 6) % 7));
        }

        /// <summary>The order's shop item, with the count the role bought.</summary>
        TombOrderItemInfo TombShopItem(int type)
        {
            return new TombOrderItemInfo { itemId = 1, item = "30100001:1", price = 10, limitNum = 1, needLevel = -1, sort = 1, tombOrder = type,
                itemNum = Tomb(type).Bought };
        }

        /// <summary>The task of the order, with the role's count towards it and whether it is done.</summary>
        static TombOrderTaskInfo TombTask(TombOrderTaskInfo task, int type, TombOrderState tomb)
        {
            return new TombOrderTaskInfo { taskId = task.taskId, name = task.name, des = task.des, type = task.type, para1 = task.para1, exp = task.exp,
                sort = task.sort, week = task.week, @goto = task.@goto, pic = task.pic, tombOrder = type, finishNum = Math.Min(TombKills(tomb, task), task.para1),
                isFinish = tomb.TasksDone.Contains(task.taskId) };
        }

        /// <summary>The monsters the role defeated that count to the task: this week's for a task of the week, the season's else.</summary>
        static int TombKills(TombOrderState tomb, TombOrderTaskInfo task)
        {
            return task.week == 1 ? tomb.WeekKills : tomb.Kills;
        }

        /// <summary>A monster the role defeated counts to each order's tasks; a task that reaches its goal is done and gives the
        /// order its experience (the order again).</summary>
        void CountTombKill()
        {
            for (int type = 0; type < Role.TombOrders.Length; type++)
            {
                TombOrderState tomb = Tomb(type);
                tomb.Kills++;
                tomb.WeekKills++;
                List<TombOrderTaskInfo> done = new List<TombOrderTaskInfo>(s_tombTasks);
                done.AddRange(s_tombSeasonTasks);
                done = done.FindAll(task => task.type == TombKillTask && TombKills(tomb, task) >= task.para1 && !tomb.TasksDone.Contains(task.taskId));
                foreach (TombOrderTaskInfo task in done)
                {
                    tomb.TasksDone.Add(task.taskId);
                    AddTombExp(tomb, task.exp);
                }
                if (done.Count > 0)
                {
                    Send(20060, TombOrderData(type));
                }
            }
        }

        /// <summary>The order's experience, within what is left of the week's limit: each level's need reached raises it a level,
        /// up to the last.</summary>
        static void AddTombExp(TombOrderState tomb, int exp)
        {
            exp = Math.Min(exp, TombWeekExpLimit - tomb.WeekExp);
            tomb.WeekExp += exp;
            tomb.Exp += exp;
            AllLvIdList level;
            while ((level = Array.Find(s_tombLevels, l => l.level == tomb.Level)) != null && tomb.Level < s_tombLevels[s_tombLevels.Length - 1].level
                && tomb.Exp >= level.needExp)
            {
                tomb.Exp -= level.needExp;
                tomb.Level++;
            }
        }

        void OnTombOrder(CTombOrderInfoMsg20059 msg)
        {
            Send(20060, TombOrderData(msg.type));
        }

        /// <summary>The day's reward: taken (2842: none left today) once a day; taken again the same day, refused (no answer).</summary>
        void OnTombDailyReward(CTakeTombDailyReward2841 msg)
        {
            if (Tomb(msg.type).DailyTakenOn == Today())
            {
                return;
            }
            Tomb(msg.type).DailyTakenOn = Today();
            Send(2842, new STombDailyReward2842 { type = msg.type, tombDailyReward = false });
        }

        /// <summary>
        /// The shop's buy (the client reads the order again, 20060): the count of the item (its item and id the shop's) for its
        /// price in the order's coin, within what is left of its limit (-1: none) and at its level; else nothing is sold.
        /// </summary>
        void OnTombShopBuy(CBuyTombOrderShopItemMsg20061 msg)
        {
            TombOrderItemInfo item = TombShopItem(msg.type);
            int[] goods = Tables.Costs(item.item)[0];
            int cost = item.price * msg.itemBuyNum;
            if (msg.dataId != item.itemId || msg.itemId != goods[0] || msg.itemBuyNum <= 0 || Role.Coin(TombOrderCoin) < cost
                || (item.limitNum != -1 && item.itemNum + msg.itemBuyNum > item.limitNum) || item.needLevel > Tomb(msg.type).Level)
            {
                return;
            }
            Tomb(msg.type).Bought += msg.itemBuyNum;
            AddCoin(TombOrderCoin, -cost);
            GiveItem(goods[0], goods[1] * msg.itemBuyNum);
            Send(20060, TombOrderData(msg.type));
        }

        /// <summary>
        /// Rewards taken (the client reads the order again, 20060): type 1 the normal rewards of the levels (ids) reached, type
        /// 4 those and, with the master order, their master rewards, each once; type 3 the week's sign-in, once a week.
        /// </summary>
        void OnTombRewards(CGetRewardMsg20063 msg)
        {
            TombOrderState tomb = Tomb(msg.tombtype);
            if (msg.type == 3)
            {
                if (tomb.WeekTakenOn == TombWeekStart())
                {
                    return;
                }
                tomb.WeekTakenOn = TombWeekStart();
            }
            foreach (AllLvIdList level in s_tombLevels)
            {
                if ((msg.type != 1 && msg.type != 4) || !msg.ids.Contains(level.id) || level.level > tomb.Level)
                {
                    continue;
                }
                if (!tomb.RewardsTaken.Contains(level.id))
                {
                    tomb.RewardsTaken.Add(level.id);
                    Tables.Costs(level.reward).ForEach(item => GiveItem(item[0], item[1]));
                }
                if (msg.type == 4 && tomb.Master && !tomb.MasterRewardsTaken.Contains(level.id))
                {
                    tomb.MasterRewardsTaken.Add(level.id);
                    Tables.Costs(level.extraReward).ForEach(item => GiveItem(item[0], item[1]));
                }
            }
            Send(20060, TombOrderData(msg.tombtype));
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

        /// <summary>The entry with the price (rmb) of the recharge row that its field names.</summary>
        static string WithRechargePrice(string entry, int field)
        {
            return entry + "," + Tables.Row("recharge", int.Parse(entry.Split(',')[field]))["rmb"];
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
