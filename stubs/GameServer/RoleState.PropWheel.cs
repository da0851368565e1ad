// Stand-in of the game's servers: the role's prize wheel.
using System.Collections.Generic;

namespace GameServer
{
    public partial class RoleState
    {
        /// <summary>The day (yyyymmdd) of the role's last spin and the day's spins it made; the spins its packs bought gave, left.</summary>
        public int PropWheelDay;
        public int PropWheelSpunToday;
        public int PropWheelBoughtSpins;
        /// <summary>What the role won on the wheel: a property's value by its id, the values won added up.</summary>
        public readonly Dictionary<int, int> PropWheelProps = new Dictionary<int, int>();
    }
}
