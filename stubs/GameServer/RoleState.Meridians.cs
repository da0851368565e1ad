// Stand-in of the game's servers: the acupoints of the career grades' meridians that the role opened.
using System.Collections.Generic;

namespace GameServer
{
    public partial class RoleState
    {
        /// <summary>The acupoints (the acupoints table's ids) the role opened.</summary>
        public readonly HashSet<int> OpenedAcupoints = new HashSet<int>();
    }
}
