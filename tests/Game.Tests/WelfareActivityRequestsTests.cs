using System;
using GameServer;
using Xunit;

namespace Game.Tests
{
    // The welfare window's tabs beyond the sign-in and the paid offers, played from the world (Players: Player processes
    // against one stand-in server).
    public class WelfareActivityRequestsTests : IClassFixture<Players>
    {
        const string Welfare = Players.Ui + "ui_welfare_welfaremainwindow(Clone)/";

        readonly Players m_players;

        public WelfareActivityRequestsTests(Players players)
        {
            m_players = players;
        }

        [Fact]
        public void GiftCodeExchangeGivesTheCodesGiftOnceAndRefusesACodeOfOtherCharacters()
        {
            PlayerRun nora = m_players.InWorld("nora");
            RoleState role = m_players.Role("nora");
            const string Exchange = Welfare + "ChildPanelRoot/welfarewindow_exchange(Clone)/";

            Players.OpenFunction(nora, 79000031, Welfare + "UW_ExChange\n");
            nora.Click(Welfare + "UW_ExChange");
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
            nora.Click(Welfare + "m_aCloseBtn");
            nora.WaitFor(screen => !screen.Contains(Welfare + "m_aCloseBtn\n"), "the window closed");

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

            Players.OpenFunction(olga, 79000031, Welfare + "UW_InvitationCode\n");
            olga.Click(Welfare + "UW_InvitationCode");
            // The role's code (631's code) and the day's box not taken.
            string screen = olga.WaitFor(Invite + "m_inviteCodeL  \"" + role.Info.roleId + "\"\n");
            Assert.Contains(Invite + "obj_Not\n", screen);
            olga.Click(Invite + "obj_GetBtn");
            olga.WaitFor(Invite + "obj_Done\n");
            olga.Click(Welfare + "m_aCloseBtn");
            olga.WaitFor(s => !s.Contains(Welfare + "m_aCloseBtn\n"), "the window closed");

            // Taken for the day (631's inviteBoxReward from then on).
            DateTime now = DateTime.Now;
            Assert.Equal(now.Year * 10000 + now.Month * 100 + now.Day, role.InviteBoxOn);
        }
    }
}
