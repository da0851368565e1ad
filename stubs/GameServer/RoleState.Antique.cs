// Stand-in of the game's servers: the antiques in the role's bag and those it collected.
using System.Collections.Generic;
using message;

namespace GameServer
{
    public partial class RoleState
    {
        /// <summary>The role's antiques, in the items bag.</summary>
        public readonly List<AntiqueItemInfo> Antiques = new List<AntiqueItemInfo>();

        /// <summary>How many antiques of each antiquebase row the role has got (the share of them genuine).</summary>
        public readonly Dictionary<int, int> AntiquesGot = new Dictionary<int, int>();

        /// <summary>The antiques collected, by the collection theme (collectionlist id) that holds them.</summary>
        public readonly Dictionary<int, List<AntiqueCollectionInfo>> AntiqueThemes = new Dictionary<int, List<AntiqueCollectionInfo>>();
    }
}
