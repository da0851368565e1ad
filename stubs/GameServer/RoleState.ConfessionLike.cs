// Stand-in of the game's servers: the confession wall's posts a role liked.
using System.Collections.Generic;

namespace GameServer
{
    public partial class RoleState
    {
        /// <summary>The uuids of the posts the role liked.</summary>
        public readonly List<string> ConfessionLikes = new List<string>();
    }
}
