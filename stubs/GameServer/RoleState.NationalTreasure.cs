// Stand-in of the game's servers: the national treasures the role has unlocked (treasure_basics ids).
using System.Collections.Generic;

namespace GameServer
{
    public partial class RoleState
    {
        public readonly List<int> NationalTreasures = new List<int>();
    }
}
