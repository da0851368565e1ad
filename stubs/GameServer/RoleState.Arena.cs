// Stand-in of the game's servers: what the fights between roles keep of a role: the fight it is in, and its record of
// each mode (fights, wins, points, a ladder's fights).
using System.Collections.Generic;

namespace GameServer
{
    public partial class RoleState
    {
        /// <summary>The fight the role is in; null outside one.</summary>
        public Arena.Fight Fight;

        public class FightRecord
        {
            public int Fights;
            public int Wins;
            public int Points;
            /// <summary>The ladder fights' records, the oldest first.</summary>
            public readonly List<message.LadderHistoryInfo> History = new List<message.LadderHistoryInfo>();
        }

        /// <summary>The role's record of each mode of fight.</summary>
        public readonly Dictionary<int, FightRecord> Records = new Dictionary<int, FightRecord>();
        /// <summary>The ladder grades (laddersmall ids) whose reward the role took.</summary>
        public readonly List<int> LadderRewards = new List<int>();
        /// <summary>The camp battle's goals (ladderscore ids) whose reward the role took.</summary>
        public readonly List<int> LadderCampRewards = new List<int>();
        /// <summary>The week (GameSession.CampWeekPoints' number) of CampWeekPoints, the camp points the role won in it.</summary>
        public int CampWeek;
        public int CampWeekPoints;
        /// <summary>The day (Today's number) the role took the 5v5's day box, 0 for none.</summary>
        public int Ladder5v5BoxOn;

        public FightRecord Record(int mode)
        {
            FightRecord record;
            if (!Records.TryGetValue(mode, out record))
            {
                Records[mode] = record = new FightRecord();
            }
            return record;
        }
    }
}
