// Stand-in of the game's servers: the role's star watching: its level (a row of star_watching_level) and the experience in it.
namespace GameServer
{
    public partial class RoleState
    {
        public int StarLevel = 1;
        public int StarExp;
    }
}
