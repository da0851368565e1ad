// Stand-in of the game's servers: the mall's sale tab. A normal item chosen there asks for its price's rate (237, which the
// client asks again once the rate's time is over): the itembase price as it is (100 percent) until the day's end (server
// time). An item of the bag is sold for its itembase price (sell) in gold, the price that the tab shows (its Gold price, the
// item's nRealPrice): an equipment by its id, a count of a normal item by its model. No code reads the sale's answer (222)
// beyond its coming.
using System;
using System.Collections.Generic;
using message;

namespace GameServer
{
    public partial class GameSession
    {
        /// <summary>The rate (floatValue, percent) of the item's itembase price, and the milliseconds it holds.</summary>
        void OnMallSellPrice(CRequestMallSellItemMsg237 msg)
        {
            var ret = new SResponseMallSellItemMsg238 { itemId = msg.itemId, floatValue = 100 };
            ret.lastUpdateTime = (int)(86400000 - DateTimeOffset.UtcNow.ToUnixTimeMilliseconds() % 86400000);
            Send(238, ret);
        }

        /// <summary>
        /// The bag's unworn equipment of the id, or the count of the normal item, whose itembase row has a price, leaves the
        /// bag (123, 121) and its price times the count is paid in gold (189): result 0; else nothing changes: result 1.
        /// </summary>
        void OnMallSell(CMallSellItemMsg221 msg)
        {
            Dictionary<string, string> item = Tables.Row("itembase", msg.itemId);
            int price = item == null ? 0 : Tables.Int(item, "sell");
            if (!string.IsNullOrEmpty(msg.equipId))
            {
                price = SellEquip(msg.equipId);
            }
            else if (price <= 0 || msg.itemSellNum <= 0 || !TakeItems(new List<int[]> { new[] { msg.itemId, msg.itemSellNum } }))
            {
                price = 0;
            }
            else
            {
                price *= msg.itemSellNum;
            }
            if (price > 0)
            {
                AddCoin(Gold, price);
            }
            Send(222, new SMallSellResultMsg222 { result = price > 0 ? 0 : 1 });
        }
    }
}
