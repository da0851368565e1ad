// Stand-in of the game's servers: the demon tower's floors the role has been on, and the roles it beat on their fight worlds.
using System.Collections.Generic;

namespace GameServer
{
    public partial class RoleState
    {
        public readonly HashSet<int> DemonTowerFloors = new HashSet<int>();
        public int DemonTowerKills;
    }
}
