// Stand-in of the game's servers: the role's luck wheel.
namespace GameServer
{
    public partial class RoleState
    {
        /// <summary>The role's score of its spins, and when (Unix seconds) its next free spin comes.</summary>
        public int LuckWheelScore;
        public long LuckWheelFreeAt;
    }
}
