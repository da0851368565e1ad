// Stand-in of the game's servers: the operating activity's rewards a role took.
using System.Collections.Generic;

namespace GameServer
{
    public partial class RoleState
    {
        /// <summary>The operating activity's rewards the role took: the activity (unionactivity) to the end of the part it was for.</summary>
        public readonly Dictionary<int, int> OperationRewards = new Dictionary<int, int>();
    }
}
