using System;
using GameServer;
using Xunit;

namespace Game.Tests
{
    // The welfare window's tabs beyond the sign-in and the paid offers, played from the world (Players: Player processes
    // against one stand-in server).
    public class WelfareActivityRequestsTests : IClassFixture<Players>
    {
        public const string Welfare = Players.Ui + "ui_welfare_welfaremainwindow(Clone)/";
        public const string GrowthCard = Welfare + "ChildPanelRoot/welfarewindow_growthmonthcard(Clone)/m_scrollTable/welfaremainwindow_growthmonthcardmodel(Clone)/";
        public const string BuyCard = Players.Ui + "welfarewindow_rebatecard(Clone)/";
        public const string TombOrder = Welfare + "ChildPanelRoot/welfarewindow_invertedbucket(Clone)/";
        public const string MasterTips = Players.Ui + "welfarewindow_invertedbucket_master_tips(Clone)/";
        public const string Operate = Players.Ui + "ui_operatewindow(Clone)/";
        public const string DirectPack = Operate + "thePanel_ts/directpurchasingwindow(Clone)/m_iTable/directpurchasingwindow_model(Clone)/";

        readonly Players m_players;

        public WelfareActivityRequestsTests(Players players)
        {
            m_players = players;
        }

        /// <summary>Opens the welfare window from the function menu and its tab.</summary>
        public static void OpenTab(PlayerRun player, string tab)
        {
            Players.OpenFunction(player, 79000031, Welfare + tab + "\n");
            player.Click(Welfare + tab);
        }

        /// <summary>Opens the operate-activity window from the function menu and the page of its tab of that title.</summary>
        public static void OpenOperatePage(PlayerRun player, string title)
        {
            const string Tab = Operate + "theTitle_ts/operate_togelmodel(Clone)";
            string tabs = Players.OpenFunction(player, 79000132, Tab + "/theTitleLabel  \"" + title + "\"\n");
            player.Click(Players.RowOf(tabs, Tab, "/theTitleLabel  \"" + title + "\""));
        }

        /// <summary>
        /// Opens the operate-activity window and, once its asks are answered (the periodic goals' 1379, then the draw's 1269,
        /// which lights the draw tab's red point for a role that has not taken its day's gift), the page of that title: the
        /// draw's and the periodic goals' pages read those answers as they open.
        /// </summary>
        static void OpenAnsweredOperatePage(PlayerRun player, string title)
        {
            const string Tab = Operate + "theTitle_ts/operate_togelmodel(Clone)";
            string tabs = Players.OpenFunction(player, 79000132, Tab + "/theTitleLabel  \"Draw lots\"\n");
            player.WaitFor(screen =>
            {
                int at = screen.IndexOf(Tab + "/theTitleLabel  \"Draw lots\"\n");
                int next = at < 0 ? -1 : screen.IndexOf(Tab + "\n", at);
                return at >= 0 && screen.Substring(at, (next < 0 ? screen.Length : next) - at).Contains(Tab + "/theRedPoint\n");
            }, "the draw tab's red point");
            player.Click(Players.RowOf(tabs, Tab, "/theTitleLabel  \"" + title + "\""));
        }

        public static void CloseOperateWindow(PlayerRun player)
        {
            player.Click(Operate + "theCloseClick_Obj");
            player.WaitFor(screen => !screen.Contains(Operate), "the window closed");
        }

        public static void CloseWindow(PlayerRun player)
        {
            player.Click(Welfare + "m_aCloseBtn");
            player.WaitFor(screen => !screen.Contains(Welfare + "m_aCloseBtn\n"), "the window closed");
        }

        [Fact]
        public void GiftCodeExchangeGivesTheCodesGiftOnceAndRefusesACodeOfOtherCharacters()
        {
            PlayerRun nora = m_players.InWorld("nora");
            RoleState role = m_players.Role("nora");
            const string Exchange = Welfare + "ChildPanelRoot/welfarewindow_exchange(Clone)/";

            OpenTab(nora, "UW_ExChange");
            nora.WaitFor(Exchange + "m_uiExchange\n");
            // Other characters than letters and digits: the code's notice, nothing is sent.
            nora.Type("type " + Exchange + "m_uiInputKey gift-2026\n");
            nora.Click(Exchange + "m_uiExchange");
            nora.WaitFor(Players.Notice + "  \"A code holds only letters and digits.\"\n");
            // The operator's code gives its gift (1267 -> 116, 1268), once: the second use is refused.
            nora.Type("type " + Exchange + "m_uiInputKey WELCOME2026\n");
            nora.Click(Exchange + "m_uiExchange");
            nora.WaitFor(screen => role.Count(30100002) == 1, "the code's gift");
            nora.Type("type " + Exchange + "m_uiInputKey WELCOME2026\n");
            nora.Click(Exchange + "m_uiExchange");
            nora.WaitFor(Exchange + "m_uiInputKey  []\n");
            CloseWindow(nora);

            Assert.Equal(2, role.Count(30100001));
            Assert.Equal(1, role.Count(30100002));
            Assert.Equal(new[] { "WELCOME2026" }, role.GiftCodesUsed);
        }

        [Fact]
        public void InviteTabShowsTheRolesCodeAndTakesTheDailyBox()
        {
            PlayerRun olga = m_players.InWorld("olga");
            RoleState role = m_players.Role("olga");
            const string Invite = Welfare + "ChildPanelRoot/welfarewindow_invitationcode(Clone)/";

            OpenTab(olga, "UW_InvitationCode");
            // The role's code (631's code) and the day's box not taken.
            string screen = olga.WaitFor(Invite + "m_inviteCodeL  \"" + role.Info.roleId + "\"\n");
            Assert.Contains(Invite + "obj_Not\n", screen);
            olga.Click(Invite + "obj_GetBtn");
            olga.WaitFor(Invite + "obj_Done\n");
            CloseWindow(olga);

            // Taken for the day (631's inviteBoxReward from then on).
            DateTime now = DateTime.Now;
            Assert.Equal(now.Year * 10000 + now.Month * 100 + now.Day, role.InviteBoxOn);
        }

        [Fact]
        public void InviteCodeEnteredByAnotherRoleDoesTheInvitersTaskWhoseRewardIsTakenOnce()
        {
            PlayerRun ivan = m_players.InWorld("ivan");
            PlayerRun judy = m_players.InWorld("judy");
            RoleState inviter = m_players.Role("ivan");
            const string Invite = Welfare + "ChildPanelRoot/welfarewindow_invitationcode(Clone)/";
            const string Task = Invite + "controlList/welfarewindow_invitationcodellistmodel(Clone)/";
            const string Code = Players.Ui + "ui_welfare_invitationcodeitemwindow(Clone)/";

            OpenTab(ivan, "UW_InvitationCode");
            Assert.Contains(Task + "m_aCannotReceiveLabel\n", ivan.WaitFor(Task + "m_uiTitleLabel  \"Friends invited: 0/1\"\n"));
            // The other role enters the inviter's code (10022 -> 10027) and gets personal_invite_reward.
            OpenTab(judy, "UW_InvitationCode");
            judy.Click(Invite + "obj_GetAssembly");
            judy.WaitFor(Code + "m_uiAwardItem0/m_LabelName  \"Travel Scroll\"\n");
            judy.Type("type " + Code + "m_codeInput " + inviter.Info.roleId + "\n");
            judy.Click(Code + "m_okBtn");
            judy.WaitFor(Invite + "obj_AssemblyDone\n");
            // The inviter's task is done (10024) and its reward is taken once (10023).
            ivan.WaitFor(Task + "m_uiTitleLabel  \"Friends invited: 1/1\"\n");
            ivan.Click(Task + "m_uiReceiveBtn");
            ivan.WaitFor(Task + "m_uiHaveReceiveObj\n");
            Assert.Contains(1, inviter.InviteTasksTaken);
        }

        [Fact]
        public void GodAmuletTasksAreDoneByAJoinAndTheirSixAmuletsOpenTheBoxOnceADay()
        {
            PlayerRun gus = m_players.InWorld("gus");
            const string Box = Welfare + "ChildPanelRoot/welfarewindow_box(Clone)/";
            const string Task = Box + "controlList/welfarewindow_boxmodel(Clone)/";
            const string InDungeon = Players.Ui + "ui_copypictureinbreakwindow(Clone)";

            OpenTab(gus, "UW_Box");
            // dailyboxconfig's tasks, not done (20019 -> 20020): the box is shut and shows its item.
            gus.WaitFor(Task + "m_uiTitleLabel  \"Join an activity (0/1)\"\n");
            gus.Click(Box + "obj_Box");
            gus.WaitFor(Players.Ui + "ui_commonitemtipswindow(Clone)/m_aUiItemHeadInfo/m_uiLabelName  \"[c][ededed]Healing Potion[-][/c]\"\n");
            // A task's Go opens the activities, whose daily trial's Go the dungeons: one entered is the join.
            gus.Click(Task + "m_uiGoToBtn");
            gus.Click(Players.Ui + "ui_event_eventmainwindow(Clone)/m_uiActivityHasRewardPanel/m_uiTableActivityList/eventmainwindow_eventlistmodel(Clone)/m_uiButtonActivity");
            gus.Click(Players.Ui + "ui_copyselectwindow(Clone)/m_aTableInstance/copyselectwindow_copymodel(Clone)/m_aBoxObj");
            gus.Click(Players.Ui + "ui_copyinfowindow(Clone)/Difficulty1");
            gus.Click(Players.Ui + "ui_copyinfowindow(Clone)/uiOneSelfMatchBtn");
            gus.WaitFor(InDungeon + "/m_aInstanceNameLabel  \"Wolf Den\"\n");
            gus.Click(InDungeon + "/m_aInstanceQuitBtn");
            gus.Click(Players.Ui + "ui_commontooltipwindow(Clone)/m_objRightBtn");
            gus.WaitFor(screen => screen.Contains("\nMapConfig1001\n") && !screen.Contains(InDungeon), "the world's map");
            // The six tasks done light six amulets: the box opens (20021 -> 116, 20022) once, and its amulets go out.
            OpenTab(gus, "UW_Box");
            string done = gus.WaitFor(Box + "obj_RedPoint\n");
            Assert.Contains(Task + "m_uiTitleLabel  \"Join an activity (1/1)\"\n", done);
            gus.Click(Box + "obj_Box");
            gus.WaitFor(screen => !screen.Contains(Box + "obj_RedPoint\n"), "the box taken");
            Assert.Equal(1, m_players.Role("gus").Count(30100001));
        }

        [Fact]
        public void BuyBackTabListsTheJoinsLeftTheDayBeforeAndBuysThemBackForSilver()
        {
            PlayerRun hugo = m_players.InWorld("hugo");
            RoleState role = m_players.Role("hugo");
            const string Row = Welfare + "theBuyBack_Panel/m_aListControl/welfaremainwindow_rewardbacklistmodel(Clone)/";
            const string QuickBuy = Players.Ui + "ui_backpack_buyitemwindow(Clone)/";
            int silver = role.Coin(2);

            // The server's day turns: the daily trial's three joins left can be bought back (631), each for 100 silver.
            Assert.True(m_players.Server.Open("day"));
            OpenTab(hugo, "TheWelfareToggle_BuyBack");
            hugo.WaitFor(Row + "theCountLeft  \"Joins to buy back: 3\"\n");
            hugo.Click(Row + "OnClickTheSliverBack");
            hugo.WaitFor(QuickBuy + "m_uiBuyItemMoney  \"300\"\n");
            // All three bought (1077 -> 1078): the row shows them recovered, the coins are paid and the rewards given.
            hugo.Click(QuickBuy + "m_uiBtnSure");
            hugo.WaitFor(Row + "haveGet_obj\n");
            Assert.Equal(silver - 300, role.Coin(2));
            Assert.Equal(3, role.Count(30100001));
            Assert.Equal(0, role.Recovery[94000001]);
        }

        [Fact]
        public void EightDaysBoardGivesEachDaysGiftOnceAndALaterDayOnlyOnceItsDayHasCome()
        {
            PlayerRun ida = m_players.InWorld("ida");
            RoleState role = m_players.Role("ida");
            const string Board = Welfare + "m_aEightDayBoard/";
            int potions = role.Count(30100001);
            int scrolls = role.Count(30100002);

            // A new role's window opens on the eight days (79000082 open, not all taken): its first day can be taken (631's
            // days registered: 1), the second is locked (the board set up: the view's blank panels show every part).
            Players.OpenFunction(ida, 79000031, Board + "m_aEightDayItemsPanel0/m_aCanReceiveObj/m_aObjCanReceive\n");
            ida.WaitFor(screen => screen.Contains(Board + "m_aEightDayItemsPanel0/m_aCanReceiveObj/m_aObjCanReceive\n")
                && !screen.Contains(Board + "m_aEightDayItemsPanel1/m_aCanReceiveObj"), "the first day to take");
            // The tabs show the welfare's red point (its eight days' gift due while 79000082 is open, FunctionUiEnum).
            ida.WaitFor(Welfare + "UW_EightDay/m_uiRedPoint\n");
            // Taken (630 type 7 -> 116, 632): its taken mark; the second day shows its tomorrow mark and no claim.
            ida.Click(Board + "m_aEightDayItemsPanel0/m_aCanReceiveObj/m_aObjCanReceive");
            string taken = ida.WaitFor(Board + "m_aEightDayItemsPanel0/m_aCanNotReceiveObj/m_aObjReceiveFinish\n");
            Assert.Contains(Board + "m_aEightDayItemsPanel1/m_aCanNotReceiveObj/m_aObjTomorrowReceive\n", taken);
            Assert.DoesNotContain(Board + "m_aEightDayItemsPanel0/m_aCanReceiveObj", taken);
            CloseWindow(ida);
            Assert.Equal(new[] { 1 }, role.EightDayAwardsTaken);
            Assert.Equal(potions + 1, role.Count(30100001));

            // The server's day turns: the second day comes and is taken.
            Assert.True(m_players.Server.Open("day"));
            Players.OpenFunction(ida, 79000031, Board + "m_aEightDayItemsPanel1/m_aCanReceiveObj/m_aObjCanReceive\n");
            ida.WaitFor(screen => screen.Contains(Board + "m_aEightDayItemsPanel1/m_aCanReceiveObj/m_aObjCanReceive\n")
                && !screen.Contains(Board + "m_aEightDayItemsPanel0/m_aCanReceiveObj"), "the second day to take");
            ida.Click(Board + "m_aEightDayItemsPanel1/m_aCanReceiveObj/m_aObjCanReceive");
            ida.WaitFor(Board + "m_aEightDayItemsPanel2/m_aCanNotReceiveObj/m_aObjTomorrowReceive\n");
            CloseWindow(ida);
            Assert.Equal(new[] { 1, 2 }, role.EightDayAwardsTaken);
            Assert.Equal(scrolls + 1, role.Count(30100002));
        }

        const string GiftRow = Welfare + "m_aGiftBagBoard/m_aListControl/welfaremainwindow_giftbaglistmodel(Clone)";

        /// <summary>
        /// Opens the gift tab, whose gift of that title alone offers its claim, and takes it (630 -> 116, 632): it shows
        /// taken, and no claim is left. The tab's list before the take.
        /// </summary>
        static string TakeGift(PlayerRun player, string tab, string title)
        {
            // The tab's click is taken once the window is set up (its blank view shows the tabs before): clicked until its
            // list shows.
            OpenTab(player, tab);
            string gifts = player.WaitFor(screen =>
            {
                bool listed = screen.Contains(GiftRow + "/m_uiReceiveBtn\n");
                if (!listed)
                {
                    player.Type("click " + Welfare + tab + "\nframes 30\n");
                }
                return listed;
            }, "the tab's gifts");
            Assert.Equal(Players.RowOf(gifts, GiftRow, "/m_uiTitleLabel  \"" + title + "\""), Players.RowOf(gifts, GiftRow, "/m_uiReceiveBtn"));
            player.Click(GiftRow + "/m_uiReceiveBtn");
            string taken = player.WaitFor(GiftRow + "/m_uiHaveReceiveObj\n");
            Assert.DoesNotContain(GiftRow + "/m_uiReceiveBtn\n", taken);
            CloseWindow(player);
            return gifts;
        }

        [Fact]
        public void LevelGiftsTabGivesTheGiftOfALevelReachedOnce()
        {
            PlayerRun leo = m_players.InWorld("leo");
            RoleState role = m_players.Role("leo");
            int potions = role.Count(30100001);

            // boxlevel's gifts: level 1's is taken, level 10's is not reached and offers no claim.
            string gifts = TakeGift(leo, "UW_DaymonthCard", "Level 1 gift");
            Assert.Contains(Welfare + "m_aGiftBagBoard/m_uiDescLabel  \"Your level: 1. Peak level: 0.\"\n", gifts);
            Assert.Contains(GiftRow + "/m_uiCondition  \"Reach level 10\"\n", gifts);
            Assert.Equal(new[] { 1 }, role.LevelAwardsTaken);
            Assert.Equal(potions + 2, role.Count(30100001));
        }

        [Fact]
        public void OnlineGiftsTabGivesTheGiftOfTheTimeOnlineTodayOnce()
        {
            string persistent = m_players.NewPersistentDataPath();
            PlayerRun first = m_players.Start("otto", persistent);
            Players.EnterAsNewRole(first);
            first.WaitFor(Players.MainWindow);
            RoleState role = m_players.Role("otto");
            int potions = role.Count(30100001);

            // Two minutes online today before the role left (631's onlineTimeInToday counts them on as it enters again):
            // boxonline's gift of a minute is taken, ten minutes' counts down and offers no claim.
            role.OnlineFrom = DateTime.Now.AddMinutes(-2);
            first.Quit();
            PlayerRun otto = m_players.Start("otto", persistent);
            otto.Click(Players.Login + "/m_uiSelectServerPanel/m_uiButtonLogin");
            Players.EnterListedRole(otto, role.Info.roleName);
            string gifts = TakeGift(otto, "UW_GiftForFeedback", "Online for 1 min.");
            Assert.Matches("m_uiDescLabel  \"Online today: 0[2-9]:", gifts);
            Assert.Contains(GiftRow + "/m_uiTitleLabel  \"Online for 10 min.\"\n", gifts);
            Assert.Contains(GiftRow + "/m_uiCondition  \"00:0", gifts);
            Assert.Equal(new[] { 60 }, role.OnlineAwardsTaken);
            Assert.Equal(potions + 1, role.Count(30100001));
        }

        [Fact]
        public void GrowthCardTabListsTheOperatorsCardWhoseBuyStaysUnpaid()
        {
            PlayerRun pia = m_players.InWorld("pia");
            RoleState role = m_players.Role("pia");

            OpenTab(pia, "UW_GrowthMonthCard");
            // The operator's card (2058 -> 2059), not bought.
            string card = pia.WaitFor(GrowthCard + "m_tipsLabel  \"A Healing Potion each day\"\n");
            Assert.Contains(GrowthCard + "m_persistDaysLabel  \"Lasts 30 days\"\n", card);
            Assert.Contains(GrowthCard + "m_btnLabel  \"30 RMB\"\n", card);
            // Its window names the daily reward; the buy goes to the payment stand-in, which leaves it unpaid (1075 -> 1076).
            pia.Click(GrowthCard + "m_boxCollider");
            pia.WaitFor(BuyCard + "m_itemTable/welfaremainwindow_rebatecardmodel(Clone)/m_LabelName  \"Healing Potion\"\n");
            pia.Click(BuyCard + "m_buyBtn");
            pia.WaitFor(s => !s.Contains(BuyCard + "m_buyBtn\n"), "the buy window closed");
            CloseWindow(pia);
            OpenTab(pia, "UW_GrowthMonthCard");
            pia.WaitFor(GrowthCard + "m_persistDaysLabel  \"Lasts 30 days\"\n");
            CloseWindow(pia);

            Assert.Empty(role.GrowthCards);
        }

        [Fact]
        public void TombOrderTabShowsTheSeasonTakesTheDaysRewardAndLeavesItsPaidPartsUnpaid()
        {
            PlayerRun quin = m_players.InWorld("quin");
            RoleState role = m_players.Role("quin");

            OpenTab(quin, "UW_InvertedBucket");
            // The season (20059 -> 20060): the role at level 0 of its levels, the day's reward to take.
            string season = quin.WaitFor(TombOrder + "tombLevelObj/levelProgressBarText  \"0/100\"\n");
            Assert.Contains(TombOrder + "tombObj/specialLevelText  \"Level 2\"\n", season);
            quin.Click(TombOrder + "obj_GetBtn");
            quin.WaitFor(TombOrder + "obj_Done\n");
            // The master order's window (2814 -> 2815) names its rewards; its buy stays unpaid.
            quin.Click(TombOrder + "tombObj/buyMasterBtn");
            quin.WaitFor(MasterTips + "m_uiReward1/commonitem_smallitemmodel(Clone)/m_LabelName  \"Travel Scroll\"\n");
            quin.Click(MasterTips + "payMasterItems0/m_ObjBuyBtn");
            quin.Click(MasterTips + "closeBuyMaster");
            // Levels past the last: the code's notice; their buy stays unpaid (2779 -> 2780 code 1).
            quin.Click(TombOrder + "tombObj/buyLevelBtn");
            quin.WaitFor(TombOrder + "payLevelObj/buyLevelLabel  \"Level 0 to level 1\"\n");
            quin.Click(TombOrder + "payLevelObj/payLevelItems1/toggle");
            quin.WaitFor(Players.Notice + "  \"That goes past the highest level.\"\n");
            quin.WaitFor(TombOrder + "payLevelObj/buyLevelLabel  \"Level 0 to level 2\"\n");
            quin.Click(TombOrder + "payLevelObj/payLevelBtn");
            CloseWindow(quin);
            OpenTab(quin, "UW_InvertedBucket");
            quin.WaitFor(TombOrder + "tombLevelObj/levelText  \"0\"\n");
            CloseWindow(quin);

            Assert.False(role.TombOrders[0].Master);
            Assert.Equal(0, role.TombOrders[0].Level);
            Assert.NotEqual(0, role.TombOrders[0].DailyTakenOn);
        }

        [Fact]
        public void TombOrdersTaskDoneByAKillRaisesItsLevelWhoseRewardsCoinBuysFromItsShopUpToItsLimitAndTheWeeksSignInIsTakenOnce()
        {
            PlayerRun una = m_players.InWorld("una");
            RoleState role = m_players.Role("una");
            // The wolf's antique stays shown (ui_antique_tipswindow), its stand's model a second after it, so the window opens
            // on the high camera (waited for: a window moved there in the frame that its tab opens drops the tab's first
            // refresh): paths without their root.
            string window = Welfare.Substring(Players.Ui.Length);
            string tomb = TombOrder.Substring(Players.Ui.Length);
            string shop = tomb + "payObj/payInfoPanel/";
            string level = tomb + "tombObj/levelListControl/welfarewindow_invertedbucketllistmodel(Clone)/";
            int potions = role.Count(30100001);

            // A wolf defeated does the order's task, whose 100 experience is the first level's need (20060).
            TasksCombatDungeonsTests.KillTheWolf(una);
            una.WaitFor("UI Root 3dUI/3dUI Camera/spriteAntiqueStands\n");
            Players.OpenFunction(una, 79000031, window + "UW_InvertedBucket\n");
            una.Click(window + "UW_InvertedBucket");
            una.WaitFor(tomb + "tombLevelObj/levelText  \"1\"\n");
            // Its reward (20063 type 1, then 20060) holds 10 of the order's coin (E_CoinType.TombOrder, 42), the price of the
            // shop's item, one to buy (20061, then 20060).
            una.Click(level + "normalBtn");
            una.WaitFor(level + "normalItem/yiLingQu\n");
            una.Click(tomb + "payObjToggle");
            una.WaitFor(tomb + "payObj/moneyLabel  \"10\"\n");
            una.WaitFor(shop + "m_uiLabelTotalType  \"Left to buy: 1\"\n");
            una.Click(shop + "buyObj/buyBtn");
            // Bought out: none left, the buy is gone.
            string sold = una.WaitFor(shop + "m_uiLabelTotalType  \"Left to buy: 0\"\n");
            Assert.Contains(tomb + "payObj/moneyLabel  \"0\"\n", sold);
            Assert.DoesNotContain(shop + "buyObj/buyBtn\n", sold);
            // The tasks' page: the task done, the week's experience; the week's sign-in (20063 type 3): signed.
            una.Click(tomb + "taskObjToggle");
            string tasks = una.WaitFor(tomb + "taskObj/levelLimitLabel  \"This week's experience: 100/1000\"\n");
            una.Click(tomb + "taskObj/weeklyBtn");
            una.WaitFor(tomb + "taskObj/weeklyFinishObj\n");
            una.Click(window + "m_aCloseBtn");
            una.WaitFor(screen => !screen.Contains(window + "m_aCloseBtn\n"), "the window closed");
            // A new week (the server's clock, the order's week now a week ago) starts the week's experience and task over.
            role.TombOrders[0].Week = role.TombOrders[0].Week.AddDays(-7);
            Players.OpenFunction(una, 79000031, window + "UW_InvertedBucket\n");
            una.Click(window + "UW_InvertedBucket");
            una.Click(tomb + "taskObjToggle");
            string week = una.WaitFor(tomb + "taskObj/levelLimitLabel  \"This week's experience: 0/1000\"\n");
            una.Click(window + "m_aCloseBtn");

            Assert.DoesNotContain(tomb + "taskObj/taskListControl/welfaremainwindow_tasklistmodel(Clone)/finishObj\n", week);
            Assert.Contains(tomb + "tombLevelObj/levelText  \"1\"\n", week);
            Assert.Contains(tomb + "taskObj/taskListControl/welfaremainwindow_tasklistmodel(Clone)/finishObj\n", tasks);
            Assert.Equal(potions + 2, role.Count(30100001));
            Assert.Equal(0, role.Coin(42));
            Assert.NotEqual(default(DateTime), role.TombOrders[0].WeekTakenOn);
        }

        [Fact]
        public void ActivitiesPreviewTabShowsTheOperatorsComingUpdateWhoseAppointmentCountsInItsHeatOnce()
        {
            PlayerRun pia = m_players.InWorld("pia");
            RoleState role = m_players.Role("pia");
            const string Activity = Players.Ui + "ui_event_eventmainwindow(Clone)/";
            const string Preview = Activity + "m_uiActivityUpdatePreheatPanel/";
            // The operator's preview goes live tomorrow (20038 -> 20039); the client keeps only previews whose end's date is
            // after today's, so its tab shows on a month's last day too.
            Players.OpenFunction(pia, 79000030, Activity + "Tab6\n");
            pia.Click(Activity + "Tab6");
            pia.WaitFor(Preview + "m_uiCurHeat  \"Interest: 0\"\n");
            // Appointed (20036 -> 20037): the server counts it in the heat, and the role's appointment stays.
            pia.Click(Preview + "m_uiBtnAppointment");
            pia.WaitFor(Preview + "m_uiAlreadyAppontment\n");
            pia.Click(Activity + "m_traCloseCollider");
            pia.WaitFor(screen => !screen.Contains(Activity), "the activities closed");
            Players.OpenFunction(pia, 79000030, Activity + "Tab6\n");
            pia.Click(Activity + "Tab6");
            string again = pia.WaitFor(Preview + "m_uiCurHeat  \"Interest: 1\"\n");
            pia.Click(Activity + "m_traCloseCollider");

            Assert.Contains(Preview + "m_uiTitle  \"The Dragon Tomb\"\n", again);
            Assert.Contains(Preview + "m_uiAlreadyAppontment\n", again);
            Assert.Equal(new[] { role.Info.roleId }, m_players.Server.PreviewAppointments[1]);
        }

        [Fact]
        public void DiscountShopSellsItsGoodsOnceUntilItsRefreshAndTheGiftBagAsksForItsConditionsAgain()
        {
            PlayerRun ola = m_players.InWorld("ola");
            RoleState role = m_players.Role("ola");
            // The page's view shows as the one active page of its name (the level gifts' page is hidden under it).
            const string Shown = Operate + "thePanel_ts/cumulativerechargewindow(Clone)/";
            const string Page = Operate + "thePanel_ts/cumulativerechargewindow(Clone)#1/";
            const string Goods = "thePanel_ts/operatewindow_enjoydiscountsmodel(Clone)/";
            const string Gift = "thePanel_ts/operatewindow_cumulativerechargemodel(Clone)/";
            int silver = role.Coin(2);
            int potions = role.Count(30100001);

            // The discount shop (form 110): its goods bought once for 100 Silver (1263 -> 189, 116, 1264).
            string tabs = Players.OpenFunction(ola, 79000132, Operate + "theTitle_ts/operate_togelmodel(Clone)/theTitleLabel  \"Gift bag\"\n");
            ola.Click(Players.RowOf(tabs, Operate + "theTitle_ts/operate_togelmodel(Clone)", "/theTitleLabel  \"Discount shop\""));
            ola.WaitFor(Shown + Goods + "BuyRoot/CurPriceLabel  \"100\"\n");
            ola.Click(Page + Goods + "GetBtn");
            ola.WaitFor(Shown + Goods + "theConditionHaveGetObj\n");
            // Its refresh, for its 50 Silver (2101 -> 189, 2100), puts them on sale again.
            ola.WaitFor(Shown + "theShopRefreshCostLable  \"Refresh for 50\"\n");
            ola.Click(Page + "theShopRefreshBtn");
            ola.WaitFor(screen => screen.Contains(Shown + Goods + "GetBtn\n") && !screen.Contains(Shown + Goods + "theConditionHaveGetObj\n"), "the goods on sale again");
            // The role reaches level 5 since the window asked; the gift bag's page (form 120) asks for its conditions as it shows
            // (2237 -> 2100): its gift is to take.
            m_players.Server.SessionOf("ola").AddExp(10000);
            ola.Click(Players.RowOf(tabs, Operate + "theTitle_ts/operate_togelmodel(Clone)", "/theTitleLabel  \"Gift bag\""));
            ola.WaitFor(Shown + Gift + "GetBtn\n");
            ola.Click(Page + Gift + "GetBtn");
            ola.WaitFor(Shown + Gift + "theConditionHaveGetObj\n");
            // The skin change's page (form 119) asks the same way: its level gift, a Travel Scroll.
            int scrolls = role.Count(30100002);
            ola.Click(Players.RowOf(tabs, Operate + "theTitle_ts/operate_togelmodel(Clone)", "/theTitleLabel  \"Skin change\""));
            ola.WaitFor(Shown + Gift + "thedesLabel  \"Reach level 3\"\n");
            ola.Click(Page + Gift + "GetBtn");
            ola.WaitFor(Shown + Gift + "theConditionHaveGetObj\n");
            CloseOperateWindow(ola);

            Assert.Equal(silver - 150, role.Coin(2));
            Assert.Equal(potions + 2, role.Count(30100001));
            Assert.Equal(scrolls + 1, role.Count(30100002));
        }

        [Fact]
        public void DirectPurchasePageListsTheOperatorsPackWhoseBuyStaysUnpaid()
        {
            PlayerRun rex = m_players.InWorld("rex");
            RoleState role = m_players.Role("rex");

            // The operate window's direct purchase page (its activity of form 126) asks for the packs (10000 -> 10001).
            OpenOperatePage(rex, "Direct purchase");
            string pack = rex.WaitFor(DirectPack + "m_lblCanBuyCount  \"Left to buy: 1/1\"\n");
            Assert.Contains(DirectPack + "m_lblGiftBagName  \"Potion pack\"\n", pack);
            Assert.Contains(DirectPack + "m_lblCurrencyCount  \"6\"\n", pack);
            // The buy names the pack's recharge (10002 -> 10003), which the payment stand-in leaves unpaid (1075 -> 1076).
            rex.Click(DirectPack + "m_goBuyBtn");
            CloseOperateWindow(rex);
            OpenOperatePage(rex, "Direct purchase");
            rex.WaitFor(DirectPack + "m_lblCanBuyCount  \"Left to buy: 1/1\"\n");
            CloseOperateWindow(rex);

            Assert.Empty(role.DirectSellsBought);
        }

        [Fact]
        public void GroupBuyPageSellsTheBundleForSilverUpToTheRolesMost()
        {
            PlayerRun sue = m_players.InWorld("sue");
            RoleState role = m_players.Role("sue");
            const string Row = Operate + "thePanel_ts/operate_groupshopwindow(Clone)/ListTable/operatewindow_groupshoplistmodel(Clone)/";
            const string Buy = Players.Ui + "ui_grouoshop_buywindow(Clone)/";
            int silver = role.Coin(2);
            int potions = role.Count(30100001);

            // The operate window's group buy page (its activity of form 124) asks for the group buys (1761 -> 1762).
            OpenOperatePage(sue, "Group buy");
            string row = sue.WaitFor(Row + "BuyLimitLabel  \"You may buy 5 of 5\"\n");
            Assert.Contains(Row + "ShopItemName  \"Potion bundle\"\n", row);
            Assert.Contains(Row + "OldPriceLable  \"2000\"\n", row);
            sue.Click(Row + "GotoBtn");
            sue.WaitFor(Buy + "PriceLable  \"2000\"\n");
            // More than the role's most: the code's notice, the count stays at the most.
            sue.Type("type " + Buy + "m_aValueSetter/m_aInputNum 6\n");
            sue.WaitFor(Players.Notice + "  \"That is the most you can buy.\"\n");
            sue.WaitFor(Buy + "PriceLable  \"10000\"\n");
            // One bought (1763 -> 1764): its Silver taken, the bundle's potion in the bag, one fewer left to buy.
            sue.Type("type " + Buy + "m_aValueSetter/m_aInputNum 1\n");
            sue.WaitFor(Buy + "PriceLable  \"2000\"\n");
            sue.Click(Buy + "btn_ok");
            sue.WaitFor(Row + "BuyLimitLabel  \"You may buy 4 of 5\"\n");
            CloseOperateWindow(sue);

            Assert.Equal(silver - 2000, role.Coin(2));
            Assert.Equal(potions + 1, role.Count(30100001));
            Assert.Equal(1, role.GroupBuys[1]);
        }

        [Fact]
        public void RankBattlePageShowsTheRolesPlaceInTheLevelRankAndOpensTheRank()
        {
            PlayerRun tom = m_players.InWorld("tom");
            RoleState role = m_players.Role("tom");
            const string Page = Operate + "thePanel_ts/operate_rankbattlewindow(Clone)/";
            const string Rank = Players.Ui + "ui_rankbattlerankwindow(Clone)/";

            // The rank battle page (its activity of form 122) asks for its ranks (1687 -> 1688) and the open one's details
            // (1689 -> 1690): the role's place among the server's roles by level, and the places' rewards.
            OpenOperatePage(tom, "Level rank");
            string page = tom.WaitFor(Page + "RankName  \"Level rank\"\n");
            int place = 1 + m_players.Server.Roles().FindAll(r => r.level > role.Info.level || r.level == role.Info.level && r.roleId < role.Info.roleId).Count;
            Assert.Contains(Page + "SelfRankLevel  \"" + place + "\"\n", page);
            Assert.Contains(Page + "SelfRankValue  \"" + role.Info.level + "\"\n", page);
            Assert.Contains(Page + "theLeftPanel_ts/rankbattlewindowlist_model(Clone)/titleLabel  \"First place\"\n", page);
            Assert.Contains(Page + "BottomTipLabel  \"The rank is open: rise in it for its rewards.\"\n", page);
            // Its rank window lists the level rank (647 -> 648).
            tom.Click(Page + "OpenRankWindowBtn");
            string rank = tom.WaitFor(Rank + "InfoTipLabel  \"The rank's rewards go out by place when it closes.\"\n");
            Assert.Contains(Rank + "TitleLabel  \"Level rank\"\n", rank);
            Assert.Contains("/rankbattlerankwindowlist_model(Clone)/RankName  \"" + role.Info.roleName + "\"\n", rank);
            tom.Click(Rank + "CloseBtn");
            CloseOperateWindow(tom);
        }

        [Fact]
        public void DrawPageDrawsALotForItsGoldAndGivesItsDailyGift()
        {
            PlayerRun lot = m_players.InWorld("lot");
            RoleState role = m_players.Role("lot");
            const string Page = Operate + "thePanel_ts/drawwindow(Clone)/";
            const string Result = Players.Ui + "ui_drawtipswindow(Clone)/";
            int gold = role.Coin(1);
            int potions = role.Count(30100001);

            // The draw page (its activity of form 114; draw_lots 99000101) asks for the role's round (1549 -> 1269).
            OpenAnsweredOperatePage(lot, "Draw lots");
            lot.WaitFor(Page + "btn_label  \"Draw for 10 Gold\"\n");
            // The day's gift (1274 -> 1275): a potion.
            lot.Click(Page + "obj_GetBtn");
            lot.WaitFor(Page + "obj_Done\n");
            // A draw (1272 -> 1273) for its place's Gold: the result window shows the lot, whose potions the role got.
            lot.Click(Page + "obj_Button");
            string result = lot.WaitFor(screen => screen.Contains(Result + "spr_"), "the lot");
            int won = role.Count(30100001) - potions - 1;
            Assert.Contains(Result + (won == 5 ? "spr_good" : won == 2 ? "spr_normal" : "spr_bad") + "\n", result);
            Assert.Contains(won, new[] { 1, 2, 5 });
            lot.Click(Result + "btn_ok");
            string page = lot.WaitFor(Page + "LeftTimeLabel  \"Draws left: 2\"\n");
            Assert.Contains(Page + "btn_label  \"Draw for 20 Gold\"\n", page);
            CloseOperateWindow(lot);

            Assert.Equal(gold - 10, role.Coin(1));
        }

        [Fact]
        public void PeriodicGoalsGiftIsBoughtForItsGoldAndGivesItsItemsOnceADay()
        {
            PlayerRun per = m_players.InWorld("per");
            RoleState role = m_players.Role("per");
            const string Page = Operate + "thePanel_ts/operate_cycleactivitywindow(Clone)/";
            const string Gift = Page + "CenterRoot/operate_cycleactivitywindow_gift(Clone)/";
            const string Box = Players.Ui + "ui_commontooltipwindow(Clone)/";
            int gold = role.Coin(1);
            int potions = role.Count(30100001);

            // The periodic goals' page (its activity of form 118) asks for its periods (1378 -> 1379): the operator's one.
            OpenAnsweredOperatePage(per, "Periodic goals");
            per.WaitFor(Page + "m_AllBtns0/m_arrLab  \"This week\"\n");
            per.Click(Page + "RightToggle");
            per.WaitFor(Gift + "CurNum  \"200\"\n");
            per.Click(Gift + "BuyBtn");
            per.WaitFor(Box + "m_UILabelMsgContent  \"Buy the gift for 200 Gold?\"\n");
            per.Click(Box + "m_objRightBtn");
            // Bought (1389 -> 1390), its items are taken once today (1387 -> 1388).
            per.Click(Gift + "GetBtn");
            string done = per.WaitFor(Gift + "DoneObj\n");
            Assert.Contains(Gift + "GetCountLabel  \"Days left to take: 6\"\n", done);
            CloseOperateWindow(per);

            Assert.Equal(gold - 200, role.Coin(1));
            Assert.Equal(potions + 2, role.Count(30100001));
        }

        [Fact]
        public void DragonChaseTierIsTakenForThePointsOfItsTasks()
        {
            PlayerRun drake = m_players.InWorld("drake");
            RoleState role = m_players.Role("drake");
            const string Page = Operate + "thePanel_ts/operate_xunlongtaskwindow(Clone)/";
            const string Tier = Page + "theRightPanel_ts/xunlongtaskwindowlist_targetmodel(Clone)";
            int potions = role.Count(30100001);

            // The chase page (its activity of form 116) asks for its tasks and tiers (1682 -> 1683, then 1660): the login
            // task's 10 points; the level task's are not reached.
            OpenOperatePage(drake, "Dragon chase");
            string page = drake.WaitFor(Page + "CurChaseDragonPointLabel  \"10\"\n");
            Assert.Contains(Page + "theLeftPanel_ts/xunlongtaskwindowlist_taskmodel(Clone)/ProgressLabel  \"0/20\"\n", page);
            // The tier reached is taken once (1661 -> 116, 1662) and goes after the one not reached.
            drake.Click(Tier + "/GotoBtn");
            string taken = drake.WaitFor(Tier + "/FinishedObj\n");
            Assert.Equal(Players.RowOf(taken, Tier, "/TitleLabel  \"Collect 10 dragon points\""), Players.RowOf(taken, Tier, "/FinishedObj"));
            CloseOperateWindow(drake);

            Assert.Equal(potions + 2, role.Count(30100001));
        }
    }
}
