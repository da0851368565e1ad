using GameServer;
using Xunit;

namespace Game.Tests
{
    // The festival's result day, played from the world against a server of its own (a won festival turns the day for every
    // role of the server, which the vote's test in OperatingActivityTests must not meet): two roles vote, the festival wins.
    public class FestivalResultTests : IClassFixture<Players>
    {
        const int Potion = 30100001;

        readonly Players m_players;

        public FestivalResultTests(Players players)
        {
            m_players = players;
        }

        [Fact]
        public void WonFestivalGivesItsFreeItemToItsVotersAndAsksToRechargeForTheJadeOne()
        {
            const string Vote = Players.Ui + "ui_festivalevent_mainwindow(Clone)";
            const string Window = Players.Ui + "ui_festivalevent_festivalwindow(Clone)";
            const string Row = Window + "/uiFestivalTable/festivalevent_festivallist(Clone)";
            const string Tooltip = Players.Ui + "ui_commontooltipwindow(Clone)";
            foreach (string user in new[] { "fay", "gus" })
            {
                PlayerRun voter = m_players.InWorld(user);
                Players.OpenFunction(voter, 79003504, Vote + "/uiActivityFestivalItemPanels1/uiVoteBtn\n");
                voter.Click(Vote + "/uiActivityFestivalItemPanels1/uiVoteBtn");
                // The second vote wins the festival, which the window marks as the current one.
                voter.WaitFor(Vote + "/uiActivityFestivalItemPanels1/" + (user == "fay" ? "uiFestivalProgressLabel  \"Votes: 1\"\n" : "uiCurObj\n"));
                voter.Click(Vote + "/uiCloseBtn");
                voter.WaitFor(screen => !screen.Contains(Vote + "\n"), "the vote window closed");
            }
            PlayerRun gus = m_players.InWorld("gus");
            int potions = m_players.Role("gus").Count(Potion);

            // Two votes won the harvest: the function opens the result day's window with the festival's items.
            string items = Players.OpenFunction(gus, 79003504, Row + "/uiBuyCntLabel  \"500\"\n");
            // The festival's end counts down each second.
            string ends = items.Substring(items.IndexOf(Window + "/uiTimeDownLabel  \"Ends in"));
            ends = ends.Substring(0, ends.IndexOf('\n') + 1);
            gus.WaitFor(screen => screen.Contains(Window + "/uiTimeDownLabel  \"Ends in") && !screen.Contains(ends), "the end counted down");
            gus.Click(Row + "/uiGetBtn");
            gus.WaitFor(Row + "/uiHasBuyLabel  \"Taken\"\n");
            // Five potions for 500 Jade, and the role holds 100: the code asks to recharge and sends nothing.
            gus.Click(Row + "#2/uiBuyBtn");
            gus.WaitFor(Tooltip + "/m_UILabelMsgContent  \"Not enough Jade. Go to recharge?\"\n");
            gus.Click(Tooltip + "/m_objLeftBtn");
            gus.Click(Window + "/CloseBtn");
            gus.WaitFor(screen => !screen.Contains(Window + "\n"), "the window closed");
            // A role that did not vote takes nothing: the window opened again (after the answer) still offers the item.
            PlayerRun hal = m_players.InWorld("hal");
            Players.OpenFunction(hal, 79003504, Row + "/uiGetBtn\n");
            hal.Click(Row + "/uiGetBtn");
            hal.Click(Window + "/CloseBtn");
            hal.WaitFor(screen => !screen.Contains(Window + "\n"), "the window closed");
            Players.OpenFunction(hal, 79003504, Row + "/uiGetBtn\n");

            Assert.Contains(Row + "/uiDesLabel  \"A Healing Potion for each voter, free on the festival day.\"\n", items);
            RoleState role = m_players.Role("gus");
            Assert.Equal(potions + 1, role.Count(Potion));
            Assert.Equal(1, role.FestivalItem(1));
            Assert.Equal(0, role.FestivalItem(2));
            Assert.Equal(100, role.Coin(3));
            Assert.Equal(0, m_players.Role("hal").FestivalItem(1));
        }
    }
}
