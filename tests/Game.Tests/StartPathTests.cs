using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using GameServer;
using Xunit;

namespace Game.Tests
{
    // The start path as the player runs it: Player.dll in its own process (the game's singletons are process-wide),
    // against the stand-in server on free ports, found through a gameinfo.txt in a fresh persistentDataPath.
    public class StartPathTests : IDisposable
    {
        const string Ui = "UI Root 2dUI/2dUI Camera/";
        const string Login = Ui + "ui_qqlogingwindow(Clone)";
        const string UserName = Login + "/m_uiSelectPcLoginPanel/m_uiInputUserName";
        const string CreateWindow = Ui + "ui_newcreatrolewindow(Clone)";
        const string FaceWindow = Ui + "ui_adjustfacedwindow(Clone)";
        const string SelectWindow = Ui + "ui_selectrolewindow_new(Clone)";
        const string Job = "10000001";
        // Each `show` lists the roots from this one on.
        const string ShowStart = "UI Root 2dUI\n";

        readonly StandInServer m_server;
        readonly string m_strRoot;
        Process m_player;
        string m_strPersistent;

        public StartPathTests()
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
            m_server = new StandInServer(httpPort, 0);
            m_server.Start();
        }

        public void Dispose()
        {
            if (m_player != null)
            {
                if (!m_player.HasExited)
                {
                    m_player.Kill(true);
                    m_player.WaitForExit(10000);
                }
                m_player.Dispose();
            }
            m_server.Dispose();
            if (m_strPersistent != null)
            {
                Directory.Delete(m_strPersistent, true);
            }
        }

        static string LoginAs(string user, string password)
        {
            return "frames 300\nshow\n"
                + "type " + UserName + " " + user + "\n"
                + "type " + Login + "/m_uiSelectPcLoginPanel/m_uiInputPsd " + password + "\n"
                + "click " + Login + "/m_uiSelectPcLoginPanel/m_uiButtonStartGame\n";
        }

        /// <summary>Runs the player on the commands with a fresh persistentDataPath; gives what each `show` printed.</summary>
        string[] Play(string commands)
        {
            m_strPersistent = Path.Combine(Path.GetTempPath(), "StartPath" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Path.Combine(m_strPersistent, "GameInfo"));
            string gameInfo = File.ReadAllText(Path.Combine(m_strRoot, "Assets", "StreamingAssets", "GameInfo", "gameinfo.txt"));
            File.WriteAllText(Path.Combine(m_strPersistent, "GameInfo", "gameinfo.txt"),
                gameInfo.Replace("127.0.0.1:27100", "127.0.0.1:" + m_server.HttpPort));

            // The player is built beside this assembly's project, in the same configuration and framework folders.
            string output = Path.GetRelativePath(Path.Combine(m_strRoot, "tests", "Game.Tests"), AppContext.BaseDirectory);
            string playerDll = Path.Combine(m_strRoot, "Player", output, "Player.dll");
            Assert.True(File.Exists(playerDll), playerDll);

            var start = new ProcessStartInfo(Environment.GetEnvironmentVariable("DOTNET_HOST_PATH") ?? "dotnet");
            start.ArgumentList.Add(playerDll);
            start.WorkingDirectory = m_strRoot;
            start.Environment["UNITY_PERSISTENT_DATA_PATH"] = m_strPersistent;
            start.RedirectStandardInput = true;
            start.RedirectStandardOutput = true;
            start.RedirectStandardError = true;
            start.UseShellExecute = false;
            var stdout = new StringBuilder();
            m_player = new Process { StartInfo = start };
            m_player.OutputDataReceived += (s, e) => { if (e.Data != null) lock (stdout) stdout.Append(e.Data).Append('\n'); };
            m_player.ErrorDataReceived += (s, e) => { };
            m_player.Start();
            m_player.BeginOutputReadLine();
            m_player.BeginErrorReadLine();
            m_player.StandardInput.Write(commands + "quit\n");
            m_player.StandardInput.Close();
            Assert.True(m_player.WaitForExit(180000), "the player did not quit");
            m_player.WaitForExit();
            lock (stdout)
            {
                string text = stdout.ToString();
                int first = text.IndexOf(ShowStart, StringComparison.Ordinal);
                return first < 0 ? new string[0] : text.Substring(first).Split(ShowStart, StringSplitOptions.RemoveEmptyEntries);
            }
        }

        [Fact]
        public void NewAccountCreatesARoleAndEntersTheMapTheServerSends()
        {
            string[] screens = Play(LoginAs("alice", "secret")
                + "frames 600\n"
                + "click " + CreateWindow + "/Job" + Job + "\n"
                + "click " + CreateWindow + "/RequestRandNameFromSvr\n"
                + "frames 60\nshow\n"
                + "click " + CreateWindow + "/CreateRole\n"
                + "frames 60\nshow\n"
                + "click " + FaceWindow + "/ClickTheStartGame\n"
                + "frames 600\nshow\n");

            Assert.Equal(4, screens.Length);
            Assert.Contains(UserName, screens[0]);
            Assert.Contains(CreateWindow + "/CreateRole", screens[1]);
            Assert.DoesNotContain(Login, screens[1]);
            // The appearance window draws a name of its own; the role is created with it and the job picked.
            var role = Assert.Single(m_server.Find("alice").Roles);
            Assert.Equal(int.Parse(Job), role.careerId);
            Assert.Contains(FaceWindow + "/thePlayerName  [" + role.roleName + "]", screens[2]);
            Assert.Contains("\n" + m_server.FirstMapId + "\n", screens[3]);
            Assert.Contains("\nCameraRoot/Main Camera\n", screens[3]);
            Assert.DoesNotContain(FaceWindow, screens[3]);
        }

        [Fact]
        public void WrongPasswordKeepsTheLoginWindowWithTheServersNotice()
        {
            m_server.Login("alice", "secret");

            string[] screens = Play(LoginAs("alice", "wrong") + "frames 300\nshow\n");

            Assert.Equal(2, screens.Length);
            Assert.Contains("  \"Wrong password\"\n", screens[1]);
            Assert.Contains(Login + "\n", screens[1]);
            Assert.DoesNotContain(CreateWindow, screens[1]);
            Assert.DoesNotContain(SelectWindow, screens[1]);
        }

        [Fact]
        public void ExistingAccountSelectsItsRoleAndEntersTheWorld()
        {
            m_server.CreateRole(m_server.Login("alice", "secret"), "Aria", 1, int.Parse(Job));

            string[] screens = Play(LoginAs("alice", "secret")
                + "frames 600\nshow\n"
                + "click " + SelectWindow + "/SelectRole1\n"
                + "click " + SelectWindow + "/EnterGame\n"
                + "frames 600\nshow\n");

            Assert.Equal(3, screens.Length);
            Assert.Contains(SelectWindow + "/EnterGame", screens[1]);
            Assert.DoesNotContain(CreateWindow, screens[1]);
            Assert.Contains("\n" + m_server.FirstMapId + "\n", screens[2]);
            Assert.Contains("\nCameraRoot/Main Camera\n", screens[2]);
        }
    }
}
