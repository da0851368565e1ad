// Stand-in of the game's servers: the role's skill emblems (the skill window's emblem slots).
using System.Collections.Generic;

namespace GameServer
{
    public partial class RoleState
    {
        /// <summary>The emblems in the role's emblem bag, by their skill_gad_data id (one an emblem).</summary>
        public readonly List<int> ArmBag = new List<int>();
        /// <summary>The emblem set in each slot (skill_gad_slot id), by the slot's skill.</summary>
        public readonly Dictionary<int, Dictionary<int, int>> ArmSlots = new Dictionary<int, Dictionary<int, int>>();
        /// <summary>The star trays lit (skill_gad_astrolabe id to the times lit), today's light-ups and the last one's time (ms).</summary>
        public readonly Dictionary<int, int> StarTrays = new Dictionary<int, int>();
        public int TodayLightUps;
        public long LastLightUp;
    }
}
