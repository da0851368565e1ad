// Stand-in of the game's servers: what it keeps of a role's pets sent out on dispatches (pet_mission).
using System;
using System.Collections.Generic;

namespace GameServer
{
    public partial class RoleState
    {
        /// <summary>The dispatches the role's pets are on, by pet_mission id: the pets sent (their sprite ids) and when.</summary>
        public readonly Dictionary<int, KeyValuePair<List<string>, DateTime>> PetDispatches = new Dictionary<int, KeyValuePair<List<string>, DateTime>>();
        /// <summary>The dispatches whose rewards the role took, by pet_mission id: the day (the list is the day's).</summary>
        public readonly Dictionary<int, int> PetDispatchRewards = new Dictionary<int, int>();
    }
}
