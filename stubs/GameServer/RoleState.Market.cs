// Stand-in of the game's servers: the black market's listings that a role keeps among its favorites.
using System.Collections.Generic;

namespace GameServer
{
    public partial class RoleState
    {
        /// <summary>The ids of the listings the role added to its favorites (other sessions read it under a lock on it).</summary>
        public readonly List<string> MarketFavorites = new List<string>();
    }
}
