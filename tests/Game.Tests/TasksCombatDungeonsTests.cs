using System;
using GameServer;
using Xunit;

namespace Game.Tests
{
    // Tasks and NPC talk, combat and dungeons from the world, as the player runs them: Player processes against one
    // stand-in server (Players).
    public class TasksCombatDungeonsTests : IClassFixture<Players>
    {
        const string Left = Players.Ui + "ui_mainleftlistwindow(Clone)";
        const string TaskRow = Left + "/m_uiSmallTaskPanel/m_uiListControl/mainleftlistwindow_task_tasklistmodle(Clone)";
        const string Talk = Players.Ui + "ui_taskdialogue_belowwindow(Clone)";
        const string Sure = Talk + "/m_uiConfirmInterface/ui_taskdetailwindow_copy(Clone)/m_objSure";
        const string Button = Talk + "/m_objBtnDialogRoot/m_uiTbaleBtnDialog/taskoptionwindow_oplistmodel(Clone)";
        const string TaskWindow = Players.Ui + "ui_notbookwindow(Clone)";
        const string Groups = Players.Ui + "ui_copyselectwindow(Clone)/m_aTableInstance/copyselectwindow_copymodel(Clone)";
        const string Dungeon = Players.Ui + "ui_copyinfowindow(Clone)";
        const string InDungeon = Players.Ui + "ui_copypictureinbreakwindow(Clone)";
        const string AimName = Players.Ui + "ui_mainwindow(Clone)/m_objAimInfoFather/mainwindow_smallmonster_model(Clone)/m_aAimLabelName";
        const string Cast = Players.Ui + "ui_mainskillwindow(Clone)/Skill1/aBtn";
        const string Relive = Players.Ui + "ui_resurrectionwindow(Clone)";
        const string Drop = "m_NameLabel  \"[c][ededed]1 Silver pouch[-][/c]\"\n";

        readonly Players m_players;
        readonly StandInServer m_server;

        public TasksCombatDungeonsTests(Players players)
        {
            m_players = players;
            m_server = players.Server;
        }

        /// <summary>The task's talk: a tap on its page, then the hand-in's confirm once it names the task (a confirm
        /// pressed before it showed waited in the player and took the next task's page).</summary>
        static void HandIn(PlayerRun player, string task)
        {
            player.Click(Talk + "/m_objCollider");
            player.WaitFor(Talk + "/m_uiConfirmInterface/ui_taskdetailwindow_copy(Clone)/m_uiLabelName  \"" + task + "\"\n");
            player.Click(Sure);
        }

        [Fact]
        public void MainTaskIsWalkedToItsNpcHandedInAndTheNextOneAcceptedThere()
        {
            PlayerRun tia = m_players.InWorld("tia");
            RoleState role = m_players.Role("tia");

            // The server's task in the left list, and in the task window.
            string list = tia.WaitFor(TaskRow + "/m_uiLabelNameNoTittleSprite  \"[ededed]Report to the Village Elder[-]\"\n");
            tia.Click(Left + "/m_uiToggleTask");
            tia.WaitFor(TaskWindow + "/m_aTaskDetial/m_uiLabelName  \"Report to the Village Elder\"\n");
            tia.Click(TaskWindow + "/m_aCloseObj");
            tia.Click(TaskRow + "/m_objCollider");
            // The click walks the role to the NPC and its talk opens.
            string talk = tia.WaitFor(Talk + "/m_uiLabelContent  \"You made it. Welcome to the village.\"\n");
            HandIn(tia, "Report to the Village Elder");
            // Handed in: the chain's next task is offered at the NPC, accepted, then handed in too.
            const string Offer = Talk + "/m_uiLabelContent  \"I have an errand for you. Will you take it?\"\n";
            tia.WaitFor(Offer);
            // Its page shows its buttons (E_DialogBtnType: accept, give up, story); the story's page hides them till it
            // is tapped on, and giving up closes the talk untaken (standing at the NPC, its talk comes again).
            tia.Click(Talk + "/m_objCollider");
            tia.Click(Button + "#3/m_objRoot");
            string story = tia.WaitFor(Talk + "/m_uiLabelContent  \"The roads past the village are not safe since the wolves came. Walk them for me, then come back.\"\n");
            tia.Click(Talk + "/m_objCollider");
            tia.Click(Button + "#2/m_objRoot");
            tia.WaitFor(screen => screen.Contains(Offer) && !screen.Contains(Button), "the offer's talk again, its buttons not shown");
            Assert.Equal(1, role.Tasks[10002].state);
            tia.Click(Talk + "/m_objCollider");
            tia.Click(Button + "/m_objRoot");
            string next = tia.WaitFor(TaskRow + "/m_uiLabelNameNoTittleSprite  \"[ededed]The Elder's Errand[-]\"\n");
            HandIn(tia, "The Elder's Errand");
            // Its pouch comes last, after the state and the experience.
            tia.WaitFor(screen => role.Tasks[10002].state == 4 && role.Count(RoleState.SilverPouch) == 5, "the errand handed in");
            // Both tasks' experience, as the experience button shows it when pressed.
            tia.ClickUntil(Players.Ui + "ui_mainwindow(Clone)/m_DoubleBtn", Players.Ui + "ui_mainwindow(Clone)/m_ShowExpValue  \"300/1000\"\n");
            tia.Click(Left + "/m_uiToggleTask");
            // No task is left: the task window gives the code's notice instead.
            string done = tia.WaitFor(Players.Notice + "  \"You have no task to show.\"\n");

            Assert.Contains(TaskRow + "/m_uiTableTargets/mainleftlistwindow_task_target(Clone)/m_uiLabelTarget  \"Talk to the Village Elder\"\n", list);
            Assert.Contains(TaskRow + "/m_aItemPanel/m_LabelName  \"Silver pouch\"\n", list);
            Assert.Contains(Talk + "/m_uiLabelName  \"Village Elder\"\n", talk);
            Assert.DoesNotContain(Button, story);
            Assert.DoesNotContain(TaskRow + "/m_uiLabelNameNoTittleSprite  \"[ededed]Report to the Village Elder[-]\"\n", next);
            // Both tasks' items.
            Assert.DoesNotContain(TaskWindow, done);
            Assert.DoesNotContain(TaskRow + "/", done);
            Assert.Equal(4, role.Tasks[GameSession.FirstMainTask].state);
            Assert.Equal(300, role.Exp);
            // The new role's three pouches and one from each task.
            Assert.Equal(5, role.Count(RoleState.SilverPouch));
        }

        [Fact]
        public void ATaskGivenUpLeavesTheRolesList()
        {
            PlayerRun gil = m_players.InWorld("gil");

            gil.WaitFor(TaskRow + "/m_uiLabelNameNoTittleSprite  \"[ededed]Report to the Village Elder[-]\"\n");
            gil.Click(Left + "/m_uiToggleTask");
            gil.WaitFor(TaskWindow + "/m_aTaskDetial/m_uiLabelName  \"Report to the Village Elder\"\n");
            // Given up (325 -> 324, 326): its talk gives it no second time, so the role has no task left.
            gil.Click(TaskWindow + "/m_objGiveup");
            gil.WaitFor(screen => !screen.Contains(TaskRow + "/"), "the task gone from the left list");

            Assert.False(m_players.Role("gil").Tasks.ContainsKey(GameSession.FirstMainTask));
        }

        [Fact]
        public void WolfIsLockedAndFoughtItsHitsKillTheRoleWhichRevivesAndKillsItForExperience()
        {
            PlayerRun cato = m_players.InWorld("cato");
            // Another role in the map sees cato's bar follow the wolf's hits and the revival (40, 33 to it too).
            PlayerRun gil = m_players.InWorld("gil");
            const string Fallen = Players.Ui + "ui_roamheadinfowindowex(Clone)/roamheadinfo_otherblood(Clone)/m_CurHpBar  (fill 0)\n";
            int fallen = gil.WaitFor("\nsprite" + m_players.Role("cato").Info.roleId + "\n").Split(Fallen).Length;

            string world = cato.WaitFor(screen => Array.TrueForAll(new[] { 600001, 600002, 600003 }, monster => screen.Contains("\nsprite" + monster + "\n")), "the wolves");
            cato.Click(Players.Ui + "ui_mainwindow(Clone)/ChangeAim");
            // The bars over the other roles' heads hold 100 of their 250 hit points, as the hit wolf's will.
            const string Bar = Players.Ui + "ui_roamheadinfowindowex(Clone)/roamheadinfo_otherblood(Clone)/m_CurHpBar  (fill 0.4)\n";
            int bars = cato.WaitFor(AimName + "  \"Field Wolf\"\n").Split(Bar).Length;
            // The skill's cooldown (z_skillmodel's cdtime, 5 s) runs from this cast on.
            cato.Type("click " + Cast + "\nframes 300\n");
            // The hit lowers the wolf's health bar over its head (40): 20 of its 50 hit points.
            cato.WaitFor(screen => screen.Split(Bar).Length > bars, "the wolf's bar lowered");
            // The wolf hit back until the role died: the code's death window names it.
            cato.WaitFor(Relive + "/m_labelKillerInfo  \"You were defeated by Field Wolf.\"\n");
            gil.WaitFor(screen => screen.Split(Fallen).Length > fallen, "cato's bar empty");
            cato.Click(Relive + "/m_aNearByReliveBtn");
            cato.WaitFor(screen => !screen.Contains(Relive), "the role revived");
            gil.WaitFor(screen => screen.Split(Fallen).Length == fallen, "cato's bar filled again");
            cato.Click(Cast);
            // Revived, the second cast killed the wolf (the aim is gone) for its experience, which the experience button
            // shows as it is when pressed.
            string killed = cato.ClickUntil(Players.Ui + "ui_mainwindow(Clone)/m_DoubleBtn", Players.Ui + "ui_mainwindow(Clone)/m_ShowExpValue  \"50/1000\"\n");

            Assert.DoesNotContain(AimName, world);
            Assert.DoesNotContain(AimName, killed);
            RoleState role = m_players.Role("cato");
            // Both casts hit the one wolf.
            Assert.Equal(GameSession.MonsterMaxHp - 2 * GameSession.RoleHit, Assert.Single(role.Monsters.Values));
            Assert.Equal(RoleState.RoleMaxHp, role.Hp);
            Assert.Equal(GameSession.MonsterExp, role.Exp);
        }

        /// <summary>The wolf by the entry aimed at and fought: its hits kill the role, which revives where it fell and kills it.</summary>
        public static void KillTheWolf(PlayerRun player)
        {
            player.WaitFor("\nsprite600001\n");
            player.Click(Players.Ui + "ui_mainwindow(Clone)/ChangeAim");
            player.Type("click " + Cast + "\nframes 300\n");
            player.WaitFor(Relive + "/m_labelKillerInfo");
            player.Click(Relive + "/m_aNearByReliveBtn");
            player.WaitFor(screen => !screen.Contains(Relive), "the role revived");
            player.Click(Cast);
        }

        [Fact]
        public void WolfKilledDropsTheSilverPouchItsRowShowsWhichTheRolePicksUpWalking()
        {
            PlayerRun dora = m_players.InWorld("dora");

            KillTheWolf(dora);
            // The wolf's row shows a Silver pouch (show_drops): it lies at the role's feet, named over it.
            dora.WaitFor(Drop);
            int pouches = m_players.Role("dora").Count(RoleState.SilverPouch);
            // Any walk picks it up: the enlarged map's middle.
            dora.Click(Players.Ui + "ui_littlemapwindow(Clone)/m_objOpenDetial");
            dora.Click(Players.Ui + "ui_littlemap_enlargewindow(Clone)/m_aUiMap/m_objDrag");
            dora.WaitFor(screen => !screen.Contains(Drop), "the drop picked up");

            Assert.Equal(pouches + 1, m_players.Role("dora").Count(RoleState.SilverPouch));
            Assert.Empty(m_players.Role("dora").Drops);
        }

        [Fact]
        public void WolfsDropTheFullBagHasNoRoomForStaysOnTheMapWithTheBagFullNotice()
        {
            const string Bag = Players.Ui + "ui_backpack_mainwindow(Clone)";
            const string Tips = "UI Root 2dUI High/2dUI High Camera/ui_comparewindow(Clone)/trsTips/ui_commonitemtipswindow(Clone)";
            PlayerRun bram = m_players.InWorld("bram");
            RoleState role = m_players.Role("bram");

            // The new role's three silver pouches used from the bag (its normal tab's second cell, after the stones): the
            // pouch is then a kind the role lacks, for the client's bag (IsAddItem) as for the server's.
            bram.Click(Players.Ui + "ui_mainwindow(Clone)/OnClickHead");
            bram.Click(Bag + "/OnClickNormalItems");
            for (int left = 2; left >= 0; left--)
            {
                bram.WaitFor(screen => !screen.Contains(Tips + "\n"), "no item tips");
                bram.Click(Bag + "/m_aListControl/backpackwindow_itemmodel(Clone)#2/OnSelected");
                bram.WaitFor(screen => screen.Replace("\n", "").Contains("]Silver pouch[-][/c]\""), "the pouch's tips");
                bram.Click(Tips + "/m_uiTableMidRightBtnGroup/itemtips_detail_buttonmodel(Clone)/m_uiClickToggle");
                bram.WaitFor(screen => role.Count(RoleState.SilverPouch) == left, "a pouch used");
            }
            bram.Click(Players.Ui + "ui_commonbigbgwindow(Clone)/m_uiCloseBtn");
            bram.WaitFor(screen => !screen.Contains(Bag + "\n"), "the bag closed");
            // The bag fills up with other kinds, given as the console's give gives them (116).
            GameSession session = m_players.Server.SessionOf("bram");
            foreach (var row in Tables.Rows("itembase"))
            {
                int id = Tables.Int(row, "id");
                if (role.Items.Count < RoleState.BagSize && RoleState.BagOf(id) == RoleState.NormalBag && id != RoleState.SilverPouch && Tables.Int(row, "num_limited") > 1)
                {
                    session.GiveItem(id, 1);
                }
            }

            KillTheWolf(bram);
            bram.WaitFor(Drop);
            // The walk reaches the drop with no room for it: the client's notice; the server gives nothing and keeps it. The
            // wolf's antique tip shows its stand a second after it opens, and the notice's window, above it, moves to the high
            // camera then (BomberUiManager.cs:465-469): the notice's path without its root.
            bram.Click(Players.Ui + "ui_littlemapwindow(Clone)/m_objOpenDetial");
            bram.Click(Players.Ui + "ui_littlemap_enlargewindow(Clone)/m_aUiMap/m_objDrag");
            string screen = bram.WaitFor(Players.Notice.Substring(Players.Ui.Length) + "  \"Your bag is full.\"\n");

            Assert.Contains(Drop, screen);
            Assert.Equal(RoleState.BagSize, role.Items.Count);
            Assert.Equal(0, role.Count(RoleState.SilverPouch));
            Assert.Equal(RoleState.SilverPouch, Assert.Single(role.Drops).Value[0]);
        }

        [Fact]
        public void DungeonIsEnteredAloneFromItsWindowAndLeftBackToTheWorld()
        {
            PlayerRun dara = m_players.InWorld("dara");

            dara.Click(Players.Ui + "ui_mainwindow(Clone)/OnClickFindAcupoint");
            dara.Click(Groups + "/m_aBoxObj");
            dara.WaitFor(Dungeon + "/m_uiInstanceName  \"Wolf Den[Easy]\"\n");
            dara.Click(Dungeon + "/Difficulty2");
            // The hard difficulty is above the role's level: the code's notice, and nothing is sent.
            string hard = dara.WaitFor(Players.Notice + "  \"Reach level 10 to enter.\"\n");
            dara.Click(Dungeon + "/Difficulty1");
            dara.Click(Dungeon + "/uiOneSelfMatchBtn");
            // In the dungeon's world, with its state; then back in the world's map, where the task's NPC stands again.
            string inside = dara.WaitFor(screen => screen.Contains("\nMapConfig2001\n") && screen.Contains(InDungeon + "/m_aInstanceCDLabel  \"09:"), "the dungeon");
            dara.Click(InDungeon + "/m_aInstanceQuitBtn");
            dara.Click(Players.Ui + "ui_commontooltipwindow(Clone)/m_objRightBtn");
            dara.WaitFor(screen => screen.Contains("\nMapConfig1001\n") && screen.Contains("\nsprite" + GameSession.TaskNpcSprite + "\n") && !screen.Contains(InDungeon), "the world's map");

            // The main window's dungeon select button opens its window (156 -> 157).
            dara.Click(Players.Ui + "ui_mainwindow(Clone)/OnClickSelectDungeon");
            dara.Click(Players.Ui + "ui_digongwindow(Clone)/CloseMe");
            dara.WaitFor(screen => !screen.Contains(Players.Ui + "ui_digongwindow(Clone)"), "the dungeon select window closed");

            Assert.Contains(Dungeon + "/m_uiInstanceName  \"Wolf Den[Easy]\"\n", hard);
            Assert.Contains(InDungeon + "/m_aInstanceNameLabel  \"Wolf Den\"\n", inside);
            Assert.Contains(InDungeon + "/m_aInstanceDifficultLabel  \"Easy\"\n", inside);
            RoleState role = m_players.Role("dara");
            Assert.Equal(0, role.InstanceId);
            Assert.Equal(m_server.FirstMapId, role.MapId);
        }

        [Fact]
        public void DungeonsCoreMonsterKilledPassesItForTheServersFirstClearRewardAndItsBoxWhichThenCools()
        {
            PlayerRun dune = m_players.InWorld("dune");
            RoleState role = m_players.Role("dune");
            int potions = role.Count(30100001), scrolls = role.Count(30100002);

            dune.Click(Players.Ui + "ui_mainwindow(Clone)/OnClickFindAcupoint");
            dune.Click(Groups + "/m_aBoxObj");
            string before = dune.WaitFor(Dungeon + "/m_labFirstPoint  \"No one has cleared it yet\"\n");
            dune.Click(Dungeon + "/uiOneSelfMatchBtn");
            dune.WaitFor("\nsprite" + GameSession.DungeonBossSprite + "\n");
            // The core monster's fall passes the dungeon (422), whose result's leave brings the role back.
            AdventureBossTests.Kill(dune, role, GameSession.DungeonBossSprite);
            dune.Click(Players.Ui + "ui_inbreakoverwindow(Clone)/m_uiResultWin/m_uiBtnLeave");
            dune.WaitFor(screen => screen.Contains("\nMapConfig1001\n") && role.MapId == 1001, "back in the world");
            dune.Click(Players.Ui + "ui_mainwindow(Clone)/OnClickFindAcupoint");
            dune.Click(Groups + "/m_aBoxObj");
            // The difficulty's closed red dot tells of the first clear reward to take (First, the declared CanGet).
            string passed = dune.WaitFor(screen => screen.Contains(Dungeon + "/m_labFirstPoint  \"Take the first clear reward\"\n")
                && screen.Contains(Dungeon + "/Difficulty1/m_uiRedDotClose\n"), "the first clear reward to take");
            // The first clear reward taken (2465 -> 2466), the box taken (1633 -> 1634): it cools until midnight.
            dune.Click(Dungeon + "/m_uiFirstBoxClick");
            dune.WaitFor(Dungeon + "/m_objFirstSprGet\n");
            dune.Click(Dungeon + "/Difficulty1/m_uiRewardObj");
            dune.WaitFor(screen => !screen.Contains(Dungeon + "/Difficulty1/m_uiRedDotOpen\n")
                && !screen.Contains(Dungeon + "/Difficulty1/m_uiRedDotClose\n"), "the box cooling");

            Assert.DoesNotContain(Dungeon + "/Difficulty1/m_uiRewardObj\n", before);
            Assert.Contains(Dungeon + "/Difficulty1/uiRewardCdLabel  \"Take the box\"\n", passed);
            Assert.Equal(scrolls + 1, role.Count(30100002));
            Assert.Equal(potions + 1, role.Count(30100001));
        }
    }
}
