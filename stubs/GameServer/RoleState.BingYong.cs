// Stand-in of the game's servers: what it keeps of a role's mercenaries (by_basics).
using System.Collections.Generic;

namespace GameServer
{
    public partial class RoleState
    {
        /// <summary>Each mercenary raised (by_basics id) with its level (a by_strengthen id).</summary>
        public readonly Dictionary<int, int> BingYongLevels = new Dictionary<int, int>();
        /// <summary>Each mercenary's equipment worn (by_basics id to by_equipment ids).</summary>
        public readonly Dictionary<int, List<int>> BingYongEquips = new Dictionary<int, List<int>>();
        /// <summary>The mercenary sent out (a by_basics id); 0 for none.</summary>
        public int BingYongOut;
    }
}
