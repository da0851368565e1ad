using System;
using GameServer;
using message;
using Xunit;

namespace Game.Tests
{
    // The function menu, activities and welfare, ranks, pets, mounts, wings and achievements, played from the world
    // (Players: Player processes against one stand-in server).
    public class GrowthTests : IClassFixture<Players>
    {
        const string Main = Players.Ui + "ui_mainwindow(Clone)";
        const string Menu = Players.Menu;
        const string Welfare = Players.Ui + "ui_welfare_welfaremainwindow(Clone)";
        const string Day = Welfare + "/m_aSignInBoard/m_aListControl/welfarewindow_signlistmodel(Clone)";
        const string Activity = Players.Ui + "ui_event_eventmainwindow(Clone)/m_uiActivityHasRewardPanel/m_uiTableActivityList/eventmainwindow_eventlistmodel(Clone)";

        readonly Players m_players;
        readonly StandInServer m_server;

        public GrowthTests(Players players)
        {
            m_players = players;
            m_server = players.Server;
        }

        /// <summary>The welfare window's sign-in tab (a new role's window opens on its eight days).</summary>
        static void OpenSignIn(PlayerRun player)
        {
            Players.OpenFunction(player, 79000031, Welfare + "/SignIn\n");
            player.Click(Welfare + "/SignIn");
        }

        /// <summary>The day's sign-in in the welfare window: its gift (the mounts' and pets' feed) goes to the bag.</summary>
        static string SignIn(PlayerRun player)
        {
            OpenSignIn(player);
            player.WaitFor(Day + "/m_aObjCanReceive\n");
            player.Click(Day + "/m_aObjCanReceive");
            return player.WaitFor(Day + "/m_aSignFinish\n");
        }

        [Fact]
        public void FunctionMenuListsWhatTheRolesLevelOpensAndOpensItsWindow()
        {
            // A role of level 30 beside the new one: the hexagram function (open_level 30) is its alone.
            PlayerRun sage = m_players.InWorldAs("sage", "Sage", 30);
            sage.Click(Main + "/OnClickMenu");
            sage.WaitFor(Menu + "/Func79000043/m_uiBoxButton\n");
            PlayerRun alice = m_players.InWorld("alice");

            alice.Click(Main + "/OnClickMenu");
            string menu = alice.WaitFor(Menu + "/Func79000030/m_uiBoxButton\n");
            alice.Click(Menu + "/Func79000030/m_uiBoxButton");
            // The function's window opens, and the menu closes.
            alice.WaitFor(screen => screen.Contains(Players.Ui + "ui_event_eventmainwindow(Clone)\n") && !screen.Contains(Menu + "\n"), "the activity window without the menu");

            Assert.Contains(Menu + "/Func79000030/m_uiBoxButton\n", menu);
            Assert.Contains(Menu + "/Func79000060/m_uiBoxButton\n", menu);
            Assert.DoesNotContain(Menu + "/Func79000043", menu);
        }

        [Fact]
        public void ActivitiesListTheDaysActivitiesAndTheDailySignInIsClaimedOnce()
        {
            PlayerRun alice = m_players.InWorld("alice");

            string activities = Players.OpenFunction(alice, 79000030, Activity + "/m_uiLabelActivityName");
            SignIn(alice);

            Assert.Contains(Activity + "/m_uiLabelActivityName  \"Daily trial\"\n", activities);
            Assert.Contains(Activity + "/m_uiLabelActivityEnterCount  \"Joins: 0/3\"\n", activities);
            // The first day is signed (its reward is in the bag); the second is a make-up sign-in, which the role
            // has none of. On the first of a month no day is behind today, so no make-up sign-in is offered.
            RoleState role = m_players.Role("alice");
            Assert.Equal(1, role.Count(10100001));
            Assert.Equal(1, role.SignDays);
            if (DateTime.Now.Day > 1)
            {
                alice.Click(Day + "#2/m_aObjCanReceive");
                alice.WaitFor(Players.Notice + "  \"No make-up sign-ins are left.\"\n");
            }
            // With seven days signed (six more, set on the server), the month's reward of seven days (signmonth's month_award;
            // the thumb's COMPLETE, the declared CanReceive) is taken once (630 type 2 -> 116, 632) and shown taken (Finish).
            const string Thumb = Welfare + "/m_aSignInBoard/m_uiProgressBar/welfaremainwindow_progressbarthumb(Clone)";
            role.SignDays = 7;
            alice.Click(Welfare + "/m_aCloseBtn");
            alice.WaitFor(screen => !screen.Contains(Welfare + "\n"), "the welfare window closed");
            OpenSignIn(alice);
            alice.WaitFor(Thumb + "/m_aCanReceiveObg\n");
            alice.Click(Thumb + "/m_aItemBoxCollider");
            alice.WaitFor(Thumb + "/m_aReceiveFinish\n");
            Assert.Equal(2, role.Count(10100001));
            Assert.Equal(new[] { 7 }, role.MonthAwardsTaken);
        }

        [Fact]
        public void RankWindowRanksTheServersRolesByLevelAndPowerWithTheOwnPlace()
        {
            const string Rank = Players.Ui + "ui_commonranklistwindow(Clone)";
            const string Row = Rank + "/m_uiRankListViewTable/commonranklist_playermodel(Clone)";
            LoginRoleInfo elder = m_server.CreateRole(m_server.Login("elder", "secret"), "Elder", 1, int.Parse(Players.Job));
            elder.level = 40;
            elder.battlePower = 1000;
            PlayerRun alice = m_players.InWorld("alice");
            string name = m_players.Role("alice").Info.roleName;

            string levels = Players.OpenFunction(alice, 79000032, Row + "/m_uiName  \"" + name + "\"\n");
            alice.Click(Rank + "/m_uiClassifyListTable/commonranklist_classifylist1(Clone)#4/m_uiBoxToggle");
            string powers = alice.WaitFor(Rank + "/m_uiTitleTxt  \"Power ranking\"\n");

            // The server ranks all its roles: the elder first, and the role's own place is its row's.
            Assert.Contains(Row + "/m_uiRank  \"1\"\n" + Row + "/m_uiName  \"Elder\"\n" + Row + "/m_uiMvptimes  \"Level: 40\"\n", levels);
            string[] lines = levels.Split('\n');
            int row = Array.IndexOf(lines, Row + "/m_uiName  \"" + name + "\"");
            string place = lines[row - 1].Substring((Row + "/m_uiRank  ").Length);
            Assert.NotEqual("\"1\"", place);
            Assert.Contains(Rank + "/m_uiMyrank  " + place + "\n", levels);
            Assert.Equal(Row + "/m_uiMvptimes  \"Level: 1\"", lines[row + 1]);
            Assert.Contains(Rank + "/m_uiMyinfo  \"Level: 1\"\n", levels);
            Assert.Contains(Row + "/m_uiRank  \"1\"\n" + Row + "/m_uiName  \"Elder\"\n" + Row + "/m_uiMvptimes  \"1000\"\n", powers);
            Assert.Contains(Rank + "/m_uiMyinfo  \"" + m_players.Role("alice").Info.battlePower + "\"\n", powers);
        }

        [Fact]
        public void MountWindowShowsTheRolesMountLevelsItUpWithTheFeedAndTheRoleRidesIt()
        {
            const string Strengthen = Players.Ui + "ui_mounts_strengthenwindow(Clone)";
            const string LevelUpTab = Players.Ui + "ui_commonbigbgwindow(Clone)/m_uiTableBtnGroup/commonbigbgwindow_togglemodel(Clone)#2/m_uiToggle";
            const string Mounts = Players.Ui + "ui_mounts_mainwindow(Clone)/m_uiTableAllMounts/mountwindow_itemmodel(Clone)";
            PlayerRun mona = m_players.InWorld("mona");

            string mount = Players.OpenFunction(mona, 79000060, Players.Ui + "ui_mounts_mainwindow(Clone)/m_aUiMount/m_uiLabelName  \"");
            // The second mount of the grade chosen to ride (526 -> 527): its row shows it in use.
            mona.Click(Mounts + "#2/m_aCollider");
            mona.WaitFor(Players.Ui + "ui_mounts_mainwindow(Clone)/m_aUiMount/m_uiLabelName  \"Grey horse\"\n");
            mona.Click(Players.Ui + "ui_mounts_mainwindow(Clone)/m_aUiMount/m_aPutonCollider");
            mona.WaitFor(screen => screen.Contains(Mounts + "/m_uiMountGrate  \"[1ff634]In use[-]\"\n")
                && screen.IndexOf(Mounts + "/m_uiMountGrate  \"Grade 1\"\n") < screen.IndexOf(Mounts + "/m_uiMountGrate  \"[1ff634]In use[-]\"\n"), "the second row in use");
            mona.Click(LevelUpTab);
            string levels = mona.WaitFor(Strengthen + "/m_uiLabelProgressBar  \"0/20\"\n");
            // The level is of the mount's grade: the star rise's panel shows, not the grade-up's.
            Assert.Contains(Strengthen + "/m_traMountUpgratePanel\n", levels);
            Assert.DoesNotContain(Strengthen + "/m_traMountOrdersPanel\n", levels);
            Assert.Contains(Strengthen + "/m_traEngineName  \"Engine 1\"\n", levels);
            mona.Click(Strengthen + "/m_ButtonMountUpgrate");
            // Levelling up without the feed its level costs: the code's notice, and nothing is sent.
            mona.WaitFor(Players.Notice + "  \"Not enough materials.\"\n");
            mona.Click(Main + "/OnClickPutOnOrOff");
            RoleState role = m_players.Role("mona");
            mona.WaitFor("\nspritehourse-80000002/sprite" + role.Info.roleId + "\n");
            SignIn(mona);
            Players.OpenFunction(mona, 79000060, Players.Ui + "ui_mounts_mainwindow(Clone)/m_aUiMount/m_uiLabelName  \"");
            // The first mount chosen while riding (526 -> 527, 530 off and 530 on): the role rides it, not on foot.
            mona.Click(Mounts + "/m_aCollider");
            mona.WaitFor(Players.Ui + "ui_mounts_mainwindow(Clone)/m_aUiMount/m_uiLabelName  \"Brown horse\"\n");
            mona.Click(Players.Ui + "ui_mounts_mainwindow(Clone)/m_aUiMount/m_aPutonCollider");
            mona.WaitFor("\nspritehourse-80000001/sprite" + role.Info.roleId + "\n");
            mona.Click(LevelUpTab);
            mona.Click(Strengthen + "/m_ButtonMountUpgrate");
            // With the feed: it leaves the bag and the level's experience is added.
            mona.WaitFor(Strengthen + "/m_uiLabelProgressBar  \"10/20\"\n");

            Assert.Contains(Players.Ui + "ui_mounts_mainwindow(Clone)/m_aUiMount/m_uiLabelName  \"Brown horse\"\n", mount);
            Assert.True(role.Riding);
            Assert.Equal(80000001, role.ChosenMount);
            Assert.Equal(0, role.Count(10100001));
            Assert.Equal(10, role.MountExp);
        }

        [Fact]
        public void PetWingAndAchievementWindowsOpenWithTheRolesStateAndThePetIsFed()
        {
            const string Pet = Players.Ui + "ui_pet_mainwindow(Clone)";
            const string Cell = Pet + "/m_uiPetList/petwindow_petlistmodel(Clone)";
            const string Achievement = "ui_achievement_pandectwindow(Clone)";
            PlayerRun pete = m_players.InWorld("pete");

            string pets = Players.OpenFunction(pete, 79000107, Cell + "/m_uiPetLevel  \"1\"\n");
            pete.Click(Pet + "/m_uiBtnOneKeyFeed");
            // Feeding without the items: the code's notice, and nothing is sent.
            pete.WaitFor(Players.Notice + "  \"You have no items to feed the pet.\"\n");
            SignIn(pete);
            Players.OpenFunction(pete, 79000107, Cell + "/m_uiPetLevel");
            pete.Click(Pet + "/m_uiBtnOneKeyFeed");
            // With the feed: it leaves the bag, its experience (10) fills level 1's need (10) and the pet is of level 2.
            pete.WaitFor(Cell + "/m_uiPetLevel  \"2\"\n");
            string wings = Players.OpenFunction(pete, 79000138, Players.Ui + "ui_beishi_mainwindow(Clone)/m_aPreviewPanel/m_labelName  \"");
            // Over the wing window the frame opens on the higher UI root.
            string achievements = Players.OpenFunction(pete, 79000033, Achievement + "/m_uiLabelAchievementValue  \"");

            // The role's one pet of the pet list's ten places, in its list cell.
            Assert.Contains(Pet + "/m_uiPetNum  \"1/10\"\n", pets);
            Assert.Contains(Cell + "/m_uiPetName  \"[c][ededed]Spirit fox[-][/c]\"\n", pets);
            RoleState role = m_players.Role("pete");
            Assert.Equal(0, role.Count(10100001));
            Assert.Equal(2, role.PetLevel);
            Assert.Equal(0, role.PetExp);
            Assert.Contains(Players.Ui + "ui_beishi_mainwindow(Clone)/m_aPreviewPanel/m_labelName  \"Feather wings\"\n", wings);
            Assert.Contains(Achievement + "/m_uiLabelAchievementValue  \"0/10\"\n", achievements);
            Assert.Contains(Achievement + "/m_uiTableBadgeContent/pandectwindow_badgelistmodel(Clone)/m_uiLabelBadgeName  \"Growth\"\n", achievements);
        }

        [Fact]
        public void OpeningAWingTakesItsActivationItemsAndTurnsItsPageToStrengthening()
        {
            const string Wings = Players.Ui + "ui_beishi_mainwindow(Clone)";
            const string Locked = Wings + "/m_aFunctionPanel/m_trsPanelRoot/beishimainwindow_rightjh(Clone)";
            PlayerRun wendy = m_players.InWorld("wendy");

            string locked = Players.OpenFunction(wendy, 79000138, Locked + "/m_objButton\n");
            wendy.Click(Locked + "/m_objButton");
            // Open: the page of the wing turns to strengthening, its list cell shows its level.
            wendy.WaitFor(screen => screen.Contains(Wings + "/m_aFunctionPanel/m_trsPanelRoot/beishimainwindow_rightqh(Clone)\n") && screen.Contains("/m_labelLevel  \"Level 0\"\n"), "the wing open");
            wendy.Click(Wings + "/m_objClose");

            // The page of the wing not yet open lists what opening it costs (back_decoration_info's activation_consume).
            Assert.Contains(Locked + "/m_tableCost/commonitem_currencybigmodel(Clone)/m_LabelName  \"Strengthening stone\"\n", locked);
            Assert.Contains(Locked + "/m_tableCost/commonitem_currencybigmodel(Clone)/m_LabelNumber  \"2\"\n", locked);
            RoleState role = m_players.Role("wendy");
            Assert.Equal(3, role.Count(RoleState.StrengthenStone));
            Assert.True(role.Wings.ContainsKey(75000001));
        }

        [Fact]
        public void AnActivitysGoOpensItsDungeonsAndEnteringOneCountsAJoin()
        {
            const string InDungeon = Players.Ui + "ui_copypictureinbreakwindow(Clone)";
            PlayerRun jo = m_players.InWorld("jo");

            Players.OpenFunction(jo, 79000030, Activity + "/m_uiButtonActivity\n");
            jo.Click(Activity + "/m_uiButtonActivity");
            // The daily trial's Go opens the dungeon list (its page jump, UI_InstanceList); its first dungeon entered.
            jo.Click(Players.Ui + "ui_copyselectwindow(Clone)/m_aTableInstance/copyselectwindow_copymodel(Clone)/m_aBoxObj");
            jo.Click(Players.Ui + "ui_copyinfowindow(Clone)/Difficulty1");
            jo.Click(Players.Ui + "ui_copyinfowindow(Clone)/uiOneSelfMatchBtn");
            jo.WaitFor(InDungeon + "/m_aInstanceNameLabel  \"Wolf Den\"\n");
            jo.Click(InDungeon + "/m_aInstanceQuitBtn");
            jo.Click(Players.Ui + "ui_commontooltipwindow(Clone)/m_objRightBtn");
            jo.WaitFor(screen => screen.Contains("\nMapConfig1001\n") && !screen.Contains(InDungeon), "the world's map");
            string activities = Players.OpenFunction(jo, 79000030, Activity + "/m_uiLabelActivityEnterCount");
            // The join's 10 experience reach the day's first reward (gameconfig's date_vitality), which the slot takes; the
            // second's 30 not yet: its slot shows the reward's tips and asks nothing.
            const string Slot = Players.Ui + "ui_event_eventmainwindow(Clone)/m_uiActivityHasRewardPanel/m_uiProgressBar/eventwindow_progressbarthumb(Clone)";
            jo.Click(Slot + "/m_traActivityRewardCollider");
            string taken = jo.WaitFor(Slot + "/m_uiSpriteReceived\n");
            jo.Click(Slot + "#2/m_traActivityRewardCollider");
            string tips = jo.WaitFor(Players.Ui + "ui_commonitemtipswindow(Clone)/m_aUiItemHeadInfo/m_uiLabelName");

            Assert.Contains(Activity + "/m_uiLabelActivityEnterCount  \"Joins: 1/3\"\n", activities);
            Assert.Contains(Activity + "/m_uiLabelActivityReward  \"Experience: 10/30\"\n", activities);
            Assert.Contains(Slot + "/m_objCanReceiveAward\n", activities);
            Assert.Equal(1, m_players.Role("jo").ActivityCounts[94000001]);
            Assert.Contains(Slot + "/m_uiLabelActivityNeedNum  \"10\"\n", taken);
            Assert.Equal(1, m_players.Role("jo").Count(30100001));
            Assert.Contains("m_uiLabelName  \"[c][ededed]Mount feed[-][/c]\"\n", tips);
            Assert.Equal(new[] { 1 }, m_players.Role("jo").DayRewardsTaken);
        }

        [Fact]
        public void AWolfKilledCountsInTheWolfHuntersProgressOnTheAchievementPage()
        {
            const string High = "UI Root 2dUI High/2dUI High Camera/";
            const string Item = High + "ui_achievement_achievementwindow(Clone)/m_aRENLABEXListControl/achievementwindow_achievement2model(Clone)";
            PlayerRun hunter = m_players.InWorld("hunter");

            // Auto fight kills the wolf in reach (its experience is shown); off again. The wolf's antique stays shown
            // (ui_antique_tipswindow), so the frame below opens on the high camera.
            hunter.Click(Players.Ui + "ui_littlechatwindow(Clone)/m_objAutoFightButton");
            hunter.ClickUntil(Main + "/m_DoubleBtn", Main + "/m_ShowExpValue  \"50/1000\"\n");
            hunter.Click(Players.Ui + "ui_littlechatwindow(Clone)/m_objAutoFightButton");
            // Riding the mount finishes "A mount of one's own" (OpenSystem, finished by the server): its 10 points.
            hunter.Click(Main + "/OnClickPutOnOrOff");
            hunter.WaitFor("\nspritehourse-80000001/sprite" + m_players.Role("hunter").Info.roleId + "\n");
            Players.OpenFunction(hunter, 79000033, "ui_achievement_pandectwindow(Clone)/m_uiLabelAchievementValue  \"10/10\"\n");
            hunter.Click(High + "ui_commonbigbgwindow(Clone)/m_uiTableBtnGroup/commonbigbgwindow_togglemodel(Clone)#2/m_uiToggle");
            string page = hunter.WaitFor(Item + "/m_uiAchName  \"Wolf hunter\"\n");
            // Opened again, the frame asks for the achievements again (517 -> 518): the finished one's points count once.
            hunter.Click(High + "ui_commonbigbgwindow(Clone)/m_uiCloseBtn");
            hunter.WaitFor(screen => !screen.Contains(High + "ui_commonbigbgwindow(Clone)/m_uiCloseBtn\n"), "the frame closed");
            string again = Players.OpenFunction(hunter, 79000033, "ui_achievement_pandectwindow(Clone)/m_uiLabelAchievementValue  \"");

            // One of the three Field Wolves (ach_condition 16, MonsterKill): the server's count, the page's progress.
            Assert.Contains(Item + "/m_uiProgressLabel  \"[A3A6B9]1/3[-]\"\n", page);
            Assert.Equal(1, m_players.Role("hunter").AchievementProgress[76000003]);
            Assert.DoesNotContain(76000003, m_players.Role("hunter").Achievements);
            Assert.Contains("ui_achievement_pandectwindow(Clone)/m_uiLabelAchievementValue  \"10/10\"\n", again);
        }

        [Fact]
        public void ARoleRidingItsMountIsSeenOnItByASecondPlayerWhoTakesItsSeatAndIsAskedToLeave()
        {
            PlayerRun carl = m_players.InWorld("carl");
            PlayerRun bob = m_players.InWorld("bob");
            int bobId = m_players.Role("bob").Info.roleId;

            // The mount carries two (carry_amount): a role near it gets an interaction button more (after any it has).
            const string Button = "ui_interactionbuttonwindow(Clone)/m_aMainOperaBtnParent/interactionbuttonwindow_buttonmodel(Clone)";
            // (The NPC beside the map's entry gives the first.)
            int buttons = carl.WaitFor(Button + "\n").Split(Button + "\n").Length;
            bob.Click(Main + "/OnClickPutOnOrOff");

            carl.WaitFor("\nspritehourse-80000001/sprite" + bobId + "\n");
            carl.WaitFor(screen => screen.Split(Button + "\n").Length == buttons + 1, "the mount's button");
            carl.Click(Button + (buttons > 1 ? "#" + buttons : ""));
            carl.WaitFor(screen => m_players.Role("carl").RideDriver == bobId, "the seat taken");
            // The rider's mount button opens its seats; the passenger's row asks it to leave (2265).
            string carlOnMount = "\nspritehourse-80000001/sprite" + m_players.Role("carl").Info.roleId + "\n";
            bob.Click(Players.Ui + "ui_littlechatwindow(Clone)/theMountButton");
            string seats = bob.WaitFor(screen => screen.Contains("littlechatwindow_peoplelistmodel(Clone)/m_objForceLeave\n") && screen.Contains(carlOnMount), "the seats");
            bob.Click("ui_littlechat_carwindow(Clone)/m_listControl/littlechatwindow_peoplelistmodel(Clone)#2/m_objForceLeave");
            bob.WaitFor(screen => m_players.Role("carl").RideDriver == 0 && !screen.Contains(carlOnMount), "the passenger gone");
            bob.Click("ui_littlechat_carwindow(Clone)/m_objClose");

            Assert.Contains("littlechatwindow_peoplelistmodel(Clone)/m_objDriverLeave\n", seats);
        }
    }
}
