// Stand-in of the game's servers: the role's part of the peak level.
using System.Collections.Generic;

namespace GameServer
{
    public partial class RoleState
    {
        /// <summary>Whether the role opened its peak levels; the seal's state it was last told (0 for none); the seconds from the
        /// server's start to its reaching the seal; the peak rewards it took (CTakePeakAwardMsg1120's types).</summary>
        public bool PeakOpened;
        public int SealStateShown;
        public long PeakTime;
        public readonly HashSet<int> PeakRewards = new HashSet<int>();
        /// <summary>The experience in the role's peak level (Info.peakLevel), which its experience past the last level fills.</summary>
        public int PeakExp;
    }
}
