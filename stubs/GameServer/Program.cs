// Stand-in of the game's servers: the HTTP server list, notice and role list, and the TCP game server, on 127.0.0.1.
using System;
using System.Threading;

namespace GameServer
{
    /// <summary>
    /// Starts the two fronts. Ports: --http-port / --tcp-port, or the environment variables
    /// GAMESERVER_HTTP_PORT / GAMESERVER_TCP_PORT; defaults 27100 and 27101.
    /// </summary>
    public static class Program
    {
        public const int DefaultHttpPort = 27100;
        public const int DefaultTcpPort = 27101;

        public static int Main(string[] args)
        {
            int httpPort = Setting(args, "--http-port", "GAMESERVER_HTTP_PORT", DefaultHttpPort);
            int tcpPort = Setting(args, "--tcp-port", "GAMESERVER_TCP_PORT", DefaultTcpPort);
            using (var server = new StandInServer(httpPort, tcpPort))
            {
                server.Start();
                Console.WriteLine("GameServer stand-in: http://127.0.0.1:" + server.HttpPort + "/  tcp 127.0.0.1:" + server.TcpPort);
                var quit = new ManualResetEvent(false);
                Console.CancelKeyPress += (s, e) => { e.Cancel = true; quit.Set(); };
                new Thread(() => ReadConsole(server, quit)) { IsBackground = true }.Start();
                quit.WaitOne();
            }
            return 0;
        }

        /// <summary>
        /// Typed lines: "close USER" drops the connection of the user's role in the world (the client sees it lost),
        /// "hang USER" keeps it but answers nothing more on it (the client's heartbeat sees that), "exp USER N" gives the role
        /// experience (and the levels it reaches), "give USER ITEM N" puts N of the itembase item where the role keeps its
        /// kind (a currency in its coins; not Jade's, 50000003), "coin USER TYPE N" adds N coins of the type (E_CoinType; not
        /// Jade, which only a payment gives), "unionlevel USER N" sets the role's union at a level of unionlevel (the client
        /// has no request that raises it), "open ACTIVITY" does now what the server does at the activity's hour
        /// (StandInServer.Open), "quit" ends the server and every connection with it. Without a console (end of input) the
        /// server runs on.
        /// </summary>
        static void ReadConsole(StandInServer server, ManualResetEvent quit)
        {
            string line;
            while ((line = Console.ReadLine()) != null)
            {
                string[] parts = line.Trim().Split(' ');
                GameSession session = parts.Length >= 2 ? server.SessionOf(parts[1]) : null;
                int[] numbers = Array.ConvertAll(parts, part => int.TryParse(part, out int n) ? n : -1);
                if (parts[0] == "quit")
                {
                    quit.Set();
                }
                else if (session != null && parts[0] == "close")
                {
                    session.Close();
                    Console.WriteLine("closed the session of " + parts[1]);
                }
                else if (session != null && parts[0] == "hang")
                {
                    session.Hung = true;
                    Console.WriteLine("the session of " + parts[1] + " answers nothing more");
                }
                else if (session != null && parts[0] == "exp" && parts.Length == 3 && numbers[2] > 0)
                {
                    session.AddExp(numbers[2]);
                    Console.WriteLine(parts[1] + " gained " + parts[2] + " experience");
                }
                else if (session != null && parts[0] == "give" && parts.Length == 4 && numbers[2] != RoleState.JadeItem && numbers[3] > 0 && session.Give(numbers[2], numbers[3]))
                {
                    Console.WriteLine(parts[1] + " got " + parts[3] + " of item " + parts[2]);
                }
                else if (session != null && parts[0] == "coin" && parts.Length == 4 && numbers[2] > 0 && numbers[2] != 3 && numbers[3] > 0)
                {
                    session.AddCoin(numbers[2], numbers[3]);
                    Console.WriteLine(parts[1] + " got " + parts[3] + " coins of type " + parts[2]);
                }
                else if (session != null && parts[0] == "unionlevel" && parts.Length == 3 && session.SetUnionLevel(numbers[2]))
                {
                    Console.WriteLine(parts[1] + "'s union is at level " + parts[2]);
                }
                else if (parts[0] == "open" && parts.Length == 2 && server.Open(parts[1]))
                {
                    Console.WriteLine("opened " + parts[1]);
                }
                else if (parts[0].Length > 0)
                {
                    Console.WriteLine("commands: close USER | hang USER | exp USER N | give USER ITEM N | coin USER TYPE N | unionlevel USER N"
                        + " (a user whose role is in the world; an itembase item but Jade, 50000003; a coin type but Jade, 3) | open luckcar|peak|phonesell|expresssell|invade|invadeboss|day|unionwar|dragonwar | quit");
                }
            }
        }

        static int Setting(string[] args, string name, string env, int fallback)
        {
            for (int i = 0; i + 1 < args.Length; i++)
            {
                if (args[i] == name)
                {
                    return int.Parse(args[i + 1]);
                }
            }
            string value = Environment.GetEnvironmentVariable(env);
            return string.IsNullOrEmpty(value) ? fallback : int.Parse(value);
        }
    }
}
