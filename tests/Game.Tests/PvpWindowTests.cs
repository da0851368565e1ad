/*
 * Drives one in-world role through each fighting window it opens from the function menu, clicking
 * paths and waiting on the screen text, then checking both that text and the server's role state.
 * The screen is read as lines of a path, two spaces and a quoted label, or a path alone; most
 * matches end in a newline so a longer path or label can't match by prefix. The Players fixture is
 * shared by every test in the class, so its server and roles persist between them.
 * Players.OpenFunction takes a function id and an expected line, and its returned screen is
 * asserted on afterwards.
 */
using Xunit;

namespace Game.Tests
{
    // The fighting windows one role at a time, played from the world's function menu: sports,
    // the 3v3 ladder's matching, the camp, the battle shop and the cross-server battle.
    public class PvpWindowTests : IClassFixture<Players>
    {
        /// <summary>
        /// Each window path ends in a slash so a child name appends directly, and DoesNotContain on
        /// the bare path is true only when no line under that window is left.
        /// </summary>
        public const string Sports = Players.Ui + "ui_rank_selectmodewindow(Clone)/";
        public const string SoloWar = Players.Ui + "ui_1v1_arenawindow(Clone)/";
        public const string Ladder = Players.Ui + "ui_rank_3v3arenawindow(Clone)/";
        public const string Searching = Players.Ui + "ui_rank_gamesearchwindow(Clone)/";
        public const string Ask = Players.Ui + "ui_commontooltipwindow(Clone)/";
        const string Camp = Players.Ui + "ui_selectcampwindow(Clone)/";
        const string Shop = Players.Ui + "ui_unionbattlefieldshopwindow(Clone)/";
        const string Cross = Players.Ui + "ui_servicebattlemainwindow(Clone)/";

        /// <summary>
        /// xUnit makes one Players for the class and hands it to every test's instance, so Role
        /// reads server state left by earlier tests as well.
        /// </summary>
        readonly Players m_players;

        /// <summary>A notice's line, on whichever UI root's camera it shows (the high one while a window is over the world).</summary>
        public static string Notice(string text)
        {
            // The path starts at the window with no root, so Contains matches it as the tail of a
            // line under either UI root.
            return "/ui_commonnoticewindow(Clone)/m_trsFAreaParent/commonnoticewindow_barea_itemtips(Clone)/m_ulableTxt  \"" + text + "\"\n";
        }

        public PvpWindowTests(Players players)
        {
            m_players = players;
        }

        [Fact]
        public void SportsListsItsModesAndAModeOpensItsWindow()
        {
            PlayerRun alice = m_players.InWorld("alice");
            string sports = Players.OpenFunction(alice, 79003101, Sports + "Button_Corpse/uiOpenText  \"Solo war\"\n");
            alice.Click(Sports + "Button_Corpse");
            // Waiting for the battle count as well as the button keeps the snapshot from being
            // taken before the record panel has filled.
            string solo = alice.WaitFor(screen => screen.Contains(SoloWar + "m_btn_Fightlab  \"Start matching\"\n") && screen.Contains(SoloWar + "m_uiMyRolePanel/m_lab_WarCount  \"Battles: 0\"\n"), "the solo war's record");
            alice.Click(SoloWar + "m_objReturn");
            alice.WaitFor(screen => !screen.Contains(SoloWar), "the solo war closed");

            Assert.Contains(Sports + "Btn_LadderMatch/uiOpenText  \"Ladder 5v5\"\n", sports);
            Assert.Contains(Sports + "Btn_5v5Match/uiOpenText  \"Camp battle\"\n", sports);
            // A mode button opens its window and the sports window closes.
            Assert.DoesNotContain(Sports, solo);
            Assert.Contains(SoloWar + "m_uiMyRolePanel/m_lab_WarCount  \"Battles: 0\"\n", solo);
        }

        [Fact]
        public void TheLadderShowsTheSeasonMatchesAndAMatchWhileMatchingGivesTheNotice()
        {
            PlayerRun alice = m_players.InWorld("alice");
            string ladder = Players.OpenFunction(alice, 79003102, Ladder + "m_uiAwardNum  \"10/10\"\n");
            alice.Click(Ladder + "m_uiBtnSingleMatching");
            string searching = alice.WaitFor(Searching + "m_aMatchingTargetLabel  \"Matching for Ladder 3v3...\"\n");
            // Reopening the ladder while the search is live is what makes the second matching
            // click hit the already-matching check.
            Players.OpenFunction(alice, 79003102, Ladder + "m_uiBtnSingleMatching\n");
            alice.Click(Ladder + "m_uiBtnSingleMatching");
            string again = alice.WaitFor(Notice("You are matching already."));
            // The ladder is closed first, then the search cancelled; the wait needs both windows
            // gone.
            alice.Click(Ladder + "m_objColseCollider");
            alice.Click(Searching + "m_aCancelMatchingBtn");
            alice.WaitFor(screen => !screen.Contains(Searching) && !screen.Contains(Ladder), "the matching cancelled");

            Assert.Contains(Ladder + "uiLadderRankingScore  \"0/100\"\n", ladder);
            Assert.DoesNotContain(Ladder, searching);
            Assert.Contains(Searching, again);
            // Beyond the closed windows, the server's arena must no longer hold the role as
            // waiting, so the cancel reached the server.
            Assert.False(m_players.Server.Arena.IsWaiting(1, m_players.Role("alice")));
        }

        [Fact]
        public void TheLaddersSeasonRewardsGiveTheReachedGradesRewardOnceAndNoneAboveIt()
        {
            const string Grade = Players.Ui + "ui_rank_seasoninfowindow(Clone)/m_uiLadderSeasonAwardPanel0/m_uiListControl/stageawardlist_model(Clone)";
            PlayerRun gil = m_players.InWorld("gil");
            Players.OpenFunction(gil, 79003103, Ladder + "m_uiAwardNum  \"10/10\"\n");
            gil.Click(Ladder + "m_uiBtnAwardDetails");
            // Waiting for the second row's name ensures both rows are listed before the buttons
            // are counted.
            string rewards = gil.WaitFor(Grade + "/m_uilevelname  \"Bronze II\"\n");
            // The role's grade, the first, gives its reward (award_grading) once; the second, above it, offers none.
            gil.Click(Players.RowOf(rewards, Grade, "/m_uilevelname  \"Bronze I\"") + "/m_uiBtnGet");
            // The taken row shows its already-got mark in place of the get button.
            string taken = gil.WaitFor(Grade + "/m_uiAlreadyGet\n");

            // Split on a line that occurs once gives two parts, so a length of 2 means exactly one
            // row has a get button and, below, exactly one has the not-got mark.
            Assert.Equal(2, rewards.Split(Grade + "/m_uiBtnGet\n").Length);
            Assert.Equal(2, rewards.Split(Grade + "/m_uiUnGet\n").Length);
            // After taking, no row offers a get button, and the grade above still shows not-got.
            Assert.DoesNotContain(Grade + "/m_uiBtnGet\n", taken);
            Assert.Contains(Grade + "/m_uiUnGet\n", taken);
            // The server records only the first grade as taken, and the reward lands in the role's
            // strengthen stones.
            Assert.Equal(new[] { 1 }, m_players.Role("gil").LadderRewards);
            Assert.Equal(7, m_players.Role("gil").Count(GameServer.RoleState.StrengthenStone));
        }

        [Fact]
        public void ARoleOfNoCampJoinsOneAndPickingItAgainGivesTheNotice()
        {
            PlayerRun alice = m_players.InWorld("alice");
            string camp = Players.OpenFunction(alice, 79003110, Camp + "theShowMsg  \"Camps can be changed from level 30.\"\n");
            alice.Click(Camp + "m_uiSouthToggle");
            alice.Type("frames 60\n");
            alice.Click(Camp + "m_uiButtonSelectCampS");
            // A successful move closes the camp window, which the assertion on the notice's screen
            // checks.
            string joined = alice.WaitFor(Notice("You have moved to the South camp. A lost camp battle sets back its activities."));
            // The window is opened again on the toggle alone, since the level line already seen
            // isn't needed for this second pick.
            Players.OpenFunction(alice, 79003110, Camp + "m_uiSouthToggle\n");
            alice.Click(Camp + "m_uiSouthToggle");
            string again = alice.WaitFor(Notice("You are already in this camp."));
            alice.Click(Camp + "OnClickClose");
            alice.WaitFor(screen => !screen.Contains(Camp), "the camp window closed");

            Assert.Contains(Camp + "m_uiNorthToggle", camp);
            Assert.DoesNotContain(Camp, joined);
            // Choosing South leaves the role's camp at 1 on the server.
            Assert.Equal(1, m_players.Role("alice").Info.camp);
            Assert.Contains(Camp, again);
        }

        [Fact]
        public void TheBattleShopSellsForWarMeritsAndTooManyGiveTheNotice()
        {
            PlayerRun alice = m_players.InWorld("alice");
            // Merits are read from the server first, and the shop's currency label must show that
            // same figure.
            int merits = m_players.Role("alice").Coin(35);
            const string Count = Shop + "m_uiShopItemDetialPanel/m_aValueSetter/m_aInputNum ";
            Players.OpenFunction(alice, 79003109, Shop + "m_uiCurrencyPanel/m_uiCurrencyNum  \"" + merits + "\"\n");
            string shop = alice.WaitFor(Shop + "m_uiShopItemDetialPanel/m_uiLabelName  \"[c][24ff71]Travel Scroll[-][/c]\"\n");
            // More Travel Scrolls than the merits pay for: the code's notice, nothing sent.
            alice.Type("type " + Count + (merits / 50 + 1) + "\n");
            alice.Click(Shop + "m_uiShopItemDetialPanel/m_BtnBuy");
            string tooMany = alice.WaitFor(Notice("Not enough War merit."));
            // One scroll at 50 goes through to the confirm prompt.
            alice.Type("type " + Count + "1\n");
            alice.Click(Shop + "m_uiShopItemDetialPanel/m_BtnBuy");
            alice.WaitFor(Ask + "m_UILabelMsgContent  \"Buy 1 for 50 War merit?\"\n");
            alice.Click(Ask + "m_objRightBtn");
            // The merits' figure comes before the scroll is in the server's bag.
            alice.WaitFor(screen => screen.Contains(Shop + "m_uiCurrencyPanel/m_uiCurrencyNum  \"" + (merits - 50) + "\"\n") && m_players.Role("alice").Items.ContainsKey(30100002), "the scroll bought");
            alice.Click(Shop + "m_objClose");
            alice.WaitFor(screen => !screen.Contains(Shop), "the shop closed");

            Assert.Contains(Shop + "m_uiTitleLabel  \"Battle shop\"\n", shop);
            Assert.Contains("/goldshoppage_itemselectmodel(Clone)/m_uiLabelName  \"Healing Potion\"\n", shop);
            // The refused buy shows no confirm prompt.
            Assert.DoesNotContain(Ask, tooMany);
            // The server's merits drop by exactly the one scroll's price.
            Assert.Equal(merits - 50, m_players.Role("alice").Coin(35));
            Assert.True(m_players.Role("alice").Items.ContainsKey(30100002));
        }

        [Fact]
        public void TheCrossServerBattleListsItsBossesEntersItsMapAndAMissingCostGivesTheNotice()
        {
            PlayerRun alice = m_players.InWorld("alice");
            string cross = Players.OpenFunction(alice, 79003108, Cross + "m_uiLayerRewardCountLabel  \"Layer 1: 3 rewarded fights left\"\n");
            // Adding rewarded fights costs a Travel Scroll this role lacks, so only the notice
            // follows and the window stays.
            alice.Click(Cross + "m_uiAddRewardNumButton");
            string mistake = alice.WaitFor(Notice("Not enough Travel Scroll."));
            // The log of the goods got there: none.
            alice.Click(Cross + "m_uiRecordButton");
            alice.WaitFor(Players.Ui + "ui_servicebattlelogwindow(Clone)/m_objNoPanel\n");
            alice.Click(Players.Ui + "ui_servicebattlelogwindow(Clone)/m_objClose");
            // Entering needs the prompt's left button here; leaving the map below uses the right
            // one.
            alice.Click(Cross + "m_uiGoToButton");
            alice.Click(Ask + "m_objLeftBtn");
            // The map line and the exit button together mark the battle's map as loaded.
            string inside = alice.WaitFor(screen => screen.Contains("\nMapConfig2104\n") && screen.Contains(Players.Ui + "ui_unionleabebutton(Clone)/m_objExitRoot\n"), "the cross-server battle's map");
            alice.Click(Players.Ui + "ui_unionleabebutton(Clone)/m_objExitRoot");
            alice.Click(Ask + "m_objRightBtn");
            // Back means the world map line and the role standing in it again.
            alice.WaitFor(screen => screen.Contains("\nMapConfig1001\n") && Players.IsInWorld(screen, m_players.Role("alice").Info.roleId), "back in the world");

            Assert.Contains(Cross + "m_uiBossName  \"Field Wolf\"\n", cross);
            Assert.Contains(Cross, mistake);
            // Inside the battle's map the boss list window is open.
            Assert.Contains(Players.Ui + "ui_servicebattlebosslistwindow(Clone)\n", inside);
        }
    }
}
