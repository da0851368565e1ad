// Stand-in of the game's servers: the treasure hunt (raiders of the lost ark) of the whole server. Its sign-up is open
// for an hour; a line of the hunt opens when two roles have signed up (or the hour is out) and runs half an hour, then
// the sign-up opens again. A role's state is ERaidersLostArkApplyStatus's: 0 open, 1 signed up, 2 the line open and
// signed up, 3 the line open without the role.
using System;
using System.Collections.Generic;

namespace GameServer
{
    public class RaidersHunt
    {
        public const int LineRoles = 2;
        static readonly TimeSpan SignUpTime = TimeSpan.FromHours(1);
        static readonly TimeSpan LineTime = TimeSpan.FromMinutes(30);

        readonly HashSet<int> m_setSignedUp = new HashSet<int>();
        readonly HashSet<int> m_setAutoEnter = new HashSet<int>();
        DateTimeOffset m_signUpEnd = DateTimeOffset.MinValue;
        DateTimeOffset m_lineEnd = DateTimeOffset.MinValue;

        /// <summary>The role's state and when its phase ends (seconds of the server's clock).</summary>
        public int State(int roleId, out int phaseEnd)
        {
            lock (m_setSignedUp)
            {
                Advance();
                bool signed = m_setSignedUp.Contains(roleId);
                bool line = m_lineEnd > DateTimeOffset.UtcNow;
                phaseEnd = (int)(line ? m_lineEnd : m_signUpEnd).ToUnixTimeSeconds();
                return line ? (signed ? 2 : 3) : (signed ? 1 : 0);
            }
        }

        /// <summary>Signs the role up while the sign-up is open (false when it is not, or the role already is).</summary>
        public bool SignUp(int roleId, out int lineStart)
        {
            lock (m_setSignedUp)
            {
                Advance();
                bool open = m_lineEnd <= DateTimeOffset.UtcNow;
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
            if (m_lineEnd > DateTimeOffset.MinValue && m_lineEnd <= now)
            {
                m_lineEnd = DateTimeOffset.MinValue;
                m_signUpEnd = DateTimeOffset.MinValue;
                m_setSignedUp.Clear();
            }
            if (m_signUpEnd == DateTimeOffset.MinValue)
            {
                m_signUpEnd = now + SignUpTime;
            }
            else if (m_lineEnd == DateTimeOffset.MinValue && m_signUpEnd <= now)
            {
                OpenLine();
            }
        }

        void OpenLine()
        {
            m_signUpEnd = DateTimeOffset.UtcNow;
            m_lineEnd = m_signUpEnd + LineTime;
        }
    }
}
