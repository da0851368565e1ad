// Stand-in of the game's servers: the treasure the role carries in the treasure hunt's line it signed up for.
namespace GameServer
{
    public partial class RoleState
    {
        public int RaidersTreasure;
    }
}
