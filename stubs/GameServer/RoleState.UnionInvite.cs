// Stand-in of the game's servers: the unions that invited a role and that it has not answered yet.
using System.Collections.Generic;

namespace GameServer
{
    public partial class RoleState
    {
        /// <summary>The unions that invited the role, the first invitation first.</summary>
        public readonly List<UnionState> UnionInvites = new List<UnionState>();
    }
}
