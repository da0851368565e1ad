// Stand-in of the game's servers: the role's head frames and chat bubbles, whether each is seen, and the ones it wears.
using System.Collections.Generic;

namespace GameServer
{
    public partial class RoleState
    {
        /// <summary>The head frames and chat bubbles the role owns, without a time limit (each table's first row is given to
        /// every role), by id to their status (0: new, 1: seen), and the ones worn (0: none).</summary>
        public readonly Dictionary<int, int> HeadFrames = new Dictionary<int, int> { { int.Parse(Tables.Rows("headframe")[0]["id"]), 0 } };
        public readonly Dictionary<int, int> ChatPops = new Dictionary<int, int> { { int.Parse(Tables.Rows("popchat")[0]["id"]), 0 } };
        public int WornHeadFrame;
        public int WornChatPop;
    }
}
