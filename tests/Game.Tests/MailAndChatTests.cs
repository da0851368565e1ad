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
        const string MiniChat = Players.Ui + "ui_littlechatwindow(Clone)";
        const string MiniChatLine = MiniChat + "/m_uiTableContent/littlechatwindow_chatlistmodel(Clone)/m_trsChatRoot/Label(Clone)";
        const string Chat = Players.Ui + "ui_bigchatwindow(Clone)";
        const string WorldLines = Chat + "/ChannelWorld/m_uiTableChat/";
        const string FriendChat = Players.Ui + "ui_friend_mainwindow(Clone)/theFriendRoot/friendmainwindow_friendmodel(Clone)";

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
                + Click(Mail + "/RemoveMail") + "show\n"
                + Click(Players.Ui + "ui_friend_mainwindow(Clone)/OnClickClose")
                + Click(Players.Ui + "ui_mainwindow(Clone)/OnClickHead")
                + Click(Players.Ui + "ui_backpack_mainwindow(Clone)/OnClickNormalItems") + "show\n");

            Assert.Equal(8, screens.Length);
            // The new mail lights the mail button's red point; the mail read, it goes out.
            Assert.Contains(MailButton + "/m_uiRedPoint\n", screens[1]);
            Assert.DoesNotContain(MailButton + "/m_uiRedPoint\n", screens[2]);
            Assert.Contains(Mail + "/m_aMailTitle  \"Welcome\"\n", screens[2]);
            Assert.Contains(Mail + "/m_aMailSender  \"System\"\n", screens[2]);
            Assert.Contains("/emailwindow_itemmodel(Clone)/m_ItemCount  \"5\"\n", screens[2]);
            Assert.Contains(Mail + "/m_aPickOneMailLabel  \"Take\"\n", screens[2]);
            // A mail whose attachment is still there is not deleted.
            Assert.Contains(Players.Notice + "  \"Take the attachment before deleting this mail.\"\n", screens[3]);
            Assert.Contains(Mail + "/m_aMailCount  \"1\"\n", screens[3]);
            Assert.Contains(Mail + "/m_aPickOneMailLabel  \"Taken\"\n", screens[4]);
            Assert.Contains(Players.Notice + "  \"You have already taken this attachment.\"\n", screens[5]);
            Assert.Contains(Mail + "/m_aMailCount  \"0\"\n", screens[6]);
            Assert.Contains(Mail + "/m_ObjNoMailTip\n", screens[6]);
            // The bag's items: the new role's pouches and stones, and the five potions taken.
            Assert.Contains(Players.Ui + "ui_backpack_mainwindow(Clone)/m_uiLabelNumberAndCount  \"[3/40]\"\n", screens[7]);
            var role = m_players.Role("alice");
            Assert.Empty(role.Mails);
            Assert.Equal(5, role.Items[30100001]);
        }

        [Fact]
        public void AnAttachmentTheFullBagHasNoRoomForStaysInTheMail()
        {
            var alice = m_players.Start(Players.EnterAsNewRole("alice") + "frames 600\n"
                + Click(Players.Ui + "ui_mainwindow(Clone)/OnClickMenu")
                + Click(MailButton) + Click(Mail + "/m_objPickOneMail") + "show\n");
            // Once alice is in the world her bag fills up with other kinds of items.
            RoleState role = null;
            while (role == null || role.Items.Count == 0)
            {
                System.Threading.Thread.Sleep(200);
                role = m_server.Online().Find(r => r.Info.roleName != null);
            }
            for (int i = 1; role.Items.Count < RoleState.BagSize; i++)
            {
                role.Items[i] = 1;
            }
            string screen = m_players.Screens(alice)[1];

            Assert.Contains(Players.Notice + "  \"Your bag is full.\"\n", screen);
            Assert.Contains(Mail + "/m_aPickOneMailLabel  \"Take\"\n", screen);
            Assert.False(role.Items.ContainsKey(30100001));
            Assert.Equal(0, Assert.Single(role.Mails).mailPickState);
        }

        [Fact]
        public void WorldLineReachesEveryRoleAndAPrivateLineOnlyTheRoleItNames()
        {
            // alice answers bob's world line in private, from her chat window; carol only sees the world line.
            var alice = m_players.Start(Players.EnterAsNewRole("alice")
                + Click(MiniChat + "/m_objOpenBigChat") + "frames 1200\nshow\n"
                + Click(WorldLines + "otherpeoplechat_model(Clone)/m_uiSprHeadIcon")
                + Click(Players.Ui + "ui_interactioninfowindow(Clone)/m_uiTable/interactioninfo_button(Clone)#2/m_uiButton")
                + "type " + FriendChat + "/Enter Psst\n" + Click(FriendChat + "/Send") + "show\n");
            var carol = m_players.Start(Players.EnterAsNewRole("carol") + "frames 3000\nshow\n");
            // bob's quick chat: an empty line, a world line, and a second one within the wait.
            string[] bob = m_players.Play(Players.EnterAsNewRole("bob")
                + Click(MiniChat + "/m_objOpenBigChat")
                + Click(MiniChat + "/m_uiChatButton") + Click(MiniChat + "/m_uiBtnSendMessage")
                + Click(MiniChat + "/m_uiChatButton") + "type " + MiniChat + "/m_uiInputChat Hi all\n" + Click(MiniChat + "/m_uiBtnSendMessage")
                + Click(MiniChat + "/m_uiChatButton") + "type " + MiniChat + "/m_uiInputChat Again\n" + Click(MiniChat + "/m_uiBtnSendMessage")
                + "show\nframes 2400\nshow\n");
            string[] aliceScreens = m_players.Screens(alice);
            string carolScreen = m_players.Screens(carol)[1];
            string aliceName = m_server.Find("alice").Roles[0].roleName;
            string bobName = m_server.Find("bob").Roles[0].roleName;

            Assert.Equal(3, bob.Length);
            Assert.Contains(Players.Notice + "  \"You can speak again in ", bob[1]);
            Assert.Contains(MiniChat + "/m_uiInputChat  [Again]\n", bob[1]);
            Assert.Contains(WorldLines + "selfchat_model(Clone)/m_trsChatRoot/Label(Clone)  \"Hi all\"\n", bob[2]);
            Assert.DoesNotContain("Again\"", bob[2]);
            // Each line with its sender's name (its colour is the sender's sex's).
            Assert.Contains(WorldLines + "otherpeoplechat_model(Clone)/m_uiLabelName  \"[", aliceScreens[1]);
            Assert.Contains("]" + bobName + "[-]\"\n", aliceScreens[1]);
            Assert.Contains(WorldLines + "otherpeoplechat_model(Clone)/m_trsChatRoot/Label(Clone)  \"Hi all\"\n", aliceScreens[1]);
            Assert.Contains(MiniChatLine + "  \"[c][", carolScreen);
            Assert.Contains("]" + bobName + "[-][/c]：Hi all\"\n", carolScreen);
            // The private line: in alice's chat with bob, and in bob's mini chat as from alice; not at carol's.
            Assert.Contains(FriendChat + "/ChatTable/friendmainwindow_friend_selfchatmodel(Clone)/m_trsChatRoot/Label(Clone)  \"Psst\"\n", aliceScreens[2]);
            Assert.Contains("[-][/c]：Psst\"\n", bob[2]);
            Assert.Contains(aliceName + " to Me", bob[2]);
            Assert.DoesNotContain("Psst", carolScreen);
        }
    }
}
