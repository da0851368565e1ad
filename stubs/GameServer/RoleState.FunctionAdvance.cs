// Stand-in of the game's servers: the heralded functions (construction ids) whose open_reward the role took.
using System.Collections.Generic;

namespace GameServer
{
    public partial class RoleState
    {
        public readonly HashSet<int> FunctionRewardsTaken = new HashSet<int>();
    }
}
