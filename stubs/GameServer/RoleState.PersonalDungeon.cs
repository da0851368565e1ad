// Stand-in of the game's servers: the role's personal dungeons: its score in each tier (personaldungeon_grade row) and the
// tiers whose first-clear reward it has taken.
using System.Collections.Generic;

namespace GameServer
{
    public partial class RoleState
    {
        public readonly Dictionary<int, int> PersonalDungeonScores = new Dictionary<int, int>();
        public readonly HashSet<int> PersonalDungeonFirstRewards = new HashSet<int>();
    }
}
