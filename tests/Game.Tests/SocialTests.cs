using System;
using GameServer;
using Xunit;

namespace Game.Tests
{
    // Friends, team and union, played by two roles in the world at once (Players: Player processes against one
    // stand-in server, which passes each one's requests on to the other).
    public class SocialTests : IClassFixture<Players>
    {
        const string Ui = Players.Ui;
        const string Notice = Ui + "ui_commonnoticewindow(Clone)/m_trsFAreaParent/commonnoticewindow_barea_itemtips(Clone)/m_ulableTxt  ";
        const string FriendWindow = Ui + "ui_friend_mainwindow(Clone)";
        const string FriendList = FriendWindow + "/theFriendRoot/friendmainwindow_friendmodel(Clone)";
        const string FriendRow = FriendList + "/FriendTable/friendmain_filtratelistmodel(Clone)";
        const string ApplyWindow = Ui + "ui_friend_applywindow(Clone)";
        const string ApplyRow = ApplyWindow + "/m_aListControl_item/friendapply_filtratelistmodel(Clone)";

        readonly Players m_players;
        readonly StandInServer m_server;

        public SocialTests(Players players)
        {
            m_players = players;
            m_server = players.Server;
        }

        /// <summary>Searches the apply window for the name.</summary>
        static void Search(PlayerRun player, string name)
        {
            player.Type("type " + ApplyWindow + "/theNameYouWant " + name + "\n");
            player.Click(ApplyWindow + "/OnClickSearch");
        }

        [Fact]
        public void FriendsFoundByNameAskAcceptSeeEachOtherOnlineAndRemove()
        {
            PlayerRun ann = m_players.InWorldAs("ann", "Ann", 1);
            PlayerRun bob = m_players.InWorldAs("bob", "Bob", 1);

            ann.Click(Ui + "ui_littlechatwindow(Clone)/OnClickFriend");
            // The welcome mail, unread, lights the window's mail tab.
            ann.WaitFor(FriendWindow + "/theMailToggle/m_uiRedPoint\n");
            ann.Click(FriendWindow + "/OnClickAddBtm");
            // A name no role has, and one's own name: the code's notices, no request.
            Search(ann, "Nobody");
            ann.WaitFor(Notice + "\"No role has that name.\"");
            Search(ann, "Ann");
            ann.WaitFor(ApplyRow + "/theName_label  \"Ann\"");
            ann.Click(ApplyRow + "/OnClickAdd");
            ann.WaitFor(Notice + "\"You cannot add yourself as a friend.\"");
            Search(ann, "Bob");
            ann.WaitFor(ApplyRow + "/theName_label  \"Bob\"");
            ann.Click(ApplyRow + "/OnClickAdd");
            ann.WaitFor(Notice + "\"Friend request sent.\"");
            // Bob sees the request, accepts it; both lists show the other, online.
            bob.Click(Ui + "ui_littlechatwindow(Clone)/OnClickFriend");
            bob.Click(FriendWindow + "/OnClickApplyForBtn");
            bob.WaitFor(ApplyRow + "/theName_label  \"Ann\"");
            bob.Click(ApplyRow + "/OnClickAgree");
            bob.WaitFor(Notice + "\"Ann is now your friend.\"");
            bob.Click(ApplyWindow + "/OnClickClose");
            string bobs = bob.WaitFor(screen => screen.Contains(FriendRow + "/theName_label  \"Ann\"") && !screen.Contains(FriendRow + "/NotOnLine_obj"), "Ann online");
            ann.Click(ApplyWindow + "/OnClickClose");
            string anns = ann.WaitFor(screen => screen.Contains(FriendRow + "/theName_label  \"Bob\"") && !screen.Contains(FriendRow + "/NotOnLine_obj"), "Bob online");
            // Ann removes Bob: neither list holds the other.
            ann.Click(FriendList + "/DeleteFriend");
            ann.Click(Ui + "ui_commontooltipwindow(Clone)/m_objRightBtn");
            ann.WaitFor(screen => screen.Contains(FriendWindow + "/nothingShow_label  \"No friends yet.\"") && !screen.Contains(FriendRow), "no friends");
            bob.WaitFor(screen => !screen.Contains(FriendRow), "Ann gone from Bob's list");

            Assert.Contains(FriendList + "/FriendNember  \"1/100\"", anns);
            Assert.Contains(FriendRow + "/theName_label  \"Ann\"", bobs);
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
            const string InviteRow = Invite + "/m_tabelInfoList/teamplatforminvite_invitemodel(Clone)";
            PlayerRun tess = m_players.InWorldAs("tess", "Tess", 1);
            PlayerRun ted = m_players.InWorldAs("ted", "Ted", 1);

            tess.Click(Hud + "/m_uiToggleTeam");
            tess.Click(Platform + "/m_CreateTeamBtn");
            tess.WaitFor(TeamList + "/OnClickShowTeamListBtn\n");
            tess.Click(Platform + "/m_closeBtn");
            tess.Click(TeamList + "/OnClickShowTeamListBtn");
            tess.Click(Invite + "/m_toggleInviteNearby");
            // Tess's team; the invite window lists Ted nearby; he accepts: each HUD list holds the other.
            const string Ted = "/m_labelName  \"Ted\"";
            // (An invitation locks inviting the same role again for 10 s: CLogicTeam.InvitePlayer's cool time.)
            tess.Type("click " + Players.RowOf(tess.WaitFor(InviteRow + Ted), InviteRow, Ted) + "/m_inviteBtn\nframes 600\n");
            // The invitation comes to Ted as a new event's button.
            const string Invitation = Ui + "ui_inviteteamwindow(Clone)/m_UITableInviteList/inviteteamwindow_invitemodel(Clone)";
            Players.OpenNewEvent(ted, Invitation + "/uiLabelTeamName  \"Tess\"");
            ted.Click(Invitation + "/OnClickAgree");
            ted.WaitFor(screen => screen.Contains(Notice + "\"You joined the team Tess.\"") && screen.Contains(HudMember + "\"Tess\"") && screen.Contains(Hud + "/m_uiTeamRoleNum  \"2\""), "Ted in Tess's team");
            string team = tess.WaitFor(HudMember + "\"Ted\"");
            // Ted is in a team now: inviting him again gives the code's notice.
            tess.Click(Players.RowOf(tess.WaitFor(InviteRow + Ted), InviteRow, Ted) + "/m_inviteBtn");
            tess.WaitFor(Notice + "\"That role is already in a team.\"");
            tess.Click(Invite + "/CloseWnd");
            // Ted leaves: neither HUD list holds the other.
            ted.Click(TeamList + "/m_aButtonQuit");
            ted.Click(Ui + "ui_commontooltipwindow(Clone)/m_objRightBtn");
            ted.WaitFor(screen => screen.Contains(Notice + "\"You left the team.\"") && !screen.Contains(HudMember), "Ted out of the team");
            string alone = tess.WaitFor(Hud + "/m_uiTeamRoleNum  \"1\"");

            Assert.Contains(Hud + "/m_uiTeamRoleNum  \"2\"", team);
            Assert.DoesNotContain(HudMember, alone);
            Assert.Null(m_server.FindRole("Ted").Team);
            Assert.Single(m_server.FindRole("Tess").Team.Members);
        }

        [Fact]
        public void UnionCreatedShowsItsInfoTakesTheApplicantAndSeesItLeave()
        {
            const string List = Ui + "ui_union_listwindow(Clone)";
            const string Create = Ui + "ui_union_creatwindow(Clone)";
            const string Members = Ui + "ui_union_memberwindow(Clone)";
            const string Member = Members + "/m_uiBaseInfoListControl/unionmember_baseinfolistmodel(Clone)/m_uiLabelName  ";
            const string Info = Ui + "ui_union_mainwindow(Clone)/m_uiBasicInfoPanel/";
            const string Confirm = Ui + "ui_commontooltipwindow(Clone)/m_objRightBtn";
            PlayerRun una = m_players.InWorldAs("una", "Una", 1);
            PlayerRun ugo = m_players.InWorldAs("ugo", "Ugo", 1);

            Players.OpenFunction(una, 79000055, List + "/m_aCreateUnion\n");
            una.Click(List + "/m_aCreateUnion");
            // An empty name: the code's notice, nothing sent. Knights is made, its info shows its chairman.
            una.Click(Create + "/m_uiCreateBtn");
            una.WaitFor(Notice + "\"Enter a union name.\"");
            una.Type("type " + Create + "/m_uiUnionNameInput Knights\n");
            una.Click(Create + "/m_uiCreateBtn");
            una.Click(Confirm);
            string made = una.WaitFor(Info + "m_uiLabelUnionName  \"Knights\"");
            // Ugo sees it in the list; its name is taken (the server's notice, no second union); Ugo applies.
            Players.OpenFunction(ugo, 79000055, List + "/m_aListControl/unionlist_listmodel(Clone)/m_unionName  \"Knights\"");
            ugo.Click(List + "/m_aCreateUnion");
            ugo.Type("type " + Create + "/m_uiUnionNameInput Knights\n");
            ugo.Click(Create + "/m_uiCreateBtn");
            ugo.Click(Confirm);
            ugo.WaitFor(Notice + "\"That name cannot be used.\"");
            ugo.Click(Create + "/m_uiUnionCloseBtn");
            // The application's confirm is a box of its own, once the name's is gone.
            ugo.WaitFor(screen => !screen.Contains(Confirm + "\n") && !screen.Contains(Create + "\n"), "the creation's windows closed");
            ugo.Click(List + "/m_aApplyUnionBtn");
            ugo.Click(Confirm);
            ugo.WaitFor(Notice + "\"Application sent.\"");
            // Una takes him in: both member lists hold the two.
            una.Click(Ui + "ui_commonbigbgwindow(Clone)/m_uiCloseBtn");
            Players.OpenFunction(una, 79000056, Members + "/m_uiDisposeApply\n");
            una.Click(Members + "/m_uiDisposeApply");
            una.Click(Ui + "ui_union_disposeapplywindow(Clone)/m_uiListControl/uniondisposeapply_applylistmodel(Clone)/m_uiButtonOK");
            una.WaitFor(Notice + "\"Ugo joined the union.\"");
            una.Click(Ui + "ui_union_disposeapplywindow(Clone)/m_uiCloseBtn");
            string taken = una.WaitFor(Members + "/m_uiOnlineNum  \"2/2\"");
            string ugos = Players.OpenFunction(ugo, 79000056, Member + "\"Una\"");
            // Ugo leaves: Una's list holds her alone.
            ugo.Click(Members + "/m_uiExitUnion");
            ugo.Click(Ui + "ui_union_tipwindow(Clone)/m_uiSureBtn");
            ugo.WaitFor(screen => screen.Contains(Notice + "\"Ugo left the union.\"") && !screen.Contains(Members + "\n"), "Ugo out of the union");
            string alone = una.WaitFor(Members + "/m_uiOnlineNum  \"1/1\"");

            Assert.Contains(Info + "m_uiLabelUnionPresidentName  \"Una\"", made);
            Assert.Contains(Info + "m_uiLabelMember  \"1/50\"", made);
            Assert.Contains(Member + "\"Ugo\"", taken);
            Assert.Contains(Member + "\"Ugo\"", ugos);
            Assert.DoesNotContain(Member + "\"Ugo\"", alone);
            Assert.Null(m_server.FindRole("Ugo").Union);
            Assert.Single(m_server.FindRole("Una").Union.Members);
        }
    }
}
