// Stand-in of the game's servers: the national treasures. The role's unlocked treasures are sent as it enters the world
// (STreasureListMsg1700); an unlock (CUnlockTreasureMsg1701 -> SUnlockTreasureResultMsg1702) takes the items of the
// treasure's unlocking_condition (treasure_basics) from the bag and gives the treasure at level and grade 0. Training,
// inlays and charts are not served.
using System.Collections.Generic;
using message;

namespace GameServer
{
    public partial class GameSession
    {
        void EnteredNationalTreasure()
        {
            var ret = new STreasureListMsg1700();
            foreach (int id in Role.NationalTreasures)
            {
                ret.treasures.Add(NewTreasure(id));
            }
            Send(1700, ret);
        }

        void OnUnlockTreasure(CUnlockTreasureMsg1701 msg)
        {
            if (Role == null)
            {
                return;
            }
            Dictionary<string, string> row = Tables.Row("treasure_basics", msg.treasureId);
            List<int[]> costs = row != null ? Tables.Costs(row["unlocking_condition"]) : null;
            var ret = new SUnlockTreasureResultMsg1702();
            ret.treasureId = msg.treasureId;
            ret.result = costs != null && !Role.NationalTreasures.Contains(msg.treasureId)
                && costs.TrueForAll(cost => Role.Count(cost[0]) >= cost[1]);
            if (ret.result)
            {
                foreach (int[] cost in costs)
                {
                    TakeItem(cost[0], cost[1]);
                }
                Role.NationalTreasures.Add(msg.treasureId);
                ret.treasureInfo = NewTreasure(msg.treasureId);
            }
            Send(1702, ret);
        }

        static Treasure NewTreasure(int id)
        {
            var treasure = new Treasure();
            treasure.id = id;
            treasure.chartInfo = new ChartInfo();
            return treasure;
        }
    }
}
