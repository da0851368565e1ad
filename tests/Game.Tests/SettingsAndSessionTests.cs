using System;
using System.IO;
using GameServer;
using Xunit;

namespace Game.Tests
{
    // From the world, as the player runs it: the settings window, a lost connection, and the way back to the
    // login and select-role windows (Player processes against the stand-in server, Players).
    public class SettingsAndSessionTests : IClassFixture<Players>
    {
        const string Settings = Players.Ui + "ui_systemsetwindow(Clone)";
        const string MiniChat = Players.Ui + "ui_littlechatwindow(Clone)";
        const string Reconnect = Players.Ui + "ui_disconnectionreconnectionwindow(Clone)";
        const string Level = Players.MainWindow + "  \"1\"\n";

        readonly Players m_players;
        readonly StandInServer m_server;

        public SettingsAndSessionTests(Players players)
        {
            m_players = players;
            m_server = players.Server;
        }

        /// <summary>The settings window from the mini chat, on its video board; gives its screen.</summary>
        static string OpenVideoSettings(PlayerRun player)
        {
            player.Click(MiniChat + "/m_uiBtnSetting");
            player.Click(Settings + "/VideoSetting/m_uiToggleChoose");
            return player.WaitFor(Settings + "/m_aVideoSetting/m_uiSoundEffect/m_uiToggleCheck");
        }

        /// <summary>The account kept from an earlier start: the login click shows the server panel, then the role list.</summary>
        static void EnterAgain(PlayerRun player)
        {
            player.Click(Players.Login + "/m_uiSelectServerPanel/m_uiButtonLogin");
            player.WaitFor(Players.SelectWindow + "/m_arrSelectContents0/aRoleBtn  (on)\n");
            player.Click(Players.SelectWindow + "/SelectRole1");
            player.Click(Players.SelectWindow + "/EnterGame");
        }

        [Fact]
        public void SettingsAreSavedAndALaterStartShowsThem()
        {
            string persistent = m_players.NewPersistentDataPath();
            PlayerRun sally = m_players.Start("sally", persistent);
            Players.EnterAsNewRole(sally);
            sally.WaitFor(screen => screen.Contains(Level) && Players.IsInWorld(screen, m_players.Role("sally").Info.roleId), "sally in the world");

            string video = OpenVideoSettings(sally);
            sally.Click(Settings + "/m_aVideoSetting/m_uiMusicItem/m_uiToggleCheck");
            sally.Click(Settings + "/m_aVideoSetting/m_arrGraphicsItem2/m_uiToggleCheck");
            sally.Click(Settings + "/m_aConfirmBtn");
            sally.WaitFor("\"Your settings have been saved.\"");
            // The main window's quick setting opens the quick-use window on its first slot.
            sally.Click(Players.Ui + "ui_mainwindow(Clone)/OpenQuickUseWindou");
            sally.WaitFor(Players.Ui + "ui_backpack_quickusewindow(Clone)/Slot0/m_uiItemToggle  (on)\n");
            sally.Click(Settings + "/FightSetting/m_uiToggleChoose");
            sally.Click(Settings + "/m_aFightSetting/m_arrSetUseSkillPlan1/m_uiToggleCheck");
            // A skill plan below the level that allows it: the notice, and the plan stays unchosen.
            string plan = sally.WaitFor("  \"Skill plans can be switched from level 30.\"\n");
            sally.Quit();

            Assert.Contains(Settings + "/m_aVideoSetting/m_uiMusicItem/m_uiToggleCheck  (on)\n", video);
            Assert.DoesNotContain(Settings + "/m_aVideoSetting/m_arrGraphicsItem2/m_uiToggleCheck  (on)\n", video);
            // The machine's picture quality (the settings' general is the declared Normal) is the one shown on.
            Assert.Contains(Settings + "/m_aVideoSetting/m_arrGraphicsItem1/m_uiToggleCheck  (on)\n", video);
            Assert.Contains(Settings + "/m_aFightSetting/m_arrSetUseSkillPlan1/m_uiToggleCheck\n", plan);
            Assert.Contains("renlabex_local_setting_json_AudioConfigData_0", File.ReadAllText(Path.Combine(persistent, "PlayerPrefs.json")));

            // The account and server are kept too, and the settings.
            PlayerRun later = m_players.Start("sally", persistent);
            EnterAgain(later);
            later.WaitFor(screen => Players.IsInWorld(screen, m_players.Role("sally").Info.roleId), "sally in the world again");
            string kept = OpenVideoSettings(later);

            Assert.DoesNotContain(Settings + "/m_aVideoSetting/m_uiMusicItem/m_uiToggleCheck  (on)\n", kept);
            Assert.Contains(Settings + "/m_aVideoSetting/m_uiSoundEffect/m_uiToggleCheck  (on)\n", kept);
            Assert.Contains(Settings + "/m_aVideoSetting/m_arrGraphicsItem2/m_uiToggleCheck  (on)\n", kept);
        }

        [Fact]
        public void FromLevel30TheSecondSkillPlanIsChosenAndTheFightBoardShowsItWhenChosenAgain()
        {
            const string Plan = Settings + "/m_aFightSetting/m_arrSetUseSkillPlan1/m_uiToggleCheck";
            PlayerRun sam = m_players.InWorld("sam");
            // What levels 1 to 29 need (playerlevel: 1000 a level more each).
            m_server.SessionOf("sam").AddExp(435000);
            // While the level-up window shows, the code drops notices (the confirm's below).
            sam.WaitFor("/ui_levelupwindow(Clone)\n");
            sam.WaitFor(shown => !shown.Contains("/ui_levelupwindow(Clone)\n"), "the level-up window closed");
            sam.Click(Players.Ui + "ui_newfunctionwindow(Clone)/OnClickClose");
            sam.Click(MiniChat + "/m_uiBtnSetting");
            sam.Click(Settings + "/FightSetting/m_uiToggleChoose");
            sam.Click(Plan);
            sam.Click(Settings + "/m_aConfirmBtn");
            sam.WaitFor("\"Your settings have been saved.\"");
            sam.Click(Settings + "/VideoSetting/m_uiToggleChoose");
            sam.WaitFor(Settings + "/m_aVideoSetting/m_uiSoundEffect/m_uiToggleCheck");
            // Chosen again, the board shows the role's plan, the one the server's answer chose.
            string board = sam.ClickUntil(Settings + "/FightSetting/m_uiToggleChoose", Plan + "  (on)\n");

            Assert.DoesNotContain(Settings + "/m_aFightSetting/m_arrSetUseSkillPlan0/m_uiToggleCheck  (on)\n", board);
            Assert.Equal(2, m_players.Role("sam").SkillPlan);
        }

        [Fact]
        public void ALostConnectionIsNoticedAndTheRoleIsBackInTheWorld()
        {
            PlayerRun lou = m_players.InWorld("lou");
            // The server drops the connection: the notice, then the role is back on a new one.
            GameSession first = m_server.SessionOf("lou");
            first.Close();
            lou.WaitFor(Reconnect + "/m_aReConnectCDObj/m_aReConnectTxt  \"The connection to the server is lost. Connecting again in");
            lou.WaitFor(screen => m_server.SessionOf("lou") != first && !screen.Contains(Reconnect) && screen.Contains(Level), "back in the world");
            GameSession second = m_server.SessionOf("lou");
            Assert.Equal(second.Role, m_players.Role("lou"));
            // Later it stops answering on the new one: the notice, then the client drops the connection itself and
            // comes back.
            second.Hung = true;
            lou.WaitFor("  \"The server is not answering.\"\n");
            lou.WaitFor(screen => m_server.SessionOf("lou") != second && !screen.Contains(Reconnect) && screen.Contains(Level), "back again");
        }

        [Fact]
        public void WithTheServerGoneTheClientGivesUpAndShowsTheLoginWindow()
        {
            // A server of its own, which goes.
            using (var players = new Players())
            {
                PlayerRun gus = players.InWorld("gus");
                players.Server.Dispose();

                // The confirm stays until the click, the login window after the second round (about 30 s each).
                string confirm = gus.WaitFor(Reconnect + "/m_aReConnectConfirmObj/m_aReConnectConfirmTxt  \"The server cannot be reached. Try again?\"\n");
                gus.Click(Reconnect + "/ClickReConnect");
                string login = gus.WaitFor(Players.Login + "\n");

                Assert.DoesNotContain(Reconnect + "/m_aReConnectCDObj", confirm);
                Assert.DoesNotContain(Reconnect, login);
            }
        }

        [Fact]
        public void SwitchAccountGoesBackToTheLoginAndTheRoleListAndTheRoleEntersAgain()
        {
            PlayerRun wes = m_players.InWorld("wes");
            var role = m_players.Role("wes").Info;

            wes.Click(MiniChat + "/m_uiBtnSetting");
            wes.Click(Settings + "/SystemSetting/m_uiToggleChoose");
            wes.WaitFor(Settings + "/m_aSystemSettingBoard/m_uiRoleName  \"" + role.roleName + "\"\n");
            wes.Click(Settings + "/m_aSystemSettingBoard/m_uiObjSwitchAccount");
            string login = wes.WaitFor(Players.Login + "/m_uiSelectServerPanel/m_uiButtonLogin\n");
            EnterAgain(wes);
            wes.WaitFor(screen => screen.Contains(Level) && Players.IsInWorld(screen, role.roleId), "the role in the world again");

            Assert.DoesNotContain(Players.Ui + "ui_mainwindow(Clone)", login);
        }
    }
}
