// Stand-in of the game's servers: the war souls the role combined (the pet frame's soul tab).
using System.Collections.Generic;

namespace GameServer
{
    public partial class RoleState
    {
        /// <summary>The souls combined (pet_soul ids) with their level, and where each set one sits: the pet (its pet table id)
        /// and the hole.</summary>
        public readonly Dictionary<int, int> Souls = new Dictionary<int, int>();
        public readonly Dictionary<int, int[]> SoulPlaces = new Dictionary<int, int[]>();
    }
}
