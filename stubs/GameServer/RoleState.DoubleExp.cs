// Stand-in of the game's servers: the role's double experience (from double experience cards) and the cards used today.
namespace GameServer
{
    public partial class RoleState
    {
        public int DoubleExp;
        public int DoubleExpCardsToday;
    }
}
