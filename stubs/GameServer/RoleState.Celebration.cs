// Stand-in of the game's servers: the role's firework celebration.
namespace GameServer
{
    public partial class RoleState
    {
        /// <summary>The day (yyyymmdd) the role took the celebration's gift.</summary>
        public int CelebrationGiftOn;
    }
}
