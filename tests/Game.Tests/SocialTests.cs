using System;
using GameServer;
using Xunit;

namespace Game.Tests
{
    // Friends, team and union, played by two roles in the world at once (Players: Player processes against one
    // stand-in server, which passes each one's requests on to the other).
    public class SocialTests : IDisposable
    {
        const string Ui = Players.Ui;
        const string Notice = Ui + "ui_commonnoticewindow(Clone)/m_trsFAreaParent/commonnoticewindow_barea_itemtips(Clone)/m_ulableTxt  ";
        const string FriendWindow = Ui + "ui_friend_mainwindow(Clone)";
        const string FriendList = FriendWindow + "/theFriendRoot/friendmainwindow_friendmodel(Clone)";
        const string FriendRow = FriendList + "/FriendTable/friendmain_filtratelistmodel(Clone)";
        const string ApplyWindow = Ui + "ui_friend_applywindow(Clone)";
        const string ApplyRow = ApplyWindow + "/m_aListControl_item/friendapply_filtratelistmodel(Clone)";

        readonly Players m_players = new Players();
        readonly StandInServer m_server;

        public SocialTests()
        {
            m_server = m_players.Server;
        }

        public void Dispose()
        {
            m_players.Dispose();
        }

        /// <summary>The account's role of that name (made here) enters the world through the select-role window.</summary>
        string EnterAs(string user, string roleName)
        {
            m_server.CreateRole(m_server.Login(user, "secret"), roleName, 1, int.Parse(Players.Job));
            return Players.LoginAs(user, "secret") + "frames 600\n"
                + "click " + Players.SelectWindow + "/SelectRole1\nclick " + Players.SelectWindow + "/EnterGame\nframes 600\n";
        }

        static string Search(string name)
        {
            return "type " + ApplyWindow + "/theNameYouWant " + name + "\nclick " + ApplyWindow + "/OnClickSearch\nframes 60\n";
        }

        [Fact]
        public void FriendsFoundByNameAskAcceptSeeEachOtherOnlineAndRemove()
        {
            var bob = m_players.Start(EnterAs("bob", "Bob") + "frames 900\n"
                + "click " + Ui + "ui_littlechatwindow(Clone)/OnClickFriend\nframes 100\n"
                + "click " + FriendWindow + "/OnClickApplyForBtn\nframes 100\nshow\n"
                + "click " + ApplyRow + "/OnClickAgree\nframes 100\n"
                + "click " + ApplyWindow + "/OnClickClose\nframes 100\nshow\n"
                + "frames 1200\nshow\n");

            string[] screens = m_players.Play(EnterAs("ann", "Ann") + "frames 300\n"
                + "click " + Ui + "ui_littlechatwindow(Clone)/OnClickFriend\nframes 100\n"
                + "click " + FriendWindow + "/OnClickAddBtm\nframes 100\n"
                + Search("Nobody") + "show\n"
                + Search("Ann") + "click " + ApplyRow + "/OnClickAdd\nframes 30\nshow\n"
                + Search("Bob") + "click " + ApplyRow + "/OnClickAdd\nframes 30\nshow\n"
                + "click " + ApplyWindow + "/OnClickClose\nframes 1200\nshow\n"
                + "click " + FriendList + "/DeleteFriend\nframes 30\n"
                + "click " + Ui + "ui_commontooltipwindow(Clone)/m_objRightBtn\nframes 60\nshow\n");
            string[] bobScreens = m_players.Screens(bob);

            Assert.Equal(6, screens.Length);
            // A name no role has, and one's own name: the code's notices, no request.
            Assert.Contains(Notice + "\"No role has that name.\"", screens[1]);
            Assert.Contains(ApplyRow + "/theName_label  \"Ann\"", screens[2]);
            Assert.Contains(Notice + "\"You cannot add yourself as a friend.\"", screens[2]);
            Assert.Contains(Notice + "\"Friend request sent.\"", screens[3]);
            // Bob sees the request, accepts it; both lists show the other, online.
            Assert.Equal(4, bobScreens.Length);
            Assert.Contains(ApplyRow + "/theName_label  \"Ann\"", bobScreens[1]);
            Assert.Contains(Notice + "\"Ann is now your friend.\"", bobScreens[2]);
            Assert.Contains(FriendRow + "/theName_label  \"Ann\"", bobScreens[2]);
            Assert.DoesNotContain(FriendRow + "/NotOnLine_obj", bobScreens[2]);
            Assert.Contains(FriendRow + "/theName_label  \"Bob\"", screens[4]);
            Assert.Contains(FriendList + "/FriendNember  \"1/100\"", screens[4]);
            Assert.DoesNotContain(FriendRow + "/NotOnLine_obj", screens[4]);
            // Ann removes Bob: neither list holds the other.
            Assert.DoesNotContain(FriendRow, screens[5]);
            Assert.Contains(FriendWindow + "/nothingShow_label  \"No friends yet.\"", screens[5]);
            Assert.DoesNotContain(FriendRow, bobScreens[3]);
            Assert.Empty(m_server.FindRole("Ann").Friends);
            Assert.Empty(m_server.FindRole("Bob").Friends);
        }
    }
}
