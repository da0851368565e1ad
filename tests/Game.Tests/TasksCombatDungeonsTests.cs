using System;
using GameServer;
using Xunit;
using static Game.Tests.Players;

namespace Game.Tests
{
    // Tasks and NPC talk, combat and dungeons from the world, as the player runs them: Player processes against one
    // stand-in server (Players).
    public class TasksCombatDungeonsTests : IDisposable
    {
        const string Left = Players.Ui + "ui_mainleftlistwindow(Clone)";
        const string TaskRow = Left + "/m_uiSmallTaskPanel/m_uiListControl/mainleftlistwindow_task_tasklistmodle(Clone)";
        const string Talk = Players.Ui + "ui_taskdialogue_belowwindow(Clone)";
        const string Sure = Talk + "/m_uiConfirmInterface/ui_taskdetailwindow_copy(Clone)/m_objSure";
        const string TaskWindow = Players.Ui + "ui_notbookwindow(Clone)";
        const string Groups = Players.Ui + "ui_copyselectwindow(Clone)/m_aTableInstance/copyselectwindow_copymodel(Clone)";
        const string Dungeon = Players.Ui + "ui_copyinfowindow(Clone)";
        const string InDungeon = Players.Ui + "ui_copypictureinbreakwindow(Clone)";
        const string AimName = Players.Ui + "ui_mainwindow(Clone)/m_objAimInfoFather/mainwindow_smallmonster_model(Clone)/m_aAimLabelName";
        const string Cast = Players.Ui + "ui_mainskillwindow(Clone)/Skill1/aBtn";
        const string Relive = Players.Ui + "ui_resurrectionwindow(Clone)";

        readonly Players m_players = new Players();
        readonly StandInServer m_server;

        public TasksCombatDungeonsTests()
        {
            m_server = m_players.Server;
        }

        public void Dispose()
        {
            m_players.Dispose();
        }

        /// <summary>The task's talk: a tap on its page, then the hand-in's confirm.</summary>
        static string HandIn()
        {
            return Click(Talk + "/m_objCollider", 30) + Click(Sure, 300);
        }

        [Fact]
        public void MainTaskIsWalkedToItsNpcHandedInAndTheNextOneAcceptedThere()
        {
            string[] screens = m_players.Play(Players.EnterAsNewRole("tia") + "show\n"
                + Click(Left + "/m_uiToggleTask", 100) + "show\n"
                + Click(TaskWindow + "/m_aCloseObj", 30)
                + Click(TaskRow + "/m_objCollider", 400) + "show\n"
                + HandIn() + "show\n"
                + Click(Talk + "/m_objCollider", 100) + "show\n"
                + HandIn() + Click(Players.Ui + "ui_mainwindow(Clone)/m_DoubleBtn", 5)
                + Click(Left + "/m_uiToggleTask", 100) + "show\n");

            Assert.Equal(7, screens.Length);
            // The server's task in the left list, and in the task window.
            Assert.Contains(TaskRow + "/m_uiLabelNameNoTittleSprite  \"[ededed]Report to the Village Elder[-]\"\n", screens[1]);
            Assert.Contains(TaskRow + "/m_uiTableTargets/mainleftlistwindow_task_target(Clone)/m_uiLabelTarget  \"Talk to the Village Elder\"\n", screens[1]);
            Assert.Contains(TaskRow + "/m_aItemPanel/m_LabelName  \"Silver pouch\"\n", screens[1]);
            Assert.Contains(TaskWindow + "/m_aTaskDetial/m_uiLabelName  \"Report to the Village Elder\"\n", screens[2]);
            // The click walks the role to the NPC and its talk opens.
            Assert.Contains(Talk + "/m_uiLabelName  \"Village Elder\"\n", screens[3]);
            Assert.Contains(Talk + "/m_uiLabelContent  \"You made it. Welcome to the village.\"\n", screens[3]);
            // Handed in: the chain's next task is offered at the NPC, accepted, then handed in too.
            Assert.Contains(Talk + "/m_uiLabelContent  \"I have an errand for you. Will you take it?\"\n", screens[4]);
            Assert.Contains(TaskRow + "/m_uiLabelNameNoTittleSprite  \"[ededed]The Elder's Errand[-]\"\n", screens[5]);
            Assert.DoesNotContain(TaskRow + "/m_uiLabelNameNoTittleSprite  \"[ededed]Report to the Village Elder[-]\"\n", screens[5]);
            // Both tasks' experience and items; no task is left, and the task window gives the code's notice instead.
            Assert.Contains(Players.Ui + "ui_mainwindow(Clone)/m_ShowExpValue  \"300/1000\"\n", screens[6]);
            Assert.Contains(Players.Notice + "  \"You have no task to show.\"\n", screens[6]);
            Assert.DoesNotContain(TaskWindow, screens[6]);
            Assert.DoesNotContain(TaskRow + "/", screens[6]);
            RoleState role = m_server.FindRole(m_server.Find("tia").Roles[0].roleId);
            Assert.Equal(4, role.Tasks[10001].state);
            Assert.Equal(4, role.Tasks[10002].state);
            Assert.Equal(300, role.Exp);
            // The new role's three pouches and one from each task.
            Assert.Equal(5, role.Count(RoleState.SilverPouch));
        }

        [Fact]
        public void WolfIsLockedAndFoughtItsHitsKillTheRoleWhichRevivesAndKillsItForExperience()
        {
            string[] screens = m_players.Play(Players.EnterAsNewRole("cato") + "show\n"
                + Click(Players.Ui + "ui_mainwindow(Clone)/ChangeAim", 30) + "show\n"
                + Click(Cast, 300) + "show\n"
                + Click(Relive + "/m_aNearByReliveBtn", 60) + Click(Cast, 60)
                + Click(Players.Ui + "ui_mainwindow(Clone)/m_DoubleBtn", 5) + "show\n");

            Assert.Equal(5, screens.Length);
            foreach (int monster in new[] { 600001, 600002, 600003 })
            {
                Assert.Contains("\nsprite" + monster + "\n", screens[1]);
            }
            Assert.DoesNotContain(AimName, screens[1]);
            Assert.Contains(AimName + "  \"Field Wolf\"\n", screens[2]);
            // The wolf hit back until the role died: the code's death window names it.
            Assert.Contains(Relive + "/m_labelKillerInfo  \"You were defeated by Field Wolf.\"\n", screens[3]);
            // Revived, the second cast killed the wolf (the aim is gone) for its experience.
            Assert.DoesNotContain(Relive, screens[4]);
            Assert.DoesNotContain(AimName, screens[4]);
            Assert.Contains(Players.Ui + "ui_mainwindow(Clone)/m_ShowExpValue  \"50/1000\"\n", screens[4]);
            RoleState role = m_players.Role("cato");
            // Both casts hit the one wolf.
            Assert.Equal(GameSession.MonsterMaxHp - 2 * GameSession.RoleHit, Assert.Single(role.Monsters.Values));
            Assert.Equal(RoleState.RoleMaxHp, role.Hp);
            Assert.Equal(GameSession.MonsterExp, role.Exp);
        }

        [Fact]
        public void DungeonIsEnteredAloneFromItsWindowAndLeftBackToTheWorld()
        {
            string[] screens = m_players.Play(Players.EnterAsNewRole("dara")
                + Click(Players.Ui + "ui_mainwindow(Clone)/OnClickFindAcupoint", 100)
                + Click(Groups + "/m_aBoxObj", 100) + "show\n"
                + Click(Dungeon + "/Difficulty2", 20) + "show\n"
                + Click(Dungeon + "/Difficulty1", 5)
                + Click(Dungeon + "/uiOneSelfMatchBtn", 600) + "show\n"
                + Click(InDungeon + "/m_aInstanceQuitBtn", 60)
                + Click(Players.Ui + "ui_commontooltipwindow(Clone)/m_objRightBtn", 2000) + "show\n");

            Assert.Equal(5, screens.Length);
            Assert.Contains(Dungeon + "/m_uiInstanceName  \"Wolf Den[Easy]\"\n", screens[1]);
            // The hard difficulty is above the role's level: the code's notice, and nothing is sent.
            Assert.Contains(Players.Notice + "  \"Reach level 10 to enter.\"\n", screens[2]);
            Assert.Contains(Dungeon + "/m_uiInstanceName  \"Wolf Den[Easy]\"\n", screens[2]);
            // In the dungeon's world, with its state; then back in the world's map, where the task's NPC stands again.
            Assert.Contains("\nMapConfig2001\n", screens[3]);
            Assert.Contains(InDungeon + "/m_aInstanceNameLabel  \"Wolf Den\"\n", screens[3]);
            Assert.Contains(InDungeon + "/m_aInstanceDifficultLabel  \"Easy\"\n", screens[3]);
            Assert.Contains(InDungeon + "/m_aInstanceCDLabel  \"09:", screens[3]);
            Assert.Contains("\nMapConfig1001\n", screens[4]);
            Assert.Contains("\nsprite" + GameSession.TaskNpcSprite + "\n", screens[4]);
            Assert.DoesNotContain(InDungeon, screens[4]);
            RoleState role = m_server.FindRole(m_server.Find("dara").Roles[0].roleId);
            Assert.Equal(0, role.InstanceId);
            Assert.Equal(m_server.FirstMapId, role.MapId);
        }
    }
}
