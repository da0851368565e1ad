// Stand-in of the game's servers: a role's friends, the friend requests it has not answered yet and the roles it blocked.
using System.Collections.Generic;

namespace GameServer
{
    public partial class RoleState
    {
        public readonly List<int> Friends = new List<int>();
        /// <summary>The roles that asked to be friends, the first asker first.</summary>
        public readonly List<int> FriendApplies = new List<int>();
        public readonly List<int> Blacklist = new List<int>();
    }
}
