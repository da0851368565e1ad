// Stand-in of the game's servers: the role's talents (talent id to its level) and how often it washed them.
using System.Collections.Generic;

namespace GameServer
{
    public partial class RoleState
    {
        public readonly Dictionary<int, int> Talents = new Dictionary<int, int>();
        public int TalentWashes;
    }
}
