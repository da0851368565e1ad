/*
 * Drives the friend, team, chat, confession, recall and ranking features end to end. Each run puts
 * several named roles into the world through the shared Players fixture, then clicks and types UI
 * paths. Before each next step it waits for a screen holding the expected label, and at the end it
 * asserts on the server's role, team and social state. All runs of the class share one server, so
 * roles of earlier runs can linger. Most runs therefore quit their roles at the end so they no
 * longer appear nearby, and the team run first waits for leftover teams to lose their leader's
 * session.
 */
using System;
using System.Linq;
using GameServer;
using Xunit;

namespace Game.Tests
{
    // The friend window's, team window's and chat's requests beyond the first ones, played by roles in the world at once
    // (Players: Player processes against one stand-in server).
    public class FriendsTeamChatRequestsTests : IClassFixture<Players>
    {
        const string Ui = Players.Ui;
        /// <summary>
        /// A screen line is a path, two spaces, then the label. This notice path already ends with
        /// the two spaces, so a quoted notice text can be appended directly.
        /// </summary>
        const string Notice = Players.Notice + "  ";
        const string FriendWindow = Ui + "ui_friend_mainwindow(Clone)";
        const string FriendList = FriendWindow + "/theFriendRoot/friendmainwindow_friendmodel(Clone)";
        const string ApplyWindow = Ui + "ui_friend_applywindow(Clone)";
        /// <summary>
        /// Ends with the two spaces, so appending a quoted name matches the row of exactly that
        /// recommended or applying role.
        /// </summary>
        const string ApplyName = ApplyWindow + "/m_aListControl_item/friendapply_filtratelistmodel(Clone)/theName_label  ";

        readonly Players m_players;
        /// <summary>
        /// Kept from the fixture to look roles up and to read the server's state in the asserts.
        /// </summary>
        readonly StandInServer m_server;

        public FriendsTeamChatRequestsTests(Players players)
        {
            m_players = players;
            m_server = players.Server;
        }

        [Fact]
        public void FriendWindowAsksAllRecommendedAgreesToAllRefreshesTheBatchKeepsPrivateChatsAndInvitesAFriendToTheUnion()
        {
            // All three roles enter the world before any click, so Gus and Hal are online when
            // Fay's add window asks for recommendations.
            PlayerRun fay = m_players.InWorldAs("fay", "Fay", 1);
            PlayerRun gus = m_players.InWorldAs("gus", "Gus", 1);
            PlayerRun hal = m_players.InWorldAs("hal", "Hal", 1);

            // The add window recommends the others played now; Fay asks them all, and a second time the code refuses.
            fay.Click(Ui + "ui_littlechatwindow(Clone)/OnClickFriend");
            fay.Click(FriendWindow + "/OnClickAddBtm");
            // The predicate needs both names on the same screen, so a screen that lists only one
            // of them does not pass yet.
            fay.WaitFor(screen => screen.Contains(ApplyName + "\"Gus\"") && screen.Contains(ApplyName + "\"Hal\""), "Gus and Hal recommended");
            fay.Click(ApplyWindow + "/OnClickAddAll");
            fay.WaitFor(Notice + "\"Friend request sent.\"");
            // The same click at once, to reach the refusal for roles already asked.
            fay.Click(ApplyWindow + "/OnClickAddAll");
            fay.WaitFor(Notice + "\"Friend requests were sent to all of them already.\"");
            // Gus agrees to all his requests; once none are left the code refuses.
            gus.Click(Ui + "ui_littlechatwindow(Clone)/OnClickFriend");
            // Gus opens the applications tab, where Fay's request is listed by her name.
            gus.Click(FriendWindow + "/OnClickApplyForBtn");
            gus.WaitFor(ApplyName + "\"Fay\"");
            gus.Click(ApplyWindow + "/OnClickAgreeAll");
            gus.WaitFor(Notice + "\"Fay is now your friend.\"");
            gus.Click(ApplyWindow + "/OnClickAgreeAll");
            gus.WaitFor(Notice + "\"No friend requests to accept.\"");
            // Fay's next batch no longer holds her friend; another at once is refused by the code.
            fay.Click(ApplyWindow + "/OnClickRefresh");
            // Hal must be present and Gus absent at the same time, so an older screen that still
            // lists Gus does not pass.
            fay.WaitFor(screen => screen.Contains(ApplyName + "\"Hal\"") && !screen.Contains(ApplyName + "\"Gus\""), "the next batch without Gus");
            fay.Click(ApplyWindow + "/OnClickRefresh");
            fay.WaitFor(Notice + "\"Wait a moment before asking for other roles.\"");
            // Both applications windows are closed so each role's friend main window is on top for
            // the chat steps.
            fay.Click(ApplyWindow + "/OnClickClose");
            gus.Click(ApplyWindow + "/OnClickClose");
            // Gus's private line to Fay: after a new login her friend window lists him among the recent and shows it.
            gus.WaitFor(FriendList + "/FriendName  \"Fay\"");
            // Type takes a command of the form "type <path> <text>" ending in a newline, as in
            // every typed step here.
            gus.Type("type " + FriendList + "/Enter Psst\n");
            gus.Click(FriendList + "/Send");
            gus.WaitFor(FriendList + "/ChatTable/friendmainwindow_friend_selfchatmodel(Clone)/m_trsChatRoot/Label(Clone)  \"Psst\"");
            // Fay quits and is started again, so what her friend window shows next comes from a
            // new login.
            fay.Quit();
            fay = m_players.Start("fay");
            Players.EnterListedRole(fay, "Fay");
            // IsInWorld checks the screen against Fay's role id, which is read from the server.
            // The wait passes only once that role is in the world again.
            fay.WaitFor(screen => Players.IsInWorld(screen, m_server.FindRole("Fay").Info.roleId), "Fay in the world again");
            fay.Click(Ui + "ui_littlechatwindow(Clone)/OnClickFriend");
            // recent is kept for the asserts on the recent toggle and on Gus's row in the friend
            // table.
            string recent = fay.WaitFor(FriendList + "/ChatTable/friendmainwindow_friend_otherchatmodel(Clone)/m_trsChatRoot/Label(Clone)  \"Psst\"");
            fay.Click(FriendWindow + "/OnClickClose");
            // Fay's union: her friend's menu invites Gus, whose new event opens the union list on the invitation.
            Players.OpenFunction(fay, 79000055, Ui + "ui_union_listwindow(Clone)/m_aCreateUnion\n");
            fay.Click(Ui + "ui_union_listwindow(Clone)/m_aCreateUnion");
            fay.Type("type " + Ui + "ui_union_creatwindow(Clone)/m_uiUnionNameInput Knights\n");
            fay.Click(Ui + "ui_union_creatwindow(Clone)/m_uiCreateBtn");
            // The right button of the confirm box accepts the union's creation.
            fay.Click(Ui + "ui_commontooltipwindow(Clone)/m_objRightBtn");
            fay.WaitFor(Ui + "ui_union_mainwindow(Clone)/m_uiBasicInfoPanel/m_uiLabelUnionName  \"Knights\"");
            // The union's window is closed so the little chat window's friend button can be
            // reached again.
            fay.Click(Ui + "ui_commonbigbgwindow(Clone)/m_uiCloseBtn");
            fay.Click(Ui + "ui_littlechatwindow(Clone)/OnClickFriend");
            fay.WaitFor(FriendList + "/FriendName  \"Gus\"");
            fay.Click(FriendWindow + "/OnClickOpenMenuBtn");
            fay.WaitFor(Ui + "ui_interactioninfowindow(Clone)/m_uiLabelName  \"Gus\"");
            // The invite is picked by the menu button's index in the table, not by its label.
            fay.Click(Ui + "ui_interactioninfowindow(Clone)/m_uiTable/interactioninfo_button(Clone)#5/m_uiButton");
            gus.Click(FriendWindow + "/OnClickClose");
            // The union list opened from Gus's new event must show Knights in its invitations. The
            // returned screen is kept to check the president's name.
            string invited = Players.OpenNewEvent(gus, Ui + "ui_union_listwindow(Clone)/m_aInviteListTabel/unionlist_listmodel(Clone)/m_unionName  \"Knights\"");

            Assert.Contains(FriendList + "/Recent  (on)", recent);
            Assert.Contains(FriendList + "/FriendTable/friendmain_filtratelistmodel(Clone)/theName_label  \"Gus\"", recent);
            Assert.Contains(Ui + "ui_union_listwindow(Clone)/m_aUnionPresidentName  \"Fay\"", invited);
            // Gus holds exactly one union invite, the one sent from Fay's menu.
            Assert.Single(m_server.FindRole("Gus").UnionInvites);
            // Hal never answered, so his friend applications hold exactly Fay's request.
            Assert.Equal(new[] { m_server.FindRole("Fay").Info.roleId }, m_server.FindRole("Hal").FriendApplies);
        }

        [Fact]
        public void TeamWindowListsNearbyTeamsTakesAnApplicationPublishesSummonsAndHandsTheLeadOn()
        {
            const string Hud = Ui + "ui_mainleftlistwindow(Clone)";
            const string HudTeam = Hud + "/subPanelHook/mainleftlistwindow_teamlist(Clone)";
            const string Platform = Ui + "ui_teamplatform_mainwindow(Clone)";
            const string Row = Platform + "/m_aTeamTable/teamplatformmain_teamlistmodel(Clone)";
            const string Apply = "ui_teamplatform_applywindow(Clone)/m_UITableApplyList/teamplatformapply_applymodel(Clone)";
            const string Box = Ui + "ui_commontooltipwindow(Clone)";
            // Three roles: Ivy leads, Jon applies from her team's row, and Kim applies with one
            // key.
            PlayerRun ivy = m_players.InWorldAs("ivy", "Ivy", 1);
            PlayerRun jon = m_players.InWorldAs("jon", "Jon", 1);
            PlayerRun kim = m_players.InWorldAs("kim", "Kim", 1);

            // No team nearby yet (an earlier test's leader that quit leaves its team once the server sees it gone): the
            // one-key application is refused by the code.
            kim.WaitFor(screen =>
            {
                // The teams are read under SocialLock, the lock used here for all social state,
                // and copied into a list before the check.
                lock (m_server.SocialLock)
                {
                    // A team passes if Escort is set or if its first member, the leader, has no
                    // session. Every team must pass.
                    return new System.Collections.Generic.List<TeamState>(m_server.Teams.Values).TrueForAll(t => t.Escort || t.Members[0].Session == null);
                }
            }, "no team of an earlier test");
            // Kim opens the team platform from the HUD and switches to the nearby list before the
            // one-key apply.
            kim.Click(Hud + "/m_uiToggleTeam");
            kim.Click(Platform + "/m_NearTeamToggle");
            // The notice passes in a few seconds, which a loaded machine's screen may miss: clicked until it shows.
            kim.ClickUntil(Platform + "/m_FastApplyBtn", Notice + "\"No teams nearby to apply to.\"");
            // Ivy's team: Jon applies from its row, Kim at one key; Ivy takes Jon and refuses Kim.
            ivy.Click(Hud + "/m_uiToggleTeam");
            // The wait for the HUD team list's button shows that Ivy's team now exists.
            ivy.Click(Platform + "/m_CreateTeamBtn");
            ivy.WaitFor(HudTeam + "/OnClickShowTeamListBtn\n");
            ivy.Click(Platform + "/m_closeBtn");
            // ClickUntil repeats the refresh until Ivy's row appears in Kim's nearby list.
            kim.ClickUntil(Platform + "/m_RefreshBtn", Row + "/m_aTeamCaptainNameLabel  \"Ivy\"");
            // The one-key apply now has Ivy's team to go to, and Ivy hears of it through a notice.
            kim.Click(Platform + "/m_FastApplyBtn");
            kim.WaitFor(Notice + "\"Your application was sent.\"");
            ivy.WaitFor(Notice + "\"A role asks to join your team.\"");
            // A role in no team opens the window on its platform tab, which lists the teams of its target (673 -> 674); the
            // target window's confirm asks for them again.
            jon.Click(Hud + "/m_uiToggleTeam");
            // platform is kept for the assert that the platform tab was the one switched on.
            string platform = jon.WaitFor(Row + "/m_aTeamCaptainNameLabel  \"Ivy\"");
            jon.Click(Platform + "/m_TargetObj");
            jon.Click(Ui + "ui_teamplatform_selecttargetwindow(Clone)/m_ConfirmBtn");
            jon.WaitFor(screen => !screen.Contains("ui_teamplatform_selecttargetwindow(Clone)") && screen.Contains(Row + "/m_aTeamCaptainNameLabel  \"Ivy\""), "the target's teams");
            // The target's list may hold teams of earlier tests whose leader left, which the nearby list drops: the
            // click waits for that list, Ivy's row alone.
            jon.Click(Platform + "/m_NearTeamToggle");
            // Counts the screen lines that equal the row path exactly, which is the row's own
            // line. One such line means one team is listed.
            jon.WaitFor(screen => screen.Split('\n').Count(line => line == Row) == 1 && screen.Contains(Row + "/m_aTeamCaptainNameLabel  \"Ivy\""), "Ivy's team alone nearby");
            jon.Click(Row + "/OnClickApplyForTeam");
            jon.WaitFor(Notice + "\"Your application was sent.\"");
            jon.Click(Platform + "/m_closeBtn");
            // The applications light the HUD's team tab and the own-team tab's apply button; the applications' window puts
            // their red point out.
            ivy.WaitFor(Hud + "/m_uiToggleTeam/m_uiRedPoint\n");
            ivy.Click(Hud + "/m_uiToggleTeam");
            ivy.Click(Platform + "/m_MyTeamToggle");
            ivy.WaitFor(Platform + "/m_MyTeamInfoObj/m_aApplyObj/m_uiRedPoint\n");
            ivy.Click(Platform + "/m_closeBtn");
            // The new event opens Ivy's applications window. The path ends with the two spaces, so
            // any applicant's name matches.
            Players.OpenNewEvent(ivy, Apply + "/m_UILabelNameStr  ");
            // Both applicants must be listed before either is answered.
            string applies = ivy.WaitFor(screen => screen.Contains(Apply + "/m_UILabelNameStr  \"Jon\"") && screen.Contains(Apply + "/m_UILabelNameStr  \"Kim\""), "both applications");
            // RowOf finds the row carrying Jon's name in that screen, so agree goes to his row
            // whatever its position.
            ivy.Click(Players.RowOf(applies, Ui + Apply, "/m_UILabelNameStr  \"Jon\"") + "/m_uiAgreeBtn");
            jon.WaitFor(HudTeam + "/m_aTeamListTable/mainleftlistwindow_teamlist_itemmodel(Clone)/m_aMemberNameLabel  \"Ivy\"");
            // A fresh Show() screen is searched, since the list changed once Jon was taken.
            ivy.Click(Players.RowOf(ivy.Show(), Ui + Apply, "/m_UILabelNameStr  \"Kim\"") + "/m_uiRefuseBtn");
            ivy.Click("ui_teamplatform_applywindow(Clone)/ClickClose");
            // Ivy publishes the recruitment from her own team's tab: Jon reads it; again at once the code's wait.
            ivy.Click(Hud + "/m_uiToggleTeam");
            ivy.Click(Platform + "/m_MyTeamToggle");
            // myTeam is kept for the assert that its apply button no longer shows the red point.
            string myTeam = ivy.WaitFor(Platform + "/m_MyTeamInfoObj/m_arrMemberUiInfo1/aMemberNameLabel  \"Jon\"");
            ivy.Click(Platform + "/m_MyTeamInfoObj/m_aBtnPublishOrFollow");
            ivy.Click("ui_teamplatform_poplistwindow(Clone)/m_uiPublishButton");
            // The publish notice is matched on its label name alone, without a window prefix.
            ivy.WaitFor("m_ulableTxt  \"Your recruitment was published.\"");
            // Jon's mini chat shows the recruitment with Ivy's name in color markup, as chat lines
            // are formatted.
            jon.WaitFor(Ui + "ui_littlechatwindow(Clone)/m_uiTableContent/littlechatwindow_chatlistmodel(Clone)/m_trsChatRoot/Label(Clone)  \"[c][ff50fd]Ivy[-][/c]：Join us!\"");
            ivy.Click(Platform + "/m_MyTeamInfoObj/m_aBtnPublishOrFollow");
            ivy.Click("ui_teamplatform_poplistwindow(Clone)/m_uiPublishButton");
            // Only the start of the refusal is matched.
            ivy.WaitFor("m_ulableTxt  \"You can publish again in ");
            ivy.Click(Platform + "/m_closeBtn");
            // Ivy summons: Jon is asked to come and refuses, which she hears of.
            ivy.Click(HudTeam + "/m_objSummonTeamMates");
            ivy.WaitFor(Box + "/m_UILabelMsgContent  \"Summon your team members to your map?\"");
            ivy.Click(Box + "/m_objRightBtn");
            ivy.WaitFor(Notice + "\"Your team members were summoned.\"");
            // Jon's box names the leader's map, and its left button refuses the summon.
            jon.WaitFor(Box + "/m_UILabelMsgContent  \"Your team leader summons you to Stone Town. Go there?\"");
            jon.Click(Box + "/m_objLeftBtn");
            ivy.WaitFor(Notice + "\"Jon refused your summon.\"");
            // Ivy goes offline: Jon is asked to lead, and leads.
            ivy.Quit();
            // With the leader gone, the remaining member is the one asked to lead.
            jon.WaitFor(Box + "/m_UILabelMsgContent  \"Your team leader is offline. Lead the team?\"");
            jon.Click(Box + "/m_objRightBtn");
            jon.WaitFor(Notice + "\"You lead the team now.\"");

            // Ivy's role state still points to the team, whose first member is now Jon.
            Assert.Same(m_server.FindRole("Jon"), m_server.FindRole("Ivy").Team.Members[0]);
            Assert.Equal(2, m_server.FindRole("Jon").Team.Members.Count);
            // Kim's application was refused, so he is in no team.
            Assert.Null(m_server.FindRole("Kim").Team);
            Assert.Contains(Platform + "/m_TeamPlatformToggle  (on)\n", platform);
            Assert.DoesNotContain("/m_aApplyObj/m_uiRedPoint\n", myTeam);
            // Jon and Kim quit so that they are not nearby for the class's other runs. Ivy quit
            // earlier.
            jon.Quit();
            kim.Quit();
        }

        [Fact]
        public void TeamMemberFollowsItsLeaderThatWentIntoAnotherMap()
        {
            const string Hud = Ui + "ui_mainleftlistwindow(Clone)";
            const string HudTeam = Hud + "/subPanelHook/mainleftlistwindow_teamlist(Clone)";
            const string Invite = Ui + "ui_teamplatform_invitewindow(Clone)";
            PlayerRun ned = m_players.InWorldAs("ned", "Ned", 1);
            PlayerRun ora = m_players.InWorldAs("ora", "Ora", 1);
            // Both roles' server states are read in the waits below for their map and position.
            RoleState leader = m_server.FindRole("Ned");
            RoleState member = m_server.FindRole("Ora");
            // Ned's team takes Ora, whom he invites.
            ned.Click(Hud + "/m_uiToggleTeam");
            ned.Click(Ui + "ui_teamplatform_mainwindow(Clone)/m_CreateTeamBtn");
            ned.Click(Ui + "ui_teamplatform_mainwindow(Clone)/m_closeBtn");
            ned.Click(HudTeam + "/OnClickShowTeamListBtn");
            // The window opens on the friends' tab (E_OpenTeamType Friend), which with no friend turns to the map's.
            ned.WaitFor(Invite + "/m_toggleInviteNearby  (on)\n");
            ned.Click(Invite + "/m_toggleInviteNearby");
            string near = ned.WaitFor(Invite + "/m_tabelInfoList/teamplatforminvite_invitemodel(Clone)/m_labelName  \"Ora\"");
            // The invite goes to Ora's row, which RowOf finds by her name in the nearby list.
            ned.Click(Players.RowOf(near, Invite + "/m_tabelInfoList/teamplatforminvite_invitemodel(Clone)", "/m_labelName  \"Ora\"") + "/m_inviteBtn");
            ned.Click(Invite + "/ClickClose");
            // Ora's new event opens her invitations window with its agree button.
            Players.OpenNewEvent(ora, Ui + "ui_inviteteamwindow(Clone)/m_UITableInviteList/inviteteamwindow_invitemodel(Clone)/OnClickAgree\n");
            ora.Click(Ui + "ui_inviteteamwindow(Clone)/m_UITableInviteList/inviteteamwindow_invitemodel(Clone)/OnClickAgree");
            ora.WaitFor(Notice + "\"You joined the team Ned.\"");
            // Ned walks into map 1002; Ora's follow finds him there (645 -> 646) and takes her to him (231 -> 93).
            ned.Click(Ui + "ui_littlemapwindow(Clone)/m_objOpenDetial");
            // The drag on the enlarged map moves Ned. The wait needs both the client's
            // MapConfig1002 line and the server's MapId.
            ned.Click(Ui + "ui_littlemap_enlargewindow(Clone)/m_aUiMap/m_objDrag");
            ned.WaitFor(screen => screen.Contains("\nMapConfig1002\n") && leader.MapId == 1002, "map 1002");
            ora.Click(HudTeam + "/m_aButtonFollow");
            // The same two conditions as for Ned, so the client and the server both show Ora in
            // map 1002.
            ora.WaitFor(screen => screen.Contains("\nMapConfig1002\n") && member.MapId == 1002, "Ora in map 1002");

            // After the follow, Ora stands on the server at Ned's exact coordinates.
            Assert.Equal(leader.X, member.X);
            Assert.Equal(leader.Y, member.Y);
            ned.Quit();
            ora.Quit();
        }

        [Fact]
        public void TheTeamWindowsMemberMenuHandsTheLeadOverAndTheNewLeaderKicksTheOldOneOut()
        {
            const string Hud = Ui + "ui_mainleftlistwindow(Clone)";
            const string HudTeam = Hud + "/subPanelHook/mainleftlistwindow_teamlist(Clone)";
            const string Platform = Ui + "ui_teamplatform_mainwindow(Clone)";
            const string InviteRow = Ui + "ui_teamplatform_invitewindow(Clone)/m_tabelInfoList/teamplatforminvite_invitemodel(Clone)";
            // The team window shows models: the menu and its box open on the high root.
            const string Menu = "ui_interactioninfowindow(Clone)/m_uiTable/interactioninfo_button(Clone)";
            const string Box = "UI Root 2dUI High/2dUI High Camera/ui_commontooltipwindow(Clone)/";
            PlayerRun uma = m_players.InWorldAs("uma", "Uma", 1);
            PlayerRun vic = m_players.InWorldAs("vic", "Vic", 1);
            uma.Click(Hud + "/m_uiToggleTeam");
            uma.Click(Platform + "/m_CreateTeamBtn");
            uma.WaitFor(HudTeam + "/OnClickShowTeamListBtn\n");
            uma.Click(Platform + "/m_closeBtn");
            uma.Click(HudTeam + "/OnClickShowTeamListBtn");
            uma.Click(Ui + "ui_teamplatform_invitewindow(Clone)/m_toggleInviteNearby");
            // WaitFor returns the screen listing Vic, RowOf takes his row from it, and that row's
            // invite button is clicked.
            uma.Click(Players.RowOf(uma.WaitFor(InviteRow + "/m_labelName  \"Vic\""), InviteRow, "/m_labelName  \"Vic\"") + "/m_inviteBtn");
            uma.Click(Ui + "ui_teamplatform_invitewindow(Clone)/CloseWnd");
            Players.OpenNewEvent(vic, Ui + "ui_inviteteamwindow(Clone)/m_UITableInviteList/inviteteamwindow_invitemodel(Clone)/OnClickAgree\n");
            vic.Click(Ui + "ui_inviteteamwindow(Clone)/m_UITableInviteList/inviteteamwindow_invitemodel(Clone)/OnClickAgree");
            // Uma's own-team tab: Vic's place opens his menu, whose "Make leader" hands the lead over.
            uma.Click(Hud + "/m_uiToggleTeam");
            uma.Click(Platform + "/m_MyTeamToggle");
            uma.WaitFor(Platform + "/m_MyTeamInfoObj/m_arrMemberUiInfo1/aMemberNameLabel  \"Vic\"");
            uma.Click(Platform + "/m_MyTeamInfoObj/m_arrMemberUiInfo1/m_objModelClickArea");
            // The wait matches a path suffix, but RowOf is given the menu's full path under the
            // high root, where the menu opens.
            uma.Click(Players.RowOf(uma.WaitFor(Menu + "/m_uiLabelButtonName  \"Make leader\""), "UI Root 2dUI High/2dUI High Camera/" + Menu, "/m_uiLabelButtonName  \"Make leader\"") + "/m_uiButton");
            // Vic moves to member slot 0, which shows him leading.
            uma.WaitFor(Platform + "/m_MyTeamInfoObj/m_arrMemberUiInfo0/aMemberNameLabel  \"Vic\"");
            uma.Click(Platform + "/m_closeBtn");
            // Vic leads: Uma's place in his window opens the menu, whose kick is asked for and takes her out.
            vic.Click(Hud + "/m_uiToggleTeam");
            vic.Click(Platform + "/m_MyTeamToggle");
            // The roles are swapped, so Uma is now in slot 1 of Vic's window.
            vic.WaitFor(Platform + "/m_MyTeamInfoObj/m_arrMemberUiInfo1/aMemberNameLabel  \"Uma\"");
            vic.Click(Platform + "/m_MyTeamInfoObj/m_arrMemberUiInfo1/m_objModelClickArea");
            vic.Click(Players.RowOf(vic.WaitFor(Menu + "/m_uiLabelButtonName  \"Kick out\""), "UI Root 2dUI High/2dUI High Camera/" + Menu, "/m_uiLabelButtonName  \"Kick out\"") + "/m_uiButton");
            vic.WaitFor(Box + "m_UILabelMsgContent  \"Kick Uma out of the team?\"");
            // Box already ends in a slash, so the button's name is appended directly.
            vic.Click(Box + "m_objRightBtn");
            uma.WaitFor(Notice + "\"You were kicked out of the team.\"");
            vic.Click(Platform + "/m_closeBtn");
            // Out of the world, they are no longer nearby for the class's other tests.
            uma.Quit();
            vic.Quit();

            Assert.Null(m_server.FindRole("Uma").Team);
            // After the kick, Vic's team holds only Vic.
            Assert.Equal(new[] { m_server.FindRole("Vic") }, m_server.FindRole("Vic").Team.Members);
        }

        [Fact]
        public void InviteAllAsksTheRolesNearbyTheInvitedClearsThemAllAndOnlyTheLeaderSetsTheTarget()
        {
            const string Hud = Ui + "ui_mainleftlistwindow(Clone)";
            const string HudTeam = Hud + "/subPanelHook/mainleftlistwindow_teamlist(Clone)";
            const string Platform = Ui + "ui_teamplatform_mainwindow(Clone)";
            const string Invite = Ui + "ui_teamplatform_invitewindow(Clone)";
            const string Invited = Ui + "ui_inviteteamwindow(Clone)";
            const string Target = "ui_teamplatform_selecttargetwindow(Clone)";
            PlayerRun wes = m_players.InWorldAs("wes", "Wes", 1);
            PlayerRun xia = m_players.InWorldAs("xia", "Xia", 1);
            wes.Click(Hud + "/m_uiToggleTeam");
            wes.Click(Platform + "/m_CreateTeamBtn");
            wes.WaitFor(HudTeam + "/OnClickShowTeamListBtn\n");
            wes.Click(Platform + "/m_closeBtn");
            // The invite window's "invite all" asks each role nearby; Xia clears her invitations.
            wes.Click(HudTeam + "/OnClickShowTeamListBtn");
            wes.Click(Invite + "/m_toggleInviteNearby");
            wes.WaitFor(Invite + "/m_tabelInfoList/teamplatforminvite_invitemodel(Clone)/m_labelName  \"Xia\"");
            // The all-invite is clicked only once Xia is listed nearby.
            wes.Click(Invite + "/m_buttonAllInvite");
            Players.OpenNewEvent(xia, Invited + "/m_UITableInviteList/inviteteamwindow_invitemodel(Clone)/uiLabelTeamName  \"Wes\"");
            xia.Click(Invited + "/ClickClearAll");
            // The window closes on the click, and the server answers the clear (100) with nothing: its state is waited for.
            xia.WaitFor(screen => !screen.Contains(Invited + "\n") && m_server.FindRole("Xia").TeamInvites.Count == 0, "the invitations cleared");
            // Asked again, she joins; her target button is refused by the code, the leader's changes the team's target.
            wes.Click(Invite + "/m_buttonAllInvite");
            Players.OpenNewEvent(xia, Invited + "/m_UITableInviteList/inviteteamwindow_invitemodel(Clone)/OnClickAgree\n");
            xia.Click(Invited + "/m_UITableInviteList/inviteteamwindow_invitemodel(Clone)/OnClickAgree");
            xia.WaitFor(HudTeam + "/m_aTeamListTable/mainleftlistwindow_teamlist_itemmodel(Clone)/m_aMemberNameLabel  \"Wes\"");
            wes.Click(Invite + "/CloseWnd");
            xia.Click(Hud + "/m_uiToggleTeam");
            xia.Click(Platform + "/m_MyTeamToggle");
            xia.Click(Platform + "/m_MyTeamInfoObj/m_TargetBtn");
            xia.WaitFor("commonnoticewindow_barea_itemtips(Clone)/m_ulableTxt  \"Only the team leader may change the target.\"");
            TeamState team = m_server.FindRole("Wes").Team;
            // The server's team target is reset to 0, so the later wait proves that the leader's
            // confirm set it.
            team.Target = 0;
            wes.Click(Hud + "/m_uiToggleTeam");
            wes.Click(Platform + "/m_MyTeamToggle");
            wes.Click(Platform + "/m_MyTeamInfoObj/m_TargetBtn");
            // The target window must list its "All" group before the confirm sends the selection.
            wes.WaitFor(Target + "/m_TargetTable/teamplatformselecttarget_rightmodel(Clone)/m_GroupName  \"All\"");
            wes.Click(Target + "/m_ConfirmBtn");
            // Waits on the server's team target, not on a screen. Xia's run is used only to poll.
            xia.WaitFor(screen => team.Target == 59000001, "the team's target");
            wes.Click(Platform + "/m_closeBtn");
            xia.Click(Platform + "/m_closeBtn");
            // Out of the world, they are no longer nearby for the class's other tests.
            wes.Quit();
            xia.Quit();

            // Both Wes and Xia are members of the team.
            Assert.Equal(2, team.Members.Count);
        }

        [Fact]
        public void AnInviteFromARoleInNoTeamFormsItsTeamWhoseLinesReachTheMembersOnly()
        {
            const string Chat = Ui + "ui_bigchatwindow(Clone)";
            const string Mini = Ui + "ui_littlechatwindow(Clone)";
            const string Menu = Ui + "ui_interactioninfowindow(Clone)";
            PlayerRun tam = m_players.InWorldAs("tam", "Tam", 1);
            PlayerRun ulf = m_players.InWorldAs("ulf", "Ulf", 1);
            PlayerRun yan = m_players.InWorldAs("yan", "Yan", 1);

            // Ulf's world line; Tam, in no team, invites him from its sender's menu ("Invite to team"): the server forms her
            // team (56 -> 53, 169, 57), and Ulf's new event takes him in.
            ulf.Click(Mini + "/m_uiChatButton");
            ulf.Type("type " + Mini + "/m_uiInputChat Hi all\n");
            ulf.Click(Mini + "/m_uiBtnSendMessage");
            tam.Click(Mini + "/m_objOpenBigChat");
            tam.WaitFor(Chat + "/ChannelWorld/m_uiTableChat/otherpeoplechat_model(Clone)/m_trsChatRoot/Label(Clone)  \"Hi all\"");
            tam.Click(Chat + "/ChannelWorld/m_uiTableChat/otherpeoplechat_model(Clone)/m_uiSprHeadIcon");
            // Waiting for "Send a gift" ensures the menu is filled before its button #4 is clicked
            // by index.
            tam.WaitFor(Menu + "/m_uiTable/interactioninfo_button(Clone)/m_uiLabelButtonName  \"Send a gift\"");
            tam.Click(Menu + "/m_uiTable/interactioninfo_button(Clone)#4/m_uiButton");
            Players.OpenNewEvent(ulf, Ui + "ui_inviteteamwindow(Clone)/m_UITableInviteList/inviteteamwindow_invitemodel(Clone)/uiLabelTeamName  \"Tam\"");
            ulf.Click(Ui + "ui_inviteteamwindow(Clone)/m_UITableInviteList/inviteteamwindow_invitemodel(Clone)/OnClickAgree");
            ulf.WaitFor(Notice + "\"You joined the team Tam.\"");
            // Tam's team tab sends a team line (287 -> 288 to the members): Ulf's mini chat shows it, Yan's does not.
            tam.Click(Chat + "/ChannelTeam/m_uiToggleChoose");
            tam.Type("type " + Chat + "/m_uiInputBox Go north\n");
            tam.Click(Chat + "/m_objSendWordBtn");
            // Matched on the end of Tam's colored name and the text, as the mini chat formats team
            // lines.
            ulf.WaitFor("Tam[-][/c]：Go north\"");
            // Yan, in no team: the team tab shows why nothing can be typed there.
            yan.Click(Mini + "/m_objOpenBigChat");
            yan.Click(Chat + "/ChannelTeam/m_uiToggleChoose");
            // other is kept for the assert that Yan's screen never shows the team line.
            string other = yan.WaitFor(Chat + "/m_uiLabelBottomNotice  \"You cannot chat in this channel now.\"");

            Assert.DoesNotContain("Go north", other);
            // The team's member names, in order, with the inviter first.
            Assert.Equal(new[] { "Tam", "Ulf" }, m_server.FindRole("Tam").Team.Members.ConvertAll(r => r.Info.roleName));
            tam.Quit();
            ulf.Quit();
            yan.Quit();
        }

        [Fact]
        public void ChatLineCarriesAnEquipmentWhoseLinkOpensItsTipsForTheOtherRole()
        {
            const string Chat = Ui + "ui_bigchatwindow(Clone)";
            const string EquipTab = Chat + "/m_trsAttachment/ui_bigchatselectedwindow(Clone)/m_arrToggleList1";
            const string EquipRow = EquipTab + "/m_aTable/bigchatselected_equipitemmodel(Clone)";
            const string Sword = "/m_aName  \"[c][ededed]Iron sword[-][/c]\"";
            PlayerRun lea = m_players.InWorldAs("lea", "Lea", 1);
            PlayerRun max = m_players.InWorldAs("max", "Max", 1);

            // Lea's equipment tab lists what she wears; the sword goes into a world line.
            lea.Click(Ui + "ui_littlechatwindow(Clone)/m_objOpenBigChat");
            lea.Click(Chat + "/m_objAddBtn");
            // The attachment panel's equipment tab lists what Lea wears.
            lea.Click(EquipTab + "/m_aChoose");
            // The sword's row is found by its colored name and clicked, which puts a link token in
            // the input box.
            lea.Click(Players.RowOf(lea.WaitFor(EquipRow + Sword), EquipRow, Sword) + "/m_objClick");
            // The input's token is matched literally.
            lea.WaitFor(Chat + "/m_uiInputBox  [{#0(Iron sword)}]");
            lea.Click(Chat + "/m_objSendWordBtn");
            // Max clicks the link: the sword's tips, as Lea has it.
            max.Click(Ui + "ui_littlechatwindow(Clone)/m_objOpenBigChat");
            const string Link = Chat + "/ChannelWorld/m_uiTableChat/otherpeoplechat_model(Clone)/m_trsChatRoot/Label(Clone)";
            // line is kept because the link's text begins with "[url=equip:".
            string line = max.WaitFor(Link + "  \"[url=equip:");
            max.Click(Link);
            max.WaitFor(Ui + "ui_comparewindow(Clone)/trsTips/ui_commonitemtipswindow(Clone)/m_aUiItemHeadInfo/m_uiLabelName  \"[c][ededed]Iron sword[-][/c]\"");

            // The link names Lea's role id right after "equip:".
            Assert.Contains("[url=equip:" + m_server.FindRole("Lea").Info.roleId + ":", line);
            lea.Quit();
            max.Quit();
        }

        [Fact]
        public void ConfessionWallPostNamesARoleFromItsListAndAnotherRoleLikesItOnce()
        {
            const string Wall = Ui + "ui_confessionwall_mainwindow(Clone)";
            const string Theme = Ui + "ui_confessionwall_themewindow(Clone)";
            const string Check = Ui + "ui_confessionwall_checkwindow(Clone)";
            const string Post = Wall + "/m_uiMainConfessionTagListControl/confessionwall_model(Clone)";
            PlayerRun oda = m_players.InWorldAs("oda", "Oda", 1);
            PlayerRun pia = m_players.InWorldAs("pia", "Pia", 1);
            // Oda's session is given one item of 30100001 before the post is made.
            m_server.SessionOf("oda").GiveItem(30100001, 1);
            RoleState odas = m_server.FindRole("Oda");
            RoleState pias = m_server.FindRole("Pia");
            // The friendship is written directly into both roles under SocialLock, each side
            // listing the other.
            lock (m_server.SocialLock)
            {
                odas.Friends.Add(pias.Info.roleId);
                pias.Friends.Add(odas.Info.roleId);
            }

            // Oda names Pia, her friend (the @ window's first tab), in a post.
            Players.OpenFunction(oda, 79000276, Wall + "/m_uiBtnConfession\n");
            oda.Click(Wall + "/m_uiBtnConfession");
            oda.Click(Theme + "/m_uiArrThemeType0/m_uiThemeToggle");
            oda.Click(Theme + "/m_uiBtnGenerate");
            oda.WaitFor(Theme + "/m_uiConfessionContentLabel  \"Thank you for the help on the road.\"");
            oda.Click(Theme + "/m_uiBtnAt");
            oda.WaitFor(Check + "/m_listControl/confessionwall_check_list(Clone)/m_LabelName  \"Pia\"");
            oda.Click(Check + "/m_listControl/confessionwall_check_list(Clone)/m_uiToggle");
            oda.Click(Check + "/m_objSure");
            oda.Click(Theme + "/m_uiBtnSend");
            // The theme window disappearing is taken as the post having been sent.
            oda.WaitFor(screen => !screen.Contains(Theme + "\n"), "the post sent");
            // Pia likes it; the wall opened again shows it liked and counted.
            Players.OpenFunction(pia, 79000276, Post + "/m_uiPlayerNameLabel  \"Oda\"");
            pia.Click(Post + "/m_uiBtnGiveALike");
            // The like root appears on the post once the like is taken.
            pia.WaitFor(Post + "/m_uiGiveALikeRoot\n");
            pia.Click(Wall + "/m_uiBtnClose");
            pia.WaitFor(screen => !screen.Contains(Wall + "\n"), "the wall closed");
            // again is kept for the assert that the reopened wall still shows the like.
            string again = Players.OpenFunction(pia, 79000276, Post + "/m_uiGiveALikeCount  \"1 like this.\"");
            // The post's detail names the role it tags.
            pia.Click(Post + "/m_uiBtnTag");
            pia.WaitFor(Wall + "/m_uiTagDetailPanel/m_uiAtPlayerNameLabel  \"Pia\"");

            Assert.Contains(Post + "/m_uiGiveALikeRoot\n", again);
            // Exactly one confession is on the server. It names Pia and has one like.
            message.LoveContent posted = Assert.Single(m_server.Confessions);
            Assert.Equal(new[] { "Pia" }, posted.atNames);
            Assert.Equal(1, posted.likeNum);
            oda.Quit();
            pia.Quit();
        }

        [Fact]
        public void RecallTaskReachedByAFriendsBindGivesItsRewardOnce()
        {
            const string Return = "ui_regression_playerwindow(Clone)/m_uiReturnBindPanel";
            const string Task = Ui + "ui_regression_friendwindow(Clone)/controlList/friendwindow_invitationcodellistmodel(Clone)";
            PlayerRun quin = m_players.InWorldAs("quin", "Quin", 1);
            PlayerRun rex = m_players.InWorldAs("rex", "Rex", 1);
            RoleState quins = m_server.FindRole("Quin");
            // Quin's count of 30100001 is read before the reward so the assert compares against
            // it.
            int potions = quins.Count(30100001);

            // Rex binds to Quin's return code; Quin's recall task is reached and its reward taken.
            Players.OpenFunction(rex, 79004009, "ui_regressionmainwindow(Clone)/m_uiPlayerReturnBtn\n");
            rex.Click("ui_regressionmainwindow(Clone)/m_uiPlayerReturnBtn");
            rex.Click("ui_regression_playerwindow(Clone)/m_uiToggleReturnBind");
            // The code typed is Quin's role id, which is what this bind takes as his return code.
            rex.Type("type " + Return + "/m_codeInput " + quins.Info.roleId + "\n");
            rex.Click(Return + "/m_okBtn");
            rex.WaitFor(Return + "/m_uiUnBindRoot\n");
            Players.OpenFunction(quin, 79004009, "ui_regressionmainwindow(Clone)/m_uiRecallFriendBtn\n");
            quin.Click("ui_regressionmainwindow(Clone)/m_uiRecallFriendBtn");
            // "(1/1)" shows the recall task reached by Rex's bind.
            quin.WaitFor(Task + "/m_uiTitleLabel  \"Recall a friend (1/1)\"");
            quin.Click(Task + "/m_uiReceiveBtn");
            quin.WaitFor(Task + "/m_uiHaveReceiveObj\n");

            // The taken reward raised Quin's count by two.
            Assert.Equal(potions + 2, quins.Count(30100001));
            // Task 1 is recorded as taken.
            Assert.Contains(1, quins.RecallTasksTaken);
            quin.Quit();
            rex.Quit();
        }

        [Fact]
        public void LadderRankingListsTheRoleAndItsFriendsByTheLaddersPoints()
        {
            const string Row = Ui + "ui_rank_friendsrankingwindow(Clone)/m_LeaderboardTable/friendsrankingwindow_friendsrankingmodel(Clone)";
            PlayerRun sal = m_players.InWorldAs("sal", "Sal", 1);
            RoleState sals = m_server.FindRole("Sal");
            // Tom is created directly on the server through Login and CreateRole, with Players.Job
            // parsed as his job. He never enters the world, and only his server state is used.
            RoleState tom = m_server.FindRole(m_server.CreateRole(m_server.Login("tom", ""), "Tom", 1, int.Parse(Players.Job)).roleId);
            lock (m_server.SocialLock)
            {
                sals.Friends.Add(tom.Info.roleId);
                tom.Friends.Add(sals.Info.roleId);
            }
            // Tom's Record(1) points are set to 20, the value his row's x20 label shows.
            tom.Record(1).Points = 20;

            Players.OpenFunction(sal, 79003102, Ui + "ui_rank_3v3arenawindow(Clone)/m_uiBtnRanking\n");
            sal.Click(Ui + "ui_rank_3v3arenawindow(Clone)/m_uiBtnRanking");
            // Both names must be listed on the same screen.
            string ranks = sal.WaitFor(screen => screen.Contains(Row + "/m_uiName  \"Tom\"") && screen.Contains(Row + "/m_uiName  \"Sal\""), "Tom and Sal ranked");

            // Tom's row path, as RowOf finds it, ends with "#1".
            Assert.EndsWith("#1", Players.RowOf(ranks, Row, "/m_uiName  \"Tom\""));
            Assert.Contains(Row + "/m_StarNember  \"x20\"", ranks);
            // Sal's own row names him.
            Assert.Contains(Ui + "ui_rank_friendsrankingwindow(Clone)/m_aTeamMySelf/m_uiName  \"Sal\"", ranks);
            sal.Quit();
        }
    }
}
