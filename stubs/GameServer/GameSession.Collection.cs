// Stand-in of the game's servers: the role's equipment collection (its suits), sent when it enters the world, from the
// game's suit table (equip_suitset) and the role's state.
using System.Collections.Generic;
using message;

namespace GameServer
{
    public partial class GameSession
    {
        /// <summary>The collection type of equipment (Collection_Type.Equip).</summary>
        const int EquipCollection = 1;

        /// <summary>The equipment collection: each suit of equip_suitset, none of whose equipment a new role has collected.</summary>
        void EnteredCollection()
        {
            var collection = new AllEmboitements();
            collection.emboitementType = EquipCollection;
            foreach (Dictionary<string, string> row in Tables.Rows("equip_suitset"))
            {
                var suit = new Emboitement();
                suit.emboitemId = Tables.Int(row, "id");
                suit.emboitementType = EquipCollection;
                collection.emboitements.Add(suit);
            }
            var ret = new SAllEmboitements2308();
            ret.allEmboitements.Add(collection);
            Send(2308, ret);
        }
    }
}
