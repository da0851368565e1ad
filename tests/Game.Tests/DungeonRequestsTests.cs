/*
 * Plays whole game flows through client runs (PlayerRun): clicking UI paths, waiting for text on
 * the screen, and checking server-side state through RoleState and the Players fixture. Screen
 * text is matched as lines of a UI path, optionally followed by two spaces and quoted text. A
 * trailing "\n" requires the line to end there. WaitFor returns the screen it matched, so a test
 * keeps that text and asserts on it after the flow ends. IClassFixture gives every test in the
 * class one shared Players instance, so each test uses its own role names.
 */
using GameServer;
using Xunit;

namespace Game.Tests
{
    // The dungeons' requests that the server stand-in answered last (a team's entry, …), from the world as the player runs
    // them (Players).
    public class DungeonRequestsTests : IClassFixture<Players>
    {
        const string Ui = Players.Ui;
        /// <summary>
        /// Several rows can share one clone path. Players.RowOf is given a screen and a label to
        /// pick out a single row, and "#2" in a path addresses the second row.
        /// </summary>
        const string Groups = Ui + "ui_copyselectwindow(Clone)/m_aTableInstance/copyselectwindow_copymodel(Clone)";
        const string Dungeon = Ui + "ui_copyinfowindow(Clone)";
        const string Agree = Ui + "ui_rank_pvetipswindow(Clone)";
        const string AgreeRow = Agree + "/m_uiList5v5StarPoint/rank10v10tipswindow_model(Clone)";
        const string Record = Ui + "ui_copyinfo_recordwindow(Clone)/m_uiTableRight/copyinforecord_rightmodel(Clone)";
        readonly Players m_players;

        public DungeonRequestsTests(Players players)
        {
            m_players = players;
        }

        /// <summary>The leader's new team, which the member joins on the leader's invitation.</summary>
        internal static void MakeTeam(PlayerRun leader, PlayerRun member, string memberName)
        {
            const string Hud = Ui + "ui_mainleftlistwindow(Clone)";
            const string InviteRow = Ui + "ui_teamplatform_invitewindow(Clone)/m_tabelInfoList/teamplatforminvite_invitemodel(Clone)";
            const string Invited = Ui + "ui_inviteteamwindow(Clone)/m_UITableInviteList/inviteteamwindow_invitemodel(Clone)/OnClickAgree";
            leader.Click(Hud + "/m_uiToggleTeam");
            leader.Click(Ui + "ui_teamplatform_mainwindow(Clone)/m_CreateTeamBtn");
            // Waits for the team list button to show, which proves the team was created before the
            // platform is closed.
            leader.WaitFor(Hud + "/subPanelHook/mainleftlistwindow_teamlist(Clone)/OnClickShowTeamListBtn\n");
            leader.Click(Ui + "ui_teamplatform_mainwindow(Clone)/m_closeBtn");
            leader.Click(Hud + "/subPanelHook/mainleftlistwindow_teamlist(Clone)/OnClickShowTeamListBtn");
            leader.Click(Ui + "ui_teamplatform_invitewindow(Clone)/m_toggleInviteNearby");
            // The nearby list can fill in late, so the test waits until the member's name is
            // listed.
            string near = leader.WaitFor(InviteRow + "/m_labelName  \"" + memberName + "\"");
            // RowOf takes from that screen the path of the row whose name label shows the member,
            // so the invite goes to that row's button.
            leader.Click(Players.RowOf(near, InviteRow, "/m_labelName  \"" + memberName + "\"") + "/m_inviteBtn");
            leader.Click(Ui + "ui_teamplatform_invitewindow(Clone)/ClickClose");
            // Given the path of the invitation's agree button to wait for, which the member then
            // clicks.
            Players.OpenNewEvent(member, Invited + "\n");
            member.Click(Invited);
            member.WaitFor(Players.Notice + "  \"You joined the team");
            // The member is asked whether to follow its leader: not now.
            member.Click(Ui + "ui_commontooltipwindow(Clone)/m_objLeftBtn");
        }

        static void OpenWolfDen(PlayerRun player)
        {
            player.Click(Ui + "ui_mainwindow(Clone)/OnClickFindAcupoint");
            player.Click(Groups + "/m_aBoxObj");
            player.WaitFor(Dungeon + "/m_uiInstanceName  \"Wolf Den[Easy]\"\n");
        }

        [Fact]
        public void ATeamsEntryAsksEachMemberARefusalEndsItForAllAndOnceAllAgreedTheTeamIsInTheDungeon()
        {
            PlayerRun lea = m_players.InWorldAs("lea", "Lea", 1);
            PlayerRun moe = m_players.InWorldAs("moe", "Moe", 1);
            RoleState leader = m_players.Server.FindRole("Lea");
            RoleState member = m_players.Server.FindRole("Moe");
            MakeTeam(lea, moe, "Moe");
            // The member may not start it: the code's notice, and nothing is sent.
            OpenWolfDen(moe);
            moe.Click(Dungeon + "/uiOneSelfMatchBtn");
            moe.WaitFor(Players.Notice + "  \"Only the team leader can start it.\"\n");
            // The server's team has no dungeon entry, so nothing was sent.
            Assert.Equal(0, leader.Team.DungeonEntry);
            moe.Click(Dungeon + "/uiObjClose");
            OpenWolfDen(lea);
            lea.Click(Dungeon + "/uiOneSelfMatchBtn");
            // The agreement window's screen is kept and checked for its PvE group and both
            // members' rows after the flow.
            string asked = moe.WaitFor(Agree + "/m_uiTargetLabel  \"Wolf Den (Easy)\"\n");
            moe.Click(Agree + "/refuceBtn");
            // One refusal must close the leader's window too.
            lea.WaitFor(screen => !screen.Contains(Agree + "\n"), "the leader's window closed");
            lea.Click(Dungeon + "/uiOneSelfMatchBtn");
            // A second start from the leader asks the member again.
            moe.WaitFor(Agree + "/m_uiTargetLabel");
            moe.Click(Agree + "/acceptBtn");
            // The leader's window shows the member's row with its yes mark before the leader
            // accepts. That screen is kept.
            string agreed = lea.WaitFor(AgreeRow + "/m_objYes\n");
            lea.Click(Agree + "/acceptBtn");
            // Both the client's loaded map and the server's MapId must show map 2001 for each
            // role.
            lea.WaitFor(screen => screen.Contains("\nMapConfig2001\n") && leader.MapId == 2001, "the leader in the dungeon");
            moe.WaitFor(screen => screen.Contains("\nMapConfig2001\n") && member.MapId == 2001, "the member in the dungeon");

            // A dungeon's match is the window's PvE one (ELadderType.Ladder_PVE, the declared Instance): its refusal's group.
            Assert.Contains(Agree + "/pveButtonPart\n", asked);
            Assert.DoesNotContain(Agree + "/pvpButtonPart\n", asked);
            Assert.Contains(AgreeRow + "/m_lbName  \"Lea\"\n", asked);
            Assert.Contains(AgreeRow + "/m_lbName  \"Moe\"\n", asked);
            // At the moment the member had agreed, a row in the window still showed its wait mark.
            Assert.Contains(AgreeRow + "/m_objWait\n", agreed);
            // Both roles share a single dungeon instance.
            Assert.Equal(leader.InstanceId, member.InstanceId);
            lea.Quit();
            moe.Quit();
        }

        [Fact]
        public void APassedDungeonIsTheServersFirstAndFastestRecordWhoseRowShowsWhoPassedIt()
        {
            const string Team = Ui + "ui_copyinfo_famteamwindow(Clone)";
            PlayerRun rex = m_players.InWorld("rex");
            RoleState role = m_players.Role("rex");
            OpenWolfDen(rex);
            // Alone, the role enters through the same start button and waits for the boss's
            // sprite.
            rex.Click(Dungeon + "/uiOneSelfMatchBtn");
            rex.WaitFor("\nsprite" + GameSession.DungeonBossSprite + "\n");
            // AdventureBossTests.Kill is given the run, the server role and the boss sprite to
            // defeat it.
            AdventureBossTests.Kill(rex, role, GameSession.DungeonBossSprite);
            rex.Click(Ui + "ui_inbreakoverwindow(Clone)/m_uiResultWin/m_uiBtnLeave");
            // The result window's leave button takes the role back to map 1001, checked on both
            // the screen and the server.
            rex.WaitFor(screen => screen.Contains("\nMapConfig1001\n") && role.MapId == 1001, "back in the world");
            OpenWolfDen(rex);
            // The record window (941 -> 942): the first pass and the fastest, each with its team.
            rex.Click(Dungeon + "/uiRecordBtn");
            string records = rex.WaitFor(Record + "/m_FristSucObj\n");
            rex.Click(Record + "/OnClickMe");
            // The team window opened from the record's row must list this role by name.
            string team = rex.WaitFor(Team + "/m_uiMemTable/copyinfofamteam_teammodel(Clone)/m_LabelName  \"" + role.Info.roleName + "\"\n");

            // The fastest is the group's newest record (NewRecord, the first of its time's order: bNewRecord).
            Assert.Contains(Record + "/m_NewRecordObj\n", records);
            // Only the new-record marker shows, not the plain record one.
            Assert.DoesNotContain(Record + "/m_RecordObj\n", records);
            Assert.Contains(Record + "/m_LeaderName  \"" + role.Info.roleName + "\"\n", records);
            // Only the prefix is matched, since the clear time varies from run to run.
            Assert.Contains(Record + "/m_Content  \"Cleared in 00:", records);
            Assert.Contains(Team + "/m_Title  \"Record of Wolf Den (Easy)\"\n", team);
            Assert.Contains(Team + "/m_Content  \"Cleared in 00:", team);
        }

        [Fact]
        public void ATokensTimeStillRunningAtTheNextLoginIsCountedDownByTheListAtOnce()
        {
            const string List = Ui + "ui_copyselectwindow(Clone)";
            // Both starts share one persistent data path, so the second client keeps what the
            // first stored locally and offers the existing role at login.
            string persistent = m_players.NewPersistentDataPath();
            PlayerRun ivo = m_players.Start("ivo", persistent);
            Players.EnterAsNewRole(ivo);
            ivo.Click(Ui + "ui_mainwindow(Clone)/OnClickFindAcupoint");
            // Before any token is taken, the list offers a free token and shows a red point on the
            // get button.
            string free = ivo.WaitFor(List + "/theNoticeLabel  \"Take 1 token every 30 min\"\n");
            ivo.Click(List + "/theGetBtn");
            // Taking the token starts a 30 min countdown, so the label reads 29 minutes and
            // something.
            ivo.WaitFor(List + "/theNoticeLabel  \"Next token in 29:");
            ivo.Quit();
            // Entering again the client asks for the token's state (1333 -> 1334), which the list shows before any take.
            PlayerRun later = m_players.Start("ivo", persistent);
            later.Click(Players.Login + "/m_uiSelectServerPanel/m_uiButtonLogin");
            // The second client logs in with the role the first one created, not a new role.
            Players.EnterListedRole(later, m_players.Role("ivo").Info.roleName);
            later.Click(Ui + "ui_mainwindow(Clone)/OnClickFindAcupoint");
            // Matches any countdown whose minutes start with 2, since some time passed between the
            // two runs.
            string again = later.WaitFor(List + "/theNoticeLabel  \"Next token in 2");
            later.Quit();

            Assert.Contains(List + "/theGetBtn_redPoint\n", free);
            // The red point must be gone once the countdown is running.
            Assert.DoesNotContain("/theGetBtn_redPoint\n", again);
        }

        [Fact]
        public void TheSamsaraSummonListsTheDragonTeamsHelpersNoneWithoutOneAndBelowTheMirrorsLevelGivesTheCodesNotice()
        {
            const string Samsara = Ui + "ui_samsara_mainwindow(Clone)";
            const string Summon = Ui + "ui_samsara_teamwindow(Clone)";
            const string Helper = Summon + "/m_uiSummonRoleTable/samsarateam_listmodel(Clone)";
            PlayerRun sam = m_players.InWorld("sam");
            RoleState role = m_players.Role("sam");
            // Players.OpenFunction is given a function id and the path to wait for in the window
            // it opens.
            Players.OpenFunction(sam, 79002907, Samsara + "/m_btnSummon\n");
            sam.Click(Samsara + "/m_btnSummon");
            // At the new role's level, the summon button gives only a notice.
            sam.WaitFor(Players.Notice + "  \"Your level is too low to challenge this mirror.\"\n");
            // Experience is added on the server. The main window's label must read 10 before the
            // test goes on.
            m_players.Server.SessionOf("sam").AddExp(45000);
            sam.WaitFor(Players.MainWindow + "  \"10\"\n");
            // The mirror's helpers (961 -> 962): the role's dragon team's other members, none without a team; the mirror's
            // help_reward and help_num.
            sam.Click(Samsara + "/m_btnSummon");
            string summon = sam.WaitFor(Summon + "/m_uiDragonTeamName  \"No dragon team\"\n");
            // Without a team, the window reports none of the two helpers summoned.
            Assert.Contains(Summon + "/m_uiSamsaraSunmonText  \"Mirror of Dawn: 0/2 helpers summoned\"\n", summon);
            sam.Click(Summon + "/m_btnClose");
            // Waits until the window has closed, so the next click reopens it with fresh data.
            sam.WaitFor(screen => !screen.Contains(Summon + "\n"), "the summon window closed");
            // In a started dragon team its other member is a helper, who is summoned.
            m_players.InWorldAs("samh", "Helga", 1);
            RoleState helper = m_players.Role("samh");
            // The dragon team is built directly in the server's state. Both roles point at the
            // same object, with the helper as a responder.
            var team = new DragonTeamState { Name = "Wyrms", Leader = role, Started = true };
            team.Responders.Add(helper);
            role.DragonTeam = helper.DragonTeam = team;
            sam.Click(Samsara + "/m_btnSummon");
            string helpers = sam.WaitFor(Helper + "/m_uiPlayerName  \"Helga\"\n");
            sam.Click(Helper + "/m_btnSunmmon");
            sam.WaitFor(Summon + "/m_uiSamsaraSunmonText  \"Mirror of Dawn: 1/2 helpers summoned\"\n");
            // Challenged with it (963's helpRoleIds; fewer than help_num asks first), the mirror's pass gives it help_reward (116).
            int potions = helper.Count(30100001);
            sam.Click(Summon + "/m_btnStartChallenge");
            // Confirms the prompt that a challenge with fewer helpers than needed shows first.
            sam.Click(Players.Ui + "ui_commontooltipwindow(Clone)/m_objRightBtn");
            // The wait ends only when the client shows the pass and the server has given the
            // helper its reward.
            sam.WaitFor(screen => screen.Contains("ui_samsara_endwindow(Clone)/m_uiResultWin/m_uiPassTips") && helper.Count(30100001) == potions + 1, "the helper's help_reward");

            Assert.Contains(Summon + "/m_objNoHasDragonTeamSwitch\n", summon);
            // With no team, the helper table has no rows at all.
            Assert.DoesNotContain(Summon + "/m_uiSummonRoleTable/", summon);
            Assert.Contains(Summon + "/m_uiDragonTeamName  \"Wyrms\"\n", helpers);
            // With a team, the window also lists the help reward's items.
            Assert.Contains(Summon + "/m_uiAwardTable/commonitem_smallitemmodel(Clone)", helpers);
            Assert.DoesNotContain(Summon + "/m_objNoHasDragonTeamSwitch\n", helpers);
        }

        [Fact]
        public void TheAntiqueDealerAClientNpcGoesIntoTheContactsOfARoleThatAddsItAndOffersItNoMore()
        {
            const string Card = Ui + "ui_antique_tradingmarketwindow(Clone)/m_uiNpcDealTable/antiquesell_dealercard(Clone)/";
            const string Option = Ui + "ui_taskdialogue_centralwindow(Clone)/m_uiTableTaskAndService/taskoptionwindow_optionlistmodel(Clone)";
            PlayerRun vic = m_players.InWorld("vic");
            // The antiques frame's dealers tab walks the role to the dealer, whose talk lists its services.
            Players.OpenFunction(vic, 79000050, Equipment.Tab + "/m_uiLabelName  \"Treasure maps\"\n");
            // Equipment.OpenTab opens the named tab and waits for the dealer's card.
            Equipment.OpenTab(vic, "Dealers", Card + "m_uiNpcName  \"Antique Dealer\"\n");
            vic.Click(Card + "m_uiBtnWayClick");
            string talk = vic.WaitFor(Option + "/m_uiLabelName  \"Add to contacts\"\n");
            // RowOf picks the talk's option row labelled "Add to contacts", because the options
            // share one path.
            vic.Click(Players.RowOf(talk, Option, "/m_uiLabelName  \"Add to contacts\"") + "/m_objCollider");
            vic.WaitFor(Equipment.Notice("Antique Dealer is now in your contacts."));
            // Its talk again: a contact is not offered again.
            vic.WaitFor(screen => !screen.Contains(Ui + "ui_taskdialogue_centralwindow(Clone)\n"), "the talk closed");
            Players.OpenFunction(vic, 79000050, Equipment.Tab + "/m_uiLabelName  \"Treasure maps\"\n");
            Equipment.OpenTab(vic, "Dealers", Card + "m_uiNpcName  \"Antique Dealer\"\n");
            vic.Click(Card + "m_uiBtnWayClick");
            // The talk is reopened through the same card and way button. Waiting for another of
            // its options shows the list has loaded.
            string again = vic.WaitFor(Option + "/m_uiLabelName  \"Sell antiques\"\n");

            Assert.DoesNotContain("\"Add to contacts\"", again);
            // Contacts must hold only this dealer, added once.
            Assert.Equal(new[] { GameSession.AntiqueDealerNpc }, m_players.Role("vic").Contacts);
        }

        [Fact]
        public void TheMerchantSellsTheOathIncenseAndTheCompassThatOnlyTheConsoleGaveForItsSilver()
        {
            const string Option = Ui + "ui_taskdialogue_centralwindow(Clone)/m_uiTableTaskAndService/taskoptionwindow_optionlistmodel(Clone)/";
            const string NpcShop = Ui + "ui_npc_shopwindow(Clone)/";
            const string Goods = NpcShop + "m_uiTable/npc_shopwindow_commoditymodel(Clone)";
            PlayerRun ula = m_players.InWorld("ula");
            RoleState role = m_players.Role("ula");
            // Opens the in-range NPC list, whose talk offers the shop.
            ula.Click(Ui + "ui_mainwindow(Clone)/m_objInRangeNpcList");
            ula.WaitFor(Option + "m_uiLabelName  \"Shop\"\n");
            ula.Click(Option + "m_objCollider");
            // Waits for the compass row so the whole goods list is loaded before either row is
            // looked up.
            string shop = ula.WaitFor(Goods + "/m_uiItemName  \"Feng shui compass\"\n");
            ula.Click(Players.RowOf(shop, Goods, "/m_uiItemName  \"Oath incense\"") + "/m_uiBtnItemBuy");
            // The first panel's currency after the incense.
            ula.WaitFor(NpcShop + "m_arrCurrencyPanel0/m_uiCurrencyNum  \"4000\"\n");
            ula.Click(Players.RowOf(shop, Goods, "/m_uiItemName  \"Feng shui compass\"") + "/m_uiBtnItemBuy");
            // From 4000 to 3500, so the compass costs 500 of this currency.
            ula.WaitFor(NpcShop + "m_arrCurrencyPanel0/m_uiCurrencyNum  \"3500\"\n");

            Assert.Equal(1, role.Count(50800179));
            Assert.Equal(1, role.Count(50800185));
            // The server's balance for currency 2 matches the shop's panel.
            Assert.Equal(3500, role.Coin(2));
        }

        [Fact]
        public void ARoleBelowACaveTiersLevelLosesItsRunWhichAKeyTriesAgainAndWithoutOneGivesTheCodesNotice()
        {
            const string Caves = Ui + "ui_secretcave_mainwindow(Clone)";
            const string Tier = Caves + "/m_uiListControl/secretcavemainwindow_leftlistmodel(Clone)";
            const string Node = Ui + "ui_secretcave_mapwindow(Clone)/m_aMapPanel/small_Root_ts/digongmain_secretcavemodel(Clone)";
            const string Lost = Ui + "ui_secretcave_endwindow(Clone)/m_uiResultLose";
            PlayerRun lou = m_players.InWorld("lou");
            RoleState role = m_players.Role("lou");
            // Two keys: one is used by the first run and one by the retry, leaving none for the
            // third try.
            m_players.Server.SessionOf("lou").GiveItem(GameSession.CaveKey, 2);
            Players.OpenFunction(lou, 79003008, Tier + "/m_uiDungeonName  \"Echo Cave\"\n");
            // The second tier in the list.
            lou.Click(Tier + "#2/m_uiToggleButton");
            lou.Click(Caves + "/m_uiGoToDungeonButton");
            lou.Click(Ui + "ui_commontooltipwindow(Clone)/m_objRightBtn");
            lou.Click(Node + "/m_objCollider");
            lou.Click(Ui + "ui_digong_explain(Clone)/m_objGOBtn");
            lou.WaitFor("\nsprite" + GameSession.PersonalDungeonBossSprite + "\n");
            // Deep Echo Cave recommends level 20: the level-1 role's first cast loses the run (20029 not a success).
            lou.Click(Ui + "ui_mainwindow(Clone)/ChangeAim");
            // Casts until the lost window's retry button shows. The screen of that moment is kept
            // for the asserts.
            string lost = lou.ClickUntil(Ui + "ui_mainskillwindow(Clone)/Skill1/aBtn", Lost + "/m_uiBtnChallengeAgain\n");
            // Another try for its last key (20033 -> 20034): the window closes and the run starts again.
            lou.Click(Lost + "/m_uiBtnChallengeAgain");
            lou.Click(Ui + "ui_commontooltipwindow(Clone)/m_objRightBtn");
            // The retry is confirmed when the lost window has closed and the role's last key is
            // gone.
            lou.WaitFor(screen => !screen.Contains(Lost + "\n") && role.Count(GameSession.CaveKey) == 0, "the run again");
            lou.WaitFor("\nsprite" + GameSession.PersonalDungeonBossSprite + "\n");
            lou.Click(Ui + "ui_mainwindow(Clone)/ChangeAim");
            // The second run is lost the same way.
            lou.ClickUntil(Ui + "ui_mainskillwindow(Clone)/Skill1/aBtn", Lost + "/m_uiBtnChallengeAgain\n");
            lou.Click(Lost + "/m_uiBtnChallengeAgain");
            // With no key left, the retry gives only a notice.
            lou.WaitFor(Players.Notice + "  \"You need a cave key to open this tier.\"\n");

            Assert.Contains(Lost + "/m_uiPassTips  \"Deep Echo Cave is lost: its guardian is stronger than you.\"\n", lost);
            // The run is lost with no progress made.
            Assert.Contains(Lost + "/m_uiCurProgress  \"0%\"\n", lost);
            // The server's boss fight is still on the cave's boss.
            Assert.Equal(GameSession.PersonalDungeonBossSprite, role.BossFight.BossSprite);
        }

        [Fact]
        public void AMirrorAboveTheRolesPowerIsLostAndItsLostWindowsSkillShortcutOpensTheSkills()
        {
            const string Mirrors = Ui + "ui_deviltown_mainwindow(Clone)";
            const string End = Ui + "ui_deviltown_endwindow(Clone)";
            PlayerRun tia = m_players.InWorld("tia");
            Players.OpenFunction(tia, 79002908, Mirrors + "/m_uiListControl/deviltown_mainwindow_model(Clone)/m_btnTransmigrationLevel\n");
            tia.Click(Mirrors + "/m_uiListControl/deviltown_mainwindow_model(Clone)/m_btnTransmigrationLevel");
            tia.Click(Mirrors + "/m_btnStartChallenge");
            // The first mirror must be cleared before the next one is reached.
            tia.WaitFor(End + "/m_uiResultWin/m_uiPassTips  \"Devil of the Den cleared.\"\n");
            // The won window challenges the next mirror by itself after 10 s (nEndInstanceTime), which a click of its button on a
            // loaded machine would race. Devil of the Deep recommends a power of 1000, above the new role's: its first cast loses
            // it (2040 false). The lost window's buttons answer once it has shown (ShowFinished).
            string lost = tia.WaitFor(End + "/m_uiResultLose/m_uiBtnSkill\n");
            // Clicks until the skill window opens, because the button ignores clicks until the
            // window has finished showing.
            tia.ClickUntil(End + "/m_uiResultLose/m_uiBtnSkill", Ui + "ui_skillwindow_new(Clone)\n");

            Assert.Contains(End + "/m_uiResultLose/m_uiBtnEquip\n", lost);
            // The server keeps the first mirror as the last one cleared.
            Assert.Equal(43000001, m_players.Role("tia").TransmigrationCleared);
        }
    }
}
