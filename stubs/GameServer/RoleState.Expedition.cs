// Stand-in of the game's servers: the role's expedition: the challenges it has left and its wins in a row.
namespace GameServer
{
    public partial class RoleState
    {
        /// <summary>The challenges left; -1 until the config's challenge_num is given.</summary>
        public int ExpeditionChallenges = -1;
        public int ExpeditionWins;
    }
}
