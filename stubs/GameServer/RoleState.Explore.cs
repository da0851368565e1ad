// Stand-in of the game's servers: the role's exploration (E_FindAcupointState: 0 none, 1 places shown, 2 on the way to
// the chosen place), the map it explores, its places (each with its shown state, FindAcupointAreaState: -1 hidden,
// 0 shown) and the chosen one, the shared boss it goes to (its id; null on its own exploration), and when the feng shui
// master helps again.
using System;
using System.Collections.Generic;

namespace GameServer
{
    public partial class RoleState
    {
        public int ExploreState;
        public int ExploreWorldId;
        public int ExploreAim;
        public string ExploreBoss;
        public readonly Dictionary<int, int> ExploreShown = new Dictionary<int, int>();
        public DateTime ExploreHelpAt;
    }
}
