// Stand-in of the game's servers: the role's feng shui level and experience (SUpdateFengShuiLevelExpMsg1384), sent on
// entering the world, and the one-key exploring and digging (COneKeyExploreMsg2032, type 1 exploring, 2 digging ->
// SOneKeyExploreResultMsg2033). A run on a map takes one of the chosen item (a compass of gameconfig's sweep_item_explore
// or sweep_item_treasure whose world_limited holds the map), the run's coins (sweep_explore_use, sweep_treasure_use) and
// stamina (the map's physical_cost, gameconfig's wabao_tili), and gives the drop of one of the map's exploration places
// (Explore) drawn at random; the role's feng shui level must reach the map's fjdx_fengshui or wb_fengshui, and its runs of
// the day the count of its VIP level (sweep_explore_num, sweep_treasure_num). The day's runs are sent on entering
// (SOneKeySweepMsg2043); a refused run answers result false.
using System;
using System.Collections.Generic;
using message;

namespace GameServer
{
    public partial class GameSession
    {
        void EnteredFengShui()
        {
            var level = new SUpdateFengShuiLevelExpMsg1384();
            level.exp = Role.FengShuiExp;
            level.level = Role.FengShuiLevel;
            Send(1384, level);
            var sweeps = new SOneKeySweepMsg2043();
            sweeps.exploreNum = OneKeyRunsToday(1);
            sweeps.treasureNum = OneKeyRunsToday(2);
            Send(2043, sweeps);
        }

        int OneKeyRunsToday(int type)
        {
            int runs;
            return Role.OneKeyDay == Today() && Role.OneKeyRuns.TryGetValue(type, out runs) ? runs : 0;
        }

        /// <summary>The count of the VIP level in a gameconfig cell of "vip:count" pairs.</summary>
        static int CountOfVip(string cell, int vip)
        {
            int[] pair = Tables.Costs(cell).Find(p => p[0] == vip);
            return pair != null ? pair[1] : 0;
        }

        void OnOneKeyExplore(COneKeyExploreMsg2032 msg)
        {
            if (Role == null)
            {
                return;
            }
            bool explore = msg.type == 1;
            Dictionary<string, string> config = Tables.Rows("gameconfig")[0];
            Dictionary<string, string> world = Tables.Row("world", msg.wordId);
            Dictionary<string, string> item = Tables.Row("itembase", msg.itemId);
            string cell;
            int[] use = Tables.Costs(config[explore ? "sweep_explore_use" : "sweep_treasure_use"])[0];
            int stamina = explore ? Tables.Int(world, "physical_cost") : Tables.Int(config, "wabao_tili");
            List<ExplorePoint> places = ExplorePointsOf(msg.wordId);
            var ret = new SOneKeyExploreResultMsg2033();
            ret.type = msg.type;
            ret.wordId = msg.wordId;
            ret.result = world != null && item != null && (msg.type == 1 || msg.type == 2) && places.Count > 0
                && Array.IndexOf(config[explore ? "sweep_item_explore" : "sweep_item_treasure"].Split(','), msg.itemId.ToString()) >= 0
                && item.TryGetValue("world_limited", out cell) && Array.Exists(cell.Split(','), w => w == "-1" || w == msg.wordId.ToString())
                && Role.Count(msg.itemId) > 0 && Role.Coin(CoinTypeOf(use[0])) >= use[1] && Role.Coin(Physical) >= stamina
                && Role.FengShuiLevel >= Tables.Int(world, explore ? "fjdx_fengshui" : "wb_fengshui")
                && OneKeyRunsToday(msg.type) < CountOfVip(config[explore ? "sweep_explore_num" : "sweep_treasure_num"], VipLevel());
            if (ret.result)
            {
                TakeItem(msg.itemId, 1);
                AddCoin(CoinTypeOf(use[0]), -use[1]);
                AddCoin(Physical, -stamina);
                if (Role.OneKeyDay != Today())
                {
                    Role.OneKeyDay = Today();
                    Role.OneKeyRuns.Clear();
                }
                Role.OneKeyRuns[msg.type] = OneKeyRunsToday(msg.type) + 1;
                ExplorePoint place = places[m_random.Next(places.Count)];
                foreach (string drop in Tables.Row("worldexplore_event", place.EventId)["show_drop"].Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries))
                {
                    GiveItem(int.Parse(drop), 1);
                    ret.rewards.Add(new ItemInfo { itemModelId = int.Parse(drop), itemNum = 1 });
                }
            }
            ret.todayNum = OneKeyRunsToday(msg.type);
            Send(2033, ret);
        }
    }
}
