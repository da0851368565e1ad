// Stand-in of the game's servers: the dragon team (gold team) the role has formed or responded to, and the teams whose
// members invited it.
using System.Collections.Generic;

namespace GameServer
{
    public partial class RoleState
    {
        /// <summary>The team the role formed or responded to; null for none.</summary>
        public DragonTeamState DragonTeam;
        /// <summary>The teams in preparation that invited the role.</summary>
        public readonly List<DragonTeamState> DragonInvites = new List<DragonTeamState>();
    }

    /// <summary>
    /// A dragon team: its name (its id on this server), manifesto and leader, the roles that responded (two, and the
    /// leader can start it) and the roles invited; started once its leader confirmed it.
    /// </summary>
    public class DragonTeamState
    {
        public string Id;
        public string Name;
        public string Content;
        public RoleState Leader;
        public readonly List<RoleState> Responders = new List<RoleState>();
        public readonly List<RoleState> Invited = new List<RoleState>();
        public bool Started;

        /// <summary>The leader and the roles that responded.</summary>
        public List<RoleState> Members()
        {
            var members = new List<RoleState> { Leader };
            members.AddRange(Responders);
            return members;
        }
    }
}
