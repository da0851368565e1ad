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
                + "click " + Players.Ui + "ui_mainwindow(Clone)/OpenQuickUseWindou\nframes 60\nshow\n", persistent));

            Assert.Equal(3, screens.Length);
            Assert.Contains(Settings + "/m_aVideoSetting/m_uiMusicItem/m_uiToggleCheck  (on)\n", screens[1]);
            Assert.DoesNotContain(Settings + "/m_aVideoSetting/m_arrGraphicsItem2/m_uiToggleCheck  (on)\n", screens[1]);
            Assert.Contains("\"Your settings have been saved.\"", screens[2]);
            // The main window's quick setting opens the quick-use window.
            Assert.Contains(Players.Ui + "ui_backpack_quickusewindow(Clone)\n", screens[2]);
            Assert.Contains("renlabex_local_setting_json_AudioConfigData_0", File.ReadAllText(Path.Combine(persistent, "PlayerPrefs.json")));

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
    }
}
