// Stand-in of the game's servers: the role's expedition: the challenges it has left, its wins in a row and the season
// rewards it took.
using System.Collections.Generic;

namespace GameServer
{
    public partial class RoleState
    {
        /// <summary>The challenges left; -1 until the config's challenge_num is given.</summary>
        public int ExpeditionChallenges = -1;
        public int ExpeditionWins;
        /// <summary>The season rewards taken, by their tier's end rank.</summary>
        public readonly List<int> ExpeditionSeasonRewards = new List<int>();
    }
}
