// Stand-in of the game's servers: the national treasures the role has unlocked (treasure_basics ids), each with its level,
// grade, inlaid stones and chart.
using System.Collections.Generic;
using message;

namespace GameServer
{
    public partial class RoleState
    {
        public readonly List<Treasure> NationalTreasures = new List<Treasure>();
    }
}
