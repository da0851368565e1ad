// Stand-in of the game's servers: the role's peak points (GameSession.PeakPoint.cs).
using System.Collections.Generic;

namespace GameServer
{
    public partial class RoleState
    {
        /// <summary>The peak points the role placed, by property; whether it has reset them once (its free reset taken).</summary>
        public readonly Dictionary<int, int> PeakPoints = new Dictionary<int, int>();
        public bool PeakPointsReset;

        int Career
        {
            get { return Tables.Int(Tables.Row("rolebase", Info.careerId), "career"); }
        }

        /// <summary>
        /// The points the role's peak levels give, by property: each level's playerpeaklevel row, its career's column (the
        /// client's GetPropAddByCareer: peakattribute1 for career 0).
        /// </summary>
        public Dictionary<int, int> PeakPointsGiven()
        {
            var given = new Dictionary<int, int>();
            Dictionary<string, string> row;
            for (int level = 1; level <= Info.peakLevel && (row = Tables.Row("playerpeaklevel", 28000000 + level)) != null; level++)
            {
                foreach (int[] pair in Tables.Costs(row["peakattribute" + (Career + 1)]))
                {
                    given[pair[0]] = (given.ContainsKey(pair[0]) ? given[pair[0]] : 0) + pair[1];
                }
            }
            return given;
        }

        public int PeakPointsLeft()
        {
            int left = 0;
            foreach (int points in PeakPointsGiven().Values)
            {
                left += points;
            }
            foreach (int points in PeakPoints.Values)
            {
                left -= points;
            }
            return left;
        }

        /// <summary>What the points placed give, by property: each point property_sec's values for the property and the career.</summary>
        public Dictionary<int, int> PeakPointProps()
        {
            var props = new Dictionary<int, int>();
            foreach (KeyValuePair<int, int> placed in PeakPoints)
            {
                foreach (int[] pair in Tables.Costs(Tables.Row("property_sec", placed.Key)["career_" + Career + "_sec"]))
                {
                    props[pair[0]] = (props.ContainsKey(pair[0]) ? props[pair[0]] : 0) + pair[1] * placed.Value;
                }
            }
            return props;
        }
    }
}
