// Stand-in of the game's servers: the dungeon (a worldcopy row) the role is in, 0 for none; the dungeons it passed, when
// each box it took opens again (ms), and the first clear rewards it took.
using System.Collections.Generic;

namespace GameServer
{
    public partial class RoleState
    {
        public int InstanceId;
        /// <summary>When the role entered the dungeon it is in.</summary>
        public System.DateTime DungeonEnteredAt;
        public readonly HashSet<int> DungeonsPassed = new HashSet<int>();
        public readonly Dictionary<int, long> DungeonBoxes = new Dictionary<int, long>();
        public readonly HashSet<int> DungeonFirstTaken = new HashSet<int>();
    }
}
