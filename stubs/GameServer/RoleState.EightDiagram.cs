// Stand-in of the game's servers: what it keeps of a role's eight diagrams: the tablets in the bag and those set in the
// boards' places.
using System.Collections.Generic;
using message;

namespace GameServer
{
    public partial class RoleState
    {
        /// <summary>The tablets in the bag, and those set, by board (eightdiagram id) and place (1 to 8).</summary>
        public readonly List<EightDiagramEquipInfo> DiagramTablets = new List<EightDiagramEquipInfo>();
        public readonly Dictionary<int, Dictionary<int, EightDiagramEquipInfo>> DiagramBoards = new Dictionary<int, Dictionary<int, EightDiagramEquipInfo>>();
        /// <summary>How many tablets the role was given (each tablet's id counts on from it).</summary>
        public int DiagramTabletsMade;
    }
}
