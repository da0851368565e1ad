/*
 * Each test logs a role into a running game client through the shared Players fixture and seeds
 * that role's server session with coins or items. It then drives the windows by clicking and
 * typing at object paths and waits for text in the client's screen dump. Last, it checks the
 * server's RoleState to see that the request was applied. A WaitFor pattern that ends in a newline
 * matches a label's whole line. One that stops after the opening quote matches any text of that
 * label. Each test uses its own role name, so roles in the shared fixture do not mix.
 */
using GameServer;
using Xunit;

namespace Game.Tests
{
    // The requests of the windows that the server stand-in answered last (talents, …), from the world as the player runs
    // them (Players): a role each.
    public class EquipmentLadderRequestsTests : IClassFixture<Players>
    {
        const string Talent = Players.Ui + "ui_talentwindow(Clone)/";
        const string AskBox = Players.Ui + "ui_commontooltipwindow(Clone)/";
        const string MarketSell = Players.Ui + "ui_blackmarketwindow(Clone)/m_aSellMoudle/";
        const string SellPanel = Players.Ui + "ui_comparewindow(Clone)/trsTips/blackmarketwindow_sellprice_molde(Clone)/";
        /// <summary>
        /// The seller's own listing row under the sell module, as opposed to its bag rows under
        /// m_aMyItem.
        /// </summary>
        const string MySale = MarketSell + "m_aMySell/m_aGoods/blackmarketwindow_itomlistmodel(Clone)/";
        readonly Players m_players;

        public EquipmentLadderRequestsTests(Players players)
        {
            m_players = players;
        }

        [Fact]
        public void TalentsTabSavesARaisedTalentForTheRolesPointsAndWashesThemBackAndAWashOfNoneGivesTheCodesNotice()
        {
            PlayerRun tia = m_players.InWorld("tia");
            // Three of coin 11 become the three talent points the tab shows as available.
            m_players.Server.SessionOf("tia").AddCoin(11, 3);
            Players.OpenFunction(tia, 79000040, Players.Ui + "ui_skillwindow_new(Clone)\n");
            Equipment.OpenTab(tia, "Talents", Talent + "m_uiLabelHavePoint  \"3\"\n");
            // A clear before any point is spent is refused with a notice.
            tia.Click(Talent + "m_uiButtonClearPoint");
            tia.WaitFor(Equipment.Notice("No talent points have been spent."));
            tia.Click(Talent + "m_uiButtonAddPoint");
            // "1(+1)/2" is the unsaved raise of the first talent, of a maximum of 2.
            tia.WaitFor(Talent + "m_uiTableLeft/talentwindow_model(Clone)/m_uiLabelPoint  \"1(+1)/2\"\n");
            tia.Click(Talent + "m_uiButtonSavePoint");
            tia.WaitFor(Equipment.Notice("Saved."));
            // The screen after the save is kept so that the talent's level, 1/2, can be checked at
            // the end.
            string saved = tia.WaitFor(Talent + "m_uiLabelHavePoint  \"2\"\n");
            RoleState role = m_players.Role("tia");
            // The save reached the server: talent 1001 is at level 1.
            Assert.Equal(1, role.Talents[1001]);
            tia.Click(Talent + "m_uiButtonClearPoint");
            // Confirms the clear in the common tooltip box.
            tia.Click(Players.Ui + "ui_commontooltipwindow(Clone)/m_objRightBtn");
            tia.WaitFor(Equipment.Notice("Talent points cleared."));
            tia.WaitFor(Talent + "m_uiLabelHavePoint  \"3\"\n");
            Equipment.CloseFrame(tia);

            Assert.Contains(Talent + "m_uiLabelTalentLevel  \"1/2\"\n", saved);
            // After the wash no talents are left, the 3 of coin 11 are back, and one wash is
            // counted.
            Assert.Empty(role.Talents);
            Assert.Equal(3, role.Coin(11));
            Assert.Equal(1, role.TalentWashes);
        }
    

        /// <summary>The bag's potion put on the market at 120, and its sale's sell panel opened.</summary>
        static void SellAndOpenTheSale(PlayerRun seller)
        {
            // Picks the first bag row on the sell tab.
            seller.Click(MarketSell + "m_aMyItem/m_aItemTable/blackmarketwindow_myitom_molde(Clone)/m_aClickBtn");
            // Sets the start price by a typed command into the price input.
            seller.Type("type " + SellPanel + "m_aStartPriceSetter/m_aInputNum 120\n");
            seller.Click(SellPanel + "m_uiBtnPutOn");
            // Confirms the put-on in the common ask box.
            seller.Click(AskBox + "m_objRightBtn");
            seller.WaitFor(MySale + "m_aCurrPrice  \"120\"\n");
            // Selecting the new listing opens its panel, which offers "Take down".
            seller.Click(MySale + "m_aSelectToggle");
            seller.WaitFor(SellPanel + "left_cancel  \"Take down\"\n");
            // The take-down's confirmation box is left open, so each caller confirms it at its own
            // time.
            seller.Click(SellPanel + "m_uiBtnCancel");
        }

        [Fact]
        public void TheSellerTakesItsSaleDownBackIntoItsBagAndOneBoughtMeanwhileGivesTheCodesNotice()
        {
            PlayerRun mia = m_players.InWorld("mia");
            // One potion 30100001, so the bag row shows 1 when the potion comes back.
            m_players.Server.SessionOf("mia").GiveItem(30100001, 1);
            mia.Click(Equipment.Main + "OnClickOpenMall");
            // The tabs take clicks once the window is shown on its buy tab (the sell tab's module hidden till then).
            mia.WaitFor(Players.Ui + "ui_blackmarketwindow(Clone)/m_aBuyModle/m_uiHeadLabel  \"");
            mia.Click(Players.Ui + "ui_blackmarketwindow(Clone)/m_aSellToggle");
            SellAndOpenTheSale(mia);
            mia.Click(AskBox + "m_objRightBtn");
            // Waits until the listing row is gone and the bag row shows the potion again.
            mia.WaitFor(screen => !screen.Contains(MySale) && screen.Contains(MarketSell + "m_aMyItem/m_aItemTable/blackmarketwindow_myitom_molde(Clone)/m_aNum  \"1\"\n"), "the potion back");
            Assert.Equal(1, m_players.Role("mia").Count(30100001));
            SellAndOpenTheSale(mia);
            Market.Listing sale = m_players.Server.Market.Find(l => l.ItemId == 30100001)[0];
            // Taken from the market on the server side while the confirmation box is open, so the
            // take-down finds no listing.
            m_players.Server.Market.Take(sale, 1);
            mia.Click(AskBox + "m_objRightBtn");
            mia.WaitFor(Equipment.Notice("These goods are no longer on sale."));

            // The bought potion does not come back to the seller's bag.
            Assert.Equal(0, m_players.Role("mia").Count(30100001));
        }
    

        [Fact]
        public void AMedalOfTheChestIsPutOnInAHoleTakenOffAndSoldForItsCouponsAndASaleOfNoneGivesTheCodesNotice()
        {
            const string Medals = Players.Ui + "ui_xunzhangwindow(Clone)/";
            const string Hole = Medals + "Hook0/xunzhangwindow_lefttrans(Clone)/";
            const string Inset = Players.Ui + "ui_xunzhang_insetwindow(Clone)/";
            const string Bag = Players.Ui + "ui_xunzhang_decomposewindow(Clone)/";
            PlayerRun meg = m_players.InWorld("meg");
            // 100 of coin 1072 match the chest cost of 100 that the window shows.
            m_players.Server.SessionOf("meg").AddCoin(1072, 100);
            meg.Click(Equipment.Main + "OnClickHead");
            Equipment.OpenTab(meg, "Medals", Medals + "mChestUI/mCostNum  \"[FFFFFFFF]100[-]\"\n");
            meg.Click(Medals + "mChestUI/mOpenBtn");
            // Takes the chest's reward, which is the bronze medal that is inset next.
            meg.Click(Players.Ui + "ui_rewarded_popupwindow(Clone)/m_uiLeftBtn/uiBtnClick");
            // Opens the inset window for the first hole.
            meg.Click(Hole + "mClickAddObj");
            meg.WaitFor(Inset + "Down/mHaveRoot/mMedalName  \"Bronze medal\"\n");
            meg.Click(Inset + "mPutonBtn");
            meg.WaitFor(Hole + "mShowRoot\n");
            // Hole 0 holds medal 54400001 on the server.
            Assert.Equal(54400001, m_players.Role("meg").MedalHoles[0]);
            meg.Click(Hole + "mClickObj");
            meg.Click(Inset + "mPutOffBtn");
            // The hole shows its add state again once the medal is off.
            meg.WaitFor(Hole + "mAddRoot\n");
            meg.Click(Medals + "mChestUI/mBagBtn");
            meg.Click(Bag + "mSellBtn");
            // A sell with no medal chosen is refused with a notice.
            meg.WaitFor(Equipment.Notice("Choose the medals to sell."));
            // Chooses the medals of the first rank toggle.
            meg.Click(Bag + "mRankToggle0");
            meg.Click(Bag + "mSellBtn");
            // Waits until the bag list has no medal row.
            meg.WaitFor(screen => !screen.Contains(Bag + "mListControl/xunzhangwindow_itemmodel(Clone)\n"), "the medal sold");

            RoleState role = m_players.Role("meg");
            Assert.Empty(role.Medals);
            Assert.Empty(role.MedalHoles);
            // The sold medal gives 10 of coin 1074, and no medal or hole entry is left.
            Assert.Equal(10, role.Coin(1074));
        }
    

        [Fact]
        public void OneKeyStrengtheningRaisesTheWornSwordsSlotForTheBagsStonesAndWithTooFewGivesTheCodesNotice()
        {
            const string Forge = Players.Ui + "ui_equipment_strengthenwindow(Clone)/";
            PlayerRun ken = m_players.InWorld("ken");
            // The slot starts at level 0.
            Players.OpenFunction(ken, 79000045, Forge + "equipCellLevel  \"Level 0\"\n");
            ken.Click(Forge + "oneKeyStrongthenBtn");
            // One press raises the first slot to stage 0, level 1.
            ken.WaitFor(Forge + "equipItemPanels0/strengthenLevel  \"Stage 0, level 1\"\n");
            // Pressed until the notice shows: the window takes no second press while it plays the first one's levels.
            ken.ClickUntil(Forge + "oneKeyStrongthenBtn", Equipment.Notice("Nothing can be strengthened: not enough materials."));
            Equipment.CloseFrame(ken);

            // Only one level was raised, and 3 stones are left in the bag.
            Assert.Equal(1, m_players.Role("ken").StrengthenLevels[0]);
            Assert.Equal(3, m_players.Role("ken").Count(RoleState.StrengthenStone));
        }
    

        [Fact]
        public void ASwordFullOfInfusedEquipmentBreaksThroughForItsMaterialAndWithoutItGivesTheCodesNotice()
        {
            const string Break = Players.Ui + "ui_equipment_breakthroughwindow(Clone)/";
            PlayerRun bo = m_players.InWorld("bo");
            // A second sword forged, to fill the first's breakthrough with the robe and the necklace.
            Players.OpenFunction(bo, 79000045, Players.Ui + "ui_equipment_strengthenwindow(Clone)\n");
            // Five stones held against the 2 needed.
            Equipment.OpenTab(bo, "Forge", Equipment.Materials + "\"[c][42fd7a]5[-][/c]/2\"\n");
            bo.Click(Equipment.Synthesis + "m_aCombineRightPanel/m_objCombineBtn");
            // The combine spent two stones, leaving 3.
            bo.WaitFor(Equipment.Materials + "\"[c][42fd7a]3[-][/c]/2\"\n");
            Equipment.CloseFrame(bo);
            // The three stones left made into a fine one: none left for the breakthrough.
            Players.OpenFunction(bo, 79000040, Players.Ui + "ui_skillwindow_new(Clone)\n");
            Equipment.OpenTab(bo, "Synthesis", Equipment.Materials + "\"[c][42fd7a]3[-][/c]/3\"\n");
            bo.Click(Equipment.Synthesis + "m_aCombineRightPanel/m_objCombineBtn");
            // Three stones spent on the fine stone leave 0 of the 3 needed, drawn in the refusal
            // colour.
            bo.WaitFor(Equipment.Materials + "\"[c][fe4366]0[-][/c]/3\"\n");
            Equipment.CloseFrame(bo);
            Players.OpenFunction(bo, 79000215, Break + "m_scorllLabel  \"0/30\"\n");
            // The one-key add fills the scroll from 0/30 to 30/30.
            bo.Click(Break + "m_oneKeyAddBtn");
            bo.WaitFor(Break + "m_scorllLabel  \"30/30\"\n");
            bo.Click(Break + "m_infuseBtn");
            // Waits on the server's role state: the worn item (postion > 0) has devoured 30
            // experience.
            bo.WaitFor(screen => m_players.Role("bo").Equips.Find(e => e.postion > 0).devourExp == 30, "the three devoured");
            bo.Click(Break + "m_breakThroughBtn");
            // With no stones, the breakthrough is refused.
            bo.WaitFor(Equipment.Notice("Not enough materials to break through."));
            // One stone given, enough for the press that reaches the maximum level.
            m_players.Server.SessionOf("bo").GiveItem(RoleState.StrengthenStone, 1);
            bo.ClickUntil(Break + "m_breakThroughBtn", Break + "m_uiMaxLevel\n");
            Equipment.CloseFrame(bo);

            // The worn item's devour level is 1, and the stone was spent.
            Assert.Equal(1, m_players.Role("bo").Equips.Find(e => e.postion > 0).devourLevel);
            Assert.Equal(0, m_players.Role("bo").Count(RoleState.StrengthenStone));
        }
    

        [Fact]
        public void AFriendIsBlessedForHangUpTimeOnceADayAndTheRecordListsTheBlessing()
        {
            const string Offline = Players.Ui + "ui_offlinewindow(Clone)/";
            PlayerRun oli = m_players.InWorld("oli");
            // A friend made (as under Friends): the role of another account, offline.
            message.LoginRoleInfo ola = m_players.Server.CreateRole(m_players.Server.Login("ola", ""), "Ola", 1, 10000001);
            m_players.Role("oli").Friends.Add(ola.roleId);
            const string Row = Offline + "m_listControlFriend/offlinewindow_playerlist(Clone)/";
            string window = Players.OpenFunction(oli, 79003006, Row + "myName  \"Ola\"\n");
            oli.Click(Row + "m_objBless");
            oli.Click(Players.Ui + "ui_profittipswindow(Clone)/m_uiRightBtn");
            // The blessing gives oli 30 min of hang-up time.
            oli.WaitFor(Equipment.Notice("You blessed Ola: 30 min of hang-up time are yours."));
            string blessed = oli.WaitFor(Row + "m_labelBless  \"Blessed\"\n");
            oli.Click(Offline + "m_objDetail");
            string record = oli.WaitFor("ui_givinginformationwindow(Clone)/m_listControl/givinginformationwindow_givinglist(Clone)/m_labelDes  \"You blessed Ola at ");

            // Oli's hang-up time left reads 20 h 30 min.
            Assert.Contains(Offline + "m_labelLeftTime  \"Hang-up time left: 20 h 30 min\"\n", blessed);
            // One of three daily blessings is used.
            Assert.Contains(Row + "m_labelBlessNum  \"Blessed today: 1/3\"\n", blessed);
            Assert.Contains(": 30 min of hang-up time.\"\n", record);
            Assert.Equal(900, m_players.Role("oli").Coin(1));
            // 72000 s is 20 h. Ola gains 3600 s, one hour, from the blessing.
            Assert.Equal(72000 + 3600, m_players.Server.FindRole(ola.roleId).HangUpLeft);
        }

        [Fact]
        public void ACompleteSuitIsRecastDevoursBagEquipmentAndRisesALevelForItsStonesWhichTooFewRefuseAndALaterLoginShowsIt()
        {
            const string Collect = Players.Ui + "ui_collect_mainwindow(Clone)/";
            const string Devour = Players.Ui + "ui_collect_devourwindow(Clone)/";
            const string Bag = Players.Ui + "ui_collect_devourbagwindow(Clone)/";
            const string Cell = Bag + "m_iRENLABEXListControl/collect_devourbag_itemmodel(Clone)";
            // A fresh data path shared by both client runs, so the second run starts with the
            // first run's saved login.
            string persistent = m_players.NewPersistentDataPath();
            PlayerRun cas = m_players.Start("cas", persistent);
            Players.EnterAsNewRole(cas);
            cas.WaitFor(Players.MainWindow);
            GameServer.GameSession session = m_players.Server.SessionOf("cas");
            // The three pieces of suit 1, added to the new role's own equipment.
            foreach (int piece in new[] { RoleState.IronSword, RoleState.JadeNecklace, RoleState.ClothRobe })
            {
                session.Give(piece, 1);
            }
            // The suit's row shows all 3 of its 3 pieces.
            Players.OpenFunction(cas, 79000225, Collect + "SuitListControl/collect_downmodel(Clone)/suitNum  \"3/3\"\n");
            // The first press activates the 1-piece bonus, and the second press activates the
            // 3-piece bonus.
            cas.Click(Collect + "suitPropActiveBtn");
            cas.WaitFor("/conditionlabel  \"Activated with 1 pieces\"\n");
            cas.Click(Collect + "suitPropActiveBtn");
            cas.WaitFor("/conditionlabel  \"Activated with 3 pieces\"\n");
            Equipment.OpenTab(cas, "Collect", Devour + "recastBtn\n");
            cas.Click(Devour + "recastBtn");
            // Recasting opens the suit's experience at 0/20.
            cas.WaitFor(Devour + "expLabel  \"0/20\"\n");
            cas.Click(Devour + "rongLianBtn");
            cas.WaitFor(Bag + "m_DevourProgressLabel  \"0/20\"\n");
            cas.Click(Cell + "/objClick");
            // The rows "#2" and "#3" are the second and third cells of the same name. Two cells
            // fill the 20 experience.
            cas.Click(Cell + "#2/objClick");
            cas.WaitFor(Bag + "m_DevourProgressLabel  \"20/20\"\n");
            cas.Click(Cell + "#3/objClick");
            // A third cell is refused, since the experience is already full.
            cas.WaitFor(Equipment.Notice("The chosen equipment fills the experience."));
            cas.Click(Bag + "m_objDevourBtn");
            string devoured = cas.WaitFor(Devour + "expLabel  \"20/20\"\n");
            cas.Click(Devour + "upGradeBtn");
            // The level-up needs 10 stones, as the devoured screen shows, and none are held.
            cas.WaitFor(Equipment.Notice("Not enough materials."));
            // Five stones given.
            session.GiveItem(RoleState.StrengthenStone, 5);
            // Pressed until the experience resets to 0/40, the next level's requirement.
            string risen = cas.ClickUntil(Devour + "upGradeBtn", Devour + "expLabel  \"0/40\"\n");
            cas.Quit();
            PlayerRun later = m_players.Start("cas", persistent);
            // The saved login goes straight to the server select panel.
            later.Click(Players.Login + "/m_uiSelectServerPanel/m_uiButtonLogin");
            Players.EnterListedRole(later, m_players.Role("cas").Info.roleName);
            later.WaitFor(Players.MainWindow);
            Players.OpenFunction(later, 79000225, Collect + "SuitListControl/collect_downmodel(Clone)/suitNum  \"Complete\"\n");
            // The later login shows the suit at level 1, read back from the server.
            string again = Equipment.OpenTab(later, "Collect", Devour + "expLabel  \"0/40\"\n");
            later.Quit();
            RoleState role = m_players.Role("cas");

            Assert.Contains(Devour + "upGradeNeedGoodsTable/commonitem_smallitemmodel(Clone)/m_LabelNumber  \"10\"\n", devoured);
            Assert.Contains(Devour + "SuitListControl/collect_main_downmodel(Clone)/suitNum  \"Level 1\"\n", risen);
            Assert.Contains(Devour + "objectPropTable/collect_mainwindow_siutlevelmodel(Clone)/propNum  \"+40\"\n", risen);
            Assert.Contains(Devour + "SuitListControl/collect_main_downmodel(Clone)/suitNum  \"Level 1\"\n", again);
            // Suit 1 is at level 1, and all the stones were spent.
            Assert.Equal(1, RoleState.Of(role.SuitLevels, 1));
            Assert.Contains(1, role.RecastSuits);
            Assert.Equal(0, role.Count(RoleState.StrengthenStone));
            // The new role's three and the three given, two of them devoured.
            Assert.Equal(4, role.Equips.Count);
        }
    }
}
