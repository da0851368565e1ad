// Stand-in of the game's servers: the fashions the role activated (rows of fashionbase) and the one it wears (0: none).
using System.Collections.Generic;

namespace GameServer
{
    public partial class RoleState
    {
        public readonly HashSet<int> Fashions = new HashSet<int>();
        public int WornFashion;
    }
}
