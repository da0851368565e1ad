// Stand-in of the game's servers: the coin exchanges (Gold or Jade into Silver, Jade into Gold, at the rates of the game's
// config, gameconfig) with a day's limits, and the quick buy's list of where an item is sold (the shop and the mall).
using System.Collections.Generic;
using message;

namespace GameServer
{
    public partial class GameSession
    {
        /// <summary>The exchanges by the client's type: 1 Gold to Silver, 2 Jade to Silver, 3 Jade to Gold: coin paid, coin
        /// got, gameconfig's rate, the coins a day may pay.</summary>
        static readonly Dictionary<int, object[]> s_exchanges = new Dictionary<int, object[]>
        {
            { 1, new object[] { Gold, Silver, "goldtosilver_ratio", 1000 } },
            { 2, new object[] { Jade, Silver, "guyutosilver_ratio", 100 } },
            { 3, new object[] { Jade, Gold, "guyutogold_ratio", 100 } },
        };

        /// <summary>The coins of the exchange type the role paid today.</summary>
        int Exchanged(int type)
        {
            if (Role.ExchangedOn != Today())
            {
                Role.ExchangedOn = Today();
                Role.Exchanges.Clear();
            }
            int paid;
            Role.Exchanges.TryGetValue(type, out paid);
            return paid;
        }

        int ExchangeLeft(int type)
        {
            return (int)s_exchanges[type][3] - Exchanged(type);
        }

        void OnExchangesLeft(CRequestDayCoinChangeNumMsg187 msg)
        {
            Send(188, new SDayCoinChangeLastNumMsg188 { goldChangeSilverLastNum = ExchangeLeft(1), jadeChangeSilverDayLastNum = ExchangeLeft(2), jadeChangeGlodDayLastNum = ExchangeLeft(3) });
        }

        /// <summary>An exchange the role can pay within today's limit: the coins change (189) and what is left is sent (188).</summary>
        void OnExchange(CChangeCoinByTypeMsg186 msg)
        {
            object[] exchange;
            if (!s_exchanges.TryGetValue(msg.changeType, out exchange) || msg.changeNum <= 0 || msg.changeNum > ExchangeLeft(msg.changeType) || Role.Coin((int)exchange[0]) < msg.changeNum)
            {
                return;
            }
            Role.Exchanges[msg.changeType] = Exchanged(msg.changeType) + msg.changeNum;
            AddCoin((int)exchange[0], -msg.changeNum);
            AddCoin((int)exchange[1], msg.changeNum * Tables.Int(Tables.Rows("gameconfig")[0], (string)exchange[2]));
            OnExchangesLeft(null);
        }

        /// <summary>Where the item is sold: the shop for Jade (the quick buy's Mall, 1) and the mall for Silver (its SilverShop, 2).</summary>
        void OnQuickBuy(CQuickBuyItemMsg653 msg)
        {
            var ret = new SQuickBuyItemResultMsg654 { itemId = msg.itemId };
            foreach (Good good in ShopGoods())
            {
                if (good.ItemId == msg.itemId)
                {
                    ret.quickBuyInfo.Add(new QuickBuyItemInfo { quickBuyType = 1, goodsId = good.DataId, buyValue = good.Price, lastNum = -1 });
                }
            }
            foreach (Good good in MallGoods(MallSilver))
            {
                if (good.ItemId == msg.itemId)
                {
                    ret.quickBuyInfo.Add(new QuickBuyItemInfo { quickBuyType = 2, goodsId = good.DataId, buyValue = good.Price, lastNum = -1 });
                }
            }
            Send(654, ret);
        }
    }
}
