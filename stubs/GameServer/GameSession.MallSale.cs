// Stand-in of the game's servers: the mall's sale tab. A normal item chosen there asks for its price's rate (237, which the
// client asks again once the rate's time is over): the itembase price as it is (100 percent) less a percent for each of the
// item that the role sold today (down to half), until the day's end (server time). An item of the bag is sold for its
// itembase price (sell) at that rate in gold, the price that the tab shows (its Gold price, the item's nRealPrice), and the
// item's new rate is sent (238, on which the tab's detail refreshes): an equipment by its id (its price as it is), a count
// of a normal item by its model. No code reads the sale's answer (222) beyond its coming.
using System;
using System.Collections.Generic;
using message;

namespace GameServer
{
    public partial class GameSession
    {
        /// <summary>The least rate of a normal item's price, however many of it the role sold today.</summary>
        const int MallSaleLeastRate = 50;

        /// <summary>The rate (floatValue, percent) of the item's itembase price, and the milliseconds it holds.</summary>
        void OnMallSellPrice(CRequestMallSellItemMsg237 msg)
        {
            var ret = new SResponseMallSellItemMsg238 { itemId = msg.itemId, floatValue = MallSaleRate(msg.itemId) };
            ret.lastUpdateTime = (int)(86400000 - DateTimeOffset.UtcNow.ToUnixTimeMilliseconds() % 86400000);
            Send(238, ret);
        }

        /// <summary>The item's rate today: 100 less the count of it the role sold today, at least MallSaleLeastRate.</summary>
        int MallSaleRate(int itemId)
        {
            if (Role.MallSoldOn != Today())
            {
                Role.MallSoldOn = Today();
                Role.MallSold.Clear();
            }
            int sold;
            Role.MallSold.TryGetValue(itemId, out sold);
            return Math.Max(MallSaleLeastRate, 100 - sold);
        }

        /// <summary>
        /// The bag's unworn equipment of the id, or the count of the normal item, whose itembase row has a price, leaves the
        /// bag (123, 121) and its price (a normal item's at its rate) times the count is paid in gold (189): result 0; else
        /// nothing changes: result 1.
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
                price = price * MallSaleRate(msg.itemId) / 100 * msg.itemSellNum;
                Role.MallSold[msg.itemId] = Role.MallSold.GetValueOrDefault(msg.itemId) + msg.itemSellNum;
            }
            if (price > 0)
            {
                AddCoin(Gold, price);
            }
            Send(222, new SMallSellResultMsg222 { result = price > 0 ? 0 : 1 });
            if (price > 0 && string.IsNullOrEmpty(msg.equipId))
            {
                OnMallSellPrice(new CRequestMallSellItemMsg237 { itemId = msg.itemId });
            }
        }
    }
}
