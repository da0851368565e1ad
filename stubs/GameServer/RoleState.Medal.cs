// Stand-in of the game's servers: the role's medals and union badges (itembase ids) that its chests gave.
using System.Collections.Generic;

namespace GameServer
{
    public partial class RoleState
    {
        public readonly List<int> Medals = new List<int>();
        public readonly List<int> UnionMedals = new List<int>();
    }
}
