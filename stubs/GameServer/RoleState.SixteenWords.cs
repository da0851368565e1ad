// Stand-in of the game's servers: the role's sixteen words: their level (a row of pulsebase_level) and the experience in it.
namespace GameServer
{
    public partial class RoleState
    {
        public int WordLevel = 1;
        public int WordExp;
    }
}
