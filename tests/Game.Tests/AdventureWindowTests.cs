/*
 * Drives player processes through the world's adventure windows and checks both the printed screen
 * and the server's role state. Each test brings its own roles into the world through the Players
 * fixture and opens a window with Players.OpenFunction. It then clicks paths of the printed UI
 * tree and waits with WaitFor, either for an exact line or for a predicate that may itself click
 * or type between screens. Screens captured along the way are kept in locals and asserted at the
 * end, so each wait must pass before the next step can. Server calls such as GiveItem, AddExp and
 * RaidersHunt.LineTime change state under the running clients.
 */
using System;
using GameServer;
using Xunit;

namespace Game.Tests
{
    // The adventure windows that fight no boss, played from the world (Players: Player processes against one stand-in
    // server): the demon tower, the offline hang-up and its reward, the questions and answers, the treasure hunt and the
    // expedition, the trials and the new trials.
    public class AdventureWindowTests : IClassFixture<Players>
    {
        /// <summary>
        /// xUnit builds one Players for the whole class, so the server, its hunt lines and its
        /// ladder persist from test to test. Every test uses role names of its own, so no two tests
        /// drive the same role.
        /// </summary>
        readonly Players m_players;

        public AdventureWindowTests(Players players)
        {
            m_players = players;
        }

        [Fact]
        public void DemonTowerFloorIsEnteredInPeaceOrToFightWhereAFallenRoleIsAKillAndAFloorFarAboveTheRoleGivesTheWarning()
        {
            // A screen line is a UI path, then two spaces and a quoted label, ending in "\n". A
            // path followed directly by "\n" matches an element that has no label.
            const string Tower = Players.Ui + "ui_demontowerwindow(Clone)";
            // "#2" after this path selects a later copy of the repeated floor item; the bare path
            // means the first copy.
            const string Floor = Tower + "/renlabexListControl/demontowerwindow_floormodel(Clone)";
            const string Confirm = Players.Ui + "ui_demontowerenterconfirmwindow(Clone)";
            PlayerRun dem = m_players.InWorld("dem");
            RoleState role = m_players.Role("dem");

            // The first floor's name is awaited before any click, so the list has arrived. The
            // returned screen is kept for the level check at the end.
            string floors = Players.OpenFunction(dem, 79003004, Floor + "/floorName  \"Demon Tower, first floor\"\n");
            // The floor far above the role is tried first: the peace entrance only brings the
            // warning tooltip, and the role stays on map 1001.
            dem.Click(Floor + "#2/OnCliekEnter");
            dem.Click(Confirm + "/m_btnPeaceEntrance");
            dem.WaitFor(Players.Ui + "ui_commontooltipwindow(Clone)/m_UILabelMsgContent  \"The monsters of this floor are far above your level.\"\n");
            Assert.Equal(1001, role.MapId);
            dem.Click(Floor + "/OnCliekEnter");
            dem.Click(Confirm + "/m_btnPeaceEntrance");
            // The scene name alone would pass before the server moves the role, so the predicate
            // also requires role.MapId to read 3003.
            dem.WaitFor(screen => screen.Contains(Players.Ui + "ui_littlemapwindow(Clone)/m_aSceneName  \"Demon Tower, first floor\"\n") && role.MapId == 3003, "the peace floor");
            // The fight entrance: its world (3031), where the tower's activity is open and the left list shows the kill list
            // (1139 -> 1140); a role without a union is told it fights alone.
            PlayerRun dek = m_players.InWorld("dek");
            RoleState rival = m_players.Role("dek");
            // Only dem's pass through the loop fills open. The tower window is reopened on the
            // peace floor, where the notice is shown.
            string open = null;
            // Each pass reopens the window and takes the first floor's fight entrance. dek goes
            // before dem, and dem leaves the peace floor through the same window.
            foreach (PlayerRun run in new[] { dek, dem })
            {
                Players.OpenFunction(run, 79003004, Floor + "/floorName  \"Demon Tower, first floor\"\n");
                if (run == dem)
                {
                    // On the peace floor the tower's activity is open (666) until it closes (1142): the window says so.
                    open = dem.WaitFor(Tower + "/notice2  \"Enter a floor before it closes.\"\n");
                }
                run.Click(Floor + "/OnCliekEnter");
                run.Click(Confirm + "/m_btnKillEntrance");
                run.WaitFor(Players.Notice + "  \"Without a union you fight alone on this floor.\"\n");
            }
            // The prefix ends in '/', so the rank panel's child names append to it directly.
            const string Kills = Players.Ui + "ui_mainleftlistwindow(Clone)/subPanelHook/mainleftlistwindow_demontower(Clone)/";
            // The wait needs dem's own name in the rank panel and both roles on map 3031, so
            // casting starts only when both are on the fight floor.
            dem.WaitFor(screen => screen.Contains(Kills + "myRankInfo/myName  \"" + role.Info.roleName + "\"\n") && role.MapId == 3031 && rival.MapId == 3031, "both on the fight floor");
            // The role's casts fell the other (30 of its 100 hit points each): a kill, which ranks it first.
            dem.WaitFor(screen =>
            {
                if (rival.Hp > 0)
                {
                    dem.Type("click " + Players.Ui + "ui_mainskillwindow(Clone)/Skill1/aBtn\nframes 30\n");
                }
                return rival.Hp == 0;
            }, "the rival's fall");
            // The kill count reads 1 only after the server counted the fall. That screen is then
            // searched for the role's row at rank 1.
            string list = dem.WaitFor(Kills + "myRankInfo/mykNumber  \"1\"\n");
            Assert.Contains(Kills + "rankList/mainleftlistwindow_demontower_listmodle(Clone)/myName  \"" + role.Info.roleName + "\"\n", list);
            Assert.Contains(Kills + "rankList/mainleftlistwindow_demontower_listmodle(Clone)/myRank  \"1\"\n", list);

            // The closing asserts use screens kept earlier: floors from the first opening, and
            // open from dem's pass on the peace floor.
            Assert.Contains(Floor + "/levelTxt  \"Level 1\"\n", floors);
            Assert.Contains(Tower + "/notice  \"The tower is open; it closes in\"\n", open);
            // While the tower is open, its timer must show time left, not 00:00:00.
            Assert.DoesNotContain(Tower + "/TimerTxt/label  \"00:00:00\"\n", open);
            // Only the killer's count rises; the fallen rival stays at 0.
            Assert.Equal(1, role.DemonTowerKills);
            Assert.Equal(0, rival.DemonTowerKills);
        }

        [Fact]
        public void OfflineHangUpShowsItsTimeLeftAndSwitchesItsCardPurchaseAndACardAddsTime()
        {
            const string Window = Players.Ui + "ui_offlinewindow(Clone)";
            PlayerRun off = m_players.InWorld("off");
            RoleState role = m_players.Role("off");
            // A hang-up card in the bag (the client has it before the window's answer): the add button below lists it.
            m_players.Server.SessionOf("off").GiveItem(50800151, 1);

            // The time left starts at 20 h, and the card's two hours bring it to 22 h below (20 +
            // 2). The returned screen still has the purchase toggle off.
            string state = Players.OpenFunction(off, 79003006, Window + "/m_labelLeftTime  \"Hang-up time left: 20 h 0 min\"\n");
            off.Click(Window + "/m_toggleAutoBuy");
            // The toggle is checked on the screen and in role.HangUpAutoBuy, so the server has
            // taken the change before the card is used.
            off.WaitFor(screen => screen.Contains(Window + "/m_toggleAutoBuy  (on)\n") && role.HangUpAutoBuy, "the purchase on");
            // The card's use adds its para4's two hours.
            off.Click(Window + "/m_objAdd");
            off.WaitFor(Players.Ui + "ui_offlinecardwindow(Clone)/m_table/offlinecardwindow_iconlist(Clone)/m_LabelName  \"Hang-up card\"\n");
            off.Click(Players.Ui + "ui_offlinecardwindow(Clone)/m_objUse");
            off.WaitFor(Window + "/m_labelLeftTime  \"Hang-up time left: 22 h 0 min\"\n");

            // state was captured before the toggle, so it shows the cost of 10 with the toggle
            // still off.
            Assert.Contains(Window + "/m_labelCost  \"10\"\n", state);
            Assert.DoesNotContain(Window + "/m_toggleAutoBuy  (on)\n", state);
        }

        [Fact]
        public void QuestionIsAnsweredForItsScoreAndASecondAnswerToItIsIgnored()
        {
            const string Window = Players.Ui + "ui_event_answerwindow(Clone)";
            const string Option = Window + "/m_AnswerListTable/eventanswer_optionsmodel(Clone)";
            PlayerRun qui = m_players.InWorld("qui");
            RoleState role = m_players.Role("qui");

            // The first question's screen is kept; it shows question 1 of 2 and the option "Stone
            // Town".
            string first = Players.OpenFunction(qui, 79003010, Window + "/m_QuestionLabel  \"What is the name of the first town?\"\n");
            // Two options of the same question are clicked without a wait between them. The
            // asserts require a single step (QuizStep 1) and a score of 10, not two answers
            // counted.
            qui.Click(Option + "#2/m_AnswerQuestionBtn");
            qui.Click(Option + "/m_AnswerQuestionBtn");
            qui.WaitFor(Window + "/m_AddCoinLabel  \"+5\"\n");
            // The wait for 1/2 ends on the screen after the answer, which also carries the score
            // label.
            string next = qui.WaitFor(Window + "/m_CorrectNumLabel  \"1/2\"\n");

            Assert.Contains(Window + "/m_QuestionNumLabel  \"1/2\"\n", first);
            Assert.Contains(Option + "/m_AnswerDescription  \"Stone Town\"\n", first);
            Assert.Contains(Window + "/m_ScoreLabel  \"10\"\n", next);
            Assert.Equal(1, role.QuizStep);
            Assert.Equal(10, role.QuizScore);
        }

        [Fact]
        public void TreasureHuntLineOpensAtTwoSignUpsForTheirRolesToEnterItsFloorAndARoleNotSignedUpCannotEnter()
        {
            const string Floor = Players.Ui + "ui_treasure_floorwindow(Clone)";
            const string Window = Players.Ui + "ui_treasure_mainwindow(Clone)";
            PlayerRun hua = m_players.InWorld("hua");
            PlayerRun hub = m_players.InWorld("hub");
            PlayerRun huc = m_players.InWorld("huc");

            // open is taken before any sign-up, so it shows the sign-up countdown and the chance
            // button.
            string open = Players.OpenFunction(hua, 79003012, Window + "/m_uiChanceBtn\n");
            hua.Click(Window + "/m_uiChanceBtn");
            // After its sign-up, hua's screen must no longer show the chance button.
            string signed = hua.WaitFor(Window + "/m_uiTipsLabel  \"Signed up: you enter when a line opens.\"\n");
            Players.OpenFunction(hub, 79003012, Window + "/m_uiChanceBtn\n");
            hub.Click(Window + "/m_uiChanceBtn");
            // hub's sign-up is the second one. hua sees the line open as the closing countdown, a
            // prefix because the time changes.
            hua.WaitFor(Window + "/m_uiCountDownLabel  \"The line closes in ");
            // huc never signed up, so its enter button brings only the notice.
            Players.OpenFunction(huc, 79003012, Window + "/m_uiEnterBtn\n");
            huc.Click(Window + "/m_uiEnterBtn");
            huc.WaitFor(Players.Notice + "  \"You did not sign up for this line.\"\n");
            // A role signed up enters the line's first floor, where going up needs treasure, and leaves it.
            string floor = EnterHuntLine(hua);
            // At 0 treasure, going up is refused.
            hua.Click(Floor + "/m_uiTransferObj");
            hua.WaitFor(Players.Notice + "  \"You have too little treasure to go up.\"\n");
            // Leaving asks for confirmation. The wait ends only when the floor window is gone and
            // the server has the role back on map 1001.
            hua.Click(Players.Ui + "ui_unionleabebutton(Clone)/m_objExitRoot");
            hua.Click(Players.Ui + "ui_commontooltipwindow(Clone)/m_objRightBtn");
            hua.WaitFor(screen => !screen.Contains(Floor + "\n") && m_players.Role("hua").MapId == 1001, "back in the world");

            Assert.Contains(Window + "/m_uiCountDownLabel  \"Sign-up ends in ", open);
            Assert.DoesNotContain(Window + "/m_uiChanceBtn\n", signed);
            Assert.Contains(Floor + "/m_uiTimeDownLabel  \"Time left: ", floor);
        }

        [Fact]
        public void TreasureHuntGuardsTreasureTakesTheRoleUpAndTheLinesEndRanksAndRewardsItsRoles()
        {
            const string Floor = Players.Ui + "ui_treasure_floorwindow(Clone)";
            const string Window = Players.Ui + "ui_treasure_mainwindow(Clone)";
            const string Result = Players.Ui + "ui_treasure_settlementwindow(Clone)";
            // The hunt object belongs to the server shared by the class, so a line from the other
            // hunt test can still be running.
            RaidersHunt hunt = m_players.Server.RaidersHunt;
            // A line still open from the class's other test closes first (its time out), and this one runs half an hour.
            hunt.LineTime = System.TimeSpan.Zero;
            hunt.State(0, out int _);
            hunt.LineTime = System.TimeSpan.FromMinutes(30);
            try
            {
                PlayerRun hud = m_players.InWorld("hud");
                PlayerRun hue = m_players.InWorld("hue");
                RoleState role = m_players.Role("hud");
                // The potion count before the hunt, for the +2 reward checked at the end.
                int potions = role.Count(30100001);
                foreach (PlayerRun player in new[] { hud, hue })
                {
                    Players.OpenFunction(player, 79003012, Window + "/m_uiChanceBtn\n");
                    player.Click(Window + "/m_uiChanceBtn");
                    // The second sign-up opens the line at once, whose count may take the notice's place before a screen shows it.
                    player.WaitFor(screen => screen.Contains(Window + "/m_uiTipsLabel  \"Signed up: you enter when a line opens.\"\n")
                        || screen.Contains(Window + "/m_uiCountDownLabel  \"The line closes in "), "signed up");
                }
                // Both roles signed up, so the line is open; hud enters at 0 treasure.
                EnterHuntLine(hud);
                // The floor's guard holds its treasure, which takes the role up.
                AdventureBossTests.Kill(hud, role, GameSession.HuntGuardSprite);
                hud.WaitFor(Floor + "/m_uiTreasureCountLabel  \"Treasure: " + GameSession.GuardTreasure + "\"\n");
                // With the guard's treasure held, the transfer asks for confirmation instead of
                // refusing; confirming it moves the role to the second floor.
                hud.Click(Floor + "/m_uiTransferObj");
                hud.Click(Players.Ui + "ui_commontooltipwindow(Clone)/m_objRightBtn");
                string up = hud.WaitFor(Floor + "/m_uiFloorLabel  \"The hunt's second floor\"\n");
                // The line closes now (its time is out), and the role in the floors gets its rank and its reward.
                hunt.LineTime = System.TimeSpan.Zero;
                string result = hud.WaitFor(Result + "/m_uiSelfRank/m_uiTreasureCountLabel  \"" + GameSession.GuardTreasure + "\"\n");

                // On the second floor the transfer button offers going down.
                Assert.Contains(Floor + "/m_uiTransferLabel  \"Go down\"\n", up);
                Assert.Contains(Result + "/m_uiPlayerNameLabel  \"" + role.Info.roleName + "\"\n", result);
                // The reward is two more of item 30100001 than the role held before the hunt.
                Assert.Equal(potions + 2, role.Count(30100001));
            }
            finally
            {
                // This runs even if a wait or assert fails, so any later hunt in the class starts
                // with a 30-minute line.
                hunt.LineTime = System.TimeSpan.FromMinutes(30);
            }
        }

        /// <summary>The role signed up enters the open line by the window's enter button (once the window shows it); gives the
        /// hunt's first floor.</summary>
        static string EnterHuntLine(PlayerRun player)
        {
            const string Enter = Players.Ui + "ui_treasure_mainwindow(Clone)/m_uiEnterBtn";
            // The predicate runs on each screen. pressed limits the enter click to the first
            // screen that shows the button, even if later screens still show it.
            bool pressed = false;
            return player.WaitFor(screen =>
            {
                if (!pressed && screen.Contains(Enter + "\n"))
                {
                    player.Click(Enter);
                    pressed = true;
                }
                // The wait ends on the first floor's "Treasure: 0" label, so this helper only fits
                // a role that enters holding no treasure.
                return screen.Contains(Players.Ui + "ui_treasure_floorwindow(Clone)/m_uiTreasureCountLabel  \"Treasure: 0\"\n");
            }, "the hunt's first floor");
        }

        [Fact]
        public void ExpeditionChallengeOfAnotherRoleIsWonAndNoneLeftGivesTheNotice()
        {
            const string Window = Players.Ui + "ui_ghost_mainwindow(Clone)";
            const string High = "UI Root 2dUI High/2dUI High Camera/";
            const string Cell = Players.Ui + "ui_backpack_mainwindow(Clone)/m_aListControl/backpackwindow_itemmodel(Clone)";
            // exb only has to be in the world as another role on the ladder; its run is not kept.
            m_players.InWorld("exb");
            PlayerRun exa = m_players.InWorld("exa");
            // A quick challenge is won by the stronger; the roles' powers differ by their swords' rolls (575 to 625): the
            // role puts on its robe (Max HP 50 and an attack of 5 to 15: 650 or more) to lead them.
            exa.Click(Players.Ui + "ui_mainwindow(Clone)/OnClickHead");
            // The head opens the role window; the first bag cell is selected to show its item's
            // tips.
            exa.Click(Cell + "/OnSelected");
            // The robe's tips span several screen lines, so line breaks are removed before the
            // name is searched for.
            exa.WaitFor(screen => screen.Replace("\n", "").Contains("]Cloth robe[-][/c]\""), "the robe's tips");
            // The second button of the tips puts the robe on; the next wait checks the result by
            // the role's power.
            exa.Click(High + "ui_comparewindow(Clone)/trsTips/ui_commonitemtipswindow(Clone)/m_uiTableMidRightBtnGroup/itemtips_detail_buttonmodel(Clone)#2/m_uiClickToggle");
            // 650 is above the highest sword roll of 625, so with the robe the role leads any
            // other role that has only its sword.
            exa.WaitFor(screen => m_players.Role("exa").Info.battlePower >= 650, "the robe's power");
            exa.Click(Players.Ui + "ui_commonbigbgwindow(Clone)/m_uiCloseBtn");
            // The role window must be gone before the ladder is opened, so later clicks do not
            // land on it.
            exa.WaitFor(screen => !screen.Contains(Players.Ui + "ui_commonbigbgwindow(Clone)/m_uiCloseBtn\n"), "the role window closed");

            // The ladder is opened with one challenge left (1/1).
            string ladder = Players.OpenFunction(exa, 79003009, Window + "/m_uiFightNum  \"1/1\"\n");
            // The ladder's cards are the server's roles by power: the first that is not the role's own is challenged.
            string own = Window + "/Card0/m_uiName  \"" + m_players.Role("exa").Info.roleName + "\"\n";
            // If the first card is the role's own, the second card is challenged; otherwise the
            // first. Both quick starts below use the same card.
            string card = ladder.Contains(own) ? "/Card1" : "/Card0";
            exa.Click(Window + card + "/m_objQuickStart");
            exa.WaitFor(High + "ui_dragonvein_clearingwindow(Clone)\n");
            // The result window, then the count dropping to 0/1, show that the challenge was
            // spent.
            exa.WaitFor(Window + "/m_uiFightNum  \"0/1\"\n");
            exa.Click(Window + card + "/m_objQuickStart");
            // The notice appears under the high camera's UI root, so that root replaces the usual
            // one in the notice path.
            exa.WaitFor(Players.Notice.Replace(Players.Ui, High) + "  \"You have no challenges left today.\"\n");

            // ladder was kept from before the fight, and its first card is ranked 1.
            Assert.Contains(Window + "/Card0/m_uiRank  \"Rank 1\"\n", ladder);
            // The role's own card, with its wins in a row, is on the ladder only while it is among the first three roles.
            Assert.Equal(1, m_players.Role("exa").ExpeditionWins);
        }

        [Fact]
        public void ExpeditionSeasonRewardOfATierTheRankReachesIsTakenOnce()
        {
            const string Row = "UI Root 2dUI High/2dUI High Camera/ui_ghost_rewardwindow(Clone)/m_ListControl/ghostrewardwindow_model(Clone)";
            // The lines of the row of the tier of ranks 2-100 (each role of this class reaches it).
            Func<string, string> tier = screen =>
            {
                int at = screen.IndexOf(Row + "/m_uiLabel  \"Top 100\"\n");
                int next = at < 0 ? -1 : screen.IndexOf(Row + "\n", at);
                return at < 0 ? "" : screen.Substring(at, (next < 0 ? screen.Length : next) - at);
            };
            PlayerRun exe = m_players.InWorld("exe");

            Players.OpenFunction(exe, 79003009, Players.Ui + "ui_ghost_mainwindow(Clone)/m_uiFightNum  \"1/1\"\n");
            exe.Click(Players.Ui + "ui_ghost_mainwindow(Clone)/m_objReward");
            // The wait needs the get button inside that tier, not in another row.
            string rows = exe.WaitFor(screen => tier(screen).Contains(Row + "/m_uiGetBtn\n"), "the tier to take");
            exe.Click(Players.RowOf(rows, Row, "/m_uiLabel  \"Top 100\"") + "/m_uiGetBtn");
            // After the click, the same tier must show the received button.
            string taken = exe.WaitFor(screen => tier(screen).Contains(Row + "/m_uiReceivedBtn\n"), "the tier taken");

            // The potion is searched for in the tier's own text, so it is that tier's award.
            Assert.Contains(Row + "/m_uiAward/commonitem_smallitemmodel(Clone)/m_LabelName  \"Healing Potion\"\n", tier(rows));
            Assert.Contains("ui_ghost_rewardwindow(Clone)/m_uiSeasonScore  \"Your rank: ", rows);
            // The taken screen's tier no longer has a get button, so the reward cannot be taken
            // twice.
            Assert.DoesNotContain(Row + "/m_uiGetBtn\n", tier(taken));
            // The tier gives one Healing Potion, counted on the server as item 30100001.
            Assert.Equal(1, m_players.Role("exe").Count(30100001));
        }

        [Fact]
        public void ExpeditionChallengeFoughtKillsTheFoesCopyInItsWorldAndAFoeOnlineIsFoughtOnlyWhenConfirmed()
        {
            const string Window = Players.Ui + "ui_ghost_mainwindow(Clone)";
            const string High = "UI Root 2dUI High/2dUI High Camera/";
            // exd is brought into the world as a role the ladder can list; its run is not kept.
            m_players.InWorld("exd");
            PlayerRun exc = m_players.InWorld("exc");
            RoleState role = m_players.Role("exc");

            string ladder = Players.OpenFunction(exc, 79003009, Window + "/m_uiFightNum  \"1/1\"\n");
            // The first card of another role that is played now (the ladder's first three; "ofr" quits in its test).
            string card = null;
            RoleState foe = null;
            // Card0 to Card2 are tried in turn, and the loop stops at the first whose name belongs
            // to an online role other than the challenger; card keeps that path. If none matches,
            // foe stays null and the NotNull check fails.
            for (int i = 0; foe == null && i < 3; i++)
            {
                card = Window + "/Card" + i;
                foe = m_players.Server.Online().Find(r => r.Info.roleId != role.Info.roleId && ladder.Contains(card + "/m_uiName  \"" + r.Info.roleName + "\"\n"));
            }
            Assert.NotNull(foe);
            exc.Click(card + "/m_objStartChallenge");
            exc.WaitFor(High + "ui_commontooltipwindow(Clone)/m_UILabelMsgContent  \"The role you challenge is online now. Fight it anyway?\"\n");
            // The count is checked while the question is still open, so the challenge counts on
            // its request, before the confirmation.
            Assert.Equal(1, role.ExpeditionChallenges);
            exc.Click(High + "ui_commontooltipwindow(Clone)/m_objRightBtn");
            exc.WaitFor(Players.Ui + "ui_littlemapwindow(Clone)/m_aSceneName  \"Expedition Grounds\"\n");
            // ChangeAim sets the target to the foe's copy before any cast.
            exc.Click(Players.Ui + "ui_mainwindow(Clone)/ChangeAim");
            exc.WaitFor(screen =>
            {
                // The copy's health is read from the challenger's state by the foe's role id, with
                // RoleMaxHp passed, not from foe's own state. Casting goes on until it reads 0.
                bool fallen = role.MonsterHp(foe.Info.roleId, RoleState.RoleMaxHp) == 0;
                if (!fallen)
                {
                    exc.Type("click " + Players.Ui + "ui_mainskillwindow(Clone)/Skill1/aBtn\nframes 30\n");
                }
                return fallen;
            }, "the foe's fall");
            const string Result = Players.Ui + "ui_dragonvein_clearingwindow(Clone)";
            // m_aWinObj on the result window marks the fight as won.
            exc.WaitFor(Result + "/m_aWinObj\n");
            // The result's confirm is taken two seconds after it opened.
            exc.WaitFor(screen =>
            {
                // The confirm is clicked on every screen that shows it. The wait ends only when
                // the role is back on 1001 and the window shows the spent challenge (0/1).
                if (screen.Contains(Result + "/ClickConfirm\n"))
                {
                    exc.Click(Result + "/ClickConfirm");
                }
                return role.MapId == 1001 && screen.Contains(Window + "/m_uiFightNum  \"0/1\"\n");
            }, "back in the world with the window");

            // The won fight counts as the role's one win.
            Assert.Equal(1, role.ExpeditionWins);
        }

        [Fact]
        public void OfflineRewardIsWhatTheTimeOfflineEarned()
        {
            const string Window = Players.Ui + "ui_profitwindow(Clone)";
            // One persistent data path serves both starts, so the second run keeps what the first
            // stored.
            string persistent = m_players.NewPersistentDataPath();
            // The first run creates the role, reaches the main window and quits; its offline time
            // starts there.
            PlayerRun first = m_players.Start("ofr", persistent);
            Players.EnterAsNewRole(first);
            first.WaitFor(Players.MainWindow);
            first.Quit();
            // Back later: the server panel and the select-role window.
            PlayerRun later = m_players.Start("ofr", persistent);
            later.Click(Players.Login + "/m_uiSelectServerPanel/m_uiButtonLogin");
            Players.EnterListedRole(later, m_players.Role("ofr").Info.roleName);
            later.WaitFor(Players.MainWindow);
            // The label is awaited by its prefix only, since the time varies; the full text is
            // checked after quitting.
            string reward = Players.OpenFunction(later, 79003007, Window + "/m_labelTime  \"Offline for ");
            later.Quit();
            // Read after both runs, so OfflineSeconds holds the time the server counted.
            RoleState role = m_players.Role("ofr");

            Assert.True(role.OfflineSeconds > 0);
            // The screen's time is OfflineSeconds as hh:mm:ss; for example, 75 seconds read
            // 00:01:15, followed by a comma.
            Assert.Contains(Window + "/m_labelTime  \"Offline for " + System.TimeSpan.FromSeconds(role.OfflineSeconds).ToString(@"hh\:mm\:ss") + ",", reward);
            // Item 50000001's earned amount equals the offline seconds, one per second.
            Assert.Equal(role.OfflineSeconds, role.OfflineEarned[50000001]);
        }

        [Fact]
        public void TrialsOpenAtLevelFortyAndATrialAcceptedIsFoughtAndCountedWithItsPointsKeptTillTheyBoostTheTrials()
        {
            const string List = Players.Ui + "ui_brokenarraywindow(Clone)";
            const string Item = List + "/listTable/brokenarraywindow_listmodel(Clone)";
            const string Match = Players.Ui + "ui_rank_pvetipswindow(Clone)";
            const string Result = Players.Ui + "ui_brokenarrayoverwindow(Clone)/m_uiResultWin";
            PlayerRun tri = m_players.InWorld("tri");
            RoleState role = m_players.Role("tri");
            // What levels 1 to 39 need (playerlevel: 1000 a level more each): the trials' row opens at 40.
            m_players.Server.SessionOf("tri").AddExp(780000);
            tri.WaitFor(Players.MainWindow + "  \"40\"\n");

            // The trial list at level 40 shows both daily challenges left and is kept for the
            // asserts at the end.
            string trials = Players.OpenFunction(tri, 79000024, Item + "/lastTimesDesc  \"Challenges left: 2/2\"\n");
            // ClickUntil presses the points button until the notice appears: at this point the
            // points are not full.
            tri.ClickUntil(List + "/scoreBtnClickObj", Players.Notice + "  \"Your trial points are not full yet.\"\n");
            tri.Click(Item + "/OnClickItem");
            string info = tri.WaitFor(Players.Ui + "ui_brokenarray_infowindow(Clone)/titalLabel  \"Trial of the Grottoes\"\n");
            tri.Click(Players.Ui + "ui_brokenarray_infowindow(Clone)/enterInstanceBtn");
            string matched = tri.WaitFor(Match + "/m_uiTargetLabel  \"Trial of the Grottoes\"\n");
            // Accepted, the trial's map: its start (1158) turns the role's auto fight on, which kills the wave: its end, whose
            // points (the role's 75 before it) fill the gauge.
            role.TrialPoints = 75;
            tri.Click(Match + "/acceptBtn");
            string end = tri.WaitFor(Result + "/m_uiPassDesc  \"Trial of the Grottoes passed: 25 trial points earned.\"\n");
            // Checked right after the result, while the role is still on the trial map.
            Assert.Equal(GameSession.TrialMap, role.MapId);
            tri.Click(Result + "/m_uiBtnLeave");
            // The line MapConfig1001 on the screen and the server's map id must both show the
            // world again.
            tri.WaitFor(screen => screen.Contains("\nMapConfig1001\n") && role.MapId == 1001, "back in the world");
            Players.OpenFunction(tri, 79000024, Item + "/lastTimesDesc  \"Challenges left: 1/2\"\n");
            // The earned 25 filled the points to 100; the asserts at the end find them spent (0)
            // after the boost.
            Assert.Equal(100, role.TrialPoints);
            // The full points boost the trials (1372 -> 1176, 1373); boosted, the same button gives the code's notice.
            tri.Click(List + "/scoreBtnClickObj");
            // After the first click, ClickUntil presses again until the "boosted already" notice
            // appears; TrialRatio 2 is the boosted state.
            tri.ClickUntil(List + "/scoreBtnClickObj", Players.Notice + "  \"A trial's reward is boosted already.\"\n");
            Assert.Equal(2, role.TrialRatio);

            // trials was kept from the first opening, before any challenge was spent.
            Assert.Contains(Item + "/openDesc  \"[1FF634]Open all day[-]\"\n", trials);
            Assert.Contains(Players.Ui + "ui_brokenarray_infowindow(Clone)/timesLimit  \"2/2\"\n", info);
            Assert.Contains(Match + "/m_uiList5v5StarPoint/rank10v10tipswindow_model(Clone)/m_lbName  \"" + role.Info.roleName + "\"\n", matched);
            // A trial's match is the window's PvE one (ELadderType.Ladder_SayWar, the declared Trial).
            Assert.Contains(Match + "/pveButtonPart\n", matched);
            Assert.Contains(Result + "/m_uiAwardItem/commonitem_smallitemmodel(Clone)/m_LabelName  \"Double experience card\"\n", end);
            // The trial's own panel on the left, by its kind: its waves.
            Assert.Contains("/subPanelHook/mainleftlistwindow_brokenarraygrottoes(Clone)/levelLabel  \"Wave 1/1\"\n", end);
            Assert.Equal(0, role.TrialPoints);
        }

        [Fact]
        public void NewTrialsShowTheExperienceTrialWhoseStartIsMatchedAndAKeyUsedIsAChallengeMore()
        {
            const string Panel = Players.Ui + "ui_brokenarraywindownew(Clone)/uiNewExpTrialInfoPanel";
            const string Ask = Players.Ui + "ui_commontooltipwindow(Clone)";
            const string NoKey = Players.Notice + "  \"You have no trial key.\"\n";
            // "3/2": a key raises the challenges left above the daily 2.
            const string OneMore = Panel + "/uiFightCount  \"Challenges left: 3/2\"\n";
            PlayerRun ntr = m_players.InWorld("ntr");
            // The same 780000 experience as the other trial tests takes this role to level 40.
            m_players.Server.SessionOf("ntr").AddExp(780000);
            ntr.WaitFor(Players.MainWindow + "  \"40\"\n");

            string trial = Players.OpenFunction(ntr, 79003016, Panel + "/uiFightCount  \"Challenges left: 2/2\"\n");
            // The key's use asks first; confirmed without a key, the notice; with one, a challenge more (each asked
            // again until it is seen).
            foreach (string seen in new[] { NoKey, OneMore })
            {
                // The key is given only before the second pass, so the first pass can only reach
                // the notice that there is no key.
                if (seen == OneMore)
                {
                    m_players.Server.SessionOf("ntr").GiveItem(GameSession.TrialKey, 1);
                }
                ntr.WaitFor(screen =>
                {
                    if (!screen.Contains(seen))
                    {
                        // On every screen without the expected line, the confirm is clicked if the
                        // question is shown, and otherwise the key button.
                        ntr.Click(screen.Contains(Ask + "/m_objRightBtn\n") ? Ask + "/m_objRightBtn" : Panel + "/uiUseExpKeyBtn");
                    }
                    return screen.Contains(seen);
                }, seen);
            }
            ntr.Click(Panel + "/uiStartFight");
            // Starting brings the match window with the role's own name on its list.
            ntr.WaitFor(Players.Ui + "ui_rank_pvetipswindow(Clone)/m_uiList5v5StarPoint/rank10v10tipswindow_model(Clone)/m_lbName  \"" + m_players.Role("ntr").Info.roleName + "\"\n");

            // trial was kept from the opening, before any key.
            Assert.Contains(Panel + "/titalLabel  \"Experience Trial\"\n", trial);
            Assert.Contains(Panel + "/levelLimit  \"Level: 40\"\n", trial);
        }

        [Fact]
        public void NewTrialsMountTabsTrialIsFoughtIntoItsFirstClearRewardAndAChallengeIsBoughtForItsCost()
        {
            const string Window = Players.Ui + "ui_brokenarraywindownew(Clone)";
            const string Cell = Window + "/uiTrialListList/brokenarraywindow_othermodel(Clone)";
            const string Result = Players.Ui + "ui_brokenarrayovernewwindow(Clone)/m_uiResultWin";
            PlayerRun mtr = m_players.InWorld("mtr");
            RoleState role = m_players.Role("mtr");
            m_players.Server.SessionOf("mtr").AddExp(780000);
            mtr.WaitFor(Players.MainWindow + "  \"40\"\n");

            Players.OpenFunction(mtr, 79003016, Window + "/uiNewExpTrialInfoPanel/titalLabel  \"Experience Trial\"\n");
            // The mount tab is clicked until its first row offers a challenge; that screen is kept
            // as tab.
            string tab = mtr.ClickUntil(Window + "/uiMountsTrialToggle", Cell + "/uiStartOrMopUpBtnLabel  \"Challenge\"\n");
            // The first row fought (2330): its map, whose wave the role's auto fight (on from 2345) kills in time: three stars.
            mtr.Click(Cell + "/uiStartOrMopUpBtn");
            mtr.WaitFor(Result + "/m_uiBtnContinue\n");
            // Checked when the result's continue button shows, while the role is still on the
            // trial's map 3046.
            Assert.Equal(3046, role.MapId);
            mtr.Click(Result + "/m_uiBtnLeave");
            mtr.WaitFor(screen => screen.Contains("\nMapConfig1001\n") && role.MapId == 1001, "back in the world");
            // Back in the world, the window is reopened and the tab chosen again; after the clear,
            // the row offers a sweep.
            Players.OpenFunction(mtr, 79003016, Window + "/uiNewExpTrialInfoPanel/titalLabel  \"Experience Trial\"\n");
            string cleared = mtr.ClickUntil(Window + "/uiMountsTrialToggle", Cell + "/uiStartOrMopUpBtnLabel  \"Sweep\"\n");
            // Its first clear reward taken (2465 -> 2466), then a challenge bought for a trial key (2332 -> 2333).
            mtr.ClickUntil(Cell + "/uiItemTipsCollider", Cell + "/m_uiIconGot\n");
            m_players.Server.SessionOf("mtr").GiveItem(GameSession.TrialKey, 1);
            // The buy button is pressed until the question names its cost of one trial key;
            // confirming raises the challenges left from 1/2 to 2/2.
            mtr.ClickUntil(Window + "/uiBuyCountBtn", "ui_commontooltipwindow(Clone)/m_UILabelMsgContent  \"Spend 1 Trial key for another challenge of the mount trials?\"\n");
            mtr.Click(Players.Ui + "ui_commontooltipwindow(Clone)/m_objRightBtn");
            mtr.WaitFor(Window + "/uiBuyCountLabel  \"Challenges left: 2/2\"\n");

            // tab and cleared were kept before and after the fight, and show 2/2 and then 1/2
            // challenges left.
            Assert.Contains(Window + "/uiBuyCountLabel  \"Challenges left: 2/2\"\n", tab);
            Assert.Contains(Cell + "/uiNotActiveLabel  \"Opens at Level 40.\"\n", tab);
            Assert.Contains(Window + "/uiBuyCountLabel  \"Challenges left: 1/2\"\n", cleared);
            Assert.Contains(Cell + "/m_objRedPoint\n", cleared);
            // The double experience card came from the first clear reward, and the bought
            // challenge spent the only key.
            Assert.Equal(1, role.Count(GameSession.DoubleExpCard));
            Assert.Equal(0, role.Count(GameSession.TrialKey));
        }

        [Fact]
        public void ChapterOfTheRoleIsOpenAndGoesToItsDungeonAndAChapterAboveTheRoleGivesTheNotice()
        {
            const string Window = Players.Ui + "ui_chapter_mainwindow(Clone)";
            const string Page = Players.Ui + "ui_chapter_new(Clone)/rightHook/chapter_model1(Clone)";
            PlayerRun cha = m_players.InWorld("cha");

            string chapters = Players.OpenFunction(cha, 79003017, Window + "/Chapter1/nameTxt  \"Chapter One: Stone Town\"\n");
            // The second chapter's button is pressed until its level notice appears, so the role,
            // below level 30, stays on the chapter list.
            cha.ClickUntil(Window + "/Chapter2/buttonGO", Players.Notice + "  \"Chapter Two opens at level 30.\"\n");
            cha.Click(Window + "/Chapter1/buttonGO");
            cha.WaitFor(Page + "/chapterName  \"Chapter One: Stone Town\"\n");
            cha.Click(Page + "/instances0/clickObj");
            cha.WaitFor(Players.Ui + "ui_copyinfowindow(Clone)/m_uiInstanceName  \"Wolf Den[Easy]\"\n");

            Assert.Contains(Window + "/Chapter1/openNode0\n", chapters);
            Assert.Contains(Window + "/Chapter2/unopenNode0\n", chapters);
            // An unopened chapter shows its closed node and no name.
            Assert.DoesNotContain(Window + "/Chapter2/nameTxt  ", chapters);
        }

        [Fact]
        public void ChapterTwoAtItsLevelGoesToItsDungeonWhichTheRoleEnters()
        {
            const string Window = Players.Ui + "ui_chapter_mainwindow(Clone)";
            const string Page = Players.Ui + "ui_chapter_new(Clone)/rightHook/chapter_model1(Clone)";
            PlayerRun two = m_players.InWorld("two");
            // Levels 1 to 29 need 1000 × (1 + … + 29) = 1000 × 435 = 435000, so this brings the
            // role to exactly 30.
            m_players.Server.SessionOf("two").AddExp(435000);
            two.WaitFor(Players.MainWindow + "  \"30\"\n");

            Players.OpenFunction(two, 79003017, Window + "/Chapter2/nameTxt  \"Chapter Two: The Old Quarry\"\n");
            two.Click(Window + "/Chapter2/buttonGO");
            two.WaitFor(Page + "/chapterName  \"Chapter Two: The Old Quarry\"\n");
            two.Click(Page + "/instances0/clickObj");
            // The dungeon's window chooses the last difficulty open to the role: Hard at level 30.
            two.WaitFor(Players.Ui + "ui_copyinfowindow(Clone)/m_uiInstanceName  \"Wolf Den[Hard]\"\n");
            // The solo match button enters the dungeon at the chosen difficulty.
            two.Click(Players.Ui + "ui_copyinfowindow(Clone)/uiOneSelfMatchBtn");
            // The wait needs the dungeon's map line and the Hard label together.
            string inside = two.WaitFor(screen => screen.Contains("\nMapConfig2001\n")
                && screen.Contains(Players.Ui + "ui_copypictureinbreakwindow(Clone)/m_aInstanceDifficultLabel  \"Hard\"\n"), "the dungeon");

            Assert.Contains(Players.Ui + "ui_copypictureinbreakwindow(Clone)/m_aInstanceNameLabel  \"Wolf Den\"\n", inside);
        }

        [Fact]
        public void ChapterPagesBossRowListsTheChaptersFieldBosses()
        {
            const string Page = Players.Ui + "ui_chapter_new(Clone)/rightHook/chapter_model1(Clone)";
            const string Cell = Players.Ui + "ui_gumuxiongxiewindow_new(Clone)/m_uiBossList/gumuxiongxiewindow_gumumodel_new(Clone)";
            PlayerRun bos = m_players.InWorld("bos");

            Players.OpenFunction(bos, 79003017, Players.Ui + "ui_chapter_mainwindow(Clone)/Chapter1/nameTxt  \"Chapter One: Stone Town\"\n");
            bos.Click(Players.Ui + "ui_chapter_mainwindow(Clone)/Chapter1/buttonGO");
            string page = bos.WaitFor(Page + "/bosses0/awardLabel  \"Defeat the field bosses for their drops.\"\n");
            bos.Click(Page + "/bosses0/clickObj");
            // The bear's cell shows its health once the bosses came (1191); the golem's state is the server's level's (the
            // highest of the class's roles).
            string bosses = bos.WaitFor(screen => screen.Contains(Cell + "/m_uiBossBlood  \"HP [62bbff]100%\"\n") && screen.Contains(Cell + "/m_uiBossName  \"Stone Golem\"\n"), "the bosses' states");

            Assert.Contains(Cell + "/m_uiBossName  \"Grey Bear\"\n", bosses);
            Assert.Contains(Cell + "/m_uiBossName  \"Stone Golem\"\n", bosses);
            // The page screen kept before the click shows the dungeon row's reward text as well.
            Assert.Contains(Page + "/instances0/awardLabel  \"Clear the dungeon for its rewards.\"\n", page);
        }

        [Fact]
        public void ChapterPagesDiggingRowOpensTheDiggingMapsAndTheMapChosenOpensTheAutoDigging()
        {
            const string Page = Players.Ui + "ui_chapter_new(Clone)/rightHook/chapter_model1(Clone)";
            const string Maps = Players.Ui + "ui_dianxuewindow_new(Clone)";
            PlayerRun dig = m_players.InWorld("dig");

            Players.OpenFunction(dig, 79003017, Players.Ui + "ui_chapter_mainwindow(Clone)/Chapter1/nameTxt  \"Chapter One: Stone Town\"\n");
            dig.Click(Players.Ui + "ui_chapter_mainwindow(Clone)/Chapter1/buttonGO");
            dig.WaitFor(Page + "/shovels0/awardLabel  \"Dig with a shovel for buried treasure.\"\n");
            dig.Click(Page + "/shovels0/clickObj");
            // The digging maps window is open once its stamina title shows.
            dig.WaitFor(Maps + "/titleLabel  \"Digging uses stamina; stamina left:\"\n");
            dig.Click(Maps + "/mapItemTable/dianxuewindow_model_new(Clone)/mapClickObj");
            // The role is in the map: the page closes and the special-item bar opens on its auto digging.
            string shovel = dig.WaitFor(Players.Ui + "ui_usespecialitemwindow(Clone)/m_objAutoTreasure\n");

            Assert.Contains(Players.Ui + "ui_usespecialitemwindow(Clone)/m_aCloseSpite\n", shovel);
            // Neither the maps window nor the chapter page may appear anywhere on that screen, so
            // both closed.
            Assert.DoesNotContain(Maps, shovel);
            Assert.DoesNotContain(Page, shovel);
        }

        [Fact]
        public void AutoDiggingInAMapOfTheRolesFengShuiLevelRunsTillTheCompassesAreGoneAndThenGivesTheNotice()
        {
            const string Bar = Players.Ui + "ui_usespecialitemwindow(Clone)";
            const string Window = Players.Ui + "ui_dianxueonekeywindow(Clone)";
            const string Run = Window + "/RewardListControl/dianxueonekeywindow_onekeymodel(Clone)";
            PlayerRun dig = m_players.InWorld("okd");
            RoleState role = m_players.Role("okd");
            // Two compasses (item 50800185), matching the two digs the window offers below.
            m_players.Server.SessionOf("okd").GiveItem(50800185, 2);

            // Map 1001's wb_fengshui 1 is the role's feng shui level (1384 on entering): the bar opens the one-key window.
            dig.Click(Bar + "/m_aButton");
            dig.Click(Bar + "/m_objAutoTreasure");
            dig.Click(Window + "/ArchiveSelectionTable/dianxueonekeywindow_dianxueitemmodel(Clone)/m_objBtn");
            // The button's label counts the compasses held: 2.
            dig.WaitFor(Window + "/Btnlabel  \"Dig 2 times with the compass\"\n");
            dig.Click(Window + "/Button");
            // Each run's answer (2032 -> 2033) asks the next while a compass is left; then the button closes.
            string runs = dig.WaitFor(screen => screen.Contains(Window + "/LeftNum  \"Diggings left today: 3\"\n") && screen.Contains(Window + "/Btnlabel  \"Close\"\n"), "two runs");
            dig.Click(Window + "/Button");
            // With no compass left, the further button presses end in the not-enough notice.
            dig.Click(Window + "/Button");
            dig.WaitFor(Players.Notice + "  \"Not enough Feng shui compass to dig.\"\n");

            // runs lists the digs with a count of 2.
            Assert.Contains(Run + "/m_uiLabelCount  \"2\"\n", runs);
            // Both compasses were spent; the two currencies checked below are what the runs left
            // the role.
            Assert.Equal(0, role.Count(50800185));
            Assert.Equal(4800, role.Coin(2));
            Assert.Equal(80, role.Coin(4));
        }

        [Fact]
        public void ExplorationWithACompassShowsItsPlacesTheMastersHiddenOneAndTheSharedPlaceReachedGivesItsDropToItsGoesAndNoCompassGivesTheNotice()
        {
            const string Page = Players.Ui + "ui_chapter_new(Clone)/rightHook/chapter_model1(Clone)";
            const string Map = Players.Ui + "ui_dianxuemapwindow(Clone)";
            const string Place = Map + "/m_uiTextureMap/dianxuemapwindow_dianxuedestinationmodel(Clone)";
            const string Compass = Map + "/m_aTable/dianxuemapwindow_dianxueitemmodel(Clone)";
            const string Box = Players.Ui + "ui_commontooltipwindow(Clone)";
            PlayerRun exp = m_players.InWorld("exp");
            RoleState role = m_players.Role("exp");
            Players.OpenFunction(exp, 79003017, Players.Ui + "ui_chapter_mainwindow(Clone)/Chapter1/nameTxt  \"Chapter One: Stone Town\"\n");
            exp.Click(Players.Ui + "ui_chapter_mainwindow(Clone)/Chapter1/buttonGO");

            exp.Click(Page + "/findAcupoints0/clickObj");
            exp.Click(Players.Ui + "ui_dianxuewindow_new(Clone)/mapItemTable/dianxuewindow_model_new(Clone)/mapClickObj");
            // With no compass, choosing the map brings only the notice.
            exp.WaitFor(Players.Notice + "  \"You have no compass for this map.\"\n");
            // A compass given is in the open map's list at once (the bag's cell added), and leaves it as the exploring starts.
            m_players.Server.SessionOf("exp").GiveItem(50800185, 1);
            // The given compass shows in the open map's list as a count of 1, without reopening
            // it.
            exp.WaitFor(Compass + "/m_aNumberLabel  \"1\"\n");
            exp.Click(Compass + "/m_objBtn");
            // Starting replaces the compass with the add button; the places without the help are
            // kept as places.
            string places = exp.WaitFor(screen => screen.Contains(Place + "/m_lFindAcupointAreaOrganName  \"the old well\"\n") && screen.Contains(Compass + "/m_uiAdd\n"), "the places, the compass gone");
            exp.Click(Map + "/OnClickFengshuiHelp");
            exp.WaitFor(Place + "/m_lFindAcupointAreaOrganName  \"the willow grove\"\n");
            // The third place is the one the question names the old tomb; confirming the question
            // goes there.
            exp.Click(Place + "#3/m_lFindAcupointAreaOrganBox");
            exp.WaitFor(Box + "/m_UILabelMsgContent  \"Go to the old tomb?\"\n");
            exp.Click(Box + "/m_objRightBtn");
            exp.WaitFor(Box + "/m_UILabelMsgContent  \"The exploration is over. Return now?\"\n");
            // The tomb's guardian is shared: the map opened again lists it, and a go takes the role there again.
            exp.Click(Box + "/m_objRightBtn");
            exp.Click(Page + "/findAcupoints0/clickObj");
            exp.Click(Players.Ui + "ui_dianxuewindow_new(Clone)/mapItemTable/dianxuewindow_model_new(Clone)/mapClickObj");
            // The shared guardian is listed with all three goes left before it is used again.
            exp.WaitFor(Map + "/shareBossTable/dianxuemapwindow_dianxueentrancemodle(Clone)/lastCountLabel  \"3/3\"\n");
            exp.Click(Map + "/shareBossTable/dianxuemapwindow_dianxueentrancemodle(Clone)/OnClickItem");
            exp.WaitFor(Players.Ui + "ui_dianxuesharewindow(Clone)/ownerLabel  \"" + role.Info.roleName + "\"\n");
            exp.Click(Players.Ui + "ui_dianxuesharewindow(Clone)/OnClickGotoBtn");
            // Reaching the shared place gives a second of item 50800175, and the same question to
            // return shows again.
            exp.WaitFor(screen => role.Count(50800175) == 2 && screen.Contains(Box + "/m_UILabelMsgContent  \"The exploration is over. Return now?\"\n"), "the shared place reached");

            // places, kept before the help, lacks the willow grove, the place the help reveals.
            Assert.DoesNotContain(Place + "/m_lFindAcupointAreaOrganName  \"the willow grove\"\n", places);
            Assert.Equal(0, role.Count(50800185));
            // The server holds exactly one shared place, and the go spent one of its three,
            // leaving 2.
            Assert.Equal(2, Assert.Single(m_players.Server.ExploreBosses).Left);
            // The exploring state (893) ran through: rolebase has no start voices, which the handler skips.
            Assert.DoesNotContain("HandlerSUpdateExploreStateMsg", exp.Errors);
        }

        [Fact]
        public void JigsawPieceDroppedAwayFromItsPlaceStaysAndThePuzzleDoneClosesTheWindow()
        {
            const string Window = Players.Ui + "ui_jigsapuzzlewindow(Clone)";
            const string Puzzle = Window + "/m_trsJigsawRoot/jigsaw1(Clone)";
            // Each typed command drags from the collider root; a source fragment path and a target
            // gray path are appended to it.
            const string Touch = "drag " + Window + "/m_trsColliderRoot " + Puzzle;
            PlayerRun jig = m_players.InWorld("jig");

            Players.OpenFunction(jig, 79003018, Window + "/m_uiLabelHint  \"Drag each piece to its place.\"\n");
            // The first piece is dropped on the second piece's place.
            jig.Type(Touch + "/m_aFragments0/fragment " + Puzzle + "/m_aFragments1/gray\n");
            // The screen right after the wrong drop is kept: the piece must still be listed and
            // the hint still shown.
            string dropped = jig.Show();
            jig.Type(Touch + "/m_aFragments0/fragment " + Puzzle + "/m_aFragments0/gray\n");
            jig.Type(Touch + "/m_aFragments1/fragment " + Puzzle + "/m_aFragments1/gray\n");
            // Once both pieces sit on their own places, the window is gone from the screen.
            jig.WaitFor(screen => !screen.Contains(Window + "\n"), "the puzzle done and its window closed");

            Assert.Contains(Puzzle + "/m_aFragments0/fragment\n", dropped);
            Assert.Contains(Window + "/m_uiLabelHint  \"Drag each piece to its place.\"\n", dropped);
        }
    }
}
