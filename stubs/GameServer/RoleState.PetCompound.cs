// Stand-in of the game's servers: what it keeps of a role's pets made by synthesis (pet_compound).
using System.Collections.Generic;

namespace GameServer
{
    public partial class RoleState
    {
        /// <summary>The pets the role synthesized or drew, by their pet id (each one's sprite id is the role's id, "-pet" and its place;
        /// 0 the place of one resolved).</summary>
        public readonly List<int> CompoundPets = new List<int>();
    }
}
