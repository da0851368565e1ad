// Stand-in of the game's servers: what the server keeps of a role for the recharge offers (daily charge, daily gift,
// growth fund, growth month cards, first and second recharge), the coin exchanges, the zero-yuan buy and the lucky cat.
using System.Collections.Generic;

namespace GameServer
{
    public partial class RoleState
    {
        /// <summary>The Jade that paid recharges gave, by day (yyyymmdd).</summary>
        public readonly Dictionary<int, int> RechargedJade = new Dictionary<int, int>();
        /// <summary>The recharges paid, by recharge id.</summary>
        public readonly HashSet<int> RechargesPaid = new HashSet<int>();
        /// <summary>The daily charge's rewards taken: today's tiers by "day:index", the cumulative ones by index.</summary>
        public readonly HashSet<string> DailyChargeTaken = new HashSet<string>();
        /// <summary>The day (yyyymmdd) the daily gift's free box was last taken.</summary>
        public int DailyBoxTakenOn;
        /// <summary>The daily gift packs bought (by pack id); the growth fund not bought (0), bought (1), its Jade taken (2); its tiers taken.</summary>
        public readonly HashSet<int> DailyGiftsBought = new HashSet<int>();
        public int FundState;
        public readonly List<int> FundTaken = new List<int>();
        /// <summary>The growth month cards bought, by card id, with their days left; the day (yyyymmdd) their last reward came.</summary>
        public readonly Dictionary<int, int> GrowthCards = new Dictionary<int, int>();
        public int GrowthCardsGivenOn;
        /// <summary>The month cards bought, by recharge id, with their days; the new month card's level (monthlycard_strengthen id).</summary>
        public readonly Dictionary<int, int> MonthCards = new Dictionary<int, int>();
        public int MonthCardLevel = 1;
        /// <summary>The day (yyyymmdd) each month card's daily reward was last taken, by recharge id.</summary>
        public readonly Dictionary<int, int> MonthCardTakenOn = new Dictionary<int, int>();
        /// <summary>The first and second recharge offers whose reward was taken, by offer id.</summary>
        public readonly List<int> OffersTaken = new List<int>();
        /// <summary>The coin exchanges made today (yyyymmdd) by exchange type.</summary>
        public int ExchangedOn;
        public readonly Dictionary<int, int> Exchanges = new Dictionary<int, int>();

        /// <summary>The Jade's item (a coin's item of the item table).</summary>
        public const int JadeItem = 50000003;
        /// <summary>The zero-yuan goods by id; the lucky cat's turns taken by day, its turns' records, its rewards taken.</summary>
        public readonly Dictionary<int, ZeroBuyGood> ZeroBuys = new Dictionary<int, ZeroBuyGood>();
        public readonly Dictionary<int, int> LuckCatTurns = new Dictionary<int, int>();
        public readonly List<message.PlutusCatRecord> LuckCatRecords = new List<message.PlutusCatRecord>();
        public readonly List<int> LuckCatTaken = new List<int>();
        /// <summary>The fashion buy's goods bought, by id: the day bought (yyyymmdd), or -1 once their Jade was taken back.</summary>
        public readonly Dictionary<int, int> FashionBuys = new Dictionary<int, int>();

        public int Recharged(int day)
        {
            int jade;
            return RechargedJade.TryGetValue(day, out jade) ? jade : 0;
        }

        public int RechargedInAll()
        {
            int all = 0;
            foreach (int jade in RechargedJade.Values)
            {
                all += jade;
            }
            return all;
        }
    }

    /// <summary>A role's zero-yuan good: the day (yyyymmdd) it was bought (0: not), the activity's days its gift was taken.</summary>
    public class ZeroBuyGood
    {
        public int BoughtOn;
        public readonly List<int> GiftDays = new List<int>();
    }
}
