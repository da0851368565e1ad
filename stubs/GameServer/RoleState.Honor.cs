// Stand-in of the game's servers: the role's honor rank (a level of the power_rank table).
namespace GameServer
{
    public partial class RoleState
    {
        /// <summary>The honor rank; a new role has the first.</summary>
        public int HonorRank = 1;
    }
}
