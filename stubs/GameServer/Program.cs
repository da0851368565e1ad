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
        /// "hang USER" keeps it but answers nothing more on it (the client's heartbeat sees that), "quit" ends the server
        /// and every connection with it. Without a console (end of input) the server runs on.
        /// </summary>
        static void ReadConsole(StandInServer server, ManualResetEvent quit)
        {
            string line;
            while ((line = Console.ReadLine()) != null)
            {
                string[] parts = line.Trim().Split(' ');
                GameSession session = parts.Length == 2 ? server.SessionOf(parts[1]) : null;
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
                else if (parts[0].Length > 0)
                {
                    Console.WriteLine("commands: close USER | hang USER (a user whose role is in the world) | quit");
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
