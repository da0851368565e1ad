using System;
using GameServer;
using Xunit;

namespace Game.Tests
{
    // Mail and chat from the world, as the player runs them: Player processes against one stand-in server (Players).
    public class MailAndChatTests : IDisposable
    {
        const string Menu = Players.Ui + "ui_main_functiontablewindow(Clone)";
        const string MailButton = Menu + "/Func79000016/m_uiBoxButton";
        const string Mail = Players.Ui + "ui_friend_mainwindow(Clone)/theMail";
        const string Notice = Players.Ui + "ui_commonnoticewindow(Clone)/m_trsFAreaParent/commonnoticewindow_barea_itemtips(Clone)/m_ulableTxt";

        readonly Players m_players = new Players();
        readonly StandInServer m_server;

        public MailAndChatTests()
        {
            m_server = m_players.Server;
        }

        public void Dispose()
        {
            m_players.Dispose();
        }

        static string Click(string path)
        {
            return "click " + path + "\nframes 100\n";
        }

        [Fact]
        public void WelcomeMailIsReadItsAttachmentTakenOnceAndTheMailDeleted()
        {
            string[] screens = m_players.Play(Players.EnterAsNewRole("alice")
                + Click(Players.Ui + "ui_mainwindow(Clone)/OnClickMenu") + "show\n"
                + Click(MailButton) + "show\n"
                + Click(Mail + "/RemoveMail") + "show\n"
                + Click(Mail + "/m_objPickOneMail") + "show\n"
                + Click(Mail + "/m_objPickOneMail") + "show\n"
                + Click(Mail + "/RemoveMail") + "show\n");

            Assert.Equal(7, screens.Length);
            // The new mail lights the mail button's red point; the mail read, it goes out.
            Assert.Contains(MailButton + "/m_uiRedPoint\n", screens[1]);
            Assert.DoesNotContain(MailButton + "/m_uiRedPoint\n", screens[2]);
            Assert.Contains(Mail + "/m_aMailTitle  \"Welcome\"\n", screens[2]);
            Assert.Contains(Mail + "/m_aMailSender  \"System\"\n", screens[2]);
            Assert.Contains("/emailwindow_itemmodel(Clone)/m_ItemCount  \"5\"\n", screens[2]);
            Assert.Contains(Mail + "/m_aPickOneMailLabel  \"Take\"\n", screens[2]);
            // A mail whose attachment is still there is not deleted.
            Assert.Contains(Notice + "  \"Take the attachment before deleting this mail.\"\n", screens[3]);
            Assert.Contains(Mail + "/m_aMailCount  \"1\"\n", screens[3]);
            Assert.Contains(Mail + "/m_aPickOneMailLabel  \"Taken\"\n", screens[4]);
            Assert.Contains(Notice + "  \"You have already taken this attachment.\"\n", screens[5]);
            Assert.Contains(Mail + "/m_aMailCount  \"0\"\n", screens[6]);
            Assert.Contains(Mail + "/m_ObjNoMailTip\n", screens[6]);
            var role = m_server.FindRole(m_server.Find("alice").Roles[0].roleId);
            Assert.Empty(role.Mails);
        }
    }
}
