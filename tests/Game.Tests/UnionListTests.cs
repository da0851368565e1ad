/*
 * Drives roles through the union list window on one server shared by every test in the class, and
 * checks both the screens the clients show and the server's union state. Each test first calls
 * TwoUnions so the two unions exist, then opens the list with Players.OpenFunction, finds a row by
 * its name line with Players.RowOf and clicks buttons under that row. Expected screen lines are
 * built from the path constants: a node path, two spaces and the quoted label. WaitFor returns the
 * screen that matched, and the asserts at the end read those screens.
 */
using System;
using GameServer;
using Xunit;

namespace Game.Tests
{
    // The union list with two unions: a role applies to the one it picks, chats with its chairman, a search lists the one
    // whose name holds the key (Players: roles on one server).
    public class UnionListTests : IClassFixture<Players>
    {
        const string Ui = Players.Ui;
        /// <summary>
        /// Paths nest by concatenation: each child path is its window's path followed by '/' and a
        /// node name.
        /// </summary>
        const string List = Ui + "ui_union_listwindow(Clone)";
        const string Row = List + "/m_aListControl/unionlist_listmodel(Clone)";
        const string Create = Ui + "ui_union_creatwindow(Clone)";
        const string Confirm = Ui + "ui_commontooltipwindow(Clone)/m_objRightBtn";
        /// <summary>
        /// The constant already ends with the two spaces that separate a path from its quoted text,
        /// so callers append only the quoted notice.
        /// </summary>
        const string Notice = Ui + "ui_commonnoticewindow(Clone)/m_trsFAreaParent/commonnoticewindow_barea_itemtips(Clone)/m_ulableTxt  ";

        /// <summary>
        /// xUnit gives every test in this class the same Players instance, so roles and unions made
        /// by one test remain for the next.
        /// </summary>
        readonly Players m_players;

        public UnionListTests(Players players)
        {
            m_players = players;
        }

        /// <summary>
        /// Opens the list until its create button shows, types the name, creates and confirms, then
        /// returns only once the union main window shows that name, so callers may read the
        /// server's state right after.
        /// </summary>
        internal static void CreateUnion(PlayerRun player, string name)
        {
            Players.OpenFunction(player, 79000055, List + "/m_aCreateUnion\n");
            player.Click(List + "/m_aCreateUnion");
            player.Type("type " + Create + "/m_uiUnionNameInput " + name + "\n");
            player.Click(Create + "/m_uiCreateBtn");
            player.Click(Confirm);
            player.WaitFor(Ui + "ui_union_mainwindow(Clone)/m_uiBasicInfoPanel/m_uiLabelUnionName  \"" + name + "\"");
        }

        /// <summary>Kay's Knights and Leo's Lions (made on the first call).</summary>
        void TwoUnions()
        {
            // Only Kay is looked up: once her role exists both unions are taken to be made, since
            // the fixture outlives each test and any test may run first.
            if (m_players.Server.FindRole("Kay") == null)
            {
                CreateUnion(m_players.InWorldAs("kay", "Kay", 1), "Knights");
                CreateUnion(m_players.InWorldAs("leo", "Leo", 1), "Lions");
            }
        }

        [Fact]
        public void AnApplicationGoesToTheUnionWhoseRowWasPicked()
        {
            TwoUnions();
            PlayerRun bea = m_players.InWorldAs("bea", "Bea", 1);

            string list = Players.OpenFunction(bea, 79000055, Row + "/m_unionName  \"Lions\"");
            // The toggle is clicked under the path RowOf finds for the Lions row, so the pick does
            // not depend on where the list places each union.
            bea.Click(Players.RowOf(list, Row, "/m_unionName  \"Lions\"") + "/m_UnionListToggle");
            bea.Click(List + "/m_aApplyUnionBtn");
            bea.Click(Confirm);
            bea.WaitFor(Notice + "\"Application sent.\"");

            StandInServer server = m_players.Server;
            // Leo's union must hold Bea's application and Kay's none, which ties the application
            // to the row picked rather than to the first row.
            Assert.Contains(server.FindRole("Bea"), server.FindRole("Leo").Union.Applies);
            Assert.Empty(server.FindRole("Kay").Union.Applies);
        }

        [Fact]
        public void TheChatButtonOpensAPrivateChatWithThePickedUnionsChairman()
        {
            const string Chat = Ui + "ui_friend_mainwindow(Clone)/theFriendRoot/friendmainwindow_friendmodel(Clone)";
            TwoUnions();
            PlayerRun dan = m_players.InWorldAs("dan", "Dan", 1);

            // The chairman's info (1064 -> 1065) opens the private chat with him in the friend window.
            string list = Players.OpenFunction(dan, 79000055, Row + "/m_unionName  \"Lions\"");
            dan.Click(Players.RowOf(list, Row, "/m_unionName  \"Lions\"") + "/m_UnionListToggle");
            dan.Click(List + "/m_aUnionPrivateChatBtn");
            string chat = dan.WaitFor(Chat + "/FriendName  \"Leo\"");

            Assert.Contains(Chat + "/Recent  (on)", chat);
        }

        [Fact]
        public void ASearchListsTheUnionsWhoseNameHoldsTheKeyAndAnUnknownNameNone()
        {
            const string Found = List + "/m_aSearchListTabel/unionlist_listmodel(Clone)/m_unionName  ";
            TwoUnions();
            PlayerRun cid = m_players.InWorldAs("cid", "Cid", 1);
            Players.OpenFunction(cid, 79000055, Row + "/m_unionName  \"Lions\"");
            // No key: the code's notice, nothing sent.
            cid.Click(List + "/m_aSearchBtn");
            cid.WaitFor(Notice + "\"Enter a union name to search.\"");
            // Li is part of Lions only, so the screen returned by the next wait is also checked at
            // the end to show no Knights row.
            cid.Type("type " + List + "/m_aSearchInput Li\n");
            cid.Click(List + "/m_aSearchBtn");
            string found = cid.WaitFor(Found + "\"Lions\"");
            cid.Type("type " + List + "/m_aSearchInput Zzz\n");
            cid.Click(List + "/m_aSearchBtn");
            // This predicate waits until no search row is shown at all, since no union name holds
            // Zzz.
            string none = cid.WaitFor(screen => !screen.Contains(Found), "no union found");

            Assert.DoesNotContain(Found + "\"Knights\"", found);
            // The screen after the empty search must still show the back button.
            Assert.Contains(List + "/m_aBackBtn\n", none);
            // The list has no close button: its backdrop closes it.
            cid.Click(List + "/ui_commonblackbgwindow(Clone)");
            // List followed by a newline matches the window's own line only, not its child lines,
            // and the main window must be back on the same screen.
            cid.WaitFor(screen => !screen.Contains(List + "\n") && screen.Contains(Players.MainWindow), "the list closed");
        }
    }
}
