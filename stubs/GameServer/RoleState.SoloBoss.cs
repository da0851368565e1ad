// Stand-in of the game's servers: the role's solo bosses (personal_boss rows): the challenges it has left and the bosses
// it has killed.
using System.Collections.Generic;

namespace GameServer
{
    public partial class RoleState
    {
        /// <summary>The solo boss challenges left; a new role has gameconfig's personal_boss_num.</summary>
        public int SoloBossCount = -1;
        public readonly HashSet<int> SoloBossesKilled = new HashSet<int>();
    }
}
