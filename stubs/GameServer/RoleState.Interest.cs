// Stand-in of the game's servers: the role's trades (second jobs, the rows of interest): grade, level and experience.
using System.Collections.Generic;
using message;

namespace GameServer
{
    public partial class RoleState
    {
        /// <summary>The trades the role raised: interest id to its state; the others are at their start (GameSession.Trade).</summary>
        public readonly Dictionary<int, InterestInfo> Trades = new Dictionary<int, InterestInfo>();
    }
}
