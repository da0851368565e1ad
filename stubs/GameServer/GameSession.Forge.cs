// Stand-in of the game's servers: strengthening the slot of a worn equipment, answered from the role's state and the
// game's strengthen table (equip_strengthen: the materials of each level, "itemId:count,…").
using System.Collections.Generic;
using message;

namespace GameServer
{
    public partial class GameSession
    {
        /// <summary>The slot's next level, when an equipment is worn there and the bag holds the level's materials (taken).</summary>
        void OnStrengthenEquipPos(CStrengthenEquipPosMsg727 msg)
        {
            var ret = new SStrengthenEquipPosResultMsg728();
            ret.pos = msg.pos;
            int index = msg.pos - 1;
            bool worn = index >= 0 && index < Role.StrengthenLevels.Length && Role.Equips.Exists(e => e.postion == msg.pos);
            Dictionary<string, string> row = worn ? Tables.Row("equip_strengthen", Role.StrengthenLevels[index] + 1) : null;
            string cost;
            List<int[]> costs = row != null && row.TryGetValue("cost", out cost) ? Tables.Costs(cost) : new List<int[]>();
            int held;
            ret.result = row != null && costs.TrueForAll(c => Role.Items.TryGetValue(c[0], out held) && held >= c[1]);
            if (ret.result)
            {
                Role.LastMaterials.Clear();
                foreach (int[] c in costs)
                {
                    TakeItem(c[0], c[1]);
                    Role.LastMaterials.Add(c[0]);
                }
                Role.StrengthenLevels[index]++;
            }
            ret.newLevel = worn ? Role.StrengthenLevels[index] : 0;
            Send(728, ret);
        }

        /// <summary>The materials of the role's last strengthening.</summary>
        void OnLastUpgradeItems(CRequestLastUpgradeItemsMsg181 msg)
        {
            var ret = new SLastUpgradeItemsListMsg182();
            ret.itemId.AddRange(Role.LastMaterials);
            Send(182, ret);
        }
    }
}
