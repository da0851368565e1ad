// Stand-in of the game's servers: the battle shop (UiBattleShopLogic's shop types), its menus the shop types of a shop
// type's own list and its goods the shop table's rows of those menus (their price in the shop's coin: moba_config's
// store_type names the coin's item, whose itembase subtype is the coin type). A union war is taken as under way: a new
// role holds the war's inside currency (RoleState.Shop).
using System.Collections.Generic;
using message;

namespace GameServer
{
    public partial class GameSession
    {
        /// <summary>The union war's currency in its battle (E_CoinType.NewUnionWarInsideCurrency).</summary>
        const int WarInsideCurrency = 35;
        /// <summary>The union war's personal currency (E_CoinType.NewUnionWarPersonalCurrency).</summary>
        const int WarPersonalCurrency = 37;

        /// <summary>The battle shop's types (E_BattleShopType) and the shop types of their menus.</summary>
        static readonly Dictionary<int, int[]> s_battleShopMenus = new Dictionary<int, int[]> { { 3, new[] { 74000301 } } };

        void OnBattleShopTitles(CReqNewShopTitleMsg1511 msg)
        {
            int[] menus;
            var ret = new SRspNewShopTitleMsg1512 { buyType = msg.buyType };
            if (s_battleShopMenus.TryGetValue(msg.buyType, out menus))
            {
                ret.title.AddRange(menus);
            }
            Send(1512, ret);
        }

        /// <summary>The shop table's rows sold under one of the menus.</summary>
        static List<Dictionary<string, string>> BattleShopGoods(ICollection<int> menus)
        {
            return Tables.Rows("shop").FindAll(row => System.Array.Exists(Types(row), menus.Contains));
        }

        static ShopItemData BattleShopItem(Dictionary<string, string> row)
        {
            int price = Tables.Int(row, "price");
            return new ShopItemData { dataId = Tables.Int(row, "id"), itemId = Tables.Int(row, "good_id"), baseValue = price, discountValue = price, daySellNum = -1, weekSellNum = -1, totalNum = -1 };
        }

        void OnBattleShopList(CReqTypeShopDataListMsg1509 msg)
        {
            var ret = new SRspTypeShopDataListMsg1510 { type = msg.type };
            ret.typeList.AddRange(msg.typeList);
            foreach (Dictionary<string, string> row in BattleShopGoods(msg.typeList))
            {
                ret.item.Add(BattleShopItem(row));
            }
            Send(1510, ret);
        }

        /// <summary>The coin type of a battle shop's coin: the subtype of the item that moba_config's store_type names.</summary>
        static int BattleShopCoin(int shopType)
        {
            foreach (string entry in Tables.Row("moba_config", 75001000)["store_type"].Split(','))
            {
                string[] parts = entry.Split(':');
                if (int.Parse(parts[0]) == shopType)
                {
                    return Tables.Int(Tables.Row("itembase", int.Parse(parts[1].Split(';')[0])), "subtype");
                }
            }
            return 0;
        }

        /// <summary>A purchase in a battle shop: the price of the count in the shop's coin goes, the goods go to the bag.</summary>
        bool BuyInBattleShop(CBuyShopItemSMsg209 msg)
        {
            int[] menus;
            if (!s_battleShopMenus.TryGetValue(msg.shopType, out menus))
            {
                return false;
            }
            Dictionary<string, string> row = BattleShopGoods(menus).Find(r => Tables.Int(r, "id") == msg.dataId && Tables.Int(r, "good_id") == msg.itemId);
            int coin = BattleShopCoin(msg.shopType);
            int cost = row != null ? Tables.Int(row, "price") * msg.itemBuyNum : 0;
            if (Role != null && row != null && msg.itemBuyNum > 0 && Role.Coin(coin) >= cost)
            {
                AddCoin(coin, -cost);
                GiveItem(msg.itemId, msg.itemBuyNum);
                Send(210, new SShopItemBuyResultMsg210 { item = BattleShopItem(row), shopType = msg.shopType });
            }
            return true;
        }
    }
}
