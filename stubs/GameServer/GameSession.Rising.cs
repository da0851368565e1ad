// Stand-in of the game's servers: one level-up along a table of levels (mountbase_level, footmark_level,
// star_watching_level, pulsebase_level), which the mount, footmark, star and sixteen-word windows share.
using System.Collections.Generic;

namespace GameServer
{
    public partial class GameSession
    {
        /// <summary>
        /// The items of the level's levelup_cost ("item:count,…") leave the bag and its get_exp is added; at need_exp the
        /// next level row is reached. Without the items, or past the last row, nothing changes and the result is false.
        /// </summary>
        bool Rise(string table, ref int level, ref int exp)
        {
            Dictionary<string, string> row = Tables.Row(table, level);
            List<int[]> costs = row != null ? Tables.Costs(row["levelup_cost"]) : new List<int[]>();
            if (row == null || Tables.Row(table, level + 1) == null || !TakeItems(costs))
            {
                return false;
            }
            exp += Tables.Int(row, "get_exp");
            if (exp >= Tables.Int(row, "need_exp"))
            {
                exp -= Tables.Int(row, "need_exp");
                level++;
            }
            return true;
        }
    }
}
