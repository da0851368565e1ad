// Stand-in of the game's servers: the black market's listings, kept for as long as the server runs.
using System.Collections.Generic;

namespace GameServer
{
    public class Market
    {
        /// <summary>Goods a role put on sale: so many of an item at a price a piece.</summary>
        public class Listing
        {
            public string Id;
            public int SellerId;
            public int ItemId;
            public int Num;
            public int Price;
            public long BeginTime;
        }

        readonly List<Listing> m_ltListings = new List<Listing>();
        int m_nNextId;

        public Listing Add(int sellerId, int itemId, int num, int price, long beginTime)
        {
            lock (m_ltListings)
            {
                var listing = new Listing { Id = "bm" + (++m_nNextId), SellerId = sellerId, ItemId = itemId, Num = num, Price = price, BeginTime = beginTime };
                m_ltListings.Add(listing);
                return listing;
            }
        }

        public List<Listing> Find(System.Predicate<Listing> match)
        {
            lock (m_ltListings)
            {
                return m_ltListings.FindAll(match);
            }
        }

        /// <summary>The listing of the id; null where it sold or never was.</summary>
        public Listing Find(string id)
        {
            lock (m_ltListings)
            {
                return m_ltListings.Find(l => l.Id == id);
            }
        }

        /// <summary>Takes num of the listing (when it has them); the listing goes when none are left.</summary>
        public bool Take(Listing listing, int num)
        {
            lock (m_ltListings)
            {
                if (num <= 0 || listing.Num < num || !m_ltListings.Contains(listing))
                {
                    return false;
                }
                listing.Num -= num;
                if (listing.Num == 0)
                {
                    m_ltListings.Remove(listing);
                }
                return true;
            }
        }
    }
}
