// Stand-in of the game's servers: smashing eggs. The server's activity is open for a week from the day's midnight (server
// time) and sent on entering (its static info 20015, then the eggs 20009, which shows the function row the client locks);
// its six normal and six better eggs, their hammer costs (Travel Scrolls), rewards and points are the constants below. A
// smash of one unbroken egg takes its hammers, breaks it, gives one of its kind's rewards at random and adds its points;
// once all six are broken they come back whole. The log lists what the role's smashes gave.
using System;
using System.Collections.Generic;
using message;

namespace GameServer
{
    public partial class GameSession
    {
        const int SmashEggHammer = 30100002;
        const int SmashEggPoints = 10;
        /// <summary>The normal eggs' kinds by place (1 a normal egg, 2 a golden one), their hammers by kind; the rewards' items.</summary>
        static readonly int[] SmashEggKinds = { 1, 1, 2, 1, 1, 2 };
        static readonly int[] SmashEggCosts = { 0, 1, 2 };
        const string SmashEggRewards = "30100001,30100002";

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
            info.smashAllEggConsumeList = new ItemInfo { itemModelId = SmashEggHammer, itemNum = 6 };
            info.betterConsume = new ItemInfo { itemModelId = SmashEggHammer, itemNum = 12 };
            info.updateConsumeList = new ItemInfo { itemModelId = SmashEggHammer, itemNum = 1 };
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
            ret.logList.AddRange(Role.SmashEggLog);
            for (int i = 0; i < SmashEggKinds.Length; i++)
            {
                ret.eggList.Add(SmashEgg(i));
                ret.betterEggList.Add(new SmashEggInfo { index = i + 1, type = 2 });
            }
            Send(20009, ret);
        }

        SmashEggInfo SmashEgg(int place)
        {
            return new SmashEggInfo { index = place + 1, type = SmashEggKinds[place], state = Role.SmashEggsBroken[place] ? 1 : 0 };
        }

        /// <summary>Smash type 1: the egg of the index (from 1), unbroken, for its hammers.</summary>
        void OnSmashEgg(CSmashEggMsg20013 msg)
        {
            int place = msg.index - 1;
            if (msg.type != 1 || place < 0 || place >= SmashEggKinds.Length || Role.SmashEggsBroken[place]
                || !TakeItems(new List<int[]> { new[] { SmashEggHammer, SmashEggCosts[SmashEggKinds[place]] } }))
            {
                return;
            }
            Role.SmashEggsBroken[place] = true;
            Role.SmashEggPoints += SmashEggPoints;
            string[] rewards = SmashEggRewards.Split(',');
            int reward = int.Parse(rewards[Random.Shared.Next(rewards.Length)]);
            GiveItem(reward, 1);
            Role.SmashEggLog.Add(Role.Info.roleName + " got " + Tables.Row("txtdata", Tables.Int(Tables.Row("itembase", reward), "name_id"))["txt"]);
            var ret = new SUpdateEggInfoMsg20011 { type = 1, pointNum = Role.SmashEggPoints };
            ret.eggList.Add(SmashEgg(place));
            ret.reward.Add(new ItemInfo { itemModelId = reward, itemNum = 1 });
            Send(20011, ret);
            if (Array.TrueForAll(Role.SmashEggsBroken, broken => broken))
            {
                Array.Clear(Role.SmashEggsBroken);
                OnGetSmashEggAllInfo(null);
            }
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
