// Stand-in of the game's servers: a role's union escort: the cart it takes (union_escort_tabel), its escorts and paid
// refreshes of the day; a team's cart on its way (its sprite, place, end and mover, its health and its robbers).
using System.Collections.Generic;
using System.Threading;

namespace GameServer
{
    public partial class RoleState
    {
        /// <summary>The cart the role takes (0: the first of the table).</summary>
        public int EscortCart;
        /// <summary>The day (GameSession.Today) of the counts below, the escorts started and the paid refreshes that day.</summary>
        public int EscortDay;
        public int Escorts;
        public int EscortRefreshes;
    }

    /// <summary>A team's cart on its way in the union territory: from the escort master to the delivery point.</summary>
    public class EscortRun
    {
        public int SpriteId;
        public int ModelId;
        public RoleState Owner;
        public float X;
        public float Y;
        /// <summary>When its time is up (server seconds).</summary>
        public int End;
        public bool Arrived;
        public Timer Mover;
        /// <summary>Its health, whether a hit came within the last quiet spell (and when the last one came) and whether its
        /// team was asked to call for help; the roles that hit it, its robbers once its health is gone.</summary>
        public int Health;
        public bool UnderAttack;
        public int LastHit;
        public bool HelpCalled;
        public readonly List<RoleState> Attackers = new List<RoleState>();
        public bool Robbed { get { return Health == 0; } }
    }
}
