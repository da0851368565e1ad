// Stand-in of the game's servers: the dragon team (gold team) the role has formed, responded to or joined, and the teams
// whose members invited it.
using System.Collections.Generic;

namespace GameServer
{
    public partial class RoleState
    {
        /// <summary>The team the role formed, responded to or joined; null for none.</summary>
        public DragonTeamState DragonTeam;
        /// <summary>The teams in preparation that invited the role.</summary>
        public readonly List<DragonTeamState> DragonInvites = new List<DragonTeamState>();
    }

    /// <summary>
    /// A dragon team: its name (its id on this server), manifesto and leader, the roles that responded (two, and the
    /// leader can start it; once started, the members besides its leader) and the roles invited; started once its leader
    /// confirmed it. A started team's icon, whether the platform shows it, and the roles that applied to join it.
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
        public int Icon;
        public int IconBackGround;
        public bool ShowInPlatform = true;
        public readonly List<RoleState> Applicants = new List<RoleState>();

        /// <summary>The leader and the roles that responded.</summary>
        public List<RoleState> Members()
        {
            var members = new List<RoleState> { Leader };
            members.AddRange(Responders);
            return members;
        }
    }
}
