// Stand-in of the game's servers: the jewels set in the role's equipment slots.
using System.Collections.Generic;

namespace GameServer
{
    public partial class RoleState
    {
        /// <summary>The jewel (item id, 0 for none) in each hole of each slot that has holes, by its jewel_config id.</summary>
        public readonly Dictionary<int, int[]> Jewels = new Dictionary<int, int[]>();
        /// <summary>Each slot's dragon devour fused (by its jewel_config id): its level (a dragon_up id) and experience.</summary>
        public readonly Dictionary<int, int[]> JewelDragons = new Dictionary<int, int[]>();
    }
}
