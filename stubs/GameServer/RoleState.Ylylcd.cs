// Stand-in of the game's servers: the role's draw cards in the day's round.
namespace GameServer
{
    public partial class RoleState
    {
        /// <summary>The round (the day's number) of the role's cards, and the cards it put into that round's pool.</summary>
        public long YlylcdRound;
        public int YlylcdCardsUsed;
    }
}
