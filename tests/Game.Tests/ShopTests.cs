using System;
using GameServer;
using Xunit;

namespace Game.Tests
{
    // The shop frame, the market and the recharge window played from the world (Player against the stand-in server).
    public class ShopTests : IDisposable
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

        readonly Players m_players = new Players();

        public void Dispose()
        {
            m_players.Dispose();
        }

        [Fact]
        public void ShopAndMallSellTheirGoodsForTheRolesCoinsAndTooFewJadeAsksToRecharge()
        {
            string[] screens = m_players.Play(Players.EnterAsNewRole("alice")
                + "click " + Main + "OnClickActivity\nframes 100\n"
                + "click " + Shop + "OnBuyBtnClick\nframes 60\nshow\n"
                + "type " + Shop + "m_aShopItemDetial/m_aValueSetter/m_aInputNum 5\n"
                + "click " + Shop + "OnBuyBtnClick\nframes 60\nshow\n"
                + "click " + AskBox + "m_objLeftBtn\n"
                + "click " + Frame + "m_uiTableBtnGroup/commonbigbgwindow_togglemodel(Clone)/m_uiToggle\nframes 100\n"
                + "click " + MallDetail + "m_uiBuyOrSaleButton\nframes 60\nshow\n");

            Assert.Equal(4, screens.Length);
            // The shop lists its goods with their Jade prices; one potion (20) is bought of the role's 100 Jade.
            Assert.Contains(Shop + "m_uiTableItems/shopwindow_itemselectmodel(Clone)/m_uiLabelName  \"Healing Potion\"\n", screens[1]);
            Assert.Contains(Shop + "m_uiTableItems/shopwindow_itemselectmodel(Clone)/m_uiLabelPrice  \"50\"\n", screens[1]);
            Assert.DoesNotContain(AskBox, screens[1]);
            // Five more (100) are more than the 80 left: the code asks to recharge and nothing is sent.
            Assert.Contains(AskBox + "m_UILabelMsgContent  \"Not enough Jade. Go to recharge?\"\n", screens[2]);
            // The mall's potion costs 300 of the role's 5000 Silver, as the frame's currency shows.
            Assert.Contains(Frame + "m_uiTableCurrency/commonbigbg_moneymodel(Clone)/m_uiCurrencyNum  \"4700\"\n", screens[3]);
            RoleState role = m_players.Role("alice");
            Assert.Equal(80, role.Coin(3));
            Assert.Equal(4700, role.Coin(2));
            Assert.Equal(2, role.Items[30100001]);
        }

        static string ChooseTheFirstRecharge()
        {
            return "click " + Main + "OnClickVIP\nframes 100\nshow\n"
                + "click " + FirstGoods + "\nframes 60\nshow\n";
        }

        [Fact]
        public void MonthCardAndRechargeWindowsShowTheRolesStateAndAnOrderStaysUnpaid()
        {
            // The welfare window's month card tab (function menu), then the recharge window.
            string[] screens = m_players.Play(Players.EnterAsNewRole("alice")
                + "click " + Main + "OnClickMenu\nframes 30\n"
                + "click " + Players.Ui + "ui_main_functiontablewindow(Clone)/Func79000031/m_uiBoxButton\nframes 60\n"
                + "click " + Welfare + "MonthCard\nframes 60\nshow\n"
                + "click " + MonthCard + "LeftCard/BuyBtn\nframes 60\nshow\n"
                + "click " + Welfare + "m_aCloseBtn\nframes 30\n" + ChooseTheFirstRecharge()
                + "click " + Recharge + "theToggle_VIP\nframes 60\nshow\n");

            Assert.Equal(6, screens.Length);
            // No card bought: each paid card offers its price and bonus, the free card is not active.
            Assert.Contains(MonthCard + "m_uiTitleLabel  \"Each day the month cards give 410 Gold and 0 Spirit.\"\n", screens[1]);
            Assert.Contains(MonthCard + "LeftCard/BuyMoneyNum  \"30 RMB\"\n", screens[1]);
            Assert.Contains(MonthCard + "LeftCard/ul_shixiaotip  \"Returns 10 times its price\"\n", screens[1]);
            Assert.Contains(MonthCard + "FreeCard/NotActive\n", screens[1]);
            // Buying one goes to the payment service, which answers unpaid: no card, no Jade.
            Assert.Contains(MonthCard + "LeftCard/BuyBtn\n", screens[2]);
            Assert.DoesNotContain(MonthCard + "LeftCard/HaveGot\n", screens[2]);
            Assert.Contains(FirstGoods + "/theGetCoins  \"60\"\n", screens[3]);
            Assert.Contains(FirstGoods + "/theRmb  \"6\"\n", screens[3]);
            Assert.Contains(Recharge + "theCurVIPLevel  \"VIP0\"\n", screens[3]);
            Assert.Contains(Recharge + "m_uiJadePanel/m_uiCurrencyNum  \"100\"\n", screens[3]);
            // The order goes to the payment service, which answers unpaid: no Jade, no VIP experience.
            Assert.Contains(Recharge + "m_uiJadePanel/m_uiCurrencyNum  \"100\"\n", screens[4]);
            Assert.Contains(Recharge + "theSlider_value  \"0 / 60\"\n", screens[4]);
            Assert.Equal(100, m_players.Role("alice").Coin(3));
            // The VIP tab shows the levels' gifts.
            Assert.Contains(Recharge + "theVIP_Pos/theVIPdes_pos/privilege_labelmoddel(Clone)/theVipLabel  \"VIP 1 gift: a Healing Potion\"\n", screens[5]);
        }

        [Fact]
        public void APaidOrderGivesItsJadeAndVipExperience()
        {
            m_players.Server.Payments.SetPaid();

            string[] screens = m_players.Play(Players.EnterAsNewRole("alice") + ChooseTheFirstRecharge());

            Assert.Equal(3, screens.Length);
            Assert.Contains(Recharge + "m_uiJadePanel/m_uiCurrencyNum  \"160\"\n", screens[2]);
            Assert.Contains(Recharge + "theCurVIPLevel  \"VIP1\"\n", screens[2]);
            Assert.Equal(160, m_players.Role("alice").Coin(3));
        }
    
        [Fact]
        public void ARoleSellsAPotionOnTheMarketAndAnotherBuysItAtItsPrice()
        {
            // The seller buys a potion in the shop and puts it on the market: a price of 0 is refused, 120 is taken.
            string[] seller = m_players.Play(Players.EnterAsNewRole("alice")
                + "click " + Main + "OnClickActivity\nframes 100\nclick " + Shop + "OnBuyBtnClick\nframes 60\n"
                + "click " + Main + "OnClickOpenMall\nframes 40\nclick " + Market + "m_aSellToggle\nframes 10\n"
                + "click " + Market + "m_aSellMoudle/m_aMyItem/m_aItemTable/blackmarketwindow_myitom_molde(Clone)/m_aClickBtn\nframes 40\n"
                + "type " + SellPanel + "m_aStartPriceSetter/m_aInputNum 0\nframes 10\nshow\n"
                + "type " + SellPanel + "m_aStartPriceSetter/m_aInputNum 120\nclick " + SellPanel + "m_uiBtnPutOn\nframes 10\n"
                + "click " + AskBox + "m_objRightBtn\nframes 40\nshow\n");
            // The buyer finds it under its item type and buys it.
            string[] buyer = m_players.Play(Players.EnterAsNewRole("bob")
                + "click " + Main + "OnClickOpenMall\nframes 40\n"
                + "click " + Market + "m_aBuyModle/m_aLeftList/m_aTypeTabel/blackmarketwindow_categorylist_model(Clone)#2/m_objClick\nframes 40\n"
                + "click " + Market + "m_aBuyModle/m_aSubTypeSelect/m_aPanelTabel/blackmarketwindow_classifylist_model(Clone)/m_aClickBtn\nframes 40\nshow\n"
                + "click " + Market + "m_aBuyModle/m_aBottomFunc/m_aBuyBtn\nframes 20\n"
                + "click " + BuyPanel + "m_uiBtnBuy\nframes 10\nclick " + AskBox + "m_objRightBtn\nframes 40\nshow\n");

            Assert.Equal(3, seller.Length);
            Assert.Contains(Players.Notice + "  \"The price is below the lowest price allowed.\"\n", seller[1]);
            Assert.Contains(SellPanel + "m_aStartPriceSetter/m_aInputNum  [50]\n", seller[1]);
            Assert.Contains(Market + "m_aSellMoudle/m_aMySell/m_aGoods/blackmarketwindow_itomlistmodel(Clone)/m_aCurrPrice  \"120\"\n", seller[2]);
            Assert.Contains(Market + "m_aSellMoudle/m_aMyItem/m_aItemCount  \"[0/", seller[2]);
            string goods = Market + "m_aBuyModle/m_aItemList/m_aGoodsTable/blackmarketwindow_itomlistmodel(Clone)/";
            Assert.Equal(3, buyer.Length);
            Assert.Contains(goods + "m_aItemPanel/m_LabelName  \"Healing Potion\"\n", buyer[1]);
            Assert.Contains(goods + "m_aCurrPrice  \"120\"\n", buyer[1]);
            Assert.Contains(Players.Notice + "  \"Bought for 120 Gold.\"\n", buyer[2]);
            Assert.DoesNotContain(goods, buyer[2]);
            Assert.Equal(1120, m_players.Role("alice").Coin(1));
            Assert.Equal(880, m_players.Role("bob").Coin(1));
            Assert.False(m_players.Role("alice").Items.ContainsKey(30100001));
            Assert.Equal(1, m_players.Role("bob").Items[30100001]);
        }
    }
}
