// Stand-in of the game's servers: the role's personal dungeons: its score in each tier (personaldungeon_grade row), the
// tiers whose first-clear reward it has taken and the tiers it opened with cave keys.
using System.Collections.Generic;

namespace GameServer
{
    public partial class RoleState
    {
        public readonly Dictionary<int, int> PersonalDungeonScores = new Dictionary<int, int>();
        public readonly HashSet<int> PersonalDungeonFirstRewards = new HashSet<int>();
        public readonly HashSet<int> PersonalDungeonOpened = new HashSet<int>();
    }
}
