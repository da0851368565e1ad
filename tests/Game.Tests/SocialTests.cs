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
            var bob = m_players.Start(EnterAs("bob", "Bob") + "frames 1500\n"
                + "click " + Ui + "ui_littlechatwindow(Clone)/OnClickFriend\nframes 100\n"
                + "click " + FriendWindow + "/OnClickApplyForBtn\nframes 100\nshow\n"
                + "click " + ApplyRow + "/OnClickAgree\nframes 100\n"
                + "click " + ApplyWindow + "/OnClickClose\nframes 100\nshow\n"
                + "frames 1500\nshow\n");

            string[] screens = m_players.Play(EnterAs("ann", "Ann") + "frames 300\n"
                + "click " + Ui + "ui_littlechatwindow(Clone)/OnClickFriend\nframes 100\n"
                + "click " + FriendWindow + "/OnClickAddBtm\nframes 100\n"
                + Search("Nobody") + "show\n"
                + Search("Ann") + "click " + ApplyRow + "/OnClickAdd\nframes 30\nshow\n"
                + Search("Bob") + "click " + ApplyRow + "/OnClickAdd\nframes 30\nshow\n"
                + "click " + ApplyWindow + "/OnClickClose\nframes 1800\nshow\n"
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

        [Fact]
        public void TeamCreatedInvitesANearbyRoleBothHudListsHoldTheOtherAndOneLeaves()
        {
            const string Platform = Ui + "ui_teamplatform_mainwindow(Clone)";
            const string Hud = Ui + "ui_mainleftlistwindow(Clone)";
            const string TeamList = Hud + "/subPanelHook/mainleftlistwindow_teamlist(Clone)";
            const string HudMember = TeamList + "/m_aTeamListTable/mainleftlistwindow_teamlist_itemmodel(Clone)/m_aMemberNameLabel  ";
            const string Invite = Ui + "ui_teamplatform_invitewindow(Clone)";
            const string InviteButton = Invite + "/m_tabelInfoList/teamplatforminvite_invitemodel(Clone)/m_inviteBtn";
            var bob = m_players.Start(EnterAs("bob", "Bob") + "frames 1600\n"
                + "click " + Ui + "ui_neweventnoticewindow(Clone)/m_uiTanleIntermediate/neweventnoticewindow_model(Clone)\nframes 100\n"
                + "click " + Ui + "ui_inviteteamwindow(Clone)/m_UITableInviteList/inviteteamwindow_invitemodel(Clone)/OnClickAgree\nframes 100\nshow\n"
                + "frames 1200\nclick " + TeamList + "/m_aButtonQuit\nframes 30\n"
                + "click " + Ui + "ui_commontooltipwindow(Clone)/m_objRightBtn\nframes 100\nshow\n");

            string[] screens = m_players.Play(EnterAs("ann", "Ann") + "frames 300\n"
                + "click " + Hud + "/m_uiToggleTeam\nframes 100\n"
                + "click " + Platform + "/m_CreateTeamBtn\nframes 100\nclick " + Platform + "/m_closeBtn\nframes 30\n"
                + "click " + TeamList + "/OnClickShowTeamListBtn\nframes 100\n"
                + "click " + Invite + "/m_toggleInviteNearby\nframes 100\nshow\n"
                + "click " + InviteButton + "\nframes 1500\nshow\n"
                + "click " + Invite + "/Refresh\nframes 100\nclick " + InviteButton + "\nframes 60\nshow\n"
                + "click " + Invite + "/CloseWnd\nframes 1500\nshow\n");
            string[] bobScreens = m_players.Screens(bob);

            Assert.Equal(5, screens.Length);
            Assert.Equal(3, bobScreens.Length);
            // Ann's team; the invite window lists Bob nearby; he accepts: each HUD list holds the other.
            Assert.Contains(Invite + "/m_tabelInfoList/teamplatforminvite_invitemodel(Clone)/m_labelName  \"Bob\"", screens[1]);
            Assert.Contains(Notice + "\"You joined the team Ann.\"", bobScreens[1]);
            Assert.Contains(HudMember + "\"Ann\"", bobScreens[1]);
            Assert.Contains(Hud + "/m_uiTeamRoleNum  \"2\"", bobScreens[1]);
            Assert.Contains(HudMember + "\"Bob\"", screens[2]);
            Assert.Contains(Hud + "/m_uiTeamRoleNum  \"2\"", screens[2]);
            // Bob is in a team now: inviting him again gives the code's notice.
            Assert.Contains(Notice + "\"That role is already in a team.\"", screens[3]);
            // Bob leaves: neither HUD list holds the other.
            Assert.Contains(Notice + "\"You left the team.\"", bobScreens[2]);
            Assert.DoesNotContain(HudMember, bobScreens[2]);
            Assert.DoesNotContain(HudMember, screens[4]);
            Assert.Contains(Hud + "/m_uiTeamRoleNum  \"1\"", screens[4]);
            Assert.Null(m_server.FindRole("Bob").Team);
            Assert.Single(m_server.FindRole("Ann").Team.Members);
        }

        [Fact]
        public void UnionCreatedShowsItsInfoTakesTheApplicantAndSeesItLeave()
        {
            const string Menu = Ui + "ui_main_functiontablewindow(Clone)";
            const string List = Ui + "ui_union_listwindow(Clone)";
            const string Create = Ui + "ui_union_creatwindow(Clone)";
            const string Members = Ui + "ui_union_memberwindow(Clone)";
            const string Member = Members + "/m_uiBaseInfoListControl/unionmember_baseinfolistmodel(Clone)/m_uiLabelName  ";
            const string Confirm = "click " + Ui + "ui_commontooltipwindow(Clone)/m_objRightBtn\nframes 60\n";
            string openUnion = "click " + Ui + "ui_mainwindow(Clone)/OnClickMenu\nframes 30\nclick " + Menu + "/Func79000055/m_uiBoxButton\nframes 100\n";
            string openMembers = "click " + Menu + "/Func79000056/m_uiBoxButton\nframes 100\n";
            var bob = m_players.Start(EnterAs("bob", "Bob") + "frames 900\n" + openUnion + "show\n"
                + "click " + List + "/m_aCreateUnion\nframes 60\n"
                + "type " + Create + "/m_uiUnionNameInput Knights\nclick " + Create + "/m_uiCreateBtn\nframes 30\n" + Confirm + "show\n"
                + "click " + Create + "/m_uiUnionCloseBtn\nframes 30\n"
                + "click " + List + "/m_aApplyUnionBtn\nframes 30\n" + Confirm + "show\n"
                + "frames 1600\n" + openMembers + "show\n"
                + "click " + Members + "/m_uiExitUnion\nframes 60\n"
                + "click " + Ui + "ui_union_tipwindow(Clone)/m_uiSureBtn\nframes 60\nshow\n");

            string[] screens = m_players.Play(EnterAs("ann", "Ann") + openUnion
                + "click " + List + "/m_aCreateUnion\nframes 60\n"
                + "click " + Create + "/m_uiCreateBtn\nframes 30\nshow\n"
                + "type " + Create + "/m_uiUnionNameInput Knights\nclick " + Create + "/m_uiCreateBtn\nframes 30\n" + Confirm + "frames 40\nshow\n"
                + "click " + Ui + "ui_commonbigbgwindow(Clone)/m_uiCloseBtn\nframes 1600\n" + openMembers
                + "click " + Members + "/m_uiDisposeApply\nframes 100\n"
                + "click " + Ui + "ui_union_disposeapplywindow(Clone)/m_uiListControl/uniondisposeapply_applylistmodel(Clone)/m_uiButtonOK\nframes 60\n"
                + "click " + Ui + "ui_union_disposeapplywindow(Clone)/m_uiCloseBtn\nframes 60\nshow\nframes 1500\nshow\n");
            string[] bobScreens = m_players.Screens(bob);

            Assert.Equal(5, screens.Length);
            Assert.Equal(6, bobScreens.Length);
            // An empty name: the code's notice, nothing sent. Knights is made, its info shows its chairman.
            Assert.Contains(Notice + "\"Enter a union name.\"", screens[1]);
            Assert.Contains(Ui + "ui_union_mainwindow(Clone)/m_uiBasicInfoPanel/m_uiLabelUnionName  \"Knights\"", screens[2]);
            Assert.Contains(Ui + "ui_union_mainwindow(Clone)/m_uiBasicInfoPanel/m_uiLabelUnionPresidentName  \"Ann\"", screens[2]);
            Assert.Contains(Ui + "ui_union_mainwindow(Clone)/m_uiBasicInfoPanel/m_uiLabelMember  \"1/50\"", screens[2]);
            // Bob sees it in the list; its name is taken (the server's notice, no second union); Bob applies.
            Assert.Contains(List + "/m_aListControl/unionlist_listmodel(Clone)/m_unionName  \"Knights\"", bobScreens[1]);
            Assert.Contains(Notice + "\"That name cannot be used.\"", bobScreens[2]);
            Assert.Contains(Notice + "\"Application sent.\"", bobScreens[3]);
            // Ann takes him in: both member lists hold the two.
            Assert.Contains(Notice + "\"Bob joined the union.\"", screens[3]);
            Assert.Contains(Member + "\"Bob\"", screens[3]);
            Assert.Contains(Members + "/m_uiOnlineNum  \"2/2\"", screens[3]);
            Assert.Contains(Member + "\"Ann\"", bobScreens[4]);
            Assert.Contains(Member + "\"Bob\"", bobScreens[4]);
            // Bob leaves: Ann's list holds her alone.
            Assert.Contains(Notice + "\"Bob left the union.\"", bobScreens[5]);
            Assert.DoesNotContain(Members + "\n", bobScreens[5]);
            Assert.DoesNotContain(Member + "\"Bob\"", screens[4]);
            Assert.Contains(Members + "/m_uiOnlineNum  \"1/1\"", screens[4]);
            Assert.Null(m_server.FindRole("Bob").Union);
            Assert.Single(m_server.FindRole("Ann").Union.Members);
        }
    }
}
