// Stand-in of the game's servers: what it keeps of the soul holes the role opened on its pets.
using System.Collections.Generic;

namespace GameServer
{
    public partial class RoleState
    {
        /// <summary>The soul holes opened, by the pet's id in the pet table (its model): their places.</summary>
        public readonly Dictionary<int, HashSet<int>> PetSoulHoles = new Dictionary<int, HashSet<int>>();
    }
}
