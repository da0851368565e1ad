// Stand-in of the game's servers: a role's private chats, kept while the server runs.
using System.Collections.Generic;
using message;

namespace GameServer
{
    public partial class RoleState
    {
        /// <summary>The private lines between the role and each role it chatted with (by that role's id), the oldest first.</summary>
        public readonly Dictionary<int, List<ChatInfo>> PrivateChats = new Dictionary<int, List<ChatInfo>>();
    }
}
