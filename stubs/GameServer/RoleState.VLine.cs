// Stand-in of the game's servers: the line of its open world that a role is on (the first by default).
namespace GameServer
{
    public partial class RoleState
    {
        public int VLine = 1;
    }
}
