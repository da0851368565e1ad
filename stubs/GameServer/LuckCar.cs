// Stand-in of the game's servers: the draw-card rounds (the luck car) of the whole server. A round buys until the
// midnight after it began (server time, UTC): roles put their draw cards into its pool, each card adding gameconfig's
// drawcard_use_money. At its end the round is settled: one winner, drawn among the roles that put cards in (a card one
// chance), wins the pool in silver (the round's one prize, index 1), and the settled round shows for SettledTime; then
// the next round begins. The console's "open luckcar" ends the round's buying now.
using System;
using System.Collections.Generic;
using System.Linq;

namespace GameServer
{
    public class LuckCar
    {
        /// <summary>How long a settled round shows before the next one begins.</summary>
        public TimeSpan SettledTime = TimeSpan.FromMinutes(10);

        readonly object m_lock = new object();
        readonly Random m_random = new Random();
        /// <summary>The cards that each role (by id) put into the round's pool, and the roles' names.</summary>
        readonly Dictionary<int, int> m_dicCards = new Dictionary<int, int>();
        readonly Dictionary<int, string> m_dicNames = new Dictionary<int, string>();
        DateTimeOffset m_buyEnd = DateTimeOffset.MinValue;

        /// <summary>The round's id (the number of its buying's last day), whether it is settled, its winner (0 for none) and
        /// whether the winner took the prize; the prize and winner's name (null for none) of the round settled before it.</summary>
        public long Round { get; private set; }
        public bool Settled { get; private set; }
        public int Winner { get; private set; }
        public bool Taken { get; private set; }
        public int PastPrize { get; private set; }
        public string PastWinner { get; private set; }

        /// <summary>The round as it stands now: a settled one past its showing gives way to the next, a round past its buying is settled.</summary>
        public void Update(int cardMoney)
        {
            lock (m_lock)
            {
                DateTimeOffset now = DateTimeOffset.UtcNow;
                if (now >= m_buyEnd + SettledTime)
                {
                    if (Settled)
                    {
                        PastPrize = Pool(cardMoney);
                        PastWinner = NameOf(Winner);
                    }
                    m_buyEnd = new DateTimeOffset(now.UtcDateTime.Date.AddDays(1), TimeSpan.Zero);
                    Round = m_buyEnd.ToUnixTimeSeconds() / 86400 - 1;
                    m_dicCards.Clear();
                    Settled = false;
                    Winner = 0;
                    Taken = false;
                }
                if (now >= m_buyEnd && !Settled)
                {
                    Settled = true;
                    int draw = m_random.Next(Math.Max(1, m_dicCards.Values.Sum()));
                    foreach (KeyValuePair<int, int> cards in m_dicCards)
                    {
                        if (Winner == 0 && (draw -= cards.Value) < 0)
                        {
                            Winner = cards.Key;
                        }
                    }
                }
            }
        }

        /// <summary>The name of a role of the round (null for none).</summary>
        public string NameOf(int roleId)
        {
            lock (m_lock)
            {
                string name;
                return m_dicNames.TryGetValue(roleId, out name) ? name : null;
            }
        }

        /// <summary>Ends the round's buying now (the console's line).</summary>
        public void EndBuying()
        {
            lock (m_lock)
            {
                if (!Settled)
                {
                    m_buyEnd = DateTimeOffset.UtcNow;
                }
            }
        }

        /// <summary>When the round's state ends: its buying, or its showing once settled (ms of the server's clock).</summary>
        public long StateEnd
        {
            get { return ((Settled ? m_buyEnd + SettledTime : m_buyEnd)).ToUnixTimeMilliseconds(); }
        }

        /// <summary>The cards the role put into the round.</summary>
        public int Cards(int roleId)
        {
            lock (m_lock)
            {
                int cards;
                return m_dicCards.TryGetValue(roleId, out cards) ? cards : 0;
            }
        }

        /// <summary>The pool: every card of the round.</summary>
        public int Pool(int cardMoney)
        {
            lock (m_lock)
            {
                return m_dicCards.Values.Sum() * cardMoney;
            }
        }

        /// <summary>The role's cards go into the pool while the round buys and holds at most max of the role's.</summary>
        public bool Put(int roleId, string name, int count, int max)
        {
            lock (m_lock)
            {
                if (Settled || count <= 0 || Cards(roleId) + count > max)
                {
                    return false;
                }
                m_dicCards[roleId] = Cards(roleId) + count;
                m_dicNames[roleId] = name;
                return true;
            }
        }

        /// <summary>The winner takes the round's prize once: false for another role, another round or a second take.</summary>
        public bool Take(int roleId, long round)
        {
            lock (m_lock)
            {
                if (!Settled || Taken || Winner != roleId || round != Round)
                {
                    return false;
                }
                Taken = true;
                return true;
            }
        }
    }
}
