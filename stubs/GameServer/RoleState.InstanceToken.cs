// Stand-in of the game's servers: when the role may take region tokens again (the dungeon list's token button).
using System;

namespace GameServer
{
    public partial class RoleState
    {
        public DateTime InstanceTokenAt;
    }
}
