// Stand-in of the game's servers: the sale of the bag's equipment (the bulk sale window, an equipment's tips), answered
// from the role's equipment and the game's tables (itembase sell: the price in silver).
using System.Collections.Generic;
using message;

namespace GameServer
{
    public partial class GameSession
    {
        /// <summary>
        /// Each equipment of the list that the role keeps in its bag and whose itembase row has a price leaves the bag (123);
        /// the prices are paid in silver (189). Worn or unknown equipment stays; an empty list sells nothing.
        /// </summary>
        void OnSellEquip(CSellEquipItem114 msg)
        {
            int price = 0;
            foreach (SellEquipInfo sold in msg.sellEquipList)
            {
                price += SellEquip(sold.equipId);
            }
            if (price > 0)
            {
                AddCoin(Silver, price);
            }
        }

        /// <summary>The equipment of the bag, unworn and of an itembase row with a price, leaves the bag (123): its price; else 0.</summary>
        int SellEquip(string equipId)
        {
            EquipItemInfo equip = Role.FindEquip(equipId);
            Dictionary<string, string> item = equip == null ? null : Tables.Row("itembase", equip.itemModelId);
            if (item == null || equip.postion > 0 || Tables.Int(item, "sell") <= 0)
            {
                return 0;
            }
            Role.Equips.Remove(equip);
            var del = new SDelEquipResult123();
            del.itemModelId = equip.itemModelId;
            del.equipId = equip.equipId;
            del.bagType = RoleState.EquipBag;
            Send(123, del);
            return Tables.Int(item, "sell");
        }
    }
}
