// Stand-in of the game's servers: what the server keeps of a role's achievements beyond those finished: when it was
// made (its achievement of entering the world is finished then) and the rewards it took.
using System;
using System.Collections.Generic;

namespace GameServer
{
    public partial class RoleState
    {
        /// <summary>When the role was made (seconds since 1970).</summary>
        public readonly int CreatedAt = (int)DateTimeOffset.UtcNow.ToUnixTimeSeconds();
        /// <summary>The finished achievements whose reward the role took.</summary>
        public readonly List<int> AchievementRewards = new List<int>();
    }
}
