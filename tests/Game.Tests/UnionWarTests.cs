using System;
using System.Diagnostics;
using System.Threading;
using GameServer;
using Xunit;

namespace Game.Tests
{
    // The union war's rounds, played by two unions' chairmen (Player against the stand-in server). A class of its own: a
    // round pairs every union of the server, which the other union tests see in no round. Each test opens its round by the
    // console's line and ends it the same way, so none is left open.
    public class UnionWarTests : IClassFixture<Players>
    {
        internal const string Ask = Players.Ui + "ui_commontooltipwindow(Clone)/";
        const string War = Players.Ui + "ui_unionbattlefieldbattlewindow(Clone)/";
        const string Fight = Players.Ui + "ui_unionfightwindow(Clone)/";
        const string Leader = Players.Ui + "ui_unionbattlefieldpresident(Clone)/";
        const string Other = Players.Ui + "ui_union_battlefieldcheckotherwindow(Clone)/";
        const string Towers = Players.Ui + "ui_unionbattlefieldbattlewindow2(Clone)/";
        internal const string TowerFrame = Players.Ui + "ui_unionguildbattlewindow(Clone)";
        // The cross-server battle's result and settlement open on the high root (no root in the path).
        internal const string TowerResult = "ui_unionbattlefield_clearingwindow(Clone)/";
        internal const string TowerSettlement = "ui_unionbattlefieldclearrankwindow(Clone)/";

        readonly Players m_players;

        public UnionWarTests(Players players)
        {
            m_players = players;
        }

        /// <summary>The member called to the open round enters its battle (the graphics ask answered: as it is).</summary>
        internal static string Enter(PlayerRun player)
        {
            AnswerTheCall(player);
            string battle = player.WaitFor(Fight + "m_uiSelfForceNum  \"1\"\n");
            player.Click(Players.Ui + "ui_unionbattlefieldrulewindow(Clone)/m_objCloseBtn");
            return battle;
        }

        /// <summary>A member called to a round that it does not enter answers the call after the round's end (its 1358 finds
        /// no battle), so the call's ask is not left open for the next test's call to meet.</summary>
        static void AnswerAfterTheEnd(PlayerRun player)
        {
            AnswerTheCall(player);
            player.WaitFor(screen => !screen.Contains(Ask), "the ask closed");
        }

        /// <summary>The call to the round answered: enter (1358), the graphics ask answered as it is.</summary>
        static void AnswerTheCall(PlayerRun player)
        {
            player.WaitFor(Ask + "m_UILabelMsgContent  \"The union war has begun: enter the battle now?\"\n");
            player.Click(Ask + "m_objLeftBtn");
            player.WaitFor(Ask + "m_UILabelMsgContent  \"The battle is crowded: switch to the fastest graphics for it?\"\n");
            player.Click(Ask + "m_objLeftBtn");
        }

        /// <summary>The battle's exit (424): the role back in town.</summary>
        internal static void Leave(PlayerRun player, RoleState role)
        {
            player.Click(Players.Ui + "ui_unionleabebutton(Clone)/m_objExitRoot");
            player.Click(Ask + "m_objRightBtn");
            player.WaitFor(screen => !screen.Contains(Fight) && screen.Contains("\nMapConfig1001\n") && role.MapId == 1001, "back in town");
        }

        /// <summary>Whether the role's union in the open round keeps a mark on the role.</summary>
        bool Marked(RoleState role)
        {
            lock (m_players.Server.SocialLock)
            {
                UnionWar.Battle battle = m_players.Server.UnionWar.BattleOf(role.Union);
                return battle != null && battle.Marks[battle.SideOf(role.Union)].Exists(mark => mark.roleId == role.Info.roleId);
            }
        }

        /// <summary>Opens a round with the user's union in it (one that its hours opened before the union was made is ended first).</summary>
        internal static void OpenRound(Players players, string user)
        {
            while (players.Server.UnionWar.BattleOf(players.Role(user).Union) == null)
            {
                players.Server.Open("unionwar");
            }
        }

        [Fact]
        public void ARoundPairsTwoUnionsWhoseMembersEnterTheirBattleWhereTheChairmansSkillCoolsDown()
        {
            PlayerRun kay = UnionFundsTests.Chairman(m_players, "kay", "Falcons");
            PlayerRun lou = UnionFundsTests.Chairman(m_players, "lou", "Wolves");
            int joins = m_players.Role("kay").UnionWarJoins, louJoins = m_players.Role("lou").UnionWarJoins;
            // The console's "open unionwar": the round opens now, as at its hour, and calls the paired unions' members.
            OpenRound(m_players, "kay");
            string battle = Enter(kay);
            int map = m_players.Role("kay").MapId;
            kay.Click(Players.Ui + "ui_unionbattlefieldpresidentexplaintips(Clone)/m_aClose");
            kay.Click(Leader + "m_aSkillTwo/m_aClickObj");
            kay.WaitFor(Leader + "m_aSkillTwo/uiLabelCD  \"");
            // The other union's chairman sees its opponent, whose name shows that union's members.
            string window = Players.OpenFunction(lou, 79000327, War + "m_uiEnemyUnionName  \"Falcons\"\n");
            lou.Click(War + "m_uiEnemyUnionName");
            string other = lou.WaitFor(Other + "m_uiListControl/checkotherwindow_model(Clone)/m_uiLabelPosition  \"Chairman\"\n");
            lou.Click(Other + "m_uiCloseBtn");
            lou.Click(War + "m_objColseCollider");
            // The round's end (the line again): no points, a draw.
            m_players.Server.Open("unionwar");
            kay.WaitFor(Players.Ui + "ui_dragonvein_clearingwindow(Clone)/m_aDeuceObj\n");
            kay.Click(Players.Ui + "ui_dragonvein_clearingwindow(Clone)/ClickConfirm");

            Assert.Contains(Fight + "m_uiEnemyForceNum  \"0\"\n", battle);
            // The battle's stage (1311) shows the two unions over the counts.
            Assert.Contains(Fight + "m_uiSelfUnionTitleTwo  \"Falcons\"\n", battle);
            Assert.Contains(Fight + "m_uiEnemyTitleTwo  \"Wolves\"\n", battle);
            Assert.Equal(GameSession.UnionWarMap, map);
            Assert.Contains(War + "m_uiOpenTime  \"The battle is open: enter it now.\"\n", window);
            // The window's own enter button is live in the battle's Fight state, from which its click sends the entry.
            Assert.Contains(War + "m_objEnterBattle\n", window);
            Assert.DoesNotContain(War + "m_objEnterBattleGray\n", window);
            Assert.Contains(Other + "m_uiListControl/checkotherwindow_model(Clone)/m_uiLabelName  \"" + m_players.Role("kay").Info.roleName + "\"\n", other);
            Assert.Equal(joins + 1, m_players.Role("kay").UnionWarJoins);
            Assert.Equal(louJoins, m_players.Role("lou").UnionWarJoins);
        }
        [Fact]
        public void TheBattlesRankListOpensItsRanksWhereTheChairmanMarksAMemberOnTheMap()
        {
            const string Left = Players.Ui + "ui_mainleftlistwindow(Clone)/subPanelHook/mainleftlistwindow_unionfightlist(Clone)/";
            const string Ranks = Players.Ui + "ui_unionbattlefieldrankingwindow(Clone)/";
            const string Marks = Players.Ui + "ui_unionbattlefieldsginwindow(Clone)/";
            PlayerRun kay = UnionFundsTests.Chairman(m_players, "kay", "Falcons");
            UnionFundsTests.Chairman(m_players, "lou", "Wolves");
            RoleState role = m_players.Role("kay");
            OpenRound(m_players, "kay");
            Enter(kay);
            // The left list's ranks of the battle (1309, polled), whose click opens all of them (1309 isAll).
            kay.WaitFor(Left + "myRankInfo/myName  \"" + role.Info.roleName + "\"\n");
            kay.Click(Left + "m_aObjClick");
            kay.WaitFor(Ranks + "m_uiEnemyTitle  \"Wolves\"\n");
            // The chairman's marks: the first mark on the union's member, sent to the server (1352 -> 1353).
            kay.Click(Ranks + "m_aObjMark");
            kay.Click(Marks + "m_uiRankList/battlefieldsginwindow_listmodel(Clone)/aObjClick");
            kay.WaitFor(Marks + "m_uiTable/battlefieldsginwindow_sginbtn(Clone)/uiIsMark  \"Marked\"\n");
            kay.Click(Marks + "m_aObjSure");
            string ranks = kay.WaitFor(screen => !screen.Contains(Marks) && Marked(role), "the mark kept");
            kay.Click(Ranks + "m_aObjClose");
            Leave(kay, role);
            m_players.Server.Open("unionwar");

            Assert.Contains(Ranks + "m_uiRankList/battlefieldranking_listmodel(Clone)/uiMarkIcon\n", ranks);
        }
        [Fact]
        public void TheSettlementsRanksOfTheOtherUnionOfferBlockWhichAddsItsRoleToTheBlacklist()
        {
            const string Clearing = Players.Ui + "ui_dragonvein_clearingwindow(Clone)/";
            const string Settlement = Players.Ui + "ui_unionbattlefieldsettlementwindow(Clone)/";
            // The menu opens over the settlement, on the high root.
            const string Menu = "UI Root 2dUI High/2dUI High Camera/ui_interactioninfowindow(Clone)/m_uiTable/interactioninfo_button(Clone)";
            PlayerRun kay = UnionFundsTests.Chairman(m_players, "kay", "Falcons");
            PlayerRun lou = UnionFundsTests.Chairman(m_players, "lou", "Wolves");
            string louName = m_players.Role("lou").Info.roleName;
            OpenRound(m_players, "kay");
            Enter(kay);
            Enter(lou);
            m_players.Server.Open("unionwar");
            AnswerResult(lou, Clearing);
            // The result's confirm takes a click only after the window's first seconds (an earlier one is lost): clicked until
            // it closes, which opens the settlement with the battle's ranks (1313).
            AnswerResult(kay, Clearing);
            // The ranks of both unions: Lou's row opens the menu on him, whose Block asks and adds him to Kay's blacklist
            // (293 -> 294).
            const string Row = Settlement + "m_uiListControl/battlefieldsettlement_listmodel(Clone)";
            string ranks = kay.WaitFor(Row + "/uiName  \"[E66456FF]" + louName + "[-]\"\n");
            kay.Click(Players.RowOf(ranks, Row, "/uiName  \"[E66456FF]" + louName + "[-]\""));
            string menu = kay.WaitFor(Menu + "/m_uiLabelButtonName  \"Block\"\n");
            kay.Click(Players.RowOf(menu, Menu, "/m_uiLabelButtonName  \"Block\"") + "/m_uiButton");
            kay.WaitFor("ui_commontooltipwindow(Clone)/m_UILabelMsgContent  \"Add " + louName + " to your blacklist?\"\n");
            kay.Click("ui_commontooltipwindow(Clone)/m_objRightBtn");
            kay.WaitFor(screen => m_players.Role("kay").Blacklist.Contains(m_players.Role("lou").Info.roleId), "Lou on the blacklist");
            // The settlement's exit leaves the battle's world (424): both back in town for the next round.
            kay.Click(Settlement + "m_ObjExitBtn");
            lou.Click(Settlement + "m_ObjExitBtn");
            kay.WaitFor(screen => screen.Contains("\nMapConfig1001\n") && m_players.Role("kay").MapId == 1001, "Kay back in town");
            lou.WaitFor(screen => screen.Contains("\nMapConfig1001\n") && m_players.Role("lou").MapId == 1001, "Lou back in town");
        }

        [Fact]
        public void TheUnionWhoseMemberFellsTheOtherWinsTheRound()
        {
            const string Own = Players.Ui + "ui_mainleftlistwindow(Clone)/subPanelHook/mainleftlistwindow_unionfightlist(Clone)/myRankInfo/";
            const string Dead = Players.Ui + "ui_resurrectionwindow(Clone)/";
            const string Clearing = Players.Ui + "ui_dragonvein_clearingwindow(Clone)/";
            const string Settlement = Players.Ui + "ui_unionbattlefieldsettlementwindow(Clone)/";
            const string AutoFight = Players.Ui + "ui_littlechatwindow(Clone)/m_objAutoFightButton";
            PlayerRun kay = UnionFundsTests.Chairman(m_players, "kay", "Falcons");
            PlayerRun lou = UnionFundsTests.Chairman(m_players, "lou", "Wolves");
            RoleState rival = m_players.Role("lou");
            OpenRound(m_players, "kay");
            Enter(kay);
            Enter(lou);
            // Kay's auto fight casts at Lou, of the other union, until he falls: a kill of Kay's, points of the Falcons' (1308).
            // Lou's relive near (39 -> 38) brings him back at the battle's entry, standing to Kay too, who fells him again.
            kay.Click(Players.Ui + "ui_unionbattlefieldpresidentexplaintips(Clone)/m_aClose");
            string fallen = null, points = null;
            for (int fall = 1; fall <= 2; fall++)
            {
                kay.Click(AutoFight);
                fallen = lou.WaitFor(Dead + "m_labelKillerInfo  \"You were defeated by " + m_players.Role("kay").Info.roleName + ".\"\n");
                points = kay.WaitFor(screen => screen.Contains(Own + "myPoints  \"" + fall * 10 + "\"\n") && screen.Contains(Fight + "m_uiSelfForceNum  \"" + fall * 10 + "\"\n"), "the kill's points");
                kay.Click(AutoFight);
                lou.Click(Dead + "m_aNearByReliveBtn");
                lou.WaitFor(screen => !screen.Contains(Dead) && rival.Hp == RoleState.RoleMaxHp, "Lou back");
            }
            // The round's end: the Falcons' points win, the Wolves lose; both settle on the ranks with Kay's kills.
            m_players.Server.Open("unionwar");
            kay.WaitFor(Clearing + "m_aWinObj\n");
            string lost = lou.WaitFor(Clearing + "ClickConfirm\n");
            AnswerResult(kay, Clearing);
            AnswerResult(lou, Clearing);
            string settled = kay.WaitFor(Settlement + "m_objSelfRankInfo/uiPoints  \"20\"\n");
            kay.Click(Settlement + "m_ObjExitBtn");
            lou.Click(Settlement + "m_ObjExitBtn");
            kay.WaitFor(screen => screen.Contains("\nMapConfig1001\n") && m_players.Role("kay").MapId == 1001, "Kay back in town");
            lou.WaitFor(screen => screen.Contains("\nMapConfig1001\n") && rival.MapId == 1001, "Lou back in town");

            Assert.Contains(Dead + "m_aNearByReliveBtn\n", fallen);
            Assert.Contains(Own + "mykNumber  \"2\"\n", points);
            Assert.Contains(Clearing + "m_aFailObj\n", lost);
            Assert.Contains(Settlement + "m_uiSelfScore  \"20\"\n", settled);
            Assert.Contains(Settlement + "m_uiEnemyScore  \"0\"\n", settled);
        }

        /// <summary>The battle's result confirmed, clicked until its window closes (a click in its first seconds is lost).</summary>
        static void AnswerResult(PlayerRun player, string clearing)
        {
            player.WaitFor(screen =>
            {
                bool shown = screen.Contains(clearing + "ClickConfirm\n");
                if (shown)
                {
                    player.Click(clearing + "ClickConfirm");
                }
                return !shown && screen.Contains("ui_unionbattlefieldsettlementwindow(Clone)/m_objSwitchover\n");
            }, "the result confirmed");
        }

        [Fact]
        public void AMemberThatEnteredABattleTakesItsJoinRewardOnce()
        {
            const string Rewards = Players.Ui + "ui_unionfightawardwindow(Clone)/";
            const string Row = Rewards + "m_ListControl/unionfightawardwindow_model(Clone)/";
            PlayerRun kay = UnionFundsTests.Chairman(m_players, "kay", "Falcons");
            UnionFundsTests.Chairman(m_players, "lou", "Wolves");
            int potions = m_players.Role("kay").Count(30100001);
            OpenRound(m_players, "kay");
            // The battle entered (a join) and left for town (424), the round ends.
            Enter(kay);
            Leave(kay, m_players.Role("kay"));
            m_players.Server.Open("unionwar");
            // The war window's join rewards (unionwarconfig's continuity_reward: one battle joined, a Healing Potion).
            Players.OpenFunction(kay, 79000327, War + "m_uiOpenTime  \"This round's battle ended in a draw.\"\n");
            kay.Click(War + "m_objJoinReward");
            string window = kay.WaitFor(Row + "m_uiGetBtn\n");
            kay.Click(Row + "m_uiGetBtn");
            kay.WaitFor(Row + "m_uiReceivedBtn\n");
            kay.Click(Rewards + "m_uiCloseBtn");
            kay.Click(War + "m_objColseCollider");

            Assert.Contains(Row + "m_uiLabel  \"Join a union war battle\"\n", window);
            Assert.Contains(Row + "m_uiAward/commonitem_smallitemmodel(Clone)/m_LabelName  \"Healing Potion\"\n", window);
            Assert.Equal(potions + 1, m_players.Role("kay").Count(30100001));
            Assert.Contains(1, m_players.Role("kay").UnionWarJoinRewards);
        }
        [Fact]
        public void AfterASettledRoundTheChairmanTakesTheWeekRewardOfItsUnionsPlaceOnce()
        {
            const string Week = "ui_unioncamparenaawardwindow(Clone)/m_uiUnionWarSeasonAwardPanel1/m_uiTable/camparenaawardwindow_weekmodel(Clone)/";
            PlayerRun kay = UnionFundsTests.Chairman(m_players, "kay", "Falcons");
            PlayerRun lou = UnionFundsTests.Chairman(m_players, "lou", "Wolves");
            int potions = m_players.Role("kay").Count(30100001);
            // A round settled (a draw) with the union in it: its members can take the week reward of its place (1381).
            OpenRound(m_players, "kay");
            m_players.Server.Open("unionwar");
            AnswerAfterTheEnd(kay);
            AnswerAfterTheEnd(lou);
            // The war window's season rewards, on their week tab: the union's place (the first, Falcons made first) can be
            // taken, the other row is not reached.
            Players.OpenFunction(kay, 79000327, War + "m_uiOpenTime  \"This round's battle ended in a draw.\"\n");
            kay.Click(War + "m_objSeasonAward");
            kay.Click("ui_unioncamparenaawardwindow(Clone)/m_uiUnionWarSeasonTab1");
            string rows = kay.WaitFor(Week + "m_uiBtnGet\n");
            // The take (1380 -> 1381): its Healing Potions into the bag, the row taken.
            kay.Click(Week + "m_uiBtnGet");
            string taken = kay.WaitFor(Week + "m_uiAlreadyGet\n");
            kay.Click(War + "m_objColseCollider");

            Assert.Contains(Week + "m_uiUnGet\n", rows);
            Assert.DoesNotContain(Week + "m_uiBtnGet\n", taken);
            Assert.Equal(potions + 2, m_players.Role("kay").Count(30100001));
        }

        /// <summary>The cross-server war's window, which shows the pairing too, takes the role into that war's world (2250), of
        /// type 22, where the wolves stand and its battle's frame opens (2244); the graphics ask answered as it is.</summary>
        internal static string EnterTheCrossServerWar(Players players, PlayerRun player, string user, string enemy)
        {
            Players.OpenFunction(player, 79000333, Towers + "m_uiEnemyUnionName  \"" + enemy + "\"\n");
            player.Click(Towers + "m_objEnterBattle");
            player.WaitFor(Ask + "m_UILabelMsgContent  \"The battle is crowded: switch to the fastest graphics for it?\"\n");
            player.Click(Ask + "m_objLeftBtn");
            return player.WaitFor(screen => players.Role(user).MapId == GameSession.TowerWarMap && screen.Contains("\nsprite600001\n")
                && screen.Contains(TowerFrame + "/uiBackHomeBtn\n"), "the war's world and its battle's frame (2244)");
        }

        /// <summary>The cross-server battle's result (2245) shown, its backdrop's touch opens the settlement, whose close leaves
        /// for town (424); gives the settlement's screen.</summary>
        internal static string SettleTheCrossServerWar(Players players, PlayerRun player, string user, string result)
        {
            player.WaitFor(TowerResult + result + "\n");
            player.Click(TowerResult + "ui_commonblackbgwindow(Clone)");
            string settlement = player.WaitFor(TowerSettlement + "uiListControl/unionbattlefieldclearrank_listmodel(Clone)/m_uiLeftItem/m_uiName  \"");
            player.Click(TowerSettlement + "uiCloseBtn");
            player.WaitFor(screen => screen.Contains("\nMapConfig1001\n") && players.Role(user).MapId == 1001, "back in town");
            return settlement;
        }

        [Fact]
        public void DeadInTheCrossServerWarsWorldTheRoleComesBackAfterTheDeathWindowsCount()
        {
            const string Dead = Players.Ui + "ui_unionbattlefieldresurrectionwindow(Clone)/";
            PlayerRun kay = UnionFundsTests.Chairman(m_players, "kay", "Falcons");
            UnionFundsTests.Chairman(m_players, "lou", "Wolves");
            OpenRound(m_players, "kay");
            // The call is answered and the battle's exit leaves it for town (424); the cross-server war's window takes the role
            // into that war's world (2250), of type 22, where the wolves stand.
            Enter(kay);
            Leave(kay, m_players.Role("kay"));
            string world = EnterTheCrossServerWar(m_players, kay, "kay", "Wolves");
            // The left list ranks the battle's members in the world (2240 -> 2241, each second and a half): both unions' (E_All,
            // the panel's E_RLT_EVERY_ONE), and on its union tab the member's union's (E_SelfUnion, its E_RLT_SELF_UNION).
            const string Ranks = Players.Ui + "ui_mainleftlistwindow(Clone)/subPanelHook/mainleftlistwindow_unionguildbattlelist(Clone)/";
            string row = Ranks + "rankList/mainleftlistwindow_unionguildbattlelist_model(Clone)/myName  \"" + m_players.Role("kay").Info.roleName + "\"\n";
            kay.WaitFor(screen => screen.Contains(Ranks + "allToggle  (on)\n") && screen.Contains(row), "the battle's ranks");
            kay.Click(Ranks + "unionToggle");
            kay.WaitFor(screen => screen.Contains(Ranks + "unionToggle  (on)\n") && screen.Contains(row), "the union's ranks");
            kay.ClickUntil(Players.Ui + "ui_mainwindow(Clone)/ChangeAim",
                Players.Ui + "ui_mainwindow(Clone)/m_objAimInfoFatherInNewUnionWar/mainwindow_smallmonster_model(Clone)/m_aAimLabelName  \"Field Wolf\"\n");
            // One cast (cast again only if it brought no hit back in 15 s): the wolf hits back until the role dies, and the
            // war's death window names it and counts down to its relive (39).
            DateTime cast = DateTime.MinValue;
            string dead = kay.WaitFor(screen =>
            {
                if (m_players.Role("kay").Hp == RoleState.RoleMaxHp && !screen.Contains(Dead) && (DateTime.UtcNow - cast).TotalSeconds > 15)
                {
                    kay.Click(Players.Ui + "ui_mainskillwindow(Clone)/Skill1/aBtn");
                    cast = DateTime.UtcNow;
                }
                return screen.Contains(Dead + "m_uiKillerName  \"You were defeated by Field Wolf.\"\n");
            }, "the death window");
            kay.WaitFor(screen => !screen.Contains(Dead) && m_players.Role("kay").Hp == RoleState.RoleMaxHp, "the role back");
            int map = m_players.Role("kay").MapId;
            // The round's end: no points, a draw (2245), whose settlement leaves for town.
            m_players.Server.Open("unionwar");
            SettleTheCrossServerWar(m_players, kay, "kay", "m_aDeuceObj");

            Assert.Contains(Dead + "m_uiLeftTimeLable  \"Back in the battle in ", dead);
            Assert.Contains(TowerFrame + "/uiLeftUnionRank  \"1\"\n", world);
            Assert.Equal(GameSession.TowerWarMap, map);
        }

        [Fact]
        public void TheChairmansCommandInTheCrossServerBattleReachesItsUnionsMemberThere()
        {
            const string Commands = Players.Ui + "ui_unionguildbattle_dorectwindow(Clone)/m_uiListControl/unionguildbattle_dorec_listmodel(Clone)/";
            PlayerRun kay = UnionFundsTests.Chairman(m_players, "kay", "Falcons");
            PlayerRun lou = UnionFundsTests.Chairman(m_players, "lou", "Wolves");
            OpenRound(m_players, "kay");
            Enter(kay);
            Leave(kay, m_players.Role("kay"));
            // A new role joins the chairman's union after the round's call.
            PlayerRun kit = UnionRequestsTests.Member(m_players, kay, "Falcons", "kit");
            // Both in the battle: the chairman's frame lists moba_command's commands, one given (2270) is heard by the member (2271).
            string chairman = EnterTheCrossServerWar(m_players, kay, "kay", "Wolves");
            string member = EnterTheCrossServerWar(m_players, kit, "kit", "Wolves");
            kay.Click(TowerFrame + "/uiCommondBtn");
            string commands = kay.WaitFor(Commands + "m_uiVoiceContent  \"Defend!\"\n");
            kay.Click(Commands + "m_uiClickBtn");
            kit.WaitFor(Players.Notice + "  \"The commander orders: Attack!\"\n");
            Leave(kit, m_players.Role("kit"));
            m_players.Server.Open("unionwar");
            SettleTheCrossServerWar(m_players, kay, "kay", "m_aDeuceObj");
            AnswerAfterTheEnd(lou);

            Assert.Contains(TowerFrame + "/uiCommondBtn\n", chairman);
            Assert.DoesNotContain(TowerFrame + "/uiCommondBtn\n", member);
            Assert.Contains(Commands + "m_uiVoiceContent  \"Attack!\"\n", commands);
        }

        [Fact]
        public void TheCrossServerBattlesWayHomeBringsTheRoleBackToTown()
        {
            PlayerRun kay = UnionFundsTests.Chairman(m_players, "kay", "Falcons");
            PlayerRun lou = UnionFundsTests.Chairman(m_players, "lou", "Wolves");
            OpenRound(m_players, "kay");
            Enter(kay);
            Leave(kay, m_players.Role("kay"));
            EnterTheCrossServerWar(m_players, kay, "kay", "Wolves");
            // The frame's way home: the transfer's bar, at whose end the role asks for the town (306, reliveType 3).
            kay.Click(TowerFrame + "/uiBackHomeBtn");
            string bar = kay.WaitFor(Players.Ui + "ui_unlockbuttonwindow(Clone)/uiLabelOpratingTxt  \"");
            kay.WaitFor(screen => !screen.Contains(TowerFrame) && screen.Contains("\nMapConfig1001\n") && m_players.Role("kay").MapId == 1001, "back in town");
            m_players.Server.Open("unionwar");
            AnswerAfterTheEnd(lou);

            Assert.Contains(Players.Ui + "ui_unlockbuttonwindow(Clone)/uiLabelOpratingTxt  \"Transferring...\"\n", bar);
        }

        [Fact]
        public void TheCrossServerWarsRoundRobinListsTheUnionsBattleOfTheOpenRound()
        {
            const string Row = Players.Ui + "ui_unionbattlefieldmatchwindow(Clone)/m_uiCirculationList/unionbattlefieldmatchwindow_cyclelistmodel(Clone)/";
            PlayerRun kay = UnionFundsTests.Chairman(m_players, "kay", "Falcons");
            PlayerRun lou = UnionFundsTests.Chairman(m_players, "lou", "Wolves");
            OpenRound(m_players, "lou");
            // The schedule's round robin (2251 -> 2252) holds the union's battle of the round: the union on the left.
            Players.OpenFunction(lou, 79000333, Towers + "m_uiEnemyUnionName  \"Falcons\"\n");
            lou.Click(Towers + "m_objVsRecord");
            string schedule = lou.WaitFor(Row + "m_uiRightUnionName  \"Falcons\"\n");
            lou.Click(Towers + "m_objColse");
            lou.WaitFor(screen => !screen.Contains(Towers), "the window closed");
            m_players.Server.Open("unionwar");
            AnswerAfterTheEnd(kay);

            Assert.Contains(Row + "m_uiLeftUnionName  \"Wolves\"\n", schedule);
        }

        [Fact]
        public void TheCrossServerBattlesShopsSellForTheMoneysThatTheFrameShowsAndRefuseAMembersBuyAndOneTheMeritLeftDoesNotPay()
        {
            const string Shop = Players.Ui + "ui_unionbattlefieldinsideshopwindow(Clone)/";
            const string Good = Shop + "m_uiProductListControl/unionbattlefieldinsideshop_itemselectmodel(Clone)/";
            PlayerRun kay = UnionFundsTests.Chairman(m_players, "kay", "Falcons");
            PlayerRun lou = UnionFundsTests.Chairman(m_players, "lou", "Wolves");
            RoleState role = m_players.Role("kay");
            int potions = role.Count(30100001);
            OpenRound(m_players, "kay");
            Enter(kay);
            Leave(kay, role);
            PlayerRun kim = UnionRequestsTests.Member(m_players, kay, "Falcons", "kim");
            // The chairman's frame shows its union shop's money (coin 35) and its personal currency (coin 37), a new role's 200.
            string frame = EnterTheCrossServerWar(m_players, kay, "kay", "Wolves");
            // The frame's shop (2253 shopType 0 -> 2254) lists moba_shop's good of the role's side and the role's War merit (a
            // new role's 200); a buy takes its price (150) and gives the potion, and the 50 left pays for no second one. The
            // frame shows the 50 too (2243).
            kay.Click(TowerFrame + "/uiShopBtn");
            string shop = kay.WaitFor(screen => screen.Contains(Good + "m_uiBuyLimitText  \"Left: 5\"\n")
                && screen.Contains(Shop + "m_uiWarCurrencyLabel  \"200\"\n"), "the shop");
            kay.Click(Shop + "m_uiBtnBuy");
            kay.WaitFor(screen => screen.Contains(Good + "m_uiBuyLimitText  \"Left: 4\"\n") && screen.Contains(Shop + "m_uiWarCurrencyLabel  \"50\"\n")
                && screen.Contains(Players.Notice + "  \"Bought Healing Potion.\"\n") && screen.Contains(TowerFrame + "/uiPersonalShopNum  \"50\"\n"), "the potion bought");
            kay.Click(Shop + "m_uiBtnBuy");
            kay.WaitFor(Players.Notice + "  \"You do not have enough points for this purchase.\"\n");
            kay.Click(Shop + "m_uiCloseBtn");
            // The personal shop (shopType 1) is paid in War points (coin 37), which the frame shows to every member.
            kay.Click(TowerFrame + "/uiPersonalShopBtn");
            kay.WaitFor(Players.Ui + "ui_unionbattlefieldinsidepersonalshopwindow(Clone)/m_uiWarCurrencyLabel  \"200\"\n");
            kay.Click(Players.Ui + "ui_unionbattlefieldinsidepersonalshopwindow(Clone)/m_uiBtnBuy");
            kay.WaitFor(TowerFrame + "/uigetAllTowerPoint  \"150\"\n");
            kay.Click(Players.Ui + "ui_unionbattlefieldinsidepersonalshopwindow(Clone)/m_uiCloseBtn");
            // A member who is not the chairman nor a vice-chairman is refused a buy (no request).
            EnterTheCrossServerWar(m_players, kim, "kim", "Wolves");
            kim.Click(TowerFrame + "/uiShopBtn");
            kim.Click(Shop + "m_uiBtnBuy");
            kim.WaitFor(Players.Notice + "  \"Only the chairman and vice-chairmen may buy here.\"\n");
            kim.Click(Shop + "m_uiCloseBtn");
            Leave(kim, m_players.Role("kim"));
            Leave(kay, role);
            m_players.Server.Open("unionwar");
            AnswerAfterTheEnd(lou);

            Assert.Contains(TowerFrame + "/uiPersonalShopNum  \"200\"\n", frame);
            Assert.Contains(TowerFrame + "/uigetAllTowerPoint  \"200\"\n", frame);
            Assert.Contains(Good + "m_uiMoneyCount  \"150\"\n", shop);
            Assert.Equal(potions + 1, role.Count(30100001));
            Assert.Equal(50, role.Coin(35));
            Assert.Equal(150, role.Coin(37));
            Assert.Equal(200, m_players.Role("kim").Coin(35));
        }

        [Fact]
        public void ASettledRoundsUnionsListEachOtherInTheirRelationshipsWhoseRowShowsTheOther()
        {
            const string Relations = Players.Ui + "ui_union_relationshipwindow(Clone)/";
            const string Row = Relations + "m_uiListControl/unionrelationship_listmodel(Clone)/";
            const string Detail = Players.Ui + "ui_union_relationdetailwindow(Clone)/";
            PlayerRun kay = UnionFundsTests.Chairman(m_players, "kay", "Falcons");
            PlayerRun lou = UnionFundsTests.Chairman(m_players, "lou", "Wolves");
            OpenRound(m_players, "lou");
            // The round's end: the battle, a draw, is in both unions' records.
            m_players.Server.Open("unionwar");
            AnswerAfterTheEnd(kay);
            // The war window's records list it (1364 -> 1365).
            string window = Players.OpenFunction(lou, 79000327, War + "m_uiOpenTime  \"This round's battle ended in a draw.\"\n");
            lou.Click(War + "m_objVsRecord");
            string records = lou.WaitFor(Players.Ui + "ui_unionbattlefieldsurfacewindow(Clone)/m_uiRecordList/battlefieldsurfacewindow_listmodel(Clone)/uiRightUnionName  \"Falcons\"\n");
            lou.Click(Players.Ui + "ui_unionbattlefieldsurfacewindow(Clone)/m_aObjClose");
            lou.Click(War + "m_objColseCollider");
            // The union's relationships list the union it fought (1090 -> 1091), whose row's detail shows it (1130 -> 1131).
            Players.OpenFunction(lou, 79000055, Players.Ui + "ui_union_mainwindow(Clone)\n");
            lou.Click(Players.Ui + "ui_union_mainwindow(Clone)/m_uiUnionRelationship");
            string list = lou.WaitFor(Row + "m_uiUnionName  \"Falcons\"\n");
            lou.Click(Players.RowOf(list, Relations + "m_uiListControl/unionrelationship_listmodel(Clone)", "/m_uiUnionName  \"Falcons\"") + "/m_uiDetailBtn");
            string detail = lou.WaitFor(Detail + "m_uiBasicInfoPanel/m_uiLabelUnionName  \"Falcons\"\n");
            lou.Click(Detail + "m_uiCloseBtn");
            lou.Click(Relations + "m_uiCloseBtn");
            UnionFundsTests.CloseFrame(lou);

            Assert.Contains(War + "m_objEnterBattleGray\n", window);
            Assert.Contains("/uiLeftUnionName  \"Wolves\"\n", records);
            Assert.Contains(Detail + "m_uiBasicInfoPanel/m_uiLabelUnionPresidentName  \"" + m_players.Role("kay").Info.roleName + "\"\n", detail);
        }
    }

    // The cross-server union war's battle, fought by two unions' chairmen: a class of its own (its own server), as the casts
    // there fell the world's wolves too, whose antique's tip stays up on the caster's screen (the asks of the union war's
    // tests would then open on the high camera).
    public class CrossServerUnionWarBattleTests : IClassFixture<Players>
    {
        readonly Players m_players;

        public CrossServerUnionWarBattleTests(Players players)
        {
            m_players = players;
        }

        [Fact]
        public void TheUnionWhoseMemberFellsTheOtherInTheCrossServerWarWinsItsBattle()
        {
            const string Dead = Players.Ui + "ui_unionbattlefieldresurrectionwindow(Clone)/";
            const string AutoFight = Players.Ui + "ui_littlechatwindow(Clone)/m_objAutoFightButton";
            const string Detail = "ui_unionbattlefieldclearwindow(Clone)/";
            const string Row = "uiListControl/unionbattlefieldclearrank_listmodel(Clone)/";
            PlayerRun kay = UnionFundsTests.Chairman(m_players, "kay", "Falcons");
            PlayerRun lou = UnionFundsTests.Chairman(m_players, "lou", "Wolves");
            string kayName = m_players.Role("kay").Info.roleName, louName = m_players.Role("lou").Info.roleName;
            UnionWarTests.OpenRound(m_players, "kay");
            UnionWarTests.Enter(kay);
            UnionWarTests.Leave(kay, m_players.Role("kay"));
            UnionWarTests.EnterTheCrossServerWar(m_players, kay, "kay", "Wolves");
            UnionWarTests.Enter(lou);
            UnionWarTests.Leave(lou, m_players.Role("lou"));
            UnionWarTests.EnterTheCrossServerWar(m_players, lou, "lou", "Falcons");
            // Kay's auto fight casts at Lou, of the other union, until he falls (the war's death window names Kay): a kill of
            // Kay's (2243) and points of the Falcons', the left union's, which both frames show (2242, as each side sees it).
            // Its casts hit the wolves beside him too, which fight back: the auto fight is stopped as he falls, so he falls once
            // (and clicked again where a wolf had felled Kay first, which stopped it, so the click started it).
            RoleState rival = m_players.Role("lou");
            var fight = Stopwatch.StartNew();
            kay.Click(AutoFight);
            while (rival.Hp > 0)
            {
                Assert.True(fight.Elapsed.TotalSeconds < 90, "Lou's fall");
                Thread.Sleep(20);
            }
            kay.Click(AutoFight);
            string fallen = lou.WaitFor(Dead + "m_uiKillerName  \"You were defeated by " + kayName + ".\"\n");
            kay.WaitFor(screen =>
            {
                bool on = screen.Contains(Players.Ui + "ui_automaticroutingwindow(Clone)/m_objAutoFight\n");
                if (on)
                {
                    kay.Click(AutoFight);
                }
                return !on;
            }, "the auto fight stopped");
            string kills = kay.WaitFor(UnionWarTests.TowerFrame + "/uiMyKillNumLable  \"1\"\n");
            string seen = lou.WaitFor(UnionWarTests.TowerFrame + "/uiOwnerKillNumLable  \"10\"\n");
            // The frame's detailed ranks (2240 isAll -> 2241): each union's members with their kills, and the unions' totals.
            kay.Click(UnionWarTests.TowerFrame + "/uiDetailBtn");
            string ranks = kay.WaitFor(Detail + "m_uiSelfForceScore  \"1/0/0\"\n");
            kay.Click(Detail + "m_aObjClose");
            // The round's end: the Falcons' points win the battle (2245), whose settlement lists both unions' ranks.
            m_players.Server.Open("unionwar");
            string won = UnionWarTests.SettleTheCrossServerWar(m_players, kay, "kay", "m_aWinObj");
            string lost = UnionWarTests.SettleTheCrossServerWar(m_players, lou, "lou", "m_aFailObj");

            Assert.Contains(UnionWarTests.TowerFrame + "/uiOwnerKillNumLable  \"10\"\n", kills);
            Assert.Contains(UnionWarTests.TowerFrame + "/uiEnemyKillNumLable  \"0\"\n", seen);
            Assert.Contains(Detail + "m_uiRankList/unionbattlefieldclear_listmodel(Clone)/m_uiLeftItem/m_uiKillNumber  \"1\"\n", ranks);
            Assert.Contains(Detail + "m_uiRankList/unionbattlefieldclear_listmodel(Clone)/m_uiRightItem/m_uiName  \"" + louName + "\"\n", ranks);
            Assert.Contains(Detail + "m_uiEnemyTitle  \"Wolves\"\n", ranks);
            Assert.Contains(UnionWarTests.TowerSettlement + "uiLeftUnionPoint  \"1/0/0\"\n", won);
            Assert.Contains(UnionWarTests.TowerSettlement + Row + "m_uiLeftItem/m_uiName  \"" + kayName + "\"\n", won);
            Assert.Contains(UnionWarTests.TowerSettlement + Row + "m_uiRightItem/m_uiName  \"" + louName + "\"\n", won);
            Assert.Contains(UnionWarTests.TowerSettlement + "uiRightUnionPoint  \"1/0/0\"\n", lost);
            Assert.Contains(Dead + "m_uiLeftTimeLable  \"Back in the battle in ", fallen);
        }
    }
}
