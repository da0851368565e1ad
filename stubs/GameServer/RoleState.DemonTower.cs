// Stand-in of the game's servers: the demon tower's floors the role has been on.
using System.Collections.Generic;

namespace GameServer
{
    public partial class RoleState
    {
        public readonly HashSet<int> DemonTowerFloors = new HashSet<int>();
    }
}
