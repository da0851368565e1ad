// Stand-in of the game's servers: refining an added property of an equipment (CEquipRefiningMsg175), answered from the
// role's state and the game's tables: equipbase (rebuild_color_level: the refining levels of each colour,
// rebuild_cost: each colour's materials "itemId:count,…" with ";" between colours, rebuild_money: each colour's silver)
// and propertyrnd (the property's roll prop1 to prop2, which the levels of a colour share out). The timed refine
// (CSpiritualEquipRebuildMsg1575) rolls an appraised equipment's unlocked added properties again within their roll, for
// gameconfig's refine_consume_item and refine_consume entry of the number locked (1576 with the equipment).
using System;
using System.Collections.Generic;
using message;

namespace GameServer
{
    public partial class GameSession
    {
        /// <summary>The added properties (EEquipItemPropType.Add) are the ones refined.</summary>
        const int AddedProp = 3;

        /// <summary>
        /// The property's next refining level, when the equipment's row has one and the role holds its colour's materials
        /// and silver (taken): its value grows by its roll's share, the equipment is bound and its client gets its new
        /// properties (129); else result 0.
        /// </summary>
        void OnEquipRefining(CEquipRefiningMsg175 msg)
        {
            var ret = new SEquipRefiningResultMsg176();
            ret.equipId = msg.equipId;
            EquipItemInfo equip = Role.FindEquip(msg.equipId);
            EquipItemPropInfo prop = equip == null ? null : equip.propInfo.Find(p => p.propType == AddedProp && p.propId == msg.proKey);
            Dictionary<string, string> row = prop == null ? null : Tables.Row("equipbase", equip.itemModelId);
            Dictionary<string, string> roll = prop == null ? null : Tables.Row("propertyrnd", prop.randId);
            if (row == null || roll == null)
            {
                Send(176, ret);
                return;
            }
            int[] levels = Array.ConvertAll(Cell(row, "rebuild_color_level").Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries), int.Parse);
            int colour = Colour(levels, prop.refiningTimes);
            List<int[]> costs = Tables.Costs(Part(Cell(row, "rebuild_cost"), colour));
            List<int[]> money = Tables.Costs(Part(Cell(row, "rebuild_money"), colour));
            int silver = money.Count > 0 ? money[0][1] : 0;
            if (prop.refiningTimes >= Sum(levels) || Role.Coin(Silver) < silver || !TakeItems(costs))
            {
                Send(176, ret);
                return;
            }
            if (silver > 0)
            {
                AddCoin(Silver, -silver);
            }
            prop.refiningTimes++;
            prop.propValue += (Tables.Int(roll, "prop2") - Tables.Int(roll, "prop1")) / levels[Colour(levels, prop.refiningTimes)];
            equip.isbind = 1;
            SendEquipProps(equip);
            ret.result = 1;
            ret.propList.AddRange(equip.propInfo);
            Send(176, ret);
        }

        /// <summary>
        /// An appraised equipment of quality 4 and up (the timed refine's list) has its added properties not locked (their
        /// places among the added ones) rolled again within their propertyrnd roll, for the costs of the number locked (taken,
        /// the coins among them from the coins); else nothing answers.
        /// </summary>
        void OnSpiritualEquipRebuild(CSpiritualEquipRebuildMsg1575 msg)
        {
            EquipItemInfo equip = Role.FindEquip(msg.equipId);
            List<EquipItemPropInfo> added = equip == null ? null : equip.propInfo.FindAll(p => p.propType == AddedProp);
            if (added == null || equip.authenticateType != 1 || Tables.Int(Tables.Row("itembase", equip.itemModelId), "quality") < 4
                || msg.lockedPropIndexes.Count >= added.Count)
            {
                return;
            }
            Dictionary<string, string> config = Tables.Rows("gameconfig")[0];
            var costs = new List<string>();
            foreach (string column in new[] { "refine_consume_item", "refine_consume" })
            {
                string[] entries = Cell(config, column).Split(new[] { ',', ';' }, StringSplitOptions.RemoveEmptyEntries);
                if (msg.lockedPropIndexes.Count < entries.Length)
                {
                    costs.Add(entries[msg.lockedPropIndexes.Count]);
                }
            }
            if (!TakeCosts(string.Join(",", costs)))
            {
                return;
            }
            for (int i = 0; i < added.Count; i++)
            {
                Dictionary<string, string> roll = Tables.Row("propertyrnd", added[i].randId);
                if (!msg.lockedPropIndexes.Contains(i) && roll != null)
                {
                    added[i].propValue = Random.Shared.Next(Tables.Int(roll, "prop1"), Tables.Int(roll, "prop2") + 1);
                }
            }
            Send(1576, new SSpiritualEquipRebuildResultMsg1576 { equipInfo = equip });
        }

        /// <summary>The equipment's client gets its properties and state (129).</summary>
        void SendEquipProps(EquipItemInfo equip)
        {
            var update = new SAuthenticateEquipProMsg129();
            update.equipId = equip.equipId;
            update.propInfo.AddRange(equip.propInfo);
            update.authenticateType = equip.authenticateType;
            update.GSValue = equip.GSValue;
            update.name = equip.name;
            update.upgradeLevel = equip.upgradeLevel;
            update.isBind = equip.isbind;
            Send(129, update);
        }

        static string Cell(Dictionary<string, string> row, string column)
        {
            string text;
            return row.TryGetValue(column, out text) ? text : "";
        }

        /// <summary>The part of a cell of one part a colour (";" between them); the last part past their end.</summary>
        static string Part(string cell, int colour)
        {
            string[] parts = cell.Split(';');
            return parts[Math.Min(colour, parts.Length - 1)];
        }

        /// <summary>The colour a refining level is in: the levels of each colour counted off in turn (the last past their end).</summary>
        static int Colour(int[] levels, int level)
        {
            int colour = 0;
            for (int i = 0; i < levels.Length; i++)
            {
                colour = i;
                if (level < levels[i])
                {
                    break;
                }
                level -= levels[i];
            }
            return colour;
        }

        static int Sum(int[] levels)
        {
            int sum = 0;
            foreach (int level in levels)
            {
                sum += level;
            }
            return sum;
        }
    }
}
