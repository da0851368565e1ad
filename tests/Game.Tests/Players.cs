using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using GameServer;
using message;
using Xunit;

namespace Game.Tests
{
    // Player.dll run as the player runs it, each in its own process (the game's singletons are process-wide), against
    // one stand-in server on free ports, found through a gameinfo.txt in a fresh persistentDataPath. A test class takes
    // one as its class fixture: one server, and one player a user (InWorld) for all its tests.
    public sealed class Players : IDisposable
    {
        public const string Ui = "UI Root 2dUI/2dUI Camera/";
        public const string Login = Ui + "ui_qqlogingwindow(Clone)";
        public const string CreateWindow = Ui + "ui_newcreatrolewindow(Clone)";
        public const string FaceWindow = Ui + "ui_adjustfacedwindow(Clone)";
        public const string SelectWindow = Ui + "ui_selectrolewindow_new(Clone)";
        public const string Job = "10000001";
        public const string Notice = Ui + "ui_commonnoticewindow(Clone)/m_trsFAreaParent/commonnoticewindow_barea_itemtips(Clone)/m_ulableTxt";
        public const string MainWindow = Ui + "ui_mainwindow(Clone)/m_aLabelLevel";
        public const string Menu = Ui + "ui_main_functiontablewindow(Clone)";
        public const string NewEvent = Ui + "ui_neweventnoticewindow(Clone)/m_uiTanleIntermediate/neweventnoticewindow_model(Clone)";

        public readonly StandInServer Server;
        readonly string m_strRoot;
        readonly List<PlayerRun> m_ltPlayers = new List<PlayerRun>();
        readonly List<string> m_ltPersistent = new List<string>();

        public Players()
        {
            m_strRoot = AppContext.BaseDirectory;
            while (!File.Exists(Path.Combine(m_strRoot, "Assembly-CSharp.csproj")))
            {
                m_strRoot = Path.GetDirectoryName(m_strRoot.TrimEnd(Path.DirectorySeparatorChar));
            }
            // A free port found by a probe may be taken before the server listens on it (the players' connections take
            // ports too): the server is started again on another.
            for (int tries = 1; ; tries++)
            {
                var probe = new TcpListener(IPAddress.Loopback, 0);
                probe.Start();
                int httpPort = ((IPEndPoint)probe.LocalEndpoint).Port;
                probe.Stop();
                Server = new StandInServer(httpPort, 0);
                try
                {
                    Server.Start();
                    break;
                }
                catch (HttpListenerException) when (tries < 5)
                {
                    Server.Dispose();
                }
            }
        }

        /// <summary>The server's state of the user's one role.</summary>
        public RoleState Role(string user)
        {
            return Server.FindRole(Assert.Single(Server.Find(user).Roles).roleId);
        }

        public void Dispose()
        {
            foreach (PlayerRun player in m_ltPlayers)
            {
                player.Dispose();
            }
            Server.Dispose();
            foreach (string persistent in m_ltPersistent)
            {
                Directory.Delete(persistent, true);
            }
        }

        /// <summary>A new account's way into the world: the platform's sign-in (the process's account, see Start) takes it
        /// past the login window; then the first job, a role. The job is pressed once (the press waits for its window), and
        /// each window's button once the name it drew shows (a press before sends an empty name, which the window or the
        /// server refuses).</summary>
        public static void EnterAsNewRole(PlayerRun run)
        {
            run.Click(CreateWindow + "/Job" + Job);
            // A press lost on loaded cores left the name empty (none came in 15 s): the job is pressed again and the
            // window's dice asks for a name while it stays empty (a job already picked ignores the press).
            var asked = Stopwatch.StartNew();
            run.WaitFor(screen =>
            {
                bool drawn = HasName(screen, CreateWindow + "/m_aInputName");
                if (!drawn && asked.Elapsed.TotalSeconds > 15)
                {
                    run.Type("click " + CreateWindow + "/Job" + Job + "\nclick " + CreateWindow + "/RequestRandNameFromSvr\n");
                    asked.Restart();
                }
                return drawn;
            }, "the create-role window's drawn name");
            run.Click(CreateWindow + "/CreateRole");
            run.WaitFor(screen => HasName(screen, FaceWindow + "/thePlayerName"), "the drawn name");
            run.Click(FaceWindow + "/ClickTheStartGame");
            // A press lost on loaded cores left the role outside the world: pressed again while the window stays (the
            // code sends no second request once the first is answered).
            var pressed = Stopwatch.StartNew();
            run.WaitFor(screen =>
            {
                bool open = screen.Contains(FaceWindow + "/ClickTheStartGame\n");
                if (open && pressed.Elapsed.TotalSeconds > 15)
                {
                    run.Click(FaceWindow + "/ClickTheStartGame");
                    pressed.Restart();
                }
                return !open;
            }, "the appearance window closed");
        }

        /// <summary>The added attack of the role's worn sword, rolled within its propertyrnd row (5 to 15).</summary>
        public static int SwordsAddedAttack(RoleState role)
        {
            return (int)role.Equips.Find(e => e.itemModelId == RoleState.IronSword).propInfo.Find(p => p.propType == 3).propValue;
        }

        /// <summary>Whether the screen shows a name in the input (the one the server drew).</summary>
        public static bool HasName(string screen, string input)
        {
            return screen.Contains(input + "  [") && !screen.Contains(input + "  []");
        }

        /// <summary>Opens the function menu's row (the menu first, where it is not open) and gives the screen once the
        /// window's path is on it.</summary>
        public static string OpenFunction(PlayerRun player, int id, string window)
        {
            if (!player.Show().Contains(Menu + "\n"))
            {
                player.Click(Ui + "ui_mainwindow(Clone)/OnClickMenu");
            }
            player.Click(Menu + "/Func" + id + "/m_uiBoxButton");
            return player.WaitFor(window);
        }

        /// <summary>The path "row#n" of the list's row (the n-th of the rows of that path) that holds the line.</summary>
        public static string RowOf(string screen, string row, string line)
        {
            int n = 0;
            foreach (string shown in screen.Split('\n'))
            {
                if (shown == row)
                {
                    n++;
                }
                else if (shown == row + line)
                {
                    return row + "#" + n;
                }
            }
            Assert.Fail("no row " + row + " with " + line);
            return null;
        }

        /// <summary>Clicks the newest of the HUD's new events, the last row, once it stands after the unread welcome mail's
        /// that a new role's list begins with; gives the screen that holds the text of the window it opens.</summary>
        public static string OpenNewEvent(PlayerRun player, string text)
        {
            Func<string, int> rows = screen => screen.Split('\n').Count(line => line == NewEvent);
            player.Click(NewEvent + "#" + rows(player.WaitFor(screen => rows(screen) > 1, "a new event after the mail's")));
            return player.WaitFor(text);
        }

        /// <summary>Whether the screen shows the role in the world as a user sees it there: the main window, the role in
        /// its map, and the windows that open once it entered its scene (CMoudlePlay.InitRoleRelateUI's, as the map
        /// name's); before them the main window's buttons open frames without their content.</summary>
        public static bool IsInWorld(string screen, int roleId)
        {
            return screen.Contains(MainWindow) && screen.Contains("\nsprite" + roleId + "\n") && screen.Contains(Ui + "ui_mapnamewindow(Clone)\n");
        }

        /// <summary>A player in the world as the user's new role, made on its first call and kept for the class's tests.</summary>
        public PlayerRun InWorld(string user)
        {
            PlayerRun run;
            if (!m_dicInWorld.TryGetValue(user, out run))
            {
                run = Start(user);
                EnterAsNewRole(run);
                run.WaitFor(screen => screen.Contains(MainWindow) && IsInWorld(screen, Role(user).Info.roleId), user + "'s role in the world");
                m_dicInWorld[user] = run;
            }
            return run;
        }

        readonly Dictionary<string, PlayerRun> m_dicInWorld = new Dictionary<string, PlayerRun>();

        /// <summary>A player in the world as the account's role of that name and level (made here), through the select-role
        /// window.</summary>
        public PlayerRun InWorldAs(string user, string roleName, int level)
        {
            LoginRoleInfo role = Server.CreateRole(Server.Login(user, ""), roleName, 1, int.Parse(Job));
            role.level = level;
            PlayerRun run = Start(user);
            EnterListedRole(run, roleName);
            run.WaitFor(screen => IsInWorld(screen, role.roleId), roleName + " in the world");
            return run;
        }

        /// <summary>Enters the game as the select-role window's first role, once the list shows it (a click before the
        /// list came would pick an empty row, which leaves for the create-role window).</summary>
        public static void EnterListedRole(PlayerRun run, string roleName)
        {
            run.WaitFor(SelectWindow + "/m_arrSelectContents0/aName0  \"" + roleName + "\"\n");
            run.Type("click " + SelectWindow + "/SelectRole1\nclick " + SelectWindow + "/EnterGame\n");
        }

        /// <summary>Starts a player that takes typed lines as they come, with a fresh persistentDataPath, signed in to the
        /// platform as the user.</summary>
        public PlayerRun Start(string user)
        {
            return Start(user, NewPersistentDataPath());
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
            // The game was started once before (its first start after an install clears the persistent GameInfo).
            File.WriteAllText(Path.Combine(persistent, "PlayerPrefs.json"), "{\"renlabex_game_version\":[\"string\",\"1.0.0.0.0\"]}");
            return persistent;
        }

        /// <summary>Starts a player with the persistentDataPath given (a later start keeps what it saved), signed in to the
        /// platform as the user (the environment's USER, the account the sign-in stand-in answers with); a bale type other
        /// than the boot scene's DebugSDK is its BALE_TYPE.</summary>
        public PlayerRun Start(string user, string persistent, string baleType = null)
        {
            // The player is built beside this assembly's project, in the same configuration and framework folders.
            string output = Path.GetRelativePath(Path.Combine(m_strRoot, "tests", "Game.Tests"), AppContext.BaseDirectory);
            string playerDll = Path.Combine(m_strRoot, "Player", output, "Player.dll");
            Assert.True(File.Exists(playerDll), playerDll);

            var start = new ProcessStartInfo(Environment.GetEnvironmentVariable("DOTNET_HOST_PATH") ?? "dotnet");
            start.ArgumentList.Add(playerDll);
            start.WorkingDirectory = m_strRoot;
            start.Environment["UNITY_PERSISTENT_DATA_PATH"] = persistent;
            start.Environment["USER"] = user;
            if (baleType != null)
            {
                start.Environment["BALE_TYPE"] = baleType;
            }
            start.RedirectStandardInput = true;
            start.RedirectStandardOutput = true;
            start.RedirectStandardError = true;
            start.UseShellExecute = false;
            var run = new PlayerRun(Process.Start(start));
            m_ltPlayers.Add(run);
            return run;
        }
    }

    /// <summary>One Player process, typed to as a user types: its clicks wait for their objects, and a test waits on the
    /// screen it checks (WaitFor), not on a count of frames.</summary>
    public sealed class PlayerRun : IDisposable
    {
        // Each `show` lists the roots from this one on, and ends with an empty line.
        const string ShowStart = "UI Root 2dUI\n";
        const int WaitSeconds = 90;
        // A screen comes after the lines typed before it, whose frames a loaded machine runs slower.
        const int ShowSeconds = 300;

        readonly Process m_process;
        readonly StringBuilder m_sbOutput = new StringBuilder();
        readonly StringBuilder m_sbErrors = new StringBuilder();
        int m_nRead;

        public PlayerRun(Process process)
        {
            m_process = process;
            m_process.OutputDataReceived += (s, e) => { if (e.Data != null) lock (m_sbOutput) m_sbOutput.Append(e.Data).Append('\n'); };
            m_process.ErrorDataReceived += (s, e) => { if (e.Data != null) lock (m_sbErrors) m_sbErrors.Append(e.Data).Append('\n'); };
            m_process.BeginOutputReadLine();
            m_process.BeginErrorReadLine();
        }

        /// <summary>What the game logged as errors so far (the engine writes them to stderr).</summary>
        public string Errors
        {
            get { lock (m_sbErrors) return m_sbErrors.ToString(); }
        }

        /// <summary>What the game printed so far: its log and the screens.</summary>
        public string Output
        {
            get { lock (m_sbOutput) return m_sbOutput.ToString(); }
        }

        /// <summary>Types the lines (each ends with a newline).</summary>
        public void Type(string lines)
        {
            m_process.StandardInput.Write(lines);
            m_process.StandardInput.Flush();
        }

        public void Click(string path)
        {
            Type("click " + path + "\n");
        }

        /// <summary>The screen of a `show` typed now, after the lines typed before it.</summary>
        public string Show()
        {
            Type("show\n");
            var waited = Stopwatch.StartNew();
            while (true)
            {
                lock (m_sbOutput)
                {
                    string text = m_sbOutput.ToString();
                    int start = text.IndexOf(ShowStart, m_nRead, StringComparison.Ordinal);
                    int end = start < 0 ? -1 : text.IndexOf("\n\n", start, StringComparison.Ordinal);
                    if (end >= 0)
                    {
                        // A click or type line whose object never came (Player prints why, after its wait) is a user's
                        // click on nothing: the test fails on it.
                        string before = text.Substring(m_nRead, start - m_nRead);
                        string missed = before.Split('\n').FirstOrDefault(line => line.StartsWith("no active object") || line.StartsWith("no input at "));
                        m_nRead = end + 2;
                        Assert.True(missed == null, missed);
                        return text.Substring(start, end + 1 - start);
                    }
                }
                Assert.False(m_process.HasExited, "the player quit before its screen:\n" + Errors);
                Assert.True(waited.Elapsed.TotalSeconds < ShowSeconds, "no screen in " + ShowSeconds + " s");
                Thread.Sleep(20);
            }
        }

        /// <summary>Shows until a screen holds the text; gives that screen.</summary>
        public string WaitFor(string text)
        {
            return WaitFor(screen => screen.Contains(text), text);
        }

        /// <summary>Shows until a screen is as asked; gives that screen.</summary>
        public string WaitFor(Func<string, bool> holds, string what)
        {
            var waited = Stopwatch.StartNew();
            string screen = Show();
            while (!holds(screen))
            {
                Assert.True(waited.Elapsed.TotalSeconds < WaitSeconds, "no screen with " + what + " in " + WaitSeconds + " s; the last:\n" + screen + "\nthe errors' end:\n" + End(Errors));
                Thread.Sleep(20);
                screen = Show();
            }
            return screen;
        }

        /// <summary>Clicks the object until a screen holds the text (a button that shows what is there when it is
        /// pressed); gives that screen.</summary>
        public string ClickUntil(string path, string text)
        {
            return WaitFor(screen =>
            {
                bool shown = screen.Contains(text);
                if (!shown)
                {
                    Click(path);
                }
                return shown;
            }, text);
        }

        static string End(string text)
        {
            return text.Length > 4000 ? text.Substring(text.Length - 4000) : text;
        }

        /// <summary>Quits the player and waits for its end.</summary>
        public void Quit()
        {
            if (!m_process.HasExited)
            {
                Type("quit\n");
                Assert.True(m_process.WaitForExit(60000), "the player did not quit");
            }
        }

        public void Dispose()
        {
            if (!m_process.HasExited)
            {
                m_process.Kill(true);
                m_process.WaitForExit(10000);
            }
            m_process.Dispose();
        }
    }
}
