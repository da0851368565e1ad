using System;
using GameServer;
using Xunit;
using static Game.Tests.Players;

namespace Game.Tests
{
    // The role's level and the map changes, from the world as the player runs them (Players).
    public class LevelAndMapTests : IDisposable
    {
        const string Main = Ui + "ui_mainwindow(Clone)";
        const string Menu = Ui + "ui_main_functiontablewindow(Clone)";

        readonly Players m_players = new Players();

        public void Dispose()
        {
            m_players.Dispose();
        }

        /// <summary>The enlarged map's middle: its transfer point, which the walk ends on.</summary>
        static string WalkToTheTransferPoint()
        {
            return Click(Ui + "ui_littlemapwindow(Clone)/m_objOpenDetial", 60) + Click(Ui + "ui_littlemap_enlargewindow(Clone)/m_aUiMap/m_objDrag", 1500) + "show\n";
        }

        [Fact]
        public void EachMapsTransferPointWorksAgainAfterTheFirstChangeAndALaterLoginEntersWhereTheRoleWasKept()
        {
            string[] screens = m_players.Play(EnterAsNewRole("erin") + WalkToTheTransferPoint() + WalkToTheTransferPoint() + WalkToTheTransferPoint());
            const string Scene = Ui + "ui_littlemapwindow(Clone)/m_aSceneName  ";

            Assert.Equal(4, screens.Length);
            Assert.Contains(Scene + "\"Willow Vale\"\n", screens[1]);
            Assert.Contains(Scene + "\"Stone Town\"\n", screens[2]);
            Assert.Contains(Scene + "\"Willow Vale\"\n", screens[3]);
            Assert.Equal(1002, m_players.Role("erin").MapId);
            // Logged in again (the select-role window of a known account), the role enters map 1002.
            string[] again = m_players.Play(LoginAs("erin", "secret") + "frames 600\n" + Click(SelectWindow + "/SelectRole1", 60)
                + Click(SelectWindow + "/EnterGame", 900) + "show\n");
            Assert.Contains(Scene + "\"Willow Vale\"\n", again[again.Length - 1]);
            Assert.Contains("\nsprite900002\n", again[again.Length - 1]);
        }

        [Fact]
        public void AutoFightCastsTheSkillBarsSkillsAtTheWolvesInReachAndTheDungeonListShowsTheStamina()
        {
            string[] screens = m_players.Play(EnterAsNewRole("finn")
                + Click(Ui + "ui_littlechatwindow(Clone)/m_objAutoFightButton", 900) + Click(Main + "/m_DoubleBtn", 30) + "show\n"
                + Click(Main + "/OnClickFindAcupoint", 100) + "show\n");

            Assert.Equal(3, screens.Length);
            // On by the button (its effect on the main window); the skills cast around the role killed the wolf in reach.
            Assert.Contains(Main + "/m_objAutoFightFX\n", screens[1]);
            Assert.Contains(Main + "/m_ShowExpValue  \"50/1000\"\n", screens[1]);
            Assert.True(m_players.Role("finn").MonsterHp(600001, 50) <= 0);
            // The head info's names: the role's, and the wolves' standing.
            const string Name = Ui + "ui_roamheadinfowindowex(Clone)/roamheadinfo_name(Clone)/m_NameLabel  ";
            Assert.Contains(Name + "\"" + m_players.Role("finn").Info.roleName + "\"\n", screens[1]);
            Assert.Contains(Name + "\"[ff000e]Field Wolf[-]\"\n", screens[1]);
            // The role's stamina and its most (E_Physical).
            Assert.Contains(Ui + "ui_copyselectwindow(Clone)/m_aPlayerPhysical  \"100/100\"\n", screens[2]);
        }

        [Fact]
        public void ExperiencePastTheLevelsNeedRaisesTheLevelItsRankAndOpensTheNewLevelsFunctions()
        {
            var player = m_players.Start(EnterAsNewRole("dora") + "show\nframes 300\nshow\n"
                + Click(Ui + "ui_newfunctionwindow(Clone)/OnClickClose", 100) + "show\n"
                + Click(Main + "/OnClickMenu", 30) + "show\n"
                + Click(Menu + "/Func79000032/m_uiBoxButton", 60) + "show\n");
            m_players.WaitForScreens(player, 2);
            // What levels 1 to 29 need (playerlevel: 1000 a level more each), and 500 more.
            m_players.Server.SessionOf("dora").AddExp(435500);
            string[] screens = m_players.Screens(player);

            Assert.Equal(6, screens.Length);
            Assert.Contains(Main + "/m_aLabelLevel  \"1\"\n", screens[1]);
            // The main window's level and the notice of the function level 30 opens, the hexagrams.
            Assert.Contains(Main + "/m_aLabelLevel  \"30\"\n", screens[2]);
            Assert.Contains(Ui + "ui_newfunctionwindow(Clone)/m_uiLabelName  \"Hexagrams\"\n", screens[2]);
            // The menu holds the hexagrams' row, and the level rank the new level.
            Assert.Contains(Menu + "/Func79000043/m_uiBoxButton\n", screens[4]);
            Assert.Contains(Ui + "ui_commonranklistwindow(Clone)/m_uiMyinfo  \"Level: 30\"\n", screens[5]);
            RoleState role = m_players.Role("dora");
            Assert.Equal(30, role.Info.level);
            Assert.Equal(500, role.Exp);
        }
    }
}
