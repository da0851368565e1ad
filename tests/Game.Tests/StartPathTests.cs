using System;
using System.IO;
using System.Reflection;
using GameServer;
using LiteExtra;
using RENLABEX.Data;
using RENLABEX.Game;
using Xunit;

namespace Game.Tests
{
    // The start path as the player runs it: Player in its own process against the stand-in server (Players).
    public class StartPathTests : IClassFixture<Players>
    {
        const string Login = Players.Login;
        const string CreateWindow = Players.CreateWindow;
        const string FaceWindow = Players.FaceWindow;
        const string SelectWindow = Players.SelectWindow;
        const string Job = Players.Job;

        readonly Players m_players;
        readonly StandInServer m_server;

        public StartPathTests(Players players)
        {
            m_players = players;
            m_server = players.Server;
        }

        [Fact]
        public void NewAccountCreatesARoleAndEntersTheMapTheServerSends()
        {
            // No account for "alice" is set up beforehand, so the role creation window follows,
            // with no login window on that screen.
            PlayerRun player = m_players.Start("alice");
            // Each line of the typed script is one command; "frames 60" lets 60 frames pass before
            // the next one.
            player.Type("click " + CreateWindow + "/Job" + Job + "\n"
                + "click " + CreateWindow + "/RequestRandNameFromSvr\nframes 60\n");
            string create = player.WaitFor(CreateWindow + "/CreateRole");
            player.Type("click " + CreateWindow + "/CreateRole\nframes 60\n");
            string face = player.WaitFor(screen => Players.HasName(screen, FaceWindow + "/thePlayerName"), "the drawn name");
            player.Click(FaceWindow + "/ClickTheStartGame");
            // The role id is read from the server inside the predicate, so it is looked up again
            // on each check rather than before the role exists.
            string world = player.WaitFor(screen => screen.Contains(Players.MainWindow) && Players.IsInWorld(screen, m_server.Find("alice").Roles[0].roleId), "alice in the world");

            Assert.DoesNotContain(Login, create);
            // The appearance window draws a name of its own; the role is created with it and the job picked.
            var role = Assert.Single(m_server.Find("alice").Roles);
            Assert.Equal(int.Parse(Job), role.careerId);
            // The name shown in brackets must be the one the server stored for the role, which
            // shows the drawn name was the one sent.
            Assert.Contains(FaceWindow + "/thePlayerName  [" + role.roleName + "]", face);
            Assert.Contains("\n" + m_server.FirstMapId + "\n", world);
            Assert.Contains("\nCameraRoot/Main Camera\n", world);
            Assert.DoesNotContain(FaceWindow, world);
            AssertWorldScreen(world);
        }

        /// <summary>The main window with the role's level, and the HUD windows that open with it.</summary>
        static void AssertWorldScreen(string screen)
        {
            Assert.Contains(Players.MainWindow + "  \"1\"\n", screen);
            // Each window's path must end a line, so a child path that merely starts with it does
            // not count.
            foreach (string window in new[] { "ui_rockerwindow", "ui_littlemapwindow", "ui_littlechatwindow", "ui_mainskillwindow", "ui_mainleftlistwindow" })
            {
                Assert.Contains(Players.Ui + window + "(Clone)\n", screen);
            }
        }

        [Fact]
        public void WrongPasswordKeepsTheLoginWindowWithTheServersNotice()
        {
            // The account exists with the password "secret" before the player starts, so its
            // sign-in is refused with the notice waited for below.
            m_server.Login("bob", "secret");

            PlayerRun player = m_players.Start("bob");
            string screen = player.WaitFor("  \"Wrong password\"\n");

            Assert.Contains(Login + "\n", screen);
            Assert.DoesNotContain(CreateWindow, screen);
            Assert.DoesNotContain(SelectWindow, screen);
        }

        [Fact]
        public void DebugBuildSignsInWithTheTypedNameAndPassword()
        {
            const string Panel = Login + "/m_uiSelectPcLoginPanel";
            // A new persistent data path and the "Debug" argument give the panel with typed name
            // and password fields.
            PlayerRun player = m_players.Start("dora", m_players.NewPersistentDataPath(), "Debug");
            player.Click(Panel + "/m_uiButtonStartGame");
            // The screen with the empty-field tips is kept to show that this click led to no role
            // creation window.
            string empty = player.WaitFor(Panel + "/m_uiLabelLoginTips  \"Enter an account name and a password.\"\n");
            player.Type("type " + Panel + "/m_uiInputUserName dora\ntype " + Panel + "/m_uiInputPsd secret\nclick " + Panel + "/m_uiButtonStartGame\n");
            Players.EnterAsNewRole(player);
            player.WaitFor(screen => Players.IsInWorld(screen, m_players.Role("dora").Info.roleId), "dora in the world");

            // The click without a name sent nothing; the account is the typed one, with its password.
            Assert.DoesNotContain(CreateWindow, empty);
            Assert.Equal("secret", m_server.Find("dora").Password);
        }

        [Fact]
        public void ExistingAccountSelectsItsRoleAndEntersTheWorld()
        {
            // The account and its role are made on the server before the player starts, so the
            // select window has "Aria" to enter.
            m_server.CreateRole(m_server.Login("carl", ""), "Aria", 1, int.Parse(Job));

            PlayerRun player = m_players.Start("carl");
            string select = player.WaitFor(SelectWindow + "/EnterGame");
            Players.EnterListedRole(player, "Aria");
            string world = player.WaitFor(screen => Players.IsInWorld(screen, m_server.Find("carl").Roles[0].roleId), "Aria in the world");

            Assert.DoesNotContain(CreateWindow, select);
            Assert.Contains("\n" + m_server.FirstMapId + "\n", world);
            Assert.Contains("\nCameraRoot/Main Camera\n", world);
            AssertWorldScreen(world);
        }

        [Fact]
        public void TheAppearanceWindowsRoleWearsItsOutfitsLookAndHoldsItsWeaponsLook()
        {
            // The rows that the appearance window's role is made of (CMoudleLogin.InitTheAvatarData, as the window opens): the
            // job's outfit 1 and weapon 5, each with its looks (a boy's first).
            string[] files =
            {
                DataTableTests.WriteTable("id\tguise_weapon\tguise_clothes\tguise_clothes_nv", Job + "\t5\t1:0|0\t1:0|0"),
                DataTableTests.WriteTable("id\tsex\toutlook", "1\t0\t101,102"),
                DataTableTests.WriteTable("id\tsex\toutlook", "5\t0\t501,502"),
            };
            // AData tables are loaded per type, so the finally block unloads them and deletes the
            // files even when an assertion fails, leaving later tests without these rows.
            try
            {
                AData<RoleBase>.UnLoad();
                AData<RoleBase>.LoadByFullPath(files[0]);
                AData<FashionData>.UnLoad();
                AData<FashionData>.LoadByFullPath(files[1]);
                AData<WeaponData>.UnLoad();
                AData<WeaponData>.LoadByFullPath(files[2]);
                // The module is built with null and its non-public setup is called directly with
                // the job and the boy's sex.
                var login = new CMoudleLogin(null);
                typeof(CMoudleLogin).GetMethod("InitTheAvatarData", BindingFlags.Instance | BindingFlags.NonPublic)
                    .Invoke(login, new object[] { int.Parse(Job), E_Sex.E_Sex_Boy });

                // Traced: the job's row names outfit 1 and weapon 5; outfit 1's looks are
                // "101,102" and weapon 5's are "501,502", so the boy's first looks are 101 and
                // 501.
                Assert.Equal(101, login.theCurSelectcAvatar.aBody.m_nAcatarID);
                Assert.Equal(501, login.theCurSelectcAvatar.ltWeapons.m_nAcatarID);
            }
            finally
            {
                AData<RoleBase>.UnLoad();
                AData<FashionData>.UnLoad();
                AData<WeaponData>.UnLoad();
                foreach (string file in files)
                {
                    File.Delete(file);
                }
            }
        }
    }
}
