// Stand-in of the game's servers: the shop (Jade) and the mall (Silver, and Gold on its Gold tab) of the shop frame, sold from a few goods of
// the item table; a purchase takes its price from the role's coins and puts the goods in its bag, one it can't pay is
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
        /// <summary>A good on sale: its shop or mall row, its item and the item's sort and subtype, its price.</summary>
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

        static readonly Good[] s_shopGoods =
        {
            new Good { DataId = 71000001, ItemId = 30100001, Sort = 1, SubType = 1, Price = 20 },
            new Good { DataId = 71000002, ItemId = 30100002, Sort = 1, SubType = 1, Price = 50 },
            // The social goods: the rings of a confession, a gift, the rename card, the photo and film of the secrets, a horn.
            new Good { DataId = 70000918, ItemId = 30330002, Sort = 1, SubType = 1, Price = 10 },
            new Good { DataId = 70000917, ItemId = 30330003, Sort = 1, SubType = 1, Price = 30 },
            new Good { DataId = 71330001, ItemId = 30330001, Sort = 1, SubType = 1, Price = 5 },
            new Good { DataId = 71330002, ItemId = 50000079, Sort = 1, SubType = 1, Price = 20 },
            new Good { DataId = 71330003, ItemId = 30330004, Sort = 1, SubType = 1, Price = 5 },
            new Good { DataId = 71330004, ItemId = 30330005, Sort = 1, SubType = 1, Price = 5 },
            new Good { DataId = 71330006, ItemId = 30330007, Sort = 1, SubType = 1, Price = 5 },
        };

        static readonly Good[] s_mallGoods =
        {
            new Good { DataId = 72000001, ItemId = 30100001, Sort = 1, SubType = 1, Price = 300 },
            new Good { DataId = 72000002, ItemId = 30100002, Sort = 1, SubType = 1, Price = 800 },
            // The cave key that opens the personal dungeon's tiers and tries a lost run again.
            new Good { DataId = 72000004, ItemId = CaveKey, Sort = 1, SubType = 1, Price = 500 },
        };

        static readonly Good[] s_mallGoldGoods =
        {
            new Good { DataId = 72000003, ItemId = 30100002, Sort = 1, SubType = 1, Price = 400 },
        };

        /// <summary>The mall's goods of a buy type (none for the types it doesn't sell).</summary>
        static Good[] MallGoods(int buyType)
        {
            return buyType == MallSilver ? s_mallGoods : buyType == MallGold ? s_mallGoldGoods : new Good[0];
        }

        static List<TwoLevelMenu> Menu(Good[] goods)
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

        static Good Find(Good[] goods, int dataId, int itemId)
        {
            return System.Array.Find(goods, g => g.DataId == dataId && g.ItemId == itemId);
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
            ret.menuInfo.AddRange(Menu(s_shopGoods));
            Send(691, ret);
        }

        void OnShopList(CRequestShopListMsg207 msg)
        {
            var ret = new SSendShopListMsg208();
            foreach (Good good in s_shopGoods)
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
            Good good = Find(s_shopGoods, msg.dataId, msg.itemId);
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
