// Stand-in of the game's servers: the role's treasure map: the pieces it has put on the map (by place) and the maps
// finished.
using System.Collections.Generic;

namespace GameServer
{
    public partial class RoleState
    {
        public readonly SortedDictionary<int, int> TreasureMapPieces = new SortedDictionary<int, int>();
        public int TreasureMapsFinished;
    }
}
