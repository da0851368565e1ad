using System;
using System.Collections.Generic;
using System.Linq;
using GameServer;
using Xunit;

namespace Game.Tests
{
    // The union's other windows from the function menu, played by a union's chairman (Player against the stand-in
    // server): the boss, salary, orders, instance, operating activity, wars, invasion, dragon vein, warehouse, auction,
    // party, escort and red packets; a role in no union is refused the rows that the code checks.
    public class UnionWindowsTests : IClassFixture<Players>
    {
        const string Orders = Players.Ui + "ui_unionimburse_adventurewindow(Clone)/";
        const string Help = Players.Ui + "ui_unionimburse_helpwindow(Clone)/";
        const string Contract = Players.Ui + "ui_unionimburse_contractwindow(Clone)/";
        const string Cargo = Players.Ui + "ui_unionimburse_tipswindow(Clone)/";
        const string Instance = Players.Ui + "ui_unioncopywindow(Clone)/";
        const string Level = Instance + "m_aListControl/unioncopywindow_selectlist(Clone)/";
        const string Detail = Players.Ui + "ui_unioncopy_detailwindow(Clone)/";
        const string Fight = Players.Ui + "ui_unioncopy_mainfightwindow(Clone)";
        const string InInstance = Players.Ui + "ui_copypictureinbreakwindow(Clone)/";
        const string Operate = Players.Ui + "ui_guildoperatewindow(Clone)/";
        const string War = Players.Ui + "ui_unionbattlefieldbattlewindow(Clone)/";
        const string Towers = Players.Ui + "ui_unionbattlefieldbattlewindow2(Clone)/";
        const string Invasion = Players.Ui + "ui_unionintrusion_mainwindow(Clone)/";
        const string Party = Players.Ui + "ui_guildparty_mainwindow(Clone)/";
        const string PartyFight = Players.Ui + "ui_guildparty_mainfightwindow(Clone)/";
        const string Result = Players.Ui + "ui_dragonvein_clearingwindow(Clone)/";
        const string Mvp = Players.Ui + "ui_dragonvein_manofthematch(Clone)/";
        const string Best = Mvp + "m_aUiDragonVeinMvpListPanel/";
        const string Own = Mvp + "m_aUiDragonVeinMvpSelfPanel/";

        readonly Players m_players;

        public UnionWindowsTests(Players players)
        {
            m_players = players;
        }

        PlayerRun Bea()
        {
            return UnionFundsTests.Chairman(m_players, "bea", "Sentinels");
        }

        static void Close(PlayerRun player, string button, string window)
        {
            player.Click(button);
            player.WaitFor(screen => !screen.Contains(window), window + " closed");
        }

        [Fact]
        public void TheUnionBossOpensTheActivitiesOnItsBossWhoseRanksListNoUnionAndARoleInNoUnionIsRefused()
        {
            const string Detail = Players.Ui + "ui_union_activitywindow(Clone)/m_uiDetailRoot/activitywindow_unionboss(Clone)/";
            const string Ranks = Players.Ui + "ui_guildboss_guildbossrankwindow(Clone)/";
            PlayerRun nils = m_players.InWorld("nils");
            Players.OpenFunction(nils, 79000322, Players.Notice + "  \"Join a union first.\"\n");
            PlayerRun bea = Bea();
            string boss = Players.OpenFunction(bea, 79000322, Detail + "theBossName  \"Grey Bear\"\n");
            // The chairman may not raise a star of a boss no one killed in time; its ranks list no union.
            bea.Click(Detail + "m_ObjStarUp");
            bea.WaitFor(Players.Notice + "  \"Kill the boss within 10 minutes to raise its stars.\"\n");
            bea.Click(Detail + "m_ObjBossRank");
            bea.WaitFor(Ranks + "m_aNoListTips\n");
            Close(bea, Ranks + "OnClickClose", Ranks);
            UnionFundsTests.CloseFrame(bea);

            Assert.Contains(Detail + "m_uiNameLabel  \"Union boss\"\n", boss);
            Assert.Contains(Detail + "theStarNum  \"1 stars\"\n", boss);
            Assert.DoesNotContain(Players.Ui + "ui_union_activitywindow(Clone)\n", nils.Show());
        }

        [Fact]
        public void TheSalaryWindowShowsTheWeeksSalaryByRatingJobAndWarehouse()
        {
            const string Wages = Players.Ui + "ui_union_wageswindow(Clone)/";
            PlayerRun bea = Bea();
            string window = Players.OpenFunction(bea, 79000325, Wages + "m_aAwardTabel/commonitem_currencysmallicon(Clone)/m_LabelNumber  \"2100\"\n");
            Close(bea, Wages + "m_aCloseBtn", Wages);

            Assert.Contains(Wages + "m_aMemberPos  \"Chairman\"\n", window);
            Assert.Contains(Wages + "m_uiLabelUnionActivityLevel  \"Union rating: D\"\n", window);
            Assert.Contains(Wages + "m_uiLabelUnionWarehouseLevel  \"Warehouse level 1\"\n", window);
        }

        [Fact]
        public void TheOrdersWindowListsTheMembersOrdersAskingForHelp()
        {
            PlayerRun bea = Bea();
            Players.OpenFunction(bea, 79000326, Orders + "m_uiBtnCheckHelp\n");
            bea.Click(Orders + "m_uiBtnCheckHelp");
            string help = bea.WaitFor(Help + "m_uiLabelLastTime  \"5/5\"\n");
            Close(bea, Help + "m_uiBtnClose", Help);
            Close(bea, Orders + "m_uiBtnClose", Orders);

            Assert.Contains(Help + "m_traNothingRoot\n", help);
        }

        [Fact]
        public void TheOrdersWindowsWaitForTheNextOrderRunsOutAndLetsTheMemberGo()
        {
            PlayerRun bea = Bea();
            // The wait as the server gives it two seconds before the day's end (997).
            m_players.Server.SessionOf("bea").Send(997, new message.SAdventureSupportRedirectUiInfo997 { restTime = 2 });
            bea.WaitFor(Orders + "m_traDownCountRoot/m_uiLabelCoolCount  \"Next order in\"\n");
            string over = bea.WaitFor(Orders + "m_uiLabelTipsTxt  \"Take an order from the union's order keeper.\"\n");
            Close(bea, Orders + "m_uiBtnClose", Orders);

            Assert.DoesNotContain("m_traDownCountRoot", over);
            Assert.Contains(Orders + "m_uiSpriteGoRedPoint\n", over);
        }

        /// <summary>The member goes into the union territory and the orders window's Go walks it to the keeper, whose service the code
        /// opens on arriving (its type, FindWhichNpc: UnioinOrder) and offers an order.</summary>
        static string OfferedOrder(PlayerRun player)
        {
            Players.OpenFunction(player, 79000055, Players.Ui + "ui_union_mainwindow(Clone)\n");
            player.Click(Players.Ui + "ui_union_mainwindow(Clone)/m_uiEnterTerritoryBtn");
            player.WaitFor(screen => screen.Contains("m_aSceneName  \"Union territory\"\n") && screen.Contains("\nsprite" + GameSession.OrderKeeperSprite + "\n")
                && !screen.Contains("ui_union_mainwindow"), "the territory's keeper");
            Players.OpenFunction(player, 79000326, Orders + "m_uiBtnGo\n");
            player.Click(Orders + "m_uiBtnGo");
            return player.WaitFor(Contract + "m_uiLabelOrderTitle  \"[c][ededed]New order[-][/c]\"\n");
        }

        [Fact]
        public void AnOrderTakenAtTheTerritorysKeeperAsksTheMembersForHelp()
        {
            PlayerRun ord = UnionFundsTests.Chairman(m_players, "ord", "Traders");
            OfferedOrder(ord);
            ord.Click(Contract + "m_traUnionOrderContract/m_uiBtnAcceptOrder");
            ord.WaitFor(Contract + "m_uiLabelOrderTitle  \"[c][ededed]Your order[-][/c]\"\n");
            ord.Click(Cargo + "m_uiBtnHelp");
            ord.WaitFor("\"You asked the union for help.\"\n");
            Close(ord, Cargo + "m_uiBtnClose", Cargo);
            Close(ord, Contract + "m_uiBtnClose", Contract);

            Players.OpenFunction(ord, 79000326, Orders + "m_traDownCountRoot/m_uiLabelCoolCount  \"Next order in\"\n");
            ord.Click(Orders + "m_uiBtnCheckHelp");
            // Its rows set up (each greys its Help through the button's collider), the day's helps left show.
            string help = ord.WaitFor(screen => screen.Contains(Help + "m_uiListControlHelpList/unionimbursehelpwindow_listmodel(Clone)/m_uiLabelRoleName  \""
                + m_players.Role("ord").Info.roleName + "\"\n") && screen.Contains(Help + "m_uiLabelLastTime  \"5/5\"\n"), "the help list with the order's row");
            Close(ord, Help + "m_uiBtnClose", Help);
            Close(ord, Orders + "m_uiBtnClose", Orders);

            Assert.Contains(Help + "m_uiListControlHelpList/unionimbursehelpwindow_listmodel(Clone)/m_uiLabelOrderName  \"[c][ededed]Common order[-][/c]\"\n", help);
        }

        [Fact]
        public void TheOwnerSuppliesItsOrderFinishesItAndTakesItsRewards()
        {
            const string Detail = Contract + "m_uiUnionOrderDetailPanel/";
            PlayerRun own = UnionFundsTests.Chairman(m_players, "own", "Carriers");
            int silver = m_players.Role("own").Coin(2);
            string offered = OfferedOrder(own);
            own.Click(Contract + "m_traUnionOrderContract/m_uiBtnRefreshOrder");
            own.WaitFor(Contract + "m_traUnionOrderContract/m_traRefreshTimeRoot/m_uiLabelLastTime  \"2\"\n");
            own.Click(Contract + "m_traUnionOrderContract/m_uiBtnAcceptOrder");
            // The tips' submit takes clicks once the bag holds the cargo (its count green), the finish once all is supplied.
            m_players.Server.SessionOf("own").GiveItem(30100001, 2);
            own.WaitFor(Cargo + "m_uiUnionOrderItemPanel/m_uiLabelItemNum  \"[c][42fd7a]2[-][/c]/2\"\n");
            own.Click(Cargo + "m_uiBtnSubmit");
            own.WaitFor(Cargo + "m_uiUnionOrderItemPanel/m_traFinished\n");
            own.Click(Detail + "m_uiBtnFinishOrder");
            own.WaitFor(Detail + "m_traTreasureDownCount/m_uiLabelTreasureDownCount  \"");
            // The expedition back at once takes a Travel Scroll, which the code counts before it asks.
            own.Click(Detail + "m_uiBtnAcelerate");
            own.Click(Players.Ui + "ui_commontooltipwindow(Clone)/m_objRightBtn");
            own.WaitFor(Players.Notice + "  \"Not enough materials.\"\n");
            m_players.Server.SessionOf("own").GiveItem(30100002, 1);
            own.Click(Detail + "m_uiBtnAcelerate");
            // The scroll comes to the client with its own message (116), which a confirm at once may precede: the code's
            // notice, and the ask stays for a confirm again.
            own.WaitFor(screen =>
            {
                if (screen.Contains(Players.Ui + "ui_commontooltipwindow(Clone)/m_objRightBtn\n"))
                {
                    own.Click(Players.Ui + "ui_commontooltipwindow(Clone)/m_objRightBtn");
                }
                return screen.Contains(Detail + "m_uiBtnGetReward\n");
            }, "the expedition back");
            own.Click(Detail + "m_uiBtnGetReward");
            string received = own.WaitFor(Detail + "m_traReceivedRoot\n");
            Close(own, Contract + "m_uiBtnClose", Contract);

            Assert.Contains(Contract + "m_traUnionOrderContract/m_traRefreshTimeRoot/m_uiLabelLastTime  \"3\"\n", offered);
            // The refresh's price is inside its root, hidden while refreshes are free; the expedition's count inside its root,
            // which the reward hides.
            Assert.DoesNotContain("m_uiLabelRefreshMoney", offered);
            Assert.DoesNotContain("m_uiLabelTreasureDownCount", received);
            // A taken order's detail hides the offered order's sheet, its refreshes and accept with it.
            Assert.DoesNotContain("m_traRefreshTimeRoot", received);
            Assert.DoesNotContain("m_uiBtnAcceptOrder", received);
            Assert.Equal(silver + 500 + 1000, m_players.Role("own").Coin(2));
        }

        [Fact]
        public void TheChairmanStartsThePartyAtTheTerritorysBonfireAndLightsItsBonfires()
        {
            const string Fires = Players.Ui + "ui_guildparty_acitvityrankwindow(Clone)/";
            PlayerRun host = UnionFundsTests.Chairman(m_players, "host", "Revellers");
            int gold = m_players.Role("host").Coin(1);
            string window = StartParty(host);
            host.Click(PartyFight + "OpenBonfire");
            host.WaitFor(Fires + "m_uiLabelBonfireCD  \"A bonfire is free to light.\"\n");
            for (int fires = 1; fires <= 3; fires++)
            {
                host.Click(Fires + "AddFire");
                host.WaitFor(Fires + "m_aVitalityPanel/m_aSelfInfo/m_uiLabelFire  \"" + fires + "\"\n");
            }
            // The three bonfires burn: the code counts down to the first one free and sends nothing.
            host.Click(Fires + "AddFire");
            host.WaitFor(Players.Notice + "  \"All bonfires burn; one is free in ");
            string lit = host.WaitFor(PartyFight + "m_arrBonfiresTimePanels2/m_uiLabelTime  \"");
            Close(host, Fires + "CloseSelf", Fires);

            Assert.Contains(Party + "m_uiLabelTitle  \"Union party\"\n", window);
            Assert.Contains(Fires + "m_aVitalityPanel/m_aSelfInfo/m_uiLabelnScore  \"30\"\n", lit);
            Assert.DoesNotContain("/theNotice_label  \"", lit);
            // The question count's labels are inside its root (m_objQuesetionTime), not beside it.
            Assert.DoesNotContain(Fight + "m_uiLabelQuesetionTime", lit);
            Assert.Equal(gold - 30, m_players.Role("host").Coin(1));
        }

        /// <summary>The chairman's Go brings it to the territory's bonfire, where the party window's Go starts the party; gives
        /// the party window's first screen.</summary>
        static string StartParty(PlayerRun host)
        {
            string window = Players.OpenFunction(host, 79000324, Party + "m_uiLabelBtnText  \"To the union\"\n");
            host.Click(Party + "GotoPartyArea");
            // The Go brings the chairman into the union territory, whose bonfire is at its entry.
            host.WaitFor(screen => screen.Contains("m_aSceneName  \"Union territory\"\n") && screen.Contains("\nsprite" + GameSession.OrderKeeperSprite + "\n")
                && !screen.Contains(Party), "the territory's bonfire");
            Players.OpenFunction(host, 79000324, Party + "m_uiLabelBtnText  \"Start the party\"\n");
            host.Click(Party + "GotoPartyArea");
            host.WaitFor(PartyFight + "m_uiLabelPartyTime  \"29:");
            return window;
        }

        [Fact]
        public void ThePartyAsksItsQuestionInTheUnionChatWhereAWrongAnswerFailsAndARightOneCounts()
        {
            const string Ask = Players.Ui + "ui_commontooltipwindow(Clone)/";
            const string Chat = Players.Ui + "ui_bigchatwindow(Clone)/";
            const string Question = Chat + "ChannelFamilyParty/m_trsRoot/m_aUnionPartyQuesetionPanel/";
            const string Effect = Players.Ui + "ui_guildparty_answereffectwindow(Clone)/";
            PlayerRun quiz = UnionFundsTests.Chairman(m_players, "quiz", "Riddlers");
            StartParty(quiz);
            // party_question_first after the start the party asks: its box opens the union chat, where the question stands.
            quiz.WaitFor(Ask + "m_UILabelTitle  \"Party question\"\n");
            quiz.Click(Ask + "m_objRightBtn");
            string asked = quiz.WaitFor(Question + "m_uiLabelQuesetion  \"How many Gold does a bonfire of the party cost?\"\n");
            quiz.Type("type " + Chat + "m_uiInputBox 3\n");
            quiz.Click(Chat + "m_objSendWordBtn");
            // The right answer comes while the wrong one's effect shows, whose window it takes over.
            quiz.WaitFor(Effect + "m_aFailed\n");
            quiz.Type("type " + Chat + "m_uiInputBox 10\n");
            quiz.Click(Chat + "m_objSendWordBtn");
            quiz.WaitFor(Effect + "m_aSuccess\n");
            // The question still runs (the effect's reopening may hide the party's window a moment).
            quiz.WaitFor(PartyFight + "m_objQuesetionTime/m_uiLabelQuesetionTimeType  \"Question ends in\"\n");

            Assert.Contains(Question + "m_uiLabelQuesetionHint  \"Type your answer in the union chat.\"\n", asked);
            message.UnionPartyActiveInfo part = Assert.Single(m_players.Role("quiz").Union.PartyActive);
            Assert.Equal(1, part.questionNum);
            Assert.Equal(10, part.activeNum);
        }

        /// <summary>Opens the union instance on the level being fought, whose detail shows the day's fights left: by its row,
        /// after the first fight by the list's button to the level being fought (the level's state InBattle).</summary>
        static string OpenFoughtLevel(PlayerRun player, int left)
        {
            string list = Players.OpenFunction(player, 79000184, Instance + "m_FightCountLabel  \"Entries: " + left + "/3\"\n");
            player.Click(left == 3 ? Level + "m_uiUpPoint/m_uiRootPoint" : Instance + "m_objQuickOpenCurLevel");
            return list + player.WaitFor(Detail + "m_uiFightTimesLabel  \"Entries: " + left + "/3\"\n");
        }

        [Fact]
        public void EachFightOfTheInstanceTakesOneOfTheDaysFightsAndWithNoneLeftTheCodesNotice()
        {
            const string Progress = Players.Ui + "ui_unioncopy_speedwindow(Clone)/";
            const string Damage = Players.Ui + "ui_unioncopy_rankwindow(Clone)/";
            PlayerRun bea = Bea();
            string opened = OpenFoughtLevel(bea, 3);
            // The level's damage list holds none; the members' progress, their fights left.
            bea.Click(Detail + "m_uiHurtRankBtn");
            bea.WaitFor(Damage + "m_ObjTip\n");
            Close(bea, Damage + "m_ObjCloseBtn", Damage);
            bea.Click(Instance + "m_objMemberProcessBtn");
            string progress = bea.WaitFor(Progress + "m_aListControl/unioncopy_speedwindowlist(Clone)/m_uiProgress  \"3/3\"\n");
            Close(bea, Progress + "m_ObjCloseBtn", Progress);
            string inside = "";
            string inspired = "";
            for (int left = 3; left > 0; left--)
            {
                if (left < 3)
                {
                    OpenFoughtLevel(bea, left);
                }
                // A fight left: the enter button takes the member to the instance's world, its quit back to the world's map.
                bea.Click(Detail + "m_uiEnterFightObj");
                inside = bea.WaitFor(screen => screen.Contains("\nMapConfig2201\n") && screen.Contains(Fight + "/m_uiBossHpPercentage  \"100.00%\"\n")
                    && screen.Contains(InInstance + "m_aInstanceQuitBtn\n"), "the union instance");
                if (left == 3)
                {
                    // Three inspires for their Silver, then the window shows the most.
                    for (int count = 1; count <= 3; count++)
                    {
                        bea.Click(Fight + "/m_uiBtnWorldBossInspire");
                        inspired = bea.WaitFor(Fight + "/m_uiInspireUpDetails  \"Boost: +" + count * 5 + "%\"\n");
                    }
                }
                bea.Click(InInstance + "m_aInstanceQuitBtn");
                bea.Click(Players.Ui + "ui_commontooltipwindow(Clone)/m_objRightBtn");
                bea.WaitFor(screen => screen.Contains("\nMapConfig1001\n") && !screen.Contains(InInstance) && !screen.Contains(Fight), "the world's map");
            }
            OpenFoughtLevel(bea, 0);
            bea.Click(Detail + "m_uiEnterFightObj");
            bea.WaitFor(Players.Notice + "  \"No entries are left.\"\n");
            Close(bea, Detail + "m_ObjCloseBtn", Detail);
            Close(bea, Instance + "m_objCloseBtn", Instance);

            Assert.Contains(Level + "m_uiLevelLabel  \"Wolf Hollow\"\n", opened);
            Assert.Contains(Level + "m_uiState  \"Fighting now\"\n", opened);
            Assert.Contains(Level + "m_uiState  \"Locked\"\n", opened);
            Assert.Contains(Detail + "m_uiMonsterName  \"Field Wolf\"\n", opened);
            Assert.Contains(Fight + "/m_uiLevelNum  \"Wolf Hollow\"\n", inside);
            Assert.Contains(Fight + "/m_uiBossName  \"Field Wolf\"\n", inside);
            Assert.DoesNotContain(Instance, inside);
            Assert.Equal(3, m_players.Role("bea").UnionInstanceFights);
            Assert.Contains(Progress + "m_aListControl/unioncopy_speedwindowlist(Clone)/m_uiJob  \"Chairman\"\n", progress);
            Assert.Contains(Fight + "/m_uiInsprieUpMaxSwitch\n", inspired);
        }

        [Fact]
        public void AMemberSignsUpForTheOperatingActivityOnceItsGoOpensTheDungeonAndThePartyTakenPartInGivesItsRewardOnce()
        {
            const string Row = Operate + "m_uiListControl/guild_operationitem(Clone)";
            const string Dungeon = Players.Ui + "ui_guilddigong_mainwindow(Clone)/";
            const string Fires = Players.Ui + "ui_guildparty_acitvityrankwindow(Clone)/";
            PlayerRun opa = UnionFundsTests.Chairman(m_players, "opa", "Feasters");
            string window = Players.OpenFunction(opa, 79000328, Operate + "m_uiJoinNumLabel  \"0 members signed up.\"\n");
            opa.Click(Operate + "m_uiSignUpBtn");
            string signed = opa.WaitFor(Operate + "m_uiJoinNumLabel  \"1 members signed up.\"\n");
            // The dungeon's row is in its Go: its click closes the window for the union dungeon's.
            string dungeonRow = Players.RowOf(window, Row, "/m_uiLabelTitle  \"Union dungeon\"");
            opa.Click(dungeonRow + "/m_objButton");
            string dungeon = opa.WaitFor(screen => screen.Contains(Dungeon + "UnionDungeonLv  \"Shadow Crypt\"\n") && !screen.Contains(Operate), "the union dungeon");
            Close(opa, Dungeon + "CloseButton", Dungeon);
            // The member takes part in the party (a fire), whose 30 minutes run out: its end is now.
            StartParty(opa);
            opa.Click(PartyFight + "OpenBonfire");
            opa.WaitFor(Fires + "m_uiLabelBonfireCD  \"A bonfire is free to light.\"\n");
            opa.Click(Fires + "AddFire");
            opa.WaitFor(Fires + "m_aVitalityPanel/m_aSelfInfo/m_uiLabelFire  \"1\"\n");
            Close(opa, Fires + "CloseSelf", Fires);
            m_players.Role("opa").Union.PartyEnd = (int)DateTimeOffset.UtcNow.ToUnixTimeSeconds();
            int contribution = m_players.Role("opa").Coin(10);
            string ended = Players.OpenFunction(opa, 79000328, Row + "/m_objReward\n");
            string partyRow = Players.RowOf(ended, Row, "/m_uiLabelTitle  \"Union party\"");
            opa.Click(partyRow + "/m_objButton");
            opa.WaitFor(Row + "/m_objRewarded\n");
            // Taken, the row takes no click; opened again it stays taken.
            opa.Click(partyRow + "/m_objButton");
            Close(opa, Operate + "m_uiClose", Operate);
            string again = Players.OpenFunction(opa, 79000328, Row + "/m_objRewarded\n");
            Close(opa, Operate + "m_uiClose", Operate);

            Assert.Contains(Operate + "m_uiSignUpGray\n", signed);
            Assert.Contains(m_players.Role("opa"), m_players.Role("opa").Union.OperationSignUps);
            Assert.Contains(Row + "/m_objGo\n", window.Split(Row + "\n")[int.Parse(dungeonRow.Substring(dungeonRow.LastIndexOf('#') + 1))]);
            Assert.Contains(Dungeon + "OpenButton\n", dungeon);
            Assert.Equal(partyRow, Players.RowOf(ended, Row, "/m_objReward"));
            Assert.Equal(partyRow, Players.RowOf(again, Row, "/m_objRewarded"));
            Assert.Equal(contribution + 1, m_players.Role("opa").Coin(10));
        }

        [Fact]
        public void TheUnionWarShowsTheSeasonTheLevelItTakesNoBattlesAndTheUnionsRanks()
        {
            const string Records = Players.Ui + "ui_unionbattlefieldsurfacewindow(Clone)/";
            const string Ranks = Players.Ui + "ui_unionbattlefieldrankwindow(Clone)/";
            PlayerRun bea = Bea();
            string window = Players.OpenFunction(bea, 79000327, War + "m_uiOpenTime  \"Your union is not in this round.\"\n");
            bea.Click(War + "m_objVsRecord");
            string records = bea.WaitFor(Records + "m_uiRecordList\n");
            Close(bea, Records + "m_aObjClose", Records);
            bea.Click(War + "m_objRankDetail");
            bea.WaitFor(Ranks + "m_uiItemList/battlefieldrank_listmodel(Clone)/uiName  \"Sentinels\"\n");
            bea.Click(Ranks + "m_uiTop100RankToggle");
            string best = bea.WaitFor(Ranks + "m_uiItemList/battlefieldrank_bestlistmodel(Clone)/uiName  \"Sentinels\"\n");
            Close(bea, Ranks + "m_uiCloseBtn", Ranks);
            Close(bea, War + "m_objColseCollider", War);

            Assert.DoesNotContain(Records + "m_uiRecordList/battlefieldsurfacewindow_listmodel(Clone)", records);
            Assert.Contains(Ranks + "m_uiItemList/battlefieldrank_bestlistmodel(Clone)/uiRatePoint  \"0\"\n", best);

            Assert.Contains(War + "m_uiSeasonTimeLabel  \"Season 2026.1 to 2030.12\"\n", window);
            // A union of the level the war takes (unionwarconfig's condition1, unionlevel's one level) sees its rank.
            Assert.Contains(War + "m_objRankRoot\n", window);
        }

        [Fact]
        public void TheChairmanChangesTheCrossServerWarsCallToArms()
        {
            PlayerRun bea = Bea();
            // Once the towers' info is in, the chairman's change button shows and its confirm does not.
            Players.OpenFunction(bea, 79000333, Towers + "m_objChangeContent\n");
            bea.WaitFor(screen => !screen.Contains(Towers + "m_objConfirmChange\n"), "the towers' info");
            ChangeCallToArms(bea, "To the towers!");
            Close(bea, Towers + "m_objColse", Towers);
            string again = Players.OpenFunction(bea, 79000333, Towers + "m_uiInput  [To the towers!]\n");
            // The window keeps the text the server took (2256): the opening text typed again after a change is a change.
            ChangeCallToArms(bea, "Hold the towers!");
            ChangeCallToArms(bea, "To the towers!");
            // Its battles' round robin holds no union (the match window's view has no close).
            bea.Click(Towers + "m_objVsRecord");
            bea.WaitFor(Players.Ui + "ui_unionbattlefieldmatchwindow(Clone)/m_uiCirculationNoData\n");
            // Its record opens the same window on the ranks of the season's week (moba_dragonwar's week_id): the unions (the
            // list shows its first four), no points.
            bea.Click(Towers + "m_objBattleRecord");
            string ranks = bea.WaitFor(screen => screen.Contains("/m_RankingUnionName  \"") && screen.Contains("/m_RankingBattlePoint  \"0.0\"\n"), "the week's ranks");
            Close(bea, Towers + "m_objColse", Towers);

            Assert.Contains(Towers + "m_objChangeContent\n", again);
            Assert.Contains(Players.Ui + "ui_unionbattlefieldmatchwindow(Clone)/m_uiTips  \"The first week's ranks\"\n", ranks);
        }

        void ChangeCallToArms(PlayerRun bea, string text)
        {
            // The answer to the change before (2256) resets the window's edit when it comes late: the change is made again.
            bea.WaitFor(screen =>
            {
                bool changed = m_players.Role("bea").Union.CallToArms == text;
                if (!changed && screen.Contains(Towers + "m_objChangeContent\n"))
                {
                    bea.Click(Towers + "m_objChangeContent");
                    bea.Type("type " + Towers + "m_uiInput " + text + "\n");
                    bea.Click(Towers + "m_objConfirmChange");
                }
                return changed;
            }, "the call to arms");
        }

        [Fact]
        public void TheInvasionShowsTheDefendingUnionAndJoiningBeforeItBeginsIsRefused()
        {
            PlayerRun bea = Bea();
            string window = Players.OpenFunction(bea, 79000329, Invasion + "m_uiDefendLabel  \"Sentinels\"\n");
            DateTime clicked = DateTime.Now;
            bool open = m_players.Server.UnionInvasion.Open();
            bea.Click(Invasion + "m_aEnterBtnObj");
            if (open)
            {
                // In the invasion's hours (20:00 to 20:30) the join is taken: the member leaves the territory again.
                bea.WaitFor(Players.Ui + "ui_unionintrusion_mainfightwindow(Clone)/theMonsterName");
                bea.Click(Players.Ui + "ui_unionintrusion_rulewindow(Clone)/m_objCloseBtn");
                bea.Click(Players.Ui + "ui_unionleabebutton(Clone)/m_objExitRoot");
                bea.Click(Players.Ui + "ui_commontooltipwindow(Clone)/m_objRightBtn");
                bea.WaitFor(screen => !screen.Contains(Players.Ui + "ui_unionintrusion_mainfightwindow(Clone)"), "the fight left");
            }
            else
            {
                // The client counts from its own clock (CGameMaster.CurServerTime: whole seconds, synced as it connected), behind
                // the test's by up to a second and half that sync's round trip: just past a minute it counts a minute more.
                string notice = bea.WaitFor(screen => screen.Contains(InvasionNotice(clicked)) || screen.Contains(InvasionNotice(clicked.AddMinutes(-1)))
                    || screen.Contains(InvasionNotice(DateTime.Now)), "the invasion's notice");
                // Past the day's invasion the code closes the window with its notice (UiUnionInvadeOpenWndLogic.cs:73-77).
                if (notice.Contains(Invasion + "m_aObjClose\n"))
                {
                    bea.Type("click " + Invasion + "m_aObjClose\n");
                }
            }

            Assert.Contains(Invasion + "m_uiSideLabel  \"Defending union\"\n", window);
            // In its hours the label counts down to its end (UiUnionInvadeOpenDesigner.TimeCounting).
            Assert.Contains(Invasion + "m_uiOpenTimeLabel  \"" + (open ? "Ends in " : "Begins at 20:00\"\n"), window);
        }

        /// <summary>The notice of joining at the time: the whole minutes to the invasion's 20:00:00 (at least 1), or once a
        /// minute past it, the day's invasion over.</summary>
        static string InvasionNotice(DateTime time)
        {
            int minutes = (int)(time.Date.AddHours(20) - time).TotalMinutes;
            return Players.Notice + "  \"" + (minutes < 0 ? "Today's invasion is over." : "The invasion begins in " + Math.Max(minutes, 1) + " minutes.") + "\"\n";
        }

        [Fact]
        public void TheInvasionBossListsTheUnionOnceItHeldOutInTheDaysInvasionAndTakesItsGoWhileTheBossFightIsOpen()
        {
            const string Boss = Players.Ui + "ui_unionintrusion_bossmainwindow(Clone)/";
            const string Listed = Boss + "m_uiUnionInfoTable/unionintrusionbossmain_listmodel(Clone)/";
            TimeSpan now = DateTime.Now.TimeOfDay;
            bool heldOut = now >= TimeSpan.Parse(Tables.Row("activebase", UnionInvasion.Activity)["end_time"]);
            bool open = heldOut && now < TimeSpan.Parse(Tables.Row("activebase", UnionInvasion.BossActivity)["end_time"]);
            PlayerRun bea = Bea();
            string lobby = Players.OpenFunction(bea, 79000330, heldOut ? Listed + "m_uiJoinMemberCountLabel  \"0/1\"\n" : Boss + "m_objWarn\n");
            bea.Click(Boss + "m_objBtnYes");
            // A taken Go closes the lobby for the boss fight's world; opened again, it counts the member gone to the fight.
            Players.OpenFunction(bea, 79000330, heldOut ? Listed + "m_uiJoinMemberCountLabel  \"" + (open ? 1 : 0) + "/1\"\n" : Boss + "m_objWarn\n");
            // The lobby has no close button: its backdrop closes it.
            bea.Click(Boss + "ui_commonblackbgwindow(Clone)");
            bea.WaitFor(screen => !screen.Contains(Boss), "the lobby closed");
            if (open)
            {
                // The boss fight's instance quit brings the member back to town (424).
                bea.Click(InInstance + "m_aInstanceQuitBtn");
                bea.Click(Players.Ui + "ui_commontooltipwindow(Clone)/m_objRightBtn");
                bea.WaitFor(screen => screen.Contains("\nMapConfig1001\n") && !screen.Contains(InInstance), "the world's map");
            }

            Assert.Equal(heldOut, lobby.Contains(Listed + "m_uiUnionNameLabel  \"Sentinels\"\n"));
            Assert.Equal(open, m_players.Role("bea").Union.InvadeBossFighters.Contains(m_players.Role("bea")));
        }

        [Fact]
        public void TheDragonVeinWarOpensItsMapOnTheUnionsLandWithItsTerritoriesHistoryAndRewards()
        {
            const string Status = Players.Ui + "ui_union_territoryservertipswindow(Clone)/";
            const string Map = Players.Ui + "ui_union_territorymapwindow(Clone)/";
            const string List = Players.Ui + "ui_union_territorymainwindow(Clone)/";
            const string Events = Players.Ui + "ui_union_territoryeventwindow(Clone)/";
            const string Rewards = Players.Ui + "ui_union_territoryrewardwindow(Clone)/";
            PlayerRun bea = Bea();
            Dictionary<string, string> war = Tables.Row("activebase", GameSession.DragonVeinActivity());
            TimeSpan now = DateTime.Now.TimeOfDay;
            if ((now < TimeSpan.Parse(war["open_time"]) || now >= TimeSpan.Parse(war["end_time"])) && DateTime.Now >= m_players.Server.DragonVeinOpenUntil)
            {
                // Outside its hours, and unless the console opened it, the war is closed.
                Players.OpenFunction(bea, 79000331, Status + "m_uiLabel  \"Local: the dragon vein war is not open.\"\n");
                Close(bea, Status + "m_uiCloseBtn", Status);
            }
            // Open, the war is in its first stage, declaring war, whose end the map counts down to (the map's name of it,
            // Declaration, is DeclareWar's); the list names it.
            DragonWarAt(1);
            Players.OpenFunction(bea, 79000331, Map + "m_uiSelfTerritoryItemObj/m_ObjRoot/territorymapview_domainmodel(Clone)/m_uiTerritoryName  \"Union land\"\n");
            // (A war just begun may show 10:01 where the client's clock of the server is a second behind.)
            bea.WaitFor(Map + "m_uiLeftTime  \"Declaring war ends in ");
            bea.Click(Map + "m_uiMyTerritory");
            bea.WaitFor(List + "m_uiListControl/territorymainwindow_montesmodel(Clone)/m_TerritoryName  \"Union land\"\n");
            // The land is held (Captured, which the list counts under its name E_OURSELF).
            bea.WaitFor(List + "m_uiCapturedNum  \"1\"\n");
            bea.WaitFor(List + "m_uiCurrentStage  \"Stage: declaring war\"\n");
            Close(bea, List + "m_objCloseBtn", List);
            bea.Click(Map + "m_uiHistoricalEvents");
            bea.WaitFor(Events + "m_uiEmptyListDisplay/m_uiEmptyListCharacter  \"No war history yet.\"\n");
            Close(bea, Events + "m_uicloseBtn", Events);
            bea.Click(Map + "m_uiBattlefieldReport");
            bea.WaitFor(Rewards + "m_objNone/m_uiNoneLabel  \"No battle rewards yet.\"\n");
            Close(bea, Rewards + "m_objCloseBtn", Rewards);
            Close(bea, Map + "m_uiCloseBtn", Map);
        }

        [Fact]
        public void TheUnionsTerritoriesGiveTheirDaysRewardOnceADayFromTheTerritoryList()
        {
            const string Map = Players.Ui + "ui_union_territorymapwindow(Clone)/";
            const string List = Players.Ui + "ui_union_territorymainwindow(Clone)/";
            PlayerRun dai = UnionFundsTests.Chairman(m_players, "dai", "Harvesters");
            DragonWarAt(1);
            int stones = m_players.Role("dai").Count(RoleState.StrengthenStone);
            // The server's day turns: the day's reward of the union's territories waits for the member (1772), its land's
            // specialty (a strengthening stone, as many as its production).
            m_players.Server.Open("day");
            Players.OpenFunction(dai, 79000331, Map + "m_uiMyTerritory\n");
            dai.Click(Map + "m_uiMyTerritory");
            dai.Click(List + "m_objRewardBtn");
            dai.WaitFor(screen => m_players.Role("dai").Count(RoleState.StrengthenStone) == stones + 1, "the day's reward");
            // Taken, it waits for the next day.
            dai.ClickUntil(List + "m_objRewardBtn", Players.Notice + "  \"There is no territory reward to take today.\"\n");
            Close(dai, List + "m_objCloseBtn", List);
            Close(dai, Map + "m_uiCloseBtn", Map);
        }

        /// <summary>The console's "open dragonwar" until its war is in the stage (E_DragonVeinActivityStage): each line ends
        /// the open war's stage, and opens a closed war at its first (also in the day's war hours, 21:00 to 22:00, whose own
        /// stage carries the earlier tests' bids and sign-ups).</summary>
        void DragonWarAt(int stage)
        {
            DateTime end;
            while (DateTime.Now >= m_players.Server.DragonVeinOpenUntil || GameSession.DragonVeinStage(m_players.Server, out end) != stage)
            {
                m_players.Server.Open("dragonwar");
            }
        }

        [Fact]
        public void AMemberStaysInTheUnionsLandWhoseRewardWaitsItsHoursAndTheChairmanSendsItAway()
        {
            const string Item = Players.Ui + "ui_union_territorymainwindow(Clone)/m_uiListControl/territorymainwindow_montesmodel(Clone)/";
            const string Stay = Players.Ui + "ui_union_territorysettledwindow(Clone)/";
            const string Members = Players.Ui + "ui_union_settledmemberwindow(Clone)/";
            const string Ask = Players.Ui + "ui_commontooltipwindow(Clone)/";
            PlayerRun sal = UnionFundsTests.Chairman(m_players, "sal", "Settlers");
            DragonWarAt(1);
            Players.OpenFunction(sal, 79000331, Players.Ui + "ui_union_territorymapwindow(Clone)/m_uiMyTerritory\n");
            sal.Click(Players.Ui + "ui_union_territorymapwindow(Clone)/m_uiMyTerritory");
            sal.Click(Item + "m_objClick");
            sal.WaitFor(Ask + "m_UILabelMsgContent  \"Stay in this territory?\"\n");
            sal.Click(Ask + "m_objRightBtn");
            sal.WaitFor(Players.Notice + "  \"You are staying in the territory.\"\n");
            sal.Click(Item + "m_objTerritoryClick");
            string stay = sal.WaitFor(Stay + "m_uiCountDownLabel  \"Staying: 1/10  ");
            sal.Click(Stay + "m_uiAwardBtn");
            sal.WaitFor(Players.Notice + "  \"The stay's reward is not ready yet.\"\n");
            sal.Click(Stay + "m_uiMemberDetailBtn");
            sal.WaitFor(Members + "m_aListControl/settledmemberwindow_infomodel(Clone)/theName_label  \"" + m_players.Role("sal").Info.roleName + "\"\n");
            sal.Click(Members + "m_aListControl/settledmemberwindow_infomodel(Clone)/theCancleEnter_button");
            sal.Click(Ask + "m_objRightBtn");
            sal.WaitFor(screen => screen.Contains(Members + "m_uiEnterPeople  \"Staying: 0/10\"\n") && screen.Contains(Stay + "m_uiCountDownLabel  \"Staying: 0/10  Not staying\"\n"), "the member sent away");
            Close(sal, Members + "m_uiCloseBtn", Members);
            Close(sal, Stay + "m_uiCloseBtn", Stay);
            Close(sal, Players.Ui + "ui_union_territorymainwindow(Clone)/m_objCloseBtn", Players.Ui + "ui_union_territorymainwindow(Clone)/");
            Close(sal, Players.Ui + "ui_union_territorymapwindow(Clone)/m_uiCloseBtn", Players.Ui + "ui_union_territorymapwindow(Clone)/");

            Assert.Contains(Stay + "m_uiTable/territorysettledwindow_itemmodel(Clone)/m_LabelName  \"Strengthening stone\"\n", stay);
            Assert.Equal(0, m_players.Role("sal").DragonVeinStay);
        }

        [Fact]
        public void TheMapsDonationOpensTheDonationsWhoseDragonVeinDonationRaisesTheUnionsWarFunds()
        {
            const string Map = Players.Ui + "ui_union_territorymapwindow(Clone)/";
            const string Donate = Players.Ui + "ui_union_donatewindow(Clone)/";
            PlayerRun fay = UnionFundsTests.Chairman(m_players, "fay", "Vanguard");
            RoleState role = m_players.Role("fay");
            DragonWarAt(1);
            int silver = role.Coin(2);
            int funds = role.Union.WarFunds;
            Players.OpenFunction(fay, 79000331, Map + "m_uiDonate\n");
            fay.Click(Map + "m_uiDonate");
            // The fourth donation is the dragon vein's: its price is war_donation_price's for the role's count of them.
            int price = role.DragonVeinDonations < 4 ? 200 : 400;
            string window = fay.WaitFor(Donate + "Donate4/tec_cost_num  \"" + price + "\"\n");
            fay.Click(Donate + "Donate4/m_objClick");
            fay.WaitFor(screen => role.Union.WarFunds == funds + 500, "the war funds");
            Close(fay, Donate + "m_objClose", Donate);
            Close(fay, Map + "m_uiCloseBtn", Map);

            Assert.Contains(Donate + "Donate4/m_uiTypeName  \"Dragon vein donation\"\n", window);
            Assert.Equal(silver - price, role.Coin(2));
        }

        [Fact]
        public void TheChairmanDeclaresWarOnATerritoryFromTheWarFundsRaisesTheBidInTheAuctionAndTheMembersSignUpForItsBattle()
        {
            const string Detail = Players.Ui + "ui_union_territorytipswindow(Clone)/";
            const string Signed = Players.Ui + "ui_union_territorytrusteeshipwindow(Clone)/m_aListControl/territorytrusteeshipwindow_model(Clone)/";
            const string Map = Players.Ui + "ui_union_territorymapwindow(Clone)/";
            const string Territory = Map + "m_uiTerritoryItemObj0/m_ObjRoot/territorymapview_domainmodel(Clone)/";
            const string Declare = Players.Ui + "ui_union_auctiontipswindow(Clone)/";
            const string Donate = Players.Ui + "ui_union_donatewindow(Clone)/";
            const string Records = Players.Ui + "ui_union_territoryeventwindow(Clone)/";
            const string Ask = Players.Ui + "ui_commontooltipwindow(Clone)/";
            const string List = Players.Ui + "ui_union_territorymainwindow(Clone)/";
            PlayerRun vic = UnionFundsTests.Chairman(m_players, "vic", "Claimants");
            DragonWarAt(1);
            Players.OpenFunction(vic, 79000331, Territory + "m_uiTerritoryName  \"Eastern Vein\"\n");
            vic.Click(Territory + "m_uiBoxCollider");
            vic.WaitFor(Declare + "m_uilabelcurrenthave  \"War funds: 0\"\n");
            // The contribute button opens the donations, whose dragon vein donation gives the war funds.
            vic.Click(Declare + "m_uispiritmoneycontributebtn");
            vic.Click(Donate + "Donate4/m_objClick");
            vic.WaitFor(Declare + "m_uilabelcurrenthave  \"War funds: 500\"\n");
            Close(vic, Donate + "m_objClose", Donate);
            // A bid above the war funds is refused; one within them declares war.
            vic.Type("type " + Declare + "m_uilabelcansackcount 600\n");
            vic.Click(Declare + "m_uimakesuredeclarewarbtn");
            vic.WaitFor(Players.Notice + "  \"The bid is above the union's war funds.\"\n");
            vic.Type("type " + Declare + "m_uilabelcansackcount 300\n");
            vic.Click(Declare + "m_uimakesuredeclarewarbtn");
            vic.WaitFor(Ask + "m_UILabelMsgContent  \"Declare war on this territory for 300 war funds?\"\n");
            vic.Click(Ask + "m_objRightBtn");
            vic.WaitFor(screen => screen.Contains(Declare + "m_uilabelhadsack  \"Bid: 300\"\n") && screen.Contains(Declare + "m_uilabelcurrenthave  \"War funds: 200\"\n"), "the declaration");
            vic.Click(Declare + "m_uideclarewarlistbtn");
            vic.WaitFor(Records + "m_aListControl/territoryeventwindow_listmodel(Clone)/m_uiEvent  \"Claimants declared war with 300 war funds.\"\n");
            Close(vic, Records + "m_uicloseBtn", Records);
            Close(vic, Declare + "m_uicloseBtn", Declare);
            // The union's territories count it to attack (ToAttack, the list's E_ENEMY).
            vic.Click(Map + "m_uiMyTerritory");
            vic.WaitFor(List + "m_uiToAttackNum  \"1\"\n");
            Close(vic, List + "m_objCloseBtn", List);
            Close(vic, Map + "m_uiCloseBtn", Map);
            // In the auction the union that declared raises its bid by the territory's auction_fare.
            DragonWarAt(2);
            Players.OpenFunction(vic, 79000331, Territory + "m_uiBoxCollider\n");
            vic.Click(Territory + "m_uiBoxCollider");
            vic.Click(Declare + "m_uiauctionbtn");
            vic.WaitFor(Ask + "m_UILabelMsgContent  \"Raise the bid by 100 war funds?\"\n");
            vic.Click(Ask + "m_objRightBtn");
            vic.WaitFor(Declare + "m_uilabelhadsack  \"Bid: 400\"\n");
            Close(vic, Declare + "m_uicloseBtn", Declare);
            // The union's war history (1304 -> 1305) holds its declaration and raise.
            vic.Click(Map + "m_uiHistoricalEvents");
            string history = vic.WaitFor(Records + "m_aListControl/territoryeventwindow_listmodel(Clone)/m_uiEvent  \"Claimants declared war with 300 war funds.\"\n");
            Close(vic, Records + "m_uicloseBtn", Records);
            Close(vic, Map + "m_uiCloseBtn", Map);
            Assert.Equal(100, m_players.Role("vic").Union.WarFunds);
            // The rows hide the empty text.
            Assert.DoesNotContain("m_uiEmptyListCharacter", history);

            // The union bid most: in the sign-up its members sign up for the territory's battle, which its leaders list and
            // send a member in by themselves.
            DragonWarAt(3);
            Players.OpenFunction(vic, 79000331, Territory + "m_uiBoxCollider\n");
            vic.Click(Territory + "m_uiBoxCollider");
            vic.Click(Detail + "m_uiNormalSignUpBtn");
            vic.WaitFor(Players.Notice + "  \"You signed up for the battle.\"\n");
            vic.WaitFor(Detail + "m_uiNormalSignUpBtnLabel  \"Signed up\"\n");
            vic.Click(Detail + "m_uiSignUpControlBtn");
            vic.WaitFor(Signed + "theStateInfo  \"Signed up\"\n");
            vic.Click(Signed + "trusteeshipBtn");
            vic.Click(Ask + "m_objRightBtn");
            vic.WaitFor(Signed + "theStateInfo  \"Sent in by the leaders\"\n");
            Close(vic, Players.Ui + "ui_union_territorytrusteeshipwindow(Clone)/m_uiCloseBtn", Players.Ui + "ui_union_territorytrusteeshipwindow(Clone)/");
            Close(vic, Detail + "m_uiCloseBtn", Detail);
            Close(vic, Map + "m_uiCloseBtn", Map);

            // As the battle begins the member signed up is told (1759), whose box enters it (1291): the battle's world, where
            // the battle's state shows (302).
            DragonWarAt(4);
            // The map tags the territory the member signed up for (its stage Excitation, the declared Battle).
            Players.OpenFunction(vic, 79000331, Territory + "m_uiSignUp\n");
            Close(vic, Map + "m_uiCloseBtn", Map);
            EnterDragonVeinBattle(vic);
            vic.WaitFor(screen => m_players.Role("vic").MapId == 3611 && screen.Contains("m_aSceneName  \"Dragon vein battle\"\n")
                && screen.Contains(Players.Ui + "ui_union_territoryrulewindow(Clone)"), "the battle's world");
            // There its skills (1721, dragon_skill): a use (1722 -> 1723) costs its level's stone; a second within its cool down is
            // refused by the code.
            const string Skill = Players.Ui + "ui_dragonvein_skillwindow(Clone)/m_uiTable/skill_model(Clone)/";
            int stones = m_players.Role("vic").Count(RoleState.StrengthenStone);
            vic.WaitFor(Skill + "m_uiName  \"War drums\"\n");
            vic.Click(Skill + "m_objClick");
            vic.WaitFor(Players.Notice + "  \"The war drums beat: +10% courage in this battle.\"\n");
            vic.Click(Skill + "m_objClick");
            vic.WaitFor(Players.Notice + "  \"The skill is cooling down.\"\n");
            Assert.Equal(stones - 1, m_players.Role("vic").Count(RoleState.StrengthenStone));
            Assert.Equal(1, m_players.Role("vic").DragonVeinSkillUses[1]);

            // The battle ends with its stage: the union came and no one held the territory, so it won it (its report, 1292 ->
            // 1293) and holds it (1280 -> 1281 lists it with the union's land). Its member is sent back to town, out of the battle.
            DragonWarAt(5);
            vic.WaitFor(screen => m_players.Role("vic").MapId == 1001 && screen.Contains("m_aSceneName  \"Stone Town[c](Line 1)\"\n"), "the town");
            BattleResult(vic);
            Assert.Equal(0, m_players.Role("vic").DragonVeinBattle);
            Assert.Empty(m_players.Role("vic").DragonVeinSkillUses);
            Players.OpenFunction(vic, 79000331, Map + "m_uiBattlefieldReport\n");
            vic.Click(Map + "m_uiBattlefieldReport");
            string report = vic.WaitFor(Players.Ui + "ui_union_territoryrewardwindow(Clone)/m_uiListControl/territoryrewardwindow_model(Clone)/m_TerritoryName  \"Eastern Vein\"\n");
            Close(vic, Players.Ui + "ui_union_territoryrewardwindow(Clone)/m_objCloseBtn", Players.Ui + "ui_union_territoryrewardwindow(Clone)/");
            vic.Click(Map + "m_uiMyTerritory");
            vic.WaitFor(Players.Ui + "ui_union_territorymainwindow(Clone)/m_uiListControl/territorymainwindow_montesmodel(Clone)/m_TerritoryName  \"Eastern Vein\"\n");
            // Its attack is over: it is held with the land (the list's E_ENEMY, E_OURSELF are ToAttack, Captured).
            vic.WaitFor(screen => screen.Contains(List + "m_uiCapturedNum  \"2\"\n") && screen.Contains(List + "m_uiToAttackNum  \"0\"\n"), "the territories held");
            Close(vic, List + "m_objCloseBtn", List);
            Close(vic, Map + "m_uiCloseBtn", Map);
            Assert.Contains("territoryrewardwindow_model(Clone)/m_objReward\n", report);
            Assert.DoesNotContain("m_uiNoneLabel", report);
            Assert.Same(m_players.Role("vic").Union, m_players.Server.DragonVeinHolders[10001]);

            // The next war: another union won the territory's auction (the vote test's lines), so its holder's list counts it
            // to defend (ToDefend, the list's E_ENEMY_die), and the territory's window signs the holder's member up for its battle.
            PlayerRun bea = Bea();
            RoleState beaRole = m_players.Role("bea");
            DragonWarAt(1);
            lock (m_players.Server.SocialLock)
            {
                m_players.Server.DragonVeinBids[10001] = new Dictionary<UnionState, int> { { beaRole.Union, 300 } };
            }
            DragonWarAt(3);
            Players.OpenFunction(vic, 79000331, Map + "m_uiMyTerritory\n");
            vic.Click(Map + "m_uiMyTerritory");
            vic.WaitFor(screen => screen.Contains(List + "m_uiToDefendNum  \"1\"\n") && screen.Contains(List + "m_uiCapturedNum  \"1\"\n"), "the territory to defend");
            Close(vic, List + "m_objCloseBtn", List);
            vic.Click(Territory + "m_uiBoxCollider");
            vic.WaitFor(Detail + "m_uiUnionInfo_LeftPanel/m_uiUnionName  \"Union: Sentinels\"\n");
            vic.Click(Detail + "m_uiNormalSignUpBtn");
            vic.WaitFor(Detail + "m_uiNormalSignUpBtnLabel  \"Signed up\"\n");
            Close(vic, Detail + "m_uiCloseBtn", Detail);
            Close(vic, Map + "m_uiCloseBtn", Map);
            lock (m_players.Server.SocialLock)
            {
                m_players.Server.DragonVeinSigns[beaRole] = new[] { 10001, 1 };
            }
            // Both sides enter the battle, each with its own vote; the attacker has no more members there than the holder, which
            // keeps the territory, and each side's report lists its battle.
            DragonWarAt(4);
            foreach (PlayerRun member in new[] { vic, bea })
            {
                EnterDragonVeinBattle(member);
            }
            CardOf(vic, m_players.Role("vic"));
            CardOf(bea, beaRole);
            // Each side's HUD names the attacker first and the holder second (302: defendCamp, ownerUnionName, enemyUnionName).
            const string Vs = Players.Ui + "ui_dragonprogresswindows(Clone)/m_aVsInfoRoot/ui_dragonvein_coursevswindow(Clone)/";
            vic.WaitFor(screen => screen.Contains(Vs + "m_uiLabelOur  \"Enemy: Sentinels\"\n") && screen.Contains(Vs + "m_uiLabelEnemy  \"Ours: Claimants\"\n"), "the defence");
            bea.WaitFor(screen => screen.Contains(Vs + "m_uiLabelOur  \"Ours: Sentinels\"\n") && screen.Contains(Vs + "m_uiLabelEnemy  \"Enemy: Claimants\"\n"), "the attack");
            // The attacker's auto fight fells the holder's member, whose relive near (39 -> 38) brings it back at the entry.
            const string Dead = Players.Ui + "ui_resurrectionwindow(Clone)/";
            bea.Click(Players.Ui + "ui_littlechatwindow(Clone)/m_objAutoFightButton");
            vic.WaitFor(Dead + "m_labelKillerInfo  \"You were defeated by " + beaRole.Info.roleName + ".\"\n");
            bea.Click(Players.Ui + "ui_littlechatwindow(Clone)/m_objAutoFightButton");
            // Both HUDs count the fall to the attacker, first as its name (491: each side's own kills and the other's).
            foreach (PlayerRun member in new[] { vic, bea })
            {
                member.WaitFor(screen => screen.Contains(Vs + "m_uiLabelOurKillNum  \"1\"\n") && screen.Contains(Vs + "m_uiLabelEnemyKillNum  \"0\"\n"), "the fall counted");
            }
            vic.Click(Dead + "m_aNearByReliveBtn");
            vic.WaitFor(screen => !screen.Contains(Dead) && m_players.Role("vic").Hp == RoleState.RoleMaxHp, "the holder's member back");
            DragonWarAt(5);
            // Each side's member gets the battle's result (493) as it is sent out: its window, Win where its side kept or took
            // the territory, then the battle's best and its own counts from the falls.
            vic.WaitFor(Result + "m_aWinObj\n");
            bea.WaitFor(Result + "m_aFailObj\n");
            string[] vicResult = BattleResult(vic);
            string[] beaResult = BattleResult(bea);
            var reports = new List<string>();
            foreach (PlayerRun member in new[] { vic, bea })
            {
                member.WaitFor(screen => screen.Contains("m_aSceneName  \"Stone Town[c](Line 1)\"\n"), "the town");
                Players.OpenFunction(member, 79000331, Map + "m_uiBattlefieldReport\n");
                member.Click(Map + "m_uiBattlefieldReport");
                reports.Add(member.WaitFor(Players.Ui + "ui_union_territoryrewardwindow(Clone)/m_uiListControl/territoryrewardwindow_model(Clone)/m_TerritoryName  \"Eastern Vein\"\n"));
                Close(member, Players.Ui + "ui_union_territoryrewardwindow(Clone)/m_objCloseBtn", Players.Ui + "ui_union_territoryrewardwindow(Clone)/");
                Close(member, Map + "m_uiCloseBtn", Map);
            }

            Assert.Contains("territoryrewardwindow_model(Clone)/m_objReward\n", reports[0]);
            Assert.Contains("territoryrewardwindow_model(Clone)/m_objNoReward\n", reports[1]);
            Assert.Same(m_players.Role("vic").Union, m_players.Server.DragonVeinHolders[10001]);
            // The attacker's member felled the holder's once: the battle's MVP, and the best of the holder's enemies (the
            // holder's member felled none, so its own side lists no one).
            string beaName = "  \"" + beaRole.Info.roleName + "\"\n";
            Assert.Contains(Best + "m_aDragonVeinMvpPanel/m_uiLabelPlayerName" + beaName, vicResult[0]);
            Assert.Contains(Best + "m_ltDragonVeinEnemyMvpPanelList0/m_uiLabelPlayerName" + beaName, vicResult[0]);
            Assert.Contains(Best + "m_ltDragonVeinEnemyMvpPanelList0/m_uiMvpTitleLabel  \"Most kills\"\n", vicResult[0]);
            Assert.Contains(Best + "m_uiEnemyUnionName  \"Sentinels\"\n", vicResult[0]);
            Assert.DoesNotContain(Best + "m_ltDragonVeinOurMvpPanelList0", vicResult[0]);
            Assert.Contains(Own + "m_aKillCount  \"0\"\n", vicResult[1]);
            Assert.Contains(Own + "m_aRankNum  \"2\"\n", vicResult[1]);
            Assert.Contains(Best + "m_ltDragonVeinOurMvpPanelList1/m_uiMvpTitleLabel  \"Longest streak\"\n", beaResult[0]);
            Assert.Contains(Own + "m_aKillCount  \"1\"\n", beaResult[1]);
            Assert.Contains(Own + "m_aKillContinueCount  \"1\"\n", beaResult[1]);
        }

        [Fact]
        public void TheChairmansWithdrawalOfTheDeclarationCancelledLeavesTheRaiseAfterItARaise()
        {
            const string Map = Players.Ui + "ui_union_territorymapwindow(Clone)/";
            const string Territory = Map + "m_uiTerritoryItemObj0/m_ObjRoot/territorymapview_domainmodel(Clone)/";
            const string Declare = Players.Ui + "ui_union_auctiontipswindow(Clone)/";
            const string Donate = Players.Ui + "ui_union_donatewindow(Clone)/";
            const string Ask = Players.Ui + "ui_commontooltipwindow(Clone)/";
            PlayerRun wes = UnionFundsTests.Chairman(m_players, "wes", "Waverers");
            DragonWarAt(1);
            Players.OpenFunction(wes, 79000331, Territory + "m_uiBoxCollider\n");
            wes.Click(Territory + "m_uiBoxCollider");
            wes.Click(Declare + "m_uispiritmoneycontributebtn");
            wes.Click(Donate + "Donate4/m_objClick");
            wes.WaitFor(screen => m_players.Role("wes").Union.WarFunds >= 400, "the war funds");
            Close(wes, Donate + "m_objClose", Donate);
            wes.Type("type " + Declare + "m_uilabelcansackcount 300\n");
            wes.Click(Declare + "m_uimakesuredeclarewarbtn");
            wes.Click(Ask + "m_objRightBtn");
            wes.WaitFor(Declare + "m_uilabelhadsack  \"Bid: 300\"\n");
            // The withdrawal's ask is cancelled; the raise confirmed after it raises the bid (1282 of type 1), withdrawing nothing.
            wes.Click(Declare + "m_uicancelwarbtn");
            wes.WaitFor(Ask + "m_UILabelMsgContent  \"Withdraw the declaration of war? Its war funds come back.\"\n");
            wes.Click(Ask + "m_objLeftBtn");
            wes.Type("type " + Declare + "m_uilabelcansackcount 100\n");
            wes.Click(Declare + "m_uimakesuredeclarewarbtn");
            wes.WaitFor(Ask + "m_UILabelMsgContent  \"Raise the bid by 100 war funds?\"\n");
            wes.Click(Ask + "m_objRightBtn");
            wes.WaitFor(Declare + "m_uilabelhadsack  \"Bid: 400\"\n");
            Close(wes, Declare + "m_uicloseBtn", Declare);
            Close(wes, Map + "m_uiCloseBtn", Map);
        }

        /// <summary>The battle's result window on the member's screen (it opens 5 s after 493 and confirms itself after 30 s),
        /// whose confirm opens the battle's best, continued to the member's own counts and closed; gives both screens.</summary>
        static string[] BattleResult(PlayerRun member)
        {
            // The window takes no confirm in its first 2 s (UiDragonVeinResultLogic's interval).
            string best = member.ClickUntil(Result + "ClickConfirm", Best + "m_uiOwnerUnionName");
            member.Click(Best + "m_uiButtonContinue");
            string own = member.WaitFor(Own + "m_aKillCount");
            Close(member, Own + "m_uiButtonClose", Mvp);
            return new[] { best, own };
        }

        /// <summary>The box that tells a member signed up that the battle began, and the graphics ask, enter the battle.</summary>
        static void EnterDragonVeinBattle(PlayerRun player)
        {
            const string Ask = Players.Ui + "ui_commontooltipwindow(Clone)/";
            player.WaitFor(Ask + "m_UILabelMsgContent  \"The dragon vein battle has begun. Enter it?\"\n");
            player.Click(Ask + "m_objLeftBtn");
            player.WaitFor(Ask + "m_UILabelMsgContent  \"The battle is crowded: switch to the fastest graphics before entering?\"\n");
            player.Click(Ask + "m_objRightBtn");
            player.WaitFor("ui_dragonprogresswindows(Clone)");
        }

        /// <summary>The card of the candidate on the member's vote window (484), once it lists the candidates.</summary>
        static string CardOf(PlayerRun member, RoleState candidate)
        {
            const string Vote = "ui_dragonvein_selectleader(Clone)/m_lDragonVeinSelectLeaderPanelList";
            string name = "/m_aPlayerName  \"" + candidate.Info.roleName + "\"\n";
            string screen = member.WaitFor(shown => shown.Contains(Vote + "0" + name) || shown.Contains(Vote + "1" + name), "the vote's candidates");
            return Vote + (screen.Contains(Vote + "0" + name) ? "0/" : "1/");
        }

        /// <summary>The member votes for the candidate (485), its ask answered.</summary>
        static void VoteFor(PlayerRun member, RoleState candidate)
        {
            const string Ask = Players.Ui + "ui_commontooltipwindow(Clone)/";
            member.Click(CardOf(member, candidate) + "m_aCastVoteBtn");
            member.WaitFor(Ask + "m_UILabelMsgContent  \"Vote for " + candidate.Info.roleName + " to lead the battle?\"\n");
            member.Click(Ask + "m_objRightBtn");
        }

        [Fact]
        public void TheDragonVeinBattlesLeaderCallsItsMembersToGatherAndOneThatAnswersGoesToItsPlace()
        {
            const string Map = Players.Ui + "ui_union_territorymapwindow(Clone)/";
            const string Territory = Map + "m_uiTerritoryItemObj0/m_ObjRoot/territorymapview_domainmodel(Clone)/";
            const string Declare = Players.Ui + "ui_union_auctiontipswindow(Clone)/";
            const string Donate = Players.Ui + "ui_union_donatewindow(Clone)/";
            const string Detail = Players.Ui + "ui_union_territorytipswindow(Clone)/";
            const string Ask = "ui_commontooltipwindow(Clone)/";
            PlayerRun gus = UnionFundsTests.Chairman(m_players, "gus", "Gatherers");
            PlayerRun mel = UnionRequestsTests.Member(m_players, gus, "Gatherers", "mel");
            // The union declares war on the territory, attacks it and its members sign up for its battle.
            DragonWarAt(1);
            Players.OpenFunction(gus, 79000331, Territory + "m_uiBoxCollider\n");
            gus.Click(Territory + "m_uiBoxCollider");
            gus.Click(Declare + "m_uispiritmoneycontributebtn");
            gus.Click(Donate + "Donate4/m_objClick");
            gus.WaitFor(screen => m_players.Role("gus").Union.WarFunds >= 300, "the war funds");
            Close(gus, Donate + "m_objClose", Donate);
            gus.Type("type " + Declare + "m_uilabelcansackcount 300\n");
            gus.Click(Declare + "m_uimakesuredeclarewarbtn");
            gus.Click(Players.Ui + Ask + "m_objRightBtn");
            gus.WaitFor(Declare + "m_uilabelhadsack  \"Bid: 300\"\n");
            Close(gus, Declare + "m_uicloseBtn", Declare);
            Close(gus, Map + "m_uiCloseBtn", Map);
            DragonWarAt(3);
            foreach (PlayerRun member in new[] { gus, mel })
            {
                Players.OpenFunction(member, 79000331, Territory + "m_uiBoxCollider\n");
                member.Click(Territory + "m_uiBoxCollider");
                member.Click(Detail + "m_uiNormalSignUpBtn");
                member.WaitFor(Detail + "m_uiNormalSignUpBtnLabel  \"Signed up\"\n");
                Close(member, Detail + "m_uiCloseBtn", Detail);
                Close(member, Map + "m_uiCloseBtn", Map);
            }
            DragonWarAt(4);
            // Both vote for the chairman, the battle's leader, whose window opens (486, 498).
            RoleState leader = m_players.Role("gus");
            foreach (PlayerRun member in new[] { gus, mel })
            {
                EnterDragonVeinBattle(member);
                VoteFor(member, leader);
            }
            gus.WaitFor(Players.Ui + "ui_dragonvein_coursewindow(Clone)/m_uiCallItemPanel/m_objCollider\n");
            // The leader stands elsewhere; its window's call (1228) asks the other member to gather (478), whose Go (479) takes
            // it to the leader's place.
            leader.X += 10;
            gus.Click(Players.Ui + "ui_dragonvein_coursewindow(Clone)/m_uiCallItemPanel/m_objCollider");
            mel.WaitFor(Ask + "m_UILabelMsgContent  \"" + leader.Info.roleName + " calls you to gather.\"\n");
            mel.Click(Ask + "m_objRightBtn");
            mel.WaitFor(screen => m_players.Role("mel").X == leader.X && m_players.Role("mel").Y == leader.Y, "the member at the leader's place");
            Assert.True(leader.DragonVeinCallEnd > DateTime.Now);
            // The call's answer (1229) shows its cool down on the leader's call button (dragonwar's comeon_cd); a second call
            // within it calls no one, and the button counts what is left of it down to its end.
            const string Call = Players.Ui + "ui_dragonvein_coursewindow(Clone)/m_uiCallItemPanel/";
            gus.WaitFor(screen => screen.Contains(Call + "uiSpriteIconCD") && screen.Contains(Call + "m_CDTime  \""), "the call's cool down");
            gus.Click(Call + "m_objCollider");
            gus.WaitFor(screen => screen.Contains(Call + "m_objCollider\n") && !screen.Contains(Call + "uiSpriteIconCD"), "the cool down's end");
            Assert.DoesNotContain("calls you to gather.", mel.Show());
            // The battle's pillars stand in its world (90, small_dragonpost); the leader's window, opened out, names one the
            // target (489 -> 490 to the members, 495: the target's cool down on its button).
            const string Pillar = Players.Ui + "ui_dragonvein_coursewindow(Clone)/trsListParent/dragonveincoursewindow_buttonmodel(Clone)/";
            mel.WaitFor("\nsprite" + (GameSession.DragonVeinPillarSprite + 2) + "\n");
            gus.Click(Players.Ui + "ui_dragonvein_coursewindow(Clone)/m_aButton");
            gus.Click(Pillar + "m_objCollider");
            gus.WaitFor(screen => screen.Contains(Pillar + "uiSpriteIconCD") && screen.Contains(Pillar + "m_CDTime  \""), "the target's cool down");
            Assert.True(leader.DragonVeinTargetEnd > DateTime.Now);
        }

        [Fact]
        public void TheBattlesMembersVoteOnceEachForItsLeaderWhoIsTheCandidateWithTheMostVotes()
        {
            PlayerRun kay = UnionFundsTests.Chairman(m_players, "kay", "Electors");
            PlayerRun mia = UnionRequestsTests.Member(m_players, kay, "Electors", "mia");
            RoleState miaRole = m_players.Role("mia");
            // The union won the territory's auction and both members signed up for its battle (the declaration test's lines).
            DragonWarAt(1);
            lock (m_players.Server.SocialLock)
            {
                m_players.Server.DragonVeinBids[10001] = new Dictionary<UnionState, int> { { miaRole.Union, 300 } };
            }
            DragonWarAt(3);
            lock (m_players.Server.SocialLock)
            {
                m_players.Server.DragonVeinSigns[m_players.Role("kay")] = new[] { 10001, 1 };
                m_players.Server.DragonVeinSigns[miaRole] = new[] { 10001, 1 };
            }
            DragonWarAt(4);
            // Each enters the battle, where the vote's window lists its candidates, the members signed up.
            string card = null;
            foreach (PlayerRun player in new[] { kay, mia })
            {
                EnterDragonVeinBattle(player);
                card = CardOf(player, miaRole);
            }
            // The chairman votes for the member, whose card counts it.
            VoteFor(kay, miaRole);
            kay.WaitFor(screen => screen.Contains(card + "m_aVoteCount  \"1\"\n") && screen.Contains(card + "m_aCastVoteFinishedBtn\n"), "the vote counted");
            Assert.Null(m_players.Server.DragonVeinVotes[(10001, miaRole.Union)].Leader);
            // The last member signed up votes: the candidate with the most votes leads the battle.
            VoteFor(mia, miaRole);
            foreach (PlayerRun player in new[] { kay, mia })
            {
                player.WaitFor(card + "m_aDragonKingSpecialEffectObj\n");
            }
            // The battle's stage turns to its fight (498), in which its leader's window opens.
            mia.WaitFor(Players.Ui + "ui_dragonvein_coursewindow(Clone)\n");
            Assert.Equal(miaRole, m_players.Server.DragonVeinVotes[(10001, miaRole.Union)].Leader);
        }

        [Fact]
        public void AnEscortTeamsCartGoesFromTheEscortMasterToTheDeliveryPointWhereItsMemberTakesTheReward()
        {
            const string Team = Players.Ui + "ui_union_escortteamwindow(Clone)/";
            const string Carts = "UI Root 2dUI High/2dUI High Camera/ui_union_escortwindow(Clone)/";
            const string Escorting = Players.Ui + "ui_union_escortstationwindow(Clone)/";
            const string Over = Players.Ui + "ui_commontooltipitemwindow(Clone)/";
            PlayerRun esc = UnionFundsTests.Chairman(m_players, "esc", "Convoy");
            int stones = m_players.Role("esc").Count(RoleState.StrengthenStone);
            // The refresh's Gold (its coins' message comes before the answers that open the windows), which the code counts
            // before it asks for another cart.
            m_players.Server.SessionOf("esc").AddCoin(1, 10);
            Players.OpenFunction(esc, 79003107, Team + "clickCreateEscortTeamBtn\n");
            esc.Click(Team + "clickCreateEscortTeamBtn");
            // The team made, its window opens again on it.
            esc.WaitFor(Team + "stateLabel  \"Waiting to start the escort\"\n");
            esc.Click(Team + "clickStartBtn");
            // The day's count is unionconfig's escort_day_time; a refresh takes the other cart for its Gold.
            string carts = esc.WaitFor(Carts + "m_uiTodayEscortTimes  \"Escorts left today: 3\"\n");
            esc.Click(Carts + "m_uiRandomCarObj");
            esc.WaitFor(Carts + "DartCarItemPanels1/m_aSelected\n");
            // Started from the world, the role walks to the union territory's Escort Master, whose service opens the
            // team window there; started there, the escort runs.
            esc.Click(Carts + "m_uiStartEscortBtn");
            esc.WaitFor(screen => screen.Contains("m_aSceneName  \"Union territory\"\n") && screen.Contains("\nsprite" + GameSession.EscortMasterSprite + "\n")
                && screen.Contains(Team + "clickStartBtn\n") && !screen.Contains(Carts), "the team window at the Escort Master");
            esc.Click(Team + "clickStartBtn");
            esc.Click(Carts + "m_uiStartEscortBtn");
            // The cart runs and the role follows it; it stops following, and follows again.
            esc.WaitFor(Escorting + "m_uiCancel\n");
            // Following the cart, the auto fight stays off (State_Escort, eStateRoleWithGold: FollowCar).
            esc.ClickUntil(Players.Ui + "ui_littlechatwindow(Clone)/m_objAutoFightButton", PvpWindowTests.Notice("You cannot do this while escorting."));
            esc.Click(Escorting + "m_uiCancel");
            esc.WaitFor(Escorting + "m_uiFollowCar\n");
            esc.Click(Escorting + "m_uiFollowCar");
            esc.WaitFor(Escorting + "m_uiStateLabel  \"The cart arrived: deliver it.\"\n");
            esc.Click(Escorting + "m_uiPayment");
            string over = esc.WaitFor(Over + "m_uiLabelContent  \"Escorts left today: 2\"\n");
            esc.Click(Over + "LeftBtnClick");
            esc.WaitFor(screen => !screen.Contains(Escorting) && !screen.Contains(Over), "the escort over");

            Assert.Contains(Carts + "DartCarItemPanels0/m_aSelected\n", carts);
            Assert.Contains(Over + "m_uiLabelCostTitle  \"The cart arrived. Your reward:\"\n", over);
            // The gold cart's reward.
            Assert.Equal(stones + 4, m_players.Role("esc").Count(RoleState.StrengthenStone));
        }

        [Fact]
        public void ARoleOfAnotherUnionRobsAnEscortTeamsCartWhoseOwnerCallsForHelpAndDeliversItLost()
        {
            const string Team = Players.Ui + "ui_union_escortteamwindow(Clone)/";
            const string Carts = "UI Root 2dUI High/2dUI High Camera/ui_union_escortwindow(Clone)/";
            const string Escorting = Players.Ui + "ui_union_escortstationwindow(Clone)/";
            const string Over = Players.Ui + "ui_commontooltipitemwindow(Clone)/";
            const string Robbed = Players.Ui + "ui_union_escortrobtipswindow(Clone)/";
            PlayerRun dru = UnionFundsTests.Chairman(m_players, "dru", "Drovers");
            PlayerRun rob = UnionFundsTests.Chairman(m_players, "rob", "Bandits");
            RoleState druRole = m_players.Role("dru");
            int stones = druRole.Count(RoleState.StrengthenStone);
            // Each walks to the Escort Master in the union territory by its escort window's start.
            foreach (PlayerRun player in new[] { rob, dru })
            {
                Players.OpenFunction(player, 79003107, Team + "clickCreateEscortTeamBtn\n");
                player.Click(Team + "clickCreateEscortTeamBtn");
                player.WaitFor(Team + "stateLabel  \"Waiting to start the escort\"\n");
                player.Click(Team + "clickStartBtn");
                player.Click(Carts + "m_uiStartEscortBtn");
                player.WaitFor(screen => screen.Contains("m_aSceneName  \"Union territory\"\n") && screen.Contains(Team + "clickStartBtn\n") && !screen.Contains(Carts), "the team window at the Escort Master");
            }
            // Rob escorts a cart of his own to the delivery point and delivers it, where he stays.
            rob.Click(Team + "clickStartBtn");
            rob.Click(Carts + "m_uiStartEscortBtn");
            rob.WaitFor(Escorting + "m_uiStateLabel  \"The cart arrived: deliver it.\"\n");
            rob.Click(Escorting + "m_uiPayment");
            rob.WaitFor(Over + "m_uiLabelCostTitle  \"The cart arrived. Your reward:\"\n");
            rob.Click(Over + "LeftBtnClick");
            int robStones = m_players.Role("rob").Count(RoleState.StrengthenStone);
            // Dru's cart sets out, without him; rob's auto fight hits it on its way. The auto fight takes the cart for its
            // target while it stands (CLogicInteractionAim.TabChangeAim), so it is on before the cart comes.
            Func<string, int> events = screen => screen.Split('\n').Count(line => line == Players.NewEvent);
            int before = events(dru.Show());
            rob.Click(Players.Ui + "ui_littlechatwindow(Clone)/m_objAutoFightButton");
            dru.Click(Team + "clickStartBtn");
            dru.Click(Carts + "m_uiStartEscortBtn");
            dru.Click(Escorting + "m_uiCancel");
            dru.WaitFor(Escorting + "m_uiFollowCar\n");
            // The label shows from the first hit to 5 s after the last (CartQuiet), and not once the cart has arrived (the arrival's
            // text comes first); on a loaded machine the auto fight may reach the cart only there: the robbery's event stays.
            dru.WaitFor(screen => screen.Contains(Escorting + "m_uiStateLabel  \"The cart is under attack!\"\n") || events(screen) > before, "the cart under attack");
            // Robbed, the cart goes on broken; its new event opens the robbers' window, which names rob.
            dru.WaitFor(screen => events(screen) > before, "the robbery's new event");
            dru.Click(Players.NewEvent + "#" + (before + 1));
            dru.WaitFor(Robbed + "m_rolesTable/escortrobtipswindow_personagemodel(Clone)/m_uiLabelName  \"" + m_players.Role("rob").Info.roleName + "\"\n");
            rob.WaitFor(screen => m_players.Role("rob").Count(RoleState.StrengthenStone) == robStones + 1, "the robber's take");
            dru.Click(Robbed + "m_uiCloseBtn");
            // The owner's call for help in the union's chat: once the cart stands at the delivery point, its link leads him
            // there, where he delivers it.
            string help = "[url=unionEscort:" + druRole.Info.roleId + "][u][c][00ff00]" + druRole.Info.roleName + "'s cart is under attack: come and help![-][/c][/u][/url]";
            const string Chat = Players.Ui + "ui_bigchatwindow(Clone)/";
            const string Link = Chat + "ChannelFamily/m_uiTableChat/selfchat_model(Clone)/m_trsChatRoot/Label(Clone)";
            dru.WaitFor(Escorting + "m_uiPayment\n");
            dru.Click(Players.Ui + "ui_littlechatwindow(Clone)/m_objOpenBigChat");
            dru.Click(Chat + "ChannelFamily/m_uiToggleChoose");
            dru.WaitFor(Link + "  \"" + help + "\"\n");
            dru.Click(Link);
            dru.WaitFor(Over + "m_uiLabelCostTitle  \"The cart was lost. Your reward:\"\n");

            // The silver cart's fail reward.
            Assert.Equal(stones + 1, druRole.Count(RoleState.StrengthenStone));
        }

        [Fact]
        public void TheUnionWindowsWarehouseActivityAsksForItsGoodsOfWhichNoAuctionLeftAny()
        {
            const string Warehouse = Players.Ui + "ui_auctionwarehousewindow(Clone)/";
            const string Row = Players.Ui + "ui_union_mainwindow(Clone)/m_uiActivityTable/unionmain_activitylistmodel(Clone)/m_uiTable/unionmain_activitymodel(Clone)";
            PlayerRun bea = Bea();
            string union = Players.OpenFunction(bea, 79000055, Row + "/m_uiLabelTitle  \"Union warehouse\"\n");
            bea.Click(Players.RowOf(union, Row, "/m_uiLabelTitle  \"Union warehouse\"") + "/m_uiObjBoxCollider");
            string warehouse = bea.WaitFor(Warehouse + "noItemTip\n");
            Close(bea, Warehouse + "closePanelBtn", Warehouse);
            UnionFundsTests.CloseFrame(bea);

            Assert.Contains(Warehouse + "bottomTipLabel  \"The union keeps here what its auctions did not sell.\"\n", warehouse);
        }

        [Fact]
        public void TheUnionWindowsActivitiesListTheOrdersAndTheDragonTeamWhichOpenTheirWindows()
        {
            // The activities' second row: red packets, then the orders and the dragon team (unionactivity 10 and 16).
            const string Row = Players.Ui + "ui_union_mainwindow(Clone)/m_uiActivityTable/unionmain_activitylistmodel(Clone)#2/m_uiTable/unionmain_activitymodel(Clone)";
            const string Team = Players.Ui + "ui_goldteam_mainwindow(Clone)/";
            PlayerRun bea = Bea();
            string union = Players.OpenFunction(bea, 79000055, "/unionmain_activitymodel(Clone)/m_uiLabelTitle  \"Dragon team\"\n");
            bea.Click(Row + "#2/m_uiObjBoxCollider");
            bea.WaitFor(Orders + "m_uiBtnCheckHelp\n");
            Close(bea, Orders + "m_uiBtnClose", Orders);
            bea.Click(Row + "#3/m_uiObjBoxCollider");
            bea.WaitFor(Team + "m_CreateBtn\n");
            Close(bea, Team + "m_CloseBtn", Team);
            UnionFundsTests.CloseFrame(bea);

            Assert.Contains("/unionmain_activitymodel(Clone)/m_uiLabelTitle  \"Union orders\"\n", union);
        }

        [Fact]
        public void AUnionsFoundingRedPacketGoesFromItsBoxToTheMembersWhoTakeAShareEach()
        {
            const string Window = Players.Ui + "ui_redbag_mainwindow(Clone)/";
            const string Opened = Players.Ui + "ui_redbag_worldwindow(Clone)/";
            const string Box = Window + "m_uiRedBagTable/redbag_main_storagemodel(Clone)/";
            PlayerRun red = UnionFundsTests.Chairman(m_players, "red", "Lanterns");
            int silver = m_players.Role("red").Coin(2);
            Players.OpenFunction(red, 79000055, "/unionmain_activitymodel(Clone)/m_uiLabelTitle  \"Red packets\"\n");
            red.Click(Players.Ui + "ui_union_mainwindow(Clone)/m_uiActivityTable/unionmain_activitylistmodel(Clone)#2/m_uiTable/unionmain_activitymodel(Clone)/m_uiObjBoxCollider");
            red.WaitFor(Window + "m_uiNullRedBag\n");
            red.Click(Window + "m_uiRedBagWarehouse");
            string box = red.WaitFor(Box + "m_uiRedBagNember  \"1000\"\n");
            // The packet in the box lights the union window's warehouse activity (E_UAT_Warehouse, unionactivity 19).
            const string Tile = Players.Ui + "ui_union_mainwindow(Clone)/m_uiActivityTable/unionmain_activitylistmodel(Clone)/m_uiTable/unionmain_activitymodel(Clone)";
            red.WaitFor(Tile + "/m_uiLabelTitle  \"Union warehouse\"\n" + Tile + "/m_uiObjBoxCollider\n" + Tile + "/m_uiRedPoint\n");
            red.Click(Box + "m_uiRedEnvelopes");
            red.WaitFor(Players.Ui + "ui_mainwindow(Clone)/m_aRedBag/mainwindow_redbag(Clone)/m_uiRedBagTypeName  \"Union packet\"\n");
            // The box is empty now.
            red.Click(Window + "m_uiOneKeySysPacketObj");
            red.WaitFor(PvpWindowTests.Notice("The box holds no red packet."));
            // The pushed packet's line in the mini chat (E_ChatNoticeType RedPacket).
            red.WaitFor("Me[-][/c]:Sent a red packet.\"\n");
            const string Row = Window + "m_uiRedBagReceiveTable/redbag_main_listmodel(Clone)/";
            red.Click(Window + "m_uiGetRedBag");
            // To take (HasBeenReceived: the row's Unseal), then taken (NotReceived: its Close).
            red.WaitFor(Row + "m_uiAvailable\n");
            red.Click(Row + "m_uiRedBagButton");
            string opened = red.WaitFor(Opened + "m_uiMyRedBagNember  \"200\"\n");
            Close(red, Opened + "m_uiClose", Opened);
            string taken = red.WaitFor(Row + "m_uiPolishedOrReceived  \"Received\"\n");
            Close(red, Window + "m_uiClose", Window);
            UnionFundsTests.CloseFrame(red);
            // The big chat's union tab holds the packet's card, whose button shows the taken packet (Can_View_Owner).
            const string Card = Players.Ui + "ui_bigchatwindow(Clone)/ChannelFamily/m_uiTableChat/bigchatwindow_mineredbagmodel(Clone)/";
            red.Click(Players.Ui + "ui_littlechatwindow(Clone)/m_objOpenBigChat");
            red.Click(Players.Ui + "ui_bigchatwindow(Clone)/ChannelFamily/m_uiToggleChoose");
            red.WaitFor(Card + "m_uiRedBagLabType  \"Union packet\"\n");
            red.Click(Card + "m_uiRedBagButton");
            red.WaitFor(Opened + "m_uiRedBagNember  \"1/5\"\n");

            Assert.Contains(Box + "m_uiLeaveMessage  \"A red packet for the union's founding.\"\n", box);
            Assert.Contains(Opened + "m_uiRedBagNember  \"1/5\"\n", opened);
            Assert.Contains(Row + "m_uiNotAvailable\n", taken);
            Assert.DoesNotContain(Row + "m_uiAvailable\n", taken);
            Assert.Equal(silver + 200, m_players.Role("red").Coin(2));
        }

        [Fact]
        public void TheOneKeySendEmptiesTheBoxAndTheOneKeyTakeTakesAShareOfEachPacketLeftOnce()
        {
            const string Window = Players.Ui + "ui_redbag_mainwindow(Clone)/";
            const string Opened = Players.Ui + "ui_redbag_worldwindow(Clone)/";
            PlayerRun rob = UnionFundsTests.Chairman(m_players, "rob", "Lamps");
            int silver = m_players.Role("rob").Coin(2);
            Players.OpenFunction(rob, 79000055, "/unionmain_activitymodel(Clone)/m_uiLabelTitle  \"Red packets\"\n");
            rob.Click(Players.Ui + "ui_union_mainwindow(Clone)/m_uiActivityTable/unionmain_activitylistmodel(Clone)#2/m_uiTable/unionmain_activitymodel(Clone)/m_uiObjBoxCollider");
            rob.Click(Window + "m_uiRedBagWarehouse");
            rob.WaitFor(Window + "m_uiRedBagTable/redbag_main_storagemodel(Clone)/m_uiRedBagNember  \"1000\"\n");
            // All the box's packets sent (2028 operation 1 -> 2029, then the box again, 990): the box is empty.
            rob.Click(Window + "m_uiOneKeySysPacketObj");
            rob.WaitFor(Window + "m_uiWarehouseNullRedBag\n");
            // The packet to take (HasBeenReceived, as the client reads it): the one-key take takes its share (2028 operation 0 -> 984, 2029).
            rob.Click(Window + "m_uiGetRedBag");
            rob.WaitFor(Window + "m_uiRedBagReceiveTable/redbag_main_listmodel(Clone)/m_uiRedBagButton\n");
            rob.Click(Window + "m_uiOneKeyRecieveRedPacketObj");
            rob.WaitFor(Opened + "m_uiMyRedBagNember  \"200\"\n");
            Close(rob, Opened + "m_uiClose", Opened);
            // None is left to take: the code's notice, nothing is sent.
            rob.Click(Window + "m_uiOneKeyRecieveRedPacketObj");
            rob.WaitFor(PvpWindowTests.Notice("No red packet is left to take."));
            Close(rob, Window + "m_uiClose", Window);
            UnionFundsTests.CloseFrame(rob);

            Assert.Equal(silver + 200, m_players.Role("rob").Coin(2));
        }

        [Fact]
        public void TheAuctionOpensTheShopFrameWhichHasNoAuctionTab()
        {
            PlayerRun bea = Bea();
            string frame = Players.OpenFunction(bea, 79000320, Players.Ui + "ui_cofcwindow(Clone)\n");
            UnionFundsTests.CloseFrame(bea);

            // Its tabs: the mall, the shop and the market (OpenShop's rows).
            string tab = UnionFundsTests.Frame + "m_uiTableBtnGroup/commonbigbgwindow_togglemodel(Clone)\n";
            Assert.Equal(3, frame.Split(tab).Length - 1);
        }
    }
}
