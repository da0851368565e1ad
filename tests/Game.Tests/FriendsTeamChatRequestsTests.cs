using System;
using GameServer;
using Xunit;

namespace Game.Tests
{
    // The friend window's, team window's and chat's requests beyond the first ones, played by roles in the world at once
    // (Players: Player processes against one stand-in server).
    public class FriendsTeamChatRequestsTests : IClassFixture<Players>
    {
        const string Ui = Players.Ui;
        const string Notice = Players.Notice + "  ";
        const string FriendWindow = Ui + "ui_friend_mainwindow(Clone)";
        const string FriendList = FriendWindow + "/theFriendRoot/friendmainwindow_friendmodel(Clone)";
        const string ApplyWindow = Ui + "ui_friend_applywindow(Clone)";
        const string ApplyName = ApplyWindow + "/m_aListControl_item/friendapply_filtratelistmodel(Clone)/theName_label  ";
        const string NewEvent = Ui + "ui_neweventnoticewindow(Clone)/m_uiTanleIntermediate/neweventnoticewindow_model(Clone)";

        readonly Players m_players;
        readonly StandInServer m_server;

        public FriendsTeamChatRequestsTests(Players players)
        {
            m_players = players;
            m_server = players.Server;
        }

        [Fact]
        public void FriendWindowAsksAllRecommendedAgreesToAllKeepsPrivateChatsAndInvitesAFriendToTheUnion()
        {
            PlayerRun fay = m_players.InWorldAs("fay", "Fay", 1);
            PlayerRun gus = m_players.InWorldAs("gus", "Gus", 1);
            PlayerRun hal = m_players.InWorldAs("hal", "Hal", 1);

            // The add window recommends the others played now; Fay asks them all, and a second time the code refuses.
            fay.Click(Ui + "ui_littlechatwindow(Clone)/OnClickFriend");
            fay.Click(FriendWindow + "/OnClickAddBtm");
            fay.WaitFor(screen => screen.Contains(ApplyName + "\"Gus\"") && screen.Contains(ApplyName + "\"Hal\""), "Gus and Hal recommended");
            fay.Click(ApplyWindow + "/OnClickAddAll");
            fay.WaitFor(Notice + "\"Friend request sent.\"");
            fay.Click(ApplyWindow + "/OnClickAddAll");
            fay.WaitFor(Notice + "\"Friend requests were sent to all of them already.\"");
            // Gus agrees to all his requests; once none are left the code refuses.
            gus.Click(Ui + "ui_littlechatwindow(Clone)/OnClickFriend");
            gus.Click(FriendWindow + "/OnClickApplyForBtn");
            gus.WaitFor(ApplyName + "\"Fay\"");
            gus.Click(ApplyWindow + "/OnClickAgreeAll");
            gus.WaitFor(Notice + "\"Fay is now your friend.\"");
            gus.Click(ApplyWindow + "/OnClickAgreeAll");
            gus.WaitFor(Notice + "\"No friend requests to accept.\"");
            gus.Click(ApplyWindow + "/OnClickClose");
            // Gus's private line to Fay: after a new login her friend window lists him among the recent and shows it.
            gus.WaitFor(FriendList + "/FriendName  \"Fay\"");
            gus.Type("type " + FriendList + "/Enter Psst\n");
            gus.Click(FriendList + "/Send");
            gus.WaitFor(FriendList + "/ChatTable/friendmainwindow_friend_selfchatmodel(Clone)/m_trsChatRoot/Label(Clone)  \"Psst\"");
            fay.Quit();
            fay = m_players.Start("fay");
            Players.EnterListedRole(fay, "Fay");
            fay.WaitFor(screen => Players.IsInWorld(screen, m_server.FindRole("Fay").Info.roleId), "Fay in the world again");
            fay.Click(Ui + "ui_littlechatwindow(Clone)/OnClickFriend");
            string recent = fay.WaitFor(FriendList + "/ChatTable/friendmainwindow_friend_otherchatmodel(Clone)/m_trsChatRoot/Label(Clone)  \"Psst\"");
            fay.Click(FriendWindow + "/OnClickClose");
            // Fay's union: her friend's menu invites Gus, whose new event opens the union list on the invitation.
            Players.OpenFunction(fay, 79000055, Ui + "ui_union_listwindow(Clone)/m_aCreateUnion\n");
            fay.Click(Ui + "ui_union_listwindow(Clone)/m_aCreateUnion");
            fay.Type("type " + Ui + "ui_union_creatwindow(Clone)/m_uiUnionNameInput Knights\n");
            fay.Click(Ui + "ui_union_creatwindow(Clone)/m_uiCreateBtn");
            fay.Click(Ui + "ui_commontooltipwindow(Clone)/m_objRightBtn");
            fay.WaitFor(Ui + "ui_union_mainwindow(Clone)/m_uiBasicInfoPanel/m_uiLabelUnionName  \"Knights\"");
            fay.Click(Ui + "ui_commonbigbgwindow(Clone)/m_uiCloseBtn");
            fay.Click(Ui + "ui_littlechatwindow(Clone)/OnClickFriend");
            fay.WaitFor(FriendList + "/FriendName  \"Gus\"");
            fay.Click(FriendWindow + "/OnClickOpenMenuBtn");
            fay.WaitFor(Ui + "ui_interactioninfowindow(Clone)/m_uiLabelName  \"Gus\"");
            fay.Click(Ui + "ui_interactioninfowindow(Clone)/m_uiTable/interactioninfo_button(Clone)#5/m_uiButton");
            gus.Click(FriendWindow + "/OnClickClose");
            gus.WaitFor(NewEvent + "/m_aNoticeCount  \"1\"");
            gus.Click(NewEvent);
            string invited = gus.WaitFor(Ui + "ui_union_listwindow(Clone)/m_aInviteListTabel/unionlist_listmodel(Clone)/m_unionName  \"Knights\"");

            Assert.Contains(FriendList + "/Recent  (on)", recent);
            Assert.Contains(FriendList + "/FriendTable/friendmain_filtratelistmodel(Clone)/theName_label  \"Gus\"", recent);
            Assert.Contains(Ui + "ui_union_listwindow(Clone)/m_aUnionPresidentName  \"Fay\"", invited);
            Assert.Single(m_server.FindRole("Gus").UnionInvites);
            Assert.Equal(new[] { m_server.FindRole("Fay").Info.roleId }, m_server.FindRole("Hal").FriendApplies);
        }
    }
}
