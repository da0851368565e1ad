// Stand-in of the game's servers: the dungeon (a worldcopy row) the role is in, 0 for none.
namespace GameServer
{
    public partial class RoleState
    {
        public int InstanceId;
    }
}
