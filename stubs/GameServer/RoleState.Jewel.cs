// Stand-in of the game's servers: the jewels set in the role's equipment slots.
using System.Collections.Generic;

namespace GameServer
{
    public partial class RoleState
    {
        /// <summary>Item id of the itembase row of the jewel a new role gets.</summary>
        public const int Ruby = 53000001;
        /// <summary>The jewel (item id, 0 for none) in each hole of each slot that has holes, by its jewel_config id.</summary>
        public readonly Dictionary<int, int[]> Jewels = new Dictionary<int, int[]>();
    }
}
