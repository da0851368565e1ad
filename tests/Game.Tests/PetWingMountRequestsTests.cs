using GameServer;
using Xunit;

namespace Game.Tests
{
    // The requests of the pet, wing, mount and fashion windows that the stand-in answers, played from the world (Players:
    // Player processes against one stand-in server).
    public class PetWingMountRequestsTests : IClassFixture<Players>
    {
        const string Wings = Players.Ui + "ui_beishi_mainwindow(Clone)";
        const string Fashion = "ui_surface_mainwindow2_new(Clone)";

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

        [Fact]
        public void AFashionsSchemeIsDyedInTheColoursChosenAndThenWorn()
        {
            const string Dye = Fashion + "/m_objDetailRoot/surfacemainwindow2_ransemodel(Clone)/";
            const string Button = Dye + "m_uiModelAppreancePanel/m_uiBtnActiveOrColor";
            PlayerRun dana = m_players.InWorld("dana");

            Players.OpenFunction(dana, 79002905, Fashion + "/m_uiToggleDyeing\n");
            dana.Click(Fashion + "/m_uiToggleDyeing");
            dana.Click(Button);
            // A fashion not had yet: the code's notice, and nothing is sent.
            dana.WaitFor("/m_ulableTxt  \"Get the fashion before dyeing it.\"\n");
            dana.Click(Fashion + "/m_uiToggleProp");
            dana.Click(Fashion + "/m_objDetailRoot/surfacemainwindow2_shuxingmodel_new(Clone)/m_uiModelAppreancePanel/m_uiBtnActiveOrColor");
            dana.WaitFor(Fashion + "/m_uiLabelUse  \"Use\"\n");
            dana.Click(Fashion + "/m_uiToggleDyeing");
            // The first recommended colours (2, 2) for the fashion's first scheme, asked and confirmed (1134 -> 121, 1135).
            dana.Click(Dye + "m_ltRecommendColorMatct0/m_objCollider");
            dana.Click(Button);
            dana.Click("ui_commontooltipwindow(Clone)/m_objRightBtn");
            dana.WaitFor("/m_ulableTxt  \"The scheme is dyed.\"\n");
            // The scheme holds the colours chosen: the button wears it (1136 -> 1133).
            dana.WaitFor(Dye + "m_uiModelAppreancePanel/m_uiLabelBtn  \"Wear\"\n");
            dana.Click(Button);
            dana.WaitFor("/m_ulableTxt  \"The fashion wears the scheme's colours.\"\n");

            RoleState role = m_players.Role("dana");
            Assert.Equal(new[] { 2, 2 }, role.FashionSchemes[1][0]);
            Assert.Equal(1, role.FashionSchemeWorn[1]);
            // Five stones: one for the fashion, one for each colour that differs from its own (1, 1).
            Assert.Equal(2, role.Count(RoleState.StrengthenStone));
        }
    }
}
