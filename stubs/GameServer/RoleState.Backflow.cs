// Stand-in of the game's servers: the backflow activity's rewards a role took.
using System.Collections.Generic;

namespace GameServer
{
    public partial class RoleState
    {
        /// <summary>The days of return whose login rewards the role took.</summary>
        public readonly HashSet<int> ReturnRewardsTaken = new HashSet<int>();
        /// <summary>The recall tasks (return_invite) whose rewards the role took.</summary>
        public readonly HashSet<int> RecallTasksTaken = new HashSet<int>();
    }
}
