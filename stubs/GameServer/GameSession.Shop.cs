// Stand-in of the game's servers: the shop (Jade) and the mall (Silver, and Gold on its Gold tab) of the shop frame, sold from the rows
// of the shop and mall tables; a purchase takes its price from the role's coins and puts the goods in its bag, one it can't pay is
// refused with the client's own notice for that. A good whose shop or mall row has a limit (the shop's limit_day,
// limit_week, the mall's limit_lifetime: the role's purchases of today, this week, ever) is listed with what is left of
// it, and a purchase past it is refused with the client's own notice of that limit.
using System;
using System.Collections.Generic;
using System.Linq;
using message;

namespace GameServer
{
    public partial class GameSession
    {
        /// <summary>A good on sale: its shop or mall row, its item, the menu it is listed under (sort, subtype), its price.</summary>
        class Good
        {
            public int DataId;
            public int ItemId;
            public int Sort;
            public int SubType;
            public int Price;
        }

        /// <summary>The mall's buy type that costs Silver (EMallBuyType.Silver).</summary>
        const int MallSilver = 1;
        /// <summary>The mall's buy type that costs Gold (EMallBuyType.Coin, its Gold tab), as the client counts it.</summary>
        const int MallGold = 7;
        /// <summary>The client's notice of a purchase the role can't pay.</summary>
        const int CantPayTxt = 90094420;
        /// <summary>The client's notices of a day's, a week's and a lifetime's limit reached, by the limit's column.</summary>
        static readonly Dictionary<string, int> s_limitTxts = new Dictionary<string, int> { { "limit_day", 90090390 }, { "limit_week", 90090391 }, { "limit_lifetime", 90200506 } };

        /// <summary>
        /// The shop's goods: the shop table's rows of no shop type (a row whose types name shop types is sold in those shops,
        /// GameSession.BattleShop), each under its item's sort and subtype, as the client lists them (CShopItems).
        /// </summary>
        static List<Good> ShopGoods()
        {
            return Tables.Rows("shop").Where(row => Types(row).Length == 0).Select(row => NewGood(row, "price", 0)).ToList();
        }

        /// <summary>
        /// The mall's goods of a buy type (none for the types it doesn't sell): the mall table's rows of a price_silver for Silver,
        /// and for Gold those of a price_gold and types, under each of them and all under one sort, the first one's, as the
        /// client lists a Gold good (CShopItems.InsertShopItem, CShopItemByType.InsertShopItem).
        /// </summary>
        static List<Good> MallGoods(int buyType)
        {
            var goods = new List<Good>();
            foreach (Dictionary<string, string> row in Tables.Rows("mall"))
            {
                if (buyType == MallSilver && Tables.Int(row, "price_silver") > 0)
                {
                    goods.Add(NewGood(row, "price_silver", 0));
                }
                else if (buyType == MallGold && Tables.Int(row, "price_gold") > 0)
                {
                    goods.AddRange(Types(row).Select(type => NewGood(row, "price_gold", type)));
                }
            }
            if (buyType == MallGold)
            {
                goods.ForEach(good => good.Sort = goods[0].Sort);
            }
            return goods;
        }

        /// <summary>A shop or mall row's types (the client's arrShopTypes).</summary>
        static int[] Types(Dictionary<string, string> row)
        {
            string types;
            return row.TryGetValue("types", out types) ? types.Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries).Select(int.Parse).ToArray() : new int[0];
        }

        /// <summary>The good of a row: its good_id, the item's sort and subtype (or the subtype given), the price in the column.</summary>
        static Good NewGood(Dictionary<string, string> row, string price, int subType)
        {
            Dictionary<string, string> item = Tables.Row("itembase", Tables.Int(row, "good_id"));
            return new Good { DataId = Tables.Int(row, "id"), ItemId = Tables.Int(row, "good_id"), Sort = Tables.Int(item, "sort"), SubType = subType > 0 ? subType : Tables.Int(item, "subtype"), Price = Tables.Int(row, price) };
        }

        static List<TwoLevelMenu> Menu(List<Good> goods)
        {
            var menu = new List<TwoLevelMenu>();
            foreach (Good good in goods)
            {
                TwoLevelMenu sort = menu.Find(m => m.patentType == good.Sort);
                if (sort == null)
                {
                    sort = new TwoLevelMenu { patentType = good.Sort };
                    menu.Add(sort);
                }
                if (!sort.subType.Contains(good.SubType))
                {
                    sort.subType.Add(good.SubType);
                }
            }
            return menu;
        }

        static Good Find(List<Good> goods, int dataId, int itemId)
        {
            return goods.Find(g => g.DataId == dataId && g.ItemId == itemId);
        }

        /// <summary>Takes the price of count goods in the coin, puts them in the bag; false when the coins are too few.</summary>
        bool Pay(Good good, int count, int coinType)
        {
            if (good == null || count <= 0 || Role.Coin(coinType) < good.Price * count)
            {
                return false;
            }
            AddCoin(coinType, -good.Price * count);
            GiveItem(good.ItemId, count);
            Role.GoodsBought.Add(new[] { good.DataId, Today(), ThisWeek(), count });
            return true;
        }

        /// <summary>The week of today (weeks from a Monday).</summary>
        static int ThisWeek()
        {
            return (int)((DateTime.Today - new DateTime(2024, 1, 1)).TotalDays / 7);
        }

        /// <summary>
        /// What the role may still buy of the good under its table row's limit in the column (limit_day, limit_week,
        /// limit_lifetime: its purchases of today, this week, ever), -1 where the row has none (0).
        /// </summary>
        int Left(string table, int dataId, string column)
        {
            int limit = Tables.Int(Tables.Row(table, dataId), column);
            int bought = Role.GoodsBought.Where(b => b[0] == dataId && (column == "limit_day" ? b[1] == Today() : column != "limit_week" || b[2] == ThisWeek())).Sum(b => b[3]);
            return limit > 0 ? limit - bought : -1;
        }

        /// <summary>
        /// The first of the limits in the columns that a purchase of the count is past (more than is left, or anything when
        /// nothing is), refused with its notice (41); else null.
        /// </summary>
        string PastLimit(string table, Good good, int count, params string[] columns)
        {
            string past = Array.Find(columns, column =>
            {
                int left = Left(table, good.DataId, column);
                return left == 0 || left > 0 && count > left;
            });
            if (past != null)
            {
                Send(41, new SAlertMsg41 { txtData = new TxtDataMsg { txtId = s_limitTxts[past] } });
            }
            return past;
        }

        void OnShopTitleList(CRequestShopTitleListMsg690 msg)
        {
            var ret = new SResponseShopTitleListMsg691();
            ret.menuInfo.AddRange(Menu(ShopGoods()));
            Send(691, ret);
        }

        void OnShopList(CRequestShopListMsg207 msg)
        {
            var ret = new SSendShopListMsg208();
            foreach (Good good in ShopGoods())
            {
                if (good.Sort == msg.sort && good.SubType == msg.subType)
                {
                    ret.item.Add(ShopItem(good));
                }
            }
            Send(208, ret);
        }

        ShopItemData ShopItem(Good good)
        {
            // -1: no day or week limit, no stock.
            return new ShopItemData { dataId = good.DataId, itemId = good.ItemId, baseValue = good.Price, discountValue = good.Price, daySellNum = Left("shop", good.DataId, "limit_day"), weekSellNum = Left("shop", good.DataId, "limit_week"), totalNum = -1 };
        }

        void OnBuyShopItem(CBuyShopItemSMsg209 msg)
        {
            if (BuyInBattleShop(msg))
            {
                return;
            }
            Good good = Find(ShopGoods(), msg.dataId, msg.itemId);
            if (Role != null && good != null && PastLimit("shop", good, msg.itemBuyNum, "limit_day", "limit_week") != null)
            {
                return;
            }
            if (Role != null && Pay(good, msg.itemBuyNum, Jade))
            {
                Send(210, new SShopItemBuyResultMsg210 { item = ShopItem(good), shopType = msg.shopType });
            }
            else if (Role != null && good != null)
            {
                Send(41, new SAlertMsg41 { txtData = new TxtDataMsg { txtId = CantPayTxt } });
            }
        }

        void OnMallTitleList(CRequestMallTitleListMsg692 msg)
        {
            var ret = new SResponseMallTitleListMsg693();
            ret.menuInfo.AddRange(Menu(MallGoods(msg.itemBuyType)));
            Send(693, ret);
        }

        void OnMallList(CRequestMallListMsg217 msg)
        {
            var ret = new SSendMallListMsg218();
            foreach (Good good in MallGoods(msg.itemBuyType))
            {
                if (good.Sort == msg.sort && good.SubType == msg.subType)
                {
                    ret.item.Add(MallItem(good, msg.itemBuyType));
                }
            }
            Send(218, ret);
        }

        MallItemData MallItem(Good good, int buyType)
        {
            // The client's price is baseValue * floatValue * interestDiscount / 10000; -1: no day or week limit, no stock.
            return new MallItemData { dataId = good.DataId, itemId = good.ItemId, itemBuyType = buyType, baseValue = good.Price, floatValue = 100, interestDiscount = 100, daySellNum = -1, weekSellNum = -1, totalNum = -1, lifeNum = Left("mall", good.DataId, "limit_lifetime") };
        }

        void OnBuyMallItem(CBuyMallItemMsg219 msg)
        {
            Good good = Find(MallGoods(msg.itemBuyType), msg.dataId, msg.itemId);
            if (Role != null && good != null && PastLimit("mall", good, msg.itemBuyNum, "limit_lifetime") != null)
            {
                return;
            }
            if (Role != null && Pay(good, msg.itemBuyNum, msg.itemBuyType == MallGold ? Gold : Silver))
            {
                Send(220, new SMallItemBuyResultMsg220 { result = 0, item = MallItem(good, msg.itemBuyType) });
            }
            else if (Role != null && good != null)
            {
                Send(41, new SAlertMsg41 { txtData = new TxtDataMsg { txtId = CantPayTxt } });
            }
        }
    }
}
