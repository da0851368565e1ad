// Stand-in of the game's servers: the role's samsara mirrors: the day (yyyymmdd) it last took the daily reward, the
// last mirror it passed (0 none) and the passed mirrors whose first reward it has not taken; the last boss mirror of
// transmigration it cleared (0 none).
using System.Collections.Generic;

namespace GameServer
{
    public partial class RoleState
    {
        public int SamsaraRewardDay;
        public int SamsaraPassed;
        public List<int> SamsaraFirstRewards = new List<int>();
        public int TransmigrationCleared;
    }
}
