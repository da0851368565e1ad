// Stand-in of the game's servers: the souls poured into the role's equipment places (the forging frame's pour soul tab).
using System.Collections.Generic;

namespace GameServer
{
    public partial class RoleState
    {
        /// <summary>The soul level of each equipment place (1 to 10) poured into; a place not in it is at level 0.</summary>
        public readonly Dictionary<int, int> EquipSouls = new Dictionary<int, int>();
        /// <summary>The star steps (six a star) of each equipment place raised; a place not in it has none.</summary>
        public readonly Dictionary<int, int> EquipStars = new Dictionary<int, int>();
    }
}
