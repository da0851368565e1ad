/*
 * Tests the union funds features from the client side. A PlayerRun clicks and types by widget path
 * and waits for screen text, whose lines are a widget path, optionally followed by two spaces and
 * its quoted label. Checks read both that text and the server's RoleState. Chairman creates a
 * user's union on its first call and returns the role in the world. OpenTab, MakeDonation and
 * CloseFrame each leave no window open, so every step starts from the world view. The Players
 * fixture is shared by all tests, so roles, unions and their funds carry over between tests. Each
 * test therefore measures values before acting and asserts on differences.
 */
using System.Text.RegularExpressions;
using GameServer;
using Xunit;

namespace Game.Tests
{
    // The union's funds and what they buy, played from the world by a union's chairman (Player against the stand-in
    // server): donations, the buildings, the tech study, the exchange, the activities with the union dungeon, the store.
    // Each test tops up what it spends with donations of its own (five a day), so the tests hold in any order.
    public class UnionFundsTests : IClassFixture<Players>
    {
        /// <summary>
        /// Public so other test classes can close the same union frame.
        /// </summary>
        public const string Frame = Players.Ui + "ui_commonbigbgwindow(Clone)/";
        const string Donate = Players.Ui + "ui_union_donatewindow(Clone)/";
        const string Build = Players.Ui + "ui_union_buildwindow(Clone)/";
        const string Tech = Players.Ui + "ui_union_explainwindow(Clone)/";
        const string Exchange = Players.Ui + "ui_union_exchangewindow(Clone)/m_aShopPanel/";
        const string Activity = Players.Ui + "ui_union_activitywindow(Clone)/";
        const string Dungeon = Players.Ui + "ui_guilddigong_mainwindow(Clone)/";
        const string Store = Players.Ui + "ui_union_depositwindow(Clone)/";
        const string TakeOut = Players.Ui + "ui_union_takeout window(Clone)/";
        const string Tips = Players.Ui + "ui_comparewindow(Clone)/trsTips/";
        const string Confirm = Players.Ui + "ui_deposittooltipwindow(Clone)/";
        const string Ask = Players.Ui + "ui_commontooltipwindow(Clone)/";

        readonly Players m_players;

        public UnionFundsTests(Players players)
        {
            m_players = players;
        }

        /// <summary>The user's role in the world, the chairman of a union of that name (created on the first call).</summary>
        public static PlayerRun Chairman(Players players, string user, string union)
        {
            PlayerRun player = players.InWorld(user);
            if (players.Role(user).Union == null)
            {
                // With no union, function 79000055 opens the union list. For a role with a union,
                // OpenTab uses the same function to reach the union's main window.
                Players.OpenFunction(player, 79000055, Players.Ui + "ui_union_listwindow(Clone)\n");
                player.Click(Players.Ui + "ui_union_listwindow(Clone)/m_aCreateUnion");
                player.Type("type " + Players.Ui + "ui_union_creatwindow(Clone)/m_uiUnionNameInput " + union + "\n");
                player.Click(Players.Ui + "ui_union_creatwindow(Clone)/m_uiCreateBtn");
                // Creation is asked about in the common tooltip, and its right button accepts.
                player.Click(Ask + "m_objRightBtn");
                // The main window showing the typed name is the proof that the server made the
                // union.
                player.WaitFor(Players.Ui + "ui_union_mainwindow(Clone)/m_uiBasicInfoPanel/m_uiLabelUnionName  \"" + union + "\"\n");
                CloseFrame(player);
            }
            return player;
        }

        public static void CloseFrame(PlayerRun player)
        {
            player.Click(Frame + "CloseWindow");
            // Waits until no screen line contains the frame's path, so the next click is not aimed
            // at a closing window.
            player.WaitFor(screen => !screen.Contains(Frame), "the frame closed");
        }

        /// <summary>Opens the union frame on its tab (2 buildings, 3 activities, 5 tech study, 6 exchange).</summary>
        static string OpenTab(PlayerRun player, int tab, string window)
        {
            // Function 79000055 opens the union's main window inside the frame, and the tab toggle
            // then switches it.
            Players.OpenFunction(player, 79000055, Players.Ui + "ui_union_mainwindow(Clone)\n");
            player.Click(Frame + "m_uiTableBtnGroup/commonbigbgwindow_togglemodel(Clone)#" + tab + "/m_uiToggle");
            // Returns the screen as it first showed the window, so callers can assert on the tab's
            // opening state.
            return player.WaitFor(window);
        }

        static int LeftDonations(string screen)
        {
            // Regex.Escape makes the path's brackets and dots match literally. The capture is the
            // digits of the remaining-donations label.
            return int.Parse(Regex.Match(screen, Regex.Escape(Donate + "m_uiLeftCount  \"") + "([0-9]+)").Groups[1].Value);
        }

        /// <summary>Makes the donation (1 Silver, 3 Gold) in the donation window and closes it.</summary>
        static void MakeDonation(PlayerRun player, int donation)
        {
            // Reads how many donations are left today before donating, for example 5.
            int left = LeftDonations(Players.OpenFunction(player, 79000321, Donate + "m_uiLeftCount  \""));
            player.Click(Donate + "Donate" + donation + "/m_objClick");
            // Waiting for one less (4 in that example) confirms the server accepted the donation
            // before the window is closed.
            player.WaitFor(Donate + "m_uiLeftCount  \"" + (left - 1) + "\"\n");
            player.Click(Donate + "m_objClose");
            player.WaitFor(screen => !screen.Contains(Donate), "the donation window closed");
        }

        [Fact]
        public void ADonationGivesContributionAndFundsAndOneInJadeTheRoleLacksAsksToRecharge()
        {
            PlayerRun ann = Chairman(m_players, "ann", "Knights");
            RoleState role = m_players.Role("ann");
            // The values before donating: coin 2 (the silver paid), coin 10 (contribution) and the
            // union's funds.
            int silver = role.Coin(2);
            int contribution = role.Coin(10);
            int funds = role.Union.Money;
            // The donation window's text as it opened is kept, so its labels can be checked before
            // any click changes them.
            string window = Players.OpenFunction(ann, 79000321, Donate + "m_uiLeftCount  \"");
            int left = LeftDonations(window);
            ann.Click(Donate + "Donate1/m_objClick");
            ann.WaitFor(Donate + "m_uiLeftCount  \"" + (left - 1) + "\"\n");
            ann.Click(Donate + "Donate2/m_objClick");
            // The second donation is one the role cannot pay for, so a recharge question appears.
            ann.WaitFor(Ask + "m_UILabelMsgContent  \"Not enough Jade. Go to recharge?\"\n");
            // The left button declines the recharge, and the donation window is closed afterwards.
            ann.Click(Ask + "m_objLeftBtn");
            ann.Click(Donate + "m_objClose");
            ann.WaitFor(screen => !screen.Contains(Donate) && !screen.Contains(Ask), "the windows closed");

            Assert.Contains(Donate + "Donate1/m_uiTypeName  \"Silver donation\"\n", window);
            Assert.Contains(Donate + "Donate1/tec_cost_num  \"500\"\n", window);
            // The silver donation costs 500 silver and gives 10 contribution and 100 union funds.
            Assert.Equal(silver - 500, role.Coin(2));
            Assert.Equal(contribution + 10, role.Coin(10));
            Assert.Equal(funds + 100, role.Union.Money);
            // Today's donations count is what was used before this test plus this one. With 3 left
            // it is 5 - 3 + 1 = 3.
            Assert.Equal(5 - left + 1, role.UnionDonations);
        }

        [Fact]
        public void TheChairmanRaisesTheTreasuryFromTheFundsAndTheWarehouseWaitsForIt()
        {
            PlayerRun ann = Chairman(m_players, "ann", "Knights");
            RoleState role = m_players.Role("ann");
            // The Treasury upgrade below costs 1000 funds, so a Gold donation tops the funds up
            // when they fall short.
            if (role.Union.Money < 1000)
            {
                MakeDonation(ann, 3);
            }
            int funds = role.Union.Money;
            // The building selected at first needs the Treasury at level 2, so upgrading it must
            // fail.
            string tab = OpenTab(ann, 2, Build + "thelimit_label  \"Requires the Treasury at level 2.\"\n");
            ann.Click(Build + "OnClickTheUpGradeBuild");
            ann.WaitFor(Players.Notice + "  \"Raise the Treasury first.\"\n");
            // The refused upgrade leaves building 1 at level 1.
            Assert.Equal(1, role.Union.BuildingLevel(1));
            // The test selects the second building item and upgrades it.
            ann.Click(Build + "buildingItemPos/unionbuild_topmodel(Clone)#2/OnClickTheBuildingItem");
            ann.Click(Build + "OnClickTheUpGradeBuild");
            string raised = ann.WaitFor(Build + "buildingItemPos/unionbuild_topmodel(Clone)/thebuildingLevel  \"2\"\n");
            CloseFrame(ann);

            Assert.Contains(Build + "buildingItemPos/unionbuild_topmodel(Clone)/thebuildingName  \"Treasury\"\n", tab);
            Assert.Contains(Build + "theMoney  \"" + funds + " / 500\"\n", tab);
            // The money line after the upgrade shows the funds less the 1000 the upgrade took.
            Assert.Contains(Build + "theMoney  \"" + (funds - 1000) + " / 0\"\n", raised);
            Assert.Equal(2, role.Union.BuildingLevel(3));
            Assert.Equal(funds - 1000, role.Union.Money);
        }

        [Fact]
        public void TheUnionRisesToTheLevelThatAllItsBuildingsReached()
        {
            PlayerRun lev = Chairman(m_players, "lev", "Builders");
            RoleState role = m_players.Role("lev");
            const string Building = Build + "buildingItemPos/unionbuild_topmodel(Clone)";
            MakeDonation(lev, 3);
            MakeDonation(lev, 3);
            // Two Gold donations into the new union's empty funds show 2000 here.
            OpenTab(lev, 2, Build + "theMoney  \"2000 / 500\"\n");
            // The treasury (1000 funds), then the warehouse (500), at level 2: so is the union.
            lev.Click(Building + "#2/OnClickTheBuildingItem");
            lev.Click(Build + "OnClickTheUpGradeBuild");
            // 2000 less the Treasury's 1000 leaves 1000.
            lev.WaitFor(Build + "theMoney  \"1000 / 0\"\n");
            lev.Click(Building + "/OnClickTheBuildingItem");
            lev.Click(Build + "OnClickTheUpGradeBuild");
            // 1000 less the Warehouse's 500 leaves 500.
            lev.WaitFor(Build + "theMoney  \"500 / 0\"\n");
            // The first tab is the main window, whose level label must now read 2.
            lev.Click(Frame + "m_uiTableBtnGroup/commonbigbgwindow_togglemodel(Clone)/m_uiToggle");
            lev.WaitFor(Players.Ui + "ui_union_mainwindow(Clone)/m_uiBasicInfoPanel/m_uiLabelLevel  \"2\"\n");
            CloseFrame(lev);

            Assert.Equal(2, role.Union.Level);
        }

        [Fact]
        public void ABuildingIsFoundByItsIdNotByItsLevel()
        {
            var union = new RENLABEX.Game.CUnionInfo(new message.UnionInfo());
            // The list holds id 3 at level 1 first and id 1 at level 3 second.
            union.UnionBuildingList.Add(new RENLABEX.Game.CUnionBuildingInfo(3, 1));
            union.UnionBuildingList.Add(new RENLABEX.Game.CUnionBuildingInfo(1, 3));

            // A lookup by level would return the first entry. The id lookup must return the
            // second.
            RENLABEX.Game.CUnionBuildingInfo building = union.GetUnionBuildingInfo(1);
            Assert.NotNull(building);
            Assert.Equal(1, building.m_nBuildingId);
            Assert.Equal(3, building.m_nBuildingLvl);
            // No building has id 2, so the lookup gives null.
            Assert.Null(union.GetUnionBuildingInfo(2));
        }

        [Fact]
        public void TheUnionLevelsTipGoesToTheBuildings()
        {
            PlayerRun ann = Chairman(m_players, "ann", "Knights");
            Players.OpenFunction(ann, 79000055, Players.Ui + "ui_union_mainwindow(Clone)\n");
            ann.Click(Players.Ui + "ui_union_mainwindow(Clone)/m_uiBasicInfoPanel/m_uiObjLevelTipBtn");
            // The level tip opens the common tooltip, whose right button leads to the buildings.
            string ask = ann.WaitFor(Ask + "m_objRightBtn");
            ann.Click(Ask + "m_objRightBtn");
            string tab = ann.WaitFor(Build + "buildingItemPos/unionbuild_topmodel(Clone)/thebuildingName  \"Warehouse\"\n");
            CloseFrame(ann);

            Assert.Contains(Ask + "m_UILabelMsgContent  \"The union rises in level as its buildings are raised. Go to the buildings?\"", ask);
            // The buildings tab opens with the tooltip already gone.
            Assert.DoesNotContain(Ask, tab);
        }

        [Fact]
        public void AMemberLearnsATechnologyForContributionAndOneForAMedalItLacksIsRefused()
        {
            PlayerRun ann = Chairman(m_players, "ann", "Knights");
            RoleState role = m_players.Role("ann");
            // Each silver donation gives 10 contribution (see the donation test), so donations are
            // repeated until the 20 the technology costs is covered.
            while (role.Coin(10) < 20)
            {
                MakeDonation(ann, 1);
            }
            int contribution = role.Coin(10);
            string tab = OpenTab(ann, 5, Tech + "m_uiTec_name  \"Vitality\"\n");
            // The second technology needs a medal the role lacks, so its upgrade is refused with a
            // notice.
            ann.Click(Tech + "m_uiItemList/unionexplain_leftmodel(Clone)#2/tec_switch");
            ann.WaitFor(Tech + "m_uiTec_name  \"Fortitude\"\n");
            ann.Click(Tech + "m_objUpgrade");
            ann.WaitFor(Players.Notice + "  \"Not enough lord's medals.\"\n");
            ann.Click(Tech + "m_uiItemList/unionexplain_leftmodel(Clone)#1/tec_switch");
            ann.WaitFor(Tech + "m_uiTec_name  \"Vitality\"\n");
            ann.Click(Tech + "m_objUpgrade");
            // The first technology is bought for contribution, and its current level becomes 1.
            string learned = ann.WaitFor(Tech + "tec_curLevel  \"1\"\n");
            CloseFrame(ann);

            Assert.Contains(Tech + "tec_curLevel  \"0\"\n", tab);
            Assert.Contains(Tech + "tec_nextLevelNum  \"Hit points +10\"\n", tab);
            Assert.Contains(Tech + "tec_curLevelNum  \"Hit points +10\"\n", learned);
            // The server records the learned technology under id 1 and no entry for the refused
            // one.
            Assert.Equal(101, role.UnionTechs[1]);
            Assert.False(role.UnionTechs.ContainsKey(2));
            // Exactly the 20 contribution were taken.
            Assert.Equal(contribution - 20, role.Coin(10));
        }

        [Fact]
        public void AnEquipmentPawnedAtTheExchangeLeavesTheBagForItsListAndGivesTokens()
        {
            PlayerRun ann = Chairman(m_players, "ann", "Knights");
            RoleState role = m_players.Role("ann");
            string bagCell = Exchange + "m_aListControlBag/backpackwindow_itemmodel(Clone)";
            OpenTab(ann, 6, bagCell + "\n");
            // Two refreshes in a row: the second is refused as too soon.
            ann.Click(Exchange + "m_RefreshBtn");
            ann.Click(Exchange + "m_RefreshBtn");
            ann.WaitFor(Players.Notice + "  \"Wait a moment before refreshing again.\"\n");
            ann.Click(bagCell + "/OnSelected");
            ann.Click(Tips + "ui_commonitemtipswindow(Clone)/m_objExchangeBtn");
            string confirm = ann.WaitFor(Confirm + "m_uiContent  \"Pawn Cloth robe for 10 exchange tokens?\"\n");
            // Asked not to ask again (the pawn's Save is the declared UnionExchangePawn), the necklace goes without it.
            ann.Click(Confirm + "m_uiTipBtn");
            ann.Click(Confirm + "m_uiRightBtn");
            ann.WaitFor(Exchange + "m_aListControlStorage/backpackwindow_itemmodel(Clone)\n");
            ann.Click(bagCell + "/OnSelected");
            ann.Click(Tips + "ui_commonitemtipswindow(Clone)/m_objExchangeBtn");
            // The exchange takes the necklace before its tokens are paid.
            ann.WaitFor(screen => role.Union.ExchangeGoods.Count == 2 && role.Coin(34) == 30, "the necklace pawned");
            CloseFrame(ann);

            // The first confirmation offered its right button before anything was pawned.
            Assert.Contains(Confirm + "m_uiRightBtn\n", confirm);
            Assert.Equal(RoleState.ClothRobe, role.Union.ExchangeGoods[0].itemModelId);
            // The pawned robe is no longer among the role's equipment.
            Assert.Null(role.Equips.Find(equip => equip.itemModelId == RoleState.ClothRobe));
            Assert.Equal(30, role.Coin(34));
        }

        [Fact]
        public void AnEquipmentTakenOutOfTheExchangeGoesBackToTheBagForItsTokens()
        {
            PlayerRun flo = Chairman(m_players, "flo", "Wardens");
            RoleState role = m_players.Role("flo");
            string bagCell = Exchange + "m_aListControlBag/backpackwindow_itemmodel(Clone)";
            string storageCell = Exchange + "m_aListControlStorage/backpackwindow_itemmodel(Clone)";
            const string Record = Players.Ui + "ui_union_exchangewindow(Clone)/m_aRecordPanel/m_uiListControl/recordwindow_lablemodel(Clone)";
            // This test uses its own user, so its tokens and exchange start from nothing.
            OpenTab(flo, 6, bagCell + "\n");
            // The robe pawned (10 tokens) is not enough to take it out again (20).
            flo.Click(bagCell + "/OnSelected");
            flo.Click(Tips + "ui_commonitemtipswindow(Clone)/m_objExchangeBtn");
            flo.Click(Confirm + "m_uiRightBtn");
            flo.Click(storageCell + "/OnSelected");
            flo.Click(Tips + "ui_commonitemtipswindow(Clone)/m_objExchangeBtn");
            // Taking the robe back costs 20 tokens, while its pawn gave 10.
            flo.WaitFor(Confirm + "m_uiContent  \"Take Cloth robe for 20 exchange tokens?\"\n");
            flo.Click(Confirm + "m_uiRightBtn");
            flo.WaitFor(Players.Notice + "  \"Not enough exchange tokens.\"\n");
            // The background click closes the item tips left open by the refusal.
            flo.Click(Players.Ui + "ui_comparewindow(Clone)/m_BlakBG");
            // The necklace pawned too (20): the robe comes out for 20 of the 30.
            flo.Click(bagCell + "/OnSelected");
            flo.Click(Tips + "ui_commonitemtipswindow(Clone)/m_objExchangeBtn");
            flo.Click(Confirm + "m_uiRightBtn");
            // Split by the storage cell's line gives one part more than the number of cells, so 3
            // means two goods are in the exchange.
            flo.WaitFor(screen => screen.Split(storageCell + "\n").Length == 3, "both in the exchange");
            // The test picks the robe's cell among the two and takes it out.
            flo.Click(storageCell + "#1/OnSelected");
            flo.Click(Tips + "ui_commonitemtipswindow(Clone)/m_objExchangeBtn");
            flo.WaitFor(Confirm + "m_uiContent  \"Take Cloth robe for 20 exchange tokens?\"\n");
            flo.Click(Confirm + "m_uiRightBtn");
            // 30 less the 20 paid leaves the 10 asserted at the end. The robe's cell moves from
            // storage to the bag.
            flo.WaitFor(screen => screen.Contains(bagCell + "\n") && screen.Split(storageCell + "\n").Length == 2, "the robe back in the bag");
            // The exchange's log (2207 -> 2208): the two pawns (1) and the take (2), with their tokens.
            flo.Click(Players.Ui + "ui_union_exchangewindow(Clone)/m_toggleRecord");
            string log = flo.WaitFor(Record + "/uiOperateType  \"2\"\n");
            CloseFrame(flo);

            // Four parts means three log rows: the two pawns and the take.
            Assert.Equal(4, log.Split(Record + "\n").Length);
            // The robe appears in two of them, its pawn and its take.
            Assert.Equal(3, log.Split(Record + "/uiName  \"Cloth robe\"\n").Length);
            // The take's row, type 2, is followed by its 20 tokens and then its time.
            Assert.Contains(Record + "/uiScore  \"20\"\n" + Record + "/uiTime  \"", log.Substring(log.IndexOf(Record + "/uiOperateType  \"2\"\n")));
            Assert.Equal(RoleState.JadeNecklace, Assert.Single(role.Union.ExchangeGoods).itemModelId);
            Assert.NotNull(role.Equips.Find(equip => equip.itemModelId == RoleState.ClothRobe));
            Assert.Equal(10, role.Coin(34));
        }

        [Fact]
        public void TheActivitiesTabListsTheUnionsActivitiesAndOpensTheDungeonThatTheChairmanOpensWithFundsAndGoesToItsMap()
        {
            PlayerRun ann = Chairman(m_players, "ann", "Knights");
            RoleState role = m_players.Role("ann");
            string item = Activity + "m_uiListControl/activitywindow_model(Clone)";
            string go = Activity + "m_uiDetailRoot/activitywindow_wuzi(Clone)/m_uiObjBtn";
            string tab = OpenTab(ann, 3, Activity + "m_uiDetailRoot/activitywindow_wuzi(Clone)/m_uiNameLabel  \"Union war\"\n");
            ann.Click(go);
            // The first activity shown is the union war, which is not open, so its Go is refused.
            ann.WaitFor(Players.Notice + "  \"The activity is not open.\"\n");
            ann.Click(item + "#2/m_uiBoxCollider");
            ann.WaitFor(Activity + "m_uiDetailRoot/activitywindow_wuzi(Clone)/m_uiNameLabel  \"Union dungeon\"\n");
            ann.Click(go);
            // The dungeon window as first shown, still offering to open the dungeon.
            string dungeon = ann.WaitFor(Dungeon + "OpenButton\n");
            // Its activity is open (StateOpen, the declared Open), the dungeon not yet.
            ann.WaitFor(Dungeon + "TimeDown  \"The union dungeon is open.\"\n");
            // The other tests leave less than its 500.
            Assert.True(role.Union.Money < 500, role.Union.Money + " funds");
            // Opening is refused while the funds are below 500.
            ann.Click(Dungeon + "OpenButton");
            ann.WaitFor(Players.Notice + "  \"The union has not enough funds.\"\n");
            ann.Click(Dungeon + "CloseButton");
            CloseFrame(ann);
            MakeDonation(ann, 3);
            // Funds are measured after the Gold donation, so the final check sees exactly the
            // opening's 500.
            int funds = role.Union.Money;
            OpenTab(ann, 3, go + "\n");
            ann.Click(item + "#2/m_uiBoxCollider");
            ann.WaitFor(Activity + "m_uiDetailRoot/activitywindow_wuzi(Clone)/m_uiNameLabel  \"Union dungeon\"\n");
            ann.Click(go);
            ann.WaitFor(Dungeon + "OpenButton\n");
            ann.Click(Dungeon + "OpenButton");
            ann.Click(Ask + "m_objRightBtn");
            // Once opened, the window offers the way in instead of the open button.
            string open = ann.WaitFor(Dungeon + "GoToDungeonButton\n");
            // The other tier wants a union of level 2 (its union_level): at level 1 it is locked, the code's notice.
            string tier = Dungeon + "ListControl/guilddigongmainwindow_leftlistmodel(Clone)";
            ann.Click(tier + "#2/ToggleButton");
            ann.WaitFor(Players.Notice + "  \"The union's level is too low for this tier.\"\n");
            // The union at level 2 (the console's unionlevel line), the tier is set to open next (1481 -> 1482): its row is marked next.
            ann.Click(Dungeon + "CloseButton");
            // The server session raises the union to level 2 directly. The tier below is then
            // chosen again after reopening the window.
            Assert.True(m_players.Server.SessionOf("ann").SetUnionLevel(2));
            ann.Click(go);
            ann.Click(tier + "#2/ToggleButton");
            ann.WaitFor(Dungeon + "UnionDungeonLv  \"Bone Halls\"\n");
            ann.Click(Dungeon + "NextOpenButton");
            ann.WaitFor(Ask + "m_UILabelMsgContent  \"Open Bone Halls as the union dungeon's next tier?\"\n");
            ann.Click(Ask + "m_objRightBtn");
            // The tier's row shows its name followed by the next-open mark.
            ann.WaitFor(tier + "/UnionDungeonLv  \"Bone Halls\"\n" + tier + "/NextOpen\n");
            // Opened again, the open tier's Go goes to the dungeon's map.
            ann.Click(Dungeon + "CloseButton");
            ann.Click(go);
            ann.WaitFor(Dungeon + "GoToDungeonButton\n");
            ann.Click(Dungeon + "GoToDungeonButton");
            // Going in opens the dungeon's map with its chamber.
            ann.WaitFor(Players.Ui + "ui_digongmainwindow(Clone)/m_aMapPanel/small_Root_ts/digongmain_signlittlemodel(Clone)/m_uiLabelName  \"Crypt Chamber\"\n");
            CloseFrame(ann);

            Assert.Contains(item + "/m_uiLabelSmallTitle  \"Union boss\"\n", tab);
            // Screen lines come in order, so each item's open description is matched together with
            // its own title.
            Assert.Contains(item + "/m_uiOpenDesc  \"Open\"\n" + item + "/m_uiLabelSmallTitle  \"Union dungeon\"\n", tab);
            // The war, not open yet (Close, the tab's eUnOpened), shows its condition and the lock.
            Assert.Contains(item + "/m_uiOpenDesc  \"Union level 2\"\n" + item + "/m_uiLabelSmallTitle  \"Union war\"\n", tab);
            Assert.Contains(item + "/m_uiLockBg\n", tab);
            Assert.Contains(Dungeon + "UnionDungeonLv  \"Shadow Crypt\"\n", dungeon);
            Assert.DoesNotContain(Dungeon + "OpenButton\n", open);
            Assert.True(role.Union.DungeonOpen);
            Assert.Equal(36100002, role.Union.DungeonNextTier);
            // The opening took exactly 500 of the funds counted after the donation.
            Assert.Equal(funds - 500, role.Union.Money);
        }

        [Fact]
        public void AMemberFightsTheChambersEventWhoseEndRanksAndRewardsItAndTakesTheClearedTiersFirstClearRewardOnce()
        {
            // This test uses its own user, so its dungeon has not been cleared before.
            PlayerRun una = Chairman(m_players, "una", "Delvers");
            RoleState role = m_players.Role("una");
            string map = Players.Ui + "ui_digongmainwindow(Clone)/m_aMapPanel/small_Root_ts/digongmain_signlittlemodel(Clone)";
            string underway = Players.Ui + "ui_digongunderwaywindow(Clone)/";
            string affair = Players.Ui + "ui_digongaffairwindow(Clone)/";
            string over = Players.Ui + "ui_digong_overwindow(Clone)/";
            // The Gold donation covers the dungeon's 500-fund opening.
            MakeDonation(una, 3);
            OpenTab(una, 3, Activity + "m_uiDetailRoot/activitywindow_wuzi(Clone)/m_uiObjBtn\n");
            una.Click(Activity + "m_uiListControl/activitywindow_model(Clone)#2/m_uiBoxCollider");
            una.WaitFor(Activity + "m_uiDetailRoot/activitywindow_wuzi(Clone)/m_uiNameLabel  \"Union dungeon\"\n");
            una.Click(Activity + "m_uiDetailRoot/activitywindow_wuzi(Clone)/m_uiObjBtn");
            una.Click(Dungeon + "OpenButton");
            una.Click(Ask + "m_objRightBtn");
            // The dungeon open (157 with its nodes), each member is asked to go: its map lists the tier's chamber.
            una.WaitFor(Ask + "m_UILabelMsgContent  \"The union dungeon is open. Go there now?\"\n");
            una.Click(Ask + "m_objRightBtn");
            // The map lists the chamber's event (464 after 157), whose node opens its event window, which sends the member in.
            string events = una.WaitFor(Players.Ui + "ui_digongmainwindow(Clone)/theEvent_UITable/digongmainwindow_eventmodel(Clone)/theEventCompleteSchedule  \"Slain: 0/1\"\n");
            // The open dungeon's map (the logic's On, the view's OpenOn) is laid out open, not closed; its rules (OnPlayDetails, the
            // view's Tips) show the closed layout, whose close goes back to the map.
            const string Digong = Players.Ui + "ui_digongmainwindow(Clone)/";
            // Both checks are on the map as it first listed the event.
            Assert.Contains(Digong + "m_objOpenTime\n", events);
            Assert.DoesNotContain(Digong + "m_objOffDungeon\n", events);
            una.Click(Digong + "m_btnGameplay");
            una.WaitFor(Digong + "m_objOffDungeon\n");
            una.Click(Digong + "m_btnCloseDungeon");
            una.WaitFor(screen => screen.Contains(Digong + "m_objOpenTime\n") && !screen.Contains(Digong + "m_objOffDungeon\n"), "the map again");
            una.Click(map + "/m_objCollider");
            una.WaitFor(affair + "m_uiLabelName  \"The Stone Golem\"\n");
            una.Click(affair + "m_objSend");
            una.WaitFor(underway + "m_objExitRoot\n");
            // The silver pouch count before the fight, to check the end reward below.
            int pouches = role.Count(RoleState.SilverPouch);
            // The test kills the boss sprite, and the tier must then show as cleared on the
            // server.
            AdventureBossTests.Kill(una, role, GameSession.UnionDungeonBossSprite);
            una.WaitFor(screen => role.Union.DungeonCleared.Contains(36100001), "the tier cleared");
            // The end (1391, 1392): the killer first in the ranking, the end's reward in the bag; its leave takes the member to
            // the field it names (447, world 32000026).
            una.WaitFor(over + "m_uiMySelfRank  \"1\"\n");
            una.Click(over + "GotoRank");
            una.WaitFor(over + "m_uiRankingList/digongoverwindow_rankmodel(Clone)/m_uiName  \"" + role.Info.roleName + "\"\n");
            una.Click(over + "GotoClose");
            // Waits for the end window to close, the scene name to change and the server map to
            // match.
            una.WaitFor(screen => !screen.Contains(over) && screen.Contains("/m_aSceneName  \"Wild fields[c](Line 1)\"\n") && role.MapId == 32000026, "the end closed for the field");
            Assert.Equal(pouches + 1, role.Count(RoleState.SilverPouch));
            Assert.Contains("digongmainwindow_eventmodel(Clone)/theEventTitel  \"The Stone Golem\"\n", events);
            // The cleared dungeon is no longer open.
            Assert.False(role.Union.DungeonOpen);
            OpenTab(una, 3, Activity + "m_uiDetailRoot/activitywindow_wuzi(Clone)/m_uiObjBtn\n");
            una.Click(Activity + "m_uiListControl/activitywindow_model(Clone)#2/m_uiBoxCollider");
            una.WaitFor(Activity + "m_uiDetailRoot/activitywindow_wuzi(Clone)/m_uiNameLabel  \"Union dungeon\"\n");
            una.Click(Activity + "m_uiDetailRoot/activitywindow_wuzi(Clone)/m_uiObjBtn");
            // The stone count before the first-clear reward is taken.
            int stones = role.Count(RoleState.StrengthenStone);
            una.Click(Dungeon + "ClearanceReward");
            una.Click(Players.Ui + "ui_commontooltipitemwindow(Clone)/LeftBtnClick");
            // Taken (1479 -> 1480), the reward's entry is gone, and the server refuses a second take.
            una.WaitFor(screen => screen.Contains(Dungeon + "OpenButton\n") && !screen.Contains(Dungeon + "ClearanceReward\n"), "the reward taken");
            // The reward gave 3 stones, and the server records the tier's first-clear reward as
            // taken.
            Assert.Equal(stones + 3, role.Count(RoleState.StrengthenStone));
            Assert.Contains(36100001, role.UnionDungeonFirstRewards);
            una.Click(Dungeon + "CloseButton");
            CloseFrame(una);
        }

        [Fact]
        public void TheChairmanCallsTheBossAtItsPlaceWhoseFallListsTheMembersDamageAndRanksTheUnion()
        {
            const string Boss = Activity + "m_uiDetailRoot/activitywindow_unionboss(Clone)/";
            const string Ranks = Players.Ui + "ui_guildboss_guildbossrankwindow(Clone)/";
            const string Result = Players.Ui + "ui_guildboss_awarddetailwindow(Clone)/";
            const string Page = Players.Ui + "ui_guildboss_mainfightwindow(Clone)/";
            PlayerRun cal = Chairman(m_players, "cal", "Hunters");
            RoleState role = m_players.Role("cal");
            // The boss wants a union of level 2 (the console's unionlevel line); its Go walks to its place in the territory,
            // where its call window opens; the call (828) stands it there (830, 810).
            Assert.True(m_players.Server.SessionOf("cal").SetUnionLevel(2));
            // Function 79000322 opens the activities window on the union boss.
            Players.OpenFunction(cal, 79000322, Boss + "theBossName  \"Grey Bear\"\n");
            // Its reward, unionboss's award_clt_show (the union's contribution, drop type 1: the reward type Union), with its badge.
            cal.WaitFor(Boss + "m_uiAwardTable/guildbossmain_rewardmodel(Clone)/theTypeOfReward  \"Union\"\n");
            cal.Click(Boss + "m_aObjGotoCall");
            // From town the Go brings the role into the territory, and a second Go walks.
            cal.WaitFor(screen => role.MapId == GameSession.UnionMapId && screen.Contains("m_aSceneName  \"Union territory\"\n"), "the territory");
            Players.OpenFunction(cal, 79000322, Boss + "theBossName  \"Grey Bear\"\n");
            cal.Click(Boss + "m_aObjGotoCall");
            cal.WaitFor(Players.Ui + "ui_guildboss_summonwindow(Clone)/theMonsterNum  \"Grey Bear\"\n");
            cal.Click(Players.Ui + "ui_guildboss_summonwindow(Clone)/OnClickCallTheboss");
            // The called boss's sprite appears as its own screen line.
            cal.WaitFor("\nsprite" + GameSession.UnionBossSprite + "\n");
            // The fight's page shows the inspire's first price (810, the server's own in Gold); an inspire (840) takes it and
            // raises the boosts and the next price (812).
            cal.WaitFor(Page + "theCostValue  \"200\"\n");
            // Gold before the inspire. The price goes from 200 to 400 once it is paid.
            int gold = role.Coin(1);
            cal.Click(Page + "OnClickTheAllInspire");
            string inspired = cal.WaitFor(Page + "theCostValue  \"400\"\n");
            int inspiredGold = role.Coin(1);
            // The boost raises the member's hits: the first takes 31 of the boss's 50 hit points (30 without it).
            cal.Click(Players.Ui + "ui_mainwindow(Clone)/ChangeAim");
            cal.Type("click " + Players.Ui + "ui_mainskillwindow(Clone)/Skill1/aBtn\nframes 300\n");
            // Waits for a health line that is no longer 100%: 50 - 31 = 19 of 50 is the 38%
            // asserted.
            string hit = cal.WaitFor(screen => screen.Contains(Page + "theMonsterBloodNum  \"") && !screen.Contains(Page + "theMonsterBloodNum  \"100%\""), "the first hit");
            // Gold given (the console's give of its currency, 50000002) is the role's coins (189), which the client checks the
            // price against: the next inspire takes the 400 given.
            m_players.Server.SessionOf("cal").Give(50000002, 400);
            cal.WaitFor(Players.Notice + "  \"[c][ededed]Gold[-][/c] +400\"\n");
            cal.Click(Page + "OnClickTheAllInspire");
            cal.WaitFor(Page + "theCostValue  \"600\"\n");
            // The second inspire took exactly the 400 given, so the Gold is back to where the
            // first inspire left it.
            int spentGold = role.Coin(1);
            AdventureBossTests.Kill(cal, role, GameSession.UnionBossSprite);
            // Its fall (814) shows the fight's damage list (811) and the reward.
            string result = cal.WaitFor(Result + "theSelfpanel/theHurt  \"" + GameSession.MonsterMaxHp + "\"\n");
            // The reward it gave, among the role's own (FUNION_CNTBUT_REWARD_PUN, the contribution: Union).
            cal.WaitFor(Result + "selfReward_pos/guildbossmain_rewardmodel(Clone)/theTypeOfReward  \"Union\"\n");
            // Its details (E_UI_EMAIL, the mail's window) open the role's mail.
            cal.Click(Result + "OnClickTheMail");
            // The mail window opens on the role's mail.
            cal.WaitFor(Players.Ui + "ui_friend_mainwindow(Clone)/theMail/m_aMailTitle  \"Welcome\"\n");
            cal.Click(Players.Ui + "ui_friend_mainwindow(Clone)/OnClickClose");
            cal.Click(Result + "OnClickClose");
            cal.WaitFor(screen => !screen.Contains(Result), "the result closed");
            // The unions' ranks list the union's fight (845 -> 846), its damage list the member's (838 -> 839).
            Players.OpenFunction(cal, 79000322, Boss + "m_ObjBossRank\n");
            cal.Click(Boss + "m_ObjBossRank");
            string ranks = cal.WaitFor(Ranks + "m_aListControl/guildbossrank_guildranklistmodel(Clone)/theUnionName  \"Hunters\"\n");
            cal.Click(Ranks + "m_aHurtToggle");
            // The hurt list names the role.
            string hurt = cal.WaitFor("/theName  \"" + role.Info.roleName + "\"\n");
            cal.Click(Ranks + "OnClickClose");
            CloseFrame(cal);
            // The kill within union_boss_maxtime lets the chairman raise the boss's stars for its 500 funds (852 -> 349, 837).
            MakeDonation(cal, 3);
            int funds = role.Union.Money;
            // The boss starts at 1 star and rises to 2.
            Players.OpenFunction(cal, 79000322, Boss + "theStarNum  \"1 stars\"\n");
            cal.Click(Boss + "m_ObjStarUp");
            cal.WaitFor(Players.Ui + "ui_commontooltipitemwindow(Clone)/m_uiLabelCostTitle  \"Raise the union boss a star? It costs the union's funds.\"\n");
            cal.Click(Players.Ui + "ui_commontooltipitemwindow(Clone)/RightBtnClick");
            cal.WaitFor(Boss + "theStarNum  \"2 stars\"\n");
            CloseFrame(cal);

            Assert.Equal(gold - 200, inspiredGold);
            Assert.Equal(inspiredGold, spentGold);
            Assert.Contains(Page + "theAlladdValue  \"5%\"\n", inspired);
            Assert.Contains(Page + "thePersonAddValue  \"5%\"\n", inspired);
            Assert.Contains(Page + "theMonsterBloodNum  \"38%\"\n", hit);
            // The funds lost exactly the star-up's 500, and the union's boss row is now 2.
            Assert.Equal(funds - 500, role.Union.Money);
            Assert.Equal(2, role.Union.BossRow);
            Assert.Contains(Result + "theKillpanel/theName  \"" + role.Info.roleName + "\"\n", result);
            Assert.Contains("/theMaxHurt_name  \"" + role.Info.roleName + "\"\n", ranks);
            Assert.Contains("/theHurt  \"" + GameSession.MonsterMaxHp + "\"\n", hurt);
        }

        [Fact]
        public void GoodsPutIntoTheTreasuryAreTakenBackByTheirOwnerFromItsOwnGoods()
        {
            PlayerRun rae = Chairman(m_players, "rae", "Hoarders");
            RoleState role = m_players.Role("rae");
            const string Own = Players.Ui + "ui_union_mydepositwindow(Clone)/";
            // This test uses its own user. Its store window opens with the daily score limit
            // shown.
            Players.OpenFunction(rae, 79000180, Store + "m_DailyLeftScoreCount  \"10000\"\n");
            rae.Click(Store + "m_PutOnBtn");
            rae.Click(Tips + "uniontreasurywindow_deposit_molde(Clone)/m_uiBtnPutOn");
            rae.Click(Confirm + "m_uiRightBtn");
            // One stone is put in, filling the single place.
            rae.WaitFor(Store + "m_PlaceCount  \"1/1\"\n");
            // The own goods (tab 3, 1937 -> 1938): the stone put in, taken back (1935 -> 116, 1946) after the ask.
            rae.Click(Frame + "m_uiTableBtnGroup/commonbigbgwindow_togglemodel(Clone)#3/m_uiToggle");
            // The own goods tab lists the stone at its price of 50.
            rae.WaitFor(Own + "m_uiItemTable/mydepositwindow_mydepositmodel(Clone)/uiItemPrice  \"50\"\n");
            rae.Click(Own + "m_PutOffBtn");
            rae.Click(Tips + "uniontreasurywindow_deposit_molde(Clone)/m_uiBtnPutOn");
            rae.WaitFor(Confirm + "m_uiContent  \"Take back 1 Strengthening stone?\"\n");
            rae.Click(Confirm + "m_uiRightBtn");
            // The own goods list is empty after the take-back.
            rae.WaitFor(Own + "m_EmptyObj\n");
            // Its place is free again on the put-in tab (1943 -> 1944).
            rae.Click(Frame + "m_uiTableBtnGroup/commonbigbgwindow_togglemodel(Clone)/m_uiToggle");
            rae.WaitFor(Store + "m_PlaceCount  \"0/1\"\n");
            CloseFrame(rae);

            // The role again holds all 5 stones it started with, and the treasury is empty.
            Assert.Equal(5, role.Count(RoleState.StrengthenStone));
            Assert.Empty(role.Union.Treasury);
        }

        [Fact]
        public void AGoodPutIntoTheTreasuryGivesUnionPointsAndIsListedForTheOthersToTakeOut()
        {
            PlayerRun ann = Chairman(m_players, "ann", "Knights");
            RoleState role = m_players.Role("ann");
            // The store window before putting anything in shows no place used and 5 stones.
            string window = Players.OpenFunction(ann, 79000180, Store + "m_DailyLeftScoreCount  \"10000\"\n");
            ann.Click(Store + "m_PutOnBtn");
            ann.Click(Tips + "uniontreasurywindow_deposit_molde(Clone)/m_uiBtnPutOn");
            ann.Click(Confirm + "m_uiRightBtn");
            // After the put-in, the window shows 50 score, 4 stones left and the one place full.
            string put = ann.WaitFor(Store + "m_PlaceCount  \"1/1\"\n");
            ann.Click(Store + "m_PutOnBtn");
            // The single place is taken, so a second put-in is refused.
            ann.WaitFor(Players.Notice + "  \"You have put in all the goods you may.\"\n");
            ann.Click(Frame + "m_uiTableBtnGroup/commonbigbgwindow_togglemodel(Clone)#2/m_uiToggle");
            string taken = ann.WaitFor(TakeOut + "m_uiItemTable/takeoutwindow_itomlistmodel(Clone)/uiItemPrice  \"50\"\n");
            ann.Click(TakeOut + "m_ExchangeBtn");
            // The take-out tab lists the stone, but its owner cannot take it out.
            ann.WaitFor(Players.Notice + "  \"You cannot take out goods you put in.\"\n");
            CloseFrame(ann);

            Assert.Contains(Store + "m_PlaceCount  \"0/1\"\n", window);
            Assert.Contains(Store + "m_aListControl/depositwindow_myitom_molde(Clone)/m_aNum  \"5\"\n", window);
            Assert.Contains(Store + "m_ScoreCount  \"50\"\n", put);
            Assert.Contains(Store + "m_aListControl/depositwindow_myitom_molde(Clone)/m_aNum  \"4\"\n", put);
            Assert.Contains(TakeOut + "m_uiItemTable/takeoutwindow_itomlistmodel(Clone)/uiItemPanel/m_LabelName  \"Strengthening stone\"\n", taken);
            // Coin 30 holds the 50 union points the put-in gave.
            Assert.Equal(50, role.Coin(30));
            Assert.Equal(4, role.Count(RoleState.StrengthenStone));
            // The treasury holds exactly one good, the stone.
            Assert.Equal(RoleState.StrengthenStone, Assert.Single(role.Union.Treasury).ItemId);
        }
    }
}
