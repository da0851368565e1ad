// Stand-in of the game's servers: the role's trials (proveconfig): the challenges it has left of each trial type, the
// trial points it has earned, and the trial it was matched for and has not yet accepted.
using System.Collections.Generic;

namespace GameServer
{
    public partial class RoleState
    {
        /// <summary>The challenges left by trial type; a type not yet counted has its row's challenge_time.</summary>
        public readonly Dictionary<int, int> TrialsLeft = new Dictionary<int, int>();
        public int TrialPoints;
        /// <summary>The trials' reward ratio: 2 once the full trial points boosted it (1373).</summary>
        public int TrialRatio = 1;
        /// <summary>The proveconfig row of the trial matched (1173), 0 for none.</summary>
        public int TrialMatched;
    }
}
