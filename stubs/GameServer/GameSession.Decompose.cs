// Stand-in of the game's servers: decomposing equipment, answered from the role's equipment and the game's equipment
// table (equipbase explain_result: what an equipment decomposes into, "itemId:count,…").
using System.Collections.Generic;
using message;

namespace GameServer
{
    public partial class GameSession
    {
        /// <summary>
        /// The role's equipment asked for, in the bag, leaves it (123) and its explain_result goes to the bag (116);
        /// result 1. Worn equipment, or none of the role's, decomposes nothing: result 0.
        /// </summary>
        void OnDecompose(CEquipResolve786 msg)
        {
            var ret = new SEquipResolveResult785();
            foreach (string equipId in msg.equipId)
            {
                EquipItemInfo equip = Role.FindEquip(equipId);
                if (equip == null || equip.postion > 0)
                {
                    continue;
                }
                TakeEquip(equip);
                string result;
                Dictionary<string, string> row = Tables.Row("equipbase", equip.itemModelId);
                if (row != null && row.TryGetValue("explain_result", out result))
                {
                    Tables.Costs(result).ForEach(item => GiveItem(item[0], item[1]));
                }
                ret.result = 1;
            }
            Send(785, ret);
        }

        /// <summary>The equipment leaves the role's bag (123).</summary>
        void TakeEquip(EquipItemInfo equip)
        {
            Role.Equips.Remove(equip);
            var del = new SDelEquipResult123();
            del.itemModelId = equip.itemModelId;
            del.equipId = equip.equipId;
            del.bagType = RoleState.EquipBag;
            Send(123, del);
        }
    }
}
