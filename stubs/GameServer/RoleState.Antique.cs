// Stand-in of the game's servers: the antiques in the role's bag.
using System.Collections.Generic;
using message;

namespace GameServer
{
    public partial class RoleState
    {
        /// <summary>The role's antiques, in the items bag.</summary>
        public readonly List<AntiqueItemInfo> Antiques = new List<AntiqueItemInfo>();
    }
}
