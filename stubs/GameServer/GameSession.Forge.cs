// Stand-in of the game's servers: strengthening the slot of a worn equipment, or each one (one-key), answered from the
// role's state and the game's strengthen table (equip_strengthen: the materials of each level, "itemId:count,…").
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
            ret.result = StrengthenSlot(msg.pos);
            ret.newLevel = Worn(msg.pos) ? Role.StrengthenLevels[msg.pos - 1] : 0;
            Send(728, ret);
        }

        /// <summary>One-key strengthening: each slot of a worn equipment, in order, a level up where the bag holds its materials.</summary>
        void OnOneKeyStrengthen(CEquipAutoStrengthPartMsg2443 msg)
        {
            var ret = new SEquipAutoStrengthPartResultMsg2444();
            for (int pos = 1; pos <= Role.StrengthenLevels.Length; pos++)
            {
                if (StrengthenSlot(pos))
                {
                    ret.updatePos.Add(new PosLevel { pos = pos, level = Role.StrengthenLevels[pos - 1] });
                }
            }
            Send(2444, ret);
        }

        /// <summary>Whether an equipment is worn in the slot (1 to the slots' count).</summary>
        bool Worn(int pos)
        {
            return pos >= 1 && pos <= Role.StrengthenLevels.Length && Role.Equips.Exists(e => e.postion == pos);
        }

        bool StrengthenSlot(int pos)
        {
            int index = pos - 1;
            Dictionary<string, string> row = Worn(pos) ? Tables.Row("equip_strengthen", Role.StrengthenLevels[index] + 1) : null;
            string cost;
            List<int[]> costs = row != null && row.TryGetValue("cost", out cost) ? Tables.Costs(cost) : new List<int[]>();
            int held;
            if (row == null || !costs.TrueForAll(c => Role.Items.TryGetValue(c[0], out held) && held >= c[1]))
            {
                return false;
            }
            Role.LastMaterials.Clear();
            foreach (int[] c in costs)
            {
                TakeItem(c[0], c[1]);
                Role.LastMaterials.Add(c[0]);
            }
            Role.StrengthenLevels[index]++;
            return true;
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
