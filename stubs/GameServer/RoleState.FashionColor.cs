// Stand-in of the game's servers: the dye schemes of the role's fashions (the fashion window's dye tab).
using System.Collections.Generic;

namespace GameServer
{
    public partial class RoleState
    {
        /// <summary>Each fashion's schemes (1 to 3), its up and down colours (-1 undyed), and the scheme worn (0 none).</summary>
        public readonly Dictionary<int, int[][]> FashionSchemes = new Dictionary<int, int[][]>();
        public readonly Dictionary<int, int> FashionSchemeWorn = new Dictionary<int, int>();
    }
}
