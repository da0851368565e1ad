// Stand-in of the game's servers: the union warehouse (the union window's activity 19): its goods are what the union's
// auctions left, and no auction is held here, so its list (1750 -> 1751) holds none and none is bought (1752).
using message;

namespace GameServer
{
    public partial class GameSession
    {
        void OnUnionWarehouse(CStoreHouseItemsListMsg1750 msg)
        {
            if (Role != null && Role.Union != null)
            {
                Send(1751, new SStoreHouseItemsListMsg1751());
            }
        }
    }
}
