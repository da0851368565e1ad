using System;
using GameServer;
using Xunit;

namespace Game.Tests
{
    // Mail and chat from the world, as the player runs them: Player processes against one stand-in server (Players).
    public class MailAndChatTests : IClassFixture<Players>
    {
        const string MailButton = Players.Menu + "/Func79000016/m_uiBoxButton";
        const string Mail = Players.Ui + "ui_friend_mainwindow(Clone)/theMail";
        const string MiniChat = Players.Ui + "ui_littlechatwindow(Clone)";
        const string MiniChatLine = MiniChat + "/m_uiTableContent/littlechatwindow_chatlistmodel(Clone)/m_trsChatRoot/Label(Clone)";
        const string Chat = Players.Ui + "ui_bigchatwindow(Clone)";
        const string WorldLines = Chat + "/ChannelWorld/m_uiTableChat/";
        const string FriendChat = Players.Ui + "ui_friend_mainwindow(Clone)/theFriendRoot/friendmainwindow_friendmodel(Clone)";
        const string Take = Mail + "/m_aPickOneMailLabel  ";

        readonly Players m_players;
        readonly StandInServer m_server;

        public MailAndChatTests(Players players)
        {
            m_players = players;
            m_server = players.Server;
        }

        /// <summary>The welcome mail, from the function menu's mail button: gives the screen that lists it.</summary>
        static string OpenMail(PlayerRun player)
        {
            player.Click(Players.Ui + "ui_mainwindow(Clone)/OnClickMenu");
            player.WaitFor(MailButton + "\n");
            player.Click(MailButton);
            return player.WaitFor(Mail + "/m_aMailTitle  \"Welcome\"\n");
        }

        [Fact]
        public void WelcomeMailIsReadItsAttachmentTakenOnceAndTheMailDeleted()
        {
            PlayerRun alice = m_players.InWorld("alice");
            alice.Click(Players.Ui + "ui_mainwindow(Clone)/OnClickMenu");
            // The new mail lights the mail button's red point; the mail read, it goes out.
            alice.WaitFor(MailButton + "/m_uiRedPoint\n");
            alice.Click(MailButton);
            string mail = alice.WaitFor(screen => screen.Contains(Mail + "/m_aMailTitle  \"Welcome\"\n") && screen.Contains("/emailwindow_itemmodel(Clone)/m_ItemCount  \"5\"\n")
                && !screen.Contains(MailButton + "/m_uiRedPoint\n"), "the mail read");
            alice.Click(Mail + "/RemoveMail");
            // A mail whose attachment is still there is not deleted.
            string kept = alice.WaitFor(Players.Notice + "  \"Take the attachment before deleting this mail.\"\n");
            alice.Click(Mail + "/m_objPickOneMail");
            alice.WaitFor(Take + "\"Taken\"\n");
            // The greyed button takes no second click: nothing reaches the server, no notice comes back.
            alice.Click(Mail + "/m_objPickOneMail");
            alice.Click(Mail + "/RemoveMail");
            string removed = alice.WaitFor(screen => screen.Contains(Mail + "/m_aMailCount  \"0\"\n") && screen.Contains(Mail + "/m_ObjNoMailTip\n"), "no mail");
            alice.Click(Players.Ui + "ui_friend_mainwindow(Clone)/OnClickClose");
            alice.Click(Players.Ui + "ui_mainwindow(Clone)/OnClickHead");
            alice.Click(Players.Ui + "ui_backpack_mainwindow(Clone)/OnClickNormalItems");
            // The bag's items: the new role's pouches and stones, and the five potions taken.
            alice.WaitFor(Players.Ui + "ui_backpack_mainwindow(Clone)/m_uiLabelNumberAndCount  \"[3/40]\"\n");

            Assert.Contains(Mail + "/m_aMailSender  \"System\"\n", mail);
            Assert.Contains(Take + "\"Take\"\n", mail);
            Assert.Contains(Mail + "/m_aMailCount  \"1\"\n", kept);
            Assert.DoesNotContain("\"You have already taken this attachment.\"", removed);
            var role = m_players.Role("alice");
            Assert.Empty(role.Mails);
            Assert.Equal(5, role.Items[30100001]);
        }

        [Fact]
        public void TheHudsNoticeOfTheUnreadMailOpensTheMailTabAndGoes()
        {
            PlayerRun gil = m_players.InWorld("gil");
            gil.WaitFor(Players.NewEvent + "/m_aNoticeCount  \"1\"\n");
            gil.Click(Players.NewEvent);
            string mail = gil.WaitFor(Mail + "/m_aMailTitle  \"Welcome\"\n");
            gil.Click(Players.Ui + "ui_friend_mainwindow(Clone)/OnClickClose");
            gil.WaitFor(screen => !screen.Contains(Mail + "\n"), "the mail closed");

            Assert.DoesNotContain(Players.NewEvent + "\n", mail);
        }

        [Fact]
        public void AnAttachmentTheFullBagHasNoRoomForStaysInTheMail()
        {
            PlayerRun dora = m_players.InWorld("dora");
            // Her bag fills up with other kinds of items.
            RoleState role = m_players.Role("dora");
            for (int i = 1; role.Items.Count < RoleState.BagSize; i++)
            {
                role.Items[i] = 1;
            }

            OpenMail(dora);
            dora.Click(Mail + "/m_objPickOneMail");
            string screen = dora.WaitFor(Players.Notice + "  \"Your bag is full.\"\n");

            Assert.Contains(Take + "\"Take\"\n", screen);
            Assert.False(role.Items.ContainsKey(30100001));
            Assert.Equal(0, Assert.Single(role.Mails).mailPickState);
        }

        [Fact]
        public void OneKeyTakesEveryAttachmentAndDeletesEveryMailButOneNotTaken()
        {
            PlayerRun eve = m_players.InWorld("eve");
            OpenMail(eve);
            // The mail whose attachment is still there stays, with the client's own notice.
            eve.Click(Mail + "/m_objOneKeyDeleteMail");
            string kept = eve.WaitFor(Players.Notice + "  \"Take the attachment before deleting this mail.\"\n");
            eve.Click(Mail + "/m_objOneKeyPickMail");
            eve.WaitFor(Take + "\"Taken\"\n");
            eve.Click(Mail + "/m_objOneKeyDeleteMail");
            eve.WaitFor(screen => screen.Contains(Mail + "/m_aMailCount  \"0\"\n") && screen.Contains(Mail + "/m_ObjNoMailTip\n"), "no mail");

            Assert.Contains(Mail + "/m_aMailCount  \"1\"\n", kept);
            RoleState role = m_players.Role("eve");
            Assert.Empty(role.Mails);
            Assert.Equal(5, role.Items[30100001]);
        }

        [Fact]
        public void WorldLineReachesEveryRoleAndAPrivateLineOnlyTheRoleItNames()
        {
            // ann answers bob's world line in private, from her chat window; carol only sees the world line.
            PlayerRun ann = m_players.InWorld("ann");
            PlayerRun carol = m_players.InWorld("carol");
            PlayerRun bob = m_players.InWorld("bob");
            string annName = m_players.Role("ann").Info.roleName;
            string bobName = m_players.Role("bob").Info.roleName;
            ann.Click(MiniChat + "/m_objOpenBigChat");
            ann.WaitFor(Chat + "\n");
            // bob's quick chat: an empty line, a world line, and a second one within the wait.
            bob.Type("click " + MiniChat + "/m_objOpenBigChat\n"
                + "click " + MiniChat + "/m_uiChatButton\nclick " + MiniChat + "/m_uiBtnSendMessage\n"
                + "click " + MiniChat + "/m_uiChatButton\ntype " + MiniChat + "/m_uiInputChat Hi all\nclick " + MiniChat + "/m_uiBtnSendMessage\n"
                + "click " + MiniChat + "/m_uiChatButton\ntype " + MiniChat + "/m_uiInputChat Again\nclick " + MiniChat + "/m_uiBtnSendMessage\n");
            string waiting = bob.WaitFor(Players.Notice + "  \"You can speak again in ");
            bob.WaitFor(WorldLines + "selfchat_model(Clone)/m_trsChatRoot/Label(Clone)  \"Hi all\"\n");
            // Each line with its sender's name (its colour is the sender's sex's).
            string heard = ann.WaitFor(WorldLines + "otherpeoplechat_model(Clone)/m_trsChatRoot/Label(Clone)  \"Hi all\"\n");
            string carolHeard = carol.WaitFor("]" + bobName + "[-][/c]：Hi all\"\n");
            ann.Click(WorldLines + "otherpeoplechat_model(Clone)/m_uiSprHeadIcon");
            ann.Click(Players.Ui + "ui_interactioninfowindow(Clone)/m_uiTable/interactioninfo_button(Clone)#2/m_uiButton");
            ann.Type("type " + FriendChat + "/Enter Psst\n");
            // Sent once the chat has its friend (a loaded machine may show the window before): pressed until it shows.
            ann.ClickUntil(FriendChat + "/Send", FriendChat + "/ChatTable/friendmainwindow_friend_selfchatmodel(Clone)/m_trsChatRoot/Label(Clone)  \"Psst\"\n");
            // The private line: in ann's chat with bob, and in bob's mini chat as from ann; not at carol's.
            string told = bob.WaitFor("[-][/c]：Psst\"\n");

            Assert.Contains(MiniChat + "/m_uiInputChat  [Again]\n", waiting);
            Assert.Contains(WorldLines + "otherpeoplechat_model(Clone)/m_uiLabelName  \"[", heard);
            Assert.Contains("]" + bobName + "[-]\"\n", heard);
            Assert.Contains(MiniChatLine + "  \"[c][", carolHeard);
            Assert.Contains(annName + " to Me", told);
            Assert.DoesNotContain("Again\"", told.Replace(MiniChat + "/m_uiInputChat  [Again]", ""));
            Assert.DoesNotContain("Psst", carol.Show());
        }
    }
}
