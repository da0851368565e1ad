// Stand-in of the game's servers: the antique dealer's funds and the sales made to it, kept for as long as the server runs.
using System;
using System.Collections.Generic;
using message;

namespace GameServer
{
    public class AntiqueDealer
    {
        /// <summary>What the dealer has left to buy with: gold, silver and purchases.</summary>
        public int Gold = 1000;
        public int Silver = 100000;
        public int Purchases = 10;
        /// <summary>The dealer stays for a week from the server's start.</summary>
        public readonly int LeavesAt = (int)DateTimeOffset.UtcNow.ToUnixTimeSeconds() + 7 * 86400;
        public readonly List<NpcSellRecord> Sales = new List<NpcSellRecord>();
    }
}
