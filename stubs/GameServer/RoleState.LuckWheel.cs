// Stand-in of the game's servers: the role's luck wheel.
using System.Collections.Generic;

namespace GameServer
{
    public partial class RoleState
    {
        /// <summary>The role's score of its spins, and when (Unix seconds) its next free spin comes.</summary>
        public int LuckWheelScore;
        public long LuckWheelFreeAt;
        /// <summary>The wheel's exchange boxes the role took, by box id.</summary>
        public readonly List<int> LuckWheelBoxes = new List<int>();
    }
}
