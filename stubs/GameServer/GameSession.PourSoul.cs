// Stand-in of the game's servers: the forging frame's pour soul tab. Each of the ten equipment places the tab lists has a
// soul level (sent with the places' levels, 729); the tab's button raises it (1622 -> 121, 1623) for the cost of its
// spiritual_equipment_attributes row (85000000 + the place's part id × 1000 + level: the code's places all have part id
// 0) while the next level has a row. Below that, each place's stars (sent with them, 729: six steps a star) rise first
// (1573 -> 121, 189, 1574) for their step's cost of spiritual_equipment_affixes' row 0 (zhuling_consume_currency and
// _material1-3, one entry a step), up to gameconfig's soul_attri_diamonds_limit steps, where the soul opens.
using System.Collections.Generic;
using message;

namespace GameServer
{
    public partial class GameSession
    {
        /// <summary>The places the pour soul tab lists (CLogicItem's ten).</summary>
        const int PourSoulPlaces = 10;

        /// <summary>
        /// A place's soul raised: its level's row's soul_lvlup_consume and soul_lvlup_consume_currency leave the bag and it
        /// is a level higher. A place out of the ten, one at its last level (no row after it), or too few items is refused:
        /// nothing answers (the answer has no result).
        /// </summary>
        void OnPourSoul(CReqLevelUpEquipSoulMsg1622 msg)
        {
            int level;
            Role.EquipSouls.TryGetValue(msg.pos, out level);
            Dictionary<string, string> row = Tables.Row("spiritual_equipment_attributes", 85000000 + level);
            if (msg.pos < 1 || msg.pos > PourSoulPlaces || row == null || Tables.Row("spiritual_equipment_attributes", 85000000 + level + 1) == null)
            {
                return;
            }
            List<int[]> costs = Tables.Costs(Cell(row, "soul_lvlup_consume"));
            costs.AddRange(Tables.Costs(Cell(row, "soul_lvlup_consume_currency")));
            if (!TakeItems(costs))
            {
                return;
            }
            Role.EquipSouls[msg.pos] = level + 1;
            Send(1623, new SRspLevelUpEquipSoulResultMsg1623 { pos = msg.pos });
        }

        /// <summary>
        /// A place's stars raised one step below the soul's limit (gameconfig's soul_attri_diamonds_limit): the step's entry of
        /// each cost column of spiritual_equipment_affixes' row 0 is taken (the coins among them from the coins) and the step
        /// is sent (1574). Past the limit, a place out of the ten, or too few items: nothing answers.
        /// </summary>
        void OnSpiritualEquipStarUp(CSpiritualEquipStarUpMsg1573 msg)
        {
            int step;
            Role.EquipStars.TryGetValue(msg.pos, out step);
            if (msg.pos < 1 || msg.pos > PourSoulPlaces || step >= Tables.Int(Tables.Rows("gameconfig")[0], "soul_attri_diamonds_limit"))
            {
                return;
            }
            Dictionary<string, string> row = Tables.Row("spiritual_equipment_affixes", 0);
            var costs = new List<string>();
            foreach (string column in new[] { "zhuling_consume_currency", "zhuling_consume_material1", "zhuling_consume_material2", "zhuling_consume_material3" })
            {
                string[] entries = Cell(row, column).Split(new[] { ',' }, System.StringSplitOptions.RemoveEmptyEntries);
                if (entries.Length > step)
                {
                    costs.Add(entries[step]);
                }
            }
            if (!TakeCosts(string.Join(",", costs)))
            {
                return;
            }
            Role.EquipStars[msg.pos] = step + 1;
            Send(1574, new SSpiritualEquipStarUpResultMsg1574 { starLevel = new PosLevel { pos = msg.pos, level = step + 1 } });
        }
    }
}
