using System;
using GameServer;
using message;
using Xunit;

namespace Game.Tests
{
    // The function menu, activities and welfare, ranks, pets, mounts, wings and achievements, played from the world
    // (Players: Player processes against one stand-in server).
    public class GrowthTests : IDisposable
    {
        const string Main = Players.Ui + "ui_mainwindow(Clone)";
        const string Menu = Players.Ui + "ui_main_functiontablewindow(Clone)";

        readonly Players m_players = new Players();
        readonly StandInServer m_server;

        public GrowthTests()
        {
            m_server = m_players.Server;
        }

        public void Dispose()
        {
            m_players.Dispose();
        }

        static string OpenFunction(int id)
        {
            return "click " + Main + "/OnClickMenu\nframes 30\nclick " + Menu + "/Func" + id + "/m_uiBoxButton\nframes 60\n";
        }

        [Fact]
        public void FunctionMenuListsWhatTheRolesLevelOpensAndOpensItsWindow()
        {
            // A second role of level 30 enters beside the new one: the hexagram function (open_level 30) is its alone.
            LoginRoleInfo elder = m_server.CreateRole(m_server.Login("elder", "secret"), "Elder", 1, int.Parse(Players.Job));
            elder.level = 30;
            var elderPlayer = m_players.Start(Players.LoginAs("elder", "secret") + "frames 600\n"
                + "click " + Players.SelectWindow + "/SelectRole1\nclick " + Players.SelectWindow + "/EnterGame\nframes 600\n"
                + "click " + Main + "/OnClickMenu\nframes 30\nshow\n");

            string[] screens = m_players.Play(Players.EnterAsNewRole("alice")
                + "click " + Main + "/OnClickMenu\nframes 30\nshow\n"
                + "click " + Menu + "/Func79000030/m_uiBoxButton\nframes 60\nshow\n");

            Assert.Equal(3, screens.Length);
            Assert.Contains(Menu + "/Func79000030/m_uiBoxButton\n", screens[1]);
            Assert.Contains(Menu + "/Func79000060/m_uiBoxButton\n", screens[1]);
            Assert.DoesNotContain(Menu + "/Func79000043", screens[1]);
            Assert.Contains(Players.Ui + "ui_event_eventmainwindow(Clone)\n", screens[2]);
            string[] elderScreens = m_players.Screens(elderPlayer);
            Assert.Contains(Menu + "/Func79000043/m_uiBoxButton\n", elderScreens[elderScreens.Length - 1]);
        }

        [Fact]
        public void ActivitiesListTheDaysActivitiesAndTheDailySignInIsClaimedOnce()
        {
            const string Activity = Players.Ui + "ui_event_eventmainwindow(Clone)/m_uiActivityHasRewardPanel/m_uiTableActivityList/eventmainwindow_eventlistmodel(Clone)";
            const string Day = Players.Ui + "ui_welfare_welfaremainwindow(Clone)/m_aSignInBoard/m_aListControl/welfarewindow_signlistmodel(Clone)";

            string[] screens = m_players.Play(Players.EnterAsNewRole("alice")
                + OpenFunction(79000030) + "show\n"
                + "click " + Menu + "/Func79000031/m_uiBoxButton\nframes 60\n"
                + "click " + Day + "/m_aObjCanReceive\nframes 30\nshow\n"
                + "click " + Day + "#2/m_aObjCanReceive\nframes 30\nshow\n");

            Assert.Equal(4, screens.Length);
            Assert.Contains(Activity + "/m_uiLabelActivityName  \"Daily trial\"\n", screens[1]);
            Assert.Contains(Activity + "/m_uiLabelActivityEnterCount  \"Joins: 0/3\"\n", screens[1]);
            // The first day is signed (its reward is in the bag); the second is a make-up sign-in, which the role
            // has none of. On the first of a month no day is behind today, so no make-up sign-in is offered.
            Assert.Contains(Day + "/m_aSignFinish\n", screens[2]);
            RoleState role = m_server.FindRole(Assert.Single(m_server.Find("alice").Roles).roleId);
            Assert.Equal(1, role.Count(10100001));
            Assert.Equal(1, role.SignDays);
            if (DateTime.Now.Day > 1)
            {
                Assert.Contains("/m_ulableTxt  \"No make-up sign-ins are left.\"\n", screens[3]);
            }
        }

        [Fact]
        public void RankWindowRanksTheServersRolesByLevelAndPowerWithTheOwnPlace()
        {
            const string Rank = Players.Ui + "ui_commonranklistwindow(Clone)";
            const string Row = Rank + "/m_uiRankListViewTable/commonranklist_playermodel(Clone)";
            LoginRoleInfo elder = m_server.CreateRole(m_server.Login("elder", "secret"), "Elder", 1, int.Parse(Players.Job));
            elder.level = 30;
            elder.battlePower = 500;

            string[] screens = m_players.Play(Players.EnterAsNewRole("alice")
                + OpenFunction(79000032) + "show\n"
                + "click " + Rank + "/m_uiClassifyListTable/commonranklist_classifylist1(Clone)#4/m_uiBoxToggle\nframes 30\nshow\n");

            Assert.Equal(3, screens.Length);
            string alice = Assert.Single(m_server.Find("alice").Roles).roleName;
            Assert.Contains(Row + "/m_uiRank  \"1\"\n" + Row + "/m_uiName  \"Elder\"\n" + Row + "/m_uiMvptimes  \"30\"\n", screens[1]);
            Assert.Contains(Row + "/m_uiRank  \"2\"\n" + Row + "/m_uiName  \"" + alice + "\"\n" + Row + "/m_uiMvptimes  \"1\"\n", screens[1]);
            Assert.Contains(Rank + "/m_uiMyrank  \"2\"\n", screens[1]);
            Assert.Contains(Rank + "/m_uiMyinfo  \"Level: 1\"\n", screens[1]);
            Assert.Contains(Rank + "/m_uiTitleTxt  \"Power ranking\"\n", screens[2]);
            Assert.Contains(Row + "/m_uiName  \"Elder\"\n" + Row + "/m_uiMvptimes  \"500\"\n", screens[2]);
            Assert.Contains(Rank + "/m_uiMyinfo  \"0\"\n", screens[2]);
        }

        [Fact]
        public void MountWindowShowsTheRolesMountLevelsItUpWithTheFeedAndTheRoleRidesIt()
        {
            const string Strengthen = Players.Ui + "ui_mounts_strengthenwindow(Clone)";
            const string LevelUpTab = Players.Ui + "ui_commonbigbgwindow(Clone)/m_uiTableBtnGroup/commonbigbgwindow_togglemodel(Clone)#2/m_uiToggle";

            string[] screens = m_players.Play(Players.EnterAsNewRole("alice")
                + OpenFunction(79000060) + "show\n"
                + "click " + LevelUpTab + "\nframes 60\n"
                + "click " + Strengthen + "/m_ButtonMountUpgrate\nframes 30\nshow\n"
                + "click " + Main + "/OnClickPutOnOrOff\nframes 60\nshow\n"
                // The day's sign-in gift is the mount's feed.
                + "click " + Menu + "/Func79000031/m_uiBoxButton\nframes 60\n"
                + "click " + Players.Ui + "ui_welfare_welfaremainwindow(Clone)/m_aSignInBoard/m_aListControl/welfarewindow_signlistmodel(Clone)/m_aObjCanReceive\nframes 30\n"
                + "click " + Menu + "/Func79000060/m_uiBoxButton\nframes 60\n"
                + "click " + LevelUpTab + "\nframes 60\n"
                + "click " + Strengthen + "/m_ButtonMountUpgrate\nframes 60\nshow\n");

            Assert.Equal(5, screens.Length);
            Assert.Contains(Players.Ui + "ui_mounts_mainwindow(Clone)/m_aUiMount/m_uiLabelName  \"Brown horse\"\n", screens[1]);
            // Levelling up without the feed its level costs: the code's notice, and nothing is sent.
            Assert.Contains(Strengthen + "/m_uiLabelProgressBar  \"0/20\"\n", screens[2]);
            Assert.Contains("/m_ulableTxt  \"Not enough materials.\"\n", screens[2]);
            RoleState role = m_server.FindRole(Assert.Single(m_server.Find("alice").Roles).roleId);
            Assert.Contains("\nspritehourse-80000001/sprite" + role.Info.roleId + "\n", screens[3]);
            Assert.True(role.Riding);
            // With the feed: it leaves the bag and the level's experience is added.
            Assert.Contains(Strengthen + "/m_uiLabelProgressBar  \"10/20\"\n", screens[4]);
            Assert.Equal(0, role.Count(10100001));
            Assert.Equal(10, role.MountExp);
        }

        [Fact]
        public void PetWingAndAchievementWindowsOpenWithTheRolesStateAndThePetIsFed()
        {
            const string Pet = Players.Ui + "ui_pet_mainwindow(Clone)";
            const string Cell = Pet + "/m_uiPetList/petwindow_petlistmodel(Clone)";

            string[] screens = m_players.Play(Players.EnterAsNewRole("alice")
                + OpenFunction(79000107) + "show\n"
                + "click " + Pet + "/m_uiBtnOneKeyFeed\nframes 30\nshow\n"
                // The day's sign-in gift is also the pet's feed.
                + "click " + Menu + "/Func79000031/m_uiBoxButton\nframes 60\n"
                + "click " + Players.Ui + "ui_welfare_welfaremainwindow(Clone)/m_aSignInBoard/m_aListControl/welfarewindow_signlistmodel(Clone)/m_aObjCanReceive\nframes 30\n"
                + "click " + Menu + "/Func79000107/m_uiBoxButton\nframes 60\n"
                + "click " + Pet + "/m_uiBtnOneKeyFeed\nframes 60\nshow\n"
                + "click " + Menu + "/Func79000138/m_uiBoxButton\nframes 60\nshow\n"
                + "click " + Menu + "/Func79000033/m_uiBoxButton\nframes 60\nshow\n");

            Assert.Equal(6, screens.Length);
            // The role's one pet of the pet list's ten places, in its list cell.
            Assert.Contains(Pet + "/m_uiPetNum  \"1/10\"\n", screens[1]);
            Assert.Contains(Cell + "/m_uiPetName  \"[c][ededed]Spirit fox[-][/c]\"\n", screens[1]);
            Assert.Contains(Cell + "/m_uiPetLevel  \"1\"\n", screens[1]);
            // Feeding without the items: the code's notice, and nothing is sent.
            Assert.Contains(Players.Notice + "  \"You have no items to feed the pet.\"\n", screens[2]);
            // With the feed: it leaves the bag, its experience (10) fills level 1's need (10) and the pet is of level 2.
            Assert.Contains(Cell + "/m_uiPetLevel  \"2\"\n", screens[3]);
            RoleState role = m_players.Role("alice");
            Assert.Equal(0, role.Count(10100001));
            Assert.Equal(2, role.PetLevel);
            Assert.Equal(0, role.PetExp);
            Assert.Contains(Players.Ui + "ui_beishi_mainwindow(Clone)/m_aPreviewPanel/m_labelName  \"Feather wings\"\n", screens[4]);
            // Over the wing window the frame opens on the higher UI root.
            const string Achievement = "ui_achievement_pandectwindow(Clone)";
            Assert.Contains(Achievement + "/m_uiLabelAchievementValue  \"0/10\"\n", screens[5]);
            Assert.Contains(Achievement + "/m_uiTableBadgeContent/pandectwindow_badgelistmodel(Clone)/m_uiLabelBadgeName  \"Growth\"\n", screens[5]);
        }

        [Fact]
        public void ARoleRidingItsMountIsSeenOnItByASecondPlayer()
        {
            var watcher = m_players.Start(Players.EnterAsNewRole("carl") + "frames 700\nshow\n");
            m_players.Play(Players.EnterAsNewRole("bob") + "frames 200\nclick " + Main + "/OnClickPutOnOrOff\nframes 1500\n");

            string[] watched = m_players.Screens(watcher);
            int bob = Assert.Single(m_server.Find("bob").Roles).roleId;
            Assert.Contains("\nspritehourse-80000001/sprite" + bob + "\n", watched[watched.Length - 1]);
        }
    }
}
