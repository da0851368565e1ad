// Stand-in of the game's servers: what the server keeps of a role's equipment collection.
using System.Collections.Generic;

namespace GameServer
{
    public partial class RoleState
    {
        /// <summary>The suits' pieces (equipment model ids) the role collected.</summary>
        public readonly HashSet<int> Collected = new HashSet<int>();
        /// <summary>Suit id to the number of its properties the role activated.</summary>
        public readonly Dictionary<int, int> SuitProgresses = new Dictionary<int, int>();

        public int SuitProgress(int suitId)
        {
            int progress;
            return SuitProgresses.TryGetValue(suitId, out progress) ? progress : 0;
        }
    }
}
