using System;
using GameServer;
using Xunit;
using static Game.Tests.Players;

namespace Game.Tests
{
    // The role's level, its map changes, auto fight and what the world shows of it, as the player runs them (Players).
    public class LevelAndMapTests : IClassFixture<Players>
    {
        const string Main = Ui + "ui_mainwindow(Clone)";
        const string Scene = Ui + "ui_littlemapwindow(Clone)/m_aSceneName  ";

        readonly Players m_players;

        public LevelAndMapTests(Players players)
        {
            m_players = players;
        }

        /// <summary>The enlarged map's middle, where the map's transfer point stands: the walk ends on it.</summary>
        static string WalkToTheTransferPoint(PlayerRun player, string scene, string point)
        {
            player.Click(Ui + "ui_littlemapwindow(Clone)/m_objOpenDetial");
            player.Click(Ui + "ui_littlemap_enlargewindow(Clone)/m_aUiMap/m_objDrag");
            return player.WaitFor(screen => screen.Contains(Scene + scene) && screen.Contains("\n" + point + "\n"), scene);
        }

        [Fact]
        public void EachMapsTransferPointWorksAgainAfterTheFirstChangeAndALaterLoginEntersWhereTheRoleWasKept()
        {
            PlayerRun erin = m_players.InWorld("erin");

            WalkToTheTransferPoint(erin, "\"Willow Vale[c](Line 1)\"", "sprite900002");
            WalkToTheTransferPoint(erin, "\"Stone Town[c](Line 1)\"", "sprite900001");
            WalkToTheTransferPoint(erin, "\"Willow Vale[c](Line 1)\"", "sprite900002");
            erin.Quit();
            RoleState role = m_players.Role("erin");
            Assert.Equal(1002, role.MapId);
            // Logged in again (the select-role window of a known account), the role enters map 1002.
            PlayerRun again = m_players.Start("erin");
            Players.EnterListedRole(again, role.Info.roleName);
            string screen = again.WaitFor(s => IsInWorld(s, role.Info.roleId), "erin in the world");
            Assert.Contains(Scene + "\"Willow Vale[c](Line 1)\"\n", screen);
        }

        [Fact]
        public void AutoFightCastsTheSkillBarsSkillsAtTheWolvesInReachAndTheDungeonListShowsTheStamina()
        {
            const string Name = Ui + "ui_roamheadinfowindowex(Clone)/roamheadinfo_name(Clone)/m_NameLabel  ";
            PlayerRun finn = m_players.InWorld("finn");

            // The head info's names: the role's, and the wolves'.
            string world = finn.WaitFor(Name + "\"[ff000e]Field Wolf[-]\"\n");
            finn.Click(Ui + "ui_littlechatwindow(Clone)/m_objAutoFightButton");
            // On by the button (the routing window's sign); the skills cast around the role kill the wolf in reach.
            finn.WaitFor(Ui + "ui_automaticroutingwindow(Clone)/m_objAutoFight\n");
            finn.ClickUntil(Main + "/m_DoubleBtn", Main + "/m_ShowExpValue  \"50/1000\"\n");
            finn.Click(Main + "/OnClickFindAcupoint");
            // The role's stamina and its most (E_Physical); on the high root once the dropped antique's window holds its stand's
            // model (UILogicManager.GetHave3DModleLogicCount).
            finn.WaitFor("ui_copyselectwindow(Clone)/m_aPlayerPhysical  \"100/100\"\n");

            Assert.Contains(Name + "\"" + m_players.Role("finn").Info.roleName + "\"\n", world);
            Assert.True(m_players.Role("finn").MonsterHp(600001, 50) <= 0);
        }

        [Fact]
        public void ExperiencePastTheLevelsNeedRaisesTheLevelItsRankAndOpensTheNewLevelsFunctions()
        {
            PlayerRun dora = m_players.InWorld("dora");

            dora.WaitFor(MainWindow + "  \"1\"\n");
            // What levels 1 to 29 need (playerlevel: 1000 a level more each), and 500 more.
            m_players.Server.SessionOf("dora").AddExp(435500);
            // The main window's level and the notice of the function level 30 opens, the hexagrams.
            dora.WaitFor(screen => screen.Contains(MainWindow + "  \"30\"\n") && screen.Contains(Ui + "ui_newfunctionwindow(Clone)/m_uiLabelName  \"Hexagrams\"\n"), "level 30");
            dora.Click(Ui + "ui_newfunctionwindow(Clone)/OnClickClose");
            dora.Click(Main + "/OnClickMenu");
            // The menu holds the hexagrams' row, and the level rank the new level.
            dora.WaitFor(Menu + "/Func79000043/m_uiBoxButton\n");
            dora.Click(Menu + "/Func79000032/m_uiBoxButton");
            dora.WaitFor(Ui + "ui_commonranklistwindow(Clone)/m_uiMyinfo  \"Level: 30\"\n");

            RoleState role = m_players.Role("dora");
            Assert.Equal(30, role.Info.level);
            Assert.Equal(500, role.Exp);
        }

        [Fact]
        public void FunctionNoticeHeraldsTheHexagramsWhoseRewardIsTakenOnceTheLevelOpensThem()
        {
            const string Notice = Ui + "ui_mainwindow_newsystemwindow(Clone)";
            PlayerRun hera = m_players.InWorld("hera");
            RoleState role = m_players.Role("hera");
            int potions = role.Count(30100001);

            // levelup's herald at level 30 (656 -> 657): not open yet, the window shows no take button.
            hera.WaitFor(Main + "/FunctionBtn_Notice_Label  \"Opens at level 30\"\n");
            hera.Click(Main + "/OnClickTheFunctionNoticeBtn");
            string closed = hera.WaitFor(Notice + "/theFunctionDes  \"The hexagrams are open from level 30.\"\n");
            hera.Click(Notice + "/OnClickClose");
            m_players.Server.SessionOf("hera").AddExp(435000);
            // At level 30 its reward is to take (657 again), and taken once (658 -> 659).
            hera.WaitFor(Main + "/FunctionBtn_Notice_Label  \"Take the function's reward\"\n");
            hera.Click(Main + "/OnClickTheFunctionNoticeBtn");
            hera.Click(Notice + "/theGetBtn");
            hera.WaitFor(screen => screen.Contains(Notice + "/theCanNotGetBtn  \"Unlocked at level 30\"\n") && !screen.Contains(Notice + "/theGetBtn\n"), "the reward taken");

            Assert.DoesNotContain(Notice + "/theGetBtn\n", closed);
            Assert.Equal(potions + 2, role.Count(30100001));
        }

        [Fact]
        public void ARoleStopsAtThePeakSealIsRankedTakesItsRewardAndOpensItsPeakLevelsOnceThePeakOpens()
        {
            const string Peak = Ui + "ui_topgradewindow(Clone)/";
            const string Ranks = Ui + "ui_toprankingwindow(Clone)/";
            PlayerRun pia = m_players.InWorld("pia");
            RoleState role = m_players.Role("pia");
            int potions = role.Count(30100001);

            // What levels 1 to 59 need, and 1000 more: the level stops at the seal, 60, where the peak window opens.
            m_players.Server.SessionOf("pia").AddExp(1771000);
            string seal = pia.WaitFor(Peak + "openTipsLabel  \"Places left: 99\"\n");
            pia.Click(Peak + "OnClickRank");
            string ranks = pia.WaitFor(Ranks + "ranktable/topranking_listmodel(Clone)/nameLabel  \"" + role.Info.roleName + "\"\n");
            pia.Click(Ranks + "OnClickGetFullLevelReward");
            pia.WaitFor(Ranks + "topLevelRewardsGot\n");
            // The window's tips (PeakServerOpened, the declared TopGrade_Level) open its help page.
            string help = pia.ClickUntil(Peak + "OnClickTips", "ui_commonexplainwindow(Clone)/m_aTitle  \"Peak\"\n");
            pia.Click("ui_commonexplainwindow(Clone)/m_aObjClose");
            pia.Click(Peak + "OnClickClose");
            // The main window's peak seal opens the window again; the peak opens (the console's "open peak"): its Open (1488).
            pia.Click(Main + "/m_uiServerLevelSealPanel/m_obRootPeakLevelSeal");
            pia.Click(Peak + "OnClickClose");
            pia.WaitFor(screen => !screen.Contains(Peak), "the peak window closed");
            m_players.Server.Open("peak");
            pia.Click(Peak + "openBtn");
            pia.WaitFor(screen => role.PeakOpened, "the peak levels open");
            m_players.Server.SessionOf("pia").AddExp(60000);
            pia.WaitFor(MainWindow + "  \"61\"\n");
            int kept = role.Exp;
            pia.Click(Peak + "OnClickClose");
            // Levels 61 to 99 and a peak level's 100000 more: past the last level (100) the experience fills the peak levels
            // (184), which the main window shows with the peak's button.
            m_players.Server.SessionOf("pia").AddExp(3120000 - kept + 100000);
            // (The button, the peak level's mark and its level come from the answer's events one after another.)
            string peak = pia.WaitFor(screen => screen.Contains(Main + "/m_peakNewFuncBtn\n") && screen.Contains(Main + "/m_objPeakLevel\n")
                && screen.Contains(MainWindow + "  \"1\"\n"), "the peak level shown");

            Assert.Contains(MainWindow + "  \"60\"\n", seal);
            Assert.Contains(Ranks + "descLineLabel1  \"Roles at level 60: 1/100\"\n", ranks);
            Assert.Contains(Ranks + "topLevelRewardsCanGet\n", ranks);
            Assert.Contains("commonexplainwindow_model(Clone)/m_aTitleLabel  \"Peak\"\n", help);
            Assert.Equal(potions + 5, role.Count(30100001));
            Assert.Equal(1000, kept);
            Assert.Contains(Main + "/m_objPeakLevel\n", peak);
            Assert.Contains(MainWindow + "  \"1\"\n", peak);
            Assert.Equal(100, role.Info.level);
            Assert.Equal(1, role.Info.peakLevel);
        }

        [Fact]
        public void DragonVeinRankListListsTheOtherRolesWithTheRolesOwnApart()
        {
            const string List = Ui + "ui_dragonvein_ranklistwindow(Clone)";
            m_players.InWorld("ivy");
            PlayerRun rex = m_players.InWorld("rex");

            rex.Click(Main + "/OnClickMap");
            string ranks = rex.WaitFor(List + "/m_uiDragonVeinRankItemPanel/m_aName  \"[62bbff]" + m_players.Role("rex").Info.roleName + "\"\n");

            Assert.Contains(List + "/m_aRankListControl/dragonvein_ranklistwindow_ranklistmodel(Clone)/m_aPoint  \"[62bbff]0\"\n", ranks);
            Assert.DoesNotContain("ranklistmodel(Clone)/m_aName  \"[62bbff]" + m_players.Role("rex").Info.roleName + "\"\n", ranks);
        }
    }
}
