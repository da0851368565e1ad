// Stand-in of the game's servers: the role's instruments (the banners of sacrifice_instrument): each one's level, a row id
// of sacrifice_instrument_up, the properties of the levels it reached, and its skills' levels.
using System.Collections.Generic;

namespace GameServer
{
    public partial class RoleState
    {
        public readonly Dictionary<int, int> FaQiLevels = new Dictionary<int, int>();
        /// <summary>The levels of the instruments' skills by instrument and skill (none: level 0).</summary>
        public readonly Dictionary<(int, int), int> FaQiSkillLevels = new Dictionary<(int, int), int>();

        public int FaQiSkillLevel(int instrument, int skill)
        {
            int level;
            return FaQiSkillLevels.TryGetValue((instrument, skill), out level) ? level : 0;
        }

        /// <summary>The instrument's level (a row of sacrifice_instrument_up); a new role's is the first row of it.</summary>
        public int FaQiLevel(int instrument)
        {
            int level;
            if (!FaQiLevels.TryGetValue(instrument, out level))
            {
                level = int.MaxValue;
                foreach (Dictionary<string, string> row in Tables.Rows("sacrifice_instrument_up"))
                {
                    if (Tables.Int(row, "sacrifice_instrument_id") == instrument && Tables.Int(row, "id") < level)
                    {
                        level = Tables.Int(row, "id");
                    }
                }
                FaQiLevels[instrument] = level;
            }
            return level;
        }

        /// <summary>
        /// The instrument's properties: those of each of its levels reached (levelup_prop, "property:value"), as the client
        /// adds them up on each rise.
        /// </summary>
        public Dictionary<int, int> FaQiProps(int instrument)
        {
            var props = new Dictionary<int, int>();
            foreach (Dictionary<string, string> level in Tables.Rows("sacrifice_instrument_up"))
            {
                if (Tables.Int(level, "sacrifice_instrument_id") == instrument && Tables.Int(level, "id") <= FaQiLevel(instrument))
                {
                    foreach (int[] prop in Tables.Costs(level["levelup_prop"]))
                    {
                        props[prop[0]] = (props.ContainsKey(prop[0]) ? props[prop[0]] : 0) + prop[1];
                    }
                }
            }
            return props;
        }
    }
}
