// Stand-in of the game's servers: the drops on the map that are the role's own.
using System.Collections.Generic;

namespace GameServer
{
    public partial class RoleState
    {
        /// <summary>The role's drops by sprite id: the item, and the place's x and y.</summary>
        public readonly Dictionary<int, int[]> Drops = new Dictionary<int, int[]>();
    }
}
