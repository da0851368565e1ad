using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using GameServer;
using Xunit;

namespace Game.Tests
{
    // Player.dll run as the player runs it, each in its own process (the game's singletons are process-wide), against
    // one stand-in server on free ports, found through a gameinfo.txt in a fresh persistentDataPath.
    public sealed class Players : IDisposable
    {
        public const string Ui = "UI Root 2dUI/2dUI Camera/";
        public const string Login = Ui + "ui_qqlogingwindow(Clone)";
        public const string UserName = Login + "/m_uiSelectPcLoginPanel/m_uiInputUserName";
        public const string CreateWindow = Ui + "ui_newcreatrolewindow(Clone)";
        public const string FaceWindow = Ui + "ui_adjustfacedwindow(Clone)";
        public const string SelectWindow = Ui + "ui_selectrolewindow_new(Clone)";
        public const string Job = "10000001";
        public const string Notice = Ui + "ui_commonnoticewindow(Clone)/m_trsFAreaParent/commonnoticewindow_barea_itemtips(Clone)/m_ulableTxt";
        // Each `show` lists the roots from this one on.
        const string ShowStart = "UI Root 2dUI\n";

        public readonly StandInServer Server;
        readonly string m_strRoot;
        readonly List<Process> m_ltPlayers = new List<Process>();
        readonly List<string> m_ltPersistent = new List<string>();

        public Players()
        {
            m_strRoot = AppContext.BaseDirectory;
            while (!File.Exists(Path.Combine(m_strRoot, "Assembly-CSharp.csproj")))
            {
                m_strRoot = Path.GetDirectoryName(m_strRoot.TrimEnd(Path.DirectorySeparatorChar));
            }
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int httpPort = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            Server = new StandInServer(httpPort, 0);
            Server.Start();
        }

        /// <summary>The typed lines of a click and the frames run after it.</summary>
        public static string Click(string path, int frames)
        {
            return "click " + path + "\nframes " + frames + "\n";
        }

        /// <summary>The server's state of the user's one role.</summary>
        public RoleState Role(string user)
        {
            return Server.FindRole(Assert.Single(Server.Find(user).Roles).roleId);
        }

        public void Dispose()
        {
            foreach (Process player in m_ltPlayers)
            {
                if (!player.HasExited)
                {
                    player.Kill(true);
                    player.WaitForExit(10000);
                }
                player.Dispose();
            }
            Server.Dispose();
            foreach (string persistent in m_ltPersistent)
            {
                Directory.Delete(persistent, true);
            }
        }

        public static string LoginAs(string user, string password)
        {
            return "frames 300\nshow\n"
                + "type " + UserName + " " + user + "\n"
                + "type " + Login + "/m_uiSelectPcLoginPanel/m_uiInputPsd " + password + "\n"
                + "click " + Login + "/m_uiSelectPcLoginPanel/m_uiButtonStartGame\n";
        }

        /// <summary>A new account's way into the world: login, the first job, a role, the world's frames.</summary>
        public static string EnterAsNewRole(string user)
        {
            return LoginAs(user, "secret")
                + "frames 600\n"
                + "click " + CreateWindow + "/Job" + Job + "\n"
                + "frames 60\n"
                + "click " + CreateWindow + "/CreateRole\n"
                + "frames 60\n"
                + "click " + FaceWindow + "/ClickTheStartGame\n"
                + "frames 600\n";
        }

        /// <summary>Starts a player on the commands with a fresh persistentDataPath; Screens gives its output.</summary>
        public Process Start(string commands)
        {
            return Start(commands, NewPersistentDataPath());
        }

        /// <summary>A fresh persistentDataPath that points the game at the server; removed at the end.</summary>
        public string NewPersistentDataPath()
        {
            string persistent = Path.Combine(Path.GetTempPath(), "Player" + Guid.NewGuid().ToString("N"));
            m_ltPersistent.Add(persistent);
            Directory.CreateDirectory(Path.Combine(persistent, "GameInfo"));
            string gameInfo = File.ReadAllText(Path.Combine(m_strRoot, "Assets", "StreamingAssets", "GameInfo", "gameinfo.txt"));
            File.WriteAllText(Path.Combine(persistent, "GameInfo", "gameinfo.txt"),
                gameInfo.Replace("127.0.0.1:27100", "127.0.0.1:" + Server.HttpPort));
            return persistent;
        }

        /// <summary>Starts a player on the commands with the persistentDataPath given (a later start keeps what it saved).</summary>
        public Process Start(string commands, string persistent)
        {
            // The player is built beside this assembly's project, in the same configuration and framework folders.
            string output = Path.GetRelativePath(Path.Combine(m_strRoot, "tests", "Game.Tests"), AppContext.BaseDirectory);
            string playerDll = Path.Combine(m_strRoot, "Player", output, "Player.dll");
            Assert.True(File.Exists(playerDll), playerDll);

            var start = new ProcessStartInfo(Environment.GetEnvironmentVariable("DOTNET_HOST_PATH") ?? "dotnet");
            start.ArgumentList.Add(playerDll);
            start.WorkingDirectory = m_strRoot;
            start.Environment["UNITY_PERSISTENT_DATA_PATH"] = persistent;
            start.RedirectStandardInput = true;
            start.RedirectStandardOutput = true;
            start.RedirectStandardError = true;
            start.UseShellExecute = false;
            var player = new Process { StartInfo = start };
            var stdout = new StringBuilder();
            player.OutputDataReceived += (s, e) => { if (e.Data != null) lock (stdout) stdout.Append(e.Data).Append('\n'); };
            player.ErrorDataReceived += (s, e) => { };
            m_ltPlayers.Add(player);
            m_dicOutput[player] = stdout;
            player.Start();
            player.BeginOutputReadLine();
            player.BeginErrorReadLine();
            player.StandardInput.Write(commands + "quit\n");
            player.StandardInput.Close();
            return player;
        }

        readonly Dictionary<Process, StringBuilder> m_dicOutput = new Dictionary<Process, StringBuilder>();

        /// <summary>Waits (while the player runs its lines) until it printed this many `show`s.</summary>
        public void WaitForScreens(Process player, int count)
        {
            StringBuilder stdout = m_dicOutput[player];
            for (int i = 0; i < 6000; i++)
            {
                lock (stdout)
                {
                    string text = stdout.ToString();
                    int shown = 0;
                    for (int at = text.IndexOf(ShowStart, StringComparison.Ordinal); at >= 0; at = text.IndexOf(ShowStart, at + 1, StringComparison.Ordinal))
                    {
                        shown++;
                    }
                    if (shown >= count)
                    {
                        return;
                    }
                }
                Assert.False(player.HasExited, "the player quit before show " + count);
                System.Threading.Thread.Sleep(50);
            }
            Assert.Fail("no show " + count);
        }

        /// <summary>Waits for the player's end; gives what each `show` printed.</summary>
        public string[] Screens(Process player)
        {
            Assert.True(player.WaitForExit(300000), "the player did not quit");
            player.WaitForExit();
            StringBuilder stdout = m_dicOutput[player];
            lock (stdout)
            {
                string text = stdout.ToString();
                int first = text.IndexOf(ShowStart, StringComparison.Ordinal);
                return first < 0 ? new string[0] : text.Substring(first).Split(ShowStart, StringSplitOptions.RemoveEmptyEntries);
            }
        }

        /// <summary>Runs one player on the commands to its end.</summary>
        public string[] Play(string commands)
        {
            return Screens(Start(commands));
        }
    }
}
