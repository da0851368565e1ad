// Stand-in of the game's servers: what it keeps of a role's stars (astrotech): their level and the doors they opened; and
// its saint beasts' levels and the one whose skill is in use.
using System.Collections.Generic;

namespace GameServer
{
    public partial class RoleState
    {
        /// <summary>The stars' level (a twometers row's level) and each door opened (eightdoor type) with its level.</summary>
        public int AstrotechLevel;
        public readonly Dictionary<int, int> AstrotechDoors = new Dictionary<int, int>();
        /// <summary>Each door's experience at its level.</summary>
        public readonly Dictionary<int, int> AstrotechDoorExps = new Dictionary<int, int>();
        /// <summary>The saint beasts' levels, by saintbeast id (0 until risen).</summary>
        public readonly Dictionary<int, int> SaintbeastLevels = new Dictionary<int, int>();
        /// <summary>The saint beast whose skill is in use (0: none).</summary>
        public int SaintbeastInUse;
    }
}
