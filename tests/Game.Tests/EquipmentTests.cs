/*
 * End-to-end tests of the client's equipment, crafting, amulet and antique windows, driven through
 * a running role (PlayerRun) against the server that the Players fixture holds. Most tests click
 * UI paths and wait on screen text, where each shown object is one line: its path, then optionally
 * two spaces and a quoted label, or "(on)" for a set toggle. They then assert on captured screens
 * and on the server's role state (RoleState). The static Equipment class holds shared paths and
 * the tab, notice and close steps. Each test class takes its own Players through IClassFixture, so
 * a role reused by name keeps what earlier tests of that class did to it; that is why several
 * tests read counts at run time. Two tests load small tab-separated tables into the static data
 * store, call client logic directly and unload the table again.
 */
using System.IO;
using System.Reflection;
using GameServer;
using LiteExtra;
using message;
using RENLABEX.Data;
using RENLABEX.Ui;
using Xunit;

namespace Game.Tests
{
    // Equipment beyond strengthening from the world, as the player runs it (Players): three classes, a role each, as the
    // jobs of each take the role's strengthening stones and equipment.
    static class Equipment
    {
        /// <summary>
        /// These paths start from Players.Ui, the root most windows here show on, and end with a
        /// slash so a child name can be appended. Main is the main window, whose OnClickHead,
        /// OnClickVIP and OnClickOpenMall buttons start most of the tests' click paths.
        /// </summary>
        public const string Main = Players.Ui + "ui_mainwindow(Clone)/";
        /// <summary>
        /// The common big-background frame that holds the tabbed windows; CloseFrame presses its
        /// m_uiCloseBtn. When the frame shows on the High root instead, these Ui-rooted paths no
        /// longer match it, so such tests build their own.
        /// </summary>
        public const string Frame = Players.Ui + "ui_commonbigbgwindow(Clone)/";
        /// <summary>
        /// A single tab button, with no trailing slash. Every tab row shares this path, so a test
        /// tells tabs apart by their m_uiLabelName line and picks the row with Players.RowOf.
        /// </summary>
        public const string Tab = Frame + "m_uiTableBtnGroup/commonbigbgwindow_togglemodel(Clone)";
        /// <summary>
        /// The left panel of the synthesis window, which both the forging frame's Forge tab and the
        /// skill frame's Synthesis tab show, so the forge, synthesis, collection and appraisal
        /// tests share these paths.
        /// </summary>
        public const string Synthesis = Players.Ui + "ui_synthesiswindow(Clone)/m_uiLeftInfoPanel/";
        /// <summary>
        /// The first basic material's count label, ending in the two spaces that come before a
        /// label's quoted value, so a test appends the expected count, e.g. "[c][42fd7a]5[-][/c]/3"
        /// for five held against three needed. It sits under traNoAddItems, so it is not on screen
        /// while a recipe shows its advanced-material panel.
        /// </summary>
        public const string Materials = Synthesis + "m_aCombineRightPanel/m_uiHeadPanel/traNoAddItems/Material0/m_uiLabelCount  ";
        /// <summary>
        /// The second UI root and its camera. The frame and some popups show here instead of under
        /// Players.Ui while a window with a 3D model is open, so paths on that root are built from
        /// this prefix.
        /// </summary>
        public const string High = "UI Root 2dUI High/2dUI High Camera/";

        /// <summary>Clicks the open frame's tab of that name and gives the screen once the window's path is on it.</summary>
        public static string OpenTab(PlayerRun player, string name, string window)
        {
            // Waits until some tab row carries this label. The returned screen is what RowOf
            // searches for that row's own path, since all tab rows share the Tab path and differ
            // only in their label.
            string frame = player.WaitFor(Tab + "/m_uiLabelName  \"" + name + "\"\n");
            // Pressed until the window shows: a click while the frame still loads its first tab is lost.
            return player.ClickUntil(Players.RowOf(frame, Tab, "/m_uiLabelName  \"" + name + "\"") + "/m_uiToggle", window);
        }

        /// <summary>A notice of the code, on whichever UI root it shows.</summary>
        public static string Notice(string text)
        {
            // Only the tail of the notice's path is built, so a Contains check on the screen finds
            // the notice under either root. The closing quote and newline make the text match the
            // whole label and not the start of a longer one.
            return "/m_ulableTxt  \"" + text + "\"\n";
        }

        /// <summary>Closes the frame and waits until it is gone.</summary>
        public static void CloseFrame(PlayerRun player)
        {
            // Clicks the close button on the Ui root only. A frame on the High root needs its own
            // rooted path, which is why the rank test closes its frame by hand.
            player.Click(Frame + "m_uiCloseBtn");
            // The newline keeps child paths of the button from counting as the button itself, so
            // the wait ends once no line is exactly the close button.
            player.WaitFor(screen => !screen.Contains(Frame + "m_uiCloseBtn\n"), "the frame closed");
        }
    }

    /// <summary>
    /// Tests of the role frame's tabs and of the forging, skill, antiques, collection, info and
    /// amulet windows. xUnit makes one Players for the whole class and a new instance of this class
    /// per test, so a role reused by name here keeps the items, coins and collections that other
    /// tests of the class gave or took.
    /// </summary>
    public class EquipmentFrameTests : IClassFixture<Players>
    {
        /// <summary>
        /// The shared fixture. InWorld, Role and Server.SessionOf all reach roles by name on its
        /// server.
        /// </summary>
        readonly Players m_players;

        public EquipmentFrameTests(Players players)
        {
            m_players = players;
        }

        /// <summary>
        /// Opens the medal, union-badge and enchant tabs of the frame from the main window. Each
        /// chest is refused first, then paid for with coin the server adds and opened; the enchant
        /// is refused because no stone was chosen.
        /// </summary>
        [Fact]
        public void RoleFramesMedalTabsOpenTheirChestsForTheirCoinsAndTheEnchantTabListsItsEquipment()
        {
            // The same name in another test of this class reaches the same role, so its state may
            // already carry that test's changes.
            PlayerRun ann = m_players.InWorld("ann");
            ann.Click(Equipment.Main + "OnClickHead");
            // This screen is kept for the chest's starting cost, captured before any coin is
            // added.
            string medals = Equipment.OpenTab(ann, "Medals", "ui_xunzhangwindow(Clone)/mChestUI/mChestName  \"Bronze chest\"\n");
            ann.Click(Players.Ui + "ui_xunzhangwindow(Clone)/mChestUI/mOpenBtn");
            // With none of the chest's coin the open button only gives the notice.
            ann.WaitFor(Equipment.Notice("Not enough gold beans."));
            // The server adds 100 of coin 1072. The next wait holds the test until the cost's
            // colour tag turns from [FF0000FF] to [FFFFFFFF], so the client has the amount before
            // the open button is pressed again.
            m_players.Server.SessionOf("ann").AddCoin(1072, 100);
            ann.WaitFor("ui_xunzhangwindow(Clone)/mChestUI/mCostNum  \"[FFFFFFFF]100[-]\"\n");
            ann.Click(Players.Ui + "ui_xunzhangwindow(Clone)/mChestUI/mOpenBtn");
            // Both conditions must hold on one screen: the medal count can show before the popup's
            // cost line, and the assertions read both from this captured screen.
            string chest = ann.WaitFor(screen => screen.Contains("rewardedpopup_iconmodel(Clone)/theNum  \"1\"\n") && screen.Contains("ui_rewarded_popupwindow(Clone)/m_costnum"), "the chest's medal and the next one's cost");
            // The left button is the popup's Close, as asserted below; the popup is closed before
            // the next tab is chosen.
            ann.Click(Players.Ui + "ui_rewarded_popupwindow(Clone)/m_uiLeftBtn/uiBtnClick");
            string badges = Equipment.OpenTab(ann, "Union badges", "ui_unionhuizhang_mainwindow(Clone)/mChestUI/mChestName  \"Union badge chest\"\n");
            // Coin 8 is added only after the badge tab shows, so that tab's first screen still
            // carries the unaffordable cost the assertions check.
            m_players.Server.SessionOf("ann").AddCoin(8, 50);
            ann.WaitFor("ui_unionhuizhang_mainwindow(Clone)/mChestUI/mCostNum  \"[FFFFFFFF]50[-]\"\n");
            ann.Click(Players.Ui + "ui_unionhuizhang_mainwindow(Clone)/mChestUI/mOpenBtn");
            ann.WaitFor("rewardedpopup_iconmodel(Clone)/theNum  \"1\"\n");
            ann.Click(Players.Ui + "ui_rewarded_popupwindow(Clone)/m_uiLeftBtn/uiBtnClick");
            // The enchant tab is ready once its equipment list shows the sword; the same screen
            // also lists the robe, which is asserted below.
            string enchant = Equipment.OpenTab(ann, "Enchant", "equip_enchantwindow_equipmodel(Clone)/l_name  \"[c][ededed]Iron sword[-][/c]\"\n");
            // Enchanting before a stone is chosen gives the notice.
            ann.Click(Players.Ui + "ui_equip_enchantwindow(Clone)/Fumobtn");
            ann.WaitFor(Equipment.Notice("Choose an enchant stone."));
            // Closing leaves the role on the main window, where the later tests of this class
            // begin their clicks.
            Equipment.CloseFrame(ann);

            // The medal chest's cost carried [FF0000FF] before the coin came; after the 100
            // arrived it turned [FFFFFFFF], and once the chest spent them the popup's cost below
            // is [FF0000FF] again.
            Assert.Contains("ui_xunzhangwindow(Clone)/mChestUI/mCostNum  \"[FF0000FF]100[-]\"\n", medals);
            // The chest's reward window: its two buttons, open another and close (m_objClickClose hidden, and no other close).
            Assert.Contains(Players.Ui + "ui_rewarded_popupwindow(Clone)/m_uiRightBtn/uiBtnLabel  \"Open another\"\n", chest);
            Assert.Contains(Players.Ui + "ui_rewarded_popupwindow(Clone)/m_uiLeftBtn/uiBtnLabel  \"Close\"\n", chest);
            Assert.DoesNotContain("ui_rewarded_popupwindow(Clone)/OnClickClose\n", chest);
            // Its "Open another" cost (the medal chest's, MedalType.Medal: the role's), the beans gone.
            Assert.Contains(Players.Ui + "ui_rewarded_popupwindow(Clone)/m_MedalTip  \"Open another for\"\n", chest);
            Assert.Contains(Players.Ui + "ui_rewarded_popupwindow(Clone)/m_costnum  \"[FF0000FF]100[-]\"\n", chest);
            // The badge chest's cost was likewise in [FF0000FF] before coin 8 was added.
            Assert.Contains("ui_unionhuizhang_mainwindow(Clone)/mChestUI/mCostNum  \"[FF0000FF]50[-]\"\n", badges);
            Assert.Contains("equip_enchantwindow_equipmodel(Clone)/l_name  \"[c][ededed]Cloth robe[-][/c]\"\n", enchant);
            // Each chest gave exactly one entry, and coin 1072 is back at zero because the chest
            // cost the whole 100 that was added.
            Assert.Equal(new[] { 54400001 }, m_players.Role("ann").Medals);
            Assert.Equal(new[] { 54400002 }, m_players.Role("ann").UnionMedals);
            Assert.Equal(0, m_players.Role("ann").Coin(1072));
        }

        /// <summary>
        /// Enchants the worn sword with a given stone, leaves the offer pending by closing and
        /// reopening the frame, then keeps it and checks that the property reached the server's
        /// copy of the equipment.
        /// </summary>
        [Fact]
        public void EnchantingTheSwordOffersItsNewPropertiesWhichWaitWhenTheTabOpensAgainUntilKept()
        {
            // The offer's line is matched only up to "Attack+ " with no closing quote, because the
            // rolled value varies; the assertions bound it to 5 through 15.
            const string Offer = "ui_enchantwindow(Clone)/RightPropertyTable/enchantwindow_enchant_left_model(Clone)/propText  \"[c][ededed]Attack+ ";
            PlayerRun enz = m_players.InWorld("enz");
            // The server gives one item 58000001, the stone the enchant then uses up; its count is
            // zero at the end.
            m_players.Server.SessionOf("enz").Give(58000001, 1);
            enz.Click(Equipment.Main + "OnClickHead");
            Equipment.OpenTab(enz, "Enchant", "equip_enchantwindow_equipmodel(Clone)/l_name  \"[c][ededed]Iron sword[-][/c]\"\n");
            // The cost slot opens the stone choice, and its confirm puts the one stone in. CostNum
            // reading 1/1 confirms it before the enchant button is pressed.
            enz.Click(Players.Ui + "ui_equip_enchantwindow(Clone)/CostClickObj");
            enz.Click(Players.Ui + "ui_choicetwindow(Clone)/ConfirmBtn");
            enz.WaitFor("ui_equip_enchantwindow(Clone)/CostNum  \"1/1\"\n");
            // The enchant asks for confirmation in the common tooltip window, and that window's
            // right button goes ahead.
            enz.Click(Players.Ui + "ui_equip_enchantwindow(Clone)/Fumobtn");
            enz.Click(Players.Ui + "ui_commontooltipwindow(Clone)/m_objRightBtn");
            // The new properties show in RightPropertyTable and are not kept yet.
            enz.WaitFor(Offer);
            // Closing and reopening shows the offer survives: the Enchant tab, opened again, waits
            // for the same offer line and not for the equipment list.
            Equipment.CloseFrame(enz);
            enz.Click(Equipment.Main + "OnClickHead");
            Equipment.OpenTab(enz, "Enchant", Offer);
            // ConfirmBtn keeps the offer, and the property then shows in OwnPropertyTable, the
            // equipment's own list.
            enz.Click(Players.Ui + "ui_enchantwindow(Clone)/ConfirmBtn");
            enz.WaitFor("ui_equip_enchantwindow(Clone)/OwnPropertyTable/enchantwindow_enchant_left_model(Clone)/propText  \"[c][ededed]Attack+ ");

            // The worn equipment is the one with a positive postion. Its propInfo must now hold a
            // property of type 4 and id 1 whose value lies in the rolled range.
            RoleState role = m_players.Role("enz");
            Assert.Contains(role.Equips.Find(e => e.postion > 0).propInfo, p => p.propType == 4 && p.propId == 1 && p.propValue >= 5 && p.propValue <= 15);
            // Zero of the stone and no EnchantEquip left: keeping the offer used the stone and
            // cleared the pending enchant.
            Assert.Equal(0, role.Count(58000001));
            Assert.Null(role.EnchantEquip);
        }

        /// <summary>
        /// The forging frame's Forge tab makes its first recipe, the sword, from two stones, and
        /// refuses its second recipe, the necklace, below the role's level.
        /// </summary>
        [Fact]
        public void ForgingFramesForgeTabForgesARecipeFromTheBagsMaterialsAndRefusesOneAboveTheRolesLevel()
        {
            PlayerRun ann = m_players.InWorld("ann");
            // Two stones more, so that the forge leaves enough (the count green) after the synthesis test took three.
            m_players.Server.SessionOf("ann").GiveItem(RoleState.StrengthenStone, 2);
            // Read after the give, so the expected labels follow whatever earlier tests of this
            // class left. With four stones, for example, the tab first shows 4/2 in the [42fd7a]
            // tag and 2/2 after forging.
            int stones = m_players.Role("ann").Count(RoleState.StrengthenStone);
            // OpenFunction opens function 79000045 and waits for the given text, so the strengthen
            // window is on screen before its tabs are used.
            Players.OpenFunction(ann, 79000045, Players.Ui + "ui_equipment_strengthenwindow(Clone)\n");
            // The tab is ready only when the sword recipe's label shows the role's whole stone
            // count against the two it needs.
            string forge = Equipment.OpenTab(ann, "Forge", Equipment.Materials + "\"[c][42fd7a]" + stones + "[-][/c]/2\"\n");
            ann.Click(Equipment.Synthesis + "m_aCombineRightPanel/m_objCombineBtn");
            // Forging took exactly two stones; the count stays in the same green tag because two
            // stones were added first.
            ann.WaitFor(Equipment.Materials + "\"[c][42fd7a]" + (stones - 2) + "[-][/c]/2\"\n");
            // The second entry of the material list is the necklace recipe, and its name line
            // confirms the switch before the combine button is pressed.
            ann.Click(Equipment.Synthesis + "m_uiMaterialList/synthesiswindow_material(Clone)#2/m_uiCombineToggle");
            ann.WaitFor(Equipment.Synthesis + "m_aCombineCenterInfoPanel/m_uiItemName  \"[c][24ff71]Jade necklace[-][/c]\"\n");
            ann.Click(Equipment.Synthesis + "m_aCombineRightPanel/m_objCombineBtn");
            // The level rule refuses the necklace, and the assertions show no stones were taken
            // for it.
            ann.WaitFor(Equipment.Notice("Reach level 10 to forge this."));
            Equipment.CloseFrame(ann);

            // The tab opened on the sword recipe.
            Assert.Contains(Equipment.Synthesis + "m_aCombineCenterInfoPanel/m_uiItemName  \"[c][ededed]Iron sword[-][/c]\"\n", forge);
            RoleState role = m_players.Role("ann");
            // Only the sword's two stones are gone.
            Assert.Equal(stones - 2, role.Count(RoleState.StrengthenStone));
            // The forged sword, unappraised, beside the worn one; the necklace was not made.
            Assert.Equal(2, role.Equips.FindAll(e => e.itemModelId == RoleState.IronSword).Count);
            // Exactly one necklace, the one the role already had, so none was made.
            Assert.Single(role.Equips, e => e.itemModelId == RoleState.JadeNecklace);
        }

        /// <summary>
        /// The skill frame's Synthesis tab makes its first recipe from three stones and refuses the
        /// Travel Scroll below level 10; its Trades tab then opens the second-job window.
        /// </summary>
        [Fact]
        public void SkillFramesSynthesisTabMakesAnItemOfItsRecipeAndTheTradesTabOpens()
        {
            PlayerRun ann = m_players.InWorld("ann");
            // Read at run time, since the forge test of this class may have changed the count.
            int stones = m_players.Role("ann").Count(RoleState.StrengthenStone);
            // Function 79000040 opens the skill window, whose frame holds the Synthesis and Trades
            // tabs.
            Players.OpenFunction(ann, 79000040, Players.Ui + "ui_skillwindow_new(Clone)\n");
            // The first recipe needs three stones, so the label reads the role's count against /3.
            Equipment.OpenTab(ann, "Synthesis", Equipment.Materials + "\"[c][42fd7a]" + stones + "[-][/c]/3\"\n");
            ann.Click(Equipment.Synthesis + "m_aCombineRightPanel/m_objCombineBtn");
            // The centre panel's count label reads 1 once the combine has answered, and only then
            // is the next recipe picked.
            ann.WaitFor(Equipment.Synthesis + "m_aCombineCenterInfoPanel/m_iItemCountLabel  \"1\"\n");
            ann.Click(Equipment.Synthesis + "m_uiMaterialList/synthesiswindow_material(Clone)#2/m_uiCombineToggle");
            // The second material entry is the Travel Scroll, and its name line confirms the
            // switch.
            ann.WaitFor(Equipment.Synthesis + "m_aCombineCenterInfoPanel/m_uiItemName  \"[c][24ff71]Travel Scroll[-][/c]\"\n");
            ann.Click(Equipment.Synthesis + "m_aCombineRightPanel/m_objCombineBtn");
            // The scroll's level rule gives the notice; none of item 30100002 is made, as asserted
            // below.
            ann.WaitFor(Equipment.Notice("Reach level 10 to make this."));
            // The Trades tab of the same frame is ready once the second-job window's OnRuneBtn
            // line shows.
            Equipment.OpenTab(ann, "Trades", Players.Ui + "ui_secondjob_secondjobmainwindow(Clone)/OnRuneBtn\n");
            Equipment.CloseFrame(ann);

            RoleState role = m_players.Role("ann");
            // Three stones went into the one item 51028001, and none into the refused scroll.
            Assert.Equal(stones - 3, role.Count(RoleState.StrengthenStone));
            Assert.Equal(1, role.Count(51028001));
            Assert.Equal(0, role.Count(30100002));
        }

        /// <summary>
        /// With its advanced material chosen, the recipe takes its basic materials and the advanced
        /// one together and makes more of its product: two scrolls from one combine.
        /// </summary>
        [Fact]
        public void SynthesisTabsAdvancedMaterialsGoWithTheRecipesMaterialsAndAddToItsProduct()
        {
            // The right panel's traAddItems group, which takes the place of traNoAddItems when the
            // chosen recipe has an advanced material.
            const string Advanced = Equipment.Synthesis + "m_aCombineRightPanel/m_uiHeadPanel/traAddItems/";
            // A role of its own, so its stones are the five the Synthesis tab then shows and no
            // other test of the class changes them.
            PlayerRun syn = m_players.InWorld("syn");
            // Level 10 for the Travel Scroll, and a fine strengthening stone, its advanced material (combine materials_add).
            m_players.Server.SessionOf("syn").AddExp(45000);
            m_players.Server.SessionOf("syn").GiveItem(51028001, 1);
            Players.OpenFunction(syn, 79000040, Players.Ui + "ui_skillwindow_new(Clone)\n");
            // The first recipe, shown as the tab opens, displays the five stones against its
            // three; the test then picks the scroll recipe.
            Equipment.OpenTab(syn, "Synthesis", Equipment.Materials + "\"[c][42fd7a]5[-][/c]/3\"\n");
            syn.Click(Equipment.Synthesis + "m_uiMaterialList/synthesiswindow_material(Clone)#2/m_uiCombineToggle");
            // The advanced slot counts the one fine stone against one needed. The screen is kept
            // to check which group holds the basic materials.
            string chosen = syn.WaitFor(Advanced + "m_uiCombioneIcon/m_uiLabelCount  \"[c][42fd7a]1[-][/c]/1\"\n");
            // The advanced material is used only with this toggle set, and the wait for "(on)"
            // confirms it before combining.
            syn.Click(Equipment.Synthesis + "m_aCombineRightPanel/m_uiToggleUseAdd");
            syn.WaitFor(Equipment.Synthesis + "m_aCombineRightPanel/m_uiToggleUseAdd  (on)\n");
            // Two stones, the fine stone and 100 silver: two scrolls (result_certainly and result_certainly_add).
            syn.Click(Equipment.Synthesis + "m_aCombineRightPanel/m_objCombineBtn");
            // After the combine the advanced count reads 0/1 in the [fe4366] tag, since the only
            // fine stone was used.
            string made = syn.WaitFor(Advanced + "m_uiCombioneIcon/m_uiLabelCount  \"[c][fe4366]0[-][/c]/1\"\n");
            Equipment.CloseFrame(syn);

            // With the advanced panel up, the basic count 5/2 sits under traAddItems and the
            // traNoAddItems label is gone; after combining, 5 - 2 = 3 stones remain, shown as 3/2.
            Assert.Contains(Advanced + "Material0/m_uiLabelCount  \"[c][42fd7a]5[-][/c]/2\"\n", chosen);
            Assert.DoesNotContain(Equipment.Materials, chosen);
            Assert.Contains(Advanced + "Material0/m_uiLabelCount  \"[c][42fd7a]3[-][/c]/2\"\n", made);
            RoleState role = m_players.Role("syn");
            // Two scrolls from one combine, the fine stone used, and three of the five stones
            // left.
            Assert.Equal(2, role.Count(30100002));
            Assert.Equal(0, role.Count(51028001));
            Assert.Equal(3, role.Count(RoleState.StrengthenStone));
        }

        /// <summary>
        /// Calls the combine logic directly: with the table's two sorts loaded, asking for sort 2
        /// selects list index 1.
        /// </summary>
        [Fact]
        public void ASortTheSynthesisWindowIsOpenedWithPicksThatSortsEntryOfItsFirstPopup()
        {
            // Two sorts of item_hecheng, as the window's first popup lists them (GetHCBaseType, as the window opens).
            string file = DataTableTests.WriteTable("id\tsort\tsubtype\titem_ids", "1\t1\t1\t51028001", "2\t2\t1\t30100002");
            // Everything after the file is written runs inside try, so the finally block unloads
            // the table and deletes the file even when an assertion fails.
            try
            {
                // Unloading first drops any table another test left loaded, so only these two rows
                // are read.
                AData<HeChengBaseData>.UnLoad();
                AData<HeChengBaseData>.LoadByFullPath(file);
                // The logic is made with null for its window argument and the plain Combine type.
                var combine = new UiCombineLogic(null, E_CombineType.Combine);
                // GetHCBaseType is not public, so it is found by reflection with instance and
                // non-public binding flags. If it were renamed, GetMethod would return null and
                // the Invoke would throw, failing the test.
                typeof(UiCombineLogic).GetMethod("GetHCBaseType", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(combine, null);
                // Sort 2 is the table's second row, so its place counted from zero in the sorts
                // list is 1.
                combine.GetItemBySort(2);

                Assert.Equal(1, combine.SelectListIndex);
            }
            finally
            {
                // Unloaded again so the two-row table does not stay loaded for later tests.
                AData<HeChengBaseData>.UnLoad();
                File.Delete(file);
            }
        }

        /// <summary>
        /// The antiques frame opens, its Appraise tab shows the empty-collection marker for a role
        /// with no antiques, and the Dealers and Treasure maps tabs each open their window.
        /// </summary>
        [Fact]
        public void AntiquesFrameShowsTheRolesAntiquesNoneForANewRoleAndTheDealersAndTreasureMapsTabs()
        {
            PlayerRun ann = m_players.InWorld("ann");
            // Function 79000050 opens the antiques frame, which is ready once its tab bar shows
            // the Treasure maps label.
            Players.OpenFunction(ann, 79000050, Equipment.Tab + "/m_uiLabelName  \"Treasure maps\"\n");
            // The Appraise tab waits for m_traAntiqueEmpty, the marker this test expects for a
            // role holding no antique.
            Equipment.OpenTab(ann, "Appraise", Players.Ui + "ui_antique_mycollectionwindow(Clone)/m_traAntiqueEmpty\n");
            Equipment.OpenTab(ann, "Dealers", Players.Ui + "ui_antique_tradingmarketwindow(Clone)\n");
            Equipment.OpenTab(ann, "Treasure maps", Players.Ui + "ui_antique_collecttreasurewindow_new(Clone)\n");
            Equipment.CloseFrame(ann);
        }

        /// <summary>
        /// Each help button opens the common explain window with its own title. The page is closed
        /// and its absence confirmed before the next window is used.
        /// </summary>
        [Fact]
        public void TheBreakthroughsTheEnchantsAndTheTreasureMapsHelpButtonsOpenTheirHelpPages()
        {
            // The explain window's root, shared by the three help pages.
            const string Help = Players.Ui + "ui_commonexplainwindow(Clone)/";
            PlayerRun ann = m_players.InWorld("ann");
            // Function 79000215 opens the breakthrough window, waited for by its help button's
            // line.
            Players.OpenFunction(ann, 79000215, Players.Ui + "ui_equipment_breakthroughwindow(Clone)/m_objHelp\n");
            // Pressed until the page shows: a click before the window's Init wired its button is lost.
            string breakthrough = ann.ClickUntil(Players.Ui + "ui_equipment_breakthroughwindow(Clone)/m_objHelp", Help + "m_aTitle  \"Breakthrough\"\n");
            // The explain window is closed by its own button, and the wait makes sure it is gone
            // before the frame under it is closed.
            ann.Click(Help + "m_aObjClose");
            ann.WaitFor(screen => !screen.Contains(Help + "m_aObjClose\n"), "the help page closed");
            Equipment.CloseFrame(ann);
            ann.Click(Equipment.Main + "OnClickHead");
            // The Enchant tab is ready once its help button shows.
            Equipment.OpenTab(ann, "Enchant", Players.Ui + "ui_equip_enchantwindow(Clone)/HelpBtn\n");
            // Pressed until the page shows, for the same reason as the breakthrough's help button.
            ann.ClickUntil(Players.Ui + "ui_equip_enchantwindow(Clone)/HelpBtn", Help + "m_aTitle  \"Enchant\"\n");
            ann.Click(Help + "m_aObjClose");
            ann.WaitFor(screen => !screen.Contains(Help + "m_aObjClose\n"), "the help page closed");
            Equipment.CloseFrame(ann);
            Players.OpenFunction(ann, 79000050, Equipment.Tab + "/m_uiLabelName  \"Treasure maps\"\n");
            // The Treasure maps tab is ready once its help button shows.
            Equipment.OpenTab(ann, "Treasure maps", Players.Ui + "ui_antique_collecttreasurewindow_new(Clone)/m_aHelpBtn\n");
            ann.ClickUntil(Players.Ui + "ui_antique_collecttreasurewindow_new(Clone)/m_aHelpBtn", Help + "m_aTitle  \"Treasure maps\"\n");
            ann.Click(Help + "m_aObjClose");
            ann.WaitFor(screen => !screen.Contains(Help + "m_aObjClose\n"), "the help page closed");
            Equipment.CloseFrame(ann);

            // The breakthrough's page lists an entry titled Infusing.
            Assert.Contains(Help + "m_aTable/commonexplainwindow_model(Clone)/m_aTitleLabel  \"Infusing\"\n", breakthrough);
        }

        /// <summary>
        /// The pet cultivation, pet skill and market windows each open their own help page.
        /// </summary>
        [Fact]
        public void ThePetCultivationsThePetSkillsAndTheMarketsHelpButtonsOpenTheirHelpPages()
        {
            const string Help = Players.Ui + "ui_commonexplainwindow(Clone)/";
            const string Pet = Players.Ui + "ui_pet_mainwindow(Clone)";
            // Kept without a root prefix, so the waits and clicks match the train window on
            // whichever root shows it.
            const string Train = "ui_pet_trainwindow(Clone)";
            PlayerRun pia = m_players.InWorld("pia");
            // Function 79000107 opens the pet main window, which is ready once its complete button
            // shows; that button is pressed before the panel's cultivate and skill buttons.
            Players.OpenFunction(pia, 79000107, Pet + "/m_uiBtnComplete\n");
            pia.Click(Pet + "/m_uiBtnComplete");
            pia.Click(Pet + "/m_uiAptitudePotencyPanel/m_uiBtnCultivate");
            // The train window must show before its help button is pressed.
            pia.WaitFor(Train + "/m_uiBtnHelp\n");
            // E_22, the declared PetCultivate.
            string cultivation = pia.ClickUntil(Train + "/m_uiBtnHelp", Help + "m_aTitle  \"Pet cultivation\"\n");
            pia.Click(Help + "m_aObjClose");
            pia.WaitFor(screen => !screen.Contains(Help + "m_aObjClose\n"), "the help page closed");
            pia.Click(Train + "/m_uiBtnClose");
            // The train window's own line must be gone before the skill button is pressed.
            pia.WaitFor(screen => !screen.Contains(Train + "\n"), "the cultivation closed");
            pia.Click(Pet + "/m_uiAptitudePotencyPanel/m_uiBtnSkill");
            // The learn-skill window, on any root, must show its help button first.
            pia.WaitFor("ui_pet_learnskillwindow(Clone)/m_uiBtnHelp\n");
            pia.ClickUntil("ui_pet_learnskillwindow(Clone)/m_uiBtnHelp", Help + "m_aTitle  \"Pet skills\"\n");
            pia.Click(Help + "m_aObjClose");
            pia.WaitFor(screen => !screen.Contains(Help + "m_aObjClose\n"), "the help page closed");
            // The learn-skill window is closed by its own button, then the pet frame by
            // CloseFrame.
            pia.Click("ui_pet_learnskillwindow(Clone)/m_uiBtnClose");
            Equipment.CloseFrame(pia);
            // The market opens from the main window, not from the frame, so the test ends with
            // only its help page closed.
            pia.Click(Equipment.Main + "OnClickOpenMall");
            pia.WaitFor(Players.Ui + "ui_blackmarketwindow(Clone)/m_TipBtn\n");
            pia.ClickUntil(Players.Ui + "ui_blackmarketwindow(Clone)/m_TipBtn", Help + "m_aTitle  \"Market\"\n");
            pia.Click(Help + "m_aObjClose");
            pia.WaitFor(screen => !screen.Contains(Help + "m_aObjClose\n"), "the help page closed");

            // The cultivation page lists an entry titled Cultivating.
            Assert.Contains(Help + "m_aTable/commonexplainwindow_model(Clone)/m_aTitleLabel  \"Cultivating\"\n", cultivation);
        }

        /// <summary>
        /// From the Dealers tab, the dealer's card leads to its service dialogue, where choosing
        /// "Sell antiques" with no appraised antique gives the notice.
        /// </summary>
        [Fact]
        public void AntiqueDealerFromTheDealersTabOpensItsSaleWhichWithNoAppraisedAntiqueGivesTheCodesNotice()
        {
            const string Card = Players.Ui + "ui_antique_tradingmarketwindow(Clone)/m_uiNpcDealTable/antiquesell_dealercard(Clone)/";
            const string Service = Players.Ui + "ui_taskdialogue_centralwindow(Clone)/m_uiTableTaskAndService/taskoptionwindow_optionlistmodel(Clone)/";
            PlayerRun ann = m_players.InWorld("ann");
            Players.OpenFunction(ann, 79000050, Equipment.Tab + "/m_uiLabelName  \"Treasure maps\"\n");
            // The Dealers tab is ready once the dealer card's name shows; the screen is kept for
            // the card's funds.
            string dealers = Equipment.OpenTab(ann, "Dealers", Card + "m_uiNpcName  \"Antique Dealer\"\n");
            // The card's way button opens the task dialogue with the dealer's services, and "Sell
            // antiques" must be listed before its collider is clicked.
            ann.Click(Card + "m_uiBtnWayClick");
            ann.WaitFor(Service + "m_uiLabelName  \"Sell antiques\"\n");
            ann.Click(Service + "m_objCollider");
            ann.WaitFor(Equipment.Notice("You have no appraised antique to sell."));

            // The card shows the dealer's funds: the gold label "Well funded" and silver 100000.
            Assert.Contains(Card + "m_uiGoldMoney  \"Well funded\"\n", dealers);
            Assert.Contains(Card + "m_uiSilaryMoney  \"100000\"\n", dealers);
        }

        /// <summary>
        /// A suit property is refused while none of the suit is collected (0/3) and activated once
        /// the forged sword is collected (1/3).
        /// </summary>
        [Fact]
        public void CollectionFrameActivatesASuitsPropertyOnceAForgedPieceIsCollectedAndRefusesItBefore()
        {
            // A fresh role: ann's forging may have collected the sword already.
            PlayerRun dan = m_players.InWorld("dan");
            // The collection window's root; First is the first suit property's condition label.
            const string Collect = Players.Ui + "ui_collect_mainwindow(Clone)/";
            const string First = Collect + "suitPorpTable/collect_mainwindow_siutmodel(Clone)/conditionlabel  ";
            // Function 79000225 opens the collection window, ready once the suit list reads 0/3.
            Players.OpenFunction(dan, 79000225, Collect + "SuitListControl/collect_downmodel(Clone)/suitNum  \"0/3\"\n");
            dan.Click(Collect + "suitPropActiveBtn");
            dan.WaitFor(Equipment.Notice("Collect more pieces of the set to activate its next property."));
            Equipment.CloseFrame(dan);
            Players.OpenFunction(dan, 79000045, Players.Ui + "ui_equipment_strengthenwindow(Clone)\n");
            // Waits for the count label with no value, so any count will do; it only matters that
            // the Forge tab has loaded.
            Equipment.OpenTab(dan, "Forge", Equipment.Synthesis + "m_aCombineCenterInfoPanel/m_iItemCountLabel  ");
            dan.Click(Equipment.Synthesis + "m_aCombineRightPanel/m_objCombineBtn");
            // This wait reads the server, not the screen: it holds until the forged sword is in
            // the role's Collected list, which the next window's 1/3 depends on.
            dan.WaitFor(screen => m_players.Role("dan").Collected.Contains(RoleState.IronSword), "the forged sword collected");
            Equipment.CloseFrame(dan);
            // Reopened so the window reads the new collection, and the suit now counts 1/3.
            Players.OpenFunction(dan, 79000225, Collect + "SuitListControl/collect_downmodel(Clone)/suitNum  \"1/3\"\n");
            dan.Click(Collect + "suitPropActiveBtn");
            // The first property's condition label now reads the activation text.
            dan.WaitFor(First + "\"Activated with 1 pieces\"\n");
            // The suit's pieces (Collection_Type's Relic, the equipment collection): the collected sword shows its effect and
            // its click opens its tips.
            const string Piece = Collect + "collectionItemPoint0/collect_mainwindow_content_listmodel(Clone)/";
            // Item point 0 shows the effect marker for the collected sword; this screen is kept to
            // check that point 1 has none.
            string pieces = dan.WaitFor(Piece + "effect\n");
            dan.Click(Piece + "clickBtn");
            dan.WaitFor(Players.Ui + "ui_commonitemtipswindow(Clone)/m_aUiItemHeadInfo/m_uiLabelName  \"[c][ededed]Iron sword[-][/c]\"\n");
            // The Collect tab of the same frame opens the devour window on the sword's suit.
            Equipment.OpenTab(dan, "Collect", Players.Ui + "ui_collect_devourwindow(Clone)/suitName  \"Iron set\"\n");
            Equipment.CloseFrame(dan);

            Assert.DoesNotContain(Collect + "collectionItemPoint1/collect_mainwindow_content_listmodel(Clone)/effect\n", pieces);
            // The server's SuitProgress(1) is 1 after the activation.
            Assert.Equal(1, m_players.Role("dan").SuitProgress(1));
        }

        /// <summary>
        /// Views another role's info from the level ranks, then opens the frame's equipment window
        /// over it, and checks that both windows show the worn slots 0, 1 and 5.
        /// </summary>
        [Fact]
        public void CheckInformationFrameShowsTheRoleWhoseInfoWasViewedFromTheRanks()
        {
            // gus views ada's info from the level ranks (225, 227, 229, 252), then opens the frame on it.
            const string Row = Players.Ui + "ui_commonranklistwindow(Clone)/m_uiRankListViewTable/commonranklist_playermodel(Clone)";
            // The viewed role only needs to exist on the server; its client is not used.
            m_players.InWorld("ada");
            // The name is read from the server's role data, so the checks below do not depend on
            // how names are made.
            string ada = m_players.Role("ada").Info.roleName;
            // ada wears her robe and necklace too: the sword, the robe and the necklace fill their parts' places (weapon 0,
            // clothes 1, necklace 5) in the windows that show another role's equipment.
            m_players.Role("ada").Equips.ForEach(e => e.postion = e.equipPart);
            // Above the class's other roles (some reach level 10), so that her row is among the first that the list shows.
            m_players.Role("ada").Info.level = 20;
            // The viewer enters after the viewed role's data was changed, so the ranks and the
            // info it asks for carry those changes.
            PlayerRun gus = m_players.InWorld("gus");
            // Function 79000032 opens the ranks, ready once the viewed role's name shows; RowOf
            // then finds that row among the rank rows.
            string ranks = Players.OpenFunction(gus, 79000032, "/m_uiName  \"" + ada + "\"\n");
            gus.Click(Players.RowOf(ranks, Row, "/m_uiName  \"" + ada + "\"") + "/m_uiBoxToggle");
            // The interaction menu is up once a button reads "View info"; the click goes to the #1
            // entry of the same button path.
            gus.WaitFor(Players.Ui + "ui_interactioninfowindow(Clone)/m_uiTable/interactioninfo_button(Clone)/m_uiLabelButtonName  \"View info\"\n");
            gus.Click(Players.Ui + "ui_interactioninfowindow(Clone)/m_uiTable/interactioninfo_button(Clone)#1/m_uiButton");
            // The info card is ready once slot 5 shows an icon, and this screen is checked for all
            // three worn slots.
            string card = gus.WaitFor(Players.Ui + "ui_playerinfo_mainwindow(Clone)/m_aryEquipedItems5/uiSpriteIcon\n");
            // Over the details window, which shows a role's model, the frame comes on the high camera (GetHave3DModleLogicCount).
            const string Frame = Equipment.High + "ui_commonbigbgwindow(Clone)/";
            const string Tab = Frame + "m_uiTableBtnGroup/commonbigbgwindow_togglemodel(Clone)";
            // Function 79000070 opens the frame, waited for by its Equipment tab on the High root;
            // the row path from RowOf keeps that root for the click.
            string frame = Players.OpenFunction(gus, 79000070, Tab + "/m_uiLabelName  \"Equipment\"\n");
            gus.Click(Players.RowOf(frame, Tab, "/m_uiLabelName  \"Equipment\"") + "/m_uiToggle");
            // The other role's slot 5 icon marks the equipment window as loaded; this wait has no
            // root prefix.
            string equipment = gus.WaitFor("ui_equipmentwindow(Clone)/m_ltOtherEquipItems5/uiSpriteIcon\n");
            // Closed by hand on the High root: Equipment.CloseFrame would click and wait on the Ui
            // root's path.
            gus.Click(Frame + "m_uiCloseBtn");
            gus.WaitFor(screen => !screen.Contains(Frame + "m_uiCloseBtn\n"), "the frame closed");

            // The equipment window names both sides: the viewer as self and the viewed role as
            // other.
            Assert.Contains("ui_equipmentwindow(Clone)/m_LableSelfPlayerName  \"" + m_players.Role("gus").Info.roleName + "\"\n", equipment);
            Assert.Contains("ui_equipmentwindow(Clone)/m_LableOtherPlayerName  \"" + ada + "\"\n", equipment);
            Assert.Contains(Players.Ui + "ui_playerinfo_mainwindow(Clone)/theName  \"" + ada + "\"\n", card);
            // Each worn slot must show an item icon in both windows.
            foreach (string worn in new[] { "0", "1", "5" })
            {
                Assert.Contains("ui_equipmentwindow(Clone)/m_ltOtherEquipItems" + worn + "/uiSpriteIcon\n", equipment);
                Assert.Contains(Players.Ui + "ui_playerinfo_mainwindow(Clone)/m_aryEquipedItems" + worn + "/uiSpriteIcon\n", card);
            }
            // Slot 2 holds nothing worn, so it shows its part icon.
            Assert.Contains("ui_equipmentwindow(Clone)/m_ltOtherEquipItems2/uiSpritePartIcon\n", equipment);
        }

        /// <summary>
        /// Amulet equipment gives a notice and no window before any is received; after receiving,
        /// it opens at level 1 with a skill that needs level 2, refuses an upgrade without energy,
        /// rises with it, and activates the skill.
        /// </summary>
        [Fact]
        public void AmuletEquipmentGivesTheCodesNoticeForARoleWithNoneListsTheOneItsAmuletGaveRaisesItForItsEnergyAndActivatesItsSkill()
        {
            const string Amulet = Players.Ui + "ui_mojinwindow(Clone)/";
            const string Window = Players.Ui + "ui_godweaponwindow(Clone)/";
            const string Skill = Window + "m_aAmuletEquipCenterPanel/m_skillTable/godweaponwindow_skillmodel(Clone)/";
            const string Details = Window + "m_aAmuletEquipCenterPanel/m_uiAmuletEquipSkillPropertyPanel/";
            PlayerRun amy = m_players.InWorld("amy");
            // For a role with no amulet equipment, function 79002804 gives this notice instead of
            // the window.
            Players.OpenFunction(amy, 79002804, Equipment.Notice("You have no amulet equipment yet."));
            // Show captures the current screen, kept to check the window did not open.
            string none = amy.Show();
            // Function 79002803 opens the amulet window, whose label first reads ready to receive;
            // receiving changes the same label.
            Players.OpenFunction(amy, 79002803, Amulet + "m_aMainShowPanelPanel/m_labelReceiveLevel  \"[c][42fd7a]Ready to receive.[-][/c]\"\n");
            amy.Click(Amulet + "m_aMainShowPanelPanel/m_btnReceiveOrDress");
            amy.WaitFor(Amulet + "m_aMainShowPanelPanel/m_labelReceiveLevel  \"[c][42fd7a]Received: put it on.[-][/c]\"\n");
            // The amulet window is closed and its absence waited for before the equipment function
            // is opened again.
            amy.Click(Amulet + "m_objClose");
            amy.WaitFor(screen => !screen.Contains(Amulet), "the amulet window closed");
            // The window now opens at level 1; this screen is kept for the equipment's name and
            // the skill's state.
            string equipment = Players.OpenFunction(amy, 79002804, Window + "m_aAmuletEquipCenterPanel/m_labelLevel  \"Level 1\"\n");
            // Its skill, unlocked at level 1, is activated from level 2: its details show the progress and no button.
            amy.Click(Skill + "m_rootClick");
            // The details show the progress toward level 2, and this screen is kept to check it
            // has no activate button.
            string early = amy.WaitFor(Details + "m_labelActiveDes  \"Raise the charm to level 2: 1/2\"\n");
            // Closes the details panel before the upgrade.
            amy.Click(Details + "m_ltObjClose0");
            // Its level up, without the energy and with it.
            amy.Click(Window + "m_aAmuletEquipCenterPanel/m_uiAmuletEquipPropertyPanel/m_upgradeBtn");
            // With no energy the upgrade gives the notice.
            amy.WaitFor(Equipment.Notice("Not enough amulet energy."));
            // The server adds 10 of coin 32; the single upgrade uses all 10, as the zero asserted
            // below shows.
            m_players.Server.SessionOf("amy").AddCoin(32, 10);
            // Pressed until raised: a press before the client has the energy gives the notice again.
            amy.ClickUntil(Window + "m_aAmuletEquipCenterPanel/m_uiAmuletEquipPropertyPanel/m_upgradeBtn", Window + "m_aAmuletEquipCenterPanel/m_labelLevel  \"Level 2\"\n");
            // At level 2 the skill's label turns to "Ready to activate".
            amy.WaitFor(Skill + "m_labelDes  \"Ready to activate\"\n");
            amy.Click(Skill + "m_rootClick");
            // The details' activate button shows now, and pressing it sets the skill Active.
            amy.Click(Details + "m_btnActive");
            amy.WaitFor(Skill + "m_labelDes  \"Active\"\n");
            amy.Click(Window + "m_btnClose");
            amy.WaitFor(screen => !screen.Contains(Window), "the amulet equipment window closed");

            Assert.DoesNotContain(Players.Ui + "ui_godweaponwindow(Clone)\n", none);
            Assert.Contains("godweaponwindow_bottomlistmodel(Clone)/m_labelLevel  \"Jade charm\"\n", equipment);
            Assert.Contains(Skill + "m_labelDes  \"Not active\"\n", equipment);
            Assert.DoesNotContain(Details + "m_btnActive\n", early);
            // Server state: amulet equipment 1 at level 2, no coin 32 left, and skill 1 active.
            Assert.Equal(2, m_players.Role("amy").AmuletEquips[1]);
            Assert.Equal(0, m_players.Role("amy").Coin(32));
            Assert.Equal(new[] { 1 }, m_players.Role("amy").AmuletSkills);
        }

        /// <summary>
        /// The amulet window's equipped item shows tips with its skill and awaken level; the same
        /// receive button then wears it, and the awaken button opens the amulet equipment window.
        /// </summary>
        [Fact]
        public void TheAmuletWindowsEquipmentTipsShowItsSkillItsButtonWearsItAndTheOtherOpensTheAmuletEquipmentReceived()
        {
            const string Amulet = Players.Ui + "ui_mojinwindow(Clone)/m_aMainShowPanelPanel/";
            // The tips sit in the compare window on the Ui root.
            const string Tips = Players.Ui + "ui_comparewindow(Clone)/trsTips/ui_commonitemtipswindow(Clone)/";
            PlayerRun awa = m_players.InWorld("awa");
            Players.OpenFunction(awa, 79002803, Amulet + "m_labelReceiveLevel  \"[c][42fd7a]Ready to receive.[-][/c]\"\n");
            awa.Click(Amulet + "m_btnReceiveOrDress");
            awa.WaitFor(Amulet + "m_labelReceiveLevel  \"[c][42fd7a]Received: put it on.[-][/c]\"\n");
            // The equipment received is in the equipment bag (118): its tips ask for its skills (2064 -> 2065).
            awa.Click(Amulet + "m_uiEquipedItem");
            // The tips are ready when their skill section's title shows; this screen is checked
            // for the skill text and the awaken level.
            string tips = awa.WaitFor(Tips + "m_aUiEquipPropList/m_uiTableContent/commonitemtips_skillmodel(Clone)/m_title  \"Skills\"\n");
            // The black background closes the compare window.
            awa.Click(Players.Ui + "ui_comparewindow(Clone)/m_BlakBG");
            // The skill text carries its activation progress in parentheses on a line of its own.
            Assert.Contains("/commonitemtips_skillmodel(Clone)/m_skillDes  \"The charm guards its wearer: defence +10.\n(Raise the charm to level 2: 1/2)\n", tips);
            Assert.Contains(Tips + "m_traAmuletEquipAwakenLevel  \"1\"\n", tips);
            // The same button wears it (125 -> 126, 123, and its state 2048, which the open window refreshes on).
            awa.Click(Amulet + "m_btnReceiveOrDress");
            // The same button now wears it, and the label reads Worn.
            awa.WaitFor(Amulet + "m_labelReceiveLevel  \"[c][42fd7a]Worn.[-][/c]\"\n");
            awa.Click(Amulet + "m_btnAmuletEquipAwaken");
            // The awaken button opens the amulet equipment window at level 1.
            awa.WaitFor(Players.Ui + "ui_godweaponwindow(Clone)/m_aAmuletEquipCenterPanel/m_labelLevel  \"Level 1\"\n");
        }
    }

    /// <summary>
    /// Jewel combining, decomposing, and the amulet's strengthening and tasks. Three tests share
    /// one role, whose stone count each reads at run time.
    /// </summary>
    public class EquipmentCraftTests : IClassFixture<Players>
    {
        /// <summary>
        /// Window roots on the Ui root, shared by this class's tests.
        /// </summary>
        const string Jewels = Players.Ui + "ui_jewel_combinewindow(Clone)/";
        const string Decompose = Players.Ui + "ui_equipment_decomposewindow(Clone)/";
        const string Amulet = Players.Ui + "ui_mojinwindow(Clone)/m_aMainShowPanelPanel/";

        readonly Players m_players;

        public EquipmentCraftTests(Players players)
        {
            m_players = players;
        }

        /// <summary>
        /// Combining the first jewel takes two stones; the second jewel, short of its three
        /// materials, gives the notice; the type list then switches the shown type label.
        /// </summary>
        [Fact]
        public void JewelCombiningMakesAJewelOfTheBagsMaterialsAndRefusesOneWhoseMaterialsTheBagLacks()
        {
            PlayerRun bea = m_players.InWorld("bea");
            // Read at run time, since the decompose and amulet strengthening tests of this class
            // use the same role.
            int stones = m_players.Role("bea").Count(RoleState.StrengthenStone);
            // Function 79002802 opens the jewel window, ready when the count shows all the stones
            // against the two needed, e.g. 5/2, which must read 3/2 after the combine.
            Players.OpenFunction(bea, 79002802, Jewels + "m_MateriallNum  \"" + stones + "/2\"\n");
            bea.Click(Jewels + "m_CombineBtn");
            bea.WaitFor(Jewels + "m_MateriallNum  \"" + (stones - 2) + "/2\"\n");
            // The second jewel in the list needs three of a material the role holds one of.
            bea.Click(Jewels + "m_uiRENLABEXJewelListControl/jewelcombinewindow_leftmodel(Clone)#2/m_JewelBtn");
            bea.WaitFor(Jewels + "m_MateriallNum  \"1/3\"\n");
            bea.Click(Jewels + "m_CombineBtn");
            // Combining it gives the notice, and none of it is made.
            bea.WaitFor(Equipment.Notice("Not enough materials to combine."));
            // The type list's second type (its index, EJT_HP: the declared RedJewel) is named above the jewels.
            bea.Click(Jewels + "m_JewelType");
            // The type dropdown's cells sit under unnamed "New Game Object" parents, and cell #2
            // is the type named Red.
            bea.Click(Jewels + "New Game Object/New Game Object/New Game Object/m_objCellPrefab(Clone)#2");
            bea.WaitFor(Jewels + "m_ShowTypeLabel  \"Red\"\n");
            // CloseDesigner is the path of the window's close button.
            bea.Click(Jewels + "CloseDesigner");

            RoleState role = m_players.Role("bea");
            // One of the first jewel made and none of the second.
            Assert.Equal(1, role.Count(56028001));
            Assert.Equal(0, role.Count(56028002));
        }

        /// <summary>
        /// Decomposing previews its yield in the right bag: 5 stones with qualities 1 and 2 chosen,
        /// 3 with quality 2 alone, and those 3 are what the role gains.
        /// </summary>
        [Fact]
        public void DecomposingTheChosenEquipmentGivesWhatItDecomposesIntoAndNothingChosenGivesTheCodesNotice()
        {
            PlayerRun bea = m_players.InWorld("bea");
            int stones = m_players.Role("bea").Count(RoleState.StrengthenStone);
            // Function 79002801 opens the window with qualities 1 and 2 chosen; the preview of 5
            // stones is kept to check its item name.
            string window = Players.OpenFunction(bea, 79002801, Decompose + "rightBag/commonitem_smallitemmodel(Clone)/m_LabelNumber  \"5\"\n");
            // Clicking both qualities clears the choice, and the wait holds until the right bag
            // lists no item name.
            bea.Click(Decompose + "Quality1");
            bea.Click(Decompose + "Quality2");
            bea.WaitFor(screen => !screen.Contains(Decompose + "rightBag/commonitem_smallitemmodel(Clone)/m_LabelName  \""), "nothing chosen");
            bea.Click(Decompose + "OnClickDecompose");
            // Decomposing with nothing chosen gives the notice.
            bea.WaitFor(Equipment.Notice("Choose the equipment to decompose."));
            // Quality 2 alone chooses the necklace, and the preview drops to 3.
            bea.Click(Decompose + "Quality2");
            bea.WaitFor(Decompose + "rightBag/commonitem_smallitemmodel(Clone)/m_LabelNumber  \"3\"\n");
            bea.Click(Decompose + "OnClickDecompose");
            // The wait is on the preview emptying after the necklace is gone.
            bea.WaitFor(screen => !screen.Contains(Decompose + "rightBag/commonitem_smallitemmodel(Clone)/m_LabelName  \""), "the necklace decomposed");
            bea.Click(Decompose + "OnClickClose");

            Assert.Contains(Decompose + "rightBag/commonitem_smallitemmodel(Clone)/m_LabelName  \"Strengthening stone\"\n", window);
            RoleState role = m_players.Role("bea");
            // The necklace is gone and exactly the previewed 3 stones were added.
            Assert.DoesNotContain(role.Equips, e => e.itemModelId == RoleState.JadeNecklace);
            Assert.Equal(stones + 3, role.Count(RoleState.StrengthenStone));
        }

        /// <summary>
        /// Each strengthening adds 10 to the amulet's experience, from 0/20 to 20/20. At 20/20 the
        /// upgrade needs strengthening stones; without enough it gives the notice and the level
        /// stays 1.
        /// </summary>
        [Fact]
        public void AmuletStrengtheningFillsItsLevelsExperienceForTheLevelsCostAndRisingWithoutTheGradesCostGivesTheCodesNotice()
        {
            PlayerRun bea = m_players.InWorld("bea");
            // The amulet window is ready when its progress reads 0/20.
            Players.OpenFunction(bea, 79002803, Amulet + "m_labelProgress  \"0/20\"\n");
            bea.Click(Amulet + "m_objStrengthenBtn");
            bea.WaitFor(Amulet + "m_labelProgress  \"10/20\"\n");
            bea.Click(Amulet + "m_objStrengthenBtn");
            bea.WaitFor(Amulet + "m_labelProgress  \"20/20\"\n");
            bea.Click(Amulet + "m_objUpgradeBtn");
            // The upgrade's notice names the missing strengthening stone.
            bea.WaitFor(Equipment.Notice("Not enough Strengthening stone."));
            bea.Click(Players.Ui + "ui_mojinwindow(Clone)/m_objClose");

            RoleState role = m_players.Role("bea");
            // Two strengthenings: 2 × 10 = 20 experience, with the level unchanged.
            Assert.Equal(20, role.AmuletExp);
            Assert.Equal(1, role.AmuletLevel);
        }

        /// <summary>
        /// An unfinished task's button goes to its window and takes nothing; at level 10 the
        /// reopened window shows the task finished with a red point, and taking it records it once.
        /// </summary>
        [Fact]
        public void AnAmuletTaskUnfinishedGoesToItsWindowAndFinishedGivesItsRewardOnce()
        {
            const string Task = Players.Ui + "ui_mojinwindow(Clone)/m_aTaskListPanel/m_list/mojinwindow_tasklist(Clone)/";
            PlayerRun ted = m_players.InWorld("ted");
            // The task reads 1/10, and this screen is kept for its name and its Go label.
            string unfinished = Players.OpenFunction(ted, 79002803, Task + "m_labelProgress  \"1/10\"\n");
            // Unfinished, its button goes to the task's window (amulettask's goto: the activities).
            ted.Click(Task + "m_objClick");
            // The activities window opens; its path has no root prefix.
            ted.WaitFor("/ui_event_eventmainwindow(Clone)\n");
            // Going to the task's window took nothing.
            Assert.Empty(m_players.Role("ted").AmuletTasksTaken);
            // At level 10 the amulet window opened again offers the task's reward.
            m_players.Server.SessionOf("ted").AddExp(45000);
            ted.WaitFor(Players.MainWindow + "  \"10\"\n");
            // The activities window is closed and waited gone before the amulet function is opened
            // again.
            ted.Click("ui_event_eventmainwindow(Clone)/m_traCloseCollider");
            ted.WaitFor(screen => !screen.Contains("/ui_event_eventmainwindow(Clone)\n"), "the activities closed");
            // Reopened, the task reads 10/10 and offers Take.
            string finished = Players.OpenFunction(ted, 79002803, Task + "m_labelProgress  \"10/10\"\n");
            ted.Click(Task + "m_objClick");
            // Taking it turns the button to Taken.
            ted.WaitFor(Task + "m_labelBtn  \"Taken\"\n");
            ted.Click(Players.Ui + "ui_mojinwindow(Clone)/m_objClose");

            Assert.Contains(Task + "m_labelName  \"Reach level 10\"\n", unfinished);
            Assert.Contains(Task + "m_labelBtn  \"Go\"\n", unfinished);
            Assert.Contains(Task + "m_labelBtn  \"Take\"\n", finished);
            Assert.Contains(Task + "m_objRedPoint\n", finished);
            RoleState role = m_players.Role("ted");
            // Only task 1 is recorded as taken.
            Assert.Equal(new[] { 1 }, role.AmuletTasksTaken);
            Assert.Equal(7, role.Count(RoleState.StrengthenStone));
        }
    }

    /// <summary>
    /// Breakthrough, appraisal and refine of equipment. Two tests share one role, and the others
    /// use roles of their own.
    /// </summary>
    public class EquipmentBreakAndAppraiseTests : IClassFixture<Players>
    {
        /// <summary>
        /// The breakthrough window is on the Ui root and the appraisal window on the High root.
        /// </summary>
        const string Break = Players.Ui + "ui_equipment_breakthroughwindow(Clone)/";
        const string Appraise = Equipment.High + "ui_identifyspendwindow(Clone)/";

        readonly Players m_players;

        public EquipmentBreakAndAppraiseTests(Players players)
        {
            m_players = players;
        }

        /// <summary>
        /// Breakthrough is refused with nothing added; one key then adds the role's other
        /// equipment, and infusing devours the robe into the worn sword.
        /// </summary>
        [Fact]
        public void BreakthroughInfusesTheRolesOtherEquipmentIntoTheSwordAndInfusingNothingGivesTheCodesNotice()
        {
            PlayerRun cid = m_players.InWorld("cid");
            // Function 79000215 opens the window, whose infusion label reads 0/30 before anything
            // is added.
            string window = Players.OpenFunction(cid, 79000215, Break + "m_scorllLabel  \"0/30\"\n");
            cid.Click(Break + "m_infuseBtn");
            cid.WaitFor(Equipment.Notice("Add the equipment to infuse first."));
            // One key adds the role's other equipment, and the label leaving 0/30 shows the
            // preview.
            cid.Click(Break + "m_oneKeyAddBtn");
            cid.WaitFor(screen => !screen.Contains(Break + "m_scorllLabel  \"0/30\"\n"), "the infusion's preview");
            cid.Click(Break + "m_infuseBtn");
            // This wait reads the server: it ends when no cloth robe is left.
            cid.WaitFor(screen => !m_players.Role("cid").Equips.Exists(e => e.itemModelId == RoleState.ClothRobe), "the robe devoured");
            Equipment.CloseFrame(cid);

            // The window listed the sword as its equipment part.
            Assert.Contains(Break + "m_equipListControl/breakthroughwindow_equitmentpartmodel(Clone)/name  \"[c][ededed]Iron sword[-][/c]\"\n", window);
            EquipItemInfo sword = m_players.Role("cid").Equips.Find(e => e.postion > 0);
            // The worn sword gained at least 10 devour experience; the message shows the actual
            // amount on failure.
            Assert.True(sword.devourExp >= 10, sword.devourExp + " experience");
        }

        /// <summary>
        /// One-key appraisal gives the notice with every quality unchosen; with white chosen it
        /// charges 50 silver and appraises the one white equipment, the forged sword.
        /// </summary>
        [Fact]
        public void OneKeyAppraisalAppraisesTheUnappraisedEquipmentOfTheQualitiesChosenForItsSilverAndNoneChosenGivesTheCodesNotice()
        {
            PlayerRun cid = m_players.InWorld("cid");
            // A forged sword comes out unappraised.
            Players.OpenFunction(cid, 79000045, Players.Ui + "ui_equipment_strengthenwindow(Clone)\n");
            Equipment.OpenTab(cid, "Forge", Equipment.Synthesis + "m_aCombineCenterInfoPanel/m_iItemCountLabel  ");
            cid.Click(Equipment.Synthesis + "m_aCombineRightPanel/m_objCombineBtn");
            // Waits on the server until some equipment has authenticateType 0, the forged sword.
            cid.WaitFor(screen => m_players.Role("cid").Equips.Exists(e => e.authenticateType == 0), "a forged sword");
            Equipment.CloseFrame(cid);
            // Coin 2 before the appraisal; it must drop by exactly the 50 shown.
            int silver = m_players.Role("cid").Coin(2);
            cid.Click(Equipment.Main + "OnClickHead");
            cid.Click(Players.Ui + "ui_backpack_mainwindow(Clone)/m_uiAllAppraisalBtn");
            // The window is ready when its money line shows with any value, and this screen tells
            // which quality toggles start on.
            string window = cid.WaitFor(Appraise + "m_uiWantMoneyText");
            // Only toggles shown "(on)" are clicked, so each click turns one off and none turns
            // on.
            foreach (string chosen in new[] { "E_Quality_Purple", "E_Quality_Orange" })
            {
                if (window.Contains(Appraise + chosen + "  (on)\n"))
                {
                    cid.Click(Appraise + chosen);
                }
            }
            cid.Click(Appraise + "SureAppraisal");
            // With nothing chosen the appraisal gives the notice.
            cid.WaitFor(Equipment.Notice("Choose the qualities to appraise."));
            cid.Click(Appraise + "E_Quality_White");
            // With white chosen the cost shows 50.
            cid.WaitFor(Appraise + "m_uiWantMoneyText  \"50\"\n");
            cid.Click(Appraise + "SureAppraisal");
            // The success window's label is waited for with any value, then checked below.
            string result = cid.WaitFor(Equipment.High + "ui_identifyspendsuccesswindow(Clone)/m_uiTableItemPanelGroup/identifyspendsuccess_appraisal(Clone)/mIdentifyInfoLabel");
            Equipment.CloseFrame(cid);

            // One white equipment appraised for 50 silver, and none left unappraised.
            Assert.Contains("/mIdentifyInfoLabel  \"[c][caab7f]Appraised 1 [c][ededed]white[-][/c] equipment.\"\n", result);
            RoleState role = m_players.Role("cid");
            Assert.Equal(silver - 50, role.Coin(2));
            Assert.DoesNotContain(role.Equips, e => e.authenticateType == 0);
        }

        /// <summary>
        /// A purple steel sword, appraised by one key, is listed by the timed refine with its added
        /// property; a repeated refine is refused below black gold, and one refine costs a stone
        /// and 100 silver and rolls the property within 5 to 15.
        /// </summary>
        [Fact]
        public void TheTimedRefineRollsAnAppraisedPurpleEquipmentsAddedPropertyForItsCostAndRepeatingBelowBlackGoldGivesTheNotice()
        {
            const string Refine = Players.Ui + "ui_equip_refinelingwindow(Clone)/";
            const string Value = Refine + "m_combinePanel/m_tableProps/equip_refinelingwindow_propertymodel(Clone)/m_labelValue  ";
            PlayerRun rex = m_players.InWorld("rex");
            RoleState role = m_players.Role("rex");
            // A steel sword (quality 4, purple) made as the forge makes it, appraised by one key (purple is chosen as it starts).
            Assert.True(m_players.Server.SessionOf("rex").Give(52000004, 1));
            rex.Click(Equipment.Main + "OnClickHead");
            rex.Click(Players.Ui + "ui_backpack_mainwindow(Clone)/m_uiAllAppraisalBtn");
            // Purple starts chosen, so the appraisal is confirmed at once.
            rex.Click(Appraise + "SureAppraisal");
            // Waits on the server until every equipment is appraised, then for the success window.
            rex.WaitFor(screen => role.Equips.TrueForAll(e => e.authenticateType == 1), "the sword appraised");
            rex.WaitFor(Equipment.High + "ui_identifyspendsuccesswindow(Clone)/m_uiTableItemPanelGroup/identifyspendsuccess_appraisal(Clone)/mIdentifyInfoLabel");
            Equipment.CloseFrame(rex);
            // The forging frame's timed refine lists it, its added property as rolled, a refine costing a stone and 100 silver.
            EquipItemInfo sword = role.Equips.Find(e => e.itemModelId == 52000004);
            Players.OpenFunction(rex, 79000045, Players.Ui + "ui_equipment_strengthenwindow(Clone)\n");
            // The tab is ready when a value label shows the sword's type-3 property value as the
            // server holds it.
            string listed = Equipment.OpenTab(rex, "Timed refine", Value + "\"" + sword.propInfo.Find(p => p.propType == 3).propValue + "\"\n");
            rex.Click(Refine + "m_combinePanel/m_objCombine");
            // The purple sword is refused for the repeated refine.
            rex.WaitFor(Equipment.Notice("Repeated refining needs equipment of black gold quality."));
            // Coin 2 before the refine, to check it costs exactly 100.
            int silver = role.Coin(2);
            rex.Click(Refine + "m_combinePanel/m_objRefineBtn");
            // Its answer (1576), which the window's effects show, comes once the stone, the silver and the new value are in.
            rex.WaitFor(screen => screen.Contains(Refine + "m_combinePanel/m_effectMainEquip\n") && role.Count(RoleState.StrengthenStone) == 4, "the refine's answer");
            // The expected label is built once, when this wait starts, from the property value the
            // server holds; the previous wait is what makes that value the refined one.
            string refined = rex.WaitFor(Value + "\"" + sword.propInfo.Find(p => p.propType == 3).propValue + "\"\n");
            Equipment.CloseFrame(rex);

            Assert.Contains(Refine + "m_listPanel/m_list/equip_refinelingwindow_equipmodel(Clone)/m_labelName  \"[c][ff50fd]Steel sword[-][/c]\"\n", listed);
            // The listed screen shows the lock cost of 100.
            Assert.Contains(Refine + "m_combinePanel/m_labelLockCost  \"[4ace69]100[-]\"\n", listed);
            // One refine cost 100 silver, and the earlier wait already required four stones left.
            Assert.Equal(silver - 100, role.Coin(2));
            // The refined value stays within 5 to 15.
            Assert.InRange(sword.propInfo.Find(p => p.propType == 3).propValue, 5, 15);
        }

        /// <summary>
        /// An unappraised sword's bag tips offer Appraise, and confirming it appraises the sword
        /// and takes its silver.
        /// </summary>
        [Fact]
        public void AnUnappraisedSwordsTipsAppraiseItForItsSilver()
        {
            const string Tips = Equipment.High + "ui_comparewindow(Clone)/trsTips/ui_commonitemtipswindow(Clone)";
            const string Buttons = "/m_uiTableMidRightBtnGroup/itemtips_detail_buttonmodel(Clone)";
            PlayerRun ivo = m_players.InWorld("ivo");
            // The console's gift makes the sword as the forge does (an equipment, unappraised); the bag lists it after the robe.
            m_players.Server.SessionOf("ivo").Give(RoleState.IronSword, 1);
            ivo.Click(Equipment.Main + "OnClickHead");
            // The bag reads [3/40] once the given sword is in: three items in forty places.
            ivo.WaitFor(Players.Ui + "ui_backpack_mainwindow(Clone)/m_uiLabelNumberAndCount  \"[3/40]\"\n");
            ivo.Click(Players.Ui + "ui_backpack_mainwindow(Clone)/m_aListControl/backpackwindow_itemmodel(Clone)#2/OnSelected");
            // Its tips beside the worn sword's: break down and appraise.
            ivo.WaitFor(Tips + Buttons + "/m_uiBtnName  \"Appraise\"\n");
            // Two tips show side by side; "#2" picks the second tips, the unappraised sword's, and
            // its second button, Appraise.
            ivo.Click(Tips + "#2" + Buttons + "#2/m_uiClickToggle");
            // The confirm box's right button goes ahead.
            ivo.Click(Equipment.High + "ui_commontooltipitemwindow(Clone)/RightBtnClick");
            // Waits on the server until no equipment is unappraised.
            ivo.WaitFor(screen => !m_players.Role("ivo").Equips.Exists(e => e.authenticateType == 0), "the sword appraised");

            // Coin 2 left after the appraisal's charge.
            Assert.Equal(4950, m_players.Role("ivo").Coin(2));
        }
    }

    // The antiques' one-key windows show with VIP 2 only: this class's own call makes the payment stand-in pay (SetPaid), on a
    // server of its own, and the role recharges the second goods (300 VIP experience).
    public class EquipmentAntiqueOneKeyTests : IClassFixture<Players>
    {
        /// <summary>
        /// Window roots on the Ui root for the recharge and the antiques' collection.
        /// </summary>
        const string Recharge = Players.Ui + "ui_rechargewindow(Clone)/";
        const string Antiques = Players.Ui + "ui_antique_mycollectionwindow(Clone)/";

        readonly Players m_players;

        public EquipmentAntiqueOneKeyTests(Players players)
        {
            m_players = players;
            // The constructor runs before each test while the fixture lives for the whole class,
            // so SetPaid is called again on the same server for every test; the recharge to VIP 2
            // relies on it.
            m_players.Server.Payments.SetPaid();
        }

        /// <summary>
        /// A role at VIP 2 opens both one-key windows on an empty collection, and each closes with
        /// nothing chosen.
        /// </summary>
        [Fact]
        public void OneKeyAppraisalAndSaleOpenWithVipTwoOnTheRolesAntiquesNoneForANewRoleAndCloseWithNoneChosen()
        {
            PlayerRun eve = m_players.InWorld("eve");
            // Recharging the second goods raises the role to VIP2, and the wait on the level label
            // confirms it before the frame is opened.
            eve.Click(Equipment.Main + "OnClickVIP");
            eve.Click(Recharge + "thePayMoney_Pos/theUitable/rechargepage_model(Clone)#2");
            eve.WaitFor(Recharge + "theCurVIPLevel  \"VIP2\"\n");
            eve.Click(Recharge + "theReturnBtn");
            Players.OpenFunction(eve, 79000050, Equipment.Tab + "/m_uiLabelName  \"Treasure maps\"\n");
            // The Appraise tab is ready once the one-key appraisal button shows.
            Equipment.OpenTab(eve, "Appraise", Antiques + "m_uiBtnAllAppraisal\n");
            eve.Click(Antiques + "m_uiBtnAllAppraisal");
            // The appraisal window is kept to check it lists no antique.
            string appraisal = eve.WaitFor(Players.Ui + "ui_antique_identifytps_window(Clone)/m_uiEnterBtn\n");
            // Its enter button, with nothing listed, only closes it.
            eve.Click(Players.Ui + "ui_antique_identifytps_window(Clone)/m_uiEnterBtn");
            eve.WaitFor(screen => !screen.Contains("ui_antique_identifytps_window(Clone)/m_uiEnterBtn\n"), "the appraisal window closed");
            eve.Click(Antiques + "m_uiBtnAllSell");
            // The sale window is kept for its total.
            string sale = eve.WaitFor(Players.Ui + "ui_antique_recycletips_window(Clone)/m_uiEnterBtn\n");
            eve.Click(Players.Ui + "ui_antique_recycletips_window(Clone)/m_uiEnterBtn");
            eve.WaitFor(screen => !screen.Contains("ui_antique_recycletips_window(Clone)/m_uiEnterBtn\n"), "the sale window closed");
            Equipment.CloseFrame(eve);

            // A new role has no antiques: the lists are empty and the sale's total is nothing.
            Assert.DoesNotContain("ui_antique_identifytps_window(Clone)/m_uiAntiqueListControl/antiquetips_itemmodel(Clone)", appraisal);
            Assert.Contains("ui_antique_recycletips_window(Clone)/m_uiCurrencyTable/icon_model(Clone)/m_uiCurrencyNum  \"0\"\n", sale);
        }

        /// <summary>
        /// At level 30 below VIP 2 the one-key appraisal button shows, but its click only asks to
        /// become a VIP; declining opens nothing and the VIP experience stays 0.
        /// </summary>
        [Fact]
        public void AtLevelThirtyBelowVipTwoTheOneKeyAppraisalAsksForVipAndOpensNothing()
        {
            const string Ask = "ui_commontooltipwindow(Clone)/";
            PlayerRun val = m_players.InWorld("val");
            // Level 30 shows the one-key buttons (the code's level rule); their clicks still need VIP 2.
            m_players.Server.SessionOf("val").AddExp(435000);
            val.WaitFor(Players.MainWindow + "  \"30\"\n");
            Players.OpenFunction(val, 79000050, Equipment.Tab + "/m_uiLabelName  \"Treasure maps\"\n");
            Equipment.OpenTab(val, "Appraise", Antiques + "m_uiBtnAllAppraisal\n");
            val.Click(Antiques + "m_uiBtnAllAppraisal");
            // The ask box's message is waited for on any root.
            string ask = val.WaitFor(Ask + "m_UILabelMsgContent  \"One-key appraisal and sale need VIP 2. Become a VIP?\"\n");
            // The ask box's root is the High one when the screen shows it there, and Ui otherwise;
            // its button is clicked on that root.
            string root = ask.Contains(Equipment.High + Ask) ? Equipment.High : Players.Ui;
            // The left button declines.
            val.Click(root + Ask + "m_objLeftBtn");
            // The screen after the box closed is kept, and the identify window must be absent from
            // both screens.
            string after = val.WaitFor(screen => !screen.Contains(Ask + "m_objLeftBtn\n"), "the ask box closed");
            Equipment.CloseFrame(val);

            // The one-key window did not open: no antique was chosen or appraised.
            Assert.DoesNotContain("ui_antique_identifytps_window(Clone)", ask + after);
            // No VIP experience was given.
            Assert.Equal(0, m_players.Role("val").VipExp);
        }
    }
    /// <summary>
    /// Antique tests on their own fixture: killing a wolf for its drop, dropping and giving
    /// antiques, one-key appraisal and sale, collecting a theme, the dealer's price and the
    /// treasure maps. Window paths here carry no UI root and are matched on whichever root shows
    /// them.
    /// </summary>
    public class EquipmentAntiqueTests : IClassFixture<Players>
    {
        /// <summary>
        /// Window paths without a root, so waits and clicks find them on either root.
        /// </summary>
        const string Antiques = "ui_antique_mycollectionwindow(Clone)/";
        const string Identify = "ui_antique_identifytps_window(Clone)/";
        const string Sale = "ui_antique_sellwindow(Clone)/";
        // The frame's first tab (the collection's themes) once loaded: a tab clicked while it still loads is lost.
        const string FirstTab = "ui_antique_collectwindow(Clone)/m_uiAntiqueCollectStage/m_uiCollectStageTable/antiquecollect_leftmodel(Clone)/m_uiLabelThemeName";

        readonly Players m_players;

        public EquipmentAntiqueTests(Players players)
        {
            m_players = players;
            // SetPaid on this class's own fixture, as its recharges to VIP 2 need it.
            m_players.Server.Payments.SetPaid();
        }

        /// <summary>Kills the nearest Field Wolf as the combat test kills it (the role dies once, revived where it falls) and
        /// waits for the antique it drops.</summary>
        void KillAWolf(PlayerRun player, string user)
        {
            // Kills the wolf through the combat test's helper, then waits on the server until the
            // role holds exactly one antique, so the wolf's antique must be the role's first.
            TasksCombatDungeonsTests.KillTheWolf(player);
            player.WaitFor(screen => m_players.Role(user).Antiques.Count == 1, "the wolf's antique");
        }

        /// <summary>The UI root on whose camera the screen shows that object.</summary>
        static string Root(string screen, string path)
        {
            // The High root's path is tested with its newline, so only the object's own line
            // counts; otherwise the Ui root is taken.
            return screen.Contains(Equipment.High + path + "\n") ? Equipment.High : Players.Ui;
        }

        /// <summary>The path on no UI root, once a screen shows it: the click finds it on the root that shows it then (a window
        /// moves to the high camera and back as one with a 3D model opens or closes under it).</summary>
        static string On(PlayerRun player, string path)
        {
            // Only waits: the path given is returned unchanged, so Click(On(...)) clicks only
            // after the object shows.
            player.WaitFor(path + "\n");
            return path;
        }

        /// <summary>Presses the frame's tab of that name until a screen holds the text (a click while a tab loads, or
        /// while the collect-finish window is up, is lost); gives that screen.</summary>
        static string OpenTab(PlayerRun player, string name, string shown)
        {
            // The frame's close button on either root marks that the frame is up.
            string frame = player.WaitFor("ui_commonbigbgwindow(Clone)/m_uiCloseBtn\n");
            // The root found decides the full tab path RowOf searches, since the screen lists
            // paths with their root.
            string root = Root(frame, "ui_commonbigbgwindow(Clone)/m_uiCloseBtn");
            string tab = Players.RowOf(frame, root + "ui_commonbigbgwindow(Clone)/m_uiTableBtnGroup/commonbigbgwindow_togglemodel(Clone)", "/m_uiLabelName  \"" + name + "\"");
            // The root is cut off the row's path, so ClickUntil's clicks find the tab on whichever
            // root shows it at each press.
            return player.ClickUntil(tab.Substring(root.Length) + "/m_uiToggle", shown);
        }

        /// <summary>
        /// An appraised antique of a theme is collected, the theme then counts 1 / 1, and the
        /// one-key sale sells the fake of the collected model for 1000 silver.
        /// </summary>
        [Fact]
        public void TheAntiquesTabCollectsAnAppraisedAntiqueOfItsThemeAndTheOneKeySaleSellsOneOfTheCollectedModel()
        {
            const string Collect = "ui_antique_collectwindow(Clone)/";
            const string Card = Collect + "m_uiTableAntiqueAchieve/antiquecollect_rightmodel(Clone)/";
            const string Theme = Collect + "m_uiAntiqueCollectStage/m_uiCollectStageTable/antiquecollect_leftmodel(Clone)/";
            const string Recharge = Players.Ui + "ui_rechargewindow(Clone)/";
            const string Sell = "ui_antique_recycletips_window(Clone)/";
            const string OneKey = "ui_antique_identifytps_window(Clone)/";
            const string Mine = "ui_antique_mycollectionwindow(Clone)/";
            PlayerRun hal = m_players.InWorld("hal");
            // VIP 2 first, for the one-key windows.
            hal.Click(Equipment.Main + "OnClickVIP");
            hal.Click(Recharge + "thePayMoney_Pos/theUitable/rechargepage_model(Clone)#2");
            hal.WaitFor(Recharge + "theCurVIPLevel  \"VIP2\"\n");
            hal.Click(Recharge + "theReturnBtn");
            // The first tab: the themes the server sent on entering, none collected.
            string themes = Players.OpenFunction(hal, 79000050, Theme + "m_uiCollectNum  \"0 / 1\"\n");
            // Mistake: a card with no antique of it opens the antique's tips, and nothing is collected.
            hal.Click(Card + "m_traAntiqueCardRoot");
            hal.WaitFor("ui_commonitemtipswindow(Clone)/m_aUiItemHeadInfo/m_uiLabelName  \"Bronze mirror\"\n");
            // The server holds no collected theme after the card's click.
            Assert.Empty(m_players.Role("hal").AntiqueThemes);
            // Closed on whichever root shows the frame.
            hal.Click(On(hal, "ui_commonbigbgwindow(Clone)/m_uiCloseBtn"));
            // The nearest Field Wolf, killed, drops an antique.
            KillAWolf(hal, "hal");
            // The other wolves stand out of the cast's reach: the server drops a second antique (the test's own call), a fake
            // (the second of the row's ture_rate_max 0.5).
            m_players.Server.SessionOf("hal").DropAntique();
            // Waits on the server for the second antique.
            hal.WaitFor(screen => m_players.Role("hal").Antiques.Count == 2, "the second antique");
            // The two antiques' realOrFake values, in order: 0 then 1.
            Assert.Equal(new[] { 0, 1 }, m_players.Role("hal").Antiques.ConvertAll(antique => antique.realOrFake));
            // Both appraised by one key, the first tab lets the mirror be collected.
            Players.OpenFunction(hal, 79000050, FirstTab);
            // Both mirrors in the tab first: the second one's coming refreshes the tab and closes a one-key window opened before.
            const string Held = Mine + "m_aListControl/antiquecommon_antiquemodel(Clone)/m_uiAntiqueName  \"Bronze mirror\"\n";
            OpenTab(hal, "Appraise", Held);
            // Splitting on the full line gives one more piece than it has occurrences, so 3 pieces
            // means both mirrors are listed.
            hal.WaitFor(screen => screen.Split(Held).Length == 3, "both mirrors in the tab");
            hal.Click(On(hal, Mine + "m_uiBtnAllAppraisal"));
            const string Listed = OneKey + "m_uiAntiqueListControl/antiquetips_itemmodel(Clone)/m_uiAntiqueName  \"Bronze mirror\"\n";
            // Both are listed in the one-key window too.
            hal.WaitFor(screen => screen.Split(Listed).Length == 3, "both mirrors listed");
            // Enter appraises the listed ones, and the result window's enter closes it.
            hal.Click(On(hal, OneKey + "m_uiEnterBtn"));
            hal.Click(On(hal, "ui_antique_resultwindow(Clone)/m_uiEnterBtn"));
            // The Antiques tab is ready when the card shows it can collect.
            OpenTab(hal, "Antiques", Card + "m_uiCanCollectSwitch\n");
            hal.Click(On(hal, Card + "m_traAntiqueCardRoot"));
            // The collect tips name the mirror, and their confirm collects it.
            hal.WaitFor("ui_antique_collecttipswindow(Clone)/m_uiLabelAntiqueName  \"Bronze mirror\"\n");
            hal.Click(On(hal, "ui_antique_collecttipswindow(Clone)/m_uiBtnSure"));
            // The finish window is kept for the property the collection gives.
            string collected = hal.WaitFor("ui_antique_collectfinishwindow(Clone)/m_uiLabelAntiqueName  \"Bronze mirror\"\n");
            OpenTab(hal, "Appraise", Mine + "m_uiBtnAllAppraisal\n");
            // Appraise and then Antiques are pressed through OpenTab, whose clicks repeat until
            // the theme reads 1 / 1.
            string shown = OpenTab(hal, "Antiques", Theme + "m_uiCollectNum  \"1 / 1\"\n");
            // The one-key sale lists the fake mirror, appraised and of the model now collected, and sells it.
            int silver = m_players.Role("hal").Coin(2);
            OpenTab(hal, "Appraise", Mine + "m_uiBtnAllSell\n");
            hal.Click(Mine + "m_uiBtnAllSell");
            // Its appraisal-state filter starts on the genuine ones: the fakes' toggle lists the fake.
            hal.Click(On(hal, Sell + "m_uiToggleAndPara1"));
            // The fake mirror appears in the sale list once the fakes' toggle is set; this screen
            // holds the sale's total.
            string sale = hal.WaitFor(Sell + "m_uiAntiqueListControl/antiquetips_itemmodel(Clone)/m_uiAntiqueName  \"Bronze mirror\"\n");
            hal.Click(On(hal, Sell + "m_uiEnterBtn"));
            // The sale pays last, after the mirror left the bag.
            hal.WaitFor(screen => m_players.Role("hal").Coin(2) > silver, "the mirror sold");
            hal.Click(On(hal, "ui_commonbigbgwindow(Clone)/m_uiCloseBtn"));

            // The themes screen showed the theme's name and the card's name in the [ff7418] tag.
            Assert.Contains(Theme + "m_uiLabelThemeName  \"Bronze age\"\n", themes);
            Assert.Contains(Card + "m_uiAntiqueName  \"[c][ff7418]Bronze mirror[-][/c]\"\n", themes);
            // After collecting, the card shows its collected marker.
            Assert.Contains(Card + "m_traIsCollected\n", shown);
            // +5 is the property value the collected mirror gives.
            Assert.Contains("ui_antique_collectfinishwindow(Clone)/m_uiLabelAntiquePropValue  \"+5\"\n", collected);
            // The fake sold for 1000, and the role's silver gained exactly that.
            Assert.Contains(Sell + "m_uiCurrencyTable/icon_model(Clone)/m_uiCurrencyNum  \"1000\"\n", sale);
            RoleState role = m_players.Role("hal");
            // Theme 1 holds one collected antique, and no antique is left: one collected and one
            // sold.
            Assert.Single(role.AntiqueThemes[1]);
            Assert.Empty(role.Antiques);
            Assert.Equal(silver + 1000, role.Coin(2));
        }

        /// <summary>
        /// From the union window's activity list, the union shop's entry asks for the dealer's
        /// service, which with no appraised antique gives the notice and opens no sale window.
        /// </summary>
        [Fact]
        public void TheUnionShopActivityOfTheUnionWindowAsksItsGotosNpcServiceWhichWithNoAppraisedAntiqueGivesTheCodesNotice()
        {
            const string Shop = Players.Ui + "ui_union_mainwindow(Clone)/m_uiActivityTable/unionmain_activitylistmodel(Clone)/m_uiTable/unionmain_activitymodel(Clone)";
            // A running role from the union funds tests' Chairman helper, called with the union
            // name Antiquaries.
            PlayerRun ivy = UnionFundsTests.Chairman(m_players, "ivy", "Antiquaries");
            // Function 79000055 opens the union window, ready once the shop activity's title
            // shows; RowOf then finds its row.
            string union = Players.OpenFunction(ivy, 79000055, Shop + "/m_uiLabelTitle  \"Union shop\"\n");
            // Its goto (Ui_UnionShop) asks for the dealer's service, whose answer with no appraised antique is the notice.
            string notice = ivy.ClickUntil(Players.RowOf(union, Shop, "/m_uiLabelTitle  \"Union shop\"") + "/m_uiObjBoxCollider",
                Players.Notice + "  \"You have no appraised antique to sell.\"\n");
            // The union frame is closed with the union tests' own helper.
            UnionFundsTests.CloseFrame(ivy);

            // No sale window came up on the screen that showed the notice.
            Assert.DoesNotContain("ui_antique_sellwindow(Clone)", notice);
        }

        /// <summary>
        /// A wolf's antique, appraised by one key, lists in the result window; appraising it again
        /// gives the notice; it then sells to the dealer for 1000, which the dealer pays from its
        /// silver.
        /// </summary>
        [Fact]
        public void AWolfsAntiqueIsAppraisedByOneKeyWhoseResultShowsItAgainGivesTheCodesNoticeAndSoldToTheDealer()
        {
            const string Card = "ui_antique_tradingmarketwindow(Clone)/m_uiNpcDealTable/antiquesell_dealercard(Clone)/";
            const string Service = "ui_taskdialogue_centralwindow(Clone)/m_uiTableTaskAndService/taskoptionwindow_optionlistmodel(Clone)/";
            const string Recharge = Players.Ui + "ui_rechargewindow(Clone)/";
            PlayerRun gus = m_players.InWorld("gus");
            // VIP 2 first, for the one-key appraisal.
            gus.Click(Equipment.Main + "OnClickVIP");
            gus.Click(Recharge + "thePayMoney_Pos/theUitable/rechargepage_model(Clone)#2");
            gus.WaitFor(Recharge + "theCurVIPLevel  \"VIP2\"\n");
            gus.Click(Recharge + "theReturnBtn");
            // A Field Wolf killed drops an antique.
            KillAWolf(gus, "gus");
            // The antique's tip stays shown: the frame, opened once it shows its stand (a second after it), comes over it
            // on the high camera, as the tomb order's test waits for it.
            gus.WaitFor("ui_antique_tipswindow(Clone)/m_uiAntiqueNameLabel  \"Bronze mirror\"\n");
            // The 3D stand, on its own root, must show before the frame is opened.
            gus.WaitFor("UI Root 3dUI/3dUI Camera/spriteAntiqueStands\n");
            // Coin 2 after the kill and before the appraisal's charge.
            int silver = m_players.Role("gus").Coin(2);
            Players.OpenFunction(gus, 79000050, FirstTab);
            // Appraise is pressed until the mirror's cell shows.
            OpenTab(gus, "Appraise", Antiques + "m_aListControl/antiquecommon_antiquemodel(Clone)/m_uiAntiqueName  \"Bronze mirror\"\n");
            gus.Click(On(gus, Antiques + "m_uiBtnAllAppraisal"));
            // The window opens with its qualities chosen (the appraisal's defaults; E_PERFECT, the antique's, the view's one
            // toggle): it lists the antiques of those qualities, all chosen.
            string listed = gus.WaitFor(Identify + "m_uiAntiqueListControl/antiquetips_itemmodel(Clone)/m_uiAntiqueName  \"Bronze mirror\"\n");
            // Quality filter toggle 0 starts on.
            Assert.Contains(Identify + "m_uiQualityFilterToggles0  (on)\n", listed);
            gus.Click(On(gus, Identify + "m_uiEnterBtn"));
            // The result window lists the mirror, and this screen is kept.
            string result = gus.WaitFor("ui_antique_resultwindow(Clone)/m_uiEnterBtn\n");
            gus.Click(On(gus, "ui_antique_resultwindow(Clone)/m_uiEnterBtn"));
            // The notice stays a few seconds, which a loaded run's screens may miss: pressed until one shows it.
            gus.ClickUntil(Antiques + "m_aAppraisalBtn", Equipment.Notice("This antique is already appraised."));
            // The Dealers tab is ready once the dealer card shows.
            OpenTab(gus, "Dealers", Card + "m_uiNpcName  \"Antique Dealer\"\n");
            gus.Click(On(gus, Card + "m_uiBtnWayClick"));
            gus.WaitFor(Service + "m_uiLabelName  \"Sell antiques\"\n");
            gus.Click(Service + "m_objCollider");
            // The sale window prices the appraised mirror at 1000.
            string sale = gus.WaitFor(Sale + "m_uiSellAntiqueMoney  \"1000\"\n");
            gus.Click(Sale + "m_uiBtnSell");
            // The ask box once it asks this (an ask box with no content may be up from before).
            gus.WaitFor("ui_commontooltipwindow(Clone)/m_UILabelMsgContent  \"Sell ");
            // The ask box's right button confirms the sale.
            gus.Click("ui_commontooltipwindow(Clone)/m_objRightBtn");
            // The success window shows the 1000 earned.
            string sold = gus.WaitFor("ui_antique_antiquesellsucesswindow(Clone)/m_uiSellMoneyLabel  \"1000\"\n");

            Assert.Contains("ui_antique_resultwindow(Clone)/m_uiAntiqueListControl/antiquecommon_antiquemodel(Clone)/m_uiAntiqueName  \"Bronze mirror\"\n", result);
            Assert.Contains(Sale + "m_uiListControl/antiquecommon_antiquemodel(Clone)/m_uiAntiqueName  \"Bronze mirror\"\n", sale);
            Assert.Contains("ui_antique_antiquesellsucesswindow(Clone)/m_uiName", sold);
            // The dealer paid it from its silver (the sale window, with no antique left, closed as the code closes it).
            Assert.Equal(99000, m_players.Server.AntiqueDealer.Silver);
            RoleState role = m_players.Role("gus");
            // The only antique was sold.
            Assert.Empty(role.Antiques);
            // The appraisal's 100 silver paid, the sale's 1000 earned.
            Assert.Equal(silver - 100 + 1000, role.Coin(2));
        }

        /// <summary>
        /// The dealer's price applies each buy trait's final ratio: a trait paying 150 on an
        /// antique worth 100 gives 150, and a trait with no final ratio changes nothing.
        /// </summary>
        [Fact]
        public void TheDealersPriceForAnAntiqueTakesTheFinalRatioOfEachOfItsTraits()
        {
            // A dealer whose first buy trait pays 150% of the price and whose second names no final ratio (572's traits, of
            // antiquebuy_trait's rows).
            string traits = DataTableTests.WriteTable("id\ttype", "1\t1", "2\t1");
            // Unloaded first so only these two rows are read; these fully qualified names are the
            // same AData and data types as elsewhere.
            LiteExtra.AData<RENLABEX.Data.AntiqueBuyTraitData>.UnLoad();
            LiteExtra.AData<RENLABEX.Data.AntiqueBuyTraitData>.LoadByFullPath(traits);
            // A sell service made from empty service data for the server's dealer NPC and sprite.
            var service = new RENLABEX.Game.CNpcSellAntiqueService(new RENLABEX.Data.NpcServiceData(), GameSession.AntiqueDealerNpc, GameSession.AntiqueDealerSprite);
            var info = new SNpcServiceInfoResultMsg572();
            info.npcService = new NpcAntiqueServiceInfo();
            info.npcService.npcSpriteId = GameSession.AntiqueDealerSprite;
            // Trait 1 pays finalRatio 150, and trait 2 has no finalRatio set.
            info.npcService.traits.Add(new AntiqueBuyTraitInfo { traitId = 1, finalRatio = 150 });
            info.npcService.traits.Add(new AntiqueBuyTraitInfo { traitId = 2 });
            // UpdateService takes the message's traits. The table is unloaded and its file deleted
            // right after, so ComputeTrait works only from what the service kept.
            service.UpdateService(info);
            LiteExtra.AData<RENLABEX.Data.AntiqueBuyTraitData>.UnLoad();
            System.IO.File.Delete(traits);
            // An antique of base value 100, whole, whose producer's ratio is 1.
            var antique = new RENLABEX.Game.CAntiqueItemInfo(new AntiqueItemInfo { itemModelId = GameSession.DroppedAntique, antiqueId = "antique", degree = new AntiqueVisibleDegree() });
            // Value ratio 1, base value 100 and integrity 1 leave the price at its base 100, so
            // only the traits change it: 100 at 150 per cent is 150.
            antique.VisibleInfo.m_nProducer = new RENLABEX.Data.AntiqueProducerData { value_ratio = 1 };
            antique.VisibleInfo.m_nCurBaseValue = 100;
            antique.VisibleInfo.m_fIntegrity = 1;

            Assert.Equal(150f, service.ComputeTrait(antique));
        }

        /// <summary>
        /// A new role's Treasure maps tab shows its buried treasure with the activate panel;
        /// activating takes three stones, sets level 1, and the devour panel takes the activate
        /// panel's place.
        /// </summary>
        [Fact]
        public void TheTreasureMapsTabShowsTheRolesTreasureWhoseActivationTakesItsItemsAndStartsItsDevouring()
        {
            const string Window = "ui_antique_collecttreasurewindow_new(Clone)/";
            PlayerRun bur = m_players.InWorld("bur");
            Players.OpenFunction(bur, 79000050, FirstTab);
            // The tab is ready when the treasure's name shows in its table; the screen is kept for
            // the panels shown.
            string shown = OpenTab(bur, "Treasure maps", Window + "m_aBuriedTreasureTable/collecttreasurewindow_antiquemodel(Clone)/m_aBuriedTreasureName  \"Bronze compass\"\n");
            // Its activation takes three of the role's five strengthening stones; it is then devoured from level 1.
            bur.Click(On(bur, Window + "m_aActivRoot/m_aActivatedBtn"));
            // The devour progress reads 0/100 at level 1.
            string active = bur.WaitFor(Window + "m_aDevourRoot/m_aDevourProgressLabel  \"0/100\"\n");
            bur.Click(On(bur, "ui_commonbigbgwindow(Clone)/m_uiCloseBtn"));

            Assert.Contains(Window + "m_aBuriedTreasureTopName  \"Bronze compass\"\n", shown);
            Assert.Contains(Window + "m_aActivRoot\n", shown);
            Assert.DoesNotContain(Window + "m_aDevourRoot\n", shown);
            Assert.Contains(Window + "m_aDevourRoot\n", active);
            Assert.DoesNotContain(Window + "m_aActivRoot\n", active);
            RoleState role = m_players.Role("bur");
            // Level 1 after the activation, and 5 - 3 = 2 stones left.
            Assert.Equal(1, role.TreasureLevels[1]);
            Assert.Equal(2, role.Count(RoleState.StrengthenStone));
        }

        /// <summary>
        /// Three mirrors are given and appraised; the first genuine one is collected; the activated
        /// treasure devours the other genuine one to 100/100 and is recast to level 2 for a stone.
        /// </summary>
        [Fact]
        public void ATreasureDevoursAGenuineAntiqueOfACollectedModelChosenInItsWindowAndIsRecastOnceFull()
        {
            const string Window = "ui_antique_collecttreasurewindow_new(Clone)/";
            const string Bag = "ui_antique_collectbagwindow(Clone)/";
            const string Mine = "ui_antique_mycollectionwindow(Clone)/";
            const string Cell = Mine + "m_aListControl/antiquecommon_antiquemodel(Clone)";
            PlayerRun dev = m_players.InWorld("dev");
            // Three mirrors (the console's give): the first and third genuine, the second a fake (ture_rate_max 0.5).
            Assert.True(m_players.Server.SessionOf("dev").Give(GameSession.DroppedAntique, 3));
            RoleState role = m_players.Role("dev");
            Players.OpenFunction(dev, 79000050, FirstTab);
            // The Appraise tab is ready once a mirror shows, and the next wait holds until all
            // three do.
            OpenTab(dev, "Appraise", Cell + "/m_uiAntiqueName  \"Bronze mirror\"\n");
            dev.WaitFor(screen => screen.Split(Cell + "/m_uiAntiqueName").Length == 4, "the three mirrors");
            // Each mirror is chosen and appraised in turn. The wait counts antiques whose
            // degree.result is 0 on the server, which must reach i before the next one is chosen.
            for (int i = 1; i <= 3; i++)
            {
                dev.Click(Cell + "#" + i + "/m_uiAntiqueToggle");
                dev.Click(Mine + "m_aAppraisalBtn");
                dev.WaitFor(screen => role.Antiques.FindAll(a => a.degree.result == 0).Count == i, "the mirror appraised");
            }
            // The first genuine one collected: its model's others may be devoured.
            OpenTab(dev, "Antiques", "antiquecollect_rightmodel(Clone)/m_uiCanCollectSwitch\n");
            dev.Click("ui_antique_collectwindow(Clone)/m_uiTableAntiqueAchieve/antiquecollect_rightmodel(Clone)/m_traAntiqueCardRoot");
            dev.Click(On(dev, "ui_antique_collecttipswindow(Clone)/m_uiBtnSure"));
            dev.WaitFor("ui_antique_collectfinishwindow(Clone)/m_uiLabelAntiqueName  \"Bronze mirror\"\n");
            // The Treasure maps tab is ready once the activate button shows; activating and then
            // pressing devour opens the collect bag window.
            OpenTab(dev, "Treasure maps", Window + "m_aActivRoot/m_aActivatedBtn\n");
            dev.Click(Window + "m_aActivRoot/m_aActivatedBtn");
            dev.Click(On(dev, Window + "m_aDevourRoot/m_aDevourBtn"));
            // The choice lists the genuine mirror alone. Mistake: the commit with none chosen gives the code's notice.
            string choice = dev.WaitFor(Bag + "m_DevourProgressLabel  \"0/100\"\n");
            dev.Click(Bag + "m_objDevourBtn");
            // The notice path is Players.Notice with its root cut off, so it matches on either
            // root.
            dev.WaitFor(Players.Notice.Substring(Players.Ui.Length) + "  \"Choose the antiques to devour first.\"\n");
            // Choosing the one listed genuine mirror fills the progress to 100/100.
            dev.Click(Bag + "m_iRENLABEXListControl/antique_collectbagwindow_itemmodel(Clone)/objClick");
            dev.WaitFor(Bag + "m_DevourProgressLabel  \"100/100\"\n");
            dev.Click(Bag + "m_objDevourBtn");
            // Its collection_point fills the level: the window offers the recast, for the next level's stone.
            string full = dev.WaitFor(Window + "m_aRecastConsumRoot/m_aRecastBtn\n");
            dev.Click(Window + "m_aRecastConsumRoot/m_aRecastBtn");
            // Recasting raises the level, and the progress restarts at 0/200.
            string recast = dev.WaitFor(Window + "m_aDevourRoot/m_aDevourProgressLabel  \"0/200\"\n");
            dev.Click(On(dev, "ui_commonbigbgwindow(Clone)/m_uiCloseBtn"));

            // A split into 2 pieces means the bag listed exactly one item.
            Assert.Equal(2, choice.Split(Bag + "m_iRENLABEXListControl/antique_collectbagwindow_itemmodel(Clone)\n").Length);
            Assert.Contains(Window + "m_aRecastConsumRoot/m_aRecastConsumItemTable/commonitem_currencysmallmodel(Clone)/m_LabelName  \"Strengthening stone\"\n", full);
            Assert.DoesNotContain(Window + "m_aRecastConsumRoot\n", recast);
            // Level 2, with the experience back at 0.
            Assert.Equal(2, role.TreasureLevels[1]);
            Assert.Equal(0, role.TreasureExps[1]);
            // The fake is left; the stones: five, less three for the activation and one for the recast.
            Assert.Equal(new[] { 1 }, role.Antiques.ConvertAll(a => a.realOrFake));
            Assert.Equal(1, role.Count(RoleState.StrengthenStone));
        }
    }
}
