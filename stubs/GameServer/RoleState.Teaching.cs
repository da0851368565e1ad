// Stand-in of the game's servers: a role's union teaching: its teachings of the day.
namespace GameServer
{
    public partial class RoleState
    {
        public int TeachDay;
        public int Teachings;
    }
}
