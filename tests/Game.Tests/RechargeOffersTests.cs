/*
 * Drives the game client through its recharge, welfare, exchange and lucky-draw windows, with one
 * xUnit test per window, and checks both what the client shows and the role state the server
 * keeps. Each test takes a client already in the world from the shared Players fixture. It then
 * clicks or types paths of the UI tree and waits for a screen snapshot that holds an expected
 * line; the later asserts read that returned snapshot. Coin and item checks read RoleState, the
 * server's side. The traced numbers show which coin is which: Coin(3) is the Jade shown as 100,
 * Coin(2) is the 5000 Silver, and Coin(1) is the Gold that buys Silver.
 */
using GameServer;
using message;
using Xunit;

namespace Game.Tests
{
    // The recharge offers and VIP windows played from the world (Player against the stand-in server), whose payment
    // service answers unpaid: what a new role sees of each and does with its own coins.
    public class RechargeOffersTests : IClassFixture<Players>
    {
        /// <summary>
        /// Each path starts at Players.Ui and names a window by its clone object. A screen line is
        /// the path, two spaces and the quoted label, or the bare path when only the object's
        /// presence is checked.
        /// </summary>
        const string Main = Players.Ui + "ui_mainwindow(Clone)/";
        const string AskBox = Players.Ui + "ui_commontooltipwindow(Clone)/";
        const string DailyCharge = Players.Ui + "ui_dailychargewindow(Clone)/";
        const string Welfare = Players.Ui + "ui_welfare_welfaremainwindow(Clone)/";
        const string DailyGift = Welfare + "ChildPanelRoot/welfarewindow_dailygift(Clone)/";
        /// <summary>
        /// The growth fund path goes down into a row model of the fund's list, so the fund asserts
        /// read that row's labels.
        /// </summary>
        const string GrowthFund = Welfare + "ChildPanelRoot/welfarewindow_growthfund(Clone)/controlList/welfaremainwindow_growthfundlistmodel(Clone)/";
        const string SuperVip = Players.Ui + "ui_supervip_mainwindow(Clone)/";
        const string QuickBuy = Players.Ui + "ui_backpack_buyitemwindow(Clone)/";
        const string Exchange = Players.Ui + "ui_duihuanwindow(Clone)/";
        const string ZeroBuy = Players.Ui + "ui_0yuanpurchasewindow(Clone)/";
        const string BoxChain = Players.Ui + "ui_luckydrawwindow(Clone)/";
        const string LuckCat = Players.Ui + "ui_fourtunecatwindow(Clone)/";
        const string LuckCatAward = Players.Ui + "ui_fourtunecatawardtipswindow(Clone)/itemTable/fourtunecattipswinow_itemmodel(Clone)/";

        /// <summary>
        /// xUnit makes one fixture per test class, so every test here shares one server and its
        /// roles. State a test leaves on a role, such as alice's taken gift, is still there for any
        /// later test using that role.
        /// </summary>
        readonly Players m_players;

        public RechargeOffersTests(Players players)
        {
            m_players = players;
        }

        [Fact]
        public void DailyChargeShowsTheDaysTiersInTheRolesStateAndAnUnreachedTierGivesTheCodesNotice()
        {
            // Alice's recharge window later shows VIP0 and 100 Jade. That is the unrecharged state
            // all of this test's tier labels assume.
            PlayerRun alice = m_players.InWorld("alice");

            alice.Click(Main + "m_uiFunctionBtnSwitch/Func79000153/m_uiBoxButton");
            // WaitFor returns the first snapshot that holds the first tier's title. Every line
            // asserted from tiers must already be on screen by then.
            string tiers = alice.WaitFor(DailyCharge + "m_uiToggle1Title  \"Recharge 60 Jade\"\n");
            // The cumulative row's can't-get button is pressed with nothing recharged. The notice
            // comes up over the daily window, which is why its snapshot still holds the first
            // toggle's title.
            alice.Click(DailyCharge + "m_uiRightTable/dailychargeitem(Clone)/m_uiCantGetBtn");
            string notice = alice.WaitFor(Players.Notice + "  \"You have not reached this reward yet.\"\n");
            // The today-pay button opens the recharge window. Its return button brings the daily
            // window back, which is then closed, leaving alice on the main window.
            alice.Click(DailyCharge + "m_uiTodayPayBtn");
            string recharge = alice.WaitFor(Players.Ui + "ui_rechargewindow(Clone)/theCurVIPLevel  \"VIP0\"\n");
            alice.Click(Players.Ui + "ui_rechargewindow(Clone)/theReturnBtn");
            alice.Click(DailyCharge + "m_uiCloseBtn");

            // Nothing recharged today: the first tier's reward, what is missing, the cumulative tiers' progress.
            Assert.Contains(DailyCharge + "m_uiToggle3Title  \"Recharge 980 Jade\"\n", tiers);
            Assert.Contains(DailyCharge + "m_uiAwardItemTable/commonitem_smallitemmodel(Clone)/m_LabelName  \"Healing Potion\"\n", tiers);
            // 60 more Jade: the first tier's 60, less the 0 recharged today.
            Assert.Contains(DailyCharge + "m_uiDownTipsLabel  \"Recharge 60 more Jade today to receive it.\"\n", tiers);
            // (0/2) counts the days reached out of the 2 the cumulative tier needs.
            Assert.Contains(DailyCharge + "m_uiRightTable/dailychargeitem(Clone)/m_uiTittleLabel  \"Recharge 60 Jade a day on 2 days (0/2)\"\n", tiers);
            // Without a recharge the day's tier has no claim button.
            Assert.DoesNotContain(DailyCharge + "m_uiTodayCanGetBtn\n", tiers);
            Assert.Contains(DailyCharge + "m_uiToggle1Title", notice);
            // 100 is the role's starting Jade, the figure the Jade asserts in the other tests
            // start from.
            Assert.Contains(Players.Ui + "ui_rechargewindow(Clone)/m_uiJadePanel/m_uiCurrencyNum  \"100\"\n", recharge);
        }

        [Fact]
        public void WelfareDailyGiftGivesTheDaysFreeBoxOnceAndTheGrowthFundListsItsTiers()
        {
            PlayerRun alice = m_players.InWorld("alice");
            RoleState role = m_players.Role("alice");

            // OpenFunction opens the function with this id from the menu and waits until the
            // welfare window shows its DailyBuy tab.
            Players.OpenFunction(alice, 79000031, Welfare + "DailyBuy\n");
            alice.Click(Welfare + "DailyBuy");
            string packs = alice.WaitFor(DailyGift + "UIInfo0/TipLabel  \"A pack of Healing Potions each day\"\n");
            // The get button takes the day's free box; obj_Done is the taken mark awaited next.
            alice.Click(DailyGift + "obj_GetBtn");
            string taken = alice.WaitFor(DailyGift + "obj_Done\n");
            alice.Click(Welfare + "GrowFund");
            // The fund tab's buy label shows its price, so the snapshot waited for is the fund's,
            // not the gift tab's.
            string fund = alice.WaitFor(GrowthFund + "ul_buy  \"98 RMB\"\n");
            alice.Click(Welfare + "m_aCloseBtn");

            // The packs (the second and third for VIP 1 and 2) and the day's free box, not yet taken.
            Assert.Contains(DailyGift + "UIInfo0/itemtable/commonitem_smallitemmodel(Clone)/m_LabelNumber  \"3\"\n", packs);
            Assert.Contains(DailyGift + "UIInfo0/BuyBtn\n", packs);
            Assert.Contains(DailyGift + "UIInfo1/VIPText  \"VIP 1 can buy it\"\n", packs);
            Assert.Contains(DailyGift + "obj_Not\n", packs);
            // Not all of them can be bought at once: the all-buy's state shows its can't-buy mark.
            Assert.Contains(DailyGift + "CanNotBuyAll\n", packs);
            // Once the gift is taken, the not-taken mark is gone and the server's bag holds
            // exactly one of item 30100001. So the free box went to the role a single time.
            Assert.DoesNotContain(DailyGift + "obj_Not\n", taken);
            Assert.Equal(1, role.Items[30100001]);
            // The fund is not bought: its tiers by level, none to take.
            Assert.Contains(GrowthFund + "ul_leveltip  \"Reach level 10\"\n", fund);
            // obj_NotCan marks a tier that cannot be taken, since the fund was not bought.
            Assert.Contains(GrowthFund + "obj_NotCan\n", fund);
        }

        [Fact]
        public void PrizeWheelOfTheDailyGiftTabSpinsTheDaysSpinForAPropertyAndWithNoneLeftGivesTheCodesNotice()
        {
            const string Wheel = Players.Ui + "ui_godwheel_mainwindow(Clone)/";
            const string Reward = Players.Ui + "ui_godwheel_rewardwindow(Clone)/";
            PlayerRun wren = m_players.InWorld("wren");
            RoleState role = m_players.Role("wren");

            // The server sent the wheel on entering (2578), so the daily gift tab shows its button.
            Players.OpenFunction(wren, 79000031, Welfare + "DailyBuy\n");
            wren.Click(Welfare + "DailyBuy");
            wren.Click(DailyGift + "PropWheelBtn");
            // The wheel opens with the day's one spin.
            string wheel = wren.WaitFor(Wheel + "m_aRollPanel/leftTimes  \"Spins left: 1\"\n");
            // The day's spin (2577 -> 2578): the wheel turns to the place won, then the reward window shows its property.
            wren.Click(Wheel + "m_aRollPanel/LuckClickBtn");
            // Only the value label is awaited, since the property won varies. What it shows is
            // checked afterwards against the role's state.
            string reward = wren.WaitFor(Reward + "m_uiLabelValue");
            wren.Click(Reward + "m_objCloseBtn");
            // After the reward window closes, the spins left read 0.
            string spun = wren.WaitFor(Wheel + "m_aRollPanel/leftTimes  \"Spins left: 0\"\n");
            // Clicking again with no spin left brings up the client's notice. PropWheelSpunToday
            // staying at 1 shows no second spin reached the server.
            wren.Click(Wheel + "m_aRollPanel/LuckClickBtn");
            wren.WaitFor(Players.Notice + "  \"You have no spins left.\"\n");
            wren.Click(Wheel + "m_objCloseBtn");
            wren.Click(Welfare + "m_aCloseBtn");

            Assert.Contains(Wheel + "m_aRollPanel/awards0/m_uiLabelName  \"Attack\"\n", wheel);
            Assert.Contains(Wheel + "m_aRollPanel/awards7/m_uiLabelValue  \"200\"\n", wheel);
            Assert.Contains(Wheel + "m_uiBuyTable/godwheel_main_taskitem(Clone)/m_uiDes  \"Buy a daily gift pack: one more spin\"\n", wheel);
            // The property won is the role's (in the reward window and the window's list); with no spin left nothing was sent.
            System.Collections.Generic.KeyValuePair<int, int> won = Assert.Single(role.PropWheelProps);
            Assert.Contains(Reward + "m_uiLabelName  \"" + (won.Key == 1 ? "Attack" : "Max HP") + "\"\n", reward);
            Assert.Contains(Reward + "m_uiLabelValue  \"" + won.Value + "\"\n", reward);
            Assert.Contains(Wheel + "m_uiGotPropTable/godwheel_main_propitem(Clone)/m_uiLabelValue  \"" + won.Value + "\"\n", spun);
            Assert.Equal(1, role.PropWheelSpunToday);
        }

        [Fact]
        public void ThePhoneOfferTheOperatorMakesRingsAndIsBoughtForItsSilverOnce()
        {
            const string Phone = Players.Ui + "ui_phone_deliverywindow(Clone)/";
            PlayerRun pam = m_players.InWorld("pam");
            RoleState role = m_players.Role("pam");
            // The count is read before the offer, so the assert can add the 5 bought to what pam
            // already held.
            int potions = role.Count(30100001);

            // The operator's phone offer (the console's "open phonesell", 1522); the phone's click asks for it (1684 -> 1685).
            m_players.Server.Open("phonesell");
            // The phone rings: its day's label gives way to the ringing phone.
            pam.WaitFor(screen => screen.Contains(Players.Ui + "ui_mainleftlistwindow(Clone)/m_uiTweenRotPhone\n") && !screen.Contains("ui_mainleftlistwindow(Clone)/m_uiLabelPhoneTime"), "the phone ringing");
            pam.Click(Players.Ui + "ui_mainleftlistwindow(Clone)/OnClickPhone");
            pam.WaitFor(Phone + "m_uiLabelNpcName  \"Antique Dealer\"\n");
            // ClickUntil keeps clicking the talk area until the buy button appears, stepping
            // through however many dealer lines come first. It returns the snapshot with the buy
            // panel.
            string offer = pam.ClickUntil(Phone + "m_uiTalkWithNpcPanel/m_traCanClickArea", Phone + "BuyPanel/BuyBtn\n");
            pam.Click(Phone + "BuyPanel/BuyBtn");
            // The phone window closing marks the purchase as done.
            pam.WaitFor(screen => !screen.Contains(Phone), "the offer bought");
            // Bought, it is not made again.
            m_players.Server.Open("phonesell");

            Assert.Contains(Phone + "BuyPanel/CurPriceLabel  \"300\"\n", offer);
            Assert.Contains(Phone + "BuyPanel/ItemTable/commonitem_smallitemmodel(Clone)/m_LabelNumber  \"5\"\n", offer);
            Assert.Equal(potions + 5, role.Count(30100001));
            // 4700 is the 5000 starting Silver less the 300 price the offer shows.
            Assert.Equal(4700, role.Coin(2));
            Assert.Equal(1, role.PhoneSell);
            Assert.Contains(1, role.PhoneSellsBought);
        }

        [Fact]
        public void SuperVipShowsTheGameMastersContactAndTheRewards()
        {
            PlayerRun alice = m_players.InWorld("alice");

            alice.Click(Main + "m_uiFunctionBtnSwitch/Func79000144/m_uiBoxButton");
            string vip = alice.WaitFor(SuperVip + "gmNameLabel  \"Game Master\"\n");
            alice.Click(SuperVip + "closeBtn");

            Assert.Contains(SuperVip + "gmLinkTable/supervip_mainmodel(Clone)/m_linkContent  \"gm10000\"\n", vip);
            Assert.Contains(SuperVip + "rewardsTable/commonitem_currencysmallicon(Clone)/m_LabelName  \"Strengthening stone\"\n", vip);
        }

        [Fact]
        public void NewMonthCardWithoutACardLeadsToTheWelfareMonthCardTab()
        {
            PlayerRun alice = m_players.InWorld("alice");
            // The banner sits under the High UI root, not Players.Ui, so its paths are written out
            // in full.
            const string Banner = "UI Root 2dUI High/2dUI High Camera/ui_monthlycard_bannerwindow(Clone)/";

            alice.Click(Main + "OnClickHead");
            alice.Click(Players.Ui + "ui_roleinfowindow(Clone)/m_objMouthCard");
            string unlock = alice.WaitFor(Banner + "m_btnUnLock\n");
            // Its help opens the pool of the other roles' help requests (2702 -> 2703): none open, as a request needs a card.
            const string Help = "UI Root 2dUI Top/2dUI Top Camera/ui_monthlycard_helptipswindow(Clone)/";
            alice.Click(Banner + "m_btnHelp");
            string pool = alice.WaitFor(Help + "m_obj_Empty\n");
            alice.Click(Help + "m_objClose");
            alice.WaitFor(screen => !screen.Contains(Help), "the pool closed");
            alice.Click(Banner + "m_btnUnLock");
            // "(on)" marks a toggle that is selected, here the welfare window's month card tab.
            string welfare = alice.WaitFor(screen => screen.Contains("ui_welfare_welfaremainwindow(Clone)/MonthCard  (on)\n"), "the month card tab");
            alice.Click("UI Root 2dUI High/2dUI High Camera/ui_welfare_welfaremainwindow(Clone)/m_aCloseBtn");
            // The welfare window and the big background window behind it are closed one after the
            // other.
            alice.Click(Players.Ui + "ui_commonbigbgwindow(Clone)/m_uiCloseBtn");

            Assert.Contains(Banner + "m_btnHelp\n", unlock);
            Assert.Contains(Help + "m_labHelpCount  \"Helps left: 0/0\"\n", pool);
            Assert.Contains("welfarewindow_monthcard(Clone)/LeftCard/BuyBtn\n", welfare);
            // The banner is gone once the unlock button leads to welfare.
            Assert.DoesNotContain(Banner, welfare);
        }

        [Fact]
        public void QuickBuySellsThePotionTheShopsWayAndMoreThanTheJadeAsksToRecharge()
        {
            PlayerRun bob = m_players.InWorld("bob");
            RoleState role = m_players.Role("bob");

            // OpenFunction returns the snapshot it waited for: the buy window pricing one potion
            // at 20 Jade.
            string offer = Players.OpenFunction(bob, 79000301, QuickBuy + "m_uiBuyItemMoney  \"20\"\n");
            bob.Click(QuickBuy + "m_uiBtnSure");
            bob.WaitFor(AskBox + "m_objRightBtn\n");
            bob.Click(AskBox + "m_objRightBtn");
            // Waits on the server's Jade rather than the screen: 100 less the 20 paid leaves 80.
            bob.WaitFor(screen => role.Coin(3) == 80, "the potion bought");
            Players.OpenFunction(bob, 79000301, QuickBuy + "m_uiBuyItemMoney  \"20\"\n");
            // The count input takes 6: 6 × 20 = 120 Jade against the 80 left, so the client asks
            // to recharge.
            bob.Type("type " + QuickBuy + "m_uiBuyItemNumInput 6\n");
            bob.Click(QuickBuy + "m_uiBtnSure");
            string tooMuch = bob.WaitFor(AskBox + "m_UILabelMsgContent  \"Not enough Jade. Go to recharge?\"\n");
            // The left button declines recharging, so nothing is spent and Jade stays at 80.
            bob.Click(AskBox + "m_objLeftBtn");

            // Where the potion is sold (the shop for Jade first), the role's Jade; one bought for 20 of them.
            Assert.Contains(QuickBuy + "m_uiItemName  \"Healing Potion\"\n", offer);
            Assert.Contains(QuickBuy + "m_uiHasMaxMoney  \"100\"\n", offer);
            Assert.Equal(1, role.Items[30100001]);
            // Six cost 120: the code's notice, and nothing is bought.
            Assert.Contains(Players.Notice + "  \"You do not have enough to buy this.\"\n", tooMuch);
            Assert.Equal(80, role.Coin(3));
        }

        [Fact]
        public void TooFewSilverInTheMallOpensTheSilverExchangeWhichTurnsGoldIntoSilverWithinTheDaysLimit()
        {
            PlayerRun carl = m_players.InWorld("carl");
            RoleState role = m_players.Role("carl");
            const string Mall = Players.Ui + "ui_cofcwindow(Clone)/m_aUiMallBuyPanel/m_traMallInfoPosition/cofcwindow_itemdetailmodel(Clone)/";
            const string Silver = Exchange + "m_trsExSilverPanel/silvercoin_module(Clone)/";

            carl.Click(Main + "OnClickActivity");
            carl.Click(Players.Ui + "ui_commonbigbgwindow(Clone)/m_uiTableBtnGroup/commonbigbgwindow_togglemodel(Clone)/m_uiToggle");
            carl.WaitFor(Mall + "m_aUiItemHeadInfoPanel/m_uiLabelName  \"[c][ededed]Healing Potion[-][/c]\"\n");
            // 17 potions at 300 Silver each cost 5100, 100 more than the 5000 held. That shortfall
            // is what opens the exchange.
            carl.Type("type " + Mall + "m_aUiValueSetter/m_aInputNum 17\n");
            carl.Click(Mall + "m_uiBuyOrSaleButton");
            // The exchange opens showing 1000 Gold exchangeable today, with the Silver still
            // needed in the same snapshot.
            string exchange = carl.WaitFor(Silver + "m_uiLabelRemainGoldExNum  \"1000\"\n");
            carl.Type("type " + Silver + "m_aGoldSetter/m_aInputNum 10\n");
            carl.Click(Silver + "m_uiButtonGoldExchange");
            // Exchanging 10 Gold lowers the day's remaining limit from 1000 to 990.
            carl.WaitFor(Silver + "m_uiLabelRemainGoldExNum  \"990\"\n");
            // 2000 is over the 990 left. The client shows its notice and sets the input back to
            // 990, as asserted below.
            carl.Type("type " + Silver + "m_aGoldSetter/m_aInputNum 2000\n");
            string tooMuch = carl.WaitFor(Players.Notice + "  \"That is more than you can exchange today.\"\n");

            // 17 potions cost 5100 of the 5000 Silver: the exchange asks for the Gold of the 100 short.
            Assert.Contains(Silver + "m_uiLabelGoldSilverNum  \"100\"\n", exchange);
            Assert.Equal(990, role.Coin(1));
            // 6000 is the 5000 starting Silver plus 1000 from 10 Gold, 100 Silver per Gold.
            Assert.Equal(6000, role.Coin(2));
            Assert.Contains(Silver + "m_aGoldSetter/m_aInputNum  [990]\n", tooMuch);
        }

        [Fact]
        public void GoldExchangeTurnsJadeIntoGoldWithinTheDaysLimit()
        {
            PlayerRun dave = m_players.InWorld("dave");
            RoleState role = m_players.Role("dave");
            const string Gold = Exchange + "m_trsGoldPanel/goldcoin_module(Clone)/";

            // The Gold panel opens with 100 Jade exchangeable today; the returned snapshot also
            // holds the Gold label asserted below.
            string exchange = Players.OpenFunction(dave, 79000302, Gold + "m_uiLabelRemainJadeExchangeNum  \"100\"\n");
            dave.Type("type " + Gold + "m_aToJadeSetter/m_aInputNum 5\n");
            dave.Click(Gold + "m_uiButtonExchangeGold");
            dave.WaitFor(Gold + "m_uiLabelRemainJadeExchangeNum  \"95\"\n");
            // 500 is over the 95 left, so the input is reset to 95 with the notice.
            dave.Type("type " + Gold + "m_aToJadeSetter/m_aInputNum 500\n");
            string tooMuch = dave.WaitFor(Players.Notice + "  \"That is more Jade than you can exchange today.\"\n");

            Assert.Contains(Gold + "m_uiLabelGoldNum  \"10\"\n", exchange);
            Assert.Equal(95, role.Coin(3));
            // 1050 is the 1000 starting Gold plus 5 Jade at the 10 the Gold label shows.
            Assert.Equal(1050, role.Coin(1));
            Assert.Contains(Gold + "m_aToJadeSetter/m_aInputNum  [95]\n", tooMuch);
        }

        [Fact]
        public void FirstRechargeButtonAsksForTheOffersAndOpensTheirWindow()
        {
            PlayerRun erin = m_players.InWorld("erin");

            // The world snapshot taken before clicking is the one checked for the hidden
            // second-recharge button.
            string world = erin.WaitFor(Main + "m_uiFunctionBtnSwitch/Func79000119/m_uiBoxButton\n");
            erin.Click(Main + "m_uiFunctionBtnSwitch/Func79000119/m_uiBoxButton");
            erin.WaitFor(Players.Ui + "ui_rechargefirstwindow(Clone)\n");

            // Nothing recharged: the second recharge's button is hidden.
            Assert.DoesNotContain(Main + "m_uiFunctionBtnSwitch/Func79000214/", world);
        }

        /// <summary>Buys the zero-yuan buy's first good (60 Jade) and takes its daily gift, a bronze treasure box.</summary>
        static string BuyTheFirstZeroYuanGood(PlayerRun player)
        {
            player.Click(Main + "m_uiFunctionBtnSwitch/Func79000189/m_uiBoxButton");
            // Returns the snapshot once the right-hand good shows its 300 cost, by which point the
            // left good's name and 60 cost are on screen too.
            string goods = player.WaitFor(ZeroBuy + "RightUI/Label_BuyCostNum  \"300\"\n");
            player.Click(ZeroBuy + "LeftUI/obj_BuyBtn");
            // The ask box confirms the buy; obj_DoneRoot marks the left good as bought before its
            // gift is taken.
            player.Click(AskBox + "m_objRightBtn");
            player.WaitFor(ZeroBuy + "LeftUI/obj_DoneRoot\n");
            player.Click(ZeroBuy + "LeftUI/m_ObjItemReceiveBtn");
            return goods;
        }

        [Fact]
        public void ZeroYuanBuyTakesTheGoodsJadeAndGivesItsDailyGiftWhosePreviewListsItsGoodsAndTooFewJadeSendsNothing()
        {
            const string Preview = Players.Ui + "ui_commontooltipitemwindow(Clone)/";
            PlayerRun frank = m_players.InWorld("frank");
            RoleState role = m_players.Role("frank");

            string goods = BuyTheFirstZeroYuanGood(frank);
            // Waits until the server's bag holds the one box the helper's receive click took.
            frank.WaitFor(screen => role.Count(53000001) == 1, "the day's gift");
            // The gift's box has a preview (itemextend): its tips ask for it (2799 -> 2800), what opening it gives.
            frank.Click(ZeroBuy + "LeftUI/m_uiCommonItemPanel");
            string preview = frank.WaitFor(Preview + "m_trsCostItems/commonitem_smallitemmodel(Clone)/m_LabelName  \"Healing Potion\"\n");
            frank.Click(Preview + "LeftBtnClick");
            // Jade is read after the buy: 100 less the 60 paid leaves 40.
            int jade = role.Coin(3);
            frank.Click(ZeroBuy + "RightUI/obj_BuyBtn");
            frank.Click(AskBox + "m_objRightBtn");
            // Show returns the current snapshot without waiting for any line. The buy button still
            // showing means the 300 Jade buy did not go through.
            string tooFew = frank.Show();
            frank.Click(ZeroBuy + "CloseBtn");

            Assert.Contains(ZeroBuy + "LeftUI/Label_Name  \"Travel Scroll\"\n", goods);
            Assert.Contains(ZeroBuy + "LeftUI/Label_BuyCostNum  \"60\"\n", goods);
            Assert.Contains(Preview + "m_uiLabelTitle  \"Bronze treasure box\"\n", preview);
            Assert.Contains(Preview + "m_trsCostItems/commonitem_smallitemmodel(Clone)/m_LabelNumber  \"2\"\n", preview);
            Assert.Equal(40, jade);
            // The second good costs 300 of the 40 Jade left: it stays to buy.
            Assert.Contains(ZeroBuy + "RightUI/obj_BuyBtn\n", tooFew);
            Assert.Equal(40, role.Coin(3));
        }

        [Fact]
        public void BoxChainOpensAHeldBoxForSilverAndWithoutOneGivesTheCodesNotice()
        {
            PlayerRun gail = m_players.InWorld("gail");
            RoleState role = m_players.Role("gail");

            // The chain opens on its bronze box title; this snapshot is asserted for the next box
            // and the 100 cost.
            string chain = Players.OpenFunction(gail, 79000306, BoxChain + "Label_Title  \"Bronze treasure box\"\n");
            gail.Click(BoxChain + "obj_OnceBtn");
            // With no bronze box held, the single-open button gives the client's notice and the
            // window stays open.
            string noBox = gail.WaitFor(Players.Notice + "  \"You have no Bronze treasure box.\"\n");
            gail.Click(BoxChain + "Obj_CloseBtn");
            // The helper gets gail a bronze box through the zero-yuan gift, spending 60 of her
            // Jade, not Silver.
            BuyTheFirstZeroYuanGood(gail);
            gail.WaitFor(screen => role.Count(53000001) == 1, "the box");
            gail.Click(ZeroBuy + "CloseBtn");
            // Reopened after getting the box, the chain shows the 5000 Silver held.
            Players.OpenFunction(gail, 79000306, BoxChain + "Label_HaveCostNum  \"5000\"\n");
            gail.Click(BoxChain + "obj_OnceBtn");
            // The Silver's figure comes before the box's potions are in the server's bag.
            gail.WaitFor(screen => screen.Contains(BoxChain + "Label_HaveCostNum  \"4900\"\n") && role.Count(30100001) == 2, "the box opened");
            gail.Click(BoxChain + "Obj_CloseBtn");

            Assert.Contains(BoxChain + "Chain_Table/luckydrawwindow_bigmodel(Clone)/m_LabelName  \"Silver treasure box\"\n", chain);
            Assert.Contains(BoxChain + "Label_OnceCostNum  \"100\"\n", chain);
            Assert.Contains(BoxChain + "obj_OnceBtn\n", noBox);
            // The box is opened for 100 Silver: two Healing Potions.
            Assert.Equal(0, role.Count(53000001));
            // Opening it used the one box and left gail holding just the two potions it gave.
            Assert.Equal(2, role.Count(30100001));
        }

        [Fact]
        public void BoxChainsSilverPlusOpensTheSilverExchange()
        {
            PlayerRun plu = m_players.InWorld("plu");

            Players.OpenFunction(plu, 79000306, BoxChain + "Label_HaveCostNum  \"5000\"\n");
            plu.Click(BoxChain + "obj_HavePlusBtn");
            plu.WaitFor(Exchange + "m_trsExSilverPanel/silvercoin_module(Clone)/m_uiLabelRemainGoldExNum  \"1000\"\n");
        }

        [Fact]
        public void LuckyCatTurnPaysJadeForItsMultipleBackAndTooFewJadeGivesTheCodesNotice()
        {
            PlayerRun hank = m_players.InWorld("hank");
            RoleState role = m_players.Role("hank");

            hank.Click(Main + "m_uiFunctionBtnSwitch/Func79000236/m_uiBoxButton");
            // The window opens with 5 turns left; the cost and Jade labels asserted below come
            // from this snapshot.
            string cat = hank.WaitFor(LuckCat + "leftTimes  \"5\"\n");
            hank.Click(LuckCat + "LuckClickBtn");
            // Both conditions are needed: the turn count dropping, and a record row's number
            // appearing, which is the amount the turn paid back.
            string turned = hank.WaitFor(screen => screen.Contains(LuckCat + "leftTimes  \"4\"\n") && screen.Contains(LuckCat + "recordTable/fourtunecatwindow_itemlistmodel(Clone)/num  \""), "the turn recorded");
            // Read right after the turn: 100 less the 10 cost plus the record's itemNum.
            int jade = role.Coin(3);
            // The role's Jade spent down to 5 (the server's coin update), less than a turn costs.
            role.Coins[3] = 5;
            // Message 189 carries the new figure to hank's client, so the client and the server
            // both hold 5 Jade.
            m_players.Server.SessionOf("hank").Send(189, new SCoinNumUpdateMsg189 { coinType = 3, coinNum = 5 });
            hank.Click(LuckCat + "closeBtn");
            // The window is reopened so it reads the new Jade figure of 5.
            hank.Click(Main + "m_uiFunctionBtnSwitch/Func79000236/m_uiBoxButton");
            hank.WaitFor(LuckCat + "haveJadeNum  \"5\"\n");
            hank.Click(LuckCat + "LuckClickBtn");
            // The notice and the recharge window are both awaited, since the refused turn brings
            // up both.
            string tooFew = hank.WaitFor(screen => screen.Contains(Players.Notice + "  \"Not enough Jade to turn the lucky cat.\"\n") && screen.Contains(Players.Ui + "ui_rechargewindow(Clone)/theReturnBtn\n"), "the notice and the recharge window");
            hank.Click(Players.Ui + "ui_rechargewindow(Clone)/theReturnBtn");
            hank.Click(LuckCat + "closeBtn");
            // Exactly one turn is recorded on the server, so the refused second turn was never
            // sent.
            PlutusCatRecord record = Assert.Single(role.LuckCatRecords);

            Assert.Contains(LuckCat + "costNum1  \"10\"\n", cat);
            Assert.Contains(LuckCat + "haveJadeNum  \"100\"\n", cat);
            // The turn paid 10 and the slot hit gave its multiple back, as recorded; the second turn was not sent.
            Assert.Contains(LuckCat + "recordTable/fourtunecatwindow_itemlistmodel(Clone)/num  \"" + record.itemNum + "\"\n", turned);
            Assert.Equal(100 - 10 + record.itemNum, jade);
            Assert.Contains(LuckCat + "leftTimes  \"4\"\n", tooFew);
        }

        [Fact]
        public void LuckyCatRewardsWindowListsTheRewardsOfWhatTheRoleRechargedAndTakesNoneUnreached()
        {
            PlayerRun alice = m_players.InWorld("alice");

            alice.Click(Main + "m_uiFunctionBtnSwitch/Func79000236/m_uiBoxButton");
            alice.Click(LuckCat + "jumpClickBtn");
            // Waits for the 300 tier's 0/300 progress, which appears only once the rewards list
            // has filled.
            string rewards = alice.WaitFor(LuckCatAward + "desc  \"[c][24ff71]0[-]/300\"\n");
            // An unreached reward's button opens the code's recharge shop type (no window here) and takes nothing.
            alice.Click(LuckCatAward + "getBtn");
            // Show takes the screen as it is after the click, with no line to wait for.
            string unreached = alice.Show();
            alice.Click(Players.Ui + "ui_fourtunecatawardtipswindow(Clone)/closeBtn");
            alice.Click(LuckCat + "closeBtn");

            // Nothing recharged: each reward asks to recharge.
            Assert.Contains(LuckCatAward + "desc  \"[c][24ff71]0[-]/60\"\n", rewards);
            Assert.Contains(LuckCatAward + "item/m_LabelName  \"Healing Potion\"\n", rewards);
            Assert.Contains(LuckCatAward + "btnText  \"Recharge\"\n", rewards);
            Assert.DoesNotContain(LuckCatAward + "haveGot\n", rewards);
            Assert.Contains(LuckCatAward + "btnText  \"Recharge\"\n", unreached);
            // The server recorded no reward taken for alice.
            Assert.Empty(m_players.Role("alice").LuckCatTaken);
        }

        [Fact]
        public void ARechargeOrderGoesToThePaymentSdkWhichAnswersUnpaid()
        {
            const string Recharge = Players.Ui + "ui_rechargewindow(Clone)/";
            PlayerRun pia = m_players.InWorld("pia");
            RoleState role = m_players.Role("pia");

            pia.Click(Main + "OnClickVIP");
            // Waits for a price row's label, so the list is filled before its row is clicked.
            pia.WaitFor(Recharge + "thePayMoney_Pos/theUitable/rechargepage_model(Clone)/theRmb  \"");
            pia.Click(Recharge + "thePayMoney_Pos/theUitable/rechargepage_model(Clone)");
            // The server's order (1076) goes to the SDK's Pay, whose answer the code shows as the notice.
            pia.WaitFor(Players.Notice + "  \"Not paid\"\n");
            pia.Click(Recharge + "theReturnBtn");

            // The SDK call in the client's output carries the role id followed by 96000101. No
            // paid recharge and the Jade left at 100 confirm the unpaid answer.
            Assert.Contains("Android activity: Pay(" + role.Info.roleId + "-96000101-", pia.Output);
            Assert.Equal(100, role.Coin(3));
            Assert.Empty(role.RechargesPaid);
        }

        [Fact]
        public void PlatformPagesReachTheirWebAndSdkCalls()
        {
            PlayerRun pia = m_players.InWorld("pia");

            // The VIP web page, then the SDK's V+ and forum pages: each row calls the platform and the world stays.
            foreach (var page in new[] { new { Id = 79000303, Call = "OpenWeb(http://mq.vip.qq.com/m/game/embed)" },
                new { Id = 79000304, Call = "YSDKImmersiveIconApiPerform(vplayer)" }, new { Id = 79000305, Call = "YSDKImmersiveIconApiPerform(bbs)" } })
            {
                // OpenFunction waits for the main window, the world the comment above says stays.
                Players.OpenFunction(pia, page.Id, Players.MainWindow);
                // The predicate reads the client's output, not the screen, since the platform call
                // leaves no window.
                pia.WaitFor(screen => pia.Output.Contains("Android activity: " + page.Call + "\n"), page.Call);
            }
        }
    }
}
