using System;
using System.Linq;
using GameServer;
using Xunit;

namespace Game.Tests
{
    // The fights between two roles on one server: the solo war, the 5v5 ladder and the camp
    // battle, matched, fought in their arena (bob's casts fell alice) and back; a team's fallen role watching its 3v3 on;
    // and the escort teams.
    public class PvpFightTests : IClassFixture<Players>
    {
        const string Skill = Players.Ui + "ui_mainskillwindow(Clone)/Skill1/aBtn";
        const string AutoFight = Players.Ui + "ui_littlechatwindow(Clone)/m_objAutoFightButton";
        const string Result = Players.Ui + "ui_dragonvein_clearingwindow(Clone)/";
        const string Agree = "m_uiBtnEnter";
        const string CampLadder = Players.Ui + "ui_rank_camparenawindow(Clone)/";
        const string CombatLog = Players.Ui + "ui_rank_combatlogwindow(Clone)/";
        const string SoloReward = "ui_1v1_rewardwindow(Clone)/m_ListControl/1v1rewardwindow_model(Clone)/";
        const string EscortTeam = Players.Ui + "ui_union_escortteamwindow(Clone)/";
        const string EscortList = Players.Ui + "ui_union_escorteamtipswindow(Clone)/";

        readonly Players m_players;

        public PvpFightTests(Players players)
        {
            m_players = players;
        }

        /// <summary>Both open the ladder's window and match; both agree, and in the arena bob fells alice.</summary>
        void FightInLadder(PlayerRun alice, PlayerRun bob, int function, string window, string loading, string map, Action inArena = null)
        {
            foreach (PlayerRun player in new[] { alice, bob })
            {
                Players.OpenFunction(player, function, window + "m_uiBtnSingleMatching\n");
                player.Click(window + "m_uiBtnSingleMatching");
            }
            foreach (PlayerRun player in new[] { alice, bob })
            {
                player.WaitFor(loading + Agree + "\n");
                player.Click(loading + Agree);
            }
            foreach (PlayerRun player in new[] { alice, bob })
            {
                player.WaitFor(screen => screen.Contains("\n" + map + "\n") && screen.Contains(Players.Ui + "ui_rank_arenamainwindow(Clone)\n"), map);
            }
            inArena?.Invoke();
            bob.ClickUntil(Skill, Result + "m_aWinObj\n");
        }

        [Fact]
        public void TwoRolesMatchInTheSoloWarAndTheWinnerIsCounted()
        {
            PlayerRun alice = m_players.InWorld("alice");
            PlayerRun bob = m_players.InWorld("bob");
            foreach (PlayerRun player in new[] { alice, bob })
            {
                Players.OpenFunction(player, 79003105, PvpWindowTests.SoloWar + "m_btn_Fightlab  \"Start matching\"\n");
            }
            alice.Click(PvpWindowTests.SoloWar + "m_btn_Fight");
            alice.WaitFor(PvpWindowTests.SoloWar + "m_btn_Fightlab  \"Matching...\"\n");
            alice.Click(PvpWindowTests.SoloWar + "m_btn_Fight");
            string matching = alice.WaitFor(PvpWindowTests.Notice("You cannot do this while matching or fighting."));
            bob.Click(PvpWindowTests.SoloWar + "m_btn_Fight");
            bob.WaitFor("\nMapConfig2101\n");
            alice.WaitFor("\nMapConfig2101\n");
            // Bob's auto fight alone aims at alice (his rival: an Enemy as he sees her) and fells her; the same click stops it.
            bob.Click(AutoFight);
            // His aim panel shows her level.
            bob.WaitFor(Players.Ui + "ui_mainwindow(Clone)/m_objAimInfoFather/mainwindow_otherpeople_model(Clone)/m_aAimLabelLevel  \"1\"\n");
            bob.WaitFor(Result + "m_aWinObj\n");
            bob.Click(AutoFight);
            string lost = alice.WaitFor(Result + "m_aFailObj\n");
            foreach (PlayerRun player in new[] { alice, bob })
            {
                // The result window takes no confirm in its first 2 s (UiDragonVeinResultLogic's interval).
                player.Type("frames 150\n");
                player.Click(Result + "ClickConfirm");
            }
            string bobAfter = bob.WaitFor(PvpWindowTests.SoloWar + "m_uiMyRolePanel/m_lab_WinPer  \"Win rate: 100%\"\n");
            string aliceAfter = alice.WaitFor(PvpWindowTests.SoloWar + "m_uiMyRolePanel/m_lab_WarCount  \"Battles: 1\"\n");
            // Bob's ranking, record and the reward of the fights joined.
            string aliceName = m_players.Role("alice").Info.roleName;
            int potions = m_players.Role("bob").Count(30100001);
            bob.Click(PvpWindowTests.SoloWar + "m_objRank");
            string ranks = bob.WaitFor("ui_1v1_rankwindow(Clone)/m_ShowItemPanels1/m_lab_RoleName  \"" + aliceName + "\"\n");
            bob.Click("ui_1v1_rankwindow(Clone)/m_Obj_Return");
            bob.Click(PvpWindowTests.SoloWar + "m_objRecord");
            string record = bob.WaitFor("ui_1v1_historywindow(Clone)/m_ListControl/1v1historywindow_model(Clone)/m_lab_RoleNameRight  \"" + aliceName + "\"\n");
            bob.Click("ui_1v1_historywindow(Clone)/m_Obj_Return");
            bob.Click(PvpWindowTests.SoloWar + "m_objReward");
            bob.Click(SoloReward + "m_Obj_CanGet");
            bob.WaitFor(SoloReward + "m_Obj_HadGet\n");
            bob.Click("ui_1v1_rewardwindow(Clone)/m_Obj_Return");
            foreach (PlayerRun player in new[] { alice, bob })
            {
                player.Click(PvpWindowTests.SoloWar + "m_objReturn");
                player.WaitFor(screen => !screen.Contains(PvpWindowTests.SoloWar), "the solo war closed");
            }
            // Alice, fallen in the fight, came back alive: the demon tower's floor asks her how to enter (a dead role can't move).
            const string Floor = Players.Ui + "ui_demontowerwindow(Clone)/renlabexListControl/demontowerwindow_floormodel(Clone)/";
            const string Confirm = Players.Ui + "ui_demontowerenterconfirmwindow(Clone)/";
            Players.OpenFunction(alice, 79003004, Floor + "floorName  \"Demon Tower, first floor\"\n");
            alice.Click(Floor + "OnCliekEnter");
            alice.WaitFor(Confirm + "m_btnPeaceEntrance\n");
            alice.Type("click " + Confirm + "m_btnClose\nclick " + Players.Ui + "ui_demontowerwindow(Clone)/OnClickClose\n");

            Assert.Contains(PvpWindowTests.SoloWar + "m_uiOtherRolePanel/m_lab_Name  \"Waiting for a rival\"\n", matching);
            Assert.Contains("\nMapConfig2101\n", lost);
            Assert.Contains("\nMapConfig1001\n", bobAfter);
            Assert.Contains(PvpWindowTests.SoloWar + "m_Tab_WinAchievementCount  \"1/3\"\n", bobAfter);
            Assert.Contains(PvpWindowTests.SoloWar + "m_uiMyRolePanel/m_lab_WinPer  \"Win rate: 0%\"\n", aliceAfter);
            Assert.Equal(20, m_players.Role("bob").Record(100).Points);
            Assert.Contains("ui_1v1_rankwindow(Clone)/m_ShowItemPanels0/m_lab_RoleName  \"" + m_players.Role("bob").Info.roleName + "\"\n", ranks);
            Assert.Equal(potions + 1, m_players.Role("bob").Count(30100001));
            // The record's time is the fight's (the server's milliseconds), not a day of 1970.
            Assert.Contains("1v1historywindow_model(Clone)/m_lab_RecordTime  \"" + System.DateTime.Now.ToString("yyyy-MM-"), record);
        }

        [Fact]
        public void TwoRolesFightTheLadderOnItsBattleServerAndComeBackWithItsPoints()
        {
            PlayerRun alice = m_players.InWorld("alice");
            PlayerRun bob = m_players.InWorld("bob");
            int silver = m_players.Role("bob").Coin(2);
            // The fight under way (607's PlayStart, the arena's eLPT_Fighting) counts the ladder's time_length down a second a
            // tick: the label goes past its first tick, 04:59 (a loaded machine's shows may come more than a second apart).
            const string Time = Players.Ui + "ui_rank_arenamainwindow(Clone)/m_uiTimeLable  \"Ends in 04:5";
            FightInLadder(alice, bob, 79003103, PvpWindowTests.Ladder, Players.Ui + "ui_rank_pvetipswindow(Clone)/", "MapConfig2102",
                () => alice.WaitFor(screen => screen.Contains(Time) && !screen.Contains(Time + "9\""), "the countdown past its first tick"));
            // The sports window is not for a battle server.
            Players.OpenFunction(alice, 79003101, PvpWindowTests.Notice("This cannot be opened in a battle."));
            string bobName = m_players.Role("bob").Info.roleName;
            string settled = bob.WaitFor("/m_uiPlayerName  \"[99C9F4FF]" + bobName + "[-]\"\n");
            foreach (PlayerRun player in new[] { alice, bob })
            {
                player.WaitFor(Players.Ui + "ui_rank_battlesettlementwindow(Clone)/m_BtnClose\n");
                player.Click(Players.Ui + "ui_rank_battlesettlementwindow(Clone)/m_BtnClose");
            }
            alice.WaitFor(screen => screen.Contains("\nMapConfig1001\n") && Players.IsInWorld(screen, m_players.Role("alice").Info.roleId), "alice back in the world");
            bob.WaitFor(screen => screen.Contains("\nMapConfig1001\n") && Players.IsInWorld(screen, m_players.Role("bob").Info.roleId), "bob back in the world");
            string window = Players.OpenFunction(bob, 79003103, PvpWindowTests.Ladder + "uiLadderRankingScore  \"20/100\"\n");
            // A 5v5 fought today: the window's day box gives its big level's five_everyday_award (2453 -> 116, 2454), once.
            int potions = m_players.Role("bob").Count(30100001);
            bob.Click(PvpWindowTests.Ladder + "m_uiBoxClick");
            bob.WaitFor(screen => m_players.Role("bob").Count(30100001) == potions + 2, "the box's potions");
            bob.ClickUntil(PvpWindowTests.Ladder + "m_uiBoxClick", PvpWindowTests.Notice("This reward has been taken."));
            // The combat log lists bob's fight; it has no 3v3 fight.
            bob.Click(PvpWindowTests.Ladder + "m_uiBtnRecord");
            string log = bob.WaitFor(CombatLog + "m_aRecordTable/combatlog_recordmodel(Clone)/m_aVictory\n");
            bob.Click(CombatLog + "m_uiToggle3v3");
            string noFight = bob.WaitFor(PvpWindowTests.Notice("No fights in Ladder 3v3 yet."));
            bob.Click(PvpWindowTests.Ladder + "m_objColseCollider");

            Assert.Contains("/m_uiPlayerName  \"[E66456FF]" + m_players.Role("alice").Info.roleName + "[-]\"\n", settled);
            Assert.Contains(PvpWindowTests.Ladder + "m_uiAwardNum  \"9/10\"\n", window);
            Assert.Contains(CombatLog + "m_uiLadderData3v3/combatlogwindow_recorddatamodel(Clone)/m_uiData1Label  \"Season points:20\"\n", log);
            // The log stays on the 5v5, its tab the only one on.
            Assert.Contains(CombatLog + "m_uiToggle5v5  (on)\n", noFight);
            Assert.DoesNotContain(CombatLog + "m_uiToggle3v3  (on)\n", noFight);
            Assert.Equal(silver + 200, m_players.Role("bob").Coin(2));
            Assert.Equal(5, m_players.Role("alice").Record(2).Points);
        }

        [Fact]
        public void AFallenRoleWatchesItsTeamsLadderFightOnAndLeavesWithIt()
        {
            // Kit's team (Kit and Lex: its leader matches it) against Max alone, in the 3v3, whose arena can_look.
            PlayerRun kit = m_players.InWorldAs("kit", "Kit", 1);
            PlayerRun lex = m_players.InWorldAs("lex", "Lex", 1);
            PlayerRun max = m_players.InWorldAs("max", "Max", 1);
            DungeonRequestsTests.MakeTeam(kit, lex, "Lex");
            const string Loading = Players.Ui + "ui_rank_pvetipswindow(Clone)/";
            // Lex is not its leader: the code refuses his match (nothing is sent).
            Players.OpenFunction(lex, 79003102, PvpWindowTests.Ladder + "m_uiBtnSingleMatching\n");
            lex.Click(PvpWindowTests.Ladder + "m_uiBtnSingleMatching");
            lex.WaitFor(PvpWindowTests.Notice("Only the team's leader can start matching."));
            lex.Click(PvpWindowTests.Ladder + "m_objColseCollider");
            foreach (PlayerRun player in new[] { kit, max })
            {
                Players.OpenFunction(player, 79003102, PvpWindowTests.Ladder + "m_uiBtnSingleMatching\n");
                player.Click(PvpWindowTests.Ladder + "m_uiBtnSingleMatching");
            }
            foreach (PlayerRun player in new[] { kit, lex, max })
            {
                player.WaitFor(Loading + Agree + "\n");
                player.Click(Loading + Agree);
            }
            foreach (PlayerRun player in new[] { kit, lex, max })
            {
                player.WaitFor(screen => screen.Contains("\nMapConfig2102\n") && screen.Contains(Players.Ui + "ui_rank_arenamainwindow(Clone)\n"), "the arena");
            }
            // Max's casts fell Kit, the nearest; Lex stands, so the fight goes on and Kit's fall opens the death watch
            // window, whose countdown (gameconfig's canlook_time) asks to watch on (1498): Kit sneaks (E_DeathSneak 1).
            RoleState kitRole = m_players.Server.FindRole("Kit");
            max.WaitFor(screen =>
            {
                if (kitRole.Hp > 0)
                {
                    max.Click(Skill);
                }
                return kitRole.Hp == 0;
            }, "Kit fallen");
            string fallen = kit.WaitFor(Players.Ui + "ui_rank_deathsneakrelivewindow(Clone)/m_uiReliveBtn\n");
            string watching = kit.WaitFor(Players.Ui + "ui_rank_deathsneaktipswindow(Clone)\n");
            Assert.True(kitRole.Watching);
            // Lex falls too: the fight is over, its result closes the watch, and Kit leaves with the others.
            max.ClickUntil(Skill, Result + "m_aWinObj\n");
            kit.WaitFor(Players.Ui + "ui_rank_battlesettlementwindow(Clone)/m_BtnClose\n");
            kit.Click(Players.Ui + "ui_rank_battlesettlementwindow(Clone)/m_BtnClose");
            string back = kit.WaitFor(screen => screen.Contains("\nMapConfig1001\n") && Players.IsInWorld(screen, kitRole.Info.roleId)
                && screen.Contains(Players.Ui + "ui_mainskillwindow(Clone)\n"), "Kit back in the world with the skill bar");

            Assert.Contains(Players.Ui + "ui_mainskillwindow(Clone)\n", fallen);
            Assert.DoesNotContain(Players.Ui + "ui_mainskillwindow(Clone)\n", watching);
            Assert.Contains("\nMapConfig2102\n", watching);
            Assert.DoesNotContain("ui_rank_deathsneaktipswindow(Clone)", back);
            Assert.False(kitRole.Watching);
        }

        [Fact]
        public void TheCampBattleIsFoughtLikeALadderAndASmallTeamWithoutAUnionGivesTheNotice()
        {
            // Roles of their own, as the escort teams': the mistake leaves the union list open (its close button is wired to
            // nothing).
            PlayerRun gus = m_players.InWorld("gus");
            PlayerRun hal = m_players.InWorld("hal");
            string camp = Players.OpenFunction(gus, 79003104, CampLadder + "m_uiWeekScoreText  \"0\"\n");
            FightInLadder(gus, hal, 79003104, CampLadder, Players.Ui + "ui_rank_camptipswindow(Clone)/", "MapConfig2103", () =>
            {
                // The left list shows the ladder's page (yeGroup, the camp battle) with the fight's roles (608); its task
                // toggle again asks for the camp points (620 -> 621), which open their window with a row a role.
                const string Board = Players.Ui + "ui_rank_leaderboardwindow(Clone)/m_LeaderboardTable/leaderboardwindow_leaderboardmodel(Clone)/m_uiName  ";
                string hal = m_players.Role("hal").Info.roleName + "[-]\"";
                gus.WaitFor(Players.Ui + "ui_mainleftlistwindow(Clone)/subPanelHook/mainleftlistwindow_rankarena(Clone)/My_hurtPanel/theName  ");
                gus.Click(Players.Ui + "ui_mainleftlistwindow(Clone)/m_uiToggleTask");
                gus.WaitFor(screen => screen.Split('\n').Any(line => line.StartsWith(Board) && line.EndsWith(hal)), "the camp points' window");
            });
            foreach (PlayerRun player in new[] { gus, hal })
            {
                player.WaitFor(Players.Ui + "ui_rank_camparenasettlementwindow(Clone)/m_BtnClose\n");
                player.Click(Players.Ui + "ui_rank_camparenasettlementwindow(Clone)/m_BtnClose");
            }
            gus.WaitFor(screen => screen.Contains("\nMapConfig1001\n") && Players.IsInWorld(screen, m_players.Role("gus").Info.roleId), "gus back in the world");
            hal.WaitFor(screen => screen.Contains("\nMapConfig1001\n") && Players.IsInWorld(screen, m_players.Role("hal").Info.roleId), "hal back in the world");
            string after = Players.OpenFunction(hal, 79003104, CampLadder + "m_uiSeasonScoreText  \"20\"\n");
            // The camp rewards (ladderscore): hal's 20 points reach the season's goal of 20, whose reward he takes (598 -> 599).
            const string Award = Players.Ui + "ui_rank_camparenaawardwindow(Clone)/";
            const string Goal = Award + "m_uiAwardlistTable/awardlist_model(Clone)/";
            int stones = m_players.Role("hal").Count(RoleState.StrengthenStone);
            hal.Click(CampLadder + "m_uiBtnAwardDetails");
            hal.Click(Award + "m_uiSeasongoalBtn");
            string season = hal.WaitFor(Goal + "m_uiGetBtn\n");
            hal.Click(Goal + "m_uiGetBtn");
            hal.WaitFor(Goal + "m_uiReceivedBtn\n");
            // The week's goal of 10, which hal's 20 points of the week reach too.
            hal.Click(Award + "m_uiWeekgoalBtn");
            hal.WaitFor(Goal + "m_uiLabel  \"20/10\"\n");
            hal.Click(Goal + "m_uiGetBtn");
            hal.WaitFor(screen => screen.Contains(Goal + "m_uiLabel  \"20/10\"\n") && screen.Contains(Goal + "m_uiReceivedBtn\n"), "the week's goal taken");
            hal.Click(Award + "m_uiCloseBtn");
            // For gus a new week has begun (the server's record of his week set a week back): the week's points start at none,
            // the season's stay.
            m_players.Role("gus").CampWeek--;
            string nextWeek = Players.OpenFunction(gus, 79003104, CampLadder + "m_btnJoinSmallTeam\n");
            // Mistake: gus's points of the week are short of the week's goal of 10, whose reward he can't take.
            gus.Click(CampLadder + "m_uiBtnAwardDetails");
            gus.Click(Award + "m_uiWeekgoalBtn");
            string week = gus.WaitFor(Goal + "m_uiCantgetBtn\n");
            gus.Click(Award + "m_uiCloseBtn");
            gus.Click(CampLadder + "m_btnJoinSmallTeam");
            gus.WaitFor(PvpWindowTests.Notice("Join a union first."));

            Assert.Contains(CampLadder + "m_uiAwardNum  \"10/10\"\n", camp);
            Assert.Contains(CampLadder + "m_uiAwardNum  \"9/10\"\n", after);
            Assert.Equal(5, m_players.Role("gus").Record(3).Points);
            Assert.Contains(Goal + "m_uiLabel  \"20/20\"\n", season);
            Assert.Contains(Goal + "m_uiLabel  \"0/10\"\n", week);
            Assert.DoesNotContain(Goal + "m_uiGetBtn\n", week);
            Assert.Equal(stones + 3, m_players.Role("hal").Count(RoleState.StrengthenStone));
            Assert.Contains(CampLadder + "m_uiSeasonScoreText  \"5\"\n", nextWeek);
            Assert.Contains(CampLadder + "m_uiWeekScoreText  \"0\"\n", nextWeek);
        }

        [Fact]
        public void AnEscortTeamIsListedAndARoleThatAsksJoinsIt()
        {
            PlayerRun gus = m_players.InWorld("gus");
            PlayerRun hal = m_players.InWorld("hal");
            string gusName = m_players.Role("gus").Info.roleName;
            Players.OpenFunction(gus, 79003107, EscortTeam + "clickCreateEscortTeamBtn\n");
            gus.Click(EscortTeam + "clickCreateEscortTeamBtn");
            string team = gus.WaitFor(EscortTeam + "m_arrMemberUiInfo0/aMemberNameLabel  \"[78a4ff]" + gusName + "[-]\"\n");
            // Its list row is filled, its members' icons by the list's careers.
            gus.WaitFor(EscortTeam + "teamListTable/escortteamwindow_teamlistmodel(Clone)/m_MemIcon0\n");
            gus.Click(EscortTeam + "clickPublishBtn");
            gus.WaitFor(PvpWindowTests.Notice("Your escort team is published."));
            gus.Click(EscortTeam + "clickPublishBtn");
            gus.WaitFor("/commonnoticewindow_barea_itemtips(Clone)/m_ulableTxt  \"You can publish again in 5");
            // The publicity reaches the others as gus's world line, with its link to the team (the cart is gus's, which a
            // refresh of an earlier test may have changed).
            string link = "/m_trsChatRoot/Label(Clone)  \"[url=team:" + m_players.Role("gus").Team.Id + "][u][c]";
            string heard = hal.WaitFor(screen => screen.Contains(link) && screen.Contains(" cart escort team recruits (1/5).[/c][/u][/url]\"\n"), "gus's publicity");
            string list = Players.OpenFunction(hal, 79003106, EscortList + "itemTable/escorteamtipswindow_teammodel(Clone)/leaderName  \"" + gusName + "\"\n");
            hal.Click(EscortList + "itemTable/escorteamtipswindow_teammodel(Clone)/applyTeamBtn");
            hal.WaitFor(PvpWindowTests.Notice("You joined the team " + gusName + "."));
            string joined = gus.WaitFor(EscortTeam + "m_arrMemberUiInfo1/aMemberNameLabel  \"" + m_players.Role("hal").Info.roleName + "\"\n");
            // The team's list row, as the member that joined sees it: a member icon a member.
            string row = Players.OpenFunction(hal, 79003107, EscortTeam + "teamListTable/escortteamwindow_teamlistmodel(Clone)/m_aTeamMemberCountLabel  \"2/5\"\n");
            hal.Click(EscortTeam + "clickCloseBtn");
            // The way to the union island's escort NPC, for a role of no union (the list closes either way).
            Players.OpenFunction(hal, 79003106, EscortList + "createBtn\n");
            hal.Click(EscortList + "createBtn");
            hal.WaitFor(PvpWindowTests.Notice("Join a union to go to its island."));

            // Back to a plain team (1454 -> 1453): the team window opens on it, with its target's choice.
            gus.Click(EscortTeam + "clickSwitchNormalTeamBtn");
            string plain = gus.WaitFor(screen => screen.Contains("ui_teamplatform_selecttargetwindow(Clone)\n") && !screen.Contains(EscortTeam), "the team window");
            gus.Click("ui_teamplatform_selecttargetwindow(Clone)/m_CloseWindowBtn");
            gus.Click(Players.Ui + "ui_teamplatform_mainwindow(Clone)/m_closeBtn");
            gus.WaitFor(screen => !screen.Contains("ui_teamplatform_mainwindow(Clone)\n"), "the team window closed");
            // Both leave the team again (the camp battle's matching takes no team).
            foreach (PlayerRun player in new[] { hal, gus })
            {
                player.Click(Players.Ui + "ui_mainleftlistwindow(Clone)/subPanelHook/mainleftlistwindow_teamlist(Clone)/m_aButtonQuit");
                player.Click(PvpWindowTests.Ask + "m_objRightBtn");
                player.WaitFor(PvpWindowTests.Notice("You left the team."));
            }

            Assert.Contains(EscortTeam + "stateLabel  \"Waiting to start the escort\"\n", team);
            Assert.Contains(EscortTeam + "teamListTable/escortteamwindow_teamlistmodel(Clone)/m_MemIcon1\n", row);
            Assert.DoesNotContain("UiUnionEscortTeamItemPanel.SetData", gus.Errors);
            Assert.Contains("]" + gusName + "[-][/c]：\"\n", heard);
            Assert.Contains(EscortList + "itemTable/escorteamtipswindow_teammodel(Clone)/teamNum  \"1/5\"\n", list);
            Assert.Contains("/escortteamwindow_teamlistmodel(Clone)/m_aTeamCaptainNameLabel  \"" + gusName + "\"\n", joined);
            Assert.Null(m_players.Role("gus").Team);
            Assert.Contains(Players.Ui + "ui_teamplatform_mainwindow(Clone)/m_MyTeamToggle  (on)\n", plain);
        }
    }
}
