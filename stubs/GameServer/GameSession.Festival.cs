// Stand-in of the game's servers: the festival vote. The festivals are the rows of the client's multipactiveday table;
// each role may vote once a day for one of them, the server counts the votes, and a festival that has FestivalVotesToWin
// votes has won (its day turns to the result). On the result day each role takes or buys the won festival's items (its
// item1: rows of multipactiveday_item, whose first pair is what a row gives and the next its prices, one a time taken).
using System;
using System.Collections.Generic;
using message;

namespace GameServer
{
    public partial class GameSession
    {
        const int FestivalVoteDay = 1;
        const int FestivalResultDay = 2;
        const int FestivalVotesToWin = 2;

        void OnMultiplyActiveDay(CMultiplyActiveDay2622 msg)
        {
            var ret = new SMultiplyActiveDay2623();
            ret.activeDayType = FestivalVoteDay;
            foreach (Dictionary<string, string> row in Tables.Rows("multipactiveday"))
            {
                MultiplyData festival = FestivalData(Tables.Int(row, "id"));
                ret.multiplyData.Add(festival);
                ret.activeDayType = festival.successFul ? FestivalResultDay : ret.activeDayType;
            }
            Send(2623, ret);
        }

        /// <summary>A vote for a festival, counted once a day for the role; the answer is the festival's count.</summary>
        void OnMultiplyActiveDayVote(CMultiplyActiveDayVote2626 msg)
        {
            if (Tables.Row("multipactiveday", msg.multiplyActiveId) == null)
            {
                return;
            }
            lock (m_server.SocialLock)
            {
                if (Role.FestivalVotedOn != Today())
                {
                    Role.FestivalVotedOn = Today();
                    Role.FestivalVotedFor = msg.multiplyActiveId;
                    m_server.FestivalVotes[msg.multiplyActiveId] = FestivalCount(msg.multiplyActiveId) + 1;
                }
            }
            var ret = new SMultiplyActiveDayVote2628();
            ret.multiplyData = FestivalData(msg.multiplyActiveId);
            Send(2628, ret);
        }

        MultiplyData FestivalData(int id)
        {
            var festival = new MultiplyData();
            festival.multiplyActiveId = id;
            lock (m_server.SocialLock)
            {
                festival.multiplyActiveNum = FestivalCount(id);
            }
            // The client's progress is the count times this share of the votes to win.
            festival.multiplyActiveValue = (1.0 / FestivalVotesToWin).ToString(System.Globalization.CultureInfo.InvariantCulture);
            festival.successFul = festival.multiplyActiveNum >= FestivalVotesToWin;
            // The festival's day ends at midnight: the client counts down to it from the server's time (ms since 1970).
            festival.endSurplusTime = new DateTimeOffset(DateTime.Today.AddDays(1)).ToUnixTimeMilliseconds();
            foreach (string item in Tables.Row("multipactiveday", id)["item1"].Split(',', ':'))
            {
                festival.multiplyItem.Add(FestivalItem(int.Parse(item)));
            }
            return festival;
        }

        /// <summary>
        /// A won festival's item taken (a price of 0, by a role that voted for the festival) or bought: its next price leaves
        /// the role's coins (the price's item names the coin), what it gives goes into the bag, and the role's count of it
        /// grows; too few coins, none left, or a free item for a role that did not vote for it fail.
        /// </summary>
        void OnMultiplyActiveDayBuyOrGet(CMultiplyActiveDayBuyOrGet2624 msg)
        {
            Dictionary<string, string> row = Tables.Row("multipactiveday_item", msg.multiplyItemId);
            Dictionary<string, string> festival = Tables.Row("multipactiveday", msg.multiplyActiveId);
            var ret = new SMultiplyActiveDayBuyOrGet2625();
            ret.multiplyActiveId = msg.multiplyActiveId;
            if (row != null && festival != null && FestivalData(msg.multiplyActiveId).successFul
                && Array.IndexOf(festival["item1"].Split(',', ':'), msg.multiplyItemId.ToString()) >= 0)
            {
                List<int[]> tiers = Tables.Costs(row["activeday_item_value"]);
                int owned = Role.FestivalItem(msg.multiplyItemId);
                int coin = owned + 1 < tiers.Count && tiers[owned + 1][1] > 0 ? Tables.Int(Tables.Row("itembase", tiers[owned + 1][0]), "subtype") : 0;
                ret.result = owned + 1 < tiers.Count && (coin == 0 ? Role.FestivalVotedFor == msg.multiplyActiveId : Role.Coin(coin) >= tiers[owned + 1][1]);
                if (ret.result)
                {
                    if (coin != 0)
                    {
                        AddCoin(coin, -tiers[owned + 1][1]);
                    }
                    GiveItem(tiers[0][0], tiers[0][1]);
                    Role.FestivalItems[msg.multiplyItemId] = owned + 1;
                }
            }
            ret.multiplyItem = FestivalItem(msg.multiplyItemId);
            Send(2625, ret);
        }

        MultiplyItem FestivalItem(int id)
        {
            var item = new MultiplyItem();
            item.multiplyItemId = id;
            item.multiplyCount = Role.FestivalItem(id);
            return item;
        }

        int FestivalCount(int id)
        {
            int count;
            return m_server.FestivalVotes.TryGetValue(id, out count) ? count : 0;
        }
    }
}
