// Stand-in of the game's servers: the role's select wheel.
using System.Collections.Generic;
using message;

namespace GameServer
{
    public partial class RoleState
    {
        /// <summary>When (Unix seconds) the role's next free roll comes, and what its rolls gave.</summary>
        public long SelectWheelFreeAt;
        public readonly List<TreasureHuntLogInfo> SelectWheelRecord = new List<TreasureHuntLogInfo>();
        /// <summary>The items ("item:count") the role chose for the wheel's places, by place.</summary>
        public readonly Dictionary<int, string> SelectWheelChoices = new Dictionary<int, string>();
    }
}
