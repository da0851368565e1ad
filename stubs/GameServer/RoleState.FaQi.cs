// Stand-in of the game's servers: the role's instruments (the banners of sacrifice_instrument): each one's level, a row id
// of sacrifice_instrument_up.
using System.Collections.Generic;

namespace GameServer
{
    public partial class RoleState
    {
        public readonly Dictionary<int, int> FaQiLevels = new Dictionary<int, int>();
    }
}
