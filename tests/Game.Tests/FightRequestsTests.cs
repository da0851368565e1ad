/*
 * Plays the expedition window as one role in the world. It buys one extra challenge, sees the
 * second buy refused, quick-challenges the card that shows a second role, and opens the records
 * and ranks windows. The asserts then check the names in those windows and the server's state. The
 * class shares one Players fixture across its tests, so the roles made here stay on the same
 * server for the class's other tests.
 */
using System;
using System.Linq;
using GameServer;
using Xunit;

namespace Game.Tests
{
    // The fights' requests that the server stand-in answered last (the expedition's ranks, records and bought challenges,
    // …), from the world as the player runs them (Players).
    public class FightRequestsTests : IClassFixture<Players>
    {
        /// <summary>
        /// Shorthand for the fixture's UI root path, which the window paths below are built on.
        /// </summary>
        const string Ui = Players.Ui;
        /// <summary>
        /// Root of the high UI layer. As the paths below show, the tooltip box, the rank window and
        /// the record window open there.
        /// </summary>
        const string High = "UI Root 2dUI High/2dUI High Camera/";
        readonly Players m_players;

        public FightRequestsTests(Players players)
        {
            m_players = players;
        }

        [Fact]
        public void TheExpeditionBuysAChallengeForItsSilverListsItsRanksAndAChallengesRecordAndASecondBuyGivesTheCodesNotice()
        {
            const string Window = Ui + "ui_ghost_mainwindow(Clone)";
            const string Rank = High + "ui_ghost_rankwindow(Clone)/m_ListControl/ghostrankwindow_model(Clone)";
            const string Record = High + "ui_ghost_historywindow(Clone)/m_ListControl/ghosthistorywindow_model(Clone)";
            PlayerRun eve = m_players.InWorldAs("eve", "Eve", 1);
            // Fox only needs to be in the world so that his card can appear among Eve's challenge
            // targets. He is never played.
            m_players.InWorldAs("fox", "Fox", 1);
            // The opened screen is kept because Fox's card index is searched in it below. "1/1" is
            // the challenge count before any buy.
            string opened = Players.OpenFunction(eve, 79003009, Window + "/m_uiFightNum  \"1/1\"\n");
            // One buy of fight_num_buy (2406 -> 2407), for its 100 silver; then no more.
            eve.Click(Window + "/m_objMoreFightNum");
            eve.WaitFor(High + "ui_commontooltipwindow(Clone)/m_UILabelMsgContent  \"Buy a challenge for 100 Silver? Buys left: 1.\"\n");
            eve.Click(High + "ui_commontooltipwindow(Clone)/m_objRightBtn");
            eve.WaitFor(Window + "/m_uiFightNum  \"2/1\"\n");
            eve.Click(Window + "/m_objMoreFightNum");
            eve.WaitFor(Equipment.Notice("No more challenges can be bought today."));
            // Fox's card challenged at once, then the records (2404 -> 2405) and the ranks (2402 -> 2403).
            int card = Enumerable.Range(0, 10).First(i => opened.Contains(Window + "/Card" + i + "/m_uiName  \"Fox\"\n"));
            // card is the first index from 0 to 9 whose card is named Fox. With no such card,
            // First throws and the run fails there.
            eve.Click(Window + "/Card" + card + "/m_objQuickStart");
            // After the quick challenge the count is back from 2/1 to 1/1, so one challenge was
            // used.
            eve.WaitFor(Window + "/m_uiFightNum  \"1/1\"\n");
            eve.Click(Window + "/m_objRecord");
            // The records and ranks screens are kept so they can be asserted once both windows
            // have shown.
            string records = eve.WaitFor(Record + "/m_NameRight  \"Fox\"\n");
            eve.Click(Window + "/m_objRank");
            string ranks = eve.WaitFor(Rank + "/m_uiName  \"Fox\"\n");

            Assert.Contains(Record + "/m_NameLeft  \"Eve\"\n", records);
            Assert.Contains(Rank + "/m_uiName  \"Eve\"\n", ranks);
            Assert.Contains(High + "ui_ghost_rankwindow(Clone)/m_aMySelf/m_uiName  \"Eve\"\n", ranks);
            // FindRole looks the role up on the server by its name.
            RoleState role = m_players.Server.FindRole("Eve");
            Assert.Equal(4900, role.Coin(2));
            // Fox, the challenged side, holds exactly one expedition record.
            Assert.Single(m_players.Server.FindRole("Fox").ExpeditionRecords);
        }
    }
}
