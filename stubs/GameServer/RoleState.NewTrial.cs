// Stand-in of the game's servers: the role's new trials of the mount, pet and soldier types: each type's current row, the
// stars it was cleared with, the challenges left, and the rows whose first clear reward is to take or taken.
using System.Collections.Generic;

namespace GameServer
{
    public partial class RoleState
    {
        public class NewTrial
        {
            public int Current;
            public int Stars;
            public int Left;
            public readonly List<int> Rewards = new List<int>();
            public readonly List<int> Taken = new List<int>();
        }

        /// <summary>The new trials by type (2, 3, 4); a type not yet asked for is at its table's first row.</summary>
        public readonly Dictionary<int, NewTrial> NewTrials = new Dictionary<int, NewTrial>();
    }
}
