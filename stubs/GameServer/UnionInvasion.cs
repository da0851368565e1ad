// Stand-in of the game's servers: the union invasion's days. The invasion and then its boss fight open each day at the
// hours of their activebase rows, or when the console opens them now ("open invade", "open invadeboss": each for its hours'
// length, the one opened ending the other; from the console's first line on its times count, not the hours). The
// invasion's match is the last boss fight's result (what SInvadeEndMsg1439 names): the union that did its boss the most
// damage is invaded by the others that fought it (up to unionattack_config's limit_num); before any boss fight, and for a
// union outside the match, a union defends alone. The invaders' boss in the territory falls to their hits (they win) or
// stands to the invasion's end (the defenders win); the unions not beaten in the day's invasion fight the boss fight's
// boss. A half-minute clock opens each in its hours and ends each at its time. What the roles see of it is
// GameSession.UnionInvade.cs.
using System;
using System.Collections.Generic;
using System.Threading;

namespace GameServer
{
    public class UnionInvasion
    {
        /// <summary>The activebase rows of the invasion and of its boss fight (open_time, end_time: each day's "HH:mm[:ss]").</summary>
        public const int Activity = 94000044;
        public const int BossActivity = 94000045;

        /// <summary>A boss's fight: its hit points, each role's damage, each role's skill uses, whether it is over.</summary>
        public class Fight
        {
            public int Hp = GameSession.MonsterMaxHp;
            public readonly Dictionary<RoleState, int> Hurt = new Dictionary<RoleState, int>();
            public readonly Dictionary<RoleState, int> Skills = new Dictionary<RoleState, int>();
            public bool Over;
        }

        /// <summary>Under the server's SocialLock: the match (the defending union and its invaders); the day's invasion (the
        /// match's fight, null before the first), what each defender paid for the guard skill and the unions it beat; the boss
        /// fight (null before the first).</summary>
        public UnionState Defender;
        public readonly List<UnionState> Invaders = new List<UnionState>();
        public Fight Invasion;
        public readonly Dictionary<RoleState, int> Guarded = new Dictionary<RoleState, int>();
        public readonly List<UnionState> Beaten = new List<UnionState>();
        public Fight Boss;
        /// <summary>Whether the console runs the days, and the ends of the invasion and of the boss fight that it opened.</summary>
        public bool ByConsole;
        public DateTime OpenUntil;
        public DateTime BossOpenUntil;
        bool m_invasionEnded;
        DateTime m_invasionDay;
        DateTime m_bossDay;
        Timer m_clock;

        public void Start(StandInServer server)
        {
            m_clock = new Timer(state => Tick(server), null, 0, 30000);
        }

        /// <summary>The hours open the day's invasion and boss fight; an invasion or a boss fight past its end is settled.</summary>
        public void Tick(StandInServer server)
        {
            bool begin = false, beginBoss = false, end = false, endBoss = false;
            lock (server.SocialLock)
            {
                if (!ByConsole && InHours(Activity) && m_invasionDay != DateTime.Today)
                {
                    m_invasionDay = DateTime.Today;
                    begin = true;
                }
                if (!ByConsole && InHours(BossActivity) && m_bossDay != DateTime.Today)
                {
                    m_bossDay = DateTime.Today;
                    beginBoss = true;
                }
                end = Invasion != null && !m_invasionEnded && !Open();
                m_invasionEnded |= end;
                endBoss = Boss != null && !Boss.Over && !BossOpen();
            }
            if (end)
            {
                GameSession.EndInvasion(server, false);
            }
            if (endBoss)
            {
                GameSession.EndInvadeBoss(server);
            }
            if (begin)
            {
                Begin(server);
            }
            if (beginBoss)
            {
                BeginBoss(server);
            }
        }

        /// <summary>The console's "open invade": an open boss fight ends, and the invasion is open now for its hours' length.</summary>
        public void OpenNow(StandInServer server)
        {
            lock (server.SocialLock)
            {
                ByConsole = true;
                BossOpenUntil = DateTime.Now < BossOpenUntil ? DateTime.Now : BossOpenUntil;
                OpenUntil = DateTime.Now + Time(Activity, "end_time") - Time(Activity, "open_time");
            }
            Tick(server);
            Begin(server);
        }

        /// <summary>The console's "open invadeboss": an open invasion ends, and the boss fight is open now for its hours' length.</summary>
        public void OpenBossNow(StandInServer server)
        {
            lock (server.SocialLock)
            {
                ByConsole = true;
                OpenUntil = DateTime.Now < OpenUntil ? DateTime.Now : OpenUntil;
                BossOpenUntil = DateTime.Now + Time(BossActivity, "end_time") - Time(BossActivity, "open_time");
            }
            Tick(server);
            BeginBoss(server);
        }

        /// <summary>A new invasion: the match's boss whole, the guard skills unused, no union beaten.</summary>
        void Begin(StandInServer server)
        {
            lock (server.SocialLock)
            {
                Invasion = new Fight();
                m_invasionEnded = false;
                Guarded.Clear();
                Beaten.Clear();
                foreach (UnionState union in server.Unions)
                {
                    union.InvadeGuardUses = 0;
                    union.InvadeGuardCd = 0;
                }
            }
        }

        /// <summary>A new boss fight: its boss whole, no member gone to it.</summary>
        void BeginBoss(StandInServer server)
        {
            lock (server.SocialLock)
            {
                Boss = new Fight();
                server.Unions.ForEach(union => union.InvadeBossFighters.Clear());
            }
        }

        /// <summary>Whether the invasion is open: in its hours, or until the end the console gave it.</summary>
        public bool Open()
        {
            return ByConsole ? DateTime.Now < OpenUntil : InHours(Activity);
        }

        public bool BossOpen()
        {
            return ByConsole ? DateTime.Now < BossOpenUntil : InHours(BossActivity);
        }

        /// <summary>Whether the day's invasion is over: past its hours, or past the end the console gave it.</summary>
        public bool Over()
        {
            return ByConsole ? DateTime.Now >= OpenUntil : DateTime.Now.TimeOfDay >= Time(Activity, "end_time");
        }

        public DateTime End()
        {
            return ByConsole ? OpenUntil : DateTime.Today + Time(Activity, "end_time");
        }

        public DateTime BossEnd()
        {
            return ByConsole ? BossOpenUntil : DateTime.Today + Time(BossActivity, "end_time");
        }

        /// <summary>Whether the union is in the match, as its defender or an invader.</summary>
        public bool InMatch(UnionState union)
        {
            return union != null && Invaders.Count > 0 && (union == Defender || Invaders.Contains(union));
        }

        static bool InHours(int activity)
        {
            TimeSpan now = DateTime.Now.TimeOfDay;
            return Time(activity, "open_time") <= now && now < Time(activity, "end_time");
        }

        static TimeSpan Time(int activity, string column)
        {
            return GameSession.ActivityTime(activity, column);
        }
    }
}
