// Stand-in of the game's servers: an equipment's breakthrough, its devouring of other equipment, answered from the
// role's equipment and the game's equipment table (equipbase devour: the experience an equipment gives; breakthrough:
// the experience of each breakthrough level, "exp,…"; break_devour: what it gives from level 1; break_material: what a
// breakthrough takes).
using System.Collections.Generic;
using message;

namespace GameServer
{
    public partial class GameSession
    {
        /// <summary>
        /// The equipment devours the role's other equipment asked for (in the bag; 123 each) and gains their experience
        /// (devour at level 0, else break_devour of the level below), up to its level's breakthrough; 2226 with its
        /// experience. An equipment not the role's, or none devoured, gets result 0.
        /// </summary>
        void OnDevourEquips(CEquipDevourMsg2225 msg)
        {
            var ret = new SEquipDevourResultMsg2226();
            ret.equipId = msg.equipId;
            EquipItemInfo equip = Role.FindEquip(msg.equipId);
            Dictionary<string, string> row = equip != null ? Tables.Row("equipbase", equip.itemModelId) : null;
            string[] levels = row != null ? row["breakthrough"].Split(',') : new string[0];
            foreach (string eatenId in msg.devourEquipId)
            {
                EquipItemInfo eaten = Role.FindEquip(eatenId);
                if (equip == null || equip.devourLevel >= levels.Length || eaten == null || eaten == equip || eaten.postion > 0)
                {
                    continue;
                }
                Dictionary<string, string> eatenRow = Tables.Row("equipbase", eaten.itemModelId);
                int gain = eaten.devourLevel == 0 ? Tables.Int(eatenRow, "devour") : int.Parse(eatenRow["break_devour"].Split(',')[eaten.devourLevel - 1]);
                equip.devourExp = System.Math.Min(equip.devourExp + gain, int.Parse(levels[equip.devourLevel]));
                TakeEquip(eaten);
                ret.result = 1;
            }
            ret.exp = equip != null ? equip.devourExp : 0;
            Send(2226, ret);
        }

        /// <summary>
        /// The equipment at the level asked for, its experience full (breakthrough), breaks through to the next level for its
        /// break_material of that level ("item:count,…;" a level) from the bag; its experience starts again. Else result 0.
        /// </summary>
        void OnBreakThrough(CEquipBreakThoughMsg2227 msg)
        {
            var ret = new SEquipBreakThoughMsg2228();
            EquipItemInfo equip = Role.FindEquip(msg.equipId);
            Dictionary<string, string> row = equip != null ? Tables.Row("equipbase", equip.itemModelId) : null;
            string[] levels = row != null ? row["breakthrough"].Split(',') : new string[0];
            string[] materials = row != null ? row["break_material"].Split(';') : new string[0];
            if (equip != null && equip.devourLevel == msg.devourLevel && equip.devourLevel < levels.Length && equip.devourLevel < materials.Length
                && equip.devourExp >= int.Parse(levels[equip.devourLevel]) && TakeItems(Tables.Costs(materials[equip.devourLevel])))
            {
                equip.devourLevel++;
                equip.devourExp = 0;
                ret.result = 1;
                ret.model = new EquipDevourModel { equipId = equip.equipId, level = equip.devourLevel, exp = equip.devourExp, battlepower = equip.GSValue };
                ret.model.prop.AddRange(equip.propInfo);
            }
            Send(2228, ret);
        }
    }
}
