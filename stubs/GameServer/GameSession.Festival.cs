// Stand-in of the game's servers: the festival vote. The festivals are the rows of the client's multipactiveday table;
// each role may vote once a day for one of them, the server counts the votes, and a festival that has FestivalVotesToWin
// votes has won (its day turns to the result).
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
            festival.endSurplusTime = (long)(DateTime.Today.AddDays(1) - DateTime.Now).TotalMilliseconds;
            return festival;
        }

        int FestivalCount(int id)
        {
            int count;
            return m_server.FestivalVotes.TryGetValue(id, out count) ? count : 0;
        }
    }
}
