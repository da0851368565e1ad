// Stand-in of the game's servers: whether the role is matching for an invasion.
namespace GameServer
{
    public partial class RoleState
    {
        public bool InvadeMatching;
    }
}
