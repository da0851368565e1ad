// Stand-in of the game's servers: the firework celebration. The server's celebration is open for the day (it ends at the
// next midnight, server time) with the pages of its table (Operation/celebration.data, a row a page: 1 the gift page,
// cele1, its day's gift taken once a day; 2 the revelry page, cele2, its fireworks bought for their price in Jade, each
// lit for one of its outputs at random, 10009 -> 189, 116, 10018, then the page with the lightings' log, 10020; 5 the
// points page, cele5: a task a page whose row gives points, "each:most" of its points column, for its action, the day's
// gift taken or a firework lit, 10016; and a reward at each of the points page's points, taken once, 10013 -> 116, 10019).
// It is sent on entering (which shows its function row, locked until then) and when the window asks.
using System;
using System.Collections.Generic;
using message;

namespace GameServer
{
    public partial class GameSession
    {
        /// <summary>The celebration's pages (the rows of its table).</summary>
        const int CelebrationGiftPage = 1;
        const int CelebrationRevelryPage = 2;
        const int CelebrationPointsPage = 5;

        static Dictionary<string, string> CelebrationPage(int page)
        {
            return OperationFiles.Rows("celebration").Find(row => Tables.Int(row, "id") == page);
        }

        void EnteredCelebration()
        {
            OnRequestCeleInfo(null);
        }

        void OnRequestCeleInfo(CRequestCeleInfoMsg10005 msg)
        {
            long now = DateTimeOffset.UtcNow.ToUnixTimeMilliseconds();
            var ret = new SCeleInfoResultMsg10006();
            ret.cele1 = CelebrationGiftInfo();
            ret.cele2 = CelebrationRevelryInfo();
            ret.cele5 = CelebrationPointsInfo();
            // Its end (ms), as the window reads it.
            ret.suplusTime = (now / 86400000 + 1) * 86400000;
            Send(10006, ret);
        }

        /// <summary>1: the day's gift to take, 2: taken today.</summary>
        Cele1Info CelebrationGiftInfo()
        {
            return new Cele1Info { kv = CelebrationPage(CelebrationGiftPage)["kv"], state = Role.CelebrationGiftOn == Today() ? 2 : 1 };
        }

        /// <summary>The fireworks: their item, price, outputs, and the log of the lightings (the server's, under SocialLock).</summary>
        Cele2Info CelebrationRevelryInfo()
        {
            Dictionary<string, string> page = CelebrationPage(CelebrationRevelryPage);
            var info = new Cele2Info { itemId = Tables.Int(page, "item_id"), price = Tables.Int(page, "price"), kv = page["kv"], modelId = page["model_id"], modelName = page["model_name"] };
            lock (m_server.SocialLock)
            {
                info.log.AddRange(m_server.FireworkLog);
            }
            return info;
        }

        /// <summary>The points page: the role's points, a task a page with points (its text "what|how many", the points the role
        /// earned by it of its most) and the rewards (the page's kv, one at each of its points: its text, the reward's state, 0
        /// short of its points, 1 to take, 2 taken).</summary>
        Cele5Info CelebrationPointsInfo()
        {
            var info = new Cele5Info();
            foreach (Dictionary<string, string> page in OperationFiles.Rows("celebration"))
            {
                string[] points = page["points"].Split(':');
                if (points.Length != 2)
                {
                    continue;
                }
                int earned;
                Role.CelebrationPoints.TryGetValue(Tables.Int(page, "id"), out earned);
                info.currPoint += earned;
                info.taskinfos.Add(new Cele5TaskInfo { described = page["text"], link = "0", oncePoint = earned, maxPoint = int.Parse(points[1]),
                    sort = Tables.Int(page, "id") });
            }
            Dictionary<string, string> rewards = CelebrationPage(CelebrationPointsPage);
            string[] needs = rewards["points"].Split(',');
            List<int[]> items = Tables.Costs(rewards["kv"]);
            for (int i = 0; i < needs.Length; i++)
            {
                var reward = new Cele5ConfigInfo { id = i + 1, sort = i + 1, context = string.Format(rewards["text"], needs[i]),
                    state = Role.CelebrationRewards.Contains(i + 1) ? 2 : info.currPoint >= int.Parse(needs[i]) ? 1 : 0 };
                reward.rewards.Add(new IntIntKeyVal { key = items[i][0], value = items[i][1] });
                info.configInfo.Add(reward);
            }
            return info;
        }

        /// <summary>The page's action done that many times: its points each, up to its most; the points page again.</summary>
        void AddCelebrationPoints(int page, int times)
        {
            string[] points = CelebrationPage(page)["points"].Split(':');
            int earned;
            Role.CelebrationPoints.TryGetValue(page, out earned);
            Role.CelebrationPoints[page] = Math.Min(int.Parse(points[1]), earned + int.Parse(points[0]) * times);
            Send(10016, new SUpdateCele5Msg10016 { cele5 = CelebrationPointsInfo() });
        }

        /// <summary>A points reward to take goes to the bag, once; its row again (10019).</summary>
        void OnReqIntegralReward(CReqIntegralRewardMsg10013 msg)
        {
            Cele5ConfigInfo reward = CelebrationPointsInfo().configInfo.Find(r => r.id == msg.id);
            if (reward == null)
            {
                return;
            }
            if (reward.state == 1)
            {
                Role.CelebrationRewards.Add(reward.id);
                reward.rewards.ForEach(item => GiveItem(item.key, item.value));
                reward.state = 2;
            }
            Send(10019, new SReqIntegralRewardResultMsg10019 { configInfo = reward });
        }

        /// <summary>The day's gift, not taken today, goes to the bag; the gift page's state again.</summary>
        void OnGetCele1Award(CGetCele1AwardMsg10007 msg)
        {
            if (Role.CelebrationGiftOn != Today())
            {
                Role.CelebrationGiftOn = Today();
                GiveItems(CelebrationPage(CelebrationGiftPage)["kv"]);
                AddCelebrationPoints(CelebrationGiftPage, 1);
            }
            Send(10008, new SUpdateCele1Msg10008 { cele1 = CelebrationGiftInfo() });
        }

        /// <summary>The fireworks bought (their price each in Jade) and lit: each gives one of the outputs at random (10018), and
        /// each lighting is logged (the page again, 10020). Too little Jade: nothing (the client asks for recharge before).</summary>
        void OnOpenFireWorks(COpenFireWorksMsg10009 msg)
        {
            Dictionary<string, string> page = CelebrationPage(CelebrationRevelryPage);
            int cost = Tables.Int(page, "price") * msg.num;
            if (msg.num <= 0 || Role.Coin(Jade) < cost)
            {
                return;
            }
            AddCoin(Jade, -cost);
            string[] outputs = page["kv"].Split(',', StringSplitOptions.RemoveEmptyEntries);
            var ret = new SFireWorksRewardListMsg10018();
            for (int i = 0; i < msg.num; i++)
            {
                int itemId = int.Parse(outputs[m_random.Next(outputs.Length)]);
                GiveItem(itemId, 1);
                ret.itemList.Add(new openBoxItem { itemId = itemId, num = 1 });
                lock (m_server.SocialLock)
                {
                    m_server.FireworkLog.Add(Role.Info.roleName + ": " + Tables.Row("txtdata", Tables.Int(Tables.Row("itembase", itemId), "name_id"))["txt"]);
                }
            }
            Send(10018, ret);
            Send(10020, new SupdateCele2Msg10020 { cele2 = CelebrationRevelryInfo() });
            AddCelebrationPoints(CelebrationRevelryPage, msg.num);
        }
    }
}
