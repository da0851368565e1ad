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
            // Six (120) are more than the role's 100 Jade: the code asks to recharge and nothing is sent. Asked first: a bought
            // good's answer (210) sets the detail up again, its count back at 1, and it may come after a count typed next.
            alice.Type("type " + Shop + "m_aShopItemDetial/m_aValueSetter/m_aInputNum 6\n");
            alice.WaitFor(Shop + "m_aShopItemDetial/m_aValueSetter/m_aInputNum  [6]\n");
            alice.Click(Shop + "OnBuyBtnClick");
            alice.WaitFor(AskBox + "m_UILabelMsgContent  \"Not enough Jade. Go to recharge?\"\n");
            alice.Click(AskBox + "m_objLeftBtn");
            alice.Type("type " + Shop + "m_aShopItemDetial/m_aValueSetter/m_aInputNum 1\n");
            alice.WaitFor(Shop + "m_aShopItemDetial/m_aValueSetter/m_aInputNum  [1]\n");
            alice.Click(Shop + "OnBuyBtnClick");
            // One potion (20) is bought of the role's 100 Jade.
            string bought = alice.WaitFor(screen => role.Coin(3) == 80, "the potion bought");
            alice.Click(Frame + "m_uiTableBtnGroup/commonbigbgwindow_togglemodel(Clone)/m_uiToggle");
            alice.WaitFor(MallDetail + "m_aUiItemHeadInfoPanel/m_uiLabelName  \"[c][ededed]Healing Potion[-][/c]\"\n");
            alice.Click(MallDetail + "m_uiBuyOrSaleButton");
            // The mall's potion costs 300 of the role's 5000 Silver, as the frame's currency shows (the coins' 189 comes
            // before the server puts the potion in the bag).
            alice.WaitFor(screen => screen.Contains(Frame + "m_uiTableCurrency/commonbigbg_moneymodel(Clone)/m_uiCurrencyNum  \"4700\"\n") && role.Count(30100001) == 2, "the mall's potion bought");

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

        [Fact]
        public void TheShopsDailyAndTheMallsLifetimeLimitShowWhatIsLeftAndRefuseABuyPastThem()
        {
            const string Row = Shop + "m_uiTableItems/shopwindow_itemselectmodel(Clone)";
            const string MallRow = Players.Ui + "ui_cofcwindow(Clone)/m_aUiMallBuyPanel/m_uiTableItems/cofcwindow_itemselectmodel(Clone)";
            PlayerRun lim = m_players.InWorld("lim");
            RoleState role = m_players.Role("lim");
            OpenShop(lim);
            // The shop's Travel Scroll, one a day (shop limit_day 1): bought for 50 of the role's 100 Jade.
            lim.Click(Row + "#2/m_uiBtnIcon");
            string chosen = lim.WaitFor(Shop + "m_aShopItemDetial/m_uiLabelTotalType  \"Left today\"\n");
            lim.Click(Shop + "OnBuyBtnClick");
            lim.WaitFor(screen => role.Count(30100002) == 1, "the scroll bought");
            // The shop window keeps the count it listed (no answer of a purchase reaches it): the server refuses the second.
            lim.Click(Shop + "OnBuyBtnClick");
            lim.WaitFor(Players.Notice + "  \"You have bought all you may of this today.\"\n");
            // The mall's, one for the role's life (mall limit_lifetime 1): once bought, the mall shows none left and the
            // code refuses the next itself.
            lim.Click(Frame + "m_uiTableBtnGroup/commonbigbgwindow_togglemodel(Clone)/m_uiToggle");
            lim.Click(MallRow + "#2/m_uiToggle");
            string mall = lim.WaitFor(screen => screen.Contains(MallRow + "/m_uiLabelDayLimit  \"1\"\n")
                && screen.Contains(MallDetail + "m_aUiItemHeadInfoPanel/m_uiLabelName  \"[c][24ff71]Trave"), "the mall's scroll chosen");
            lim.Click(MallDetail + "m_uiBuyOrSaleButton");
            lim.WaitFor(MallDetail + "m_aUiValueSetter/m_aInputNum  [0]\n");
            lim.Click(MallDetail + "m_uiBuyOrSaleButton");
            lim.WaitFor(Players.Notice + "  \"You have bought all you may of this.\"\n");

            Assert.Contains(Row + "/m_uiLabelLimitType  \"Left today 1\"\n", chosen);
            Assert.Contains(Shop + "m_aShopItemDetial/m_uiLabelTotalNum  \"1\"\n", chosen);
            Assert.Contains(MallRow + "/m_uiLabelLimitType  \"Can buy\"\n", mall);
            Assert.Equal(50, role.Coin(3));
            Assert.Equal(4200, role.Coin(2));
            Assert.Equal(2, role.Count(30100002));
        }

        [Fact]
        public void TheMallsGoldTabListsItsGoodsAndSellsThemForGold()
        {
            PlayerRun gil = m_players.InWorld("gil");
            RoleState role = m_players.Role("gil");
            OpenShop(gil);
            gil.Click(Frame + "m_uiTableBtnGroup/commonbigbgwindow_togglemodel(Clone)/m_uiToggle");
            gil.WaitFor(MallDetail + "m_aUiItemHeadInfoPanel/m_uiLabelName  \"[c][ededed]Healing Potion[-][/c]\"\n");
            // The Gold tab (EMallBuyType.EMBT_Gold, the logic's Coin) asks for and keeps the Gold goods.
            gil.Click(Players.Ui + "ui_cofcwindow(Clone)/OnClickGoid");
            const string Goods = Players.Ui + "ui_cofcwindow(Clone)/m_aUiMallBuyPanel/m_uiTableItems/cofcwindow_itemselectmodel(Clone)/";
            // The detail's head breaks a name of this length in two (UiItemHeadInfoPanel).
            string goods = gil.WaitFor(MallDetail + "m_aUiItemHeadInfoPanel/m_uiLabelName  \"[c][24ff71]Trave\nl Scroll[-][/c]\"\n");
            // The detail's cost row and its Max (the panel's MallList_Gold, the buy type Coin): as many as the Gold pays, 2.
            gil.Click(MallDetail + "m_objMaxBtn");
            gil.WaitFor(MallDetail + "m_aUiValueSetter/m_aInputNum  [2]\n");
            // Six (2400) are more than the role's 1000 Gold and the Jade the rest exchanges for (140 at 10 Gold a Jade, of its
            // 100): the code asks to recharge and sends nothing. Asked first: a bought good's answer (220) sets the detail up
            // again, its count back at 1, and it may come after a count typed next.
            gil.Type("type " + MallDetail + "m_aUiValueSetter/m_aInputNum 6\n");
            gil.WaitFor(MallDetail + "m_aUiValueSetter/m_aInputNum  [6]\n");
            gil.Click(MallDetail + "m_uiBuyOrSaleButton");
            gil.WaitFor(screen => screen.Contains(Players.Notice + "  \"Not enough Gold.\"\n") && screen.Contains(AskBox + "m_UILabelMsgContent  \"Not enough Jade. Go to recharge?\"\n"), "the shortfall's notice and question");
            gil.Click(AskBox + "m_objLeftBtn");
            gil.Type("type " + MallDetail + "m_aUiValueSetter/m_aInputNum 1\n");
            gil.WaitFor(MallDetail + "m_aUiValueSetter/m_aInputNum  [1]\n");
            gil.Click(MallDetail + "m_uiBuyOrSaleButton");
            // Its Gold is taken before the good is in the bag.
            gil.WaitFor(screen => role.Coin(1) == 600 && role.Items.ContainsKey(30100002), "the Gold good bought");

            Assert.Contains(Goods + "m_uiLabelName  \"[c][24ff71]Travel Scroll[-][/c]\"\n", goods);
            Assert.Contains(Goods + "m_uiTabelPrice/cofcwindow_itemselectmodel_model(Clone)/m_uiLabelName  \"400\"\n", goods);
            Assert.Contains(MallDetail + "m_uiTabelPrice/cofcwindow_itemselectmodel_model(Clone)/m_uiLabelName  \"400\"\n", goods);
            Assert.Equal(5000, role.Coin(2));
            Assert.Equal(1, role.Items[30100002]);
        }

        [Fact]
        public void TheMallsSaleTabSellsABagItemForItsPriceInGoldAnItemChosenAndAnEquipmentOfItsEquipmentTab()
        {
            const string Sale = Players.Ui + "ui_cofcwindow(Clone)/m_aUiMallSalePanel/";
            const string Detail = Sale + "m_traMallSalePosition/cofcwindow_itemdetailmodel(Clone)/";
            PlayerRun sal = m_players.InWorld("sal");
            RoleState role = m_players.Role("sal");
            // Three bronze medals (itembase sell 10) and a union badge (20), the bag's items that the tab lists.
            m_players.Server.SessionOf("sal").GiveItem(54400001, 3);
            m_players.Server.SessionOf("sal").GiveItem(54400002, 1);
            OpenShop(sal);
            sal.Click(Frame + "m_uiTableBtnGroup/commonbigbgwindow_togglemodel(Clone)/m_uiToggle");
            // The sale tab chooses the medals, whose price's rate the code asks for (237 -> 238).
            sal.Click(Players.Ui + "ui_cofcwindow(Clone)/OnClickSale");
            sal.WaitFor(Detail + "m_uiLabelTotalNum  \"3\"\n");
            // The badge chosen, the detail is its own; sold (221 -> 121, 189, 222): its price in Gold.
            sal.Click(Sale + "m_aListControl/backpackwindow_itemmodel(Clone)#4/OnSelected");
            sal.WaitFor(Detail + "m_aUiItemHeadInfoPanel/m_uiLabelName  \"[c][62bbff]Bronze union badge[-][/c]\"\n");
            sal.Click(Detail + "m_uiBuyOrSaleButton");
            sal.WaitFor(Sale + "m_uiHaveCount  \"[3]\"\n");
            // Two medals sold: twice their price.
            string chosen = sal.WaitFor(Detail + "m_aUiItemHeadInfoPanel/m_uiLabelName  \"[c][62bbff]Bronze medal[-][/c]\"\n");
            sal.Type("type " + Detail + "m_aUiValueSetter/m_aInputNum 2\n");
            sal.WaitFor(Detail + "m_aUiValueSetter/m_aInputNum  [2]\n");
            sal.Click(Detail + "m_uiBuyOrSaleButton");
            sal.WaitFor(Players.Notice + "  \"[c][ededed]Gold[-][/c] +20\"\n");
            // The medals' rate falls a percent for each the role sold today (238 after the sale): the one left is worth 9.
            sal.WaitFor(screen => screen.Contains(Sale + "m_uiHaveCount  \"[1]\"\n")
                && screen.Contains(Detail + "m_uiTabelPrice/cofcwindow_itemselectmodel_model(Clone)/m_uiLabelName  \"9\"\n"), "the medal's new rate");
            // The equipment tab lists the bag's robe and necklace; the necklace chosen goes by its id (221 -> 123, 189, 222).
            sal.Click(Sale + "m_uiToggleEquip");
            string equipment = sal.WaitFor(Sale + "m_uiHaveCount  \"[2]\"\n");
            sal.Click(Sale + "m_aListControl/backpackwindow_itemmodel(Clone)#2/OnSelected");
            sal.WaitFor(Detail + "m_aUiItemHeadInfoPanel/m_uiLabelName  \"[c][24ff71]Jade ");
            sal.Click(Detail + "m_uiBuyOrSaleButton");
            string left = sal.WaitFor(Sale + "m_uiHaveCount  \"[1]\"\n");

            Assert.Contains(Detail + "m_uiTabelPrice/cofcwindow_itemselectmodel_model(Clone)/m_uiLabelName  \"10\"\n", chosen);
            Assert.Contains(Sale + "m_uiToggleEquip  (on)\n", equipment);
            Assert.Contains(Detail + "m_aUiItemHeadInfoPanel/m_uiLabelName  \"[c][ededed]Cloth robe[-][/c]\"\n", equipment);
            Assert.Contains(Detail + "m_aUiItemHeadInfoPanel/m_uiLabelName  \"[c][ededed]Cloth robe[-][/c]\"\n", left);
            Assert.Equal(1050, role.Coin(1));
            Assert.Equal(1, role.Count(54400001));
            Assert.Equal(0, role.Count(54400002));
            Assert.DoesNotContain(role.Equips, equip => equip.itemModelId == RoleState.JadeNecklace);
        }

        [Fact]
        public void TheMerchantByTheEntrySellsItsGoodsForSilverWhileTheRoleHasEnough()
        {
            PlayerRun merle = m_players.InWorld("merle");
            RoleState role = m_players.Role("merle");
            const string Option = Players.Ui + "ui_taskdialogue_centralwindow(Clone)/m_uiTableTaskAndService/taskoptionwindow_optionlistmodel(Clone)/";
            const string NpcShop = Players.Ui + "ui_npc_shopwindow(Clone)/";
            const string Goods = NpcShop + "m_uiTable/npc_shopwindow_commoditymodel(Clone)/";

            merle.Click(Main + "m_objInRangeNpcList");
            merle.WaitFor(Option + "m_uiLabelName  \"Shop\"\n");
            merle.Click(Option + "m_objCollider");
            string shop = merle.WaitFor(Goods + "m_uiItemName  \"Healing Potion\"\n");
            merle.Click(Goods + "m_uiBtnItemBuy");
            merle.WaitFor(NpcShop + "m_arrCurrencyPanel0/m_uiCurrencyNum  \"3000\"\n");
            merle.Click(Goods + "m_uiBtnItemBuy");
            merle.WaitFor(NpcShop + "m_arrCurrencyPanel0/m_uiCurrencyNum  \"1000\"\n");
            // 2000 more than the 1000 left: the server refuses and takes nothing.
            merle.Click(Goods + "m_uiBtnItemBuy");
            merle.WaitFor(Players.Notice + "  \"Not enough money to buy this.\"\n");

            Assert.Contains(Goods + "m_uiItemMoney  \"2000\"\n", shop);
            Assert.Equal(1000, role.Coin(2));
            Assert.Equal(2, role.Items[30100001]);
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
        public void TheShopFramesJadeOpensTheRechargeWindow()
        {
            PlayerRun jan = m_players.InWorld("jan");
            OpenShop(jan);
            // The frame's Jade (MallRecharge, the recharge window's type) opens the recharge window on the role's Jade and VIP.
            jan.Click(Frame + "m_uiTableCurrency/commonbigbg_moneymodel(Clone)/m_objCollider");
            string recharge = jan.WaitFor(Recharge + "m_uiJadePanel/m_uiCurrencyNum  \"100\"\n");

            Assert.Contains(Recharge + "theCurVIPLevel  \"VIP0\"\n", recharge);
        }

        /// <summary>A potion bought in the shop, and the market's sell panel opened for it.</summary>
        void OpenThePotionsSellPanel(PlayerRun seller, string user)
        {
            OpenShop(seller);
            seller.Click(Shop + "OnBuyBtnClick");
            seller.WaitFor(screen => m_players.Role(user).Items.ContainsKey(30100001), "the potion bought");
            seller.Click(Main + "OnClickOpenMall");
            // The tabs take clicks once the window is shown on its buy tab (the sell tab's module hidden till then).
            seller.WaitFor(Market + "m_aBuyModle/m_uiHeadLabel  \"");
            seller.Click(Market + "m_aSellToggle");
            seller.Click(Market + "m_aSellMoudle/m_aMyItem/m_aItemTable/blackmarketwindow_myitom_molde(Clone)/m_aClickBtn");
        }

        /// <summary>The sell panel's potion put on sale at the price.</summary>
        static void PutOnSale(PlayerRun seller, int price)
        {
            seller.Type("type " + SellPanel + "m_aStartPriceSetter/m_aInputNum " + price + "\n");
            seller.Click(SellPanel + "m_uiBtnPutOn");
            seller.Click(AskBox + "m_objRightBtn");
            seller.WaitFor(screen => screen.Contains(Market + "m_aSellMoudle/m_aMySell/m_aGoods/blackmarketwindow_itomlistmodel(Clone)/m_aCurrPrice  \"" + price + "\"\n")
                && screen.Contains(Market + "m_aSellMoudle/m_aMyItem/m_aItemCount  \"[0/"), "the potion on the market");
        }

        [Fact]
        public void ARoleSellsAPotionOnTheMarketAndAnotherBuysItAtItsPrice()
        {
            string goods = Market + "m_aBuyModle/m_aItemList/m_aGoodsTable/blackmarketwindow_itomlistmodel(Clone)/";
            PlayerRun sue = m_players.InWorld("sue");
            PlayerRun ben = m_players.InWorld("ben");

            // The seller buys a potion in the shop and puts it on the market: a price of 0 is refused, 120 is taken.
            OpenThePotionsSellPanel(sue, "sue");
            sue.Type("type " + SellPanel + "m_aStartPriceSetter/m_aInputNum 0\n");
            string refused = sue.WaitFor(Players.Notice + "  \"The price is below the lowest price allowed.\"\n");
            PutOnSale(sue, 120);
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

        [Fact]
        public void ABuyerFindsASaleByNameKeepsItAmongItsFavoritesSeesItAmongOtherSellersAndBuysIt()
        {
            const string Others = Players.Ui + "ui_comparewindow(Clone)/trsTips/blackmarketwindow_otherplayersell_model(Clone)/m_uiTableOthers/blackmarketwindow_itomlistmodel(Clone)/";
            const string Search = Players.Ui + "ui_blackmarketwindow_seekwindow(Clone)/";
            const string Buy = Market + "m_aBuyModle/";
            const string Favorite = Buy + "m_aFavoriteList/m_aGoodsTable/blackmarketwindow_concernlist_model(Clone)/";
            PlayerRun amy = m_players.InWorld("amy");
            PlayerRun bob = m_players.InWorld("bob");

            OpenThePotionsSellPanel(amy, "amy");
            PutOnSale(amy, 100);
            // The buyer's own potion's sell panel lists the other sellers' potions.
            OpenThePotionsSellPanel(bob, "bob");
            string others = bob.WaitFor(Others + "m_aCurrPrice  \"");
            // On the buy tab, a name that no goods have finds nothing; "Potion" finds the potions on sale.
            bob.Click(Market + "m_aBuyToggle");
            bob.Click(Buy + "m_aLeftList/m_aSearchBtn");
            bob.Type("type " + Search + "InputLabel Sword\n");
            bob.Click(Search + "SearchWindow");
            bob.WaitFor(Players.Notice + "  \"No goods go by that name.\"\n");
            bob.Type("type " + Search + "InputLabel Potion\n");
            bob.Click(Search + "SearchWindow");
            bob.Click(Players.Ui + "ui_blackmarketwindow_seekmatchwindow(Clone)/SearchResultTable/blackmarketwindow_seekwindow_recordmodel(Clone)/ClickObj");
            bob.WaitFor(Buy + "m_aItemList/m_aGoodsTable/blackmarketwindow_itomlistmodel(Clone)/m_aCurrPrice  \"100\"\n");
            bob.Click(Buy + "m_aBottomFunc/m_aFavoriteBtn");
            bob.WaitFor(Buy + "m_aBottomFunc/m_aFavoriteLabel  \"Unfavorite\"\n");
            // The favorites tab (the first) lists it; bought from there, it leaves the list.
            bob.Click(Buy + "m_aLeftList/m_aTypeTabel/blackmarketwindow_categorylist_model(Clone)/m_objClick");
            string favorites = bob.WaitFor(Favorite + "m_aCurrPrice  \"100\"\n");
            bob.Click(Buy + "m_aBottomFunc/m_aBuyBtn");
            bob.Click(BuyPanel + "m_uiBtnBuy");
            bob.Click(AskBox + "m_objRightBtn");
            bob.WaitFor(screen => screen.Contains(Players.Notice + "  \"Bought for 100 Gold.\"\n") && !screen.Contains(Favorite), "the potion bought");

            Assert.Contains(Others + "m_aCurrPrice  \"100\"\n", others);
            Assert.Contains(Favorite + "m_aItemPanel/m_LabelName  \"Healing Potion\"\n", favorites);
            // The buy tab shows the chosen type's module alone, and the window the chosen tab's.
            Assert.DoesNotContain(Buy + "m_aItemList/", favorites);
            Assert.DoesNotContain(Market + "m_aTaobaoModle/", favorites);
            Assert.Equal(1100, m_players.Role("amy").Coin(1));
            Assert.Equal(900, m_players.Role("bob").Coin(1));
        }
    }
}
