using GameServer;
using Xunit;

namespace Game.Tests
{
    // The requests of the windows that the server stand-in answered last (talents, …), from the world as the player runs
    // them (Players): a role each.
    public class EquipmentLadderRequestsTests : IClassFixture<Players>
    {
        const string Talent = Players.Ui + "ui_talentwindow(Clone)/";
        readonly Players m_players;

        public EquipmentLadderRequestsTests(Players players)
        {
            m_players = players;
        }

        [Fact]
        public void TalentsTabSavesARaisedTalentForTheRolesPointsAndWashesThemBackAndAWashOfNoneGivesTheCodesNotice()
        {
            PlayerRun tia = m_players.InWorld("tia");
            m_players.Server.SessionOf("tia").AddCoin(11, 3);
            Players.OpenFunction(tia, 79000040, Players.Ui + "ui_skillwindow_new(Clone)\n");
            Equipment.OpenTab(tia, "Talents", Talent + "m_uiLabelHavePoint  \"3\"\n");
            tia.Click(Talent + "m_uiButtonClearPoint");
            tia.WaitFor(Equipment.Notice("No talent points have been spent."));
            tia.Click(Talent + "m_uiButtonAddPoint");
            tia.WaitFor(Talent + "m_uiTableLeft/talentwindow_model(Clone)/m_uiLabelPoint  \"1(+1)/2\"\n");
            tia.Click(Talent + "m_uiButtonSavePoint");
            tia.WaitFor(Equipment.Notice("Saved."));
            string saved = tia.WaitFor(Talent + "m_uiLabelHavePoint  \"2\"\n");
            RoleState role = m_players.Role("tia");
            Assert.Equal(1, role.Talents[1001]);
            tia.Click(Talent + "m_uiButtonClearPoint");
            tia.Click(Players.Ui + "ui_commontooltipwindow(Clone)/m_objRightBtn");
            tia.WaitFor(Equipment.Notice("Talent points cleared."));
            tia.WaitFor(Talent + "m_uiLabelHavePoint  \"3\"\n");
            Equipment.CloseFrame(tia);

            Assert.Contains(Talent + "m_uiLabelTalentLevel  \"1/2\"\n", saved);
            Assert.Empty(role.Talents);
            Assert.Equal(3, role.Coin(11));
            Assert.Equal(1, role.TalentWashes);
        }
    }
}
