// Stand-in of the game's servers: the NPCs a role keeps in its contacts.
using System.Collections.Generic;

namespace GameServer
{
    public partial class RoleState
    {
        /// <summary>The npcdata ids of the NPCs in the role's contacts.</summary>
        public readonly List<int> Contacts = new List<int>();
    }
}
