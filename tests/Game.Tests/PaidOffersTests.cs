/*
 * Drives the client UI to check what a paid recharge unlocks: daily charge tiers, the second
 * recharge button, the lucky cat reward, VIP gifts, month and growth cards, tomb orders and direct
 * purchase packs. Every test shares one Players fixture, so each test logs in its own role by name
 * and its state never mixes with another test's. A test clicks UI paths, waits for lines in the
 * dumped screen text, then asserts on the server's RoleState for that role. In the screen text a
 * path followed by a newline means the object is shown. A path followed by two spaces and a quoted
 * string is a label with that text.
 */
using GameServer;
using Xunit;

namespace Game.Tests
{
    // The recharge offers once a recharge is paid: only this class's own call makes the payment stand-in pay
    // (SetPaid), on a server of its own. Each test pays the first goods of the recharge window (60 Jade) itself.
    public class PaidOffersTests : IClassFixture<Players>
    {
        /// <summary>
        /// Window roots end in a slash so child paths can be appended directly.
        /// </summary>
        const string Main = Players.Ui + "ui_mainwindow(Clone)/";
        const string Recharge = Players.Ui + "ui_rechargewindow(Clone)/";
        const string DailyCharge = Players.Ui + "ui_dailychargewindow(Clone)/";
        const string LuckCatAward = Players.Ui + "ui_fourtunecatawardtipswindow(Clone)/itemTable/fourtunecattipswinow_itemmodel(Clone)/";

        readonly Players m_players;

        public PaidOffersTests(Players players)
        {
            m_players = players;
            // xUnit builds a new instance for every test, so this runs before each test on the
            // shared server.
            m_players.Server.Payments.SetPaid();
        }

        /// <summary>Recharges the recharge window's first goods (60 Jade), paid, and closes the window.</summary>
        static void PayTheFirstRecharge(PlayerRun player, RoleState role)
        {
            // The balance is read first, so the wait below can check for exactly 60 more.
            int jade = role.Coin(3);
            player.Click(Main + "OnClickVIP");
            // Waiting for the goods' price label ensures the goods list is filled before the click
            // lands on it.
            player.WaitFor(Recharge + "thePayMoney_Pos/theUitable/rechargepage_model(Clone)/theRmb  \"");
            player.Click(Recharge + "thePayMoney_Pos/theUitable/rechargepage_model(Clone)");
            // The wait polls server state, not the screen, so it ends only once the payment is
            // credited.
            player.WaitFor(screen => role.Coin(3) == jade + 60, "the paid Jade");
            // Closing the window returns callers to the main window, where every test's next click
            // starts.
            player.Click(Recharge + "theReturnBtn");
        }

        [Fact]
        public void DailyChargeTierReachedByAPaidRechargeGivesItsReward()
        {
            PlayerRun ivy = m_players.InWorld("ivy");
            RoleState role = m_players.Role("ivy");

            PayTheFirstRecharge(ivy, role);
            ivy.Click(Main + "m_uiFunctionBtnSwitch/Func79000153/m_uiBoxButton");
            // WaitFor returns the screen text in which the line appeared, kept here to assert on
            // after the window is closed.
            string reached = ivy.WaitFor(DailyCharge + "m_uiTodayCanGetBtn\n");
            ivy.Click(DailyCharge + "m_uiTodayCanGetBtn");
            string taken = ivy.WaitFor(DailyCharge + "m_uiTodayHasBtn\n");
            ivy.Click(DailyCharge + "m_uiCloseBtn");

            // The open quote matches the tips label with any text, so no tips line may be shown
            // once the tier is reached.
            Assert.DoesNotContain(DailyCharge + "m_uiDownTipsLabel  \"", reached);
            Assert.Contains(DailyCharge + "m_uiToggle1Red\n", reached);
            // After taking, both the take button and the tab's red dot are gone.
            Assert.DoesNotContain(DailyCharge + "m_uiTodayCanGetBtn\n", taken);
            Assert.DoesNotContain(DailyCharge + "m_uiToggle1Red\n", taken);
            // Two of item 30100001 is the role's count once the reward is in.
            Assert.Equal(2, role.Count(30100001));
        }

        [Fact]
        public void SecondRechargeButtonComesWithAPaidFirstRechargeAndOpensTheOffersWindow()
        {
            PlayerRun jack = m_players.InWorld("jack");
            RoleState role = m_players.Role("jack");

            PayTheFirstRecharge(jack, role);
            // The button appears only after the first recharge is paid, so the test waits for it
            // before clicking.
            jack.WaitFor(Main + "m_uiFunctionBtnSwitch/Func79000214/m_uiBoxButton\n");
            jack.Click(Main + "m_uiFunctionBtnSwitch/Func79000214/m_uiBoxButton");
            jack.WaitFor(Players.Ui + "ui_rechargefirstwindow(Clone)\n");
        }

        [Fact]
        public void LuckyCatRewardReachedByAPaidRechargeIsTaken()
        {
            PlayerRun kim = m_players.InWorld("kim");
            RoleState role = m_players.Role("kim");

            PayTheFirstRecharge(kim, role);
            kim.Click(Main + "m_uiFunctionBtnSwitch/Func79000236/m_uiBoxButton");
            kim.Click(Players.Ui + "ui_fourtunecatwindow(Clone)/jumpClickBtn");
            string reached = kim.WaitFor(LuckCatAward + "btnText  \"Take\"\n");
            kim.Click(LuckCatAward + "getBtn");
            kim.WaitFor(LuckCatAward + "haveGot\n");
            kim.Click(Players.Ui + "ui_fourtunecatawardtipswindow(Clone)/closeBtn");
            kim.Click(Players.Ui + "ui_fourtunecatwindow(Clone)/closeBtn");

            // The progress text inside the color markup reads 60 of 60, reached by the single
            // 60-Jade recharge.
            Assert.Contains(LuckCatAward + "desc  \"[c][24ff71]60[-]/60\"\n", reached);
            // The role ends with five of item 30100001.
            Assert.Equal(5, role.Count(30100001));
        }

        [Fact]
        public void VipGiftOfTheLevelAPaidRechargeReachedIsBoughtOnceForItsGold()
        {
            PlayerRun mia = m_players.InWorld("mia");
            RoleState role = m_players.Role("mia");
            const string Vip = Recharge + "theVIP_Pos/";

            // The paid recharge raises the VIP level, whose question opens the recharge window on its VIP page.
            PayTheFirstRecharge(mia, role);
            mia.WaitFor(Players.Ui + "ui_commontooltipwindow(Clone)/m_UILabelMsgContent  \"Your VIP level rose. See its privileges?\"\n");
            mia.Click(Players.Ui + "ui_commontooltipwindow(Clone)/m_objRightBtn");
            // Waiting for the tooltip to go as well keeps the next click from landing while it is
            // still closing.
            mia.WaitFor(screen => screen.Contains(Vip + "theCanGet_CostLabel  \"100\"\n") && !screen.Contains("ui_commontooltipwindow(Clone)\n"), "the VIP page");
            mia.Click(Vip + "theBuyBtn");
            // The confirmation text is captured for the price check at the end.
            string ask = mia.WaitFor(Players.Ui + "ui_commontooltipwindow(Clone)/m_objRightBtn\n");
            mia.Click(Players.Ui + "ui_commontooltipwindow(Clone)/m_objRightBtn");
            // The VIP 1 gift bought (1179 -> 189, 116, 1180): its buy gives way to "Bought".
            string bought = mia.WaitFor(Vip + "theCanNotGet_Label  \"Bought\"\n");
            // VIP 1's daily gift (vip_daily_rewards, 1183 -> 116, 1184), once a day: a second take gives the code's notice.
            const string Daily = Players.Ui + "ui_rechargetooldaytipwindow(Clone)/";
            mia.Click(Vip + "theGetDailyBtn");
            mia.WaitFor(Daily + "m_tableLess/commonitem_smallitemmodel(Clone)/m_LabelName  \"Healing Potion\"\n");
            mia.Click(Daily + "m_objGetBtn");
            mia.WaitFor(screen => role.Count(30100001) == 2, "the daily gift taken");
            // Once the taken state came (1184); a click before it asks again and is answered the same.
            mia.ClickUntil(Daily + "m_objGetBtn", Players.Notice + "  \"This VIP level's daily gift can't be taken now.\"\n");
            mia.Click(Daily + "m_objClose");
            mia.Click(Recharge + "theReturnBtn");

            Assert.Contains("m_UILabelMsgContent  \"Buy this VIP gift for 100 Gold?\"\n", ask);
            Assert.DoesNotContain(Vip + "theCanGet_obj\n", bought);
            // The gift's price of 100 is taken from Coin(1), which leaves 900.
            Assert.Equal(900, role.Coin(1));
            Assert.Equal(2, role.Count(30100001));
            // Exactly one VIP gift entry is recorded, so the purchase happened once.
            Assert.Equal(new[] { 2 }, role.VipGiftsBought);
        }

        [Fact]
        public void NewMonthCardOfARoleWithAPaidCardOpensItsFrameWhereItAdvancesForItsStones()
        {
            PlayerRun lena = m_players.InWorld("lena");
            RoleState role = m_players.Role("lena");
            const string Welfare = Players.Ui + "ui_welfare_welfaremainwindow(Clone)/";
            const string High = "UI Root 2dUI High/2dUI High Camera/";
            const string Advance = High + "ui_monthlycard_strengthenwindow(Clone)/m_UpgradePanel/";

            Players.OpenFunction(lena, 79000031, Welfare + "MonthCard\n");
            lena.Click(Welfare + "MonthCard");
            lena.Click(Welfare + "ChildPanelRoot/welfarewindow_monthcard(Clone)/LeftCard/BuyBtn");
            // Both the server's card record and the reward button must be present before the
            // reward is taken.
            lena.WaitFor(screen => role.MonthCards.ContainsKey(96000201) && screen.Contains("welfarewindow_monthcard(Clone)/LeftCard/GetRewardBtn\n"), "the paid card");
            // The card's day's reward, its daily Gold (1209 -> 1210), once a day: its button goes.
            int gold = role.Coin(1);
            lena.Click(Welfare + "ChildPanelRoot/welfarewindow_monthcard(Clone)/LeftCard/GetRewardBtn");
            lena.WaitFor(screen => role.Coin(1) == gold + 100 && !screen.Contains("welfarewindow_monthcard(Clone)/LeftCard/GetRewardBtn\n"), "the day's reward taken");
            lena.Click(Welfare + "m_aCloseBtn");
            lena.Click(Main + "OnClickHead");
            lena.Click(Players.Ui + "ui_roleinfowindow(Clone)/m_objMouthCard");
            // The new month card's frame (in the higher root, as the role window that opened it), on its first tab; its
            // second tab advances the card for the level's strengthening stones (two of the role's five), once.
            string frame = lena.WaitFor(High + "ui_monthlycard_vipwindow(Clone)\n");
            // The "#2" suffix picks the second of the same-named toggle models, the advance tab.
            lena.Click(High + "ui_commonbigbgwindow(Clone)/m_uiTableBtnGroup/commonbigbgwindow_togglemodel(Clone)#2/m_uiToggle");
            // The property value reads 100 before advancing and 200 after, which the next wait
            // confirms.
            string develop = lena.WaitFor(Advance + "m_uiTabProps/monthlycard_strengthen_list(Clone)/m_lab_value  \"100\"\n");
            lena.Click(Advance + "m_objUpgrade");
            lena.WaitFor(Advance + "m_uiTabProps/monthlycard_strengthen_list(Clone)/m_lab_value  \"200\"\n");
            // A second advance is refused: two of five stones were spent, and the three left are
            // too few.
            lena.Click(Advance + "m_objUpgrade");
            // The notice comes in the top root, above the frame.
            string tooFew = lena.WaitFor(Players.Notice.Replace(Players.Ui, "UI Root 2dUI Top/2dUI Top Camera/") + "  \"Not enough materials to advance the card.\"\n");
            lena.Click(High + "ui_commonbigbgwindow(Clone)/m_uiCloseBtn");
            lena.Click(Players.Ui + "ui_commonbigbgwindow(Clone)/m_uiCloseBtn");

            // The old banner window must not open; the new card frame opens instead.
            Assert.DoesNotContain("ui_monthlycard_bannerwindow", frame);
            Assert.Contains(Advance + "m_uiTabUpgradeGoods/monthlycard_strengthen_itemmodel(Clone)/m_LabelName  \"Strengthening stone\"\n", develop);
            Assert.Equal(gold + 100, role.Coin(1));
            Assert.Equal(2, role.MonthCardLevel);
            Assert.Equal(3, role.Count(RoleState.StrengthenStone));
            // The failed advance leaves the value at 200.
            Assert.Contains(Advance + "m_uiTabProps/monthlycard_strengthen_list(Clone)/m_lab_value  \"200\"\n", tooFew);
        }

        [Fact]
        public void GrowthCardBoughtByAPaidRechargeGivesItsFirstDaysReward()
        {
            PlayerRun lou = m_players.InWorld("lou");
            RoleState role = m_players.Role("lou");
            // The count before buying, so the first day's reward shows as one more.
            int potions = role.Count(30100001);

            // The tab, card and window helpers come from the welfare activity tests, so both test
            // classes use the same paths.
            WelfareActivityRequestsTests.OpenTab(lou, "UW_GrowthMonthCard");
            lou.Click(WelfareActivityRequestsTests.GrowthCard + "m_boxCollider");
            lou.Click(WelfareActivityRequestsTests.BuyCard + "m_buyBtn");
            // Paid (1075 -> 1076, 1197): the card asked for again (2058 -> 2059) shows bought, its first day given.
            lou.WaitFor(WelfareActivityRequestsTests.GrowthCard + "m_persistDaysLabel  \"29 days left\"\n");
            WelfareActivityRequestsTests.CloseWindow(lou);

            Assert.Equal(potions + 1, role.Count(30100001));
            // Growth card 1 is recorded with 29 days left, the same number the card's label shows.
            Assert.Equal(29, role.GrowthCards[1]);
        }

        [Fact]
        public void TombOrdersMasterOrderAndLevelsBoughtByPaidRecharges()
        {
            PlayerRun max = m_players.InWorld("max");
            RoleState role = m_players.Role("max");
            const string TombOrder = WelfareActivityRequestsTests.TombOrder;
            const string Level = TombOrder + "tombObj/levelListControl/welfarewindow_invertedbucketllistmodel(Clone)/";
            // Counted before buying, so the rewards show as exact increases.
            int potions = role.Count(30100001);

            WelfareActivityRequestsTests.OpenTab(max, "UW_InvertedBucket");
            // The master order, paid (1075 -> 1076, then 20060): its rewards are the role's.
            max.Click(TombOrder + "tombObj/buyMasterBtn");
            max.Click(WelfareActivityRequestsTests.MasterTips + "payMasterItems0/m_ObjBuyBtn");
            max.WaitFor(TombOrder + "tombObj/tombContextText  \"The master order's rewards are yours.\"\n");
            // A level, paid (2779 -> 2780 code 0, the code's notice, then 20060).
            max.Click(TombOrder + "tombObj/buyLevelBtn");
            max.Click(TombOrder + "payLevelObj/payLevelBtn");
            max.WaitFor(Players.Notice + "  \"Levels bought.\"\n");
            max.WaitFor(TombOrder + "tombLevelObj/levelText  \"1\"\n");
            // The level reached gives its reward and its master reward (20063 type 4, then 20060), once.
            max.Click(Level + "masterBtn");
            max.WaitFor(Level + "masterItem1/yiLingQu\n");
            WelfareActivityRequestsTests.CloseWindow(max);

            // The first tomb order holds both the master order and level 1.
            Assert.True(role.TombOrders[0].Master);
            Assert.Equal(1, role.TombOrders[0].Level);
            Assert.Equal(potions + 1, role.Count(30100001));
            // The master reward adds one of item 30100002, and the level reward one of item
            // 30100001.
            Assert.Equal(1, role.Count(30100002));
        }

        [Fact]
        public void DirectPurchasePackBoughtByAPaidRechargeGivesItsItems()
        {
            PlayerRun ned = m_players.InWorld("ned");
            RoleState role = m_players.Role("ned");
            // Counted before buying, so the pack shows as exactly five more.
            int potions = role.Count(30100001);

            WelfareActivityRequestsTests.OpenOperatePage(ned, "Direct purchase");
            ned.Click(WelfareActivityRequestsTests.DirectPack + "m_goBuyBtn");
            // Paid (10002 -> 10003, 1075 -> 1076, 1197, 10004): bought out.
            string bought = ned.WaitFor(WelfareActivityRequestsTests.DirectPack + "m_lblCanBuyCount  \"Left to buy: 0/1\"\n");
            WelfareActivityRequestsTests.CloseOperateWindow(ned);

            // Once bought out, the pack's buy button is no longer shown.
            Assert.DoesNotContain(WelfareActivityRequestsTests.DirectPack + "m_goBuyBtn\n", bought);
            Assert.Equal(potions + 5, role.Count(30100001));
        }
    }
}
