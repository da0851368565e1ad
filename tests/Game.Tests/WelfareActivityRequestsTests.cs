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
    }
}
