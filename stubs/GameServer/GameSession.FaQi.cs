// Stand-in of the game's servers: the instruments (sacrifice_instrument, sacrifice_instrument_up): the role's
// instruments on entering, and raising one with the items its level costs.
using System.Collections.Generic;
using message;

namespace GameServer
{
    public partial class GameSession
    {
        /// <summary>The role's instruments, which the instrument window lists when it opens (the client never asks).</summary>
        void EnteredFaQi()
        {
            var ret = new SSacrificeInstrumentInfoMsg2637();
            foreach (Dictionary<string, string> row in Tables.Rows("sacrifice_instrument"))
            {
                var info = new SacrificeInfo();
                info.sacrificeId = Tables.Int(row, "id");
                info.levelVaue = Role.FaQiLevel(info.sacrificeId);
                foreach (KeyValuePair<int, int> prop in Role.FaQiProps(info.sacrificeId))
                {
                    info.sacrificeProps.Add(new SacrificeProp { SacrificePropId = prop.Key, propValue = prop.Value });
                }
                ret.sacrificeInfos.Add(info);
            }
            Send(2637, ret);
        }

        /// <summary>
        /// Raising an instrument: the items of its level's levelup_cost leave the bag and it takes the next row of the
        /// same instrument. Past its last row, or without the items, nothing changes.
        /// </summary>
        void OnStrengthenSacrifice(CStrengthenSacrificeMsg2638 msg)
        {
            var ret = new SStrengthenSacrificeResultMsg2639();
            ret.sacrificeId = msg.sacrificeId;
            Dictionary<string, string> level = Tables.Row("sacrifice_instrument", msg.sacrificeId) != null
                ? Tables.Row("sacrifice_instrument_up", Role.FaQiLevel(msg.sacrificeId)) : null;
            Dictionary<string, string> next = level != null ? Tables.Row("sacrifice_instrument_up", Tables.Int(level, "id") + 1) : null;
            List<int[]> costs = level != null ? Tables.Costs(level["levelup_cost"]) : new List<int[]>();
            ret.result = next != null && Tables.Int(next, "sacrifice_instrument_id") == msg.sacrificeId
                && TakeItems(costs);
            if (ret.result)
            {
                Role.FaQiLevels[msg.sacrificeId] = Tables.Int(next, "id");
            }
            ret.newLevel = Role.FaQiLevel(msg.sacrificeId);
            Send(2639, ret);
        }
    }
}
