// Stand-in of the game's servers: the role's offline hang-up: the time it has left, whether a hang-up card is bought by
// itself when it runs out, when the role went offline, what its last time offline earned, and its blessings.
using System;
using System.Collections.Generic;

namespace GameServer
{
    public partial class RoleState
    {
        /// <summary>Seconds of hang-up left; -1 until the config's max_storage_time is given.</summary>
        public int HangUpLeft = -1;
        public bool HangUpAutoBuy;
        /// <summary>When the role went offline; null while it plays.</summary>
        public DateTime? OfflineSince;
        public int OfflineSeconds;
        /// <summary>The last time offline's earnings: item to count.</summary>
        public readonly Dictionary<int, int> OfflineEarned = new Dictionary<int, int>();
        /// <summary>The blessings the role gave (type 1) and got (type 2), each with the other role and its time.</summary>
        public readonly List<message.BlessInfo> Blessings = new List<message.BlessInfo>();
    }
}
