// Stand-in of the game's servers: the team a role is in (null for none) and the invitations it has not answered.
using System.Collections.Generic;

namespace GameServer
{
    public partial class RoleState
    {
        public TeamState Team;
        /// <summary>The teams that invited the role, by team id.</summary>
        public readonly List<int> TeamInvites = new List<int>();
        /// <summary>When the role last published its team's recruitment.</summary>
        public System.DateTime TeamPublished;
    }

    /// <summary>A team: its id, its target (the team type it was made with) and its members, the leader first.</summary>
    public class TeamState
    {
        public int Id;
        public int Target;
        public readonly List<RoleState> Members = new List<RoleState>();
        /// <summary>An escort team (the union escort's): roles that ask join it at once.</summary>
        public bool Escort;
        /// <summary>The escort team's cart on its way, or null.</summary>
        public EscortRun Cart;
        /// <summary>The roles that asked to join the team (another team), waiting for its leader's answer.</summary>
        public readonly List<RoleState> Applies = new List<RoleState>();
        /// <summary>The dungeon difficulty (worldcopy id) that the leader's entry asks the members to agree to, or 0.</summary>
        public int DungeonEntry;
        /// <summary>The members that agreed to the entry.</summary>
        public readonly HashSet<RoleState> DungeonAgreed = new HashSet<RoleState>();
    }
}
