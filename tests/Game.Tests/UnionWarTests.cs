using System;
using GameServer;
using Xunit;

namespace Game.Tests
{
    // The union war's rounds, played by two unions' chairmen (Player against the stand-in server). A class of its own: a
    // round pairs every union of the server, which the other union tests see in no round. Each test opens its round by the
    // console's line and ends it the same way, so none is left open.
    public class UnionWarTests : IClassFixture<Players>
    {
        const string Ask = Players.Ui + "ui_commontooltipwindow(Clone)/";
        const string War = Players.Ui + "ui_unionbattlefieldbattlewindow(Clone)/";
        const string Fight = Players.Ui + "ui_unionfightwindow(Clone)/";
        const string Leader = Players.Ui + "ui_unionbattlefieldpresident(Clone)/";
        const string Other = Players.Ui + "ui_union_battlefieldcheckotherwindow(Clone)/";

        readonly Players m_players;

        public UnionWarTests(Players players)
        {
            m_players = players;
        }

        /// <summary>The member called to the open round enters its battle (the graphics ask answered: as it is).</summary>
        static string Enter(PlayerRun player)
        {
            player.WaitFor(Ask + "m_UILabelMsgContent  \"The union war has begun: enter the battle now?\"\n");
            player.Click(Ask + "m_objLeftBtn");
            player.WaitFor(Ask + "m_UILabelMsgContent  \"The battle is crowded: switch to the fastest graphics for it?\"\n");
            player.Click(Ask + "m_objLeftBtn");
            string battle = player.WaitFor(Fight + "m_uiSelfForceNum  \"1\"\n");
            player.Click(Players.Ui + "ui_unionbattlefieldrulewindow(Clone)/m_objCloseBtn");
            return battle;
        }

        /// <summary>Opens a round with the user's union in it (one that its hours opened before the union was made is ended first).</summary>
        void OpenRound(string user)
        {
            while (m_players.Server.UnionWar.BattleOf(m_players.Role(user).Union) == null)
            {
                m_players.Server.Open("unionwar");
            }
        }

        [Fact]
        public void ARoundPairsTwoUnionsWhoseMembersEnterTheirBattleWhereTheChairmansSkillCoolsDown()
        {
            PlayerRun kay = UnionFundsTests.Chairman(m_players, "kay", "Falcons");
            PlayerRun lou = UnionFundsTests.Chairman(m_players, "lou", "Wolves");
            // The console's "open unionwar": the round opens now, as at its hour, and calls the paired unions' members.
            OpenRound("kay");
            string battle = Enter(kay);
            int map = m_players.Role("kay").MapId;
            kay.Click(Players.Ui + "ui_unionbattlefieldpresidentexplaintips(Clone)/m_aClose");
            kay.Click(Leader + "m_aSkillTwo/m_aClickObj");
            kay.WaitFor(Leader + "m_aSkillTwo/uiLabelCD  \"");
            // The other union's chairman sees its opponent, whose name shows that union's members.
            string window = Players.OpenFunction(lou, 79000327, War + "m_uiEnemyUnionName  \"Falcons\"\n");
            lou.Click(War + "m_uiEnemyUnionName");
            string other = lou.WaitFor(Other + "m_uiListControl/checkotherwindow_model(Clone)/m_uiLabelPosition  \"Chairman\"\n");
            lou.Click(Other + "m_uiCloseBtn");
            lou.Click(War + "m_objColseCollider");
            // The round's end (the line again): no points, a draw.
            m_players.Server.Open("unionwar");
            kay.WaitFor(Players.Ui + "ui_dragonvein_clearingwindow(Clone)/m_aDeuceObj\n");
            kay.Click(Players.Ui + "ui_dragonvein_clearingwindow(Clone)/ClickConfirm");

            Assert.Contains(Fight + "m_uiEnemyForceNum  \"0\"\n", battle);
            Assert.Equal(GameSession.UnionWarMap, map);
            Assert.Contains(War + "m_uiOpenTime  \"The battle is open: enter it now.\"\n", window);
            Assert.Contains(Other + "m_uiListControl/checkotherwindow_model(Clone)/m_uiLabelName  \"" + m_players.Role("kay").Info.roleName + "\"\n", other);
            Assert.Equal(1, m_players.Role("kay").UnionWarJoins);
            Assert.Equal(0, m_players.Role("lou").UnionWarJoins);
        }
    }
}
