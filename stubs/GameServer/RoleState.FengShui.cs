// Stand-in of the game's servers: the role's feng shui level (from 1, the first of the fengshui table: the client takes a
// level 0 as its data not yet come, CLogicTreasure.cs:221-223) and experience, and its one-key runs of the day by type
// (1 exploring, 2 digging).
using System.Collections.Generic;

namespace GameServer
{
    public partial class RoleState
    {
        public int FengShuiLevel = 1;
        public int FengShuiExp;
        public int OneKeyDay;
        public readonly Dictionary<int, int> OneKeyRuns = new Dictionary<int, int>();
    }
}
