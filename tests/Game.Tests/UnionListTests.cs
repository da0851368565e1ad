using System;
using GameServer;
using Xunit;

namespace Game.Tests
{
    // The union list with two unions: a role applies to the one it picks (Players: three roles on one server).
    public class UnionListTests : IClassFixture<Players>
    {
        const string Ui = Players.Ui;
        const string List = Ui + "ui_union_listwindow(Clone)";
        const string Row = List + "/m_aListControl/unionlist_listmodel(Clone)";
        const string Create = Ui + "ui_union_creatwindow(Clone)";
        const string Confirm = Ui + "ui_commontooltipwindow(Clone)/m_objRightBtn";
        const string Notice = Ui + "ui_commonnoticewindow(Clone)/m_trsFAreaParent/commonnoticewindow_barea_itemtips(Clone)/m_ulableTxt  ";

        readonly Players m_players;

        public UnionListTests(Players players)
        {
            m_players = players;
        }

        static void CreateUnion(PlayerRun player, string name)
        {
            Players.OpenFunction(player, 79000055, List + "/m_aCreateUnion\n");
            player.Click(List + "/m_aCreateUnion");
            player.Type("type " + Create + "/m_uiUnionNameInput " + name + "\n");
            player.Click(Create + "/m_uiCreateBtn");
            player.Click(Confirm);
            player.WaitFor(Ui + "ui_union_mainwindow(Clone)/m_uiBasicInfoPanel/m_uiLabelUnionName  \"" + name + "\"");
        }

        [Fact]
        public void AnApplicationGoesToTheUnionWhoseRowWasPicked()
        {
            CreateUnion(m_players.InWorldAs("kay", "Kay", 1), "Knights");
            CreateUnion(m_players.InWorldAs("leo", "Leo", 1), "Lions");
            PlayerRun bea = m_players.InWorldAs("bea", "Bea", 1);

            string list = Players.OpenFunction(bea, 79000055, Row + "/m_unionName  \"Lions\"");
            bea.Click(Players.RowOf(list, Row, "/m_unionName  \"Lions\"") + "/m_UnionListToggle");
            bea.Click(List + "/m_aApplyUnionBtn");
            bea.Click(Confirm);
            bea.WaitFor(Notice + "\"Application sent.\"");

            StandInServer server = m_players.Server;
            Assert.Contains(server.FindRole("Bea"), server.FindRole("Leo").Union.Applies);
            Assert.Empty(server.FindRole("Kay").Union.Applies);
        }
    }
}
