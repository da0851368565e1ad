// Stand-in of the game's servers: a role's union teaching: its teachings of the day, and the members' asks it keeps (by
// the asker: its isTran, 0 when the asker teaches).
using System.Collections.Generic;

namespace GameServer
{
    public partial class RoleState
    {
        public int TeachDay;
        public int Teachings;
        public readonly Dictionary<int, int> TeachAsks = new Dictionary<int, int>();
    }
}
