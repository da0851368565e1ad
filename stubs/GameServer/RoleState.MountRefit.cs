// Stand-in of the game's servers: what it keeps of a role's mount parts and spirit stones: those in the bag and those
// fitted in the mount's places (mountbase_hole, spirit_stone_hole).
using System.Collections.Generic;
using message;

namespace GameServer
{
    public partial class RoleState
    {
        /// <summary>The mount parts in the bag.</summary>
        public readonly List<MountEquipInfo> MountParts = new List<MountEquipInfo>();
        /// <summary>The mount parts fitted, by place (mountbase_hole id).</summary>
        public readonly Dictionary<int, MountEquipInfo> MountHoles = new Dictionary<int, MountEquipInfo>();
        /// <summary>How many mount parts the role was given (each part's id counts on from it).</summary>
        public int MountPartsMade;
        /// <summary>The spirit stones in their bag, those set by place (spirit_stone_hole id), and how many the role was given.</summary>
        public readonly List<SpiritStoneEquipInfo> SpiritStones = new List<SpiritStoneEquipInfo>();
        public readonly Dictionary<int, SpiritStoneEquipInfo> SpiritStonePlaces = new Dictionary<int, SpiritStoneEquipInfo>();
        public int SpiritStonesMade;
    }
}
