// Stand-in of the game's servers: the role's footmarks: the one it shows, and the footmark system's level (a row of
// footmark_level) with the experience in it.
namespace GameServer
{
    public partial class RoleState
    {
        public int FootMark;
        public int FootMarkLevel = 1;
        public int FootMarkExp;
    }
}
