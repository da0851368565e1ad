// Stand-in of the game's servers: the role's medals and union badges (itembase ids) that its chests gave, those it
// wears, and the enchant
// of its equipment that waits for the role's confirmation.
using System.Collections.Generic;
using message;

namespace GameServer
{
    public partial class RoleState
    {
        public readonly List<int> Medals = new List<int>();
        /// <summary>The medals worn, by their hole (the client's hole index); a worn medal is out of Medals.</summary>
        public readonly Dictionary<int, int> MedalHoles = new Dictionary<int, int>();
        public readonly List<int> UnionMedals = new List<int>();
        public readonly Dictionary<int, int> UnionMedalHoles = new Dictionary<int, int>();
        /// <summary>The equipment enchanted and its new properties, until kept or given up; null when none waits.</summary>
        public string EnchantEquip;
        public EnchantResult Enchanted;
    }
}
