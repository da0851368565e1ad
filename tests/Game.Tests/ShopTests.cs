using System;
using GameServer;
using Xunit;

namespace Game.Tests
{
    // The shop frame, the market and the recharge window played from the world (Player against the stand-in server).
    public class ShopTests : IClassFixture<Players>
    {
        const string Main = Players.Ui + "ui_mainwindow(Clone)/";
        const string Frame = Players.Ui + "ui_commonbigbgwindow(Clone)/";
        const string Shop = Players.Ui + "ui_shopwindow(Clone)/";
        const string MallDetail = Players.Ui + "ui_cofcwindow(Clone)/m_aUiMallBuyPanel/m_traMallInfoPosition/cofcwindow_itemdetailmodel(Clone)/";
        const string AskBox = Players.Ui + "ui_commontooltipwindow(Clone)/";
        const string Market = Players.Ui + "ui_blackmarketwindow(Clone)/";
        const string SellPanel = Players.Ui + "ui_comparewindow(Clone)/trsTips/blackmarketwindow_sellprice_molde(Clone)/";
        const string BuyPanel = Players.Ui + "ui_comparewindow(Clone)/trsTips/blackmarketwindow_buyprice_molde(Clone)/";
        const string Recharge = Players.Ui + "ui_rechargewindow(Clone)/";
        const string FirstGoods = Recharge + "thePayMoney_Pos/theUitable/rechargepage_model(Clone)";
        const string Welfare = Players.Ui + "ui_welfare_welfaremainwindow(Clone)/";
        const string MonthCard = Welfare + "ChildPanelRoot/welfarewindow_monthcard(Clone)/";
        const string CantPay = Players.Notice + "  \"You do not have enough to buy this.\"\n";

        readonly Players m_players;

        public ShopTests(Players players)
        {
            m_players = players;
        }

        /// <summary>The shop frame from the main window, on its goods.</summary>
        static string OpenShop(PlayerRun player)
        {
            player.Click(Main + "OnClickActivity");
            return player.WaitFor(Shop + "m_uiTableItems/shopwindow_itemselectmodel(Clone)/m_uiLabelName  \"Healing Potion\"\n");
        }

        [Fact]
        public void ShopAndMallSellTheirGoodsForTheRolesCoinsAndTooFewJadeAsksToRecharge()
        {
            PlayerRun alice = m_players.InWorld("alice");
            RoleState role = m_players.Role("alice");

            string shop = OpenShop(alice);
            alice.Click(Shop + "OnBuyBtnClick");
            // One potion (20) is bought of the role's 100 Jade.
            string bought = alice.WaitFor(screen => role.Coin(3) == 80, "the potion bought");
            alice.Type("type " + Shop + "m_aShopItemDetial/m_aValueSetter/m_aInputNum 5\n");
            alice.Click(Shop + "OnBuyBtnClick");
            // Five more (100) are more than the 80 left: the code asks to recharge and nothing is sent.
            alice.WaitFor(AskBox + "m_UILabelMsgContent  \"Not enough Jade. Go to recharge?\"\n");
            alice.Click(AskBox + "m_objLeftBtn");
            alice.Click(Frame + "m_uiTableBtnGroup/commonbigbgwindow_togglemodel(Clone)/m_uiToggle");
            alice.WaitFor(MallDetail + "m_aUiItemHeadInfoPanel/m_uiLabelName  \"[c][ededed]Healing Potion[-][/c]\"\n");
            alice.Click(MallDetail + "m_uiBuyOrSaleButton");
            // The mall's potion costs 300 of the role's 5000 Silver, as the frame's currency shows.
            alice.WaitFor(Frame + "m_uiTableCurrency/commonbigbg_moneymodel(Clone)/m_uiCurrencyNum  \"4700\"\n");

            // The shop lists its goods with their Jade prices.
            Assert.Contains(Shop + "m_uiTableItems/shopwindow_itemselectmodel(Clone)/m_uiLabelPrice  \"50\"\n", shop);
            Assert.DoesNotContain(AskBox, bought);
            Assert.Equal(80, role.Coin(3));
            Assert.Equal(4700, role.Coin(2));
            Assert.Equal(2, role.Items[30100001]);
        }

        [Fact]
        public void APurchaseTheServerFindsTheRoleCantPayIsRefused()
        {
            PlayerRun cid = m_players.InWorld("cid");
            RoleState role = m_players.Role("cid");
            OpenShop(cid);
            // The server's coins fall below what the client was told (100 Jade, 5000 Silver), which the client checks.
            role.Coins[3] = 10;
            role.Coins[2] = 100;
            cid.Click(Shop + "OnBuyBtnClick");
            cid.WaitFor(CantPay);
            cid.Click(Frame + "m_uiTableBtnGroup/commonbigbgwindow_togglemodel(Clone)/m_uiToggle");
            cid.WaitFor(MallDetail + "m_aUiItemHeadInfoPanel/m_uiLabelName  \"[c][ededed]Healing Potion[-][/c]\"\n");
            // The mall's own refusal, once the shop's has gone.
            cid.WaitFor(screen => !screen.Contains(CantPay), "the shop's notice gone");
            cid.Click(MallDetail + "m_uiBuyOrSaleButton");
            cid.WaitFor(CantPay);

            Assert.Equal(10, role.Coin(3));
            Assert.Equal(100, role.Coin(2));
            Assert.False(role.Items.ContainsKey(30100001));
        }

        /// <summary>The recharge window from the main window, and its first goods chosen; gives the window's screen.</summary>
        static string ChooseTheFirstRecharge(PlayerRun player)
        {
            player.Click(Main + "OnClickVIP");
            string window = player.WaitFor(FirstGoods + "/theRmb  \"");
            player.Click(FirstGoods);
            return window;
        }

        [Fact]
        public void MonthCardAndRechargeWindowsShowTheRolesStateAndAnOrderStaysUnpaid()
        {
            PlayerRun bea = m_players.InWorld("bea");

            // The welfare window's month card tab (function menu), then the recharge window.
            Players.OpenFunction(bea, 79000031, Welfare + "MonthCard\n");
            bea.Click(Welfare + "MonthCard");
            string cards = bea.WaitFor(MonthCard + "LeftCard/BuyMoneyNum  \"");
            bea.Click(MonthCard + "LeftCard/BuyBtn");
            bea.Click(Welfare + "m_aCloseBtn");
            string recharge = ChooseTheFirstRecharge(bea);
            bea.Click(Recharge + "theToggle_VIP");
            string vip = bea.WaitFor(Recharge + "theVIP_Pos/theVIPdes_pos/privilege_labelmoddel(Clone)/theVipLabel  \"");

            // No card bought: each paid card offers its price and bonus, the free card is not active.
            Assert.Contains(MonthCard + "m_uiTitleLabel  \"Each day the month cards give 410 Gold and 0 Spirit.\"\n", cards);
            Assert.Contains(MonthCard + "LeftCard/BuyMoneyNum  \"30 RMB\"\n", cards);
            Assert.Contains(MonthCard + "LeftCard/ul_shixiaotip  \"Returns 10 times its price\"\n", cards);
            Assert.Contains(MonthCard + "FreeCard/NotActive\n", cards);
            Assert.Contains(FirstGoods + "/theGetCoins  \"60\"\n", recharge);
            Assert.Contains(FirstGoods + "/theRmb  \"6\"\n", recharge);
            Assert.Contains(Recharge + "theCurVIPLevel  \"VIP0\"\n", recharge);
            // Both orders went to the payment service, which answers unpaid: no card, no Jade, no VIP experience.
            Assert.Contains(Recharge + "m_uiJadePanel/m_uiCurrencyNum  \"100\"\n", vip);
            Assert.Contains(Recharge + "theSlider_value  \"0 / 60\"\n", vip);
            Assert.Equal(100, m_players.Role("bea").Coin(3));
            // The VIP tab shows the levels' gifts.
            Assert.Contains(Recharge + "theVIP_Pos/theVIPdes_pos/privilege_labelmoddel(Clone)/theVipLabel  \"VIP 1 gift: a Healing Potion\"\n", vip);
        }

        [Fact]
        public void APaidOrderGivesItsJadeAndVipExperience()
        {
            // A server of its own: its payment stand-in pays (a test's own call).
            using (var paying = new Players())
            {
                paying.Server.Payments.SetPaid();
                PlayerRun alice = paying.InWorld("alice");

                ChooseTheFirstRecharge(alice);
                alice.WaitFor(screen => screen.Contains(Recharge + "m_uiJadePanel/m_uiCurrencyNum  \"160\"\n") && screen.Contains(Recharge + "theCurVIPLevel  \"VIP1\"\n"), "the Jade and VIP 1");

                Assert.Equal(160, paying.Role("alice").Coin(3));
            }
        }

        [Fact]
        public void ARoleSellsAPotionOnTheMarketAndAnotherBuysItAtItsPrice()
        {
            const string MyItem = Market + "m_aSellMoudle/m_aMyItem/m_aItemTable/blackmarketwindow_myitom_molde(Clone)/m_aClickBtn";
            string goods = Market + "m_aBuyModle/m_aItemList/m_aGoodsTable/blackmarketwindow_itomlistmodel(Clone)/";
            PlayerRun sue = m_players.InWorld("sue");
            PlayerRun ben = m_players.InWorld("ben");

            // The seller buys a potion in the shop and puts it on the market: a price of 0 is refused, 120 is taken.
            OpenShop(sue);
            sue.Click(Shop + "OnBuyBtnClick");
            sue.WaitFor(screen => m_players.Role("sue").Items.ContainsKey(30100001), "the potion bought");
            sue.Click(Main + "OnClickOpenMall");
            sue.Click(Market + "m_aSellToggle");
            sue.Click(MyItem);
            sue.Type("type " + SellPanel + "m_aStartPriceSetter/m_aInputNum 0\n");
            string refused = sue.WaitFor(Players.Notice + "  \"The price is below the lowest price allowed.\"\n");
            sue.Type("type " + SellPanel + "m_aStartPriceSetter/m_aInputNum 120\n");
            sue.Click(SellPanel + "m_uiBtnPutOn");
            sue.Click(AskBox + "m_objRightBtn");
            sue.WaitFor(screen => screen.Contains(Market + "m_aSellMoudle/m_aMySell/m_aGoods/blackmarketwindow_itomlistmodel(Clone)/m_aCurrPrice  \"120\"\n")
                && screen.Contains(Market + "m_aSellMoudle/m_aMyItem/m_aItemCount  \"[0/"), "the potion on the market");
            // The buyer finds it under its item type and buys it.
            ben.Click(Main + "OnClickOpenMall");
            ben.Click(Market + "m_aBuyModle/m_aLeftList/m_aTypeTabel/blackmarketwindow_categorylist_model(Clone)#2/m_objClick");
            ben.Click(Market + "m_aBuyModle/m_aSubTypeSelect/m_aPanelTabel/blackmarketwindow_classifylist_model(Clone)/m_aClickBtn");
            string listed = ben.WaitFor(goods + "m_aCurrPrice  \"120\"\n");
            ben.Click(Market + "m_aBuyModle/m_aBottomFunc/m_aBuyBtn");
            ben.Click(BuyPanel + "m_uiBtnBuy");
            ben.Click(AskBox + "m_objRightBtn");
            ben.WaitFor(screen => screen.Contains(Players.Notice + "  \"Bought for 120 Gold.\"\n") && !screen.Contains(goods), "the potion bought");

            Assert.Contains(SellPanel + "m_aStartPriceSetter/m_aInputNum  [50]\n", refused);
            Assert.Contains(goods + "m_aItemPanel/m_LabelName  \"Healing Potion\"\n", listed);
            Assert.Equal(1120, m_players.Role("sue").Coin(1));
            Assert.Equal(880, m_players.Role("ben").Coin(1));
            Assert.False(m_players.Role("sue").Items.ContainsKey(30100001));
            Assert.Equal(1, m_players.Role("ben").Items[30100001]);
        }
    }
}
