// Stand-in of the game's servers: the black market. A role puts goods of its bag on sale at a price a piece (Gold);
// every role on the server sees the listings and buys them at that price: the goods go to the buyer's bag, the Gold
// to the seller.
using message;

namespace GameServer
{
    public partial class GameSession
    {
        /// <summary>A listing stays on sale a day (seconds).</summary>
        const int SaleTime = 86400;

        static BlackMarketItemInfo MarketItem(Market.Listing listing)
        {
            var item = new BlackMarketItemInfo { id = listing.Id, currPrice = listing.Price, fixedPrice = listing.Price, beginTime = listing.BeginTime, remainTime = SaleTime };
            item.itemInfo = new NormalItemInfo { itemModelId = listing.ItemId, itemCount = listing.Num };
            return item;
        }

        void OnMarketSellInfo(CGetBlackMarketSellInfoMsg213 msg)
        {
            Send(216, new SBlackMarketSellInfoMsg216 { mySalePageCount = 1, favoritePageCount = 1 });
        }

        void OnMarketInterests(CGetBlackMarketInterestListMsg190 msg)
        {
            Send(191, new SBlackMarketInterestListMsg191());
        }

        void OnMarketMySells(CBlackMarketGetMySellsMsg202 msg)
        {
            var ret = new SBlackMarketMySellsMsg215();
            foreach (Market.Listing listing in m_server.Market.Find(l => Role != null && l.SellerId == Role.Info.roleId))
            {
                ret.items.Add(MarketItem(listing));
            }
            Send(215, ret);
        }

        /// <summary>The listings of the item type (itembase sort) and subtype asked for (0: every subtype).</summary>
        void OnMarketItemList(CGetBlackMarketItemListMsg192 msg)
        {
            var ret = new SBlackMarketItemListMsg193();
            foreach (Market.Listing listing in m_server.Market.Find(l => true))
            {
                var row = Tables.Row("itembase", listing.ItemId);
                if (row != null && Tables.Int(row, "sort") == msg.itemType && (msg.itemSubType == 0 || Tables.Int(row, "subtype") == msg.itemSubType))
                {
                    ret.itemInfos.Add(MarketItem(listing));
                }
            }
            Send(193, ret);
        }

        /// <summary>The price the market recommends for an item: its itembase auction_price.</summary>
        void OnMarketRecommendPrice(CGetRecommendedPriceMsg194 msg)
        {
            var row = Tables.Row("itembase", msg.itemModelId);
            Send(212, new SBlackMarketRecommendPriceMsg212 { itemModelId = msg.itemModelId, recommendPrice = row != null ? Tables.Int(row, "auction_price") : 0 });
        }

        void OnMarketSell(CBlackMarketSellItemMsg195 msg)
        {
            var ret = new SBlackMarketSellItemResultMsg200();
            if (Role == null || msg.currPrice <= 0)
            {
                // EBlackSellItemReasonType.PriceNotEnough
                ret.reasonType = 4;
            }
            else if (msg.num <= 0 || Role.Count(msg.itemModelId) < msg.num)
            {
                // EBlackSellItemReasonType.CantSell
                ret.reasonType = 2;
            }
            else
            {
                TakeItem(msg.itemModelId, msg.num);
                ret.success = true;
                ret.item = MarketItem(m_server.Market.Add(Role.Info.roleId, msg.itemModelId, msg.num, msg.currPrice, 0));
            }
            Send(200, ret);
        }

        void OnMarketBuy(CBlackMarketBuyWithFixedPriceMsg198 msg)
        {
            var ret = new SBlackMarketBuyWithFixedPriceResultMsg199 { id = msg.id };
            Market.Listing listing = m_server.Market.Find(l => l.Id == msg.id).Find(l => true);
            if (Role == null || listing == null)
            {
                // EPriceReasonType.SellOut
                ret.reasonType = 2;
            }
            else if (Role.Coin(Gold) < listing.Price * msg.num)
            {
                // EPriceReasonType.GoldLack
                ret.reasonType = 4;
                ret.currPrice = listing.Price * msg.num;
            }
            else if (!m_server.Market.Take(listing, msg.num))
            {
                // EPriceReasonType.CountChanged
                ret.reasonType = 5;
            }
            else
            {
                int price = listing.Price * msg.num;
                AddCoin(Gold, -price);
                GiveItem(listing.ItemId, msg.num);
                RoleState seller = m_server.FindRole(listing.SellerId);
                if (seller != null)
                {
                    seller.Coins[Gold] = seller.Coin(Gold) + price;
                    if (seller.Session != null)
                    {
                        seller.Session.SendCoin(Gold, seller.Coin(Gold));
                    }
                }
                ret.success = true;
                ret.currPrice = price;
                ret.surplus = listing.Num;
            }
            Send(199, ret);
        }
    }
}
