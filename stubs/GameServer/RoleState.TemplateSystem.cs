// Stand-in of the game's servers: the role's template systems.
using System.Collections.Generic;

namespace GameServer
{
    public partial class RoleState
    {
        /// <summary>The level of each strengthen module (temp_strengthen's id) the role raised.</summary>
        public readonly Dictionary<int, int> TemplateLevels = new Dictionary<int, int>();
    }
}
