using System;
using GameServer;
using Xunit;
using static Game.Tests.Players;

namespace Game.Tests
{
    // Role and bag, forging and skills from the world, as the player runs them (Players).
    public class RoleBagForgeSkillTests : IDisposable
    {
        const string Main = Players.Ui + "ui_mainwindow(Clone)";
        const string Bag = Players.Ui + "ui_backpack_mainwindow(Clone)";
        const string Cell = Bag + "/m_aListControl/backpackwindow_itemmodel(Clone)";
        const string RoleWindow = Players.Ui + "ui_roleinfowindow(Clone)";
        const string Silver = Players.Ui + "ui_commonbigbgwindow(Clone)/m_uiTableCurrency/commonbigbg_moneymodel(Clone)/m_uiCurrencyNum";
        const string Tips = "UI Root 2dUI High/2dUI High Camera/ui_comparewindow(Clone)/trsTips/ui_commonitemtipswindow(Clone)";
        const string Button = Tips + "/m_uiTableMidRightBtnGroup/itemtips_detail_buttonmodel(Clone)";
        const string Menu = Players.Ui + "ui_main_functiontablewindow(Clone)";
        const string Forge = Players.Ui + "ui_equipment_strengthenwindow(Clone)";
        const string Notice = "UI Root 2dUI High/2dUI High Camera/ui_commonnoticewindow(Clone)/m_trsFAreaParent/commonnoticewindow_barea_itemtips(Clone)/m_ulableTxt";
        const string Skills = Players.Ui + "ui_skillwindow_new(Clone)";
        const string SkillBar = Players.Ui + "ui_mainskillwindow(Clone)";

        readonly Players m_players = new Players();

        public void Dispose()
        {
            m_players.Dispose();
        }

        /// <summary>The role window and the bag; the first item of the bag's equipment tab and its second button.</summary>
        static string OpenRoleAndEquipFirst()
        {
            return Click(Main + "/OnClickHead", 100) + Click(Cell + "/OnSelected", 60) + Click(Button + "#2/m_uiClickToggle", 60);
        }

        [Fact]
        public void RoleWindowAndBagShowTheRolesItemsAndPutOnTakeOffAndUseChangeThem()
        {
            string[] screens = m_players.Play(Players.EnterAsNewRole("bob")
                + Click(Main + "/OnClickHead", 100) + "show\n"
                + Click(Cell + "/OnSelected", 60) + Click(Button + "#2/m_uiClickToggle", 60)
                + Click(RoleWindow + "/Equip2", 60) + "show\n"
                + Click(Button + "/m_uiClickToggle", 60) + "show\n"
                + Click(Bag + "/OnClickNormalItems", 30) + Click(Cell + "#2/OnSelected", 60) + Click(Button + "/m_uiClickToggle", 60)
                + "show\n");

            Assert.Equal(5, screens.Length);
            // The equipment tab holds the robe and the necklace; the silver the server keeps.
            Assert.Contains(Bag + "/m_uiLabelNumberAndCount  \"[2/40]\"\n", screens[1]);
            Assert.Contains(Silver + "  \"5000\"\n", screens[1]);
            // The robe put on leaves the bag; its slot in the role window shows it, to be taken off.
            Assert.Contains(Bag + "/m_uiLabelNumberAndCount  \"[1/40]\"\n", screens[2]);
            Assert.Contains(Tips + "/m_aUiItemHeadInfo/m_uiLabelName  \"[c][ededed]Cloth robe[-][/c]\"\n", screens[2]);
            Assert.Contains(Button + "/m_uiBtnName  \"Take off\"\n", screens[2]);
            Assert.Contains(Bag + "/m_uiLabelNumberAndCount  \"[2/40]\"\n", screens[3]);
            // A silver pouch used: one fewer, its silver added.
            Assert.Contains(Cell + "/uiLabelNumber  \"2\"\n", screens[4]);
            Assert.Contains(Silver + "  \"5100\"\n", screens[4]);
            RoleState role = m_players.Role("bob");
            Assert.Equal(2, role.Items[RoleState.SilverPouch]);
            Assert.Equal(5100, role.Coin(2));
            Assert.Equal(0, role.Equips.Find(e => e.itemModelId == RoleState.ClothRobe).postion);
        }

        [Fact]
        public void RoleFramesAttributePageShowsTheFightPropertiesTheServerSent()
        {
            const string Row = Players.Ui + "ui_role_attributwindow(Clone)/m_uiTableAttr/roleattribut_attribute_model(Clone)/m_trsAttrGroup/role_attribute_model(Clone)/m_arrAttrContent";
            string[] screens = m_players.Play(Players.EnterAsNewRole("bob") + Click(Main + "/OnClickBag", 100) + "show\n");

            Assert.Equal(2, screens.Length);
            // gameconfig's property_show_clt: attack and hit points, then what the role can carry (RoleInfo.nWeight).
            Assert.Contains(Row + "0/m_aAttrName  \"Attack\"\n" + Row + "0/m_aAttrValue  \"30\"\n", screens[1]);
            Assert.Contains(Row + "1/m_aAttrName  \"Max HP\"\n" + Row + "1/m_aAttrValue  \"100\"\n", screens[1]);
            Assert.Contains(Row + "0/m_aAttrName  \"Carry weight\"\n" + Row + "0/m_aAttrValue  \"200\"\n", screens[1]);
            Assert.Contains(RoleWindow + "/m_uiWeightCountLabel  \"0/200\"\n", screens[1]);
        }

        static string OpenForge()
        {
            return Click(Main + "/OnClickMenu", 30) + Click(Menu + "/Func79000045/m_uiBoxButton", 100);
        }

        [Fact]
        public void ForgeFrameStrengthensTheWornSwordWithTheBagsStones()
        {
            string[] screens = m_players.Play(Players.EnterAsNewRole("bob")
                + OpenForge() + "show\n"
                + Click(Forge + "/OnClickStrengthen", 60) + "show\n");

            Assert.Equal(3, screens.Length);
            Assert.Contains(Forge + "/equipCellLevel  \"Level 0\"\n", screens[1]);
            Assert.Contains(Forge + "/consumeItemsTable/equipmentstrengthenmaterial_model(Clone)/itemNum  \"5/2\"\n", screens[1]);
            // Level 1 took two stones; level 2 wants four.
            Assert.Contains(Forge + "/equipCellLevel  \"Level 1\"\n", screens[2]);
            Assert.Contains(Forge + "/consumeItemsTable/equipmentstrengthenmaterial_model(Clone)/itemNum  \"3/4 (not enough)\"\n", screens[2]);
            RoleState role = m_players.Role("bob");
            Assert.Equal(1, role.StrengthenLevels[0]);
            Assert.Equal(3, role.Items[RoleState.StrengthenStone]);
        }

        [Fact]
        public void RefineTabRaisesTheSwordsAddedPropertyForStonesAndSilverAndWithTooFewShowsTheStonesTips()
        {
            const string Refine = Players.Ui + "ui_equipment_refiningwindow(Clone)";
            string[] screens = m_players.Play(Players.EnterAsNewRole("bob")
                + OpenForge() + Click(Players.Ui + "ui_commonbigbgwindow(Clone)/m_uiTableBtnGroup/commonbigbgwindow_togglemodel(Clone)#2/m_uiToggle", 100) + "show\n"
                + Click(Refine + "/OnClickRefining", 30) + Click(Players.Ui + "ui_equipment_inquirywindow(Clone)/SureBtn", 60) + "show\n"
                + Click(Refine + "/OnClickRefining", 60) + "show\n");

            Assert.Equal(4, screens.Length);
            // The worn sword's added attack 10, 12 at the next level (its roll 5-15 over the five levels of its colour).
            Assert.Contains(Refine + "/equipName  \"Iron sword\"\n", screens[1]);
            Assert.Contains(Refine + "/beforePropItem/progressLabel0  \"10\"\n", screens[1]);
            Assert.Contains(Refine + "/afterPropItem/progressLabel0  \"12\"\n", screens[1]);
            Assert.Contains(Refine + "/consumeTable/equipment_refiningwindow_itemmodel(Clone)/itemNum  \"5/3\"\n", screens[1]);
            // Refined (the warning first: it binds the sword): three strengthening stones and 100 silver taken.
            Assert.Contains(Refine + "/beforePropItem/progressLabel0  \"12\"\n", screens[2]);
            Assert.Contains(Refine + "/consumeTable/equipment_refiningwindow_itemmodel(Clone)/itemNum  \"2/3 (not enough)\"\n", screens[2]);
            // Two stones left: the stone's tips instead of a request.
            Assert.Contains(Players.Ui + "ui_commonitemtipswindow(Clone)/m_aUiItemHeadInfo/m_uiLabelName  \"[c][ededed]Strengthening stone[-][/c]\"\n", screens[3]);
            RoleState role = m_players.Role("bob");
            Assert.Equal(2, role.Items[RoleState.StrengthenStone]);
            Assert.Equal(4900, role.Coin(2));
            Assert.Equal(1, role.Equips.Find(e => e.itemModelId == RoleState.IronSword).propInfo.Find(p => p.propType == 3).refiningTimes);
        }

        [Fact]
        public void SkillFrameListsTheCareersSkillAndAnUpgradeRaisesItsLevelUpToWhatTheRolesLevelAllows()
        {
            string[] screens = m_players.Play(Players.EnterAsNewRole("bob")
                + Click(Main + "/OnClickMenu", 30) + Click(Menu + "/Func79000040/m_uiBoxButton", 100) + "show\n"
                + Click(Skills + "/m_objUpgrade", 60) + "show\n"
                + Click(Skills + "/m_objUpgrade", 10) + "show\n");

            Assert.Equal(4, screens.Length);
            // The career's skill (rolebase professional_skill_ids) at level 1, on the skill bar's first slot too.
            Assert.Contains(Skills + "/m_uiLabelName  \"Tomb Breaker\"\n", screens[1]);
            Assert.Contains(Skills + "/m_uiJobSkillTable/ui_skillwindow_jobskillmodel(Clone)/m_uiLabelLevelOrCondition  \"Level 1\"\n", screens[1]);
            Assert.Contains(Skills + "/m_uiLabelCoinNeed  \"500\"\n", screens[1]);
            Assert.Contains(Silver + "  \"5000\"\n", screens[1]);
            Assert.Contains(SkillBar + "/Skill1/aBtn\n", screens[1]);
            Assert.DoesNotContain(SkillBar + "/Skill2/aBtn\n", screens[1]);
            // Level 2 for 500 silver; level 3 wants role level 10: the code's notice, and nothing is sent.
            Assert.Contains(Skills + "/m_uiJobSkillTable/ui_skillwindow_jobskillmodel(Clone)/m_uiLabelLevelOrCondition  \"Level 2\"\n", screens[2]);
            Assert.Contains(Silver + "  \"4500\"\n", screens[2]);
            Assert.Contains(Skills + "/m_uiLabelNextNeed  \"Next level: [c][fe4366]role level 10[-][/c]\"\n", screens[2]);
            Assert.Contains("/m_ulableTxt  \"Your level is too low to upgrade this skill.\"\n", screens[3]);
            RoleState role = m_players.Role("bob");
            Assert.Equal(2, role.Skills[11001]);
            Assert.Equal(4500, role.Coin(2));
        }

        [Fact]
        public void MistakesGiveTheCodesNoticesAndChangeNothing()
        {
            string[] screens = m_players.Play(Players.EnterAsNewRole("bob")
                + OpenRoleAndEquipFirst()
                + Click(Cell + "#2/OnSelected", 60) + Click(Button + "#2/m_uiClickToggle", 10) + "show\n"
                + Click(Players.Ui + "ui_commonbigbgwindow(Clone)/CloseWindow", 30)
                + OpenForge() + Click(Forge + "/OnClickStrengthen", 60) + Click(Forge + "/OnClickStrengthen", 60) + "show\n");

            Assert.Equal(3, screens.Length);
            // A necklace of level 10 for a role of level 1.
            Assert.Contains(Notice + "  \"Your level is too low to equip this.\"\n", screens[1]);
            // Too few stones for level 2: the stone's tips (where to get it) instead of the request.
            Assert.Contains(Players.Ui + "ui_commonitemtipswindow(Clone)/m_aUiItemHeadInfo/m_uiLabelName  \"[c][ededed]Strengthening stone[-][/c]\"\n", screens[2]);
            RoleState role = m_players.Role("bob");
            Assert.Equal(0, role.Equips.Find(e => e.itemModelId == RoleState.JadeNecklace).postion);
            Assert.Equal(1, role.StrengthenLevels[0]);
            Assert.Equal(3, role.Items[RoleState.StrengthenStone]);
        }
    }
}
