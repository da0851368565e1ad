// Stand-in of the game's servers: the black market. A role puts goods of its bag on sale at a price a piece (Gold);
// every role on the server sees the listings and buys them at that price: the goods go to the buyer's bag, the Gold
// to the seller; the seller may take its listing down again. A role keeps listings among its favorites, and finds them
// by type, name and page.
using System.Collections.Generic;
using message;

namespace GameServer
{
    public partial class GameSession
    {
        /// <summary>A listing stays on sale a day (seconds).</summary>
        const int SaleTime = 86400;
        /// <summary>Listings a page holds: the six rows a page of the client's list of other sellers' goods.</summary>
        const int MarketPageSize = 6;

        BlackMarketItemInfo MarketItem(Market.Listing listing)
        {
            var item = new BlackMarketItemInfo { id = listing.Id, currPrice = listing.Price, fixedPrice = listing.Price, beginTime = listing.BeginTime, remainTime = SaleTime };
            item.itemInfo = new NormalItemInfo { itemModelId = listing.ItemId, itemCount = listing.Num };
            // How many roles keep it among their favorites.
            foreach (LoginRoleInfo info in m_server.Roles())
            {
                RoleState role = m_server.FindRole(info.roleId);
                if (role != null)
                {
                    lock (role.MarketFavorites)
                    {
                        item.favoriteTimes += role.MarketFavorites.Contains(listing.Id) ? 1 : 0;
                    }
                }
            }
            return item;
        }

        /// <summary>The listings of the page (from 0).</summary>
        void AddPage(List<BlackMarketItemInfo> items, List<Market.Listing> listings, int pageIndex)
        {
            for (int i = System.Math.Max(pageIndex, 0) * MarketPageSize; i < listings.Count && i < (pageIndex + 1) * MarketPageSize; i++)
            {
                items.Add(MarketItem(listings[i]));
            }
        }

        /// <summary>The listings of the item type (itembase sort) asked for, of its subtype, name and quality where asked.</summary>
        List<Market.Listing> MarketListings(int itemType, int subType, int nameId, int quality)
        {
            return m_server.Market.Find(l =>
            {
                var row = Tables.Row("itembase", l.ItemId);
                return row != null && Tables.Int(row, "sort") == itemType && (subType <= 0 || Tables.Int(row, "subtype") == subType)
                    && (nameId == 0 || Tables.Int(row, "name_id") == nameId) && (quality <= 0 || Tables.Int(row, "quality") == quality);
            });
        }

        void OnMarketSellInfo(CGetBlackMarketSellInfoMsg213 msg)
        {
            // The client's favorites show five a page.
            int favorites = Role != null ? Role.MarketFavorites.Count : 0;
            Send(216, new SBlackMarketSellInfoMsg216 { mySalePageCount = 1, favoritePageCount = System.Math.Max(1, (favorites + 4) / 5) });
        }

        /// <summary>The role's favorites that are still on sale.</summary>
        void OnMarketInterests(CGetBlackMarketInterestListMsg190 msg)
        {
            var ret = new SBlackMarketInterestListMsg191();
            string[] ids = new string[0];
            if (Role != null)
            {
                lock (Role.MarketFavorites)
                {
                    ids = Role.MarketFavorites.ToArray();
                }
            }
            foreach (string id in ids)
            {
                Market.Listing listing = m_server.Market.Find(id);
                if (listing != null)
                {
                    ret.itemInfos.Add(MarketItem(listing));
                }
            }
            Send(191, ret);
        }

        /// <summary>A listing on sale goes to the role's favorites; one sold or gone is not answered.</summary>
        void OnMarketAddFavorite(CBlackMarketAddToFavoritesMsg203 msg)
        {
            if (Role == null || m_server.Market.Find(msg.id) == null)
            {
                return;
            }
            lock (Role.MarketFavorites)
            {
                if (!Role.MarketFavorites.Contains(msg.id))
                {
                    Role.MarketFavorites.Add(msg.id);
                }
            }
            Send(204, new SBlackMarketAddToFavoritesResultMsg204 { id = msg.id });
        }

        void OnMarketRemoveFavorite(CBlackMarketRemoveFavoritesMsg205 msg)
        {
            bool removed = false;
            if (Role != null)
            {
                lock (Role.MarketFavorites)
                {
                    removed = Role.MarketFavorites.Remove(msg.id);
                }
            }
            Send(206, new SBlackMarketRemoveFavoritesResultMsg206 { id = msg.id, success = removed });
        }

        /// <summary>The price of the listings asked for, and whether they are still on sale.</summary>
        void OnMarketSaleItems(CGetBlackMarketGetSaleItemBaseInfoMsg223 msg)
        {
            var ret = new SBlackMarketGetSaleItemBaseInfoMsg224();
            foreach (string id in msg.ids)
            {
                Market.Listing listing = m_server.Market.Find(id);
                ret.itemInfos.Add(new BlackMarketSaleItemBaseInfo { id = id, onSell = listing != null, currPrice = listing != null ? listing.Price : 0 });
            }
            Send(224, ret);
        }

        /// <summary>A page of the other sellers' listings of the item.</summary>
        void OnMarketOthersSell(CBlackMarketGetOthersSellMsg201 msg)
        {
            var ret = new SBlackMarketOthersSellMsg214 { itemModelId = msg.itemModelId, pageIndex = msg.pageIndex };
            List<Market.Listing> listings = m_server.Market.Find(l => l.ItemId == msg.itemModelId && (Role == null || l.SellerId != Role.Info.roleId));
            AddPage(ret.items, listings, msg.pageIndex);
            Send(214, ret);
        }

        /// <summary>The pages of the listings that the buy list's request with these fields gives.</summary>
        void OnMarketPageCount(CGetBlackMarketPageCountMsg234 msg)
        {
            int count = MarketListings(msg.itemType, msg.subType, msg.nameId, msg.quality).Count;
            Send(235, new SBlackMarketPageCountMsg235 { itemType = msg.itemType, subType = msg.subType, pageCount = (count + MarketPageSize - 1) / MarketPageSize });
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

        /// <summary>A page of the listings asked for (a search names the item's name), by their price up or down.</summary>
        void OnMarketItemList(CGetBlackMarketItemListMsg192 msg)
        {
            var ret = new SBlackMarketItemListMsg193();
            List<Market.Listing> listings = MarketListings(msg.itemType, msg.itemSubType, msg.nameId, msg.quality);
            listings.Sort((a, b) => msg.orderByPriceASC ? a.Price.CompareTo(b.Price) : b.Price.CompareTo(a.Price));
            AddPage(ret.itemInfos, listings, msg.pageIndex);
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

        /// <summary>The role's own listing leaves the market and its goods go back to its bag; one sold or gone: result 1.</summary>
        void OnMarketWithdraw(CBlackMarketWithdrawItemMsg262 msg)
        {
            var ret = new SBlackMarketWithdrawItemResultMsg263 { id = msg.id, result = 1 };
            Market.Listing listing = m_server.Market.Find(msg.id);
            int num = listing != null ? listing.Num : 0;
            if (Role != null && listing != null && listing.SellerId == Role.Info.roleId && m_server.Market.Take(listing, num))
            {
                GiveItem(listing.ItemId, num);
                ret.result = 0;
            }
            Send(263, ret);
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
