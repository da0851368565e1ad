// Stand-in of the game's servers: smashing eggs. The server's activity is open for a week from the day's midnight (server
// time) and sent on entering (its static info 20015, then the eggs 20009, which shows the function row the client locks);
// its six normal and six better eggs, their hammer costs (Travel Scrolls), rewards and points are the constants below. A
// smash of one unbroken egg takes its hammers, breaks it, gives one of its kind's rewards at random and adds its points (a
// smash of all, six hammers, does so for each unbroken normal egg, and the better eggs' smash of all, twelve, for each
// unbroken better egg, a golden one); once all six of a mode are broken, the window's ask for its eggs brings them back whole. A refresh (a Travel Scroll) draws the six eggs' kinds anew, whole. The points' boxes
// (place:points:item:count) are taken once each. The log lists what the role's smashes gave.
using System;
using System.Collections.Generic;
using message;

namespace GameServer
{
    public partial class GameSession
    {
        const int SmashEggHammer = 30100002;
        const int SmashEggPoints = 10;
        /// <summary>The hammers of a smash of all the normal eggs.</summary>
        const int SmashAllEggHammers = 6;
        /// <summary>The hammers of a smash of all the better eggs (betterConsume).</summary>
        const int SmashBetterEggHammers = 12;
        /// <summary>The eggs' hammers by kind (1 a normal egg, 2 a golden one); the rewards' items.</summary>
        static readonly int[] SmashEggCosts = { 0, 1, 2 };
        const string SmashEggRewards = "30100001,30100002";
        static readonly string[] SmashEggBoxes = { "1:10:30100001:2", "2:50:30100002:1" };

        void EnteredSmashEggs()
        {
            var info = new SEmashEggStaticInfoMsg20015();
            for (int kind = 1; kind <= 2; kind++)
            {
                info.eggStaticInfo.Add(new EggStaticInfo { eggType = kind, consumeNum = SmashEggCosts[kind], smashEggEffectId = "0,0,0,0,0", eggExplodeEffectId = "0,0,0,0" });
            }
            info.normalEggReward = SmashEggReward("eggs");
            info.betterEggReward = SmashEggReward("golden eggs");
            info.hammerItemId = SmashEggHammer;
            info.smashAllEggConsumeList = new ItemInfo { itemModelId = SmashEggHammer, itemNum = SmashAllEggHammers };
            info.betterConsume = new ItemInfo { itemModelId = SmashEggHammer, itemNum = SmashBetterEggHammers };
            info.updateConsumeList = new ItemInfo { itemModelId = SmashEggHammer, itemNum = 1 };
            foreach (string box in SmashEggBoxes)
            {
                string[] part = box.Split(':');
                info.pointRewardList.Add(new LuckDrawBoxData { box = int.Parse(part[0]), trigger = int.Parse(part[1]), reward = part[2] + ":" + part[3] });
            }
            Send(20015, info);
            OnGetSmashEggAllInfo(null);
        }

        static SmashEggRewardInfo SmashEggReward(string eggs)
        {
            return new SmashEggRewardInfo { rewardList = SmashEggRewards, smashEggEffectId = "0,0,0,0", eggExplodeEffectId = "0,0,0", showModel = "", eggDes = eggs };
        }

        void OnGetSmashEggAllInfo(CGetSmashEggAllInfoMsg20008 msg)
        {
            var ret = new SSmashEggAllInfoMsg20009();
            ret.endTime = (DateTimeOffset.UtcNow.ToUnixTimeSeconds() / 86400 + 7) * 86400 * 1000;
            ret.currPointCount = Role.SmashEggPoints;
            ret.isOpenCrazyMode = true;
            ret.rewardReceived.AddRange(Role.SmashEggBoxes);
            ret.logList.AddRange(Role.SmashEggLog);
            for (int i = 0; i < Role.SmashEggKinds.Length; i++)
            {
                ret.eggList.Add(SmashEgg(i, false));
                ret.betterEggList.Add(SmashEgg(i, true));
            }
            Send(20009, ret);
        }

        /// <summary>The egg of the place, a normal one (its kind) or a better one (golden).</summary>
        SmashEggInfo SmashEgg(int place, bool better)
        {
            bool[] broken = better ? Role.BetterEggsBroken : Role.SmashEggsBroken;
            return new SmashEggInfo { index = place + 1, type = better ? 2 : Role.SmashEggKinds[place], state = broken[place] ? 1 : 0 };
        }

        /// <summary>Smash type 1: the egg of the index (from 1), unbroken, for its hammers; type 2 (all): every unbroken normal
        /// egg for the smash-all's hammers; type 3 (the better eggs' all): every unbroken better egg for theirs, answered as
        /// the better eggs' update (20011 type 2).</summary>
        void OnSmashEgg(CSmashEggMsg20013 msg)
        {
            var places = new List<int>();
            bool better = msg.type == 3;
            bool[] broken = better ? Role.BetterEggsBroken : Role.SmashEggsBroken;
            int hammers = better ? SmashBetterEggHammers : SmashAllEggHammers;
            if (msg.type == 1 && msg.index >= 1 && msg.index <= Role.SmashEggKinds.Length && !Role.SmashEggsBroken[msg.index - 1])
            {
                places.Add(msg.index - 1);
                hammers = SmashEggCosts[Role.SmashEggKinds[msg.index - 1]];
            }
            for (int place = 0; (msg.type == 2 || better) && place < broken.Length; place++)
            {
                if (!broken[place])
                {
                    places.Add(place);
                }
            }
            if (places.Count == 0 || !TakeItems(new List<int[]> { new[] { SmashEggHammer, hammers } }))
            {
                return;
            }
            var ret = new SUpdateEggInfoMsg20011 { type = better ? 2 : 1 };
            string[] rewards = SmashEggRewards.Split(',');
            foreach (int place in places)
            {
                broken[place] = true;
                Role.SmashEggPoints += SmashEggPoints;
                int reward = int.Parse(rewards[Random.Shared.Next(rewards.Length)]);
                GiveItem(reward, 1);
                Role.SmashEggLog.Add(Role.Info.roleName + " got " + Tables.Row("txtdata", Tables.Int(Tables.Row("itembase", reward), "name_id"))["txt"]);
                ret.eggList.Add(SmashEgg(place, better));
                ret.reward.Add(new ItemInfo { itemModelId = reward, itemNum = 1 });
            }
            ret.pointNum = Role.SmashEggPoints;
            Send(20011, ret);
        }

        /// <summary>The window's ask for the eggs once the rewards of its last whole ones are shown (its mode, 1 the normal
        /// eggs, 2 the better ones): all broken, they come back whole, answered as a refresh's eggs (20016), the answer that
        /// redraws them.</summary>
        void OnGetAllEggs(CGetAllEggInfoMsg20017 msg)
        {
            if (msg.type != 1 && msg.type != 2)
            {
                return;
            }
            bool[] broken = msg.type == 2 ? Role.BetterEggsBroken : Role.SmashEggsBroken;
            if (Array.TrueForAll(broken, b => b))
            {
                Array.Clear(broken);
            }
            var ret = new SUseUpdateCardResultMsg20016 { type = msg.type };
            for (int i = 0; i < broken.Length; i++)
            {
                ret.eggList.Add(SmashEgg(i, msg.type == 2));
            }
            Send(20016, ret);
        }

        /// <summary>A refresh card (updateConsumeList) taken: the normal eggs' kinds drawn anew, all whole (20016).</summary>
        void OnRefreshEggs(CUseUpdateCardToEggMsg20012 msg)
        {
            if (!TakeItems(new List<int[]> { new[] { SmashEggHammer, 1 } }))
            {
                return;
            }
            Array.Clear(Role.SmashEggsBroken);
            var ret = new SUseUpdateCardResultMsg20016 { type = 1 };
            for (int i = 0; i < Role.SmashEggKinds.Length; i++)
            {
                Role.SmashEggKinds[i] = Random.Shared.Next(1, 3);
                ret.eggList.Add(SmashEgg(i, false));
            }
            Send(20016, ret);
        }

        /// <summary>A points' box not taken yet whose points the role reached: its items to the bag (rst 0); else rst 1.</summary>
        void OnSmashEggBox(CReceiveEggPointReward20018 msg)
        {
            string[] part = Array.Find(SmashEggBoxes, b => b.StartsWith(msg.reward + ":"))?.Split(':');
            var ret = new SReceiveEggPointReward20010 { rst = 1 };
            if (part != null && !Role.SmashEggBoxes.Contains(msg.reward) && Role.SmashEggPoints >= int.Parse(part[1]))
            {
                Role.SmashEggBoxes.Add(msg.reward);
                GiveItem(int.Parse(part[2]), int.Parse(part[3]));
                ret.rst = 0;
            }
            ret.rewardReceived.AddRange(Role.SmashEggBoxes);
            Send(20010, ret);
        }

        /// <summary>The smash log the window asks for while it is open: what the role's smashes gave.</summary>
        void OnGetSmashEggLog(CGetSmashEggLogListMsg20023 msg)
        {
            var ret = new SGetSmashEggLogListResultMsg20024();
            ret.logList.AddRange(Role.SmashEggLog);
            Send(20024, ret);
        }
    }
}
