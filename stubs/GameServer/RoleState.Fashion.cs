// Stand-in of the game's servers: the fashions the role activated (rows of fashionbase).
using System.Collections.Generic;

namespace GameServer
{
    public partial class RoleState
    {
        public readonly HashSet<int> Fashions = new HashSet<int>();
    }
}
