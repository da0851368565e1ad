// Stand-in of the game's servers: the role's solo war fights (each with its rival and result) and the peak_reward rows
// whose reward it took.
using System.Collections.Generic;
using message;

namespace GameServer
{
    public partial class RoleState
    {
        public readonly List<PVPHistoryBattleInfo> SoloWarHistory = new List<PVPHistoryBattleInfo>();
        public readonly List<int> SoloWarRewardsTaken = new List<int>();
    }
}
