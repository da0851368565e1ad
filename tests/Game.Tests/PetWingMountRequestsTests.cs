using GameServer;
using Xunit;

namespace Game.Tests
{
    // The requests of the pet, wing, mount and fashion windows that the stand-in answers, played from the world (Players:
    // Player processes against one stand-in server).
    public class PetWingMountRequestsTests : IClassFixture<Players>
    {
        const string Wings = Players.Ui + "ui_beishi_mainwindow(Clone)";

        readonly Players m_players;

        public PetWingMountRequestsTests(Players players)
        {
            m_players = players;
        }

        [Fact]
        public void AnOpenedWingIsWornAndTheWingListGivesItAgain()
        {
            const string Locked = Wings + "/m_aFunctionPanel/m_trsPanelRoot/beishimainwindow_rightjh(Clone)";
            const string Worn = Wings + "/m_aListPanel/m_curveListPanel/m_BezierPointParent/beishimainwindow_bottomlistmodel(Clone)/m_objUse\n";
            PlayerRun will = m_players.InWorld("will");

            Players.OpenFunction(will, 79000138, Locked + "/m_objButton\n");
            will.Click(Locked + "/m_objButton");
            will.WaitFor(Wings + "/m_aFunctionPanel/m_trsPanelRoot/beishimainwindow_rightqh(Clone)\n");
            // The opened wing's use button (1474 -> 1475) wears it: the code's notice.
            will.Click(Wings + "/m_aPreviewPanel/m_objCanUse");
            will.WaitFor("/m_ulableTxt  \"The wing is worn.\"\n");
            Assert.Equal(75000001, m_players.Role("will").WornWing);
            // Opened again, the wing list (1467) gives the worn wing: its cell shows it in use.
            will.Click(Wings + "/m_objClose");
            Players.OpenFunction(will, 79000138, Worn);
        }
    }
}
