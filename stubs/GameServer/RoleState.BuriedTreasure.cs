// Stand-in of the game's servers: what it keeps of a role's treasures (the antiques frame's treasure maps tab).
using System.Collections.Generic;

namespace GameServer
{
    public partial class RoleState
    {
        /// <summary>Each treasure activated (collection_type id) with its level.</summary>
        public readonly Dictionary<int, int> TreasureLevels = new Dictionary<int, int>();

        /// <summary>Each activated treasure's experience devoured at its level.</summary>
        public readonly Dictionary<int, int> TreasureExps = new Dictionary<int, int>();
    }
}
