// Stand-in of the game's servers: the treasure hunt (raiders of the lost ark) of the whole server. Its sign-up is open
// for an hour; a line of the hunt opens when two roles have signed up (or the hour is out) and runs half an hour (a
// setting, LineTime), then the sign-up opens again: a clock hands the line's roles to LineClosed as it closes. A role's
// state is ERaidersLostArkApplyStatus's: 0 open, 1 signed up, 2 the line open and signed up, 3 the line open without
// the role.
using System;
using System.Collections.Generic;
using System.Threading;

namespace GameServer
{
    public class RaidersHunt
    {
        public const int LineRoles = 2;
        static readonly TimeSpan SignUpTime = TimeSpan.FromHours(1);
        /// <summary>How long a line runs.</summary>
        public TimeSpan LineTime = TimeSpan.FromMinutes(30);
        /// <summary>What the server does with the roles of a line that closed (their ids).</summary>
        public Action<List<int>> LineClosed;

        readonly HashSet<int> m_setSignedUp = new HashSet<int>();
        readonly HashSet<int> m_setAutoEnter = new HashSet<int>();
        DateTimeOffset m_signUpEnd = DateTimeOffset.MinValue;
        DateTimeOffset m_lineStart = DateTimeOffset.MinValue;
        /// <summary>The roles of the line that closed last, until the clock hands them on.</summary>
        List<int> m_ltClosed;
        readonly Timer m_clock;

        public RaidersHunt()
        {
            m_clock = new Timer(Tick, null, 1000, 1000);
        }

        DateTimeOffset LineEnd
        {
            get { return m_lineStart == DateTimeOffset.MinValue ? DateTimeOffset.MinValue : m_lineStart + LineTime; }
        }

        /// <summary>The role's state and when its phase ends (seconds of the server's clock).</summary>
        public int State(int roleId, out int phaseEnd)
        {
            lock (m_setSignedUp)
            {
                Advance();
                bool signed = m_setSignedUp.Contains(roleId);
                bool line = LineEnd > DateTimeOffset.UtcNow;
                phaseEnd = (int)(line ? LineEnd : m_signUpEnd).ToUnixTimeSeconds();
                return line ? (signed ? 2 : 3) : (signed ? 1 : 0);
            }
        }

        /// <summary>Signs the role up while the sign-up is open (false when it is not, or the role already is).</summary>
        public bool SignUp(int roleId, out int lineStart)
        {
            lock (m_setSignedUp)
            {
                Advance();
                bool open = LineEnd <= DateTimeOffset.UtcNow;
                bool signed = open && m_setSignedUp.Add(roleId);
                if (signed && m_setSignedUp.Count >= LineRoles)
                {
                    OpenLine();
                }
                lineStart = (int)m_signUpEnd.ToUnixTimeSeconds();
                return signed;
            }
        }

        public bool AutoEnter(int roleId)
        {
            lock (m_setSignedUp)
            {
                return m_setAutoEnter.Contains(roleId);
            }
        }

        public void SetAutoEnter(int roleId, bool on)
        {
            lock (m_setSignedUp)
            {
                if (on)
                {
                    m_setAutoEnter.Add(roleId);
                }
                else
                {
                    m_setAutoEnter.Remove(roleId);
                }
            }
        }

        /// <summary>An hour of sign-up out opens the line; a line run out opens the sign-up again.</summary>
        void Advance()
        {
            DateTimeOffset now = DateTimeOffset.UtcNow;
            if (m_lineStart > DateTimeOffset.MinValue && LineEnd <= now)
            {
                m_ltClosed = new List<int>(m_setSignedUp);
                m_lineStart = DateTimeOffset.MinValue;
                m_signUpEnd = DateTimeOffset.MinValue;
                m_setSignedUp.Clear();
            }
            if (m_signUpEnd == DateTimeOffset.MinValue)
            {
                m_signUpEnd = now + SignUpTime;
            }
            else if (m_lineStart == DateTimeOffset.MinValue && m_signUpEnd <= now)
            {
                OpenLine();
            }
        }

        void OpenLine()
        {
            m_signUpEnd = m_lineStart = DateTimeOffset.UtcNow;
        }

        /// <summary>Each second: a line run out closes, and its roles go to LineClosed.</summary>
        void Tick(object state)
        {
            List<int> closed;
            lock (m_setSignedUp)
            {
                if (LineEnd > DateTimeOffset.MinValue && LineEnd <= DateTimeOffset.UtcNow)
                {
                    Advance();
                }
                closed = m_ltClosed;
                m_ltClosed = null;
            }
            if (closed != null && LineClosed != null)
            {
                LineClosed(closed);
            }
        }
    }
}
