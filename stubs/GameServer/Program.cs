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
                quit.WaitOne();
            }
            return 0;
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
