// Stand-in of the game's servers: what it keeps of a role's pet draws (the pet frame's extract tab).
using System;
using System.Collections.Generic;

namespace GameServer
{
    public partial class RoleState
    {
        /// <summary>The day each draw tier (1 low, 2 high) last gave the role its free draw.</summary>
        public readonly Dictionary<int, DateTime> PetFreeDraws = new Dictionary<int, DateTime>();
    }
}
