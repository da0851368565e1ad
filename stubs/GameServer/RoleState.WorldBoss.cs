// Stand-in of the game's servers: the role's world boss fights: its most damage in one, and its boosts in the fight now.
namespace GameServer
{
    public partial class RoleState
    {
        public int WorldBossHurt;
        public int WorldBossBoosts;
    }
}
