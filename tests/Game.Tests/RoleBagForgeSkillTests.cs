using System;
using GameServer;
using Xunit;

namespace Game.Tests
{
    // Role and bag, forging and skills from the world, as the player runs them (Players).
    public class RoleBagForgeSkillTests : IClassFixture<Players>
    {
        const string Main = Players.Ui + "ui_mainwindow(Clone)";
        const string Bag = Players.Ui + "ui_backpack_mainwindow(Clone)";
        const string Cell = Bag + "/m_aListControl/backpackwindow_itemmodel(Clone)";
        const string RoleWindow = Players.Ui + "ui_roleinfowindow(Clone)";
        const string Silver = Players.Ui + "ui_commonbigbgwindow(Clone)/m_uiTableCurrency/commonbigbg_moneymodel(Clone)/m_uiCurrencyNum";
        const string Tips = "UI Root 2dUI High/2dUI High Camera/ui_comparewindow(Clone)/trsTips/ui_commonitemtipswindow(Clone)";
        const string Button = Tips + "/m_uiTableMidRightBtnGroup/itemtips_detail_buttonmodel(Clone)";
        const string Forge = Players.Ui + "ui_equipment_strengthenwindow(Clone)";
        const string Notice = "UI Root 2dUI High/2dUI High Camera/ui_commonnoticewindow(Clone)/m_trsFAreaParent/commonnoticewindow_barea_itemtips(Clone)/m_ulableTxt";
        const string Skills = Players.Ui + "ui_skillwindow_new(Clone)";
        const string SkillBar = Players.Ui + "ui_mainskillwindow(Clone)";

        readonly Players m_players;

        public RoleBagForgeSkillTests(Players players)
        {
            m_players = players;
        }

        /// <summary>The role window and the bag on its equipment tab.</summary>
        static string OpenRoleAndBag(PlayerRun player)
        {
            player.Click(Main + "/OnClickHead");
            return player.WaitFor(Bag + "/m_uiLabelNumberAndCount  \"[2/40]\"\n");
        }

        /// <summary>A bag cell's item tips (its name as the tips show it) and their button of that place, once the tips
        /// of an earlier item are gone; the tips as they showed.</summary>
        static string ClickItemButton(PlayerRun player, string cell, string name, string button)
        {
            player.WaitFor(screen => !screen.Contains(Tips + "\n"), "no item tips");
            player.Click(cell + "/OnSelected");
            // (The tips break a long name in two lines.)
            string tips = player.WaitFor(screen => screen.Contains(Tips + "/m_aUiItemHeadInfo/m_uiLabelName  \"[c][") && screen.Replace("\n", "").Contains("]" + name + "[-][/c]\""), name);
            player.Click(button + "/m_uiClickToggle");
            return tips;
        }

        [Fact]
        public void RoleWindowAndBagShowTheRolesItemsAndPutOnTakeOffAndUseChangeThem()
        {
            PlayerRun rita = m_players.InWorld("rita");

            // The equipment tab holds the robe and the necklace; the silver the server keeps.
            string bag = OpenRoleAndBag(rita);
            ClickItemButton(rita, Cell, "Cloth robe", Button + "#2");
            rita.WaitFor(Bag + "/m_uiLabelNumberAndCount  \"[1/40]\"\n");
            // The robe put on leaves the bag; its slot in the role window shows it, to be taken off.
            rita.Click(RoleWindow + "/Equip2");
            rita.WaitFor(Button + "/m_uiBtnName  \"Take off\"\n");
            // Its tips list its base properties, its equipbase row's (the tips' base group is the equipment's Base).
            const string BaseProps = Tips + "/m_aUiEquipPropList/m_uiTableContent/commonitemtips_basismodel(Clone)";
            rita.WaitFor(screen => screen.Contains(BaseProps + "/uiLabelTitle  \"Base properties\"\n") && screen.Contains(BaseProps + "/uiTablePropList/attribute_list_model(Clone)/uiLabelName  \"[c][ededed]Max HP[-][/c]\"\n"), "the robe's base properties");
            rita.Click(Button + "/m_uiClickToggle");
            rita.WaitFor(Bag + "/m_uiLabelNumberAndCount  \"[2/40]\"\n");
            rita.Click(Bag + "/OnClickNormalItems");
            string pouch = ClickItemButton(rita, Cell + "#2", "Silver pouch", Button);
            // A silver pouch used: one fewer, its silver added.
            rita.WaitFor(screen => screen.Contains(Silver + "  \"5100\"\n") && screen.Contains(Cell + "/uiLabelNumber  \"2\"\n"), "one pouch fewer, its silver added");

            Assert.Contains(Silver + "  \"5000\"\n", bag);
            // A normal item's tips name its count in their head (ItemType.ITEM, the declared Normal).
            Assert.Contains(Tips + "/m_aUiItemHeadInfo/m_uiLabelNomalItemCount  \"3\"\n", pouch);
            Assert.Contains("roleinfo_roleinfomodel(Clone)/m_uiLabelExpCurrent  \"0/1000\"\n", bag);
            // The worn equipment's weight over what the role can carry (E_BEARLOAD, as the server sends it).
            Assert.Contains(Bag + "/m_uiWeightCountLabel  \"0/200\"\n", bag);
            RoleState role = m_players.Role("rita");
            Assert.Equal(2, role.Items[RoleState.SilverPouch]);
            Assert.Equal(5100, role.Coin(2));
            Assert.Equal(0, role.Equips.Find(e => e.itemModelId == RoleState.ClothRobe).postion);
        }

        [Fact]
        public void APetCardDebrissTipsCompoundMakesItsPetOfTheBagsFragmentsAndTooFewGiveTheNotice()
        {
            const int Fragment = 51300002;
            const string Count = Cell + "/uiLabelNumber  ";
            // The count of the bag's first cell, the fragments' (new, before the stones and the pouches).
            Func<string, string> first = screen => screen.Substring(screen.IndexOf(Count) + Count.Length).Split('\n')[0];
            PlayerRun pia = m_players.InWorld("pia");
            GameSession session = m_players.Server.SessionOf("pia");
            session.GiveItem(Fragment, 2);

            // The fragment's tips (its type the declared pet card debris) offer Compound; with two of the three its para4 asks
            // for, the code's notice.
            OpenRoleAndBag(pia);
            pia.Click(Bag + "/OnClickNormalItems");
            ClickItemButton(pia, Cell, "Moon rabbit fragment", Button);
            pia.WaitFor("commonnoticewindow_barea_itemtips(Clone)/m_ulableTxt  \"Not enough materials.\"\n");
            // With three, its pet card's pet is made of them (1220 -> 121, 1112, 1221): they leave the bag.
            session.GiveItem(Fragment, 1);
            pia.WaitFor(screen => first(screen) == "\"3\"", "three fragments");
            pia.Click(Button + "/m_uiClickToggle");
            // The fragments leave the bag (121) before the server has the pet.
            pia.WaitFor(screen => first(screen) == "\"5\"" && m_players.Role("pia").CompoundPets.Count == 1, "the fragments gone");

            RoleState role = m_players.Role("pia");
            Assert.Equal(70000002, Assert.Single(role.CompoundPets));
            Assert.Equal(0, role.Count(Fragment));
        }

        [Fact]
        public void AHeadFrameCardOfAFrameTheRoleOwnsForGoodAsksBeforeItIsUsed()
        {
            // Its para4 is the head frame that a new role owns with no time limit (2716), its para1 the ask's item.
            const int Card = 54800001;
            PlayerRun fay = m_players.InWorld("fay");
            m_players.Server.SessionOf("fay").GiveItem(Card, 1);

            OpenRoleAndBag(fay);
            fay.Click(Bag + "/OnClickNormalItems");
            ClickItemButton(fay, Cell, "Bronze frame card", Button);
            fay.WaitFor("ui_commontooltipwindow(Clone)/m_UILabelMsgContent  \"You already own this head frame for good. Use the card for Gold x10?\"\n");
            // Agreed, it is used (142 -> 121, 143).
            fay.Click("UI Root 2dUI High/2dUI High Camera/ui_commontooltipwindow(Clone)/m_objRightBtn");
            fay.WaitFor(screen => m_players.Role("fay").Count(Card) == 0, "the card used");
        }

        [Fact]
        public void RoleFramesAttributePageShowsTheFightPropertiesTheServerSent()
        {
            const string Row = Players.Ui + "ui_role_attributwindow(Clone)/m_uiTableAttr/roleattribut_attribute_model(Clone)/m_trsAttrGroup/role_attribute_model(Clone)/m_arrAttrContent";
            PlayerRun ada = m_players.InWorld("ada");

            ada.Click(Main + "/OnClickBag");
            string screen = ada.WaitFor(s => s.Contains(Row + "0/m_aAttrValue  \"200\"\n") && s.Contains(RoleWindow + "/m_uiWeightCountLabel  \"0/200\"\n"), "the attributes");
            // Its more button opens the property details, every group of property_show_clt (on the high root, over the role
            // window's model); their close closes them.
            const string Details = "UI Root 2dUI High/2dUI High Camera/ui_roleattribut_detailswindow(Clone)";
            const string Detail = Details + "/m_uiTableAttr/attributdetails_listmodel_1(Clone)/m_trsAttrGroup/attributdetails_attributemodel(Clone)/m_arrAttrContent";
            ada.Click(Players.Ui + "ui_role_attributwindow(Clone)/m_uiBtnMoreProperty");
            string details = ada.WaitFor(Detail + "0/m_aAttrValue  \"200\"\n");
            ada.Click(Details + "/m_uiBtnClose");
            ada.WaitFor(s => !s.Contains(Details + "\n"), "the details closed");

            // gameconfig's property_show_clt: attack and hit points, then what the role can carry (RoleInfo.nWeight).
            Assert.Contains(Row + "0/m_aAttrName  \"Attack\"\n" + Row + "0/m_aAttrValue  \"" + (60 + Players.SwordsAddedAttack(m_players.Role("ada"))) + "\"\n", screen);
            Assert.Contains(Row + "1/m_aAttrName  \"Max HP\"\n" + Row + "1/m_aAttrValue  \"250\"\n", screen);
            Assert.Contains(Row + "0/m_aAttrName  \"Carry weight\"\n" + Row + "0/m_aAttrValue  \"200\"\n", screen);
            // (The role's attack and hit points grow as the server sends what it has grown: the names, and what it carries.)
            Assert.Contains(Detail + "0/m_aAttrName  \"Attack\"\n", details);
            Assert.Contains(Detail + "1/m_aAttrName  \"Max HP\"\n", details);
            Assert.Contains(Detail + "0/m_aAttrName  \"Carry weight\"\n" + Detail + "0/m_aAttrValue  \"200\"\n", details);
        }

        [Fact]
        public void ThePropertyPagesPeakButtonPlacesThePeakLevelsPointsAndResetsThem()
        {
            const string Peak = Players.Ui + "ui_topgradewindow(Clone)/";
            const string Row = Players.Ui + "ui_role_attributwindow(Clone)/m_uiTableAttr/roleattribut_attribute_model(Clone)/m_trsAttrGroup/role_attribute_model(Clone)/m_arrAttrContent";
            const string Points = "UI Root 2dUI High/2dUI High Camera/ui_dianfeng_addwindow(Clone)/";
            const string Right = Points + "m_uiRightPropertyPoint/dianfeng_addmodel(Clone)";
            PlayerRun pam = m_players.InWorld("pam");
            RoleState role = m_players.Role("pam");
            // At the seal (60) the peak window opens; closed, it opens again as the peak opens (the console's "open peak"), and
            // the role opens its peak levels; then levels 60 to 100 and a peak level's 100000 (the 1000 kept at the seal counted).
            m_players.Server.SessionOf("pam").AddExp(1771000);
            pam.Click(Peak + "OnClickClose");
            pam.WaitFor(screen => !screen.Contains(Peak), "the peak window closed");
            m_players.Server.Open("peak");
            pam.Click(Peak + "openBtn");
            pam.WaitFor(screen => role.PeakOpened, "the peak levels open");
            pam.Click(Peak + "OnClickClose");
            m_players.Server.SessionOf("pam").AddExp(3279000);
            pam.WaitFor(Players.MainWindow + "  \"1\"\n");
            int attack = role.FightProps().Find(p => p.propId == RoleState.PropAttack).propVal;
            int hp = role.FightProps().Find(p => p.propId == RoleState.PropMaxHp).propVal;

            // The page's peak button: peak level 1's two points (playerpeaklevel), one held into each property, confirmed (1505).
            pam.Click(Main + "/OnClickBag");
            pam.Click(Players.Ui + "ui_role_attributwindow(Clone)/m_uiBtnPeakAddPoint");
            string window = pam.WaitFor(Points + "m_uiResiduePoint  \"2\"\n");
            pam.Type("hold " + Right + "#1/m_uiBtnAdd 1\n");
            pam.WaitFor(Points + "m_uiResiduePoint  \"1\"\n");
            pam.Type("hold " + Right + "#2/m_uiBtnAdd 1\n");
            pam.WaitFor(Points + "m_uiResiduePoint  \"0\"\n");
            pam.Click(Points + "m_uiConfirm");
            // The result (1506) hides the points' preview once its effects played.
            Func<string, bool> confirmed = screen => !screen.Contains(Points + "m_uiAddPointPreview\n");
            string placed = pam.WaitFor(screen => confirmed(screen) && screen.Contains(Row + "0/m_aAttrValue  \"" + (attack + 1) + "\"\n"), "the points placed");
            // None left: the confirm sends nothing.
            pam.ClickUntil(Points + "m_uiConfirm", Notice + "  \"No points added.\"\n");
            Assert.Equal(1, role.PeakPoints[RoleState.PropAttack]);
            Assert.Equal(1, role.PeakPoints[RoleState.PropMaxHp]);

            // The first reset is free (1507): the points come back and the page's values fall.
            pam.Click(Points + "m_uiResetAddPoint");
            pam.Click("UI Root 2dUI High/2dUI High Camera/ui_commontooltipwindow(Clone)/m_objRightBtn");
            string reset = pam.WaitFor(Points + "m_uiResiduePoint  \"2\"\n");
            // The recommended points (gameconfig's recommend_peatpoint) placed again; the second reset takes a stone a point.
            int stones = role.Count(RoleState.StrengthenStone);
            pam.Click(Points + "m_uiRecommendAddPoint");
            pam.Click(Points + "m_uiConfirm");
            pam.WaitFor(screen => confirmed(screen) && screen.Contains(Row + "0/m_aAttrValue  \"" + (attack + 1) + "\"\n"), "the points placed");
            pam.Click(Points + "m_uiResetAddPoint");
            pam.Click("UI Root 2dUI High/2dUI High Camera/ui_commontooltipitemwindow(Clone)/RightBtnClick");
            pam.WaitFor(Points + "m_uiResiduePoint  \"2\"\n");

            Assert.Contains(Right + "/m_uiPropertyName  \"Attack\"\n" + Right + "/m_uiPropertyResidueValue  \"0\"\n", window);
            Assert.Contains(Right + "/m_uiPropertyName  \"Max HP\"\n" + Right + "/m_uiPropertyResidueValue  \"0\"\n", window);
            Assert.Contains(Row + "1/m_aAttrValue  \"" + (hp + 1) + "\"\n", placed);
            Assert.Contains(Row + "0/m_aAttrValue  \"" + attack + "\"\n", reset);
            Assert.Equal(stones - 2, role.Count(RoleState.StrengthenStone));
            Assert.Empty(role.PeakPoints);
        }

        [Fact]
        public void ForgeFrameStrengthensTheWornSwordWithTheBagsStones()
        {
            PlayerRun fred = m_players.InWorld("fred");

            string forge = Players.OpenFunction(fred, 79000045, Forge + "/equipCellLevel  \"Level 0\"\n");
            fred.Click(Forge + "/OnClickStrengthen");
            // Level 1 took two stones; level 2 wants four.
            string strengthened = fred.WaitFor(Forge + "/equipCellLevel  \"Level 1\"\n");

            Assert.Contains(Forge + "/consumeItemsTable/equipmentstrengthenmaterial_model(Clone)/itemNum  \"5/2\"\n", forge);
            Assert.Contains(Forge + "/consumeItemsTable/equipmentstrengthenmaterial_model(Clone)/itemNum  \"3/4 (not enough)\"\n", strengthened);
            RoleState role = m_players.Role("fred");
            Assert.Equal(1, role.StrengthenLevels[0]);
            Assert.Equal(3, role.Items[RoleState.StrengthenStone]);
        }

        [Fact]
        public void RefineTabRaisesTheSwordsAddedPropertyForStonesAndSilverAndWithTooFewShowsTheStonesTips()
        {
            const string Refine = Players.Ui + "ui_equipment_refiningwindow(Clone)";
            const string Stones = Refine + "/consumeTable/equipment_refiningwindow_itemmodel(Clone)/itemNum  ";
            PlayerRun rosa = m_players.InWorld("rosa");

            Players.OpenFunction(rosa, 79000045, Forge + "/equipCellLevel  \"Level 0\"\n");
            rosa.Click(Players.Ui + "ui_commonbigbgwindow(Clone)/m_uiTableBtnGroup/commonbigbgwindow_togglemodel(Clone)#4/m_uiToggle");
            // The worn sword's added attack (rolled 5-15), 2 more at the next level (its roll 5-15 over the five levels of its colour).
            int added = Players.SwordsAddedAttack(m_players.Role("rosa"));
            string refine = rosa.WaitFor(Refine + "/afterPropItem/progressLabel0  \"" + (added + 2) + "\"\n");
            rosa.Click(Refine + "/OnClickRefining");
            // Refined (the warning first: it binds the sword): three strengthening stones and 100 silver taken.
            rosa.Click(Players.Ui + "ui_equipment_inquirywindow(Clone)/SureBtn");
            rosa.WaitFor(screen => screen.Contains(Refine + "/beforePropItem/progressLabel0  \"" + (added + 2) + "\"\n") && screen.Contains(Stones + "\"2/3 (not enough)\"\n"), "refined");
            rosa.Click(Refine + "/OnClickRefining");
            // Two stones left: the stone's tips instead of a request.
            rosa.WaitFor(Players.Ui + "ui_commonitemtipswindow(Clone)/m_aUiItemHeadInfo/m_uiLabelName  \"[c][ededed]Strengthening stone[-][/c]\"\n");

            Assert.Contains(Refine + "/equipName  \"Iron sword\"\n", refine);
            Assert.Contains(Refine + "/beforePropItem/progressLabel0  \"" + added + "\"\n", refine);
            Assert.Contains(Stones + "\"5/3\"\n", refine);
            RoleState role = m_players.Role("rosa");
            Assert.Equal(2, role.Items[RoleState.StrengthenStone]);
            Assert.Equal(4900, role.Coin(2));
            Assert.Equal(1, role.Equips.Find(e => e.itemModelId == RoleState.IronSword).propInfo.Find(p => p.propType == 3).refiningTimes);
        }

        [Fact]
        public void WornSwordsTipsRefineFromTheirMoreListOpensTheRefineWindowOnTheSword()
        {
            const string Cell = Tips + "/New Game Object/New Game Object/New Game Object/m_objCellPrefab(Clone)";
            const string Refine = "UI Root 2dUI High/2dUI High Camera/ui_equipment_refiningwindow(Clone)";
            PlayerRun rena = m_players.InWorld("rena");

            OpenRoleAndBag(rena);
            rena.Click(RoleWindow + "/Equip1");
            rena.WaitFor(Tips + "/m_aUiItemHeadInfo/m_uiLabelName  \"[c][ededed]Iron sword[-][/c]\"\n");
            // Past Take off, the worn equipment's buttons are in the "more" list: Strengthen, then Refine (EUIForType_Infinery).
            rena.Click(Tips + "/m_MorePopUpList");
            rena.WaitFor(Cell + "/m_uiLabel  \"Refine\"\n");
            rena.Click(Cell + "#2");
            string refine = rena.WaitFor(Refine + "/equipName  \"Iron sword\"\n");

            Assert.Contains(Refine + "/afterPropItem/progressLabel0  \"" + (Players.SwordsAddedAttack(m_players.Role("rena")) + 2) + "\"\n", refine);
        }

        [Fact]
        public void RoleWindowsDoubleExperienceButtonOpensTheDoubleExperienceWindow()
        {
            PlayerRun dex = m_players.InWorld("dex");

            OpenRoleAndBag(dex);
            // E_UIForType.UiDoubleExpWindow: the window of UI_DoubleExp, with the day's most (three cards of 100).
            dex.Click(Bag + "/m_traRoleParamPoint/roleinfo_roleinfomodel(Clone)/m_BtnDoubleExp");
            dex.WaitFor("/ui_doubleexpwindow(Clone)/m_DoubleExpValue  \"0/300\"\n");
        }

        [Fact]
        public void JewelTabSetsTheBagsRubyInTheWeaponsFirstHoleAndTheHolesAboveTheRolesLevelStayLocked()
        {
            const string Jewels = Players.Ui + "ui_jewel_systemwindow_new(Clone)";
            const string Ruby = Jewels + "/m_RightJewelTable/jewelsystemwindow_rightmodel(Clone)";
            const string Combine = Players.Ui + "ui_jewel_combinewindow(Clone)/";
            PlayerRun jade = m_players.InWorld("jade");

            // A ruby combined of two stones (the jewel combining window) is the bag's jewel.
            Players.OpenFunction(jade, 79002802, Combine + "m_MateriallNum  \"5/2\"\n");
            jade.Click(Combine + "m_CombineBtn");
            jade.WaitFor(Combine + "m_MateriallNum  \"3/2\"\n");
            jade.Click(Combine + "CloseDesigner");
            Players.OpenFunction(jade, 79000045, Forge + "/equipCellLevel  \"Level 0\"\n");
            jade.Click(Players.Ui + "ui_commonbigbgwindow(Clone)/m_uiTableBtnGroup/commonbigbgwindow_togglemodel(Clone)#5/m_uiToggle");
            // The weapon's slot (jewel_config 19020001) with its first hole chosen: the bag's ruby fits it.
            string jewels = jade.WaitFor(Ruby + "/m_JewelName  \"[c][24ff71]Ruby[-][/c]\"\n");
            jade.Click(Ruby + "/m_InlayBtn");
            // Set: the hole shows the ruby's attack, the bag has no jewel left for the next hole.
            string set = jade.WaitFor(screen => screen.Contains(Jewels + "/Hole1/m_PropertyValue  \"Attack+10\"\n") && screen.Contains(Jewels + "/m_RightGetJewel\n") && !screen.Contains(Ruby + "\n"), "the ruby set");

            Assert.Contains(Jewels + "/Part19020001/m_PartName  \"Weapon\"\n", jewels);
            Assert.Contains(Ruby + "/m_JewelProperty  \"Attack+10\"\n", jewels);
            // The fourth and fifth holes open at level 10.
            Assert.Contains(Jewels + "/Hole4/m_ShowLevelInfo  \"Opens at level 10\"\n", set);
            RoleState role = m_players.Role("jade");
            Assert.Equal(56028001, role.Jewels[19020001][0]);
            Assert.Equal(0, role.Count(56028001));
        }

        [Fact]
        public void WithEveryHoleSetASecondClickOnAHoleRaisesItsJewelWithTheBagsTwoMore()
        {
            const string Jewels = Players.Ui + "ui_jewel_systemwindow_new(Clone)";
            PlayerRun ray = m_players.InWorld("ray");
            // At level 10 every hole of the weapon's slot (the one slot with holes) holds a ruby, as five set from the bag
            // leave it, and the bag two more. The holes are set before the level: its rise asks for the slots (717), and the
            // jewel page shows the answer (710) that came before it opened, which a later one does not redraw.
            m_players.Role("ray").Jewels[19020001] = new[] { 56028001, 56028001, 56028001, 56028001, 56028001 };
            m_players.Server.SessionOf("ray").AddExp(45000);
            m_players.Server.SessionOf("ray").GiveItem(56028001, 2);
            Players.OpenFunction(ray, 79000045, Forge + "/equipCellLevel  \"Level 0\"\n");
            ray.Click(Players.Ui + "ui_commonbigbgwindow(Clone)/m_uiTableBtnGroup/commonbigbgwindow_togglemodel(Clone)#5/m_uiToggle");
            ray.WaitFor(Jewels + "/Hole5/m_PropertyValue  \"Attack+10\"\n");
            // The first hole chosen and clicked again: the ask, whose confirm raises its ruby (2693 -> 121, 712).
            ray.Click(Jewels + "/Hole2");
            ray.Click(Jewels + "/Hole1");
            ray.Click(Jewels + "/Hole1");
            ray.Click("ui_commontooltipwindow(Clone)/m_objRightBtn");
            ray.WaitFor(Jewels + "/Hole1/m_PropertyValue  \"Attack+25\"\n");

            Assert.Equal(56028002, m_players.Role("ray").Jewels[19020001][0]);
            Assert.Equal(0, m_players.Role("ray").Count(56028001));
        }

        [Fact]
        public void ASlotWithAJewelInEachHoleFusesADragonDevourWhichDevoursTheBagsJewelsAndNoneChosenGivesTheNotice()
        {
            const string Jewels = Players.Ui + "ui_jewel_systemwindow_new(Clone)";
            const string Ruby = Jewels + "/m_RightJewelTable/jewelsystemwindow_rightmodel(Clone)";
            const string Devour = Jewels + "/DragonDevourPanel";
            const int RubyItem = 56028001;
            PlayerRun drake = m_players.InWorld("drake");
            RoleState role = m_players.Role("drake");
            // Level 10 opens the weapon slot's last two holes (jewel_config hole_openlv); seven rubies.
            m_players.Server.SessionOf("drake").AddExp(45000);
            drake.WaitFor(Players.MainWindow + "  \"10\"\n");
            m_players.Server.SessionOf("drake").GiveItem(RubyItem, 7);
            Players.OpenFunction(drake, 79000045, Forge + "/equipCellLevel  \"Level 0\"\n");
            drake.Click(Players.Ui + "ui_commonbigbgwindow(Clone)/m_uiTableBtnGroup/commonbigbgwindow_togglemodel(Clone)#5/m_uiToggle");
            for (int hole = 1; hole <= 5; hole++)
            {
                // The hole chosen (pressed until it shows chosen: the last setting's answer may redraw the holes), then set.
                drake.ClickUntil(Jewels + "/Hole" + hole, Jewels + "/Hole" + hole + "/m_SelectObj\n");
                drake.Click(Ruby + "/m_InlayBtn");
                drake.WaitFor(Jewels + "/Hole" + hole + "/m_PropertyValue  \"Attack+10\"\n");
            }
            // Each hole holding a jewel, the dragon devour is fused (2015 -> 2016) after the code's ask.
            drake.ClickUntil(Jewels + "/m_objDevourBtn", "ui_commontooltipwindow(Clone)/m_UILabelMsgContent  \"Fuse the slot's jewels into a dragon devour?\"\n");
            drake.Click(Players.Ui + "ui_commontooltipwindow(Clone)/m_objRightBtn");
            string fused = drake.WaitFor(Devour + "/m_uiLabelExp  \"0/10\"\n");
            drake.ClickUntil(Devour + "/m_objDevourJewel", "/m_ulableTxt  \"Choose the jewels to devour first.\"\n");
            // The bag's two rubies chosen (each jewel's d_exp 5 times the count held) fill its first level (dragon_up).
            drake.Click(Devour + "/m_listControl/jewel_systemwindow_fuse_model(Clone)/objClick");
            drake.Click(Devour + "/m_objDevourJewel");
            string devoured = drake.WaitFor(Devour + "/m_uiLabelLv  \"2\"\n");

            Assert.Contains(Devour + "/m_uiLabelLv  \"1\"\n", fused);
            Assert.Contains(Devour + "/m_listControl/jewel_systemwindow_fuse_model(Clone)/itemNum  \"2\"\n", fused);
            Assert.Contains(Devour + "/m_objNone\n", devoured);
            Assert.Equal(new[] { 2, 0 }, role.JewelDragons[19020001]);
            Assert.Equal(0, role.Count(RubyItem));
        }

        [Fact]
        public void SkillFrameListsTheCareersSkillAndAnUpgradeRaisesItsLevelUpToWhatTheRolesLevelAllows()
        {
            const string Level = Skills + "/m_uiJobSkillTable/ui_skillwindow_jobskillmodel(Clone)/m_uiLabelLevelOrCondition  ";
            PlayerRun sam = m_players.InWorld("sam");

            string skills = Players.OpenFunction(sam, 79000040, Skills + "/m_uiLabelName  \"Tomb Breaker\"\n");
            // The skill set in use, the role's first (2734), by the name its view reads it with.
            sam.WaitFor(Skills + "/m_labSkillPlan  \"Skill set in use: Plan one\"\n");
            sam.Click(Skills + "/m_objUpgrade");
            string upgraded = sam.WaitFor(screen => screen.Contains(Level + "\"Level 2\"\n") && screen.Contains(Silver + "  \"4500\"\n"), "level 2 for 500 silver");
            sam.Click(Skills + "/m_objUpgrade");
            // Level 3 wants role level 10: the code's notice, and nothing is sent.
            sam.WaitFor("/m_ulableTxt  \"Your level is too low to upgrade this skill.\"\n");

            // The career's skill (rolebase professional_skill_ids) at level 1, on the skill bar's first slot too.
            Assert.Contains(Level + "\"Level 1\"\n", skills);
            Assert.Contains(Skills + "/m_uiLabelCoinNeed  \"500\"\n", skills);
            // Its cast cost (310's costinfo of the skill's consumetype 0 and consumevalue), which the view reads as E_CastCostType.MP.
            Assert.Contains(Skills + "/m_uiLabelCastCost  \"Costs 20 MP\"\n", skills);
            Assert.Contains(Silver + "  \"5000\"\n", skills);
            Assert.Contains(SkillBar + "/Skill1/aBtn\n", skills);
            Assert.DoesNotContain(SkillBar + "/Skill2/aBtn\n", skills);
            Assert.Contains(Skills + "/m_uiLabelNextNeed  \"Next level: [c][fe4366]role level 10[-][/c]\"\n", upgraded);
            RoleState role = m_players.Role("sam");
            Assert.Equal(2, role.Skills[11001]);
            Assert.Equal(4500, role.Coin(2));
        }

        [Fact]
        public void TheSkillSetPanelPutsTheSecondPlanInUseFromLevel30()
        {
            const string Set = Skills + "/m_uiSetSkillSetOBJ/ui_skillwindow_setskillset(Clone)";
            PlayerRun plan = m_players.InWorld("plan");
            Players.OpenFunction(plan, 79000040, Skills + "/m_uiLabelName  \"Tomb Breaker\"\n");
            plan.Click(Skills + "/m_uiConfigureButton");
            // Below gameconfig's second_skill the code's notice, and the first plan stays.
            plan.Click(Set + "/m_TogSkillPlanTwo");
            plan.WaitFor(Players.Notice + "  \"Skill plans can be switched from level 30.\"\n");
            // What levels 1 to 29 need (playerlevel: 1000 a level more each).
            m_players.Server.SessionOf("plan").AddExp(435000);
            plan.WaitFor("/ui_levelupwindow(Clone)\n");
            plan.WaitFor(shown => !shown.Contains("/ui_levelupwindow(Clone)\n"), "the level-up window closed");
            // The second plan with its places (2730 -> 2731) is in use: the panel closes.
            plan.Click(Set + "/m_TogSkillPlanTwo");
            plan.Click(Set + "/m_Finish");
            string used = plan.WaitFor(Skills + "/m_labSkillPlan  \"Skill set in use: Plan two\"\n");

            Assert.DoesNotContain(Set + "\n", used);
            RoleState role = m_players.Role("plan");
            Assert.Equal(2, role.SkillPlan);
            // The career's skill in the skill bar's first place.
            message.SkillPositionInfo place = Assert.Single(role.PlanPlaces[2]);
            Assert.Equal(11001, place.skillId);
            Assert.Equal(10001, place.position);
        }

        [Fact]
        public void ThePlansMessageBeforeTheSkillsOrAfterNoPlacesStillKeepsTheOtherPlans()
        {
            var plans = new message.SRoleSkillPlanMsg2734 { skillPlanId = 1, hexagramsPlanId = 1 };
            plans.skillIds.Add(11001);
            plans.skillHexagramsInfo.Add(new message.SkillHexagramsInfo { skillId = 11001, hexagramsId = 5 });
            var info = new RENLABEX.Game.RoleMoreSkillPlanMainInfo();
            info.SetAllSkillInfo(plans);
            Assert.Null(info.GetSkillInfo(RENLABEX.Ui.E_CheckSkillPlan.E_CheckPlan_One));
            Assert.Equal(11001, info.GetSkillInfo(RENLABEX.Ui.E_CheckSkillPlan.E_CheckPlan_Two)[0].skillId);
            Assert.Equal(5, info.GetSkillJewelInfo(RENLABEX.Ui.E_CheckSkillPlan.E_CheckPlan_Two)[0].hexagramsId);
            info.SetTempSkillInfo(null, null);
            info.SetAllSkillInfo(plans);
            Assert.Equal(10001, info.GetSkillInfo(RENLABEX.Ui.E_CheckSkillPlan.E_CheckPlan_Two)[0].position);
        }

        [Fact]
        public void AnEmblemOfTheBagIsSetInTheSkillsOpenSlotAndRaisedForItsEssence()
        {
            const string Emblems = Players.Ui + "ui_detailheraldrywindow(Clone)";
            const string Slot = Skills + "/m_ltArmSlots0/m_levelLabel  ";
            PlayerRun arm = m_players.InWorld("arm");
            // The emblem's item into the emblem bag (1803), before the window that lists it.
            Assert.True(m_players.Server.SessionOf("arm").Give(50970001, 1));

            Players.OpenFunction(arm, 79000040, Skills + "/m_uiLabelName  \"Tomb Breaker\"\n");
            arm.Click(Skills + "/m_uiWenzhangUp");
            arm.Click(Skills + "/m_uiArmChangeBtn");
            string listed = arm.WaitFor(Emblems + "/Down/mMedalName  \"Emblem of Thunder\"\n");
            arm.Click(Emblems + "/mPutonBtn");
            // Set (1790 -> 1791): the window closes on the emblem bag's change.
            string set = arm.WaitFor(screen => screen.Contains(Slot + "\"LV.1\"\n") && !screen.Contains(Emblems + "\n"), "the emblem set");
            // No essence for its next level: the code's notice, and nothing is sent.
            arm.Click(Skills + "/m_uiArmUpgradeBtn");
            arm.WaitFor("/m_ulableTxt  \"Not enough emblem essence.\"\n");
            m_players.Server.SessionOf("arm").AddCoin(29, 10);
            arm.WaitFor(Skills + "/m_uiLabelArmCoinNeed  \"10/10\"\n");
            arm.Click(Skills + "/m_uiArmUpgradeBtn");
            string raised = arm.WaitFor(Slot + "\"LV.2\"\n");

            // The career skill's two slots (z_skillmodel skillArms): the second opens at level 10.
            Assert.Contains(Skills + "/m_ltArmSlots1/m_lockLabel  \"Opens at level 10\"\n", listed);
            Assert.Contains(Emblems + "/Down/mPropertyTable/detailheraldrywindow_propertymodel(Clone)/mPropertyNum  \"+10\"\n", listed);
            Assert.Contains(Skills + "/m_uiCoatOfArmsAttributesLabel  \"Attack +10, next level +20\"\n", set);
            Assert.Contains(Skills + "/m_uiCoatOfArmsAttributesLabel  \"Attack +20, the last level\"\n", raised);
            Assert.Contains(Skills + "/m_uiLabelArmCoinNeed  \"[c][fe4366]0[-][/c]/20\"\n", raised);
            RoleState role = m_players.Role("arm");
            Assert.Equal(50970002, role.ArmSlots[11001][1100101]);
            Assert.Empty(role.ArmBag);
            Assert.Equal(0, role.Coin(29));
        }

        [Fact]
        public void TheFuseWindowsStarTrayIsLitForItsSilverAndALitOneGivesTheNotice()
        {
            const string Fuse = Players.Ui + "ui_skillwindow_rune(Clone)";
            const string Pay = Players.Ui + "ui_skillwindowruneitemwindow(Clone)";
            PlayerRun sta = m_players.InWorld("sta");

            Players.OpenFunction(sta, 79000040, Skills + "/m_uiLabelName  \"Tomb Breaker\"\n");
            sta.Click(Skills + "/m_uiArmFuseBtn");
            sta.Click(Fuse + "/m_ltStarTrays0");
            string pay = sta.WaitFor(Pay + "/m_uiDetailLable  \"Light the Star of Dawn.\"\n");
            sta.Click(Pay + "/m_uiLightUpSelectBtn");
            // Lit (1796 -> 189, 1797): the tray shows it once the code's refresh comes.
            string lit = sta.WaitFor(screen => screen.Contains(Fuse + "/m_ltStarTrays0/m_lightUpObj\n") && screen.Contains(Silver + "  \"4000\"\n"), "the first tray lit");
            // The window's backdrop closes it; another tray opens it on that tray, with what the two unlit ones cost.
            sta.Click(Pay + "/ui_commonblackbgwindow(Clone)");
            sta.Click(Fuse + "/m_ltStarTrays1");
            string noon = sta.WaitFor(Pay + "/m_uiDetailLable  \"Light the Star of Noon.\"\n");
            sta.Click(Pay + "/ui_commonblackbgwindow(Clone)");
            // The lit tray chosen again: the code's notice, and nothing is sent.
            sta.Click(Fuse + "/m_ltStarTrays0");
            sta.Click(Pay + "/m_uiLightUpSelectBtn");
            sta.WaitFor("/m_ulableTxt  \"This star is already lit.\"\n");
            // The rest lit at once, the fuse builds skill_gad_build's emblem of the three (1794 -> 1795): the success window
            // shows it and the trays go out.
            const string Success = Players.Ui + "ui_skillwindow_runetips(Clone)";
            sta.Click(Pay + "/m_uiLightUpAllBtn");
            sta.Click(Players.Ui + "ui_commontooltipwindow(Clone)/m_objRightBtn");
            // Every tray left lit (1797's type TEN_NORMAL) closes the pay window itself.
            sta.WaitFor(screen => screen.Contains(Fuse + "/m_ltStarTrays2/m_lightUpObj\n") && !screen.Contains(Pay + "\n"), "the rest lit, the pay window closed");
            sta.Click(Fuse + "/m_uiFuseBtn");
            string fused = sta.WaitFor(Success + "/m_uiArmType  \"Emblem of Thunder\"\n");
            sta.Click(Success + "/m_uiMakeSureBtn");
            // The green emblems listed (the second quality's toggle), decomposed for their essence (1800 -> 189, 1801).
            sta.Click(Fuse + "/m_ltQualityToggles1");
            sta.WaitFor(Fuse + "/m_uiArmTable/itemmodel(Clone)/itemStageNum  \"Lv.1\"\n");
            sta.Click(Fuse + "/m_uiDecomposeBtn");
            sta.WaitFor(screen => !screen.Contains(Fuse + "/m_uiArmTable/itemmodel(Clone)\n") && m_players.Role("sta").Coin(29) == 5, "the emblem decomposed");
            // A tray lit again is exchanged for its essence (1798 -> 189, 1799: skill_gad_astrolabe item_refund_essence).
            sta.Click(Fuse + "/m_ltStarTrays0");
            sta.Click(Pay + "/m_uiLightUpSelectBtn");
            sta.WaitFor(Fuse + "/m_ltStarTrays0/m_lightUpObj\n");
            sta.Click(Pay + "/ui_commonblackbgwindow(Clone)");
            sta.Click(Fuse + "/m_uiExchangeBtn");
            sta.WaitFor(screen => m_players.Role("sta").Coin(29) == 6 && m_players.Role("sta").StarTrays.Count == 0, "the lit tray exchanged");
            // The fuse window has no close button: its backdrop closes it, and the skill window stays.
            sta.Click(Fuse + "/ui_commonblackbgwindow(Clone)");
            sta.WaitFor(screen => !screen.Contains(Fuse + "\n") && screen.Contains(Skills + "\n"), "the fuse window closed");

            // A tray a skill_gad_astrolabe row (three), 1000 silver each: one, or the three left.
            Assert.Contains(Pay + "/m_uiCostLabelL  \"1000\"\n", pay);
            Assert.Contains(Pay + "/m_uiCostLabelR  \"3000\"\n", pay);
            Assert.Contains(Pay + "/m_uiCostLabelR  \"2000\"\n", noon);
            Assert.DoesNotContain(Fuse + "/m_ltStarTrays0/m_lightUpObj\n", pay);
            Assert.DoesNotContain(Fuse + "/m_ltStarTrays1/m_lightUpObj\n", lit);
            Assert.Contains(Success + "/m_uiArmLevel  \"Lv.1\"\n", fused);
            Assert.DoesNotContain("/m_lightUpObj\n", fused);
            RoleState role = m_players.Role("sta");
            Assert.Empty(role.StarTrays);
            Assert.Empty(role.ArmBag);
            Assert.Equal(1000, role.Coin(2));
        }

        [Fact]
        public void TradesTabListsTheRolesTradeWhichALevelUpRaisesToItsGradesCapAndAnUpgradeToItsNextGrade()
        {
            const string Trades = Players.Ui + "ui_secondjob_secondjobmainwindow(Clone)";
            PlayerRun tia = m_players.InWorld("tia");

            Players.OpenFunction(tia, 79000040, Skills + "/m_uiLabelName  \"Tomb Breaker\"\n");
            string trades = tia.ClickUntil(Players.Ui + "ui_commonbigbgwindow(Clone)/m_uiTableBtnGroup/commonbigbgwindow_togglemodel(Clone)#3/m_uiToggle",
                Trades + "/m_JobName  \"Smithing\"\n");
            // No trade experience (coin type 9) for the level-up's cost: the code's notice, and nothing is sent.
            tia.Click(Trades + "/OnLevelUpOnTime");
            tia.WaitFor("/m_ulableTxt  \"Not enough materials.\"\n");
            m_players.Server.SessionOf("tia").AddCoin(9, 10);
            // The level-up's cost shows the experience the role holds (coin 9), then the level-up takes it.
            tia.WaitFor(Trades + "/m_UpGradeUI/m_UpLevelObj/m_UpGradeMoney0/m_MoneyNum  \"10/10\"\n");
            tia.Click(Trades + "/OnLevelUpOnTime");
            string capped = tia.WaitFor(Trades + "/m_JobLevel  \"Level cap 2\"\n");
            tia.Click(Trades + "/OnUpgradeBtn");
            string raised = tia.WaitFor(screen => screen.Contains(Trades + "/m_JobOrder  \"Grade 2\"\n") && screen.Contains(Trades + "/m_JobLevel  \"Level 2\"\n"), "grade 2");

            Assert.Contains(Trades + "/m_JobListTable/secondjobmainwindow_secondjoblistmodel(Clone)/m_JobName  \"Smithing\"\n", trades);
            // The list's row reads the same state (ESecondJobState EUpgrade 1, a level to raise).
            Assert.Contains(Trades + "/m_JobListTable/secondjobmainwindow_secondjoblistmodel(Clone)/m_JobLevel  \"Level 1\"\n", trades);
            Assert.Contains(Trades + "/m_JobLevel  \"Level 1\"\n", trades);
            Assert.Contains(Trades + "/m_UpGradeUI/m_UpLevelObj/m_UpGradeMoney1/m_MoneyNum  \"5000/100\"\n", trades);
            // The top label by the trade's state: its level raised, then (at the grade's cap) its grade.
            Assert.Contains(Trades + "/m_JobUpTypeLabel  \"Raise the level\"\n", trades);
            Assert.Contains(Trades + "/m_JobUpTypeLabel  \"Raise the grade\"\n", capped);
            // Each state shows its own view: at the cap the upgrade's, then the level-up's with the costs the role holds.
            Assert.Contains(Trades + "/m_UpGradeUI/m_UpGradeObj/m_DegreeRaisingUI/m_ItemTable/secondjobmainwindow_degreerisingitemmodel(Clone)/m_ItemNum  \"5/3\"\n", capped);
            Assert.DoesNotContain("m_UpGradeMoney", capped);
            Assert.DoesNotContain("m_DegreeRaisingUI", trades);
            Assert.Contains(Trades + "/m_UpGradeUI/m_UpLevelObj/m_UpGradeMoney0/m_MoneyNum  \"0/10\"\n", raised);
            Assert.Contains(Trades + "/m_UpGradeUI/m_UpLevelObj/m_UpGradeMoney1/m_MoneyNum  \"4900/100\"\n", raised);
            RoleState role = m_players.Role("tia");
            Assert.Equal(2, role.Trades[1].upgrade);
            Assert.Equal(2, role.Trades[1].level);
            Assert.Equal(4900, role.Coin(2));
            Assert.Equal(0, role.Coin(9));
            Assert.Equal(2, role.Count(RoleState.StrengthenStone));
        }

        [Fact]
        public void HexagramsOpenAtLevelThirtyWhereARuneUnlockedForItsStonesIsPutInUseByItsPlan()
        {
            const string Runes = Players.Ui + "ui_skillruneswindow(Clone)";
            const string Cost = Runes + "/m_uiRunesDES/m_arrCostItems0/m_LabelNumber  ";
            PlayerRun hex = m_players.InWorld("hex");
            // What levels 1 to 29 need (playerlevel): the function row opens at level 30.
            m_players.Server.SessionOf("hex").AddExp(435000);
            hex.WaitFor(Main + "/m_aLabelLevel  \"30\"\n");

            // The career skill's first rune (z_skillmodel skillHexagrams, hexagramslv's level-0 row: level 30, three stones).
            string locked = Players.OpenFunction(hex, 79000043, Runes + "/m_uiName  \"Hexagram of Thunder\"\n");
            hex.Click(Runes + "/m_uiRunesDES/m_deblockingButton");
            hex.Click(Runes + "/m_activeButton");
            hex.Click(Runes + "/m_objUseJewel");
            string used = hex.WaitFor(Runes + "/m_uiActivationLabel  \"Effect: [A3A6B9FF]Tomb Breaker calls down thunder on the enemies it strikes.[-] (in use in plan one)\"\n");
            // The second rune with two stones left (its unlock button greyed: it takes no click).
            hex.Click(Runes + "/m_arrHexas1/m_objCollider");
            string second = hex.WaitFor(Cost + "\"[c][fe4366]2[-][/c]/3\"\n");

            Assert.Contains(Cost + "\"[c][42fd7a]5[-][/c]/3\"\n", locked);
            Assert.Contains(Runes + "/m_uiRunesDES/m_arrLevelupReq0  \"Next level: [c][42fd7a]role level 30[-][/c]\"\n", locked);
            Assert.Contains(Runes + "/m_arrHexas0/m_objActive\n", used);
            Assert.DoesNotContain(Runes + "/m_uiRunesDES\n", used);
            Assert.Contains(Runes + "/m_uiName  \"Hexagram of Wind\"\n", second);
            RoleState role = m_players.Role("hex");
            Assert.Equal(1, role.Hexagrams[11001][1101]);
            Assert.Equal(1101, role.RunePlans[1][11001]);
            Assert.Equal(2, role.Count(RoleState.StrengthenStone));
        }

        [Fact]
        public void HexagramsSecondRuneAsksHowOftenItsTaskWasHandedIn()
        {
            const string Runes = Players.Ui + "ui_skillruneswindow(Clone)";
            const string Talk = Players.Ui + "ui_taskdialogue_belowwindow(Clone)";
            PlayerRun hxt = m_players.InWorld("hxt");
            RoleState role = m_players.Role("hxt");
            m_players.Server.SessionOf("hxt").AddExp(435000);
            hxt.WaitFor(Main + "/m_aLabelLevel  \"30\"\n");
            hxt.Click(Players.Ui + "ui_newfunctionwindow(Clone)/OnClickClose");
            // The first task handed in at its NPC (as the task's job does it), and the next one taken there.
            hxt.Click(Players.Ui + "ui_mainleftlistwindow(Clone)/m_uiSmallTaskPanel/m_uiListControl/mainleftlistwindow_task_tasklistmodle(Clone)/m_objCollider");
            hxt.WaitFor(Talk + "/m_uiLabelContent  \"You made it. Welcome to the village.\"\n");
            hxt.Click(Talk + "/m_objCollider");
            hxt.WaitFor(Talk + "/m_uiConfirmInterface/ui_taskdetailwindow_copy(Clone)/m_uiLabelName  \"Report to the Village Elder\"\n");
            hxt.Click(Talk + "/m_uiConfirmInterface/ui_taskdetailwindow_copy(Clone)/m_objSure");
            hxt.WaitFor(Talk + "/m_uiLabelContent  \"I have an errand for you. Will you take it?\"\n");
            hxt.Click(Talk + "/m_objCollider");
            hxt.Click(Talk + "/m_objBtnDialogRoot/m_uiTbaleBtnDialog/taskoptionwindow_oplistmodel(Clone)/m_objRoot");
            hxt.WaitFor(screen => !screen.Contains(Talk) && role.Tasks[GameSession.FirstMainTask].state == 4, "the task handed in");

            // The second rune's level-0 row asks for the task once besides the level: its count comes from 428 -> 429.
            Players.OpenFunction(hxt, 79000043, Runes + "/m_uiName  \"Hexagram of Thunder\"\n");
            hxt.Click(Runes + "/m_arrHexas1/m_objCollider");
            hxt.WaitFor(Runes + "/m_uiRunesDES/m_arrLevelupReq1  \"Next level: hand in Report to the Village Elder [c][42fd7a](1 time)[-][/c]\"\n");
        }

        [Fact]
        public void BulkSaleSellsTheBagsEquipmentOfTheQualitiesTickedForTheirPrices()
        {
            const string Sale = "UI Root 2dUI High/2dUI High Camera/ui_backpack_quicksellwindow(Clone)";
            PlayerRun eli = m_players.InWorld("eli");

            OpenRoleAndBag(eli);
            eli.Click(Bag + "/OnClickBulkSale");
            // Green ticked as the window starts: the necklace's price; white ticked too: the robe's as well.
            eli.WaitFor(Sale + "/m_aMoneyLabel  \"10\"\n");
            eli.Click(Sale + "/E_Quality_White");
            eli.WaitFor(Sale + "/m_aMoneyLabel  \"20\"\n");
            eli.Click(Sale + "/m_uiEnterSell");
            eli.WaitFor(screen => screen.Contains(Bag + "/m_uiLabelNumberAndCount  \"[0/40]\"\n") && screen.Contains(Silver + "  \"5020\"\n"), "the robe and necklace sold");

            Assert.Single(m_players.Role("eli").Equips);
        }

        [Fact]
        public void MistakesGiveTheCodesNoticesAndChangeNothing()
        {
            PlayerRun mia = m_players.InWorld("mia");

            OpenRoleAndBag(mia);
            // A necklace of level 10 for a role of level 1.
            ClickItemButton(mia, Cell + "#2", "Jade necklace", Button + "#2");
            mia.WaitFor(Notice + "  \"Your level is too low to equip this.\"\n");
            mia.Click(Players.Ui + "ui_commonbigbgwindow(Clone)/CloseWindow");
            Players.OpenFunction(mia, 79000045, Forge + "/equipCellLevel  \"Level 0\"\n");
            mia.Click(Forge + "/OnClickStrengthen");
            mia.WaitFor(Forge + "/equipCellLevel  \"Level 1\"\n");
            mia.Click(Forge + "/OnClickStrengthen");
            // Too few stones for level 2: the stone's tips (where to get it) instead of the request.
            mia.WaitFor(Players.Ui + "ui_commonitemtipswindow(Clone)/m_aUiItemHeadInfo/m_uiLabelName  \"[c][ededed]Strengthening stone[-][/c]\"\n");

            RoleState role = m_players.Role("mia");
            Assert.Equal(0, role.Equips.Find(e => e.itemModelId == RoleState.JadeNecklace).postion);
            Assert.Equal(1, role.StrengthenLevels[0]);
            Assert.Equal(3, role.Items[RoleState.StrengthenStone]);
        }
    }
}
