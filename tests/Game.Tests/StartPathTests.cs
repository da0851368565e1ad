using System;
using GameServer;
using Xunit;

namespace Game.Tests
{
    // The start path as the player runs it: Player in its own process against the stand-in server (Players).
    public class StartPathTests : IDisposable
    {
        const string Login = Players.Login;
        const string UserName = Players.UserName;
        const string CreateWindow = Players.CreateWindow;
        const string FaceWindow = Players.FaceWindow;
        const string SelectWindow = Players.SelectWindow;
        const string Job = Players.Job;

        readonly Players m_players = new Players();
        readonly StandInServer m_server;

        public StartPathTests()
        {
            m_server = m_players.Server;
        }

        public void Dispose()
        {
            m_players.Dispose();
        }

        static string LoginAs(string user, string password)
        {
            return Players.LoginAs(user, password);
        }

        string[] Play(string commands)
        {
            return m_players.Play(commands);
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
            AssertWorldScreen(screens[3]);
        }

        /// <summary>The main window with the role's level, and the HUD windows that open with it.</summary>
        static void AssertWorldScreen(string screen)
        {
            Assert.Contains(Players.Ui + "ui_mainwindow(Clone)/m_aLabelLevel  \"1\"\n", screen);
            foreach (string window in new[] { "ui_rockerwindow", "ui_littlemapwindow", "ui_littlechatwindow", "ui_mainskillwindow", "ui_mainleftlistwindow" })
            {
                Assert.Contains(Players.Ui + window + "(Clone)\n", screen);
            }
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
            AssertWorldScreen(screens[2]);
        }
    }
}
