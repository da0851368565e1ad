// Stand-in of the game's servers: the role's divination: its reading (a row of the divination table), when and in which
// world it was drawn, and when it ends (Unix seconds).
namespace GameServer
{
    public partial class RoleState
    {
        public int Divination;
        public int DivinationStart;
        public int DivinationEnd;
        public int DivinationWorld;
    }
}
