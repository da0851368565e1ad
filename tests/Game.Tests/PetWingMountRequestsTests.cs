using System;
using System.Linq;
using GameServer;
using Xunit;

namespace Game.Tests
{
    // The requests of the pet, wing, mount and fashion windows that the stand-in answers, played from the world (Players:
    // Player processes against one stand-in server).
    public class PetWingMountRequestsTests : IClassFixture<Players>
    {
        const string Wings = Players.Ui + "ui_beishi_mainwindow(Clone)";
        const string Fashion = "ui_surface_mainwindow2_new(Clone)";
        const string Pet = Players.Ui + "ui_pet_mainwindow(Clone)";

        readonly Players m_players;

        public PetWingMountRequestsTests(Players players)
        {
            m_players = players;
        }

        [Fact]
        public void APetsAttributeTakesItsSkillsValueOnceHoweverOftenItsSkillsAreSetUp()
        {
            // A pet's talent of attribute 1 at 100 and a skill's 20 to it (the pet's allProperty and randomSkillProperty), the
            // skills set up twice.
            var pet = new RENLABEX.Game.CPetPropertyManage(new System.Collections.Generic.List<message.GhostPetProperty> { new message.GhostPetProperty { proId = 1, value = 100, maxValue = 200 } });
            var skills = new System.Collections.Generic.List<message.GhostPetProperty> { new message.GhostPetProperty { proId = 1, value = 20, maxValue = 20 } };
            pet.SetUpSkillProperty(skills);
            pet.SetUpSkillProperty(skills);

            Assert.Equal(120, pet.PetAllProperty.Single(property => property.nPropertyId == 1).PropertyValue);
            Assert.Equal(100, pet.PetProperty.Single().PropertyValue);
        }

        [Fact]
        public void AnOpenedWingIsStrengthenedRefinedWornAndTheWingListGivesItAgain()
        {
            const string Refine = Wings + "/m_aFunctionPanel/m_trsPanelRoot/beishimainwindow_rightxl(Clone)";
            const string Property = Refine + "/m_tablePropertys/beishimainwindow_rightxl_prepertymodel(Clone)";
            const string Locked = Wings + "/m_aFunctionPanel/m_trsPanelRoot/beishimainwindow_rightjh(Clone)";
            const string Strengthen = Wings + "/m_aFunctionPanel/m_trsPanelRoot/beishimainwindow_rightqh(Clone)\n";
            const string Worn = Wings + "/m_aListPanel/m_curveListPanel/m_BezierPointParent/beishimainwindow_bottomlistmodel(Clone)/m_rootOpenState/m_objUse\n";
            PlayerRun will = m_players.InWorld("will");

            Players.OpenFunction(will, 79000138, Locked + "/m_objButton\n");
            will.Click(Locked + "/m_objButton");
            will.WaitFor(Strengthen);
            // Strengthened a level for its level's stone (1470 -> 121, 1471; back_decoration_fortifide).
            will.Click(Wings + "/m_aFunctionPanel/m_trsPanelRoot/beishimainwindow_rightqh(Clone)/m_objQianghua");
            will.WaitFor(Wings + "/m_aFunctionPanel/m_trsPanelRoot/beishimainwindow_rightqh(Clone)/m_tableQianghuaLevel  \"1/10\"\n");
            // Level 1 opens its first refining slot (back_decoration_info's fortified_Activation_attributes) with the first row
            // of back_decoration_rebuild: the code asks to turn to refining. The one property can't be locked (the code's
            // notice); refined for a stone (1472 -> 121, 1473) it turns to the table's next row.
            will.Click("ui_commontooltipwindow(Clone)/m_objRightBtn");
            will.WaitFor(Property + "/m_objUnLockRoot/m_uiLabelValue  \"[c][24ff71]15[-][/c]\"\n");
            will.Click(Property + "/m_objXilianLockRoot/m_objLockBtn");
            will.WaitFor("/m_ulableTxt  \"At least one property must stay unlocked.\"\n");
            will.Click(Refine + "/m_objCostRoot/m_objLianhua");
            will.WaitFor(Property + "/m_objUnLockRoot/m_uiLabelName  \"[c][62bbff]Max HP[-][/c]\"\n");
            Assert.Equal(new[] { 1 }, m_players.Role("will").WingRefines[75000001]);
            Assert.Equal(1, m_players.Role("will").Count(RoleState.StrengthenStone));
            // The opened wing's use button (1474 -> 1475) wears it: the code's notice.
            will.Click(Wings + "/m_aPreviewPanel/m_objCanUse");
            will.WaitFor("/m_ulableTxt  \"The wing is worn.\"\n");
            Assert.Equal(75000001, m_players.Role("will").WornWing);
            // Opened again, the wing list (1467) gives the worn wing: its cell shows it in use, on the strengthening page
            // of a wing below its fortified_max_lv.
            will.Click(Wings + "/m_objClose");
            Players.OpenFunction(will, 79000138, Worn);
            will.WaitFor(Strengthen);
            // The same button takes it off (1474 with 0 -> 1475): the cell's mark goes.
            will.Click(Wings + "/m_aPreviewPanel/m_objCanUse");
            will.WaitFor(screen => !screen.Contains(Worn) && screen.Contains(Strengthen), "the wing taken off");
            Assert.Equal(0, m_players.Role("will").WornWing);
            Assert.Equal(1, m_players.Role("will").Wings[75000001]);
        }

        [Fact]
        public void ASoulFeathersSlotIsRaisedToItsLastLevelAndTheFeatherActivatedFedFromItsBagStrengthenedAndWoken()
        {
            const string Feather = Wings + "/m_aFunctionPanel/m_trsPanelRoot/beishimainwindow_rightallqh(Clone)";
            const string Slot = Wings + "/m_aFunctionPanel/m_trsPanelRoot/beishimainwindow_rightsz(Clone)";
            const string Ring = "ui_beishi_hunyuwindow(Clone)/m_ltPartItems0";
            const string Bag = "ui_beishi_hunyuexpwindow(Clone)";
            PlayerRun wren = m_players.InWorld("wren");

            // The soul feathers' tab shows the role's (2645 -> 2646): back_decoration_hy's feather, not active, its one slot
            // (back_decoration_hy_sz: the Feather wings) at level 0.
            Players.OpenFunction(wren, 79000138, Wings + "/m_aWingType/m_toggleHunYu\n");
            wren.Click(Wings + "/m_aWingType/m_toggleHunYu");
            wren.WaitFor(Feather + "/m_uiTip  \"Raise each slot of Soul feather to its last level to activate it.\"\n");
            wren.Click(Ring + "/m_rootClick");
            wren.WaitFor(Slot + "/m_uiCostLabel  \"[c][42fd7a]5[-][/c]/1\"\n");
            // The slot raised to its max_level (2647 -> 121, 2648) turns the page back to the feather, which is activated
            // (2649 -> 2650).
            wren.Click(Slot + "/m_btnStrength");
            wren.WaitFor(Ring + "/m_objMaxLine\n");
            wren.Click(Feather + "/m_btnActive");
            wren.WaitFor(Feather + "/m_uiLevelLabel  \"Soul feather: level 0\"\n");
            Assert.True(m_players.Role("wren").SoulFeathers[76000001].activateState);
            // Its bag (2655 -> 2656) lists the wings' activation stones; one resolved (2657 -> 121, 2652) is a point of
            // experience, with nothing chosen the code's notice.
            wren.Click(Feather + "/m_btnGetExp");
            wren.Click(Bag + "/m_objConfirm");
            wren.WaitFor("/m_ulableTxt  \"Nothing is chosen.\"\n");
            wren.Click(Bag + "/m_ListControl/beishi_hunyuexpwindow_itemmodel(Clone)/m_ValueSetter/m_aAddBtn");
            wren.WaitFor(Bag + "/m_uiLabelExp  \"Experience to gain: 1\"\n");
            wren.Click(Bag + "/m_objConfirm");
            wren.Click("ui_commontooltipwindow(Clone)/m_objRightBtn");
            wren.WaitFor(Feather + "/m_uiExpLabel  \"1/2\"\n");
            // Strengthened (2651 -> 121, 2652): a stone a point of experience, the second fills hz_upperlimit 2 (level 1).
            wren.Click(Feather + "/m_btnZhuHun");
            wren.WaitFor(Feather + "/m_uiLevelLabel  \"Soul feather: level 1\"\n");
            // Level 1 is the waking's hz_level_condition: woken for a stone (2653 -> 121, 2654).
            wren.Click(Feather + "/m_toggleJueXing");
            wren.Click(Feather + "/m_btnActiveJX");
            wren.WaitFor(Feather + "/m_tablePropJX/beishimainwindow_rightallqh_state2prepertymodel2(Clone)/m_uiLabelDes  \"Woken: Attack +10%\"\n");
            Assert.Equal(new[] { 76000201 }, m_players.Role("wren").SoulFeathers[76000001].soulFeatherWake);
            Assert.Equal(1, m_players.Role("wren").Count(RoleState.StrengthenStone));
        }

        [Fact]
        public void APolyspiritIsActivatedForItsStone()
        {
            const string Spirit = Wings + "/m_aFunctionPanel/m_trsPanelRoot/beishimainwindow_rightrightgather(Clone)";
            PlayerRun yves = m_players.InWorld("yves");

            // The polyspirits came as the role entered (2201): back_decoration_circle's one, at its first level row.
            Players.OpenFunction(yves, 79000138, Wings + "/m_aWingType/m_togglePolyspirit\n");
            yves.Click(Wings + "/m_aWingType/m_togglePolyspirit");
            yves.WaitFor(Spirit + "/m_tableQianghuaLevel  \"Gathered spirit 0/1\"\n");
            // Activated for its stone (2202 -> 121, 2203): its next_circle, the last level.
            yves.Click(Spirit + "/m_objQianghua");
            yves.WaitFor(Spirit + "/m_tableQianghuaLevel  \"Gathered spirit 1/1\"\n");
            Assert.Equal(77000102, m_players.Role("yves").Polyspirits[77000001]);
        }

        [Fact]
        public void AFashionsSchemeIsDyedInTheColoursChosenAndThenWorn()
        {
            const string Dye = Fashion + "/m_objDetailRoot/surfacemainwindow2_ransemodel(Clone)/";
            const string Button = Dye + "m_uiModelAppreancePanel/m_uiBtnActiveOrColor";
            PlayerRun dana = m_players.InWorld("dana");

            Players.OpenFunction(dana, 79002905, Fashion + "/m_uiToggleDyeing\n");
            dana.Click(Fashion + "/m_uiToggleDyeing");
            dana.Click(Button);
            // A fashion not had yet: the code's notice, and nothing is sent.
            dana.WaitFor("/m_ulableTxt  \"Get the fashion before dyeing it.\"\n");
            dana.Click(Fashion + "/m_uiToggleProp");
            dana.Click(Fashion + "/m_objDetailRoot/surfacemainwindow2_shuxingmodel_new(Clone)/m_uiModelAppreancePanel/m_uiBtnActiveOrColor");
            dana.WaitFor(Fashion + "/m_uiLabelUse  \"Use\"\n");
            dana.Click(Fashion + "/m_uiToggleDyeing");
            // The first recommended colours (2, 2) for the fashion's first scheme, asked and confirmed (1134 -> 121, 1135).
            dana.Click(Dye + "m_ltRecommendColorMatct0/m_objCollider");
            dana.Click(Button);
            dana.Click("ui_commontooltipwindow(Clone)/m_objRightBtn");
            dana.WaitFor("/m_ulableTxt  \"The scheme is dyed.\"\n");
            // The scheme holds the colours chosen: the button wears it (1136 -> 1133).
            dana.WaitFor(Dye + "m_uiModelAppreancePanel/m_uiLabelBtn  \"Wear\"\n");
            dana.Click(Button);
            dana.WaitFor("/m_ulableTxt  \"The fashion wears the scheme's colours.\"\n");

            RoleState role = m_players.Role("dana");
            Assert.Equal(new[] { 2, 2 }, role.FashionSchemes[1][0]);
            Assert.Equal(1, role.FashionSchemeWorn[1]);
            // Five stones: one for the fashion, one for each colour that differs from its own (1, 1).
            Assert.Equal(2, role.Count(RoleState.StrengthenStone));
        }

        [Fact]
        public void APetIsRenamedFromItsDetails()
        {
            const string Rename = Players.Ui + "ui_pet_renamewindow(Clone)";
            PlayerRun nell = m_players.InWorld("nell");

            // The details' rename button opens its window; an empty name sends nothing, a name renames the pet (1098 -> 1099).
            Players.OpenFunction(nell, 79000107, Pet + "/m_uiPetDetailsInfo/m_uiBtnSetName\n");
            nell.Click(Pet + "/m_uiPetDetailsInfo/m_uiBtnSetName");
            nell.Click(Rename + "/m_uiBtnConfirm");
            nell.Type("type " + Rename + "/m_uiPetName Spot\n");
            nell.Click(Rename + "/m_uiBtnConfirm");
            nell.WaitFor(Pet + "/m_uiPetDetailsInfo/m_uiPetName  \"[c][ededed]Spot[-][/c]\"\n");

            RoleState role = m_players.Role("nell");
            Assert.Equal("Spot", role.PetGrowths[role.PetId].Name);
        }

        [Fact]
        public void ThePetWindowsPetIsRebornTheArchiveMakesAPetOfItsFragmentsAndItsDetailsCome()
        {
            const string Archive = "ui_pet_skillbookwindow(Clone)";
            const string Check = "ui_pet_checkwindow(Clone)";
            PlayerRun remy = m_players.InWorld("remy");
            GameSession session = m_players.Server.SessionOf("remy");
            // The pet's feed, as the day's sign-in gives it: one-key feeding takes the pet to level 2.
            session.GiveItem(10100001, 1);

            Players.OpenFunction(remy, 79000107, Pet + "/m_uiBtnOneKeyFeed\n");
            remy.Click(Pet + "/m_uiBtnOneKeyFeed");
            // At its rebirths' level cap (petconfig pet_suicide_level: 2) its rebirth window rebirths it (1103 -> 1104).
            remy.Click(Pet + "/m_uiBtnReincarn");
            remy.Click("ui_pet_relivewindow(Clone)/m_uiBtnPetReincarn");
            remy.WaitFor(Pet + "/m_uiPetDetailsInfo/m_uiPetLevel  \"Level 2 Reborn\"\n");
            // Its one rebirth (max_suicide_times) done: the code's notice.
            remy.Click(Pet + "/m_uiBtnReincarn");
            remy.WaitFor("/m_ulableTxt  \"This pet cannot be reborn again.\"\n");

            // The archive (1218 -> 1219): the pet table by quality, one of its two pets had.
            remy.Click(Pet + "/m_uiBtnPetArchive");
            string archive = remy.WaitFor(Archive + "/m_uiIntegrityText  \"1/2\"\n");
            remy.Click(Archive + "/m_uiPoint/petskillbookwindow_skilllistmodel(Clone)/m_uiTable/commonitem_currencysmallicon(Clone)");
            remy.WaitFor(Check + "/m_uiPetDebrisNum  \"[ff0000]0[-]/3\"\n");
            remy.Click(Check + "/m_uiBtnCompound");
            remy.WaitFor("/m_ulableTxt  \"Not enough materials.\"\n");
            session.GiveItem(51300002, 3);
            remy.WaitFor(Check + "/m_uiPetDebrisNum  \"[00ff00]3[-]/3\"\n");
            // Its fragments make the pet (1220 -> 121, 1112, 1221).
            remy.Click(Check + "/m_uiBtnCompound");
            remy.WaitFor(Pet + "/m_uiPetNum  \"2/10\"\n");
            remy.Click(Check + "/m_uiBtnClose");
            remy.Click(Archive + "/m_uiClose");
            // The new pet's cell gives its details (1096 -> 1097).
            remy.Click(Pet + "/m_uiPetList/petwindow_petlistmodel(Clone)#2/m_uiPetCollider");
            remy.WaitFor(Pet + "/m_uiPetDetailsInfo/m_uiPetName  \"[c][24ff71]Moon rabbit[-][/c]\"\n");

            Assert.Contains(Archive + "/m_uiPoint/petskillbookwindow_skilllistmodel(Clone)/m_PetModelArchive/m_uiQualityText  \"Uncommon pets\"\n", archive);
            RoleState role = m_players.Role("remy");
            Assert.Equal(1, role.PetGrowths[role.PetId].Reborn);
            Assert.Equal(70000002, Assert.Single(role.CompoundPets));
            Assert.Equal(0, role.Count(51300002));
        }

        [Fact]
        public void APetIsCultivatedToItsLimitAndBrokenThroughAndTooFewStonesShowTheirTips()
        {
            const string Train = "ui_pet_trainwindow(Clone)";
            const string Attack = "/petmainwindow_propertybasicstitle_model(Clone)/m_uiPropertyValue  \"";
            PlayerRun cora = m_players.InWorld("cora");

            Players.OpenFunction(cora, 79000107, Pet + "/m_uiBtnComplete\n");
            cora.Click(Pet + "/m_uiBtnComplete");
            cora.Click(Pet + "/m_uiAptitudePotencyPanel/m_uiBtnCultivate");
            // The pet's attack (pet_base 10) and what cultivation may add before a breakthrough (break_limit 2).
            cora.WaitFor(Train + "/m_uiPetAgeTable" + Attack + "10 / 12\"\n");
            // A stone a cultivation (train_expend, 1107 -> 121, 1108): one more attack each.
            cora.Click(Train + "/m_uiBtnPetCultivate");
            cora.WaitFor(Train + "/m_uiPetLaterTable" + Attack + "[00ff00]11[-] / 12\"\n");
            cora.Click(Train + "/m_uiBtnPetCultivate");
            // At the limit the window turns to the breakthrough (break_expend: two stones; one of max_break_times).
            cora.WaitFor(Train + "/m_uiBreakThroughMaxCount  \"0/1\"\n");
            cora.Click(Train + "/m_uiBtnPetBreakThrough");
            cora.WaitFor("ui_pet_breaksuccesswindow(Clone)/m_uiPetPropertyTable/petbreaksuccesswindow_breakmodel(Clone)/m_uiPropertyAddValue  \"(2)\"\n");
            cora.Click("ui_pet_breaksuccesswindow(Clone)/m_uiBtnClose");
            cora.WaitFor(Train + "/m_uiPetAgeTable" + Attack + "12 / 14\"\n");
            cora.Click(Train + "/m_uiBtnPetCultivate");
            cora.WaitFor(Train + "/m_uiPetLaterTable" + Attack + "[00ff00]13[-] / 14\"\n");
            // No stone left: the code opens the stone's tips.
            cora.Click(Train + "/m_uiBtnPetCultivate");
            cora.WaitFor("ui_commonitemtipswindow(Clone)/m_aUiItemHeadInfo/m_uiLabelName  \"[c][ededed]Strengthening stone[-][/c]\"\n");

            RoleState role = m_players.Role("cora");
            PetGrowth growth = role.PetGrowths[role.PetId];
            Assert.Equal(1, growth.Breaks);
            Assert.Equal(3, growth.Cultivated[1]);
            Assert.Equal(0, role.Count(RoleState.StrengthenStone));
        }

        [Fact]
        public void APetLearnsTheSkillOfABookAndAStudyWithoutABookGivesTheNotice()
        {
            const string Learn = "ui_pet_learnskillwindow(Clone)";
            PlayerRun sage = m_players.InWorld("sage");
            m_players.Server.SessionOf("sage").GiveItem(51400001, 1);

            Players.OpenFunction(sage, 79000107, Pet + "/m_uiBtnComplete\n");
            sage.Click(Pet + "/m_uiBtnComplete");
            sage.Click(Pet + "/m_uiAptitudePotencyPanel/m_uiBtnSkill");
            sage.WaitFor(Learn + "/m_uiStudySkillTable/commonitem_currencysmallicon(Clone)/m_LabelName  \"Book: Swift claw\"\n");
            sage.Click(Learn + "/m_uiBtnStudySkill");
            sage.WaitFor("/m_ulableTxt  \"Choose a skill book first.\"\n");
            // The book chosen, the study takes it and its skill takes the pet's first place (1215 -> 121, 1216).
            sage.Click(Learn + "/m_uiStudySkillTable/commonitem_currencysmallicon(Clone)");
            sage.Click(Learn + "/m_uiBtnStudySkill");
            sage.WaitFor(Learn + "/m_uiSkillTable/petwindow_petskillitemmodel(Clone)/m_uiHasSkillSwitch\n");

            RoleState role = m_players.Role("sage");
            Assert.Equal(63000001, role.PetGrowths[role.PetId].Skills[1]);
            Assert.Equal(0, role.Count(51400001));
        }

        [Fact]
        public void APetWhoseSkillsAreFullIsRefinedWithAPlaceLockedAndTheDrawingSaved()
        {
            const string Refine = "ui_pet_refinewindow(Clone)";
            const string Learn = "ui_pet_learnskillwindow(Clone)";
            PlayerRun rita = m_players.InWorld("rita");
            RoleState role = m_players.Role("rita");
            m_players.Server.SessionOf("rita").GiveItem(51400001, 1);
            m_players.Server.SessionOf("rita").GiveItem(51400002, 1);
            int stones = role.Count(RoleState.StrengthenStone);

            // Two books learned: both places of the Spirit fox hold a skill.
            Players.OpenFunction(rita, 79000107, Pet + "/m_uiBtnComplete\n");
            rita.Click(Pet + "/m_uiBtnComplete");
            rita.Click(Pet + "/m_uiAptitudePotencyPanel/m_uiBtnSkill");
            for (int learned = 1; learned <= 2; learned++)
            {
                rita.Click(Learn + "/m_uiStudySkillTable/commonitem_currencysmallicon(Clone)");
                rita.Click(Learn + "/m_uiBtnStudySkill");
                // The next book is picked once the study's effect has ended at the learned skill, this study's place (the end
                // draws the books anew; the first study's end stays at the first place).
                const string Place = Learn + "/m_uiSkillTable/petwindow_petskillitemmodel(Clone)";
                rita.WaitFor(screen => role.Count(51400001) + role.Count(51400002) == 2 - learned && screen.Contains(Place + "/m_uiTraStudySkillFinshPoint\n")
                    && screen.Substring(0, screen.IndexOf(Place + "/m_uiTraStudySkillFinshPoint\n")).Split(Place + "\n").Length == learned + 1, "the book learned");
            }
            rita.Click(Learn + "/m_uiBtnClose");
            PetGrowth growth = role.PetGrowths[role.PetId];
            int kept = growth.Skills[1];
            rita.Click(Pet + "/m_uiAptitudePotencyPanel/m_uiBtnConcise");
            rita.WaitFor(Refine + "/m_uiConciseSkillNeedMoneyNum  \"" + stones + "/1\"\n");
            // The first place locked (1278 -> 1279) costs a stone more a refine, which keeps it (1211 -> 121, 1212).
            rita.Click(Refine + "/m_uiSkillConciseAgoTable/petwindow_petskillitemmodel(Clone)/m_uiBtnSetUpLock");
            rita.WaitFor(Refine + "/m_uiConciseSkillNeedMoneyNum  \"" + stones + "/2\"\n");
            rita.Click(Refine + "/m_uiBtnConcise");
            rita.WaitFor(Refine + "/m_uiSaveSkillSwitch\n");
            rita.Click(Refine + "/m_uiBtnSave");
            rita.WaitFor(screen => growth.ConciseResult.Count == 0 && screen.Contains(Refine + "/m_uiConciseSkillSwitch\n"), "the drawing saved");

            Assert.Equal(1, growth.ConciseLock);
            Assert.Equal(kept, growth.Skills[1]);
            Assert.Equal(stones - 2, role.Count(RoleState.StrengthenStone));
        }

        [Fact]
        public void PetsAreSetInTheFormationsEyesTakenOutAndTheFullFormationIsRaised()
        {
            const string Check = "ui_pet_checkwindow(Clone)";
            const string Array = "ui_pet_arraywindow(Clone)";
            const string Candidate = Array + "/m_uiLeftPetShowTablePoint/petwindow_petlistmodel(Clone)";
            PlayerRun finn = m_players.InWorld("finn");
            // Fragments of five Moon rabbits, the eyes' pets (pet_formation property_material: green pets).
            m_players.Server.SessionOf("finn").GiveItem(51300002, 15);

            Players.OpenFunction(finn, 79000107, Pet + "/m_uiBtnPetArchive\n");
            finn.Click(Pet + "/m_uiBtnPetArchive");
            finn.Click("ui_pet_skillbookwindow(Clone)/m_uiPoint/petskillbookwindow_skilllistmodel(Clone)/m_uiTable/commonitem_currencysmallicon(Clone)");
            for (int pets = 2; pets <= 6; pets++)
            {
                finn.Click(Check + "/m_uiBtnCompound");
                finn.WaitFor(Pet + "/m_uiPetNum  \"" + pets + "/10\"\n");
            }
            finn.Click(Check + "/m_uiBtnClose");
            finn.Click("ui_pet_skillbookwindow(Clone)/m_uiClose");
            finn.Click(Pet + "/m_uiBtnComplete");
            finn.Click(Pet + "/m_uiAptitudePotencyPanel/m_uiBtnForamation");
            finn.WaitFor(Array + "/m_uiLevelLable  \"[D2B79CFF]1/2[-]\"\n");
            // Raised with an eye empty: the code's notice.
            finn.Click(Array + "/m_uiUpLevelBth");
            finn.WaitFor("/m_ulableTxt  \"Set a pet in each of the five eyes first.\"\n");
            // The first eye's pet set (1765 -> 1766) leaves the pet list, taken out (1767 -> 1768) comes back.
            finn.Click(Candidate + "/m_uiPetCollider");
            finn.WaitFor(Pet + "/m_uiPetNum  \"5/10\"\n");
            finn.Click(Array + "/m_uiPetFormationEyesList0/m_uiFormationToggle");
            finn.WaitFor(Pet + "/m_uiPetNum  \"6/10\"\n");
            for (int eye = 0; eye < 5; eye++)
            {
                finn.Click(Array + "/m_uiPetFormationEyesList" + eye + "/m_uiFormationToggle");
                finn.Click(Candidate + "/m_uiPetCollider");
                finn.WaitFor(Pet + "/m_uiPetNum  \"" + (5 - eye) + "/10\"\n");
            }
            // Five eyes set: raised for its levelup_consume (1769 -> 121, 1770).
            finn.Click(Array + "/m_uiUpLevelBth");
            finn.Click("ui_commontooltipwindow(Clone)/m_objRightBtn");
            finn.WaitFor(Array + "/m_uiLevelLable  \"[D2B79CFF]2/2[-]\"\n");

            RoleState role = m_players.Role("finn");
            PetGrowth growth = role.PetGrowths[role.PetId];
            Assert.Equal(2, growth.Formation);
            Assert.Equal(5, growth.Eyes.Count);
            Assert.Equal(4, role.Count(RoleState.StrengthenStone));
        }

        [Fact]
        public void APetInheritsTheCultivationOfAnotherAndNoneToInheritFromGivesTheNotice()
        {
            const string Check = "ui_pet_checkwindow(Clone)";
            const string Cell = Pet + "/m_uiPetList/petwindow_petlistmodel(Clone)";
            const string Inherit = "ui_pet_inheritwindow(Clone)";
            PlayerRun ivy = m_players.InWorld("ivy");
            GameSession session = m_players.Server.SessionOf("ivy");
            session.GiveItem(51300002, 3);

            // A Moon rabbit made of its fragments: no other rabbit to inherit from, the code's notice.
            Players.OpenFunction(ivy, 79000107, Pet + "/m_uiBtnPetArchive\n");
            ivy.Click(Pet + "/m_uiBtnPetArchive");
            ivy.Click("ui_pet_skillbookwindow(Clone)/m_uiPoint/petskillbookwindow_skilllistmodel(Clone)/m_uiTable/commonitem_currencysmallicon(Clone)");
            ivy.Click(Check + "/m_uiBtnCompound");
            ivy.WaitFor(Pet + "/m_uiPetNum  \"2/10\"\n");
            ivy.Click(Cell + "#2/m_uiPetCollider");
            ivy.Click(Pet + "/m_uiBtnPetInherit");
            ivy.Click(Inherit + "/m_objInheritBtn");
            ivy.WaitFor("/m_ulableTxt  \"No pet to inherit from.\"\n");
            ivy.Click(Inherit + "/m_objCloseBtn");

            // A second rabbit, cultivated once (power 11), hands its cultivation to the first (1775 -> 121, 1776).
            session.GiveItem(51300002, 3);
            ivy.WaitFor(Check + "/m_uiPetDebrisNum  \"[00ff00]3[-]/3\"\n");
            ivy.Click(Check + "/m_uiBtnCompound");
            ivy.WaitFor(Pet + "/m_uiPetNum  \"3/10\"\n");
            ivy.Click(Check + "/m_uiBtnClose");
            ivy.Click("ui_pet_skillbookwindow(Clone)/m_uiClose");
            ivy.Click(Cell + "#3/m_uiPetCollider");
            ivy.Click(Pet + "/m_uiBtnComplete");
            ivy.Click(Pet + "/m_uiAptitudePotencyPanel/m_uiBtnCultivate");
            ivy.Click("ui_pet_trainwindow(Clone)/m_uiBtnPetCultivate");
            ivy.WaitFor("ui_pet_trainwindow(Clone)/m_uiPetLaterFight  \"[00ff00]11\"\n");
            ivy.Click("ui_pet_trainwindow(Clone)/m_uiBtnClose");
            // The other rabbit, of power 10, is the target (the Spirit fox leads the team: it may not inherit).
            string pets = ivy.WaitFor(Cell + "/m_uiFight  \"11\"\n");
            string[] rows = pets.Split(Cell + "\n");
            int target = Array.FindIndex(rows, r => r.StartsWith(Cell + "/") && r.Contains("Moon rabbit") && r.Contains("/m_uiFight  \"10\""));
            ivy.Click(Cell + "#" + target + "/m_uiPetCollider");
            ivy.Click(Pet + "/m_uiBtnPetInherit");
            ivy.WaitFor(Inherit + "/m_iInheritPetPanel/m_uiPetFight  \"11\"\n");
            ivy.Click(Inherit + "/m_objInheritBtn");
            ivy.WaitFor(Inherit + "/m_iTargetPetPanel/m_uiPetFight  \"11\"\n");

            RoleState role = m_players.Role("ivy");
            Assert.Equal(1, role.PetGrowths.Values.Count(g => g.Cultivated.Count == 1));
            Assert.Equal(3, role.Count(RoleState.StrengthenStone));
        }

        [Fact]
        public void AMoonRabbitsJewelSkillIsRaisedForItsStonesAndTooFewGiveTheNotice()
        {
            const string Jewel = "ui_pet_skillbuffdetailwindow(Clone)";
            PlayerRun jade = m_players.InWorld("jade");
            GameSession session = m_players.Server.SessionOf("jade");
            session.GiveItem(51300002, 3);

            Players.OpenFunction(jade, 79000107, Pet + "/m_uiBtnPetArchive\n");
            jade.Click(Pet + "/m_uiBtnPetArchive");
            jade.Click("ui_pet_skillbookwindow(Clone)/m_uiPoint/petskillbookwindow_skilllistmodel(Clone)/m_uiTable/commonitem_currencysmallicon(Clone)");
            // The fragments given may come after the page opened: it shows them once they are in the client's bag.
            jade.WaitFor("ui_pet_checkwindow(Clone)/m_uiPetDebrisNum  \"[00ff00]3[-]/3\"\n");
            jade.Click("ui_pet_checkwindow(Clone)/m_uiBtnCompound");
            jade.WaitFor(Pet + "/m_uiPetNum  \"2/10\"\n");
            jade.Click("ui_pet_checkwindow(Clone)/m_uiBtnClose");
            jade.Click("ui_pet_skillbookwindow(Clone)/m_uiClose");
            // The Moon rabbit's jewel skill (its diamond_skill, level 1) from its details.
            jade.Click(Pet + "/m_uiPetList/petwindow_petlistmodel(Clone)#2/m_uiPetCollider");
            jade.Click(Pet + "/m_uiPetDetailsInfo/m_objJewel/m_objJewelSkill");
            jade.WaitFor(Jewel + "/m_uiPetJewelSkillName  \"Moon glow\"\n");
            // Level 1's cost (petconfig diamondskill_consume: six stones) with five: the code's notice.
            jade.Click(Jewel + "/m_btnConfirm");
            jade.WaitFor("/m_ulableTxt  \"Not enough materials.\"\n");
            session.GiveItem(RoleState.StrengthenStone, 1);
            jade.WaitFor(screen => screen.Contains(Jewel + "/m_uiPetJewelSkillLevel  \"1\"\n") && !screen.Contains("/m_ulableTxt  \"Not enough materials.\"\n"), "the notice gone");
            jade.Click(Jewel + "/m_btnConfirm");
            jade.WaitFor(Jewel + "/m_uiPetJewelSkillLevel  \"2\"\n");

            RoleState role = m_players.Role("jade");
            Assert.Equal(2, role.PetGrowths[role.PetId + "1"].Jewel);
            Assert.Equal(0, role.Count(RoleState.StrengthenStone));
        }

        [Fact]
        public void APetOutOfTheTeamIsResolvedAndTheLeaderGivesTheNotice()
        {
            const string Resolve = "ui_pet_decomposwindow_new(Clone)";
            PlayerRun rory = m_players.InWorld("rory");
            m_players.Server.SessionOf("rory").GiveItem(51300002, 3);

            Players.OpenFunction(rory, 79000107, Pet + "/m_uiBtnPetArchive\n");
            rory.Click(Pet + "/m_uiBtnPetArchive");
            rory.Click("ui_pet_skillbookwindow(Clone)/m_uiPoint/petskillbookwindow_skilllistmodel(Clone)/m_uiTable/commonitem_currencysmallicon(Clone)");
            rory.Click("ui_pet_checkwindow(Clone)/m_uiBtnCompound");
            rory.WaitFor(Pet + "/m_uiPetNum  \"2/10\"\n");
            rory.Click("ui_pet_checkwindow(Clone)/m_uiBtnClose");
            rory.Click("ui_pet_skillbookwindow(Clone)/m_uiClose");
            // The pet frame's third tab, on its decompose page.
            rory.Click("ui_commonbigbgwindow(Clone)/m_uiTableBtnGroup/commonbigbgwindow_togglemodel(Clone)#3/m_uiToggle");
            rory.Click(Resolve + "/m_decomposeToggleBtn");
            rory.WaitFor(Resolve + "/m_decomposeToggleBtn  (on)\n");
            // The Spirit fox leads the team: the code's notice.
            rory.Click(Resolve + "/m_uiPetList/petwindow_petlistmodel(Clone)/m_uiPetCollider");
            rory.WaitFor("/m_ulableTxt  \"A pet in the battle team cannot be resolved.\"\n");
            // The Moon rabbit chosen and resolved (1125 -> 1126) leaves the list.
            rory.Click(Resolve + "/m_uiPetList/petwindow_petlistmodel(Clone)#2/m_uiPetCollider");
            rory.Click(Resolve + "/m_uiBtnResolve");
            rory.WaitFor(Resolve + "/m_uiPetNum  \"1/10\"\n");

            RoleState role = m_players.Role("rory");
            Assert.Equal(0, Assert.Single(role.CompoundPets));
            Assert.Contains(70000002, role.PetModelsHad);
        }

        [Fact]
        public void AnotherRolesCardShowsItsLeadingPetWhoseDetailsCome()
        {
            const string Row = Players.Ui + "ui_commonranklistwindow(Clone)/m_uiRankListViewTable/commonranklist_playermodel(Clone)";
            const string Card = Players.Ui + "ui_playerinfo_mainwindow(Clone)";
            m_players.InWorld("lyle");
            string lyle = m_players.Role("lyle").Info.roleName;
            // At level 30 lyle heads the level ranks whatever roles the class's other tests made.
            m_players.Server.SessionOf("lyle").AddExp(435000);
            PlayerRun kira = m_players.InWorld("kira");

            // kira views lyle's card from the level ranks: it shows lyle's pet of its battle team (226).
            string ranks = Players.OpenFunction(kira, 79000032, "/m_uiName  \"" + lyle + "\"\n");
            kira.Click(Players.RowOf(ranks, Row, "/m_uiName  \"" + lyle + "\"") + "/m_uiBoxToggle");
            kira.Click(Players.Ui + "ui_interactioninfowindow(Clone)/m_uiTable/interactioninfo_button(Clone)#1/m_uiButton");
            kira.WaitFor(Card + "/theName  \"" + lyle + "\"\n");
            // The pet's icon asks for its details (1222 -> 1223), which open its window.
            kira.Click(Card + "/m_arrPetModelPanel0/m_uiPetCollider");
            kira.WaitFor("ui_playerinfo_petwindow(Clone)/m_uiPetDetailsInfoPanel/m_uiPetName  \"[c][ededed]Spirit fox[-][/c]\"\n");
        }

        [Fact]
        public void APetFedTheTreatHeldOnRises()
        {
            const string Treat = Pet + "/m_uiUpLevelItemLevel/petmainwindow_petshowfeeditem(Clone)#2";
            PlayerRun hana = m_players.InWorld("hana");
            GameSession session = m_players.Server.SessionOf("hana");
            // The pet's level is capped by the role's: level 10.
            session.AddExp(45000);
            session.GiveItem(10100002, 1);

            Players.OpenFunction(hana, 79000107, Pet + "/m_uiBtnUpLevel\n");
            hana.Click(Pet + "/m_uiBtnUpLevel");
            hana.WaitFor(Treat.Replace("#2", "") + "/m_LabelName  \"Pet treat\"\n");
            // The treat held on is eaten and sent once let go (1100 -> 121, 1101): its ten experience fill level 1.
            hana.Type("hold " + Treat + " 150\n");
            hana.WaitFor(Pet + "/m_uiPetDetailsInfo/m_uiPetLevel  \"Level 2\"\n");

            RoleState role = m_players.Role("hana");
            Assert.Equal(2, role.PetLevel);
            Assert.Equal(0, role.Count(10100002));
        }

        [Fact]
        public void AFoxSoulIsCombinedSetRaisedTakenOutAndGivenBack()
        {
            // Rootless: the pet frame may move between the UI roots as its pet's model loads.
            const string Souls = "ui_pet_ghostwindow(Clone)";
            const string Hole = Souls + "/m_uiPetWarSoulRightTable/ghostwindow_ghostmodel(Clone)";
            const string Combine = "ui_pet_ghostsynthesiswindow(Clone)";
            const string Check = "ui_pet_ghostcheckwindow(Clone)";
            const string Bag = "ui_pet_ghostbagwindow(Clone)";
            const string Tip = Players.Ui + "ui_commontooltipwindow(Clone)";
            PlayerRun otto = m_players.InWorld("otto");
            // The role's five Strengthening stones and one more: three open the hole, two combine, one raises.
            m_players.Server.SessionOf("otto").GiveItem(RoleState.StrengthenStone, 1);

            Players.OpenFunction(otto, 79000107, Pet + "/m_uiPetNum");
            otto.ClickUntil("ui_commonbigbgwindow(Clone)/m_uiTableBtnGroup/commonbigbgwindow_togglemodel(Clone)#5/m_uiToggle", Hole + "/m_uiTiaoJianRoot\n");
            otto.Click(Hole + "/m_uiBtnSoulOpen");
            otto.WaitFor(Hole + "/m_uiXiangQianRoot\n");
            // The Spirit fox's souls (2342 -> 2343), its Fox soul combined for two stones (2319 -> 121, 2320).
            otto.Click(Souls + "/m_uiBtnCompound");
            otto.Click(Combine + "/m_uiTable/ghostsynthesiswindow_ghostmodel(Clone)/m_uiCombineButton");
            otto.Click(Check + "/m_uiBtnCompound");
            otto.WaitFor("/m_ulableTxt  \"Soul combined.\"\n");
            otto.WaitFor(Combine + "/m_uiTable/ghostsynthesiswindow_ghostmodel(Clone)/m_uiCombinedLabel\n");
            otto.Click(Check + "/m_uiBtnClose");
            otto.Click(Combine + "/m_uiClose");
            // The opened hole's soul bag (2321 -> 2322): the soul set in it (2323 -> 2324).
            otto.Click(Hole + "/m_uiBtnSoulOpen");
            otto.WaitFor(Bag + "/m_uiSoulList/ghostbagwindow_model(Clone)/m_uiSoulLevel  \"0\"\n");
            otto.Click(Bag + "/m_uiBtnXiangQian");
            otto.WaitFor(screen => !screen.Contains(Bag + "\n") && screen.Contains(Hole + "/m_uiShuXingRoot/m_uiSoulName  \"Fox soul\"\n"), "the soul in its hole");
            // Raised for a stone to its highest level (2325 -> 121, 2326); once more: the code's notice.
            otto.Click(Hole + "/m_uiBtnSoulOpen");
            // The bag's buttons come with its soul chosen, once its list came.
            otto.WaitFor(Bag + "/m_uiBtnXieXia\n");
            otto.Click(Bag + "/m_uiBtnUpgrade");
            otto.WaitFor(Bag + "/m_uiSoulList/ghostbagwindow_model(Clone)/m_uiSoulLevel  \"1\"\n");
            otto.Click(Bag + "/m_uiBtnUpgrade");
            otto.WaitFor("/m_ulableTxt  \"The soul is at its highest level.\"\n");
            // Taken out (2323 -> 2324), then given back: what it returns (2334 -> 2335), confirmed (2336 -> 121, 2337).
            otto.Click(Bag + "/m_uiBtnXieXia");
            // The bag closes on the click; the server takes the soul out on its message.
            otto.WaitFor(screen => !screen.Contains(Bag + "\n") && m_players.Role("otto").SoulPlaces.Count == 0, "the soul taken out");
            otto.Click(Hole + "/m_uiBtnSoulOpen");
            otto.WaitFor(Bag + "/m_uiBtnXiangQian\n");
            otto.Click(Bag + "/m_uiBtnReversion");
            otto.WaitFor(Tip + "/m_UILabelMsgContent  \"The soul goes back for 50% of its cost: Strengthening stonex1 \"\n");
            otto.Click(Tip + "/m_objRightBtn");
            otto.WaitFor(screen => !screen.Contains(Bag + "\n") && m_players.Role("otto").Souls.Count == 0, "the soul given back");

            RoleState role = m_players.Role("otto");
            Assert.Equal(1, role.Count(RoleState.StrengthenStone));
        }

        [Fact]
        public void AnEquipmentPlacesStarsRiseToTheSoulsLimitItsSoulIsPouredToItsLastLevelAndTooFewStonesGiveTheNotice()
        {
            const string Tab = Players.Ui + "ui_commonbigbgwindow(Clone)/m_uiTableBtnGroup/commonbigbgwindow_togglemodel(Clone)";
            const string Pour = Players.Ui + "ui_equip_poursoulwindow(Clone)/m_upgradePanel";
            PlayerRun pax = m_players.InWorld("pax");

            // The forging frame's pour soul tab: the first place's stars rise first, a stone and silver a step (1573 -> 121,
            // 189, 1574), to gameconfig's soul_attri_diamonds_limit (two steps); then its soul is open, at level 0.
            const string Attack = Pour + "/m_tableProps/equip_poursoul_propertymodel2(Clone)/m_labelNext  ";
            string frame = Players.OpenFunction(pax, 79000045, Tab + "/m_uiLabelName  \"Pour soul\"\n");
            pax.Click(Players.RowOf(frame, Tab, "/m_uiLabelName  \"Pour soul\"") + "/m_uiToggle");
            pax.WaitFor(Attack + "\"5\"\n");
            int silver = m_players.Role("pax").Coin(2);
            pax.Click(Pour + "/m_objClickUpgrade");
            pax.WaitFor(Attack + "\"10\"\n");
            pax.Click(Pour + "/m_objClickUpgrade");
            pax.WaitFor(Pour + "/m_labelHunLv  \"Level 0\"\n");
            Assert.Equal(silver - 300, m_players.Role("pax").Coin(2));
            // Poured (1622 -> 121, 1623): level 1 and its attack.
            pax.Click(Pour + "/m_objClickUpgrade");
            pax.WaitFor(Pour + "/m_labelHunProp  \"Attack +5\"\n");
            pax.WaitFor(Pour + "/m_labelHunLv  \"Level 1\"\n");
            // The next level costs ten stones, the role has two: the code's notice, nothing is sent.
            pax.Click(Pour + "/m_objClickUpgrade");
            pax.WaitFor("/m_ulableTxt  \"Not enough materials.\"\n");
            // Eight more (clicked until the bag has them): level 2, the last.
            m_players.Server.SessionOf("pax").GiveItem(RoleState.StrengthenStone, 8);
            pax.ClickUntil(Pour + "/m_objClickUpgrade", Pour + "/m_labelBtn  \"Highest level\"\n");

            RoleState role = m_players.Role("pax");
            Assert.Equal(2, role.EquipStars[1]);
            Assert.Equal(2, role.EquipSouls[1]);
            Assert.Equal(0, role.Count(RoleState.StrengthenStone));
        }
    }
}
