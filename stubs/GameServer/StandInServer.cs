// Stand-in of the game's servers: what one run keeps in memory (accounts and their roles) and its two fronts.
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using message;

namespace GameServer
{
    public class StandInServer : IDisposable
    {
        public class Account
        {
            public string User;
            public string Password;
            public string AccId;
            public readonly List<LoginRoleInfo> Roles = new List<LoginRoleInfo>();
        }

        /// <summary>The server id and name the list gives.</summary>
        public const int ServerId = 1;
        public const string ServerName = "Local";
        /// <summary>The map a new role enters, and where.</summary>
        public int FirstMapId = 1001;
        public int FirstX = 50;
        public int FirstY = 50;
        /// <summary>How long (s) a couple dungeon's run lasts before it is lost (no table names it).</summary>
        public int MarryCopySeconds = 600;
        /// <summary>The payment service the recharges go to (a stand-in that answers unpaid).</summary>
        public readonly PaymentStandIn Payments = new PaymentStandIn();
        /// <summary>The black market's listings.</summary>
        public readonly Market Market = new Market();
        /// <summary>The antique dealer's funds and sales.</summary>
        public readonly AntiqueDealer AntiqueDealer = new AntiqueDealer();
        /// <summary>The treasure hunt's sign-up and line.</summary>
        public readonly RaidersHunt RaidersHunt = new RaidersHunt();
        /// <summary>When the server started; whether its peak is open, the clock that opens it by itself, and the roles that
        /// reached the peak seal, first first.</summary>
        public readonly DateTimeOffset Started = DateTimeOffset.UtcNow;
        public volatile bool PeakOpen;
        public Timer PeakTimer;
        public readonly List<RoleState> PeakRanks = new List<RoleState>();
        /// <summary>The union invasion's days: its match, its fights, and the console's times.</summary>
        public readonly UnionInvasion UnionInvasion = new UnionInvasion();
        /// <summary>Until when the console's "open dragonwar" opens the dragon vein war.</summary>
        public DateTime DragonVeinOpenUntil;
        /// <summary>The dragon vein war's bids (each union's war funds bid on a territory, by its id), their records, and whether the
        /// auction was settled (its losers' bids returned), under SocialLock; a war the console opens starts without them.</summary>
        public readonly Dictionary<int, Dictionary<UnionState, int>> DragonVeinBids = new Dictionary<int, Dictionary<UnionState, int>>();
        public readonly Dictionary<int, List<message.DragonWarAuctionListInfo>> DragonVeinRecords = new Dictionary<int, List<message.DragonWarAuctionListInfo>>();
        public bool DragonVeinSettled;
        /// <summary>The members signed up for a territory's battle: the territory and the sign-up's type (1 normal, 2 trusted), under SocialLock.</summary>
        public readonly Dictionary<RoleState, int[]> DragonVeinSigns = new Dictionary<RoleState, int[]>();
        /// <summary>The leader votes of the territories' battles, by territory and side (the union), under SocialLock; a war the console opens
        /// starts without them.</summary>
        public readonly Dictionary<(int, UnionState), GameSession.DragonVeinVote> DragonVeinVotes = new Dictionary<(int, UnionState), GameSession.DragonVeinVote>();
        /// <summary>The dragon vein war's stage when its clock last looked (each half minute, and at the console's line), whose turn
        /// to the battle tells the members signed up that it began.</summary>
        public int DragonVeinStageSeen;
        /// <summary>The territories won in the dragon vein battles, by the union that holds each (from war to war), under SocialLock.</summary>
        public readonly Dictionary<int, UnionState> DragonVeinHolders = new Dictionary<int, UnionState>();
        /// <summary>Each union's last battles, under SocialLock: the territory fought for, and the battle's report of it (1293's
        /// battleResult, 1 won, and captureState, the union's side: E_DragonVeinTerritoryCaptureStatus ToAttack or ToDefend).</summary>
        public readonly Dictionary<UnionState, Dictionary<int, int[]>> DragonVeinResults = new Dictionary<UnionState, Dictionary<int, int[]>>();
        /// <summary>The falls in the territories' battles, by territory and role, under SocialLock: the role's kills and its deaths in
        /// that battle, its streak of kills now and its longest; the battles' end clears them.</summary>
        public readonly Dictionary<(int, RoleState), int[]> DragonVeinFalls = new Dictionary<(int, RoleState), int[]>();
        Timer m_dragonVeinClock;
        /// <summary>The union war's rounds.</summary>
        public readonly UnionWar UnionWar = new UnionWar();
        /// <summary>The draw-card rounds.</summary>
        public readonly LuckCar LuckCar = new LuckCar();
        /// <summary>The fights between roles: who waits for one, and the fights under way.</summary>
        public readonly Arena Arena = new Arena();
        /// <summary>The teams and unions, and one lock for what two sessions change on each other's roles.</summary>
        public readonly Dictionary<int, TeamState> Teams = new Dictionary<int, TeamState>();
        public readonly List<UnionState> Unions = new List<UnionState>();
        public readonly object SocialLock = new object();
        public int NextTeamId = 1;
        public int NextUnionId = 1;
        /// <summary>The festival vote's count for each festival (multipactiveday id), under SocialLock.</summary>
        public readonly Dictionary<int, int> FestivalVotes = new Dictionary<int, int>();
        /// <summary>The firework celebration's log of the fireworks lit (a line each), under SocialLock.</summary>
        public readonly List<string> FireworkLog = new List<string>();
        /// <summary>The update previews' appointments: the roles (ids) that appointed each, by its id, under SocialLock.</summary>
        public readonly Dictionary<int, List<int>> PreviewAppointments = new Dictionary<int, List<int>>();
        /// <summary>The operate window's group buys: how many all roles bought of each, by id, under SocialLock.</summary>
        public readonly Dictionary<int, int> GroupBuys = new Dictionary<int, int>();
        /// <summary>The explorations' shared bosses (GameSession.Explore), under SocialLock.</summary>
        public readonly List<GameSession.ExploreBoss> ExploreBosses = new List<GameSession.ExploreBoss>();
        /// <summary>The confession wall's posts of every role, newest last.</summary>
        public readonly List<message.LoveContent> Confessions = new List<message.LoveContent>();
        /// <summary>The role that passed each dungeon difficulty (worldcopy id) first, under SocialLock.</summary>
        public readonly Dictionary<int, int> DungeonFirstClears = new Dictionary<int, int>();
        /// <summary>The dungeons' records (the record window's), under SocialLock.</summary>
        public readonly List<GameSession.DungeonRecord> DungeonRecords = new List<GameSession.DungeonRecord>();

        readonly Dictionary<string, Account> m_dicAccounts = new Dictionary<string, Account>();
        readonly Dictionary<int, RoleState> m_dicRoles = new Dictionary<int, RoleState>();
        readonly List<GameSession> m_ltSessions = new List<GameSession>();
        readonly object m_lock = new object();
        int m_nNextRoleId = 100001;

        HttpFront m_http;
        TcpListener m_tcp;
        Thread m_acceptThread;
        volatile bool m_bRunning;

        public int HttpPort { get; private set; }
        public int TcpPort { get; private set; }

        public StandInServer(int httpPort, int tcpPort)
        {
            HttpPort = httpPort;
            TcpPort = tcpPort;
            RaidersHunt.LineClosed = roles => GameSession.EndHuntLine(this, roles);
        }

        public void Start()
        {
            m_tcp = new TcpListener(IPAddress.Loopback, TcpPort);
            m_tcp.Start();
            TcpPort = ((IPEndPoint)m_tcp.LocalEndpoint).Port;
            m_http = new HttpFront(this, HttpPort);
            m_http.Start();
            m_bRunning = true;
            m_acceptThread = new Thread(AcceptLoop) { IsBackground = true, Name = "GameServer accept" };
            m_acceptThread.Start();
            UnionWar.Start(this);
            UnionInvasion.Start(this);
            m_dragonVeinClock = new Timer(state => GameSession.DragonVeinStageTurns(this), null, 0, 30000);
        }

        void AcceptLoop()
        {
            while (m_bRunning)
            {
                TcpClient client;
                try
                {
                    client = m_tcp.AcceptTcpClient();
                }
                catch (Exception)
                {
                    return;
                }
                var session = new GameSession(this, client);
                new Thread(session.Run) { IsBackground = true, Name = "GameServer session" }.Start();
            }
        }

        /// <summary>
        /// A new user gets an account with the password given; a known user must give its password.
        /// Returns null when the password differs.
        /// </summary>
        public Account Login(string user, string password)
        {
            lock (m_lock)
            {
                Account account;
                if (!m_dicAccounts.TryGetValue(user, out account))
                {
                    account = new Account { User = user, Password = password ?? "", AccId = "acc" + (m_dicAccounts.Count + 1) };
                    m_dicAccounts.Add(user, account);
                }
                return account.Password == (password ?? "") ? account : null;
            }
        }

        /// <summary>The session now plays the role: its state, kept for the role as long as the server runs.</summary>
        public RoleState Enter(GameSession session, LoginRoleInfo info)
        {
            lock (m_lock)
            {
                RoleState role = m_dicRoles[info.roleId];
                role.Session = session;
                if (!m_ltSessions.Contains(session))
                {
                    m_ltSessions.Add(session);
                }
                return role;
            }
        }

        /// <summary>The session is gone: its role is offline.</summary>
        public void Leave(GameSession session)
        {
            lock (m_lock)
            {
                m_ltSessions.Remove(session);
                if (session.Role != null && session.Role.Session == session)
                {
                    session.Role.Session = null;
                }
            }
        }

        /// <summary>The roles that a session plays now.</summary>
        public List<RoleState> Online()
        {
            lock (m_lock)
            {
                var roles = new List<RoleState>();
                foreach (GameSession session in m_ltSessions)
                {
                    if (session.Role != null)
                    {
                        roles.Add(session.Role);
                    }
                }
                return roles;
            }
        }

        /// <summary>
        /// The console's "open ACTIVITY": what the server does at its own hour happens now. "luckcar" ends the draw-card
        /// round's buying (it is settled); "peak" opens the peak (as its hundredth role at the seal does); "phonesell" and
        /// "expresssell" make the operator's offer of that kind to the roles in the world; "day" turns the server's day (the joins
        /// left of the buy-back activities can be recovered, the joins start over, the role's days registered count one more); "invade" opens the union invasion for its
        /// hours' length and "invadeboss" its boss fight (each ending the other); "unionwar" opens the union war's round for its hours' length, or ends the open one; "dragonwar" opens the
        /// dragon vein war for its activity's hours' length, or ends the open war's stage (the next begins; after the last, the war ends). False for another name.
        /// </summary>
        public bool Open(string activity)
        {
            switch (activity)
            {
                case "luckcar":
                    LuckCar.EndBuying();
                    return true;
                case "phonesell":
                case "expresssell":
                    Online().ForEach(role => role.Session.OfferPhoneSell(activity == "phonesell" ? 1 : 2));
                    return true;
                case "invade":
                    UnionInvasion.OpenNow(this);
                    Online().ForEach(role => role.Session.InvadeOpened());
                    return true;
                case "invadeboss":
                    UnionInvasion.OpenBossNow(this);
                    return true;
                case "dragonwar":
                    Dictionary<string, string> dragonWar = Tables.Row("activebase", GameSession.DragonVeinActivity());
                    DateTime stageEnd;
                    GameSession.DragonVeinStage(this, out stageEnd);
                    // The war opened here begins at its first stage with empty records, also while the day's war runs at its own
                    // hour; the territories won stay held, for their holders to defend.
                    if (DateTime.Now >= DragonVeinOpenUntil)
                    {
                        lock (SocialLock)
                        {
                            DragonVeinBids.Clear();
                            DragonVeinRecords.Clear();
                            DragonVeinResults.Clear();
                            DragonVeinSettled = false;
                            DragonVeinSigns.Clear();
                            DragonVeinVotes.Clear();
                        }
                    }
                    DragonVeinOpenUntil = DateTime.Now < DragonVeinOpenUntil ? DragonVeinOpenUntil - (stageEnd - DateTime.Now)
                        : DateTime.Now + TimeSpan.Parse(dragonWar["end_time"]) - TimeSpan.Parse(dragonWar["open_time"]);
                    GameSession.DragonVeinStageTurns(this);
                    return true;
                case "unionwar":
                    Dictionary<string, string> war = Tables.Row("activebase", UnionWar.Activity);
                    if (UnionWar.Opened)
                    {
                        GameSession.SettleUnionWar(this);
                    }
                    else
                    {
                        GameSession.OpenUnionWar(this, DateTime.Now + TimeSpan.Parse(war["end_time"]) - TimeSpan.Parse(war["open_time"]));
                    }
                    return true;
                case "day":
                    lock (m_lock)
                    {
                        foreach (RoleState role in m_dicRoles.Values)
                        {
                            GameSession.DayPassed(role);
                        }
                    }
                    Online().ForEach(role => role.Session.NewDay());
                    return true;
                case "peak":
                    if (PeakOpen)
                    {
                        return true;
                    }
                    PeakOpen = true;
                    Online().ForEach(role => role.Session.PeakOpened());
                    return true;
                default:
                    return false;
            }
        }

        /// <summary>A role by its id, online or not; null for none.</summary>
        public RoleState FindRole(int roleId)
        {
            lock (m_lock)
            {
                RoleState role;
                return m_dicRoles.TryGetValue(roleId, out role) ? role : null;
            }
        }

        /// <summary>The session of the user's role in the world; null when it plays none.</summary>
        public GameSession SessionOf(string user)
        {
            RoleState role = Online().Find(r => r.Session.User == user);
            return role != null ? role.Session : null;
        }

        /// <summary>A role of the server, by its name; null for none.</summary>
        public RoleState FindRole(string name)
        {
            lock (m_lock)
            {
                foreach (RoleState role in m_dicRoles.Values)
                {
                    if (role.Info.roleName == name)
                    {
                        return role;
                    }
                }
                return null;
            }
        }

        /// <summary>Every role of the server, online or not.</summary>
        public List<LoginRoleInfo> Roles()
        {
            lock (m_lock)
            {
                var roles = new List<LoginRoleInfo>();
                foreach (Account account in m_dicAccounts.Values)
                {
                    roles.AddRange(account.Roles);
                }
                return roles;
            }
        }

        public Account Find(string user)
        {
            lock (m_lock)
            {
                Account account;
                return user != null && m_dicAccounts.TryGetValue(user, out account) ? account : null;
            }
        }

        /// <summary>A role name is taken once on the whole server.</summary>
        public LoginRoleInfo CreateRole(Account account, string name, int sex, int careerId)
        {
            lock (m_lock)
            {
                if (string.IsNullOrEmpty(name))
                {
                    return null;
                }
                foreach (var other in m_dicAccounts.Values)
                {
                    if (other.Roles.Exists(r => r.roleName == name))
                    {
                        return null;
                    }
                }
                var role = new LoginRoleInfo();
                role.roleId = m_nNextRoleId++;
                role.roleName = name;
                role.sex = sex;
                role.careerId = careerId;
                role.level = 1;
                // E_Camp.InitState: a new role has joined no camp yet (it joins one without cost later).
                role.camp = 3;
                role.roleCTime = (int)DateTimeOffset.UtcNow.ToUnixTimeSeconds();
                account.Roles.Add(role);
                // Its state from the start: the role list shows the power of what it wears.
                m_dicRoles.Add(role.roleId, new RoleState(role, FirstMapId, FirstX, FirstY));
                return role;
            }
        }

        public void Dispose()
        {
            m_bRunning = false;
            if (m_tcp != null)
            {
                m_tcp.Stop();
            }
            // A server that is gone drops its connections.
            foreach (RoleState role in Online())
            {
                role.Session.Close();
            }
            if (m_http != null)
            {
                m_http.Stop();
            }
        }
    }
}
