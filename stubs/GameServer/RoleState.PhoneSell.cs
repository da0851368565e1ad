// Stand-in of the game's servers: the phone or express offer the role holds.
using System;
using System.Collections.Generic;

namespace GameServer
{
    public partial class RoleState
    {
        /// <summary>The offer the role holds (0 for none), when it was made and when its window first asked for it (MinValue:
        /// not yet); the offers the role bought.</summary>
        public int PhoneSell;
        public DateTimeOffset PhoneSellOffered;
        public DateTimeOffset PhoneSellAnswered;
        public readonly HashSet<int> PhoneSellsBought = new HashSet<int>();
    }
}
