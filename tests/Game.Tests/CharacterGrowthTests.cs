using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using GameServer;
using Xunit;

namespace Game.Tests
{
    // The character-growth windows (titles, honor, the achievement frame's other pages, become stronger, samsara,
    // transmigration and the rest), played from the world: one Player a test, each its own user.
    public class CharacterGrowthTests : IClassFixture<Players>
    {
        const string Main = Players.Ui + "ui_mainwindow(Clone)";
        const string High = "UI Root 2dUI High/2dUI High Camera/";

        readonly Players m_players;

        public CharacterGrowthTests(Players players)
        {
            m_players = players;
        }

        /// <summary>The code's notice with the text, on whichever UI root it shows.</summary>
        static string Notice(string text)
        {
            return "ui_commonnoticewindow(Clone)/m_trsFAreaParent/commonnoticewindow_barea_itemtips(Clone)/m_ulableTxt  \"" + text + "\"\n";
        }

        /// <summary>The full path of the window on the screen (windows open on the higher UI root over others).</summary>
        static string PathOf(string screen, string window)
        {
            foreach (string line in screen.Split('\n'))
            {
                if (line.EndsWith("/" + window))
                {
                    return line;
                }
            }
            Assert.Fail("no " + window);
            return null;
        }

        /// <summary>The role frame (the main window's head), with the role window's button clicked.</summary>
        static void OpenFromRoleWindow(PlayerRun player, string button)
        {
            player.Click(Main + "/OnClickHead");
            player.WaitFor(Players.Ui + "ui_roleinfowindow(Clone)/" + button + "\n");
            player.Click(Players.Ui + "ui_roleinfowindow(Clone)/" + button);
        }

        [Fact]
        public void TitleWindowListsTheRolesTitleWearsItAndRaisesItsLevel()
        {
            const string Title = High + "ui_designationwindow(Clone)";
            PlayerRun tilda = m_players.InWorld("tilda");

            OpenFromRoleWindow(tilda, "m_uiBtnSetTitle");
            string titles = tilda.WaitFor(Title + "/m_uiTitleDetailPanel/m_uiBtnUse\n");
            tilda.Click(Title + "/m_uiTitleDetailPanel/m_uiBtnUse");
            tilda.WaitFor(Title + "/m_uiTitleDetailPanel/m_uiBtnRelease\n");
            // Its one level (strengthen_itemconsum) for a stone (2420 -> 121, 2421): level 1's Attack, the last level.
            tilda.Click(Title + "/m_uiTitleDetailPanel/m_uiBtnUpLevel");
            string raised = tilda.WaitFor(Title + "/m_uiTitleDetailPanel/m_uiLabelNoConsum  \"Highest level\"\n");
            // The title came new: closing the window marks it seen (735 -> 736), which clears its mark, and the next entry's list gives.
            tilda.Click(Title + "/m_objClose");
            tilda.WaitFor(screen => m_players.Role("tilda").SeenTitles.Contains(29000001), "the title marked seen");
            OpenFromRoleWindow(tilda, "m_uiBtnSetTitle");
            tilda.WaitFor(screen => screen.Contains(Title + "/m_uiTitleDetailPanel/m_uiBtnRelease\n")
                && !screen.Contains(Title + "/m_uiTableTitleItem/designationwindow_listmodel_new(Clone)/m_traNewSprite\n"), "the mark cleared");

            Assert.Contains(Title + "/m_uiTableTitleItem/designationwindow_listmodel_new(Clone)/m_uiLabelShowType1  \"Newcomer\"\n", titles);
            Assert.Contains(Title + "/m_uiTitleDetailPanel/m_uiLabelTitleTime  \"Permanent\"\n", titles);
            Assert.Contains(Title + "/m_uiTableTitleItem/designationwindow_listmodel_new(Clone)/m_traNewSprite\n", titles);
            Assert.Contains(Title + "/m_uiTitleDetailPanel/m_uiTableAddProperty/designationwindow_propmodel(Clone)/m_defaultProptyLabel  \"20\"\n", raised);
            Assert.DoesNotContain(Title + "/m_uiTitleDetailPanel/m_uiBtnUpLevel\n", raised);
            Assert.Equal(29000001, m_players.Role("tilda").WornTitle);
            Assert.Equal(1, m_players.Role("tilda").TitleLevel(29000001));
            // What the titles, head frames and chat bubbles owned add counts in the power: 600 for a new role whose sword's
            // added attack is 10 (Newcomer's Attack 10, Bronze frame's Max HP 100, Plain bubble's 50; an attack weighs 5),
            // 650 with Newcomer's level 1 (Attack 20).
            Assert.Equal(650 + 5 * (Players.SwordsAddedAttack(m_players.Role("tilda")) - 10), m_players.Role("tilda").Info.battlePower);
        }

        [Fact]
        public void HeadFrameAndChatBubbleAreWornFromTheTitleWindowAndShowOnTheRolesLinesAndOneNotOwnedHasNoUseButton()
        {
            const string Title = High + "ui_designationwindow(Clone)";
            const string Frames = Title + "/m_uiHeadFramePartPanel";
            const string Bubbles = Title + "/m_uiChatPopPartPanel";
            const string MiniChat = Players.Ui + "ui_littlechatwindow(Clone)";
            PlayerRun hedda = m_players.InWorld("hedda");
            RoleState role = m_players.Role("hedda");

            OpenFromRoleWindow(hedda, "m_uiBtnSetTitle");
            hedda.Click(Title + "/eHeadFramePart");
            hedda.WaitFor(Frames + "/m_uiLabelTitleName  \"Bronze frame\"\n");
            hedda.Click(Frames + "/m_uiBtnUse");
            hedda.WaitFor(Frames + "/m_uiBtnRelease\n");
            hedda.WaitFor(Main + "/m_aHeadFrameIcon\n");
            // A frame the role does not own: its category lists it, without the button that wears it.
            hedda.Click(Frames + "/m_uiTableType/designation_togglemodel6(Clone)/m_uiToggleTitleType");
            hedda.Click(Frames + "/m_uiListControl/designationwindow_headframemodel(Clone)#2/m_uiToggle");
            string notOwned = hedda.WaitFor(Frames + "/m_uiLabelNotHave  \"Not owned\"\n");
            Assert.Contains(Frames + "/m_uiLabelTitleName  \"Silver frame\"\n", notOwned);
            Assert.DoesNotContain(Frames + "/m_uiBtnUse\n", notOwned);
            hedda.Click(Title + "/eChatPopPart");
            hedda.Click(Bubbles + "/m_uiBtnUse");
            hedda.WaitFor(Bubbles + "/m_uiBtnRelease\n");
            // Closing the window marks the new ones seen (2717, 2721), which the server keeps for the next entry's lists.
            hedda.Click(Title + "/m_objClose");
            hedda.WaitFor(screen => !role.HeadFrames.ContainsValue(0) && !role.ChatPops.ContainsValue(0), "the read marks kept");
            Assert.Equal(29100001, role.WornHeadFrame);
            Assert.Equal(29200001, role.WornChatPop);

            // The role's world line shows its frame and its bubble's colour.
            hedda.Type("click " + MiniChat + "/m_uiChatButton\ntype " + MiniChat + "/m_uiInputChat Hi all\nclick " + MiniChat + "/m_uiBtnSendMessage\n"
                + "click " + MiniChat + "/m_objOpenBigChat\n");
            string line = hedda.WaitFor("ui_bigchatwindow(Clone)/ChannelWorld/m_uiTableChat/selfchat_model(Clone)/m_trsChatRoot/Label(Clone)  \"[ffcc00]Hi all\"\n");
            Assert.Contains("ui_bigchatwindow(Clone)/ChannelWorld/m_uiTableChat/selfchat_model(Clone)/m_uiHeadFrameIcon\n", line);
        }

        [Fact]
        public void TitleWindowsPropertyButtonsOpenTheTipsOfWhatTheRolesTitlesAndBubblesAdd()
        {
            const string Title = High + "ui_designationwindow(Clone)";
            const string Tips = High + "ui_designationpropertywindow(Clone)";
            const string Row = Tips + "/m_uiTableTitleProp/designationpropertywindow_model1(Clone)/m_aAttrGroup/designationpropertywindow_model2(Clone)";
            PlayerRun tomas = m_players.InWorld("tomas");

            // The title's title_addition (Attack +10, worth 50 power), then the bubble's pop_addition (Max HP +50); the tips'
            // backdrop closes them.
            OpenFromRoleWindow(tomas, "m_uiBtnSetTitle");
            tomas.WaitFor(Title + "/m_objTitleProperty\n");
            tomas.Click(Title + "/m_objTitleProperty");
            string titles = tomas.WaitFor(Row + "/uiLabelName  \"[c][ededed]Attack[-][/c]\"\n");
            tomas.Click(Tips + "/ui_commonblackbgwindow(Clone)");
            tomas.Click(Title + "/eChatPopPart");
            tomas.WaitFor(screen => screen.Contains(Title + "/m_uiChatPopPartPanel/m_objProperty\n") && !screen.Contains(Tips + "\n"), "the bubbles' page");
            tomas.Click(Title + "/m_uiChatPopPartPanel/m_objProperty");
            string bubbles = tomas.WaitFor(Row + "/uiLabelName  \"[c][ededed]Max HP[-][/c]\"\n");

            Assert.Contains(Row + "/uiLabelValue  \"[c][4ace69]+10[-][/c]\"\n", titles);
            Assert.Contains(Tips + "/m_uiLabelGsValue  \"Power: 50\"\n", titles);
            Assert.Contains(Row + "/uiLabelValue  \"[c][4ace69]+50[-][/c]\"\n", bubbles);
        }

        [Fact]
        public void HonorRankRisesWithItsItemsAndPastKnightOnceWhatTheRoleWearsRaisesItsPower()
        {
            const string Honor = Players.Ui + "ui_honortitle_mainwindow(Clone)";
            const string Promotion = Honor + "/m_uiHonorDetailsPanel/m_btnPromotion/m_btnCollider";
            const string Cell = Players.Ui + "ui_backpack_mainwindow(Clone)/m_aListControl/backpackwindow_itemmodel(Clone)";
            const string Equip = High + "ui_comparewindow(Clone)/trsTips/ui_commonitemtipswindow(Clone)/m_uiTableMidRightBtnGroup/itemtips_detail_buttonmodel(Clone)#2/m_uiClickToggle";
            PlayerRun hugo = m_players.InWorld("hugo");

            OpenFromRoleWindow(hugo, "m_uiHonorBtn/m_btnCollider");
            hugo.WaitFor(Honor + "/m_uiHonorText  \"Squire\"\n");
            hugo.Click(Promotion);
            // The rank's properties raise the power (600 of a new role: its attack, worn sword, instruments and title, its
            // hit points, head frame's and chat bubble's) by their weight, which its level-up panel shows.
            string risen = hugo.WaitFor(Honor + "/m_uiHonorText  \"Knight\"\n");
            Assert.Contains(Honor + "/m_uiHonorUpLevelPanel/m_uiAddFight  \"50\"\n", risen);
            RoleState role = m_players.Role("hugo");
            Assert.Equal(2, role.HonorRank);
            Assert.Equal(4, role.Count(RoleState.StrengthenStone));
            // Back from the level-up panel (a tap on its backdrop), the next rank asks for 700 power.
            hugo.ClickUntil(Honor + "/m_uiHonorUpLevelPanel/ui_commonblackbgwindow(Clone)", Promotion + "\n");
            hugo.Click(Promotion);
            hugo.WaitFor(Notice("Reach a power of 700 to rise."));
            Assert.Equal(2, role.HonorRank);
            // The robe put on adds its hit points and attack: the power passes 700 and the rank rises.
            hugo.Click(Honor + "/m_uiBtnClose");
            hugo.WaitFor(screen => !screen.Contains(Honor + "\n"), "the honor window closed");
            hugo.Click(Main + "/OnClickHead");
            hugo.WaitFor(Cell + "/OnSelected\n");
            hugo.Click(Cell + "/OnSelected");
            hugo.WaitFor(screen => screen.Replace("\n", "").Contains("]Cloth robe[-][/c]\""), "the robe's tips");
            hugo.Click(Equip);
            // 750 with the sword's and the robe's added attack at 10 (rolled 5 to 15, an attack weighing 5): 700 or more.
            int power = 700 + 5 * (Players.SwordsAddedAttack(role) - 10) + 5 * (int)role.Equips.Find(e => e.itemModelId == RoleState.ClothRobe).propInfo.Find(p => p.propType == 3).propValue;
            hugo.WaitFor(Main + "/m_aLabelGS  \"" + power + "\"\n");
            Assert.Equal(power, role.Info.battlePower);
            hugo.Click(Players.Ui + "ui_roleinfowindow(Clone)/m_uiHonorBtn/m_btnCollider");
            hugo.WaitFor(Promotion + "\n");
            hugo.Click(Promotion);
            hugo.WaitFor(Honor + "/m_uiHonorText  \"Baron\"\n");
            Assert.Equal(3, role.HonorRank);
            // Baron is power_rank's last row: back from the level-up panel the details show the top rank's view, and a
            // stone more in the bag (the next rank's items it counted are gone) throws nothing.
            m_players.Server.SessionOf("hugo").GiveItem(RoleState.StrengthenStone, 1);
            string top = hugo.ClickUntil(Honor + "/m_uiHonorUpLevelPanel/ui_commonblackbgwindow(Clone)", Honor + "/m_uiHonorDetailsPanel/m_objMaxLevelSwitch\n");
            hugo.Type("frames 30\n");
            hugo.Show();
            Assert.DoesNotContain(Honor + "/m_uiHonorDetailsPanel/m_objUnMaxLevelSwitch\n", top);
            Assert.DoesNotContain("UiHonorDetailsPanel.UpdateBagUpdate", hugo.Errors);
        }

        [Fact]
        public void HonorArticlesOpenWithTheirRankAndALockedOneGivesTheNotice()
        {
            const string Details = Players.Ui + "ui_honortitle_mainwindow(Clone)/m_uiHonorDetailsPanel";
            PlayerRun iris = m_players.InWorld("iris");

            OpenFromRoleWindow(iris, "m_uiHonorBtn/m_btnCollider");
            iris.WaitFor(Details + "/Article1/m_UnOpenSwitch/m_uiUnOpenText  \"[ff0000]Opens at the rank of Knight.\"\n");
            iris.Click(Details + "/Article2/m_btnCollider");
            iris.WaitFor(Notice("Opens at the rank of Baron."));
            // The role's energy (Assets_BreakChance, the declared Energy) beside the next rank's, as its coin changes.
            m_players.Server.SessionOf("iris").AddCoin(14, 50);
            iris.WaitFor(Details + "/m_uiNeedEnergy  \"[00ff00]50[-][65B2D6]/0\"\n");
            // The compass opens with the second rank; its click reaches the article window, whose model the source
            // never sets up, so no window opens.
            iris.Click(Details + "/m_btnPromotion/m_btnCollider");
            iris.WaitFor(Players.Ui + "ui_honortitle_mainwindow(Clone)/m_uiHonorText  \"Knight\"\n");
            string open = iris.ClickUntil(Players.Ui + "ui_honortitle_mainwindow(Clone)/m_uiHonorUpLevelPanel/ui_commonblackbgwindow(Clone)", Details + "/Article1/m_uiArticleName  \"Compass\"\n");
            iris.Click(Details + "/Article1/m_btnCollider");
            Assert.DoesNotContain("ui_honortitle_skilllwindow", iris.Show());
            Assert.DoesNotContain("Opens at the rank of Knight.", open);
            // The energy's tip is shown on a click for its time (ClickShowTime, the tip's E_BubbleType_Block): over a
            // black background, and closed again once its three seconds are over.
            string tip = iris.ClickUntil(Details + "/m_btnEnergyDetails", High + "roleinfowindow_rolecurrency_staminatips(Clone)/uiSpriteBackground/m_uiRoleInfoCurrencyTipLabel  \"Energy: each promotion to the next rank spends it.\"\n");
            Assert.Contains(High + "roleinfowindow_rolecurrency_staminatips(Clone)/ui_commonblackbgwindow(Clone)\n", tip);
            iris.WaitFor(screen => !screen.Contains("roleinfowindow_rolecurrency_staminatips"), "the energy's tip closed after its time");
            // The ranks' overview marks the rank passed (its state Satisfy, the row's Award) as had, and names each rank
            // (the row's Title, the rank's Name).
            iris.Click(Details + "/m_btnDetails");
            string ranks = iris.WaitFor(High + "ui_honortitle_detailwindow(Clone)/m_uiListControl/honortitle_detailwindow_model(Clone)/m_uiHonorHasBeen\n");
            Assert.Contains(High + "ui_honortitle_detailwindow(Clone)/m_uiListControl/honortitle_detailwindow_model(Clone)/m_uiHonorName  \"Knight\"\n", ranks);
        }

        [Fact]
        public void AchievementPageGivesAFinishedAchievementsRewardAndTheStampPageShowsItsStamp()
        {
            const string Item = "ui_achievement_achievementwindow(Clone)/m_aRENLABEXListControl/achievementwindow_achievement2model(Clone)";
            const string Album = "ui_achievement_philatelywindow(Clone)/Album2";
            PlayerRun ada = m_players.InWorld("ada");
            const string Notice = "ui_achievement_philatelytipswindow(Clone)/m_uiCollider";
            // Wearing a title finishes the achievement of it and gets its stamp (566), whose notice (StampSetWindow, the
            // stamp page's type) opens the achievement frame: on that achievement's page while its reward waits.
            OpenFromRoleWindow(ada, "m_uiBtnSetTitle");
            ada.Click(High + "ui_designationwindow(Clone)/m_uiTitleDetailPanel/m_uiBtnUse");
            string worn = ada.WaitFor(Notice + "\n");
            ada.Click(PathOf(worn, Notice));
            string page = ada.WaitFor(Item + "/m_uiBtnGetAchievementAward\n");
            ada.Click(PathOf(page, Item + "/m_uiBtnGetAchievementAward"));
            string taken = ada.WaitFor(Item + "/m_ObjIconFinish\n");
            // The frame's third tab, on the root the frame opened on.
            string root = PathOf(taken, "ui_achievement_achievementwindow(Clone)").Replace("ui_achievement_achievementwindow(Clone)", "");
            ada.Click(root + "ui_commonbigbgwindow(Clone)/m_uiTableBtnGroup/commonbigbgwindow_togglemodel(Clone)#3/m_uiToggle");
            string stamps = ada.WaitFor(Album + "/Place2/philatelywindow_stamp2model(Clone)/m_uiStampName");

            Assert.Contains(Item + "/m_uiAchName  \"Titled\"\n", taken);
            Assert.Equal(1, m_players.Role("ada").Count(30100001));
            Assert.Contains(Album + "/Place1/philatelywindow_stamp2model(Clone)/m_uiObjHaveStamp\n", stamps);
            Assert.Contains(Album + "/Place1/philatelywindow_stamp2model(Clone)/m_uiStampName  \"Title stamp\"\n", stamps);
            Assert.Contains(Album + "/Place2/philatelywindow_stamp2model(Clone)/m_uiObjUnHave\n", stamps);
        }

        [Fact]
        public void BecomeStrongerOpensAWaysWindowAndAWayAboveTheRolesLevelGivesTheNotice()
        {
            const string Way = Players.Ui + "ui_strong_strongmainwindow(Clone)/m_uiTableBecomeStrongOther/strongmainwindow_taskmodel(Clone)";
            PlayerRun bea = m_players.InWorld("bea");

            string ways = Players.OpenFunction(bea, 79002911, Way + "/m_uiLabelName  \"Hexagrams\"\n");
            bea.Click(Way + "#2/m_uiBtnGo");
            bea.WaitFor(Notice("Reach Level 30 to open this."));
            bea.Click(Way + "/m_uiBtnGo");
            bea.WaitFor(Players.Ui + "ui_mounts_mainwindow(Clone)/m_aUiMount/m_uiLabelName  \"Brown horse\"\n");

            Assert.Contains(Way + "/m_uiLabelName  \"Mount\"\n", ways);
            Assert.Contains(Way + "/m_uiLabelName  \"Hexagrams\"\n", ways);
        }

        [Fact]
        public void SamsaraGivesTheDaysRewardOnceAndPassesAMirrorAtItsLevelWhoseBoxGivesItsFirstRewardAndBelowItGivesTheNotice()
        {
            const string Samsara = Players.Ui + "ui_samsara_mainwindow(Clone)";
            const string Dawn = Samsara + "/m_uiListControl/m_arrSamsaraGroup0/m_uiSamsaraLevelTra0/samsara_level_cream_model(Clone)";
            const string Preview = Players.Ui + "ui_commontooltipitemwindow(Clone)";
            PlayerRun sam = m_players.InWorld("sam");
            RoleState role = m_players.Role("sam");

            Players.OpenFunction(sam, 79002907, Samsara + "/m_uiUpAward/m_uiRedPoint\n");
            // The first mirror's box before it is passed shows its first reward (nothing is sent).
            sam.Click(Dawn + "/m_objBox");
            string preview = sam.WaitFor(Preview + "/m_uiLabelCostTitle  \"The first clear reward of Mirror of Dawn\"\n");
            sam.Click(Preview + "/LeftBtnClick");
            sam.Click(Samsara + "/m_btnStartChallenge");
            sam.WaitFor(Notice("Your level is too low to challenge this mirror."));
            sam.Click(Samsara + "/m_btnAward");
            string taken = sam.WaitFor(Samsara + "/m_uiUpAward/m_objNoHasAward\n");
            // At level 10 the challenge fights the mirror's boss (auto fight fells it) and passes the mirror.
            m_players.Server.SessionOf("sam").AddExp(45000);
            sam.WaitFor(Main + "/m_aLabelLevel  \"10\"\n");
            sam.Click(Samsara + "/m_btnStartChallenge");
            sam.WaitFor(Players.Ui + "ui_samsara_endwindow(Clone)/m_uiResultWin/m_uiPassTips  \"Mirror of Dawn passed: the next mirror is open.\"\n");
            int stones = role.Count(RoleState.StrengthenStone);
            // Back in town the window opens on the next mirror; the passed one's box takes its first reward (957 -> 116, 958).
            sam.Click(Players.Ui + "ui_samsara_endwindow(Clone)/m_uiResultWin/m_uiBtnLeave");
            sam.WaitFor(Samsara + "/m_uiSamsaraLevelName  \"Mirror of Dusk\"\n");
            Assert.Equal(new[] { 44000001 }, role.SamsaraFirstRewards);
            // (The window asks for the mirrors as it opens, 955 -> 956: a box clicked before their answer shows its reward again.
            // Each is clicked once as it shows: a click queued behind the one that took the box would find it gone.)
            bool boxClicked = false, previewClosed = false;
            sam.WaitFor(screen =>
            {
                bool taken = screen.Contains(Dawn + "/m_uiLabelName  \"Mirror of Dawn\"\n") && !screen.Contains(Dawn + "/m_objBox\n");
                if (!taken && screen.Contains(Preview + "\n"))
                {
                    if (!previewClosed)
                    {
                        sam.Click(Preview + "/LeftBtnClick");
                        previewClosed = true;
                        boxClicked = false;
                    }
                }
                else if (!taken)
                {
                    previewClosed = false;
                    boxClicked = boxClicked && screen.Contains(Dawn + "/m_objBox\n");
                    if (!boxClicked && screen.Contains(Dawn + "/m_objBox\n"))
                    {
                        sam.Click(Dawn + "/m_objBox");
                        boxClicked = true;
                    }
                }
                return taken;
            }, "the box taken");

            Assert.Contains(Samsara + "/m_uiSamsaraLevelName  \"Mirror of Dawn\"\n", taken);
            Assert.DoesNotContain(Samsara + "/m_uiUpAward/m_uiRedPoint\n", taken);
            Assert.Contains(Preview + "/m_trsCostItems/commonitem_smallitemmodel(Clone)/m_LabelName  \"Strengthening stone\"\n", preview);
            Assert.Equal(1, role.Count(30100001));
            Assert.Equal(44000001, role.SamsaraPassed);
            Assert.Equal(stones + 1, role.Count(RoleState.StrengthenStone));
            Assert.Empty(role.SamsaraFirstRewards);
        }

        [Fact]
        public void TransmigrationClearsTheFirstMirrorInItsWorldAndALaterOneGivesTheNotice()
        {
            const string Mirrors = Players.Ui + "ui_deviltown_mainwindow(Clone)";
            const string Level = Mirrors + "/m_uiListControl/deviltown_mainwindow_model(Clone)";
            PlayerRun tom = m_players.InWorld("tom");

            Players.OpenFunction(tom, 79002908, Level + "/m_uiCurrentlevel  \"Devil of the Den\"\n");
            tom.Click(Level + "#2/m_btnTransmigrationLevel");
            tom.WaitFor(Notice("Clear the levels before it first."));
            tom.Click(Level + "/m_btnTransmigrationLevel");
            tom.WaitFor(Mirrors + "/m_uiTransmigrationLevelName  \"Devil of the Den\"\n");
            tom.Click(Mirrors + "/m_btnStartChallenge");
            tom.WaitFor("\nMapConfig2001\n");
            // Auto fight fells the mirror's boss: the row is cleared, which opens the next.
            tom.WaitFor(Players.Ui + "ui_deviltown_endwindow(Clone)/m_uiResultWin/m_uiPassTips  \"Devil of the Den cleared.\"\n");

            Assert.Equal(43000001, m_players.Role("tom").TransmigrationCleared);
        }

        [Fact]
        public void FootmarkIsShownAndLevelsUpWithItsItemsAndALockedOneGivesTheNotice()
        {
            const string Foot = Players.Ui + "ui_foot_mainwindow(Clone)";
            const string Cell = Foot + "/m_uiTableAllFootMark/foot_main_itemmodel(Clone)";
            const string LevelUp = Players.Ui + "ui_foot_strengthenwindow(Clone)";
            PlayerRun fern = m_players.InWorld("fern");

            Players.OpenFunction(fern, 79000245, Foot + "/m_aUiFootMark/m_uiLabelName  \"Dust trail\"\n");
            fern.Click(Cell + "#2/m_aCollider");
            fern.WaitFor(Foot + "/m_aUiFootMark/m_uiLabelName  \"Petal trail\"\n");
            fern.Click(Foot + "/m_aUiFootMark/m_aPutonCollider");
            fern.WaitFor(Notice("Opens at Grade 2."));
            fern.Click(Cell + "/m_aCollider");
            fern.WaitFor(Foot + "/m_aUiFootMark/m_uiLabelName  \"Dust trail\"\n");
            fern.Click(Foot + "/m_aUiFootMark/m_aPutonCollider");
            fern.WaitFor(screen => !screen.Contains(Foot + "/m_aUiFootMark/m_aPutonCollider\n"), "the footmark shown");
            Assert.Equal(29400001, m_players.Role("fern").FootMark);
            // The frame's second tab levels the footmark system up with a strengthening stone.
            fern.Click(Players.Ui + "ui_commonbigbgwindow(Clone)/m_uiTableBtnGroup/commonbigbgwindow_togglemodel(Clone)#2/m_uiToggle");
            fern.WaitFor(LevelUp + "/m_uiLabelProgressBar  \"0/20\"\n");
            fern.Click(LevelUp + "/m_ButtonFootMarkUpgrate");
            fern.WaitFor(LevelUp + "/m_uiLabelProgressBar  \"10/20\"\n");
            Assert.Equal(4, m_players.Role("fern").Count(RoleState.StrengthenStone));
        }

        [Fact]
        public void StarsAndTheSixteenWordsRiseWithTheirItemsAndTheHighestLevelGivesTheNotice()
        {
            const string Stars = Players.Ui + "ui_starsmainwindow(Clone)";
            const string Words = Players.Ui + "ui_sixteenmainwindow(Clone)";
            PlayerRun stella = m_players.InWorld("stella");
            RoleState role = m_players.Role("stella");

            Players.OpenFunction(stella, 79000239, Stars + "/m_uiLabelProgressBar  \"0/20\"\n");
            stella.Click(Stars + "/m_ButtonMountUpgrate");
            stella.WaitFor(Stars + "/m_uiLabelProgressBar  \"10/20\"\n");
            stella.ClickUntil(Stars + "/m_ButtonMountUpgrate", Stars + "/m_uiLabelProgressBar  \"0/20\"\n");
            Assert.Equal(2, role.StarLevel);
            // The table's second level is its last (a press within the button's cooldown after a rise is let go).
            stella.ClickUntil(Stars + "/m_ButtonMountUpgrate", Notice("This is at its highest level."));
            // The frame's second tab: the sixteen words.
            stella.Click(Players.Ui + "ui_commonbigbgwindow(Clone)/m_uiTableBtnGroup/commonbigbgwindow_togglemodel(Clone)#2/m_uiToggle");
            stella.WaitFor(Words + "/m_uiLabelProgressBar  \"0/20\"\n");
            stella.Click(Words + "/m_ButtonMountUpgrate");
            stella.WaitFor(Words + "/m_uiLabelProgressBar  \"10/20\"\n");
            Assert.Equal(2, role.Count(RoleState.StrengthenStone));
        }

        [Fact]
        public void RoleDetailsShowTheRolesCardAndItsPropertiesTab()
        {
            const string Details = Players.Ui + "ui_playerinfo_mainwindow(Clone)";
            const string Attack = Details + "/theProporty_Pos/playerinfo_propertytitlemodel(Clone)/m_trsAttrGroup/playerinfo_propertymodel(Clone)/m_arrAttrContent0/m_aAttr";
            PlayerRun rose = m_players.InWorld("rose");

            string card = Players.OpenFunction(rose, 79002912, Details + "/theName  \"" + m_players.Role("rose").Info.roleName + "\"\n");
            Assert.Contains(Details + "/theLevel  \"1\"\n", card);
            Assert.DoesNotContain(Details + "/theProprtyPanel\n", card);
            rose.Click(Details + "/OnClickTheProporty");
            string properties = rose.WaitFor(Details + "/theProprtyPanel\n");
            Assert.Contains(Attack + "Name  \"Attack\"\n", properties);
            // The role's attack: its own, its worn sword's, its instruments' and its title's; the card shows its power.
            Assert.Contains(Attack + "Value  \"" + (60 + Players.SwordsAddedAttack(m_players.Role("rose"))) + "\"\n", properties);
            Assert.Contains(Details + "/theFightNum  \"" + m_players.Role("rose").Info.battlePower + "\"\n", card);
            // The card's backdrop closes it; with its model gone the next window opens on the 2D root, not the high one.
            rose.Click(Details + "/ui_commonblackbgwindow(Clone)");
            Players.OpenFunction(rose, 79000032, Players.Ui + "ui_commonranklistwindow(Clone)\n");
        }

        [Fact]
        public void InstrumentAndItsSkillRiseWithTheirItemsAndTooFewGiveTheNotice()
        {
            const string Window = Players.Ui + "ui_instrument_mainwindow(Clone)";
            const string Attack = Window + "/m_UpgradePanel/m_uiTabProps/instrument_mainwindow_strengthenmodel(Clone)/m_lab_value";
            const string Skill = Window + "/m_SkillUpgradePanel";
            PlayerRun faye = m_players.InWorld("faye");

            string list = Players.OpenFunction(faye, 79002913, Attack + "  \"5\"\n");
            Assert.Contains(Window + "/m_FaQiListPanel/m_curveListPanel/m_BezierPointParent/instrument_mainwindow_leftlistmodel(Clone)/m_labItemName  \"The Jade Banner\"\n", list);
            faye.Click(Window + "/m_UpgradePanel/m_objUpgrade");
            faye.WaitFor(Attack + "  \"15\"\n");
            // The next level costs three stones again; two are left.
            faye.Click(Window + "/m_UpgradePanel/m_objUpgrade");
            faye.WaitFor(Notice("Not enough materials."));
            // Its skill (sacrifice_instrument_skillup) rises a level for its stone (2640 -> 121, 2641); the next level needs
            // the instrument at stage 1, and the window shows that in place of the button.
            faye.Click(Window + "/m_listControl/instrument_mainwindow_skillmodel(Clone)/m_Toggle");
            faye.WaitFor(Skill + "/m_lab_CurDes  \"Not learned yet\"\n");
            faye.Click(Skill + "/m_objUpgrade");
            string risen = faye.WaitFor(Skill + "/m_lab_CurDes  \"Attack +5\"\n");
            Assert.Contains(Skill + "/m_objUnUpdate/m_LabUnUpdate  \"Raise the instrument to stage 1 first.\"\n", risen);
            Assert.DoesNotContain(Skill + "/m_objUpgrade\n", risen);
            // Stage 1 is the instrument's level 11 (a stage is ten levels): nine rises more, and the skill's second level.
            m_players.Server.SessionOf("faye").GiveItem(RoleState.StrengthenStone, 30);
            faye.ClickUntil(Window + "/m_UpgradePanel/m_objUpgrade", Attack + "  \"330\"\n");
            faye.WaitFor(Window + "/m_labLevel  \"Stage 1\"\n");
            faye.Click(Window + "/m_listControl/instrument_mainwindow_skillmodel(Clone)/m_Toggle");
            faye.Click(Skill + "/m_objUpgrade");
            faye.WaitFor(Skill + "/m_lab_CurDes  \"Attack +10\"\n");
            Assert.Equal(11, m_players.Role("faye").FaQiLevels[1]);
            Assert.Equal(2, m_players.Role("faye").FaQiSkillLevel(1, 1));
            Assert.Equal(3, m_players.Role("faye").Count(RoleState.StrengthenStone));
        }

        [Fact]
        public void FashionWindowShowsTheLookActivatesItForItsCostAndWearsIt()
        {
            const string Detail = Players.Ui + "ui_surface_mainwindow2_new(Clone)/m_objDetailRoot/surfacemainwindow2_shuxingmodel_new(Clone)";
            PlayerRun tess = m_players.InWorld("tess");

            string look = Players.OpenFunction(tess, 79002905, Detail + "/m_uiLabelName  \"[c][ededed]Traveller's clothes[-][/c]\"\n");
            Assert.Contains(Detail + "/m_uiModelAppreancePanel/m_uiCommonSmallItemPanel/m_LabelNumber  \"[c][42fd7a]5[-][/c]/1\"\n", look);
            Assert.Contains(Players.Ui + "ui_surface_mainwindow2_new(Clone)/m_uiLabelUse  \"Get\"\n", look);
            // Its activation takes the stone: the role has the fashion, which it may now use.
            tess.Click(Detail + "/m_uiModelAppreancePanel/m_uiBtnActiveOrColor");
            tess.WaitFor(Players.Ui + "ui_surface_mainwindow2_new(Clone)/m_uiLabelUse  \"Use\"\n");
            Assert.Contains(1, m_players.Role("tess").Fashions);
            Assert.Equal(4, m_players.Role("tess").Count(RoleState.StrengthenStone));
            // Used, it is worn (622 -> 623): its list cell shows it in use.
            tess.Click(Players.Ui + "ui_surface_mainwindow2_new(Clone)/m_uiBuyBtn");
            tess.WaitFor(Players.Ui + "ui_surface_mainwindow2_new(Clone)/scrollTable/surfacemainwindow2_listmodel_new(Clone)/m_uiSpriteUsing\n");
            Assert.Equal(1, m_players.Role("tess").WornFashion);
        }

        [Fact]
        public void FashionBuyTakesTheGoodsJadeAndAGoodOfMoreJadeSendsNothing()
        {
            const string Window = Players.Ui + "ui_0yuanpurchasewindow(Clone)";
            PlayerRun fiona = m_players.InWorld("fiona");

            string goods = Players.OpenFunction(fiona, 79000237, Window + "/obj_BuyRoot/Label_BuyCostNum  \"60\"\n");
            Assert.Contains(Window + "/itemTaIble/commonitem_smallitemmodel(Clone)/m_LabelName  \"Strengthening stone\"\n", goods);
            Assert.Contains(Window + "/Label_TakeBack  \"60 Jade back in 7 days\"\n", goods);
            fiona.Click(Window + "/obj_BuyRoot/obj_BuyBtn");
            string bought = fiona.WaitFor(Window + "/m_ObjItemReceiveBtn/Label_TimeCounting  \"7 days left\"\n");
            Assert.DoesNotContain("/Label_BuyCostNum", bought);
            RoleState role = m_players.Role("fiona");
            Assert.Equal(40, role.Coin(3));
            Assert.Equal(8, role.Count(RoleState.StrengthenStone));
            // The second good costs 300 Jade: the code opens no window for Jade and sends nothing (the window opened
            // again, after the server's answer, shows the first good bought and the second not).
            fiona.Click(Window + "/btnTable/toggle_model(Clone)#2/tabBtn");
            fiona.WaitFor(Window + "/obj_BuyRoot/Label_BuyCostNum  \"300\"\n");
            fiona.Click(Window + "/obj_BuyRoot/obj_BuyBtn");
            fiona.Click(Window + "/CloseBtn");
            fiona.WaitFor(screen => !screen.Contains(Window + "\n"), "the window closed");
            Players.OpenFunction(fiona, 79000237, Window + "/m_ObjItemReceiveBtn\n");
            Assert.False(role.FashionBuys.ContainsKey(2));
            Assert.Equal(40, role.Coin(3));
            fiona.Click(Window + "/CloseBtn");
        }

        [Fact]
        public void FashionBuysCountdownFallsOnlyWithTheServersTimeWhileItsGoodsAreChosenAgainAndAgain()
        {
            const string Window = Players.Ui + "ui_0yuanpurchasewindow(Clone)";
            const string Tab = Window + "/btnTable/toggle_model(Clone)";
            PlayerRun wren = m_players.InWorld("wren");
            // The minutes left of "Ends in 6 d 23 h 59 min".
            Func<string, int> minutesLeft = screen =>
            {
                var left = Regex.Match(screen, Regex.Escape(Window + "/activityTime  \"") + "Ends in (\\d+) d (\\d+) h (\\d+) min\"");
                Assert.True(left.Success, "no countdown");
                return int.Parse(left.Groups[1].Value) * 1440 + int.Parse(left.Groups[2].Value) * 60 + int.Parse(left.Groups[3].Value);
            };

            int first = minutesLeft(Players.OpenFunction(wren, 79000237, Window + "/activityTime  \"Ends in "));
            // Each good chosen starts its countdown again, with a tick in the next frame: 130 ticks of each good in a
            // few seconds, which must not count as 130 seconds gone.
            for (int i = 0; i < 130; i++)
            {
                wren.Type("click " + Tab + "#2/tabBtn\nframes 1\nclick " + Tab + "/tabBtn\nframes 1\n");
            }
            Assert.InRange(minutesLeft(wren.Show()), first - 1, first);
            wren.Click(Window + "/CloseBtn");
        }

        [Fact]
        public void ProfessionIsLearnedOnceTheLevelGivesAPlaceAndNotBefore()
        {
            const string Window = Players.Ui + "ui_secondjob_secondjobmainwindow(Clone)";
            const string Detail = Window + "/detailPage";
            const string Row = Window + "/listPage/professionsTable/secondjobmainwindow_secondjobmodel(Clone)";
            PlayerRun paul = m_players.InWorld("paul");

            string list = Players.OpenFunction(paul, 79002903, Row + "/nameLabel  \"Herbalism\"\n");
            Assert.Contains(Row + "/stateLabel  \"Opens at Level 30.\"\n", list);
            paul.Click(Row);
            paul.WaitFor(Detail + "/studyBtnLabel  \"Learn\"\n");
            // At level 1 no profession may be learned yet (professionconfig's interest_level): the notice, nothing sent.
            paul.Click(Detail + "/studyBtn");
            paul.WaitFor(Notice("You cannot learn another profession yet."));
            Assert.Empty(m_players.Role("paul").Professions);
            // What levels 1 to 29 need (playerlevel): level 30 gives a place.
            m_players.Server.SessionOf("paul").AddExp(435000);
            paul.WaitFor(Players.MainWindow + "  \"30\"\n");
            paul.Click(Detail + "/studyBtn");
            RoleState role = m_players.Role("paul");
            paul.WaitFor(screen => role.Professions.Contains(60000001), "the profession learned");
            // Learned, the frame opens again on the profession's own page (Profession_Study, its detail tab).
            paul.WaitFor(Players.Ui + "ui_secondjob_majormainwindow(Clone)/infoPanel/nameLabel  \"Herbalism\"\n");
            // The window opened again lists it learned.
            paul.Click(Players.Ui + "ui_secondjob_commonbigbgwindow(Clone)/m_uiCloseBtn");
            paul.WaitFor(screen => !screen.Contains(Window + "\n"), "the window closed");
            string learned = Players.OpenFunction(paul, 79002903, Row + "/stateLabel  \"Learned\"\n");
            // The detail page is hidden with the list shown, and its row's page shows it learned: its button forgets it.
            Assert.DoesNotContain("studyBtnLabel", learned);
            paul.Click(Row);
            string detail = paul.WaitFor(Detail + "/studyBtnLabel  \"Forget\"\n");
            Assert.Contains(Detail + "/infoPanel/stateLabel  \"Learned\"\n", detail);
            // The list page is hidden with the page shown.
            Assert.DoesNotContain("/professionsTable/", detail);
            Assert.Equal(new[] { 60000001 }, role.Professions);
        }

        [Fact]
        public void LearnedProfessionsTabMakesItsFormulaAndItsNotesRaiseItsLevel()
        {
            const string Frame = Players.Ui + "ui_secondjob_commonbigbgwindow(Clone)";
            const string Row = Players.Ui + "ui_secondjob_secondjobmainwindow(Clone)/listPage/professionsTable/secondjobmainwindow_secondjobmodel(Clone)";
            const string Tab = Frame + "/m_uiTableBtnGroup/secondjobcommonbigbgwindow_togglemodel(Clone)";
            const string Detail = Players.Ui + "ui_secondjob_majormainwindow(Clone)";
            const string Upgrade = Detail + "/rightHook/majormainwindow_upgrade(Clone)";
            PlayerRun hana = m_players.InWorld("hana");
            RoleState role = m_players.Role("hana");
            m_players.Server.SessionOf("hana").AddExp(435000);
            hana.WaitFor(Players.MainWindow + "  \"30\"\n");
            Players.OpenFunction(hana, 79002903, Row + "/nameLabel  \"Herbalism\"\n");
            hana.Click(Row);
            hana.Click(Players.Ui + "ui_secondjob_secondjobmainwindow(Clone)/detailPage/studyBtn");
            hana.WaitFor(Detail + "/infoPanel/levelLabel  \"Level 1\"\n");
            hana.Click(Frame + "/m_uiCloseBtn");
            hana.WaitFor(screen => !screen.Contains(Frame + "\n"), "the frame closed");
            // Opened again, the learned profession's own tab (79000125) comes first: its formula made (1255 -> 1252, 1256).
            Players.OpenFunction(hana, 79002903, Tab + "/m_uiLabelName  \"Herbalism\"\n");
            hana.ClickUntil(Tab + "/m_uiToggle", Detail + "/rightHook/majormainwindow_manufacture(Clone)/productName  \"Healing Potion\"\n");
            hana.Click(Detail + "/rightHook/majormainwindow_manufacture(Clone)/productBtn");
            hana.WaitFor(Detail + "/infoPanel/expProgressLabel  \"60/100\"\n");
            // What was made, shown after the making's effect.
            hana.WaitFor("/rewardedpopup_iconmodel(Clone)/theNum  \"1\"\n");
            // Its notes: none held gives the notice; one held and used (1257 -> 121, 1252, 1258) reaches its last level.
            hana.ClickUntil(Detail + "/upgradeBtn", Upgrade + "/itemUseTimesLabel  \"Uses left today: 5\"\n");
            hana.ClickUntil(Upgrade + "/upgradeBtn", Notice("You have no profession notes."));
            m_players.Server.SessionOf("hana").GiveItem(50000196, 1);
            hana.ClickUntil(Upgrade + "/upgradeBtn", Detail + "/infoPanel/levelLabel  \"Level 2\"\n");
            hana.WaitFor(Detail + "/infoPanel/expProgressLabel  \"Highest level\"\n");
            hana.WaitFor(Upgrade + "/itemUseTimesLabel  \"Uses left today: 4\"\n");

            Assert.Equal(1, role.Count(30100001));
            Assert.Equal(4900, role.Coin(2));
            Assert.Equal(0, role.Count(50000196));
        }

        [Fact]
        public void PetBattleTabShowsTheLeaderAndItsCancelTakesThePetOutOfTheTeam()
        {
            const string Team = Players.Ui + "ui_pet_captainwindow(Clone)";
            PlayerRun leo = m_players.InWorld("leo");

            Players.OpenFunction(leo, 79000107, Players.Ui + "ui_pet_mainwindow(Clone)/m_uiPetNum");
            leo.Click(Players.Ui + "ui_commonbigbgwindow(Clone)/m_uiTableBtnGroup/commonbigbgwindow_togglemodel(Clone)#2/m_uiToggle");
            // The team sent on entering the world: the role's pet leads it.
            string team = leo.WaitFor(Team + "/m_uiPetDetailsInfo/m_uiPetName  \"[c][ededed]Spirit fox[-][/c]\"\n");
            // A place above the role's level (petconfig's formation_openlevel) shows the level it opens at.
            Assert.Contains(Team + "/m_uiPetTeammate1/m_uiUnOpenPetPosText  \"Opens at Level 30\"\n", team);
            leo.Click(Team + "/m_uiPetDetailsInfo/m_uiBtnPetSetUpBattle");
            leo.WaitFor(Team + "/m_uiPetDetailsInfo/m_uiNoHasPetSwitch\n");
            Assert.Equal(0, m_players.Role("leo").PetPosition);
        }

        [Fact]
        public void MountRefitFitsAPartFromTheBagAndRefitsItAndALockedPlaceOrTooFewItemsGiveTheNotice()
        {
            const string Refit = Players.Ui + "ui_mounts_refitwindow(Clone)";
            const string Part = Refit + "/m_aMountPartItemPanel/m_uiTableTitle/refitwindow_refitpartmodel(Clone)";
            const string Component = Players.Ui + "ui_mounts_refitcomponentwindow(Clone)";
            PlayerRun remy = m_players.InWorld("remy");
            m_players.Server.SessionOf("remy").GiveMountPart(54100001);

            Players.OpenFunction(remy, 79000060, Players.Ui + "ui_mounts_mainwindow(Clone)/m_aUiMount/m_uiLabelName");
            // The frame's third tab: the mount's places (mountbase_hole), the second one locked below its grade.
            remy.Click(Players.Ui + "ui_commonbigbgwindow(Clone)/m_uiTableBtnGroup/commonbigbgwindow_togglemodel(Clone)#3/m_uiToggle");
            remy.WaitFor(Refit + "/m_aDashboard/m_arrHoles1/m_objUnLock\n");
            remy.Click(Refit + "/m_aDashboard/m_arrHoles1/m_uiToggleHole");
            remy.WaitFor(Notice("Opens at the mount's second grade."));
            // The first place lists the saddle in the bag; its equip button fits it.
            remy.Click(Refit + "/m_aDashboard/m_arrHoles0/m_uiToggleHole");
            remy.WaitFor(Part + "/m_uiLabelMountPartName  \"Leather saddle\"\n");
            remy.Click(Part + "/m_uiBtnEquip");
            remy.WaitFor(Refit + "/m_aDashboard/m_arrHoles0/m_uiSpriteIcon\n");
            RoleState role = m_players.Role("remy");
            Assert.Equal(54100001, role.MountHoles[15030001].itemModelId);
            Assert.Empty(role.MountParts);
            // The fitted part's refit window: its para1's three stones roll its added property; a second refit lacks them.
            remy.Click(Refit + "/m_aDashboard/m_arrHoles0/m_uiToggleHole");
            remy.WaitFor(Refit + "/m_aMountPartItemPanel/m_uiLabelName  \"Leather saddle\"\n");
            remy.Click(Refit + "/m_aMountPartItemPanel/m_uiButtonRefit");
            remy.WaitFor(Component + "/Material0/m_uiNumber  \"[4ace69]5[-]/3\"\n");
            remy.Click(Component + "/m_uiRefitButton");
            remy.WaitFor(Component + "/m_uiTable/refitcomponentwindow_attributemodel(Clone)/m_uiAttributeName  \"Attack\"\n");
            remy.Click(Component + "/m_uiRefitButton");
            remy.WaitFor(Notice("Not enough materials."));
            Assert.Equal(2, role.Count(RoleState.StrengthenStone));
            Assert.InRange(Assert.Single(role.MountHoles[15030001].addProps).propValue, 5, 15);
        }

        [Fact]
        public void MountRefitWithABlueprintTakesItWithTheMaterialsAndNoBlueprintGivesTheNotice()
        {
            const string Refit = Players.Ui + "ui_mounts_refitwindow(Clone)";
            const string Component = Players.Ui + "ui_mounts_refitcomponentwindow(Clone)";
            const string Chooser = Component + "/mChildAttachHook/strengthenwindow_materialwindow(Clone)";
            const string Blueprint = Chooser + "/m_aMaterialTabel/bigchatselected_equipitemmodel(Clone)";
            PlayerRun rhea = m_players.InWorld("rhea");
            GameSession session = m_players.Server.SessionOf("rhea");
            session.GiveMountPart(54100001);

            Players.OpenFunction(rhea, 79000060, Players.Ui + "ui_mounts_mainwindow(Clone)/m_aUiMount/m_uiLabelName");
            rhea.Click(Players.Ui + "ui_commonbigbgwindow(Clone)/m_uiTableBtnGroup/commonbigbgwindow_togglemodel(Clone)#3/m_uiToggle");
            rhea.Click(Refit + "/m_aDashboard/m_arrHoles0/m_uiToggleHole");
            rhea.Click(Refit + "/m_aMountPartItemPanel/m_uiTableTitle/refitwindow_refitpartmodel(Clone)/m_uiBtnEquip");
            rhea.WaitFor(Refit + "/m_aDashboard/m_arrHoles0/m_uiSpriteIcon\n");
            rhea.Click(Refit + "/m_aDashboard/m_arrHoles0/m_uiToggleHole");
            rhea.Click(Refit + "/m_aMountPartItemPanel/m_uiButtonRefit");
            // The blueprint slot lists the bag's blueprints for the place (E_Drawing items whose para3 names its hole): none yet.
            rhea.Click(Component + "/m_uiAddbutton");
            rhea.WaitFor(Notice("You have no blueprint for this part."));
            session.GiveItem(54500001, 1);
            string chooser = rhea.ClickUntil(Component + "/m_uiAddbutton", Blueprint + "/m_aName  \"[c][029810]Blueprint[-][/c]\"\n");
            Assert.Contains(Chooser + "/m_arrToggleList0/m_aName  \"Blueprints\"\n", chooser);
            rhea.Click(Blueprint + "/m_objClick");
            rhea.WaitFor(Component + "/m_uiRemovebutton\n");
            // The blueprint's refit (reformType 2) takes it with the part's three stones and rolls the added property.
            rhea.Click(Component + "/m_uiRefitButton");
            string refitted = rhea.WaitFor(Component + "/m_uiTable/refitcomponentwindow_attributemodel(Clone)/m_uiAttributeName  \"Attack\"\n");
            Assert.Contains(Component + "/m_uiAddbutton\n", refitted);
            RoleState role = m_players.Role("rhea");
            Assert.Equal(0, role.Count(54500001));
            Assert.Equal(2, role.Count(RoleState.StrengthenStone));
            Assert.InRange(Assert.Single(role.MountHoles[15030001].addProps).propValue, 5, 15);
        }

        [Fact]
        public void MountCombineMakesAFinerPartOfTwoAndNoneChosenGivesTheNotice()
        {
            const string Combine = Players.Ui + "ui_mounts_fabricatedwindow(Clone)";
            const string Part = Combine + "/m_uiMountCombineInfoPanel/m_uiTableMountCombine/mounts_fabricatedwindow_partmodel(Clone)";
            PlayerRun cora = m_players.InWorld("cora");
            GameSession session = m_players.Server.SessionOf("cora");
            session.GiveMountPart(54100001);
            session.GiveMountPart(54100001);

            Players.OpenFunction(cora, 79000060, Players.Ui + "ui_mounts_mainwindow(Clone)/m_aUiMount/m_uiLabelName");
            // The frame's fourth tab lists the saddle's place's parts in the bag.
            cora.Click(Players.Ui + "ui_commonbigbgwindow(Clone)/m_uiTableBtnGroup/commonbigbgwindow_togglemodel(Clone)#4/m_uiToggle");
            const string Saddle = Part + "/m_uiLabelMountPartName  \"[c][24ff71]Leather saddle[-][/c]\"\n";
            cora.WaitFor(screen => screen.Split(Saddle).Length == 3, "the two saddles listed");
            cora.Click(Combine + "/m_uiButtonCombine");
            cora.WaitFor(Notice("Choose two parts to combine."));
            cora.Click(Part + "/m_uiToggleSelect");
            cora.Click(Part + "#2/m_uiToggleSelect");
            cora.Click(Combine + "/m_uiButtonCombine");
            // The two saddles (mountbase_combine's materials) give the row's result, which the success window shows.
            cora.WaitFor(Players.Ui + "ui_mounts_febricatedcompletewindow(Clone)/m_uiLabelMountEquipName  \"Fine saddle\"\n");
            RoleState role = m_players.Role("cora");
            Assert.Equal(54100002, Assert.Single(role.MountParts).itemModelId);
        }

        [Fact]
        public void MountSpiritRisesForItsStonesAndTooFewGiveTheNotice()
        {
            const string Spirit = Players.Ui + "ui_mounts_animalwindow(Clone)";
            PlayerRun sven = m_players.InWorld("sven");

            Players.OpenFunction(sven, 79000060, Players.Ui + "ui_mounts_mainwindow(Clone)/m_aUiMount/m_uiLabelName");
            // The frame's fifth tab: the spirit beast's grade and its level's experience (mountbase_spiritlevel).
            sven.Click(Players.Ui + "ui_commonbigbgwindow(Clone)/m_uiTableBtnGroup/commonbigbgwindow_togglemodel(Clone)#5/m_uiToggle");
            string spirit = sven.WaitFor(Spirit + "/m_uiLabelProgressBar  \"0/20\"\n");
            Assert.Contains(Spirit + "/m_uiMountSpiritGadeLabel  \"First spirit grade\"\n", spirit);
            // Its level is of the spirit's grade: the star rise's panel shows, not the grade-up's.
            Assert.Contains(Spirit + "/m_traMountSpiritUpgratePanel\n", spirit);
            Assert.DoesNotContain(Spirit + "/m_traMountSpiritOrdersPanel\n", spirit);
            // The rise takes its level's three strengthening stones (1757 -> 121, 1758); the next one lacks them.
            sven.Click(Spirit + "/m_uiBtnActiveSpirit");
            sven.WaitFor(Spirit + "/m_uiLabelProgressBar  \"10/20\"\n");
            sven.ClickUntil(Spirit + "/m_uiBtnActiveSpirit", Notice("Not enough materials."));
            RoleState role = m_players.Role("sven");
            Assert.Equal(10, role.MountSpiritExp);
            Assert.Equal(2, role.Count(RoleState.StrengthenStone));
        }

        [Fact]
        public void ASpiritStoneIsSetInItsPlaceAndTakenOffIntoTheBag()
        {
            const string Stones = Players.Ui + "ui_mounts_conflictwindow(Clone)";
            const string Listed = Stones + "/m_aMountPartItemPanel/spiritStoneListControl/conflictwindow_rightmodel(Clone)";
            const string Release = Stones + "/m_aMountPartItemPanel/hasSpiritStoneRoot/m_uiBtnRelease";
            PlayerRun stan = m_players.InWorld("stan");
            m_players.Server.SessionOf("stan").Give(54300001, 2);

            Players.OpenFunction(stan, 79000060, Players.Ui + "ui_mounts_mainwindow(Clone)/m_aUiMount/m_uiLabelName");
            // The frame's sixth tab: the spirit stones' place (spirit_stone_hole, 20114) lists the bag's stones for it.
            stan.Click(Players.Ui + "ui_commonbigbgwindow(Clone)/m_uiTableBtnGroup/commonbigbgwindow_togglemodel(Clone)#6/m_uiToggle");
            stan.WaitFor(Listed + "/m_uiLabelMountPartName  \"Spirit stone\"\n");
            // A stone's equip button sets it in the place (20122 -> 20121, 20113); its release button takes it off (20120).
            stan.Click(Listed + "/m_uiBtnEquip");
            string set = stan.WaitFor(Release + "\n");
            Assert.Contains(Stones + "/m_aDashboard/m_arrHoles0/m_uiSpriteIcon\n", set);
            RoleState role = m_players.Role("stan");
            Assert.Equal(54300001, role.SpiritStonePlaces[1].itemModelId);
            stan.Click(Release);
            stan.WaitFor(Stones + "/m_aDashboard/m_arrHoles0/m_objUnSetup\n");
            Assert.Empty(role.SpiritStonePlaces);
            Assert.Equal(2, role.SpiritStones.Count);
        }

        [Fact]
        public void ASpiritStoneIsPutOnAndTakenOffFromItsTips()
        {
            const string Stones = Players.Ui + "ui_mounts_conflictwindow(Clone)";
            const string Button = Players.Ui + "ui_comparewindow(Clone)/trsTips/ui_commonitemtipswindow(Clone)/m_uiTableMidRightBtnGroup/itemtips_detail_buttonmodel(Clone)";
            PlayerRun sorrel = m_players.InWorld("sorrel");
            // Two stones: the set one shows in its place's root while another is listed for it.
            m_players.Server.SessionOf("sorrel").Give(54300001, 2);
            RoleState role = m_players.Role("sorrel");

            Players.OpenFunction(sorrel, 79000060, Players.Ui + "ui_mounts_mainwindow(Clone)/m_aUiMount/m_uiLabelName");
            sorrel.Click(Players.Ui + "ui_commonbigbgwindow(Clone)/m_uiTableBtnGroup/commonbigbgwindow_togglemodel(Clone)#6/m_uiToggle");
            // The listed stone's tips (UI_MountSpiritStone open) put it on (20122 -> 20121, 20113); the set stone's take it off.
            sorrel.Click(Stones + "/m_aMountPartItemPanel/spiritStoneListControl/conflictwindow_rightmodel(Clone)/m_objMountTips");
            sorrel.WaitFor(Button + "/m_uiBtnName  \"Equip\"\n");
            sorrel.Click(Button + "/m_uiClickToggle");
            sorrel.WaitFor(Stones + "/m_aMountPartItemPanel/hasSpiritStoneRoot/m_objMountTips\n");
            Assert.Equal(54300001, role.SpiritStonePlaces[1].itemModelId);
            sorrel.Click(Stones + "/m_aMountPartItemPanel/hasSpiritStoneRoot/m_objMountTips");
            sorrel.WaitFor(Button + "/m_uiBtnName  \"Take off\"\n");
            sorrel.Click(Button + "/m_uiClickToggle");
            sorrel.WaitFor(Stones + "/m_aDashboard/m_arrHoles0/m_objUnSetup\n");
            Assert.Empty(role.SpiritStonePlaces);
        }

        [Fact]
        public void ASpiritStoneIsRefinedByAnotherAndStonesAreCombinedOfTheirMaterials()
        {
            const string Stones = Players.Ui + "ui_mounts_conflictwindow(Clone)/m_aMountPartItemPanel";
            const string Refine = Players.Ui + "ui_mounts_refinewindow(Clone)";
            const string Cell = Refine + "/m_bagControlList/equipmentdecompose_itemmodel(Clone)";
            const string Compound = Players.Ui + "ui_mounts_compoundwindow(Clone)";
            const string Result = Players.Ui + "ui_mounts_accountwindow(Clone)";
            PlayerRun flint = m_players.InWorld("flint");
            GameSession session = m_players.Server.SessionOf("flint");
            RoleState role = m_players.Role("flint");
            session.Give(54300001, 2);

            Players.OpenFunction(flint, 79000060, Players.Ui + "ui_mounts_mainwindow(Clone)/m_aUiMount/m_uiLabelName");
            flint.Click(Players.Ui + "ui_commonbigbgwindow(Clone)/m_uiTableBtnGroup/commonbigbgwindow_togglemodel(Clone)#6/m_uiToggle");
            flint.Click(Stones + "/jinglianBtn");
            flint.WaitFor(screen => screen.Split(Cell + "/OnClickItem\n").Length == 3, "the two stones listed");
            // The first stone clicked is refined, the second given for it: its probability for the first's quality is 100.
            flint.Click(Cell + "/OnClickItem");
            flint.Click(Cell + "#2/OnClickItem");
            flint.WaitFor(Refine + "/m_GaiLvLabel  \"Success chance: 100%\"\n");
            // Its row's upgrade_cost is six strengthening stones, one more than a new role's.
            flint.Click(Refine + "/doBtn");
            flint.WaitFor(Notice("Not enough materials to refine it."));
            session.Give(RoleState.StrengthenStone, 1);
            // The refined stone is its place's stone a quality up (20115 -> 20121, 121, 20116). Pressed again only on the
            // notice (the given stone not counted yet, nothing sent): a second ask sent before the first's answer is refused.
            const string Refined = Result + "/jingLianSuccessItem/m_LabelName  \"Fine spirit stone\"\n";
            string refined;
            do
            {
                flint.WaitFor(screen => !screen.Contains(Notice("Not enough materials to refine it.")), "the notice gone");
                flint.Click(Refine + "/doBtn");
                refined = flint.WaitFor(screen => screen.Contains(Refined) || screen.Contains(Notice("Not enough materials to refine it.")), "the refine's answer");
            }
            while (!refined.Contains(Refined));
            Assert.Equal(54300002, Assert.Single(role.SpiritStones).modelId);
            Assert.Equal(0, role.Count(RoleState.StrengthenStone));

            flint.Click(Result + "/jingLianSuccessContinueBtn");
            flint.WaitFor(screen => !screen.Contains(Result + "\n"), "the result closed");
            // The combine's materials (gameconfig's spirit_stone_combine_cost: two strengthening stones and 100 silver) lack.
            flint.Click(Stones + "/hechengBtn");
            flint.WaitFor(Compound + "/m_item1/itemNum  \"0/2 (not enough)\"\n");
            flint.Click(Compound + "/heChengBtn");
            flint.WaitFor(Notice("Not enough materials to combine."));
            session.Give(RoleState.StrengthenStone, 2);
            flint.WaitFor(Compound + "/m_item1/itemNum  \"2/2\"\n");
            flint.Click(Compound + "/heChengBtn");
            flint.WaitFor(Result + "/heChengTipLabel  \"Combine 1 Spirit stone?\"\n");
            flint.Click(Result + "/heChengTipEnterBtn");
            flint.WaitFor(Result + "/heChengSuccessControlList/commonitem_smallitemmodel(Clone)/m_LabelName  \"Spirit stone\"\n");
            Assert.Equal(54300001, role.SpiritStones[1].modelId);
            Assert.Equal(0, role.Count(RoleState.StrengthenStone));
        }

        [Fact]
        public void AstrotechRisesForItsItemsAndTooFewGiveTheNotice()
        {
            const string Stars = Players.Ui + "ui_bagua_mainwindow(Clone)";
            PlayerRun ash = m_players.InWorld("ash");
            RoleState role = m_players.Role("ash");

            // The stars' level (1676 on entering) and the next level's cost (twometers' item_cost).
            string stars = Players.OpenFunction(ash, 79000152, Stars + "/m_uiNextLevelName  \"The first star\"\n");
            Assert.Contains(Stars + "/m_uiCurrLevelName  \"Dormant stars\"\n", stars);
            Assert.Contains(Stars + "/m_uiTableULConsumeContent/commonitem_currencybigmodel(Clone)/m_LabelNumber  \"3\"\n", stars);
            ash.Click(Stars + "/m_objUpgrateLevelBtn");
            ash.WaitFor(screen => role.AstrotechLevel == 1, "the stars risen");
            // The next rise costs three stones again; two are left (a press before the answer came is let go).
            ash.ClickUntil(Stars + "/m_objUpgrateLevelBtn", Notice("Not enough Strengthening stone."));
            // The window shows the new level when opened again (its own refresh waits for the stars' model, missing art).
            ash.Click(Players.Ui + "ui_commonbigbgwindow(Clone)/m_uiCloseBtn");
            ash.WaitFor(screen => !screen.Contains(Stars + "\n"), "the window closed");
            Players.OpenFunction(ash, 79000152, Stars + "/m_uiCurrLevelName  \"The first star\"\n");
            Assert.Equal(1, role.AstrotechLevel);
            Assert.Equal(2, role.Count(RoleState.StrengthenStone));
        }

        [Fact]
        public void TheDoorTheStarsOpenedIsFedTheChosenItemsForTheirStonesAndRisesAndNoneChosenGivesTheNotice()
        {
            const string Stars = Players.Ui + "ui_bagua_mainwindow(Clone)";
            const string Item = Stars + "/m_aListControl/baguamaingem_itemmodel(Clone)";
            const int Fragment = 54600001;
            PlayerRun dov = m_players.InWorld("dov");
            RoleState role = m_players.Role("dov");
            m_players.Server.SessionOf("dov").GiveItem(Fragment, 2);
            // The first star (three stones) opens the first door.
            Players.OpenFunction(dov, 79000152, Stars + "/m_uiNextLevelName  \"The first star\"\n");
            dov.Click(Stars + "/m_objUpgrateLevelBtn");
            dov.WaitFor(screen => role.AstrotechDoors.ContainsKey(1), "the first door opened");
            // The feeding tab lists the fragments (the jewel bag's items of type 46); none chosen, the code's notice.
            dov.Click(Stars + "/m_uiToggleDevour");
            string listed = dov.WaitFor(Item + "/clickObj\n");
            dov.Click(Stars + "/m_objDevourBtn");
            dov.WaitFor(Notice("Choose the items to feed the doors first."));
            // A fragment chosen costs a stone (its para3), which the door takes as experience.
            dov.Click(Item + "/clickObj");
            dov.WaitFor(Stars + "/m_aSmallItemPane/m_LabelNumber  \"[c][42fd7a]2[-][/c]/1\"\n");
            dov.Click(Stars + "/m_objDevourBtn");
            dov.WaitFor(screen => role.Count(Fragment) == 1 && role.AstrotechDoorExps.ContainsKey(1), "the fragment fed");
            Assert.Equal(1, role.AstrotechDoorExps[1]);
            // The window shows the bag again when opened again (its refresh waits for the stars' model); the second fragment
            // fills the door's first level (eightdoor's exp_levelup 2).
            dov.Click(Players.Ui + "ui_commonbigbgwindow(Clone)/m_uiCloseBtn");
            dov.WaitFor(screen => !screen.Contains(Stars + "\n"), "the window closed");
            Players.OpenFunction(dov, 79000152, Stars + "/m_uiCurrLevelName  \"The first star\"\n");
            dov.Click(Stars + "/m_uiToggleDevour");
            dov.Click(Item + "/clickObj");
            dov.WaitFor(Stars + "/m_aSmallItemPane/m_LabelNumber  \"[c][42fd7a]1[-][/c]/1\"\n");
            dov.Click(Stars + "/m_objDevourBtn");
            dov.WaitFor(screen => role.Count(Fragment) == 0 && role.AstrotechDoors[1] == 1, "the second fragment fed");
            dov.Click(Players.Ui + "ui_commonbigbgwindow(Clone)/m_uiCloseBtn");

            Assert.Equal(3, listed.Split(Item + "/clickObj\n").Length);
            Assert.Equal(1, role.AstrotechDoors[1]);
            Assert.Equal(0, role.AstrotechDoorExps[1]);
            Assert.Equal(0, role.Count(RoleState.StrengthenStone));
        }

        [Fact]
        public void SaintBeastIsActivatedAndRisesForItsItemsAndTooFewGiveTheNotice()
        {
            const string Beast = Players.Ui + "ui_saintbeast_mainwindow(Clone)";
            PlayerRun sia = m_players.InWorld("sia");

            // The stars frame's second tab: the saint beast (2567 -> 2572) and its activation's cost (upgrade_consume).
            Players.OpenFunction(sia, 79000152, Players.Ui + "ui_bagua_mainwindow(Clone)");
            sia.Click(Players.Ui + "ui_commonbigbgwindow(Clone)/m_uiTableBtnGroup/commonbigbgwindow_togglemodel(Clone)#2/m_uiToggle");
            sia.WaitFor(Beast + "/m_uiConsumeTable/commonitem_currencysmallmodel(Clone)/m_LabelNumber  \"3\"\n");
            sia.Click(Beast + "/m_uiActivateBtn");
            string risen = sia.WaitFor(Beast + "/m_uiPropTable/saintbeast_propitem(Clone)/m_uiCurrPropNum  \"10\"\n");
            Assert.Contains(Beast + "/m_uiPropTable/saintbeast_propitem(Clone)/m_uiPropName  \"Attack\"\n", risen);
            Assert.Contains(Beast + "/m_uiPropTable/saintbeast_propitem(Clone)/m_uiNextPropNum  \"20\"\n", risen);
            // The next level costs three stones again; two are left.
            sia.Click(Beast + "/m_uiStrengthenBtn");
            sia.WaitFor(Notice("Not enough materials."));
            RoleState role = m_players.Role("sia");
            // Its skill is used (2570 -> 2571, the declared InUseing, the view's Use): at once the window offers its stop and
            // the beast's panel shows it in use; stopped, the use again, the mark gone.
            sia.Click(Beast + "/m_uiSkillUseBtn");
            string used = sia.WaitFor(screen => role.SaintbeastInUse == 98100001 && screen.Contains(Beast + "/m_uiSkillCancelBtn\n"), "the skill in use");
            Assert.Contains(Beast + "/m_uiSaintbeastItemList0/m_uiIsUse\n", used);
            sia.Click(Beast + "/m_uiSkillCancelBtn");
            string stopped = sia.WaitFor(Beast + "/m_uiSkillUseBtn\n");
            Assert.DoesNotContain(Beast + "/m_uiSaintbeastItemList0/m_uiIsUse\n", stopped);
            Assert.Equal(0, role.SaintbeastInUse);
            Assert.Equal(1, role.SaintbeastLevels[98100001]);
            Assert.Equal(2, role.Count(RoleState.StrengthenStone));
        }

        [Fact]
        public void EightDiagramsSetATabletInItsPlaceStrengthenItAndRefineItsPropertiesAndTooFewItemsGiveTheNotice()
        {
            const string Window = Players.Ui + "ui_baguapai_mainwindow(Clone)";
            PlayerRun dia = m_players.InWorld("dia");
            m_players.Server.SessionOf("dia").GiveDiagramTablet(99300001);

            // The boards (2490 -> 2491): the first is shown with its eight places.
            string boards = Players.OpenFunction(dia, 79000242, Window + "/ED_Name  \"Board of Heaven\"\n");
            Assert.Contains(Window + "/ED_ListControl/baguapaicheckwindow_leftmodel(Clone)/m_uiName  \"Board of Heaven\"\n", boards);
            // The first place lists the tablet in the bag that its brand takes; setting it takes it from the bag.
            dia.Click(Window + "/ED_EightDiagramList0/m_UiToggle");
            dia.WaitFor(Window + "/EDQH_ListControl/baguapaistrengthenwindow_leftmodel(Clone)/m_uiName  \"[c][24ff71]Heaven tablet[-][/c]\"\n");
            dia.Click(Window + "/EDQH_XiangQianBtn");
            dia.WaitFor(Window + "/EDQH_XieXiaBtn\n");
            RoleState role = m_players.Role("dia");
            Assert.Equal(54200001, role.DiagramBoards[99200001][1].itemModelId);
            Assert.Empty(role.DiagramTablets);
            // Its strengthening takes three stones (eightdiagram_strengthen); the next level's three are not there.
            dia.Click(Window + "/EDQH_QianghuaPanelRoot/m_QianghuaBtn");
            dia.WaitFor(Window + "/EDQH_QianghuaPanelRoot/m_QianghuaLevel  \"1/2\"\n");
            dia.Click(Window + "/EDQH_QianghuaPanelRoot/m_QianghuaBtn");
            dia.WaitFor(Notice("Not enough materials."));
            Assert.Equal(1, role.DiagramBoards[99200001][1].strengthenLevel);
            Assert.Equal(2, role.Count(RoleState.StrengthenStone));
            // Level 1 opened both refining slots (fortified_Activation_attributes) with the pool's first two properties
            // (eightdiagram_rebuild); the code's box offers the refining tab.
            const string Refine = Window + "/EDQH_XilianPanelRoot/";
            const string Row = Refine + "m_PropTable/baguapaimainwindow_xilianmodel(Clone)";
            dia.Click(Players.Ui + "ui_commontooltipwindow(Clone)/m_objRightBtn");
            string tab = dia.WaitFor(Row + "/m_PropName  \"[c][62bbff]Max HP[-][/c]\"\n");
            dia.Click(Row + "/m_LockBtn");
            dia.WaitFor(Refine + "m_LockCostsLabel  \"[4ace69]1[-]\"\n");
            dia.Click(Row + "#2/m_LockBtn");
            dia.WaitFor(Notice("One property at least must stay unlocked."));
            // The refining with one lock takes a stone and the lock's stone; the locked property stays.
            dia.Click(Refine + "m_LianhuaBtn");
            string refined = dia.WaitFor(Row + "/m_PropValue  \"[c][ff50fd]30[-][/c]\"\n");
            dia.Click(Refine + "m_LianhuaBtn");
            dia.WaitFor(Notice("Not enough materials to refine."));

            Assert.Contains(Row + "/m_PropValue  \"[c][24ff71]15[-][/c]\"\n", tab);
            Assert.Contains(Refine + "m_CostsTable/commonitem_currencybigmodel(Clone)/m_LabelNumber  \"1\"\n", tab);
            Assert.Contains(Row + "/m_PropValue  \"[c][24ff71]15[-][/c]\"\n", refined);
            Assert.Contains(Row + "/m_objLock\n", refined);
            Assert.Equal(new[] { 15, 30 }, role.DiagramBoards[99200001][1].reBuildProps.ConvertAll(p => (int)p.propValue));
            Assert.Equal(0, role.Count(RoleState.StrengthenStone));
        }

        [Fact]
        public void PetSynthesisMakesTheRowsPetForItsItemAndTooFewGiveTheNotice()
        {
            const string Panel = Players.Ui + "ui_pet_decomposwindow_new(Clone)/m_synthesisPanel";
            PlayerRun pia = m_players.InWorld("pia");

            Players.OpenFunction(pia, 79000107, Players.Ui + "ui_pet_mainwindow(Clone)/m_uiPetNum");
            // The frame's third tab opens on synthesis with pet_compound's pet and its material_item: three of the five stones.
            pia.Click(Players.Ui + "ui_commonbigbgwindow(Clone)/m_uiTableBtnGroup/commonbigbgwindow_togglemodel(Clone)#3/m_uiToggle");
            pia.WaitFor(Panel + "/petNameLabel  \"[c][24ff71]Moon rabbit[-][/c]\"\n");
            pia.WaitFor(Panel + "/m_LabSpecialItemCount  \"[4ace69]5[-]/3\"\n");
            pia.Click(Panel + "/synthesisBtn");
            string ask = pia.WaitFor("ui_commontooltipwindow(Clone)/m_objRightBtn\n");
            pia.Click(PathOf(ask, "ui_commontooltipwindow(Clone)/m_objRightBtn"));
            pia.WaitFor(Panel + "/m_LabSpecialItemCount  \"[fe4366]2[-]/3\"\n");
            pia.Click(Panel + "/synthesisBtn");
            pia.WaitFor(Notice("Not enough materials."));
            RoleState role = m_players.Role("pia");
            Assert.Equal(70000002, Assert.Single(role.CompoundPets));
            Assert.Equal(2, role.Count(RoleState.StrengthenStone));
        }

        [Fact]
        public void ChangeCareerWaitsForTheGradesLevelAndGivesTheGrade()
        {
            const string Window = "ui_transferattributesview(Clone)";
            PlayerRun cara = m_players.InWorld("cara");

            // The role's career's first three grades (rolebase transfer_node_role, roletransfer), the first chosen.
            string screen = Players.OpenFunction(cara, 79000185, Window + "/m_uiReqLabelOne0  \"Not yet: Reach Level 10.\"\n");
            Assert.Contains(Window + "/m_ltCareerItems1/m_uiName1  \"Master\"\n", screen);
            Assert.Contains(Window + "/m_uiNextName  \"Adept\"\n", screen);
            // At level 1 the grade's condition is not met: the code's notice, nothing sent.
            cara.Click(PathOf(screen, Window) + "/m_uiChangeCareerBtn");
            cara.WaitFor(Notice("The conditions of the career change are not met yet."));
            Assert.Equal(0, m_players.Role("cara").Info.turnJobGrade);
            // What levels 1 to 9 need (playerlevel): level 10 meets it.
            m_players.Server.SessionOf("cara").AddExp(45000);
            screen = cara.WaitFor(Window + "/m_uiReqLabelOne0  \"Done: Reach Level 10.\"\n");
            cara.Click(PathOf(screen, Window) + "/m_uiChangeCareerBtn");
            string ask = cara.WaitFor("ui_commontooltipwindow(Clone)/m_objRightBtn\n");
            cara.Click(PathOf(ask, "ui_commontooltipwindow(Clone)/m_objRightBtn"));
            screen = cara.WaitFor(Window + "/m_uiCurReqFinishLabel  \"All conditions are met.\"\n");
            Assert.Equal(1, m_players.Role("cara").Info.turnJobGrade);
            // Opened again, the window keeps the new grade for its meridian, whose acupoints are to open first.
            cara.Click(PathOf(screen, Window) + "/m_uiReturnBtn");
            cara.WaitFor(shown => !shown.Contains(Window + "\n"), "the window closed");
            screen = Players.OpenFunction(cara, 79000185, Window + "/m_uiCurStage  \"Yang Meridian: Upper Gate\"\n");
            cara.Click(PathOf(screen, Window) + "/m_uiReturnBtn");
            cara.WaitFor(shown => !shown.Contains(Window + "\n"), "the window closed");
        }

        [Fact]
        public void TheGradesMeridianOpensItsAcupointsForTheirSilverAndTooLittleGivesTheCodesNotice()
        {
            const string Window = "ui_transferattributesview(Clone)";
            PlayerRun mira = m_players.InWorld("mira");
            // Level 10, and its level-up window closed (while it shows, the code drops notices).
            m_players.Server.SessionOf("mira").AddExp(45000);
            mira.WaitFor("/ui_levelupwindow(Clone)\n");
            mira.WaitFor(shown => !shown.Contains("/ui_levelupwindow(Clone)\n"), "the level-up window closed");
            string screen = Players.OpenFunction(mira, 79000185, Window + "/m_uiReqLabelOne0  \"Done: Reach Level 10.\"\n");
            mira.Click(PathOf(screen, Window) + "/m_uiChangeCareerBtn");
            string ask = mira.WaitFor("ui_commontooltipwindow(Clone)/m_objRightBtn\n");
            mira.Click(PathOf(ask, "ui_commontooltipwindow(Clone)/m_objRightBtn"));
            screen = mira.WaitFor(Window + "/m_uiCurReqFinishLabel  \"All conditions are met.\"\n");
            mira.Click(PathOf(screen, Window) + "/m_uiReturnBtn");
            mira.WaitFor(shown => !shown.Contains(Window + "\n"), "the window closed");
            // Opened again at grade 1, the window shows the grade's meridian (1982): its first acupoint, its silver.
            screen = Players.OpenFunction(mira, 79000185, Window + "/m_uiCurStage  \"Yang Meridian: Upper Gate\"\n");
            Assert.Contains(Window + "/m_uiAcupointCurrencyNum  \"5000/3000\"\n", screen);
            mira.Click(PathOf(screen, Window) + "/m_uiClickAcupointBtn");
            // Opened (1980 -> 1981): the next acupoint, half the grade's acupoints, the silver paid.
            screen = mira.WaitFor(Window + "/m_uiCurStage  \"Yang Meridian: Lower Gate\"\n");
            Assert.Contains(Window + "/progressLabel  \"Opened 50%\"\n", screen);
            Assert.Contains(Window + "/m_uiAcupointCurrencyNum  \"2000/3000 (too few)\"\n", screen);
            Assert.Equal(2000, m_players.Role("mira").Coin(2));
            // With too little silver for the next: the code's notice, nothing sent.
            mira.Click(PathOf(screen, Window) + "/m_uiClickAcupointBtn");
            mira.WaitFor(Notice("Not enough silver to open the acupoint."));
            Assert.Single(m_players.Role("mira").OpenedAcupoints);
            mira.Click(PathOf(screen, Window) + "/m_uiReturnBtn");
            mira.WaitFor(shown => !shown.Contains(Window + "\n"), "the window closed");
        }

        [Fact]
        public void BingYongRisesForItsItemsTooFewGiveTheNoticeAndAtItsSkillsLevelItIsSentOut()
        {
            const string Window = "ui_bingyong_detailswindow(Clone)";
            const string Level = Window + "/m_UiBingYongTrainPanel/m_uiBingYongLevel  ";
            PlayerRun gus = m_players.InWorld("gus");

            // The main window opens the details window once the mercenary's model (a blank placeholder) has loaded.
            string screen = Players.OpenFunction(gus, 79000241, Level + "\"Level 1\"\n");
            Assert.Contains(Window + "/m_iBingYongListPanel/m_curveListPanel/m_BezierPointParent/bingyongmainwindow_leftmodel(Clone)/m_uiBingYongName  \"Iron Guard\"\n", screen);
            gus.Click(Window + "/m_UiBingYongTrainPanel/m_uiLvUpBtn");
            gus.WaitFor(Level + "\"Level 2\"\n");
            // The next level costs three stones again; two are left.
            gus.Click(Window + "/m_UiBingYongTrainPanel/m_uiLvUpBtn");
            gus.WaitFor(Notice("Not enough materials."));
            Assert.Equal(2, m_players.Role("gus").BingYongLevels[1]);
            Assert.Equal(2, m_players.Role("gus").Count(RoleState.StrengthenStone));
            // With a stone more it reaches level 3, whose skill lets it be sent out; the property window lists it.
            m_players.Server.SessionOf("gus").GiveItem(RoleState.StrengthenStone, 1);
            // The stone in the bag lights the level-up's mark; the button, gone at the last level, is pressed once.
            gus.WaitFor(Window + "/m_UiBingYongTrainPanel/m_uiLvUpRedPointObj\n");
            gus.Click(Window + "/m_UiBingYongTrainPanel/m_uiLvUpBtn");
            gus.WaitFor(Level + "\"Level 3\"\n");
            gus.Click(Window + "/m_UiBingYongTrainPanel/m_uiSkillBtn");
            gus.WaitFor(Window + "/m_UiBingYongTrainPanel/m_uiSkillStaus\n");
            gus.Click(Window + "/m_uiUiBingYongGSPanel/m_uiTipsBtn");
            gus.WaitFor("ui_bingyong_propertywindow(Clone)/m_uiTableItem/bingyongdetailswindow_propertymodel(Clone)/propertyName  \"Iron Guard\"\n");
            gus.Click("ui_bingyong_propertywindow(Clone)/m_uiReturnButton");
            Assert.Equal(1, m_players.Role("gus").BingYongOut);
            gus.Click(Window + "/m_uiBackBtn");
            gus.WaitFor(shown => !shown.Contains("ui_bingyong_mainwindow(Clone)\n"), "the window closed");
        }

        [Fact]
        public void AMercenaryAtItsEquipmentLevelCombinesItsEquipmentWearsItAndTakesItOff()
        {
            const string Window = "ui_bingyong_detailswindow(Clone)";
            const string Level = Window + "/m_UiBingYongTrainPanel/m_uiBingYongLevel  ";
            const string Combine = "ui_bingyong_combinewindow(Clone)";
            const string Inlay = "ui_bingyong_inlaywindow(Clone)";
            PlayerRun boris = m_players.InWorld("boris");
            RoleState role = m_players.Role("boris");
            // Three stones more than a new role's five: six raise the mercenary to level 3, two are the combine's.
            m_players.Server.SessionOf("boris").GiveItem(RoleState.StrengthenStone, 3);

            Players.OpenFunction(boris, 79000241, Level + "\"Level 1\"\n");
            boris.Click(Window + "/m_UiBingYongTrainPanel/m_uiLvUpBtn");
            boris.WaitFor(Level + "\"Level 2\"\n");
            boris.Click(Window + "/m_UiBingYongTrainPanel/m_uiLvUpBtn");
            boris.WaitFor(Level + "\"Level 3\"\n");
            // At its equipment_activate_level the train panel's button opens the equipment page, whose combine lists the
            // by_equipment rows that the bag holds the synthesis_item of (2509 -> 121, 116, 2510).
            boris.Click(Window + "/m_UiBingYongTrainPanel/m_uiBackBtn");
            boris.Click(Window + "/m_iBingYongEquipRoot/m_uiCombineBtn");
            boris.WaitFor(Combine + "/m_labTargetEquipName  \"Guard's blade\"\n");
            boris.Click(Combine + "/m_objCombineBtn");
            boris.WaitFor("ui_rewarded_popupwindow(Clone)/m_des  \"Combined\"\n");
            Assert.Equal(1, role.Count(55100001));
            Assert.Equal(0, role.Count(RoleState.StrengthenStone));
            // Every row listed (the toggle off), the next combine lacks its stones: the code's notice, nothing sent.
            boris.Click(Combine + "/m_ToggleShowCanCombine");
            string lacking = boris.ClickUntil(Combine + "/m_objCombineBtn", Notice("Not enough materials to combine it."));
            Assert.Equal(1, role.Count(55100001));
            // Its row counts the combines the bag pays for: none.
            Assert.Contains(Combine + "/m_uiRENLABEXEquipListControl/bingyonginlaywindow_itemmodel(Clone)/m_labEquipCombineNum  \"0\"\n", lacking);
            // The page's slot of its position lists the bag's pieces for it; one is worn (2507 -> 121, 2508), then taken off (2515 -> 116, 2516).
            boris.Click(Window + "/m_iBingYongEquipRoot/m_uiEquipedArr1");
            boris.Click(Inlay + "/m_uiEquipTable/bingyonginlaywindow_leftmodel(Clone)/m_btnEquipAdd");
            boris.WaitFor(Inlay + "/m_objHadEquip/m_lblEquipName  \"Guard's blade\"\n");
            Assert.Equal(1, Assert.Single(role.BingYongEquips[1]));
            Assert.Equal(0, role.Count(55100001));
            boris.Click(Inlay + "/m_objHadEquip/m_btnEquipRemove");
            boris.WaitFor(screen => !screen.Contains(Inlay + "/m_objHadEquip\n"), "the piece taken off");
            Assert.Empty(role.BingYongEquips[1]);
            Assert.Equal(1, role.Count(55100001));
        }

        [Fact]
        public void ALockedMercenaryIsUnlockedForItsConditionsItemsAndTooFewGiveTheNotice()
        {
            const string Window = "ui_bingyong_detailswindow(Clone)";
            const string Row = Window + "/m_iBingYongListPanel/m_curveListPanel/m_BezierPointParent/bingyongmainwindow_leftmodel(Clone)";
            const string Unlock = "ui_bingyong_unlockwindow(Clone)";
            PlayerRun una = m_players.InWorld("una");
            RoleState role = m_players.Role("una");
            // The first mercenary is the role's; the second, with an unlocking_condition, is locked (its level 0: no level shown).
            string screen = Players.OpenFunction(una, 79000241, Row + "/m_uiBingYongName  \"Shadow Archer\"\n");
            una.Click(Window + "/m_UiBingYongTrainPanel/m_uiLvUpBtn");
            una.WaitFor(shown => role.Count(RoleState.StrengthenStone) == 2, "the first raised for three stones");
            una.Click(Row + "#2/m_uiButton");
            string locked = una.WaitFor(Window + "/m_bingYongName  \"Shadow Archer\"\n");
            una.Click(Window + "/m_bingYongActiveBtn");
            string window = una.WaitFor(Unlock + "/m_uiTableItem/commonitem_currencysmallmodel(Clone)/m_LabelNumber  \"3\"\n");
            // Its three stones, with two held: the code's notice, nothing sent.
            una.Click(Unlock + "/m_uiUnclockButton");
            una.WaitFor(Notice("Not enough materials."));
            Assert.False(role.BingYongLevels.ContainsKey(2));
            m_players.Server.SessionOf("una").GiveItem(RoleState.StrengthenStone, 1);
            // The stone in the bag lights the locked one's mark; the unlock, whose window then closes, is pressed once.
            una.WaitFor(Window + "/m_redPoint\n");
            una.Click(Unlock + "/m_uiUnclockButton");
            una.WaitFor(Window + "/m_UiBingYongTrainPanel/m_uiBingYongLevel  \"Level 1\"\n");
            una.WaitFor(shown => role.BingYongLevels.ContainsKey(2), "the archer unlocked");
            una.Click(Window + "/m_uiBackBtn");

            Assert.Equal(2, screen.Split(Row + "/m_uiBiongYongLV").Length);
            Assert.Contains(Unlock + "/m_uiTableProp/bingyongdetailswindow_propertymodel(Clone)/propertyValue  \"40\"\n", window);
            Assert.Contains(Window + "/m_bingYongActiveBtn\n", locked);
            Assert.Equal(1, role.BingYongLevels[2]);
            Assert.Equal(0, role.Count(RoleState.StrengthenStone));
        }

        [Fact]
        public void PetDispatchSendsTheRolesPetOutAndAMissionAboveItsLevelGivesTheNotice()
        {
            const string Window = "ui_petdispatchwindow(Clone)";
            PlayerRun disa = m_players.InWorld("disa");

            Players.OpenFunction(disa, 79000107, Players.Ui + "ui_pet_mainwindow(Clone)/m_uiPetNum");
            // The frame's sixth tab lists pet_mission's rows and shows the first with its hard condition.
            disa.ClickUntil("ui_commonbigbgwindow(Clone)/m_uiTableBtnGroup/commonbigbgwindow_togglemodel(Clone)#6/m_uiToggle",
                Window + "/m_conditionLabel  \"Pet at Level 1 or above\"\n");
            disa.WaitFor(Window + "/m_scrollTable/petdispatchwindow_tasklistmodel(Clone)/m_nameLabel  \"[c][24ff71]Scouting:The Ember Cave[-][/c]\"\n");
            disa.Click(Window + "/m_autoAddBtn");
            disa.WaitFor(Window + "/m_successRateLabel  \"[c][24ff71]Success rate: 100%[-][/c]\"\n");
            disa.Click(Window + "/m_bottomPanel/m_acceptBtn");
            disa.WaitFor(Window + "/m_bottomPanel/m_dispatchingStateGo\n");
            disa.WaitFor(Window + "/m_bottomPanel/m_remainTimeLabel  \"Back in 00:59:");
            // The second mission asks for a pet of level 10: the one-key choice finds none.
            disa.Click(Window + "/m_scrollTable/petdispatchwindow_tasklistmodel(Clone)#2/m_boxColider");
            disa.WaitFor(Window + "/m_conditionLabel  \"Pet at Level 10 or above\"\n");
            disa.Click(Window + "/m_autoAddBtn");
            disa.WaitFor(Notice("No pet can go on this dispatch."));
            RoleState role = m_players.Role("disa");
            Assert.Equal(role.PetId, Assert.Single(role.PetDispatches[69200001].Key));
            Assert.False(role.PetDispatches.ContainsKey(69200002));
        }

        [Fact]
        public void PetDispatchWaivedIsOpenAgainAndOneWhoseTimeRanGivesItsRewardsForTheDay()
        {
            const string Tab = "ui_commonbigbgwindow(Clone)/m_uiTableBtnGroup/commonbigbgwindow_togglemodel(Clone)#6/m_uiToggle";
            const string Window = "ui_petdispatchwindow(Clone)";
            const string Bottom = Window + "/m_bottomPanel";
            PlayerRun dise = m_players.InWorld("dise");
            RoleState role = m_players.Role("dise");

            Players.OpenFunction(dise, 79000107, Players.Ui + "ui_pet_mainwindow(Clone)/m_uiPetNum");
            dise.ClickUntil(Tab, Window + "/m_conditionLabel  \"Pet at Level 1 or above\"\n");
            dise.Click(Window + "/m_autoAddBtn");
            dise.Click(Bottom + "/m_acceptBtn");
            dise.WaitFor(Bottom + "/m_dispatchingStateGo\n");
            // Waived after the code's question (2027 -> 2022): the pet is back and the dispatch open again.
            dise.Click(Bottom + "/m_cancelBtn");
            dise.WaitFor("ui_commontooltipwindow(Clone)/m_UILabelMsgContent  \"Call the pets back? The dispatch ends without its rewards.\"\n");
            dise.Click("ui_commontooltipwindow(Clone)/m_objRightBtn");
            string waived = dise.WaitFor(Bottom + "/m_acceptStateGo\n");
            Assert.Empty(role.PetDispatches);
            // A waive (result 3) only redraws: no failure effect.
            Assert.DoesNotContain(Window + "/m_resultEffect", waived);
            // Sent again, and its hour (mission_time) gone by (its start an hour back in the server's record): the tab opened
            // again shows its rewards (2019 -> 2020), which its button takes into the bag (2025 -> 2022).
            dise.Click(Window + "/m_autoAddBtn");
            dise.Click(Bottom + "/m_acceptBtn");
            dise.WaitFor(Bottom + "/m_dispatchingStateGo\n");
            var dispatch = role.PetDispatches[69200001];
            role.PetDispatches[69200001] = new KeyValuePair<List<string>, DateTime>(dispatch.Key, dispatch.Value.AddHours(-1));
            dise.Click("ui_commonbigbgwindow(Clone)/m_uiCloseBtn");
            dise.WaitFor(screen => !screen.Contains(Window + "\n"), "the frame closed");
            Players.OpenFunction(dise, 79000107, Players.Ui + "ui_pet_mainwindow(Clone)/m_uiPetNum");
            dise.ClickUntil(Tab, Bottom + "/m_getRewardsStateGo\n");
            int stones = role.Count(RoleState.StrengthenStone);
            dise.Click(Bottom + "/m_getRewardsBtn");
            dise.WaitFor(screen => role.Count(RoleState.StrengthenStone) == stones + 2, "the rewards in the bag");

            Assert.Empty(role.PetDispatches);
            Assert.True(role.PetDispatchRewards.ContainsKey(69200001));
        }

        [Fact]
        public void PetDrawGivesAPetForTheDaysFreeDrawAndThenAsksWhereItsItemIsSold()
        {
            const string Tab = "ui_commonbigbgwindow(Clone)/m_uiTableBtnGroup/commonbigbgwindow_togglemodel(Clone)";
            const string Shop = "ui_pet_shopwindow(Clone)/";
            PlayerRun ezra = m_players.InWorld("ezra");

            Players.OpenFunction(ezra, 79000107, "ui_pet_mainwindow(Clone)/m_uiPetNum  \"1/10\"\n");
            // The frame's fourth tab: the low tier's single draw is the day's free one, its ten draw costs ten incense.
            ezra.ClickUntil(Tab + "#4/m_uiToggle", Shop + "m_uiLosDrawCardOneMoneyNum  \"Free\"\n");
            ezra.WaitFor(Shop + "m_uiLosDrawCardTenMoneyNum  \"10\"\n");
            ezra.ClickUntil(Shop + "m_uiCheckLosAward", Shop + "m_uiLowFreeText  \"Today's free draw is used.\"\n");
            ezra.WaitFor(Shop + "m_uiLosDrawCardOneMoneyNum  \"1\"\n");
            // The next draw costs a Spirit incense, which the role lacks: the code asks where it is sold, and nowhere is.
            ezra.Click(Shop + "m_uiCheckLosAward");
            ezra.WaitFor(Notice("Nowhere sells this item."));
            // The drawn pet is in the frame's pet list.
            ezra.ClickUntil(Tab + "/m_uiToggle", "ui_pet_mainwindow(Clone)/m_uiPetNum  \"2/10\"\n");
            Assert.Single(m_players.Role("ezra").CompoundPets);
        }

        [Fact]
        public void PetSoulTabOpensAHoleForItsItemsAndTooFewGiveTheNotice()
        {
            // Rootless: the pet frame may move between the UI roots as its pet's model loads.
            const string Hole = "ui_pet_ghostwindow(Clone)/m_uiPetWarSoulRightTable/ghostwindow_ghostmodel(Clone)";
            PlayerRun sol = m_players.InWorld("sol");

            Players.OpenFunction(sol, 79000107, "ui_pet_mainwindow(Clone)/m_uiPetNum");
            // The frame's fifth tab asks for the pet's soul holes (2315): two, locked, each for three of the five stones.
            string holes = sol.ClickUntil("ui_commonbigbgwindow(Clone)/m_uiTableBtnGroup/commonbigbgwindow_togglemodel(Clone)#5/m_uiToggle",
                Hole + "/m_uiTiaoJianRoot\n");
            Assert.Contains("ui_pet_ghostwindow(Clone)/m_uiPetName  \"[c][ededed]Spirit fox[-][/c]\"\n", holes);
            Assert.Contains(Hole + "/m_ItemPanel/m_LabelNumber  \"3\"\n", holes);
            sol.Click(Hole + "/m_uiBtnSoulOpen");
            sol.WaitFor(Hole + "/m_uiXiangQianRoot\n");
            sol.Click(Hole + "#2/m_uiBtnSoulOpen");
            sol.WaitFor(Notice("Not enough materials."));
            RoleState role = m_players.Role("sol");
            Assert.Equal(0, Assert.Single(role.PetSoulHoles[70000001]));
            Assert.Equal(2, role.Count(RoleState.StrengthenStone));
        }
    }
}
