// Stand-in of the game's servers: the role's expedition: the challenges it has left and bought, its wins in a row, the
// season rewards it took and its challenges' records.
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
        /// <summary>The challenges bought.</summary>
        public int ExpeditionBought;
        /// <summary>The challenges the role made or met, oldest first, under SocialLock.</summary>
        public readonly List<message.Expedition2Info> ExpeditionRecords = new List<message.Expedition2Info>();
    }
}
