// Stand-in of the game's servers: the treasures of the antiques frame's treasure maps tab. Each collection_type row is a
// treasure, sent on entering the world (STreasureList2480) at the role's level of it (0 until activated); an activation
// (CActivatedTreasure2481) takes the row's activation items and makes it level 1 (SCommonTreasure2482); else refused.
using System.Collections.Generic;
using message;

namespace GameServer
{
    public partial class GameSession
    {
        void EnteredBuriedTreasure()
        {
            var ret = new STreasureList2480();
            foreach (Dictionary<string, string> row in Tables.Rows("collection_type"))
            {
                ret.treasureInformation.Add(Treasure(Tables.Int(row, "id")));
            }
            Send(2480, ret);
        }

        /// <summary>The role's treasure of that id: unlocked, activated once it has a level.</summary>
        TreasureInformation Treasure(int id)
        {
            int level;
            bool activated = Role.TreasureLevels.TryGetValue(id, out level);
            return new TreasureInformation { treasureId = id, currLevel = level, isUnlock = true, isActivation = activated };
        }

        void OnActivatedTreasure(CActivatedTreasure2481 msg)
        {
            Dictionary<string, string> row = Tables.Row("collection_type", msg.treasureId);
            if (row == null || Role.TreasureLevels.ContainsKey(msg.treasureId) || !TakeItems(Tables.Costs(row["activation"])))
            {
                return;
            }
            Role.TreasureLevels[msg.treasureId] = 1;
            Send(2482, new SCommonTreasure2482 { treasureInformation = Treasure(msg.treasureId) });
        }
    }
}
