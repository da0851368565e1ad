using System;
using System.IO;
using GameServer;
using Xunit;

namespace Game.Tests
{
    // Issue 22 from the world, as the player runs it: the settings window, a lost connection, and the way back to the
    // login and select-role windows (Player processes against the stand-in server, Players).
    public class SettingsAndSessionTests : IDisposable
    {
        const string Settings = Players.Ui + "ui_systemsetwindow(Clone)";
        const string MiniChat = Players.Ui + "ui_littlechatwindow(Clone)";
        const string Reconnect = Players.Ui + "ui_disconnectionreconnectionwindow(Clone)";
        const string Level = Players.Ui + "ui_mainwindow(Clone)/m_aLabelLevel  \"1\"\n";

        readonly Players m_players = new Players();
        readonly StandInServer m_server;

        public SettingsAndSessionTests()
        {
            m_server = m_players.Server;
        }

        public void Dispose()
        {
            m_players.Dispose();
        }

        /// <summary>The settings window from the mini chat, on its video board.</summary>
        static string OpenVideoSettings()
        {
            return "click " + MiniChat + "/m_uiBtnSetting\nframes 60\n"
                + "click " + Settings + "/VideoSetting/m_uiToggleChoose\nframes 10\n";
        }

        [Fact]
        public void SettingsAreSavedAndALaterStartShowsThem()
        {
            string persistent = m_players.NewPersistentDataPath();
            string[] screens = m_players.Screens(m_players.Start(Players.EnterAsNewRole("alice")
                + OpenVideoSettings() + "show\n"
                + "click " + Settings + "/m_aVideoSetting/m_uiMusicItem/m_uiToggleCheck\n"
                + "click " + Settings + "/m_aVideoSetting/m_arrGraphicsItem2/m_uiToggleCheck\n"
                + "click " + Settings + "/m_aConfirmBtn\nframes 30\n"
                + "click " + Players.Ui + "ui_mainwindow(Clone)/OpenQuickUseWindou\nframes 60\nshow\n"
                + "click " + Settings + "/FightSetting/m_uiToggleChoose\nframes 10\n"
                + "click " + Settings + "/m_aFightSetting/m_arrSetUseSkillPlan1/m_uiToggleCheck\nframes 20\nshow\n", persistent));

            Assert.Equal(4, screens.Length);
            Assert.Contains(Settings + "/m_aVideoSetting/m_uiMusicItem/m_uiToggleCheck  (on)\n", screens[1]);
            Assert.DoesNotContain(Settings + "/m_aVideoSetting/m_arrGraphicsItem2/m_uiToggleCheck  (on)\n", screens[1]);
            Assert.Contains("\"Your settings have been saved.\"", screens[2]);
            // The main window's quick setting opens the quick-use window on its first slot.
            Assert.Contains(Players.Ui + "ui_backpack_quickusewindow(Clone)/Slot0/m_uiItemToggle  (on)\n", screens[2]);
            Assert.Contains("renlabex_local_setting_json_AudioConfigData_0", File.ReadAllText(Path.Combine(persistent, "PlayerPrefs.json")));
            // A skill plan below the level that allows it: the notice, and the plan stays unchosen.
            Assert.Contains("  \"Skill plans can be switched from level 30.\"\n", screens[3]);
            Assert.Contains(Settings + "/m_aFightSetting/m_arrSetUseSkillPlan1/m_uiToggleCheck\n", screens[3]);

            // The account and server are kept too: the login click shows the server panel, then the role list.
            screens = m_players.Screens(m_players.Start("frames 300\n"
                + "click " + Players.Login + "/m_uiSelectPcLoginPanel/m_uiButtonStartGame\nframes 300\n"
                + "click " + Players.Login + "/m_uiSelectServerPanel/m_uiButtonLogin\nframes 600\n"
                + "click " + Players.SelectWindow + "/SelectRole1\n"
                + "click " + Players.SelectWindow + "/EnterGame\nframes 600\n"
                + OpenVideoSettings() + "show\n", persistent));

            Assert.Single(screens);
            Assert.DoesNotContain(Settings + "/m_aVideoSetting/m_uiMusicItem/m_uiToggleCheck  (on)\n", screens[0]);
            Assert.Contains(Settings + "/m_aVideoSetting/m_uiSoundEffect/m_uiToggleCheck  (on)\n", screens[0]);
            Assert.Contains(Settings + "/m_aVideoSetting/m_arrGraphicsItem2/m_uiToggleCheck  (on)\n", screens[0]);
        }

        [Fact]
        public void ALostConnectionIsNoticedAndTheRoleIsBackInTheWorld()
        {
            // After the heartbeats stop, a screen a second while the notice may show (between 13 and 20 s).
            var player = m_players.Start(Players.EnterAsNewRole("alice") + "show\n"
                + "frames 150\nshow\nframes 600\nshow\n"
                + "frames 780\nshow\nframes 60\nshow\nframes 60\nshow\nframes 60\nshow\nframes 60\nshow\nframes 60\nshow\n"
                + "frames 720\nshow\n");
            // The server drops the connection; later it stops answering on the new one.
            m_players.WaitForScreens(player, 2);
            GameSession first = m_server.SessionOf("alice");
            first.Close();
            m_players.WaitForScreens(player, 4);
            GameSession second = m_server.SessionOf("alice");
            second.Hung = true;
            string[] screens = m_players.Screens(player);

            Assert.Equal(11, screens.Length);
            Assert.Contains(Reconnect + "/m_aReConnectCDObj/m_aReConnectTxt  \"The connection to the server is lost. Connecting again in", screens[2]);
            Assert.DoesNotContain(Reconnect, screens[3]);
            Assert.Contains(Level, screens[3]);
            Assert.NotSame(first, second);
            Assert.Equal(second.Role, m_players.Role("alice"));
            // Unanswered heartbeats: the notice, then the client drops the connection itself and comes back.
            Assert.Contains(screens[4..10], screen => screen.Contains("  \"The server is not answering.\"\n"));
            Assert.DoesNotContain(Reconnect, screens[10]);
            Assert.Contains(Level, screens[10]);
            Assert.NotSame(second, m_server.SessionOf("alice"));
        }

        [Fact]
        public void WithTheServerGoneTheClientGivesUpAndShowsTheLoginWindow()
        {
            // The confirm stays until the click, the login window after the second round (about 30 s each).
            var player = m_players.Start(Players.EnterAsNewRole("alice") + "show\n"
                + "frames 2400\nshow\n"
                + "click " + Reconnect + "/ClickReConnect\n"
                + "frames 2400\nshow\n");
            m_players.WaitForScreens(player, 2);
            m_server.Dispose();
            string[] screens = m_players.Screens(player);

            Assert.Equal(4, screens.Length);
            Assert.Contains(Reconnect + "/m_aReConnectConfirmObj/m_aReConnectConfirmTxt  \"The server cannot be reached. Try again?\"\n", screens[2]);
            Assert.DoesNotContain(Reconnect + "/m_aReConnectCDObj", screens[2]);
            Assert.DoesNotContain(Reconnect, screens[3]);
            Assert.Contains(Players.UserName + "  [alice]\n", screens[3]);
        }

        [Fact]
        public void SwitchAccountGoesBackToTheLoginAndTheRoleListAndTheRoleEntersAgain()
        {
            string[] screens = m_players.Play(Players.EnterAsNewRole("alice")
                + "click " + MiniChat + "/m_uiBtnSetting\nframes 60\n"
                + "click " + Settings + "/SystemSetting/m_uiToggleChoose\nframes 10\nshow\n"
                + "click " + Settings + "/m_aSystemSettingBoard/m_uiObjSwitchAccount\nframes 600\nshow\n"
                + "click " + Players.Login + "/m_uiSelectPcLoginPanel/m_uiButtonStartGame\nframes 300\n"
                + "click " + Players.Login + "/m_uiSelectServerPanel/m_uiButtonLogin\nframes 600\nshow\n"
                + "click " + Players.SelectWindow + "/SelectRole1\n"
                + "click " + Players.SelectWindow + "/EnterGame\nframes 600\nshow\n");

            Assert.Equal(5, screens.Length);
            var role = m_server.Find("alice").Roles[0];
            Assert.Contains(Settings + "/m_aSystemSettingBoard/m_uiRoleName  \"" + role.roleName + "\"\n", screens[1]);
            Assert.Contains(Players.UserName + "  [alice]\n", screens[2]);
            Assert.DoesNotContain(Players.Ui + "ui_mainwindow(Clone)", screens[2]);
            Assert.Contains(Players.SelectWindow + "/m_arrSelectContents0/aRoleBtn  (on)\n", screens[3]);
            Assert.DoesNotContain(Players.SelectWindow + "/m_arrSelectContents1/aRoleBtn  (on)", screens[3]);
            Assert.Contains(Level, screens[4]);
            Assert.Contains("\nsprite" + role.roleId + "\n", screens[4]);
        }
    }
}
