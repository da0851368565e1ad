// Stand-in of the game's servers: the instruments (sacrifice_instrument, sacrifice_instrument_up): the role's
// instruments on entering, and raising one with the items its level costs.
using System.Collections.Generic;
using message;

namespace GameServer
{
    public partial class GameSession
    {
        /// <summary>The instrument's level (a row of sacrifice_instrument_up); a new role's is the first row of it.</summary>
        int FaQiLevel(int instrument)
        {
            int level;
            if (!Role.FaQiLevels.TryGetValue(instrument, out level))
            {
                level = int.MaxValue;
                foreach (Dictionary<string, string> row in Tables.Rows("sacrifice_instrument_up"))
                {
                    if (Tables.Int(row, "sacrifice_instrument_id") == instrument && Tables.Int(row, "id") < level)
                    {
                        level = Tables.Int(row, "id");
                    }
                }
                Role.FaQiLevels[instrument] = level;
            }
            return level;
        }

        /// <summary>The role's instruments, which the instrument window lists when it opens (the client never asks).</summary>
        void EnteredFaQi()
        {
            var ret = new SSacrificeInstrumentInfoMsg2637();
            foreach (Dictionary<string, string> row in Tables.Rows("sacrifice_instrument"))
            {
                var info = new SacrificeInfo();
                info.sacrificeId = Tables.Int(row, "id");
                info.levelVaue = FaQiLevel(info.sacrificeId);
                // Its properties: those of each of its levels reached (levelup_prop, "property:value"), as the client adds
                // them up on each rise.
                var props = new Dictionary<int, int>();
                foreach (Dictionary<string, string> level in Tables.Rows("sacrifice_instrument_up"))
                {
                    if (Tables.Int(level, "sacrifice_instrument_id") == info.sacrificeId
                        && Tables.Int(level, "id") <= info.levelVaue)
                    {
                        foreach (int[] prop in Tables.Costs(level["levelup_prop"]))
                        {
                            props[prop[0]] = (props.ContainsKey(prop[0]) ? props[prop[0]] : 0) + prop[1];
                        }
                    }
                }
                foreach (KeyValuePair<int, int> prop in props)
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
                ? Tables.Row("sacrifice_instrument_up", FaQiLevel(msg.sacrificeId)) : null;
            Dictionary<string, string> next = level != null ? Tables.Row("sacrifice_instrument_up", Tables.Int(level, "id") + 1) : null;
            List<int[]> costs = level != null ? Tables.Costs(level["levelup_cost"]) : new List<int[]>();
            ret.result = next != null && Tables.Int(next, "sacrifice_instrument_id") == msg.sacrificeId
                && TakeItems(costs);
            if (ret.result)
            {
                Role.FaQiLevels[msg.sacrificeId] = Tables.Int(next, "id");
            }
            ret.newLevel = FaQiLevel(msg.sacrificeId);
            Send(2639, ret);
        }
    }
}
