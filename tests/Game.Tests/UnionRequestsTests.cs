/*
 * Plays the union's windows from the clients of roles in the world and checks both the screens and
 * the server's state, all on one Players fixture that every test in the class shares. Chairmen
 * come from UnionFundsTests.Chairman and members from Member, which takes a user into a union only
 * while its role has none, so tests that call it for the same user do the joining once. Each step
 * clicks a path and then waits for the screen line the server's answer should bring; screens kept
 * from those waits are asserted at the end. Some steps change the server directly, giving items,
 * experience or coins, or opening events with Server.Open, before the client acts.
 */
using System;
using GameServer;
using Xunit;

namespace Game.Tests
{
    // The union's windows whose requests the stand-in answers beyond joining and funds, played from the world (Player
    // against the stand-in server) by a union's chairman and, where a job needs one, a member it took in.
    public class UnionRequestsTests : IClassFixture<Players>
    {
        /// <summary>
        /// Both prefixes end with '/', so node names are appended to them directly.
        /// </summary>
        const string Main = Players.Ui + "ui_union_mainwindow(Clone)/";
        const string Ask = Players.Ui + "ui_commontooltipwindow(Clone)/";

        /// <summary>
        /// Shared by every test in this class, so unions, members, items and coins from one test
        /// remain for the next.
        /// </summary>
        readonly Players m_players;

        public UnionRequestsTests(Players players)
        {
            m_players = players;
        }

        /// <summary>The user's role in the world, a member of the chairman's union: it applies from the union list and the
        /// chairman takes it in from its member window's applications (on the first call).</summary>
        internal static PlayerRun Member(Players players, PlayerRun chairman, string union, string user)
        {
            const string Members = Players.Ui + "ui_union_memberwindow(Clone)/";
            const string Applies = Players.Ui + "ui_union_disposeapplywindow(Clone)/";
            // InWorld is called before the guard, so the role is brought into the world whether or
            // not it joins now.
            PlayerRun player = players.InWorld(user);
            if (players.Role(user).Union == null)
            {
                // The list shows its first rows only: the union is searched for by its name.
                const string List = Players.Ui + "ui_union_listwindow(Clone)";
                const string Row = List + "/m_aSearchListTabel/unionlist_listmodel(Clone)";
                // OpenFunction returns once the search button's line is on the screen, so the
                // input below exists when the name is typed into it.
                Players.OpenFunction(player, 79000055, List + "/m_aSearchBtn\n");
                player.Type("type " + List + "/m_aSearchInput " + union + "\n");
                player.Click(List + "/m_aSearchBtn");
                // The closing quote and newline make the wait match the whole label on its own
                // line; the screen it returns is searched by RowOf for that row.
                string list = player.WaitFor(Row + "/m_unionName  \"" + union + "\"\n");
                player.Click(Players.RowOf(list, Row, "/m_unionName  \"" + union + "\"") + "/m_UnionListToggle");
                player.Click(Players.Ui + "ui_union_listwindow(Clone)/m_aApplyUnionBtn");
                player.Click(Ask + "m_objRightBtn");
                player.WaitFor(Players.Notice + "  \"Application sent.\"\n");
                // The chairman's member window opens on a different function id and waits for its
                // applications button.
                Players.OpenFunction(chairman, 79000056, Members + "m_uiDisposeApply\n");
                chairman.Click(Members + "m_uiDisposeApply");
                // The OK of the first application row is clicked without RowOf, so the user's
                // application is expected to be the only one listed.
                chairman.Click(Applies + "m_uiListControl/uniondisposeapply_applylistmodel(Clone)/m_uiButtonOK");
                // All its members online, the new one among them.
                int members;
                // Unions is read under SocialLock, the same lock this class takes when it adds a
                // role to a union's Members directly.
                lock (players.Server.SocialLock)
                {
                    // Worked example: with the chairman alone, Count is 1 and members is 2, so the
                    // wait is for the line "2/2". Find returns null when no union has that name,
                    // and Members would then throw.
                    members = players.Server.Unions.Find(u => u.Name == union).Members.Count + 1;
                }
                // Both sides of the online count are the same number, so the wait passes only once
                // every member, the new one too, is listed as online.
                chairman.WaitFor(screen => screen.Contains(Members + "m_uiOnlineNum  \"" + members + "/" + members + "\"\n"), "the member taken in");
                chairman.Click(Applies + "m_uiCloseBtn");
                UnionFundsTests.CloseFrame(chairman);
            }
            // The role is returned whether it joined just now or was already a member.
            return player;
        }

        [Fact]
        public void TheMainTabChangesTheNoticePublicizesGivesTheDaysBoxAndLogsTheMemberTakenIn()
        {
            const string Notice = Players.Ui + "ui_unionalternoticewindow(Clone)/";
            const string Publicity = Players.Ui + "ui_union_propagatewindow(Clone)/";
            const string Review = Players.Ui + "ui_union_reviewwindow(Clone)/";
            PlayerRun ann = UnionFundsTests.Chairman(m_players, "ann", "Knights");
            RoleState role = m_players.Role("ann");
            // Counted before the box is taken, so the final check can ask for exactly one more.
            int pouches = role.Count(RoleState.SilverPouch);
            // Waiting for this award name shows the day's first box is listed before its icon is
            // clicked.
            Players.OpenFunction(ann, 79000055, Main + "m_uiAwardName  \"Silver pouch\"\n");
            // The notice: unchanged it is refused, changed it is the union's.
            ann.Click(Main + "m_uiEditNotice");
            ann.Click(Notice + "m_uiUnionSureBtn");
            ann.WaitFor(Players.Notice + "  \"The notice is unchanged.\"\n");
            ann.Type("type " + Notice + "m_uiUnionNoticeInput Meet at eight.\n");
            ann.Click(Notice + "m_uiUnionSureBtn");
            // The wait needs both the new notice on the main tab and the notice window gone, so
            // the text is known to have been saved rather than only typed.
            ann.WaitFor(screen => screen.Contains(Main + "m_uilabelNotice  \"Meet at eight.\"\n") && !screen.Contains(Notice), "the notice changed");
            // The day's first box (one member in the world) goes to the bag; the next asks for five.
            ann.Click(Main + "m_uiAwardIcon");
            // The award line changing to the next box's name is the sign the first box was taken.
            ann.WaitFor(Main + "m_uiAwardName  \"Strengthening stone\"\n");
            ann.Click(Main + "m_uiAwardIcon");
            ann.WaitFor(Players.Notice + "  \"Not enough members came into the world today.\"\n");
            // The publicity is a world line; a second one waits for its cooldown.
            ann.Click(Main + "m_uiPublicityBtn");
            ann.Type("type " + Publicity + "m_aInput Strong members wanted\n");
            ann.Click(Publicity + "m_objPublish");
            ann.WaitFor(Players.Notice + "  \"The publicity was sent.\"\n");
            // WaitFor with a plain string returns the screen holding the world line, whose link is
            // checked at the end.
            string line = ann.WaitFor("Knights is recruiting: Strong members wanted");
            ann.Click(Main + "m_uiPublicityBtn");
            ann.Click(Publicity + "m_objPublish");
            // The screen with the cooldown notice is kept so the publicity window's count label
            // can be read from it.
            string cooling = ann.WaitFor(Players.Notice + "  \"Wait a moment before publicizing again.\"\n");
            ann.Click(Publicity + "m_objClose");
            // The relationships: no union fought this one.
            ann.Click(Main + "m_uiUnionRelationship");
            // The no-member object appearing is the sign the relationship list is empty.
            ann.WaitFor(Players.Ui + "ui_union_relationshipwindow(Clone)/m_uiNotHaveMemberObj\n");
            // Its other-unions button lists the server's unions (E_UnionListType type_other is Visit).
            ann.Click(Players.Ui + "ui_union_relationshipwindow(Clone)/m_uiOtherUnionListBtn");
            ann.WaitFor(Players.Ui + "ui_union_listwindow(Clone)/m_aListControl/unionlist_listmodel(Clone)/m_unionName  \"Knights\"\n");
            // The list window is closed by clicking its backdrop, since it has no close button.
            ann.Click(Players.Ui + "ui_union_listwindow(Clone)/ui_commonblackbgwindow(Clone)");
            ann.Click(Players.Ui + "ui_union_relationshipwindow(Clone)/m_uiCloseBtn");
            UnionFundsTests.CloseFrame(ann);
            // The log lists the member taken in.
            Member(m_players, ann, "Knights", "bob");
            Players.OpenFunction(ann, 79000055, Main + "m_uiUnionReviewBtn\n");
            ann.Click(Main + "m_uiUnionReviewBtn");
            // The expected event uses the name the server gave bob's role, read from
            // Info.roleName, since the log shows role names.
            ann.WaitFor(Review + "m_aListControl/unionreview_reviewmodel(Clone)/m_uiEvent  \"" + m_players.Role("bob").Info.roleName + " joined the union.\"\n");
            ann.Click(Review + "m_aCloseBtn");
            UnionFundsTests.CloseFrame(ann);

            // The world line carries a link built from the chairman's role id and the union's id.
            Assert.Contains("[url=union:" + role.Info.roleId + ":" + role.Union.Id + "]", line);
            Assert.Contains(Publicity + "m_labelResidueNum  \"2\"\n", cooling);
            Assert.Equal("Meet at eight.", role.Union.Notice);
            Assert.Equal(pouches + 1, role.Count(RoleState.SilverPouch));
        }

        [Fact]
        public void TheChairmanChangesTheEmblemForTheUnionsFunds()
        {
            const string Emblem = Players.Ui + "ui_union_bigflagwindow(Clone)/";
            const string Donate = Players.Ui + "ui_union_donatewindow(Clone)/";
            PlayerRun ann = UnionFundsTests.Chairman(m_players, "ann", "Knights");
            // The union object is kept and read after each step, so the checks see the server's
            // own state rather than the screen.
            UnionState union = m_players.Role("ann").Union;
            // The branch runs only while funds are below the emblem's price of 100, so a union
            // already rich enough skips the refusal check.
            if (union.Money < 100)
            {
                // Too few funds: the window refuses a new emblem before it asks.
                Players.OpenFunction(ann, 79000055, Main + "m_uiBasicInfoPanel/m_uiObjClickIcon\n");
                ann.Click(Main + "m_uiBasicInfoPanel/m_uiObjClickIcon");
                // The second icon is picked so Save has a new emblem to refuse for lack of funds.
                ann.Click(Emblem + "m_uiUnioniconBaseTable/bigflagwindow_bigflagmodel(Clone)#2/m_uiUnionClickObject");
                ann.Click(Emblem + "m_uiSaveBtn");
                ann.WaitFor(Players.Notice + "  \"The union has not enough funds.\"\n");
                ann.Click(Emblem + "m_uiCloseBtn");
                UnionFundsTests.CloseFrame(ann);
                // A different function id opens the donation window; Donate3 is pressed once and
                // the wait below needs funds of at least 100, so that single donation must bring
                // them there.
                Players.OpenFunction(ann, 79000321, Donate + "Donate3/m_objClick\n");
                ann.Click(Donate + "Donate3/m_objClick");
                ann.Click(Donate + "m_objClose");
                ann.WaitFor(screen => !screen.Contains(Donate) && union.Money >= 100, "the donation taken and its window closed");
            }
            // Funds are read after any donation, so the final check sees exactly the emblem's 100
            // taken.
            int funds = union.Money;
            // K is the mark name the main window must show before the change; N is the one typed
            // for the new emblem.
            Players.OpenFunction(ann, 79000055, Main + "m_uiBasicInfoPanel/m_uiLabelUnionMarkName  \"K\"\n");
            ann.Click(Main + "m_uiBasicInfoPanel/m_uiObjClickIcon");
            // The icon window's screen is kept: it must list both the Eagle and the Wolf icons.
            string window = ann.WaitFor(Emblem + "m_uiUnioniconBaseTable/bigflagwindow_bigflagmodel(Clone)/m_uiName  \"Eagle\"\n");
            // The second color and the second icon are picked; the server's union head is then
            // expected to hold 2 for both.
            ann.Click(Emblem + "m_uiColorTable/surfacemainwindow2_colorpalette_model(Clone)#2/theSprite");
            ann.Click(Emblem + "m_uiUnioniconBaseTable/bigflagwindow_bigflagmodel(Clone)#2/m_uiUnionClickObject");
            ann.Type("type " + Emblem + "m_uiUnionIconName N\n");
            ann.Click(Emblem + "m_uiSaveBtn");
            // With enough funds Save asks first, naming the price of 100.
            ann.WaitFor(Ask + "m_UILabelMsgContent  \"Change the emblem for 100 union funds?\"\n");
            ann.Click(Ask + "m_objRightBtn");
            // Both conditions are needed: the main window shows N as the mark name and the emblem
            // window is gone.
            ann.WaitFor(screen => screen.Contains(Main + "m_uiBasicInfoPanel/m_uiLabelUnionMarkName  \"N\"\n") && !screen.Contains(Emblem), "the emblem changed");
            UnionFundsTests.CloseFrame(ann);

            Assert.Contains(Emblem + "m_uiUnioniconBaseTable/bigflagwindow_bigflagmodel(Clone)/m_uiName  \"Wolf\"\n", window);
            Assert.Equal(new[] { 2, 2 }, new[] { union.Head.floorId, union.Head.floorColor });
            Assert.Equal(funds - 100, union.Money);
        }
        [Fact]
        public void TheAuditSettingRefusesALowLevelTakesInAtOnceAndAViceChairmanTakesOverFromAnAwayChairman()
        {
            const string Members = Players.Ui + "ui_union_memberwindow(Clone)/";
            const string Button = Players.Ui + "ui_interactioninfowindow(Clone)/m_uiTable/interactioninfo_button(Clone)";
            const string Audit = Players.Ui + "ui_union_reviewsetwindow(Clone)/";
            const string List = Players.Ui + "ui_union_listwindow(Clone)/";
            const string Row = Members + "m_uiBaseInfoListControl/unionmember_baseinfolistmodel(Clone)/";
            PlayerRun kim = UnionFundsTests.Chairman(m_players, "kim", "Keepers");
            PlayerRun lou = m_players.InWorld("lou");
            // The name is read from the server, since member rows show the role's name and not the
            // user.
            string name = m_players.Role("lou").Info.roleName;
            // The union takes roles of level 30 at once: the list shows its join button, which refuses a new role.
            Players.OpenFunction(kim, 79000056, Members + "m_uiAuditSetting\n");
            kim.Click(Members + "m_uiAuditSetting");
            // The level limit is typed and the auto-join toggle flipped, both saved by the one
            // Save below.
            kim.Type("type " + Audit + "m_uiLimitLevel 30\n");
            kim.Click(Audit + "m_uiAutoJoinToggle");
            kim.Click(Audit + "m_uiSaveBtn");
            kim.WaitFor(Players.Notice + "  \"The audit setting was saved.\"\n");
            // The row's join-limit label showing the new text proves the setting reached the list;
            // the returned screen is used to find the Keepers row.
            string list = Players.OpenFunction(lou, 79000055, List + "m_aListControl/unionlist_listmodel(Clone)/m_JoinLimit  \"Level 30 and up\"\n");
            lou.Click(Players.RowOf(list, List + "m_aListControl/unionlist_listmodel(Clone)", "/m_unionName  \"Keepers\"") + "/m_UnionListToggle");
            // With auto-join set, picking the row shows a join button; this screen is kept for the
            // last check.
            list = lou.WaitFor(List + "m_aJoinToUnionBtn\n");
            lou.Click(List + "m_aJoinToUnionBtn");
            lou.Click(Ask + "m_objRightBtn");
            // The refusal comes back as a notice carrying the limit's own text.
            lou.WaitFor(Players.Notice + "  \"Level 30 and up\"\n");
            // Any level: the same button takes it in.
            kim.Click(Members + "m_uiAuditSetting");
            // Limit 0 is saved with auto-join still on, since the toggle is not clicked again.
            kim.Type("type " + Audit + "m_uiLimitLevel 0\n");
            kim.Click(Audit + "m_uiSaveBtn");
            kim.WaitFor(screen => !screen.Contains(Audit), "the audit setting saved");
            lou.Click(List + "m_aJoinToUnionBtn");
            lou.Click(Ask + "m_objRightBtn");
            // Lou's list closing and, on the next line, the chairman's member window gaining lou's
            // row both show the join went through.
            lou.WaitFor(screen => !screen.Contains(List), "the list closed on joining");
            kim.WaitFor(Row + "m_uiLabelName  \"" + name + "\"\n");
            // Made vice chairman, its member window open (where the notice shows).
            Players.OpenFunction(lou, 79000056, Row + "m_uiLabelName  \"" + name + "\"\n");
            // Row ends with '/', which is trimmed because the suffix given to RowOf begins with
            // one; kim.Show() supplies the current screen to search.
            kim.Click(Players.RowOf(kim.Show(), Row.TrimEnd('/'), "/m_uiLabelName  \"" + name + "\"") + "/m_objClickArea");
            string menu = kim.WaitFor(Button + "/m_uiLabelButtonName  \"Make vice chairman\"\n");
            // The menu button is found by its label, so its place in the menu does not matter.
            kim.Click(Players.RowOf(menu, Button, "/m_uiLabelButtonName  \"Make vice chairman\"") + "/m_uiButton");
            kim.Click(Ask + "m_objRightBtn");
            // The notice reaches lou's screen, where the member window was opened just before.
            lou.WaitFor(Players.Notice + "  \"" + name + " is now a vice chairman.\"\n");
            UnionFundsTests.CloseFrame(lou);
            // The chairman away, the vice chairman takes over for its group's item: without the medal it costs, then with it.
            kim.Quit();
            Players.OpenFunction(lou, 79000056, Members + "m_uiChangeToChairman\n");
            lou.Click(Members + "m_uiChangeToChairman");
            // Without the item the server refuses and names a count of 1.
            lou.WaitFor(Players.Notice + "  \"Not enough items: 1 are needed.\"\n");
            // The item is given on the server; its count is checked to be 0 after the takeover, so
            // taking over uses it up.
            m_players.Server.SessionOf("lou").GiveItem(50000080, 1);
            // Pressed until the bag holds the medal the server gave.
            lou.ClickUntil(Members + "m_uiChangeToChairman", Ask + "m_UILabelMsgContent  \"Take over the chairman's job for Lord's medal1?\"\n");
            lou.Click(Ask + "m_objRightBtn");
            // The change button disappearing marks lou as chairman; this screen is read for the
            // online count.
            string taken = lou.WaitFor(screen => !screen.Contains(Members + "m_uiChangeToChairman\n"), "the chairman's job taken");

            // 1/2: lou online out of two members, since kim quit.
            Assert.Contains(Members + "m_uiOnlineNum  \"1/2\"\n", taken);
            // The new chairman is expected first in the union's Members.
            Assert.Equal(m_players.Role("lou"), m_players.Role("lou").Union.Members[0]);
            Assert.Equal(0, m_players.Role("lou").Count(50000080));
            Assert.Contains(List + "m_aJoinToUnionBtn\n", list);
        }
        [Fact]
        public void TheMemberMenuMakesAViceChairmanRefusesASecondOneAndKicksAMemberOut()
        {
            const string Members = Players.Ui + "ui_union_memberwindow(Clone)/";
            const string Row = Members + "m_uiBaseInfoListControl/unionmember_baseinfolistmodel(Clone)";
            const string Button = Players.Ui + "ui_interactioninfowindow(Clone)/m_uiTable/interactioninfo_button(Clone)";
            PlayerRun ann = UnionFundsTests.Chairman(m_players, "ann", "Knights");
            PlayerRun bob = Member(m_players, ann, "Knights", "bob");
            string bobName = m_players.Role("bob").Info.roleName;
            // Eve's role is made on the server without a client, so it never enters the world and
            // counts as offline.
            RoleState eve = m_players.Server.FindRole(m_players.Server.CreateRole(m_players.Server.Login("eve", ""), "Eve", 1, int.Parse(Players.Job)).roleId);
            // Both sides of the membership are set under SocialLock: the union's Members list and
            // the role's Union.
            lock (m_players.Server.SocialLock)
            {
                m_players.Role("ann").Union.Members.Add(eve);
                eve.Union = m_players.Role("ann").Union;
            }
            // The wait is for Eve's row; its screen is kept for the check of 2/3, ann and bob
            // online of three members.
            string list = Players.OpenFunction(ann, 79000056, Row + "/m_uiLabelName  \"Eve\"\n");
            // The chairman's menu on a member: its jobs, each asked for before it is sent.
            Action<string, string, string> pick = (name, item, question) =>
            {
                // Each pick searches the screen as it is now, since rows and labels change between
                // picks.
                ann.Click(Players.RowOf(ann.Show(), Row, "/m_uiLabelName  \"" + name + "\"") + "/m_objClickArea");
                string menu = ann.WaitFor(Button + "/m_uiLabelButtonName  \"" + item + "\"\n");
                ann.Click(Players.RowOf(menu, Button, "/m_uiLabelButtonName  \"" + item + "\"") + "/m_uiButton");
                // The question's text is part of the wait, so a wrong job picked stops the test
                // here before anything is confirmed.
                ann.WaitFor(Ask + "m_UILabelMsgContent  \"" + question + "\"\n");
                ann.Click(Ask + "m_objRightBtn");
            };
            pick(bobName, "Make vice chairman", "Make " + bobName + " a vice chairman?");
            // The screen showing the new position is kept to find Eve's row for the next menu.
            string vice = ann.WaitFor(Row + "/m_uiLabelPosition  \"Vice chairman\"\n");
            // The member made vice chairman had not opened its member window: it opens it as one (its audit setting).
            Players.OpenFunction(bob, 79000056, Members + "m_uiAuditSetting\n");
            // unionlevel's deputy_leader is 1: a second one is refused by the code.
            ann.Click(Players.RowOf(vice, Row, "/m_uiLabelName  \"Eve\"") + "/m_objClickArea");
            // Unlike pick, the question is not waited for by its text: the confirm is pressed and
            // the refusal notice is awaited.
            ann.Click(Players.RowOf(ann.WaitFor("  \"Make vice chairman\"\n"), Button, "/m_uiLabelButtonName  \"Make vice chairman\"") + "/m_uiButton");
            ann.Click(Ask + "m_objRightBtn");
            ann.WaitFor(Players.Notice + "  \"The union has 1 Vice chairman already, as many as it may.\"\n");
            pick("Eve", "Kick out", "Kick Eve out of the union?");
            // Eve's row gone; this screen is kept for the check of 2/2.
            string kicked = ann.WaitFor(screen => !screen.Contains(Row + "/m_uiLabelName  \"Eve\"\n"), "Eve kicked out");
            pick(bobName, "Make member", "Make " + bobName + " a member again?");
            // The notice shows on bob's screen, since bob opened his member window earlier in this
            // test.
            bob.WaitFor(Players.Notice + "  \"" + bobName + " is now a member.\"\n");
            UnionFundsTests.CloseFrame(ann);
            UnionFundsTests.CloseFrame(bob);
            // The union's log keeps the jobs given and the kick (E_UnionEventMsg ChangeUnionJob, KickMember).
            Players.OpenFunction(ann, 79000055, Main + "m_uiUnionReviewBtn\n");
            ann.Click(Main + "m_uiUnionReviewBtn");
            // The wait is for the last job change; the asserts below read the earlier events from
            // the same screen.
            string log = ann.WaitFor(screen => screen.Contains("/m_uiEvent  \"" + bobName + "'s job is now Member.\"\n"), "the log");
            ann.Click(Players.Ui + "ui_union_reviewwindow(Clone)/m_aCloseBtn");
            UnionFundsTests.CloseFrame(ann);

            Assert.Contains("/m_uiEvent  \"" + bobName + "'s job is now Vice chairman.\"\n", log);
            Assert.Contains("/m_uiEvent  \"Eve was kicked out of the union.\"\n", log);

            Assert.Contains(Members + "m_uiOnlineNum  \"2/3\"\n", list);
            Assert.Contains(Members + "m_uiOnlineNum  \"2/2\"\n", kicked);
            // Eve's role has no union after the kick, and the union keeps no job once bob is a
            // member again.
            Assert.Null(eve.Union);
            Assert.Empty(m_players.Role("ann").Union.Jobs);
        }
        [Fact]
        public void TheUnionChatsVoiceSettingsMakeAMemberASpeakerAndCallTheMembers()
        {
            const string Chat = Players.Ui + "ui_bigchatwindow(Clone)/";
            const string Voice = Players.Ui + "ui_wheatsequencewindow(Clone)/";
            const string Row = Voice + "renlabexListControl/wheatsequencewindow_listmodel(Clone)";
            PlayerRun ann = UnionFundsTests.Chairman(m_players, "ann", "Knights");
            PlayerRun bob = Member(m_players, ann, "Knights", "bob");
            string bobName = m_players.Role("bob").Info.roleName;
            // The big chat is opened from the small chat window and switched with the
            // ChannelFamily toggle before its voice settings are opened.
            ann.Click(Players.Ui + "ui_littlechatwindow(Clone)/m_objOpenBigChat");
            ann.Click(Chat + "ChannelFamily/m_uiToggleChoose");
            ann.Click(Chat + "topVoicePanel/settingBtn");
            // Bob's row in the voice list is found by his role name.
            string members = ann.WaitFor(Row + "/nameLabel  \"" + bobName + "\"\n");
            ann.Click(Players.RowOf(members, Row, "/nameLabel  \"" + bobName + "\"") + "/setAnchorBtn");
            // Speakers: 1/3 shows bob counted as the first speaker before saving.
            ann.WaitFor(Voice + "anchorInfoLabel  \"Speakers: 1/3\"\n");
            ann.Click(Voice + "saveBtn");
            // Saving sends bob an ask, which he accepts with the right button.
            bob.WaitFor(Ask + "m_UILabelMsgContent  \"You speak in the union's voice room now. Open the microphone and join it?\"\n");
            bob.Click(Ask + "m_objRightBtn");
            ann.Click(Voice + "conveneBtn");
            bob.WaitFor(Ask + "m_UILabelMsgContent  \"" + m_players.Role("ann").Info.roleName + " calls you into the union's voice room. Join it?\"\n");
            // The call is answered with the left button, unlike the speaker ask.
            bob.Click(Ask + "m_objLeftBtn");
            ann.Click(Voice + "closeBtn");
            ann.Click(Chat + "m_objCloseBtn");
            ann.WaitFor(screen => !screen.Contains(Voice), "the voice settings closed");

            // The union's speakers must be exactly bob's role.
            Assert.Equal(new[] { m_players.Role("bob") }, m_players.Role("ann").Union.VoiceSpeakers);
        }
        [Fact]
        public void TheChairmanRenamesTheUnionForAUnionRenameCard()
        {
            const string Rename = Players.Ui + "ui_changenamewindow(Clone)/";
            PlayerRun gil = UnionFundsTests.Chairman(m_players, "gil", "Wardens");
            Players.OpenFunction(gil, 79000055, Main + "m_uiBasicInfoPanel/m_ChangeNameBtn\n");
            gil.Click(Main + "m_uiBasicInfoPanel/m_ChangeNameBtn");
            // OK with no card gives the card notice before any name is typed.
            gil.Click(Rename + "OKBtn");
            gil.WaitFor(Players.Notice + "  \"You need a Union Rename Card.\"\n");
            // The card is given on the server; ClickUntil below repeats OK until the answer
            // changes from the card notice to the same-name notice.
            m_players.Server.SessionOf("gil").GiveItem(50000202, 1);
            // The union's current name is typed, which the server refuses as a name it already
            // has.
            gil.Type("type " + Rename + "NameInput " + m_players.Role("gil").Union.Name + "\n");
            gil.ClickUntil(Rename + "OKBtn", Players.Notice + "  \"That is the union's name already.\"\n");
            gil.Type("type " + Rename + "NameInput Rangers\n");
            gil.Click(Rename + "OKBtn");
            gil.WaitFor(Ask + "m_UILabelMsgContent  \"Rename the union Rangers?\"\n");
            gil.Click(Ask + "m_objRightBtn");
            gil.WaitFor(Main + "m_uiBasicInfoPanel/m_uiLabelUnionName  \"Rangers\"\n");
            UnionFundsTests.CloseFrame(gil);

            // Both the union's new name and the card's count of 0 show the rename went through and
            // used the card.
            Assert.Equal("Rangers", m_players.Role("gil").Union.Name);
            Assert.Equal(0, m_players.Role("gil").Count(50000202));
        }
        [Fact]
        public void TheTerritorysTeachersListOffersAHigherMemberToTeachALowerOne()
        {
            const string Teachers = Players.Ui + "ui_guildteach_memberlistwindow(Clone)/";
            const string Row = Teachers + "m_uiListControl/guildteach_memberlistmodel(Clone)";
            PlayerRun tea = UnionFundsTests.Chairman(m_players, "tea", "Scholars");
            Member(m_players, tea, "Scholars", "stu");
            // Experience is given on the server; the wait is for the main window's line to read
            // 20.
            m_players.Server.SessionOf("tea").AddExp(200000);
            tea.WaitFor(Players.MainWindow + "  \"20\"\n");
            // The member list brings the teaching's state and the role's teachings left; in the territory its teachers open.
            Players.OpenFunction(tea, 79000056, "/unionmember_baseinfolistmodel(Clone)/m_uiObjGiveEnergy\n");
            UnionFundsTests.CloseFrame(tea);
            Players.OpenFunction(tea, 79000055, Players.Ui + "ui_union_mainwindow(Clone)\n");
            tea.Click(Players.Ui + "ui_union_mainwindow(Clone)/m_uiEnterTerritoryBtn");
            string student = Row + "/m_uiNameLabel  \"" + m_players.Role("stu").Info.roleName + "\"\n";
            // The 3/3 count and the student's row must be on one screen; that screen is kept to
            // count the rows offered teaching.
            string list = tea.WaitFor(screen => screen.Contains(Teachers + "m_uiTranCount  \"Your teachings left: 3/3\"\n") && screen.Contains(student), "the teachers");
            // The lower member's row asks it; it takes the ask from its new event's asks window, and the two teach.
            tea.Click(Players.RowOf(list, Row, "/m_uiObjGiveEnergy") + "/m_uiObjGiveEnergy");
            PlayerRun stu = m_players.InWorld("stu");
            // The student's invite screen is kept to check the teacher's name on the ask.
            string asks = Players.OpenNewEvent(stu, Players.Ui + "ui_guildteach_invitewindow(Clone)/m_uiTable/guildteachinvite_listmodel(Clone)/OnClickAcceptBtn\n");
            stu.Click(Players.Ui + "ui_guildteach_invitewindow(Clone)/m_uiTable/guildteachinvite_listmodel(Clone)/OnClickAcceptBtn");
            // The teaching lasts teach_length (120 s): the two screens are shown in turn, so neither is read after its end.
            bool stuTeaches = false;
            // stuTeaches latches once the student's screen shows the start window; the teacher's
            // wait then ends when its own screen shows it and the teachers list is gone.
            tea.WaitFor(screen =>
            {
                stuTeaches = stuTeaches || stu.Show().Contains(Players.Ui + "ui_guildteach_startwindow(Clone)\n");
                return stuTeaches && screen.Contains(Players.Ui + "ui_guildteach_startwindow(Clone)\n") && !screen.Contains(Teachers);
            }, "the teaching");

            // The one member lower by unionconfig's teach_leveldis is offered teaching: the role's own row is not.
            Assert.Equal(2, list.Split(Row + "/m_uiObjGiveEnergy\n").Length);
            Assert.Contains("guildteachinvite_listmodel(Clone)/NameLabel  \"" + m_players.Role("tea").Info.roleName + "\"\n", asks);
            // One teaching counted on the teacher's role.
            Assert.Equal(1, m_players.Role("tea").Teachings);
        }
        [Fact]
        public void TheEscortsCartWindowsGoldCartWantsItsScrollWhichARoleWithoutItLacks()
        {
            const string Team = Players.Ui + "ui_union_escortteamwindow(Clone)/";
            // The cart window opens over the team's, on the high root: paths without their root.
            const string Carts = "ui_union_escortwindow(Clone)/";
            const string Pick = "ui_commontooltipitemwindow(Clone)/";
            PlayerRun car = m_players.InWorld("cart");
            // The team window is opened until its create button shows.
            Players.OpenFunction(car, 79003107, Team + "clickCreateEscortTeamBtn\n");
            car.Click(Team + "clickCreateEscortTeamBtn");
            // The state label shows the team was made before the escort is started.
            car.WaitFor(Team + "stateLabel  \"Waiting to start the escort\"\n");
            car.Click(Team + "clickStartBtn");
            // The first cart shows picked once the carts came.
            string carts = car.WaitFor(screen => screen.Contains(Carts + "m_uiStartEscortBtn\n") && screen.Contains(Carts + "DartCarItemPanels0/m_aSelected\n"), "the carts, the first picked");
            car.Click(Carts + "m_uiConsumeObj");
            // The gold cart's price (unionconfig's escort_orange_consuming), which the role lacks: its take opens the
            // scroll's tips and sends nothing.
            string pick = car.WaitFor(Pick + "m_trsCostItems/commonitem_smallitemmodel(Clone)/m_LabelName  \"Travel Scroll\"\n");
            // Taking it opens the item tips instead of sending a request.
            car.Click(Pick + "RightBtnClick");
            car.WaitFor("ui_commonitemtipswindow(Clone)/m_aUiItemHeadInfo/m_uiLabelName");

            // The count label reads 0 of 1, wrapped in color markup.
            Assert.Contains(Pick + "m_trsCostItems/commonitem_smallitemmodel(Clone)/m_LabelNumber  \"[c][fe4366]0[-][/c]/1\"\n", pick);
            // A paid refresh's price, unionconfig's escort_refresh_spend (the window threw without it).
            Assert.Contains(Carts + "m_uiMoneyRefreshLabel  \"10\"\n", carts);
            // No cart was taken on the server.
            Assert.Equal(0, m_players.Role("cart").EscortCart);
        }
        [Fact]
        public void AFriendInvitedToTheUnionAgreesFromTheUnionListsInvitationsAndJoins()
        {
            const string FriendWindow = Players.Ui + "ui_friend_mainwindow(Clone)/";
            const string Apply = Players.Ui + "ui_friend_applywindow(Clone)/";
            const string Applicant = Apply + "m_aListControl_item/friendapply_filtratelistmodel(Clone)/theName_label  \"";
            const string List = Players.Ui + "ui_union_listwindow(Clone)/";
            PlayerRun ida = UnionFundsTests.Chairman(m_players, "ida", "Guardians");
            PlayerRun jon = m_players.InWorld("jon");
            string idaName = m_players.Role("ida").Info.roleName;
            string jonName = m_players.Role("jon").Info.roleName;
            // Friends first: Ida asks the roles recommended, Jon agrees.
            ida.Click(Players.Ui + "ui_littlechatwindow(Clone)/OnClickFriend");
            ida.Click(FriendWindow + "OnClickAddBtm");
            // Ida's add window must list jon before all listed roles are asked.
            ida.WaitFor(Applicant + jonName + "\"\n");
            ida.Click(Apply + "OnClickAddAll");
            ida.WaitFor(Players.Notice + "  \"Friend request sent.\"\n");
            ida.Click(Apply + "OnClickClose");
            ida.Click(FriendWindow + "OnClickClose");
            jon.Click(Players.Ui + "ui_littlechatwindow(Clone)/OnClickFriend");
            jon.Click(FriendWindow + "OnClickApplyForBtn");
            // Jon's apply window must list Ida's request before all are agreed.
            jon.WaitFor(Applicant + idaName + "\"\n");
            jon.Click(Apply + "OnClickAgreeAll");
            jon.WaitFor(Players.Notice + "  \"" + idaName + " is now your friend.\"\n");
            jon.Click(Apply + "OnClickClose");
            jon.Click(FriendWindow + "OnClickClose");
            // Ida's menu on her friend invites him; his new event opens the union list on the invitation, which he takes.
            ida.Click(Players.Ui + "ui_littlechatwindow(Clone)/OnClickFriend");
            // The friend list shows jon before the menu is opened.
            ida.WaitFor(FriendWindow + "theFriendRoot/friendmainwindow_friendmodel(Clone)/FriendName  \"" + jonName + "\"\n");
            ida.Click(FriendWindow + "OnClickOpenMenuBtn");
            // The button is picked by its clone suffix #5, not by a label, so the step depends on
            // the menu's order.
            ida.Click(Players.Ui + "ui_interactioninfowindow(Clone)/m_uiTable/interactioninfo_button(Clone)#5/m_uiButton");
            ida.Click(FriendWindow + "OnClickClose");
            // The wait reads the server's invitations for jon, not his screen.
            jon.WaitFor(screen => m_players.Role("jon").UnionInvites.Count == 1, "the invitation");
            // OpenNewEvent waits for the invitation's row; the screen is kept for the president's
            // name.
            string invited = Players.OpenNewEvent(jon, List + "m_aInviteListTabel/unionlist_listmodel(Clone)/m_unionName  \"Guardians\"\n");
            jon.Click(List + "m_aAgreeInviteBtn");
            // The list closing is the sign jon joined.
            jon.WaitFor(screen => !screen.Contains(List), "the list closed on joining");

            Assert.Contains(List + "m_aUnionPresidentName  \"" + idaName + "\"\n", invited);
            Assert.Same(m_players.Role("ida").Union, m_players.Role("jon").Union);
            // Jon's role shares Ida's union object and keeps no invitation.
            Assert.Empty(m_players.Role("jon").UnionInvites);
        }
        [Fact]
        public void AUnionBadgeIsPutOnInAHoleTakenOffAndSoldForItsCouponsAndASaleOfNoneGivesTheCodesNotice()
        {
            const string Badges = Players.Ui + "ui_unionhuizhang_mainwindow(Clone)/";
            const string Hole = Badges + "Hook0/huizhangwindow_lefttrans(Clone)/";
            const string Inset = Players.Ui + "ui_xunzhang_insetwindow(Clone)/";
            const string Bag = Players.Ui + "ui_xunzhang_decomposewindow(Clone)/";
            PlayerRun gil = UnionFundsTests.Chairman(m_players, "gil", "Wardens");
            // AddCoin(8, 50) gives the 50 that the chest's cost label then shows.
            m_players.Server.SessionOf("gil").AddCoin(8, 50);
            // The union war's record opens the badges; the chest's badge goes into a hole, out, and is sold.
            Players.OpenFunction(gil, 79000327, Players.Ui + "ui_unionbattlefieldbattlewindow(Clone)/m_objBattleRecord\n");
            gil.Click(Players.Ui + "ui_unionbattlefieldbattlewindow(Clone)/m_objBattleRecord");
            // The cost label wraps 50 in color markup.
            gil.WaitFor(Badges + "mChestUI/mCostNum  \"[FFFFFFFF]50[-]\"\n");
            gil.Click(Badges + "mChestUI/mOpenBtn");
            // The reward popup's left button is pressed after the chest opens.
            gil.Click(Players.Ui + "ui_rewarded_popupwindow(Clone)/m_uiLeftBtn/uiBtnClick");
            gil.Click(Hole + "mClickAddObj");
            gil.WaitFor(Inset + "Down/mHaveRoot/mMedalName  \"Bronze union badge\"\n");
            gil.Click(Inset + "mPutonBtn");
            gil.WaitFor(Hole + "mShowRoot\n");
            // Checked mid-test, while the badge is in hole 0.
            Assert.Equal(54400002, m_players.Role("gil").UnionMedalHoles[0]);
            gil.Click(Hole + "mClickObj");
            gil.Click(Inset + "mPutOffBtn");
            gil.WaitFor(Hole + "mAddRoot\n");
            gil.Click(Badges + "mChestUI/mBagBtn");
            // Selling before any pick gives the code's notice.
            gil.Click(Bag + "mSellBtn");
            gil.WaitFor(Players.Notice + "  \"Choose the medals to sell.\"\n");
            // The first rank toggle picks the badges to sell.
            gil.Click(Bag + "mRankToggle0");
            gil.Click(Bag + "mSellBtn");
            // The bag's list emptying is the sign the badge was sold.
            gil.WaitFor(screen => !screen.Contains(Bag + "mListControl/xunzhangwindow_itemmodel(Clone)\n"), "the badge sold");

            RoleState role = m_players.Role("gil");
            Assert.Empty(role.UnionMedals);
            Assert.Empty(role.UnionMedalHoles);
            // After the sale no badge or hole is left and coin 1074 stands at 20.
            Assert.Equal(20, role.Coin(1074));
        }

        [Fact]
        public void TheOpenInvasionsEnterTakesTheMemberToDefendItsTerritoryWhereItsGuardSkillCostsSilverAndCoolsDown()
        {
            const string Invasion = Players.Ui + "ui_unionintrusion_mainwindow(Clone)/";
            const string Fight = Players.Ui + "ui_unionintrusion_mainfightwindow(Clone)/";
            PlayerRun ivy = UnionFundsTests.Chairman(m_players, "ivy", "Bastion");
            // The console's "open invade": the invasion is enterable now (666), as in its hours.
            m_players.Server.Open("invade");
            // The wait is for the role's union as the defending label.
            Players.OpenFunction(ivy, 79000329, Invasion + "m_uiDefendLabel  \"Bastion\"\n");
            ivy.Click(Invasion + "m_aEnterBtnObj");
            // The fight screen is kept for its scene name and the skill's first price of 1000.
            string fight = ivy.WaitFor(Fight + "thePersonAddValue  \"Ready\"\n");
            ivy.Click(Players.Ui + "ui_unionintrusion_rulewindow(Clone)/m_objCloseBtn");
            // Silver is read before the skill, for the final check of 1000 taken.
            int silver = m_players.Role("ivy").Coin(2);
            ivy.Click(Fight + "have_Encourage");
            // Used: the next use's price, and the cooldown.
            ivy.WaitFor(screen => screen.Contains(Fight + "theCostValue  \"2000\"\n") && screen.Contains(Fight + "thePersonAddValue  \"Ready again in 00:"), "the skill cooling down");
            // The exit window's leave takes the member back to town.
            ivy.Click(Players.Ui + "ui_unionleabebutton(Clone)/m_objExitRoot");
            // The leave is confirmed in the common ask window.
            ivy.Click(Ask + "m_objRightBtn");
            ivy.WaitFor(screen => !screen.Contains(Fight), "the fight left");

            Assert.Contains("m_aSceneName  \"Union territory\"\n", fight);
            Assert.Contains(Fight + "theCostValue  \"1000\"\n", fight);
            // One use, paid at the first price of 1000.
            Assert.Equal(silver - 1000, m_players.Role("ivy").Coin(2));
            Assert.Equal(1, m_players.Role("ivy").Union.InvadeGuardUses);
        }

        [Fact]
        public void TheBossFightsBestUnionIsInvadedByTheOtherWhoseInvaderTakesItsBoss()
        {
            const string Lobby = Players.Ui + "ui_unionintrusion_bossmainwindow(Clone)/";
            const string BossFight = Players.Ui + "ui_unionintrusion_bossmainfightwindow(Clone)/";
            const string Settlement = Players.Ui + "ui_unionintrusion_bosssettlementwindow(Clone)/";
            const string Match = Players.Ui + "ui_unionintrusion_unionstatewindow(Clone)/";
            const string Invasion = Players.Ui + "ui_unionintrusion_mainwindow(Clone)/";
            const string Fight = Players.Ui + "ui_unionintrusion_mainfightwindow(Clone)/";
            const string Result = Players.Ui + "ui_unionintrusion_settlementwindow(Clone)/";
            PlayerRun cro = UnionFundsTests.Chairman(m_players, "cro", "Crowns");
            PlayerRun rai = UnionFundsTests.Chairman(m_players, "rai", "Raiders");
            RoleState raider = m_players.Role("rai");
            // Silver is read before any skill, for the total checked at the end.
            int silver = raider.Coin(2);
            // The console's "open invadeboss": the day's invasion is over, and each union, beaten by none, goes to its boss
            // fight's world (1432 -> 1433, 93, 1434).
            m_players.Server.Open("invadeboss");
            // Each chairman's lobby shows 0/1 before joining, then its boss fight opens.
            foreach (PlayerRun chairman in new[] { cro, rai })
            {
                Players.OpenFunction(chairman, 79000330, Lobby + "m_uiUnionInfoTable/unionintrusionbossmain_listmodel(Clone)/m_uiJoinMemberCountLabel  \"0/1\"\n");
                chairman.Click(Lobby + "m_objBtnYes");
                chairman.WaitFor(BossFight + "m_uiBossName  \"Sealed Beast\"\n");
            }
            // Its skill for boss_skill_cost's first price in silver (1435 -> 1436); the Crowns' chairman does all the damage.
            rai.Click(BossFight + "m_uiBtnBossInspire");
            rai.WaitFor(BossFight + "m_uiInspireUpDetails  \"Boost: +10%\"\n");
            AdventureBossTests.Kill(cro, m_players.Role("cro"), GameSession.ContestBossSprite);
            // Its fall ranks the unions (1439): the Crowns are invaded by the Raiders, which the match shows in town.
            string settled = rai.WaitFor(Settlement + "m_uiMvpUnionName  \"Crowns\"\n");
            rai.Click(Settlement + "m_ObjExitBtn");
            string match = rai.WaitFor(Match + "m_uiDefendLabel  \"Crowns\"\n");
            rai.Click(Match + "m_uiCloseBtn");
            // Both windows are closed on the Crowns chairman's client as well before the next
            // invasion.
            cro.Click(Settlement + "m_ObjExitBtn");
            cro.Click(Match + "m_uiCloseBtn");
            // The next invasion: the Raiders' chairman invades the Crowns' territory, where its boss stands for the invaders.
            m_players.Server.Open("invade");
            // The screen is kept for its defending and invading labels.
            string invading = Players.OpenFunction(rai, 79000329, Invasion + "m_uiSideLabel  \"Invading union\"\n");
            rai.Click(Invasion + "m_aEnterBtnObj");
            rai.WaitFor(Fight + "m_uiInspireName  \"Rally the invaders\"\n");
            rai.Click(Players.Ui + "ui_unionintrusion_rulewindow(Clone)/m_objCloseBtn");
            Players.OpenFunction(cro, 79000329, Invasion + "m_uiSideLabel  \"Defending union\"\n");
            cro.Click(Invasion + "m_aEnterBtnObj");
            // The defender's screen shows the guardian's name before the skills are used.
            cro.WaitFor(Fight + "theMonsterName  \"Sanctuary Guardian\"\n");
            // The defender's guard skill (1424 -> 1425) and the invader's skill twice, for attack_skill_cost's first two prices
            // (1421 -> 1422); a hit takes the boss's hit points, which the defender sees (1428, 1419): RoleHit 30 with 20% less
            // 10% for the guard, 33 of its 50.
            cro.Click(Fight + "have_Encourage");
            cro.WaitFor(Fight + "thePersonAddValue  \"Ready again in 00:");
            rai.Click(Fight + "have_Encourage");
            rai.WaitFor(Fight + "thePersonAddValue  \"Boost: +10%\"\n");
            rai.Click(Fight + "have_Encourage");
            rai.WaitFor(Fight + "thePersonAddValue  \"Boost: +20%\"\n");
            rai.Click(Players.Ui + "ui_mainwindow(Clone)/ChangeAim");
            rai.Click(Players.Ui + "ui_mainskillwindow(Clone)/Skill1/aBtn");
            // Worked example: 30 × (1 + 0.2 − 0.1) = 33 of the boss's 50, leaving 17 of 50, which
            // is 34%; the defender's screen is kept for the supplies table.
            string hit = cro.WaitFor(Fight + "theMonsterBloodNum  \"34%\"\n");
            AdventureBossTests.Kill(rai, raider, GameSession.InvadeBossSprite);
            // Its fall ends the invasion for both (1420): the result, a win for the invader and a loss for the defender,
            // then the settlement with the invader as the best.
            rai.WaitFor(Players.Ui + "ui_unionintrusion_clearingwindow(Clone)/m_aWinObj\n");
            cro.WaitFor(Players.Ui + "ui_unionintrusion_clearingwindow(Clone)/m_aFailObj\n");
            // Each side's result screen is kept: the invader's for the best union, the defender's
            // for the best role.
            string won = rai.WaitFor(Result + "m_uiResultLabel  \"Your union took 100% of the defenders' supplies.\"\n");
            string lost = cro.WaitFor(Result + "m_uiResultLabel  \"Your union lost 100% of its supplies.\"\n");

            Assert.Contains(Settlement + "m_uiListControl/unionintrusionbosssettlement_listmodel(Clone)/unionName  \"Crowns\"\n", settled);
            Assert.Contains(Match + "m_ltUiAttackLabels0  \"Raiders\"\n", match);
            Assert.Contains(Invasion + "m_uiDefendLabel  \"Crowns\"\n", invading);
            Assert.Contains(Invasion + "m_ltUiAttackLabels0  \"Raiders\"\n", invading);
            Assert.Contains(Fight + "m_uiUnionRankTable/mainfightwindow_suppliesmodel(Clone)/unionName  \"Raiders\"\n", hit);
            Assert.Contains(Result + "m_uiMvpUnionName  \"Raiders\"\n", won);
            Assert.Contains(Result + "m_uiMvpName  \"" + raider.Info.roleName + "\"\n", lost);
            // All three of the Raiders chairman's skill uses, one in the boss fight and two in the
            // invasion, come to 4000 silver.
            Assert.Equal(silver - 4000, raider.Coin(2));
        }
    }
}
