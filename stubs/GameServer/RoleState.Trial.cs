// Stand-in of the game's servers: the trials' challenges each role has used, by trial type.
using System.Collections.Generic;

namespace GameServer
{
    public partial class RoleState
    {
        public readonly Dictionary<int, int> TrialsUsed = new Dictionary<int, int>();
    }
}
