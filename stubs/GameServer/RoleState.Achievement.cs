// Stand-in of the game's servers: what the server keeps of a role's achievements beyond those finished: when each was
// finished and the rewards it took.
using System.Collections.Generic;

namespace GameServer
{
    public partial class RoleState
    {
        /// <summary>When each finished achievement was finished (seconds since 1970), by id.</summary>
        public readonly Dictionary<int, int> AchievementTimes = new Dictionary<int, int>();
        /// <summary>The finished achievements whose reward the role took.</summary>
        public readonly List<int> AchievementRewards = new List<int>();
    }
}
