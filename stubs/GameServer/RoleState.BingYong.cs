// Stand-in of the game's servers: what it keeps of a role's mercenaries (by_basics).
using System.Collections.Generic;

namespace GameServer
{
    public partial class RoleState
    {
        /// <summary>Each mercenary raised (by_basics id) with its level (a by_strengthen id).</summary>
        public readonly Dictionary<int, int> BingYongLevels = new Dictionary<int, int>();
    }
}
