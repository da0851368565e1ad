// Stand-in of the game's servers: what the server keeps of a role's equipment collection: its pieces, the suits'
// activated properties, levels, devoured experience and recasts.
using System.Collections.Generic;

namespace GameServer
{
    public partial class RoleState
    {
        /// <summary>The suits' pieces (equipment model ids) the role collected.</summary>
        public readonly HashSet<int> Collected = new HashSet<int>();
        /// <summary>Suit id to the number of its properties the role activated.</summary>
        public readonly Dictionary<int, int> SuitProgresses = new Dictionary<int, int>();

        /// <summary>Suit id to its level (stars), raised by its upgrade.</summary>
        public readonly Dictionary<int, int> SuitLevels = new Dictionary<int, int>();
        /// <summary>Suit id to the experience of the equipment it devoured toward its next level.</summary>
        public readonly Dictionary<int, int> SuitExps = new Dictionary<int, int>();
        /// <summary>The suits the role recast, which opens their devour and upgrade.</summary>
        public readonly HashSet<int> RecastSuits = new HashSet<int>();

        public static int Of(Dictionary<int, int> values, int suitId)
        {
            int value;
            return values.TryGetValue(suitId, out value) ? value : 0;
        }

        public int SuitProgress(int suitId)
        {
            int progress;
            return SuitProgresses.TryGetValue(suitId, out progress) ? progress : 0;
        }
    }
}
