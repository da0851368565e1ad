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
        /// <summary>The team's sworn brothers, from their ceremony on; null for none.</summary>
        public SwornState Sworn;
        /// <summary>The camp battle's small team: the member that invited the team, and each member's answer (GameSession.SmallTeam.cs).</summary>
        public RoleState SmallTeamInviter;
        public readonly Dictionary<RoleState, int> SmallTeamAnswers = new Dictionary<RoleState, int>();

        /// <summary>The leader and the roles that responded.</summary>
        public List<RoleState> Members()
        {
            var members = new List<RoleState> { Leader };
            members.AddRange(Responders);
            return members;
        }
    }

    /// <summary>
    /// A dragon team's sworn brothers. Their ceremony (Step: 1 the brothers come, 2 the leader ranks them, 3 each takes a
    /// title) holds the members at the Oath Master, the leader first, and those on their way (Coming); once every brother has
    /// a title it is done (Step 0): the members are the sworn brothers under their bond's title (the leader's), in the order
    /// they joined, with the roles that applied to join them and those they invited.
    /// </summary>
    public class SwornState
    {
        public int Step;
        public readonly List<RoleState> Members = new List<RoleState>();
        public readonly List<RoleState> Coming = new List<RoleState>();
        public readonly Dictionary<RoleState, int> Orders = new Dictionary<RoleState, int>();
        public readonly Dictionary<RoleState, string> Titles = new Dictionary<RoleState, string>();
        public string Title;
        /// <summary>The bond's title is changed once for free, then for title_change_prop.</summary>
        public bool FreeTitle = true;
        public readonly List<RoleState> Applicants = new List<RoleState>();
        public readonly List<RoleState> Invited = new List<RoleState>();
    }
}
