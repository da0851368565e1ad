/*
 * Drives game clients against one shared server through xUnit. Each test takes its own named role
 * into the world with InWorld, opens a function by its number, clicks object paths, and waits
 * either for a line of the screen text or for a predicate over the screen and the server's
 * RoleState. The screen text a wait returns is kept and searched by the asserts at the end, while
 * the role's state is read directly. Helpers chain the steps that several tests repeat: Kill casts
 * until the server's boss record is at zero, and the three boss helpers open, fight and bring the
 * role back to map 1001. UnlockSeal and StartedDragonTeam build the state that the treasure tests
 * and the dragon team tests start from. Because every test shares the fixture's server, each test
 * uses role names that no other test uses, and gives items straight through the server's session
 * where it needs them.
 */
using GameServer;
using Xunit;

namespace Game.Tests
{
    // Adventure and the bosses fought against the game, played from the world (Players: Player processes against one
    // stand-in server): the instance list, the adventure picker, the solo, field and world bosses, and what their drops
    // are used for (double experience, the snowman, the treasure map, the national treasures), the personal dungeon's boss,
    // the invasion's matching and the dragon team.
    public class AdventureBossTests : IClassFixture<Players>
    {
        /// <summary>
        /// Paths of objects in the client's scene, each under Players.Ui. The screen text lists one
        /// path per line, with a label's text after two spaces in quotes. That is why waits and
        /// asserts often end a path with a newline: the match is then the object itself, not a
        /// longer path that starts the same way.
        /// </summary>
        const string Main = Players.Ui + "ui_mainwindow(Clone)";
        /// <summary>
        /// The first skill's button. Kill and the world boss's boosted hit type a click on it
        /// followed by 30 frames, so each poll of their waits sends at most one cast.
        /// </summary>
        const string Cast = Players.Ui + "ui_mainskillwindow(Clone)/Skill1/aBtn";
        const string SoloBoss = Players.Ui + "ui_timesecretwindow(Clone)";
        const string FieldBoss = Players.Ui + "ui_gumuxiongxiewindow(Clone)";
        /// <summary>
        /// One cell of the boss list. Tests add a '#' and a number after a path like this to pick
        /// one of several objects of the same name.
        /// </summary>
        const string FieldBossCell = FieldBoss + "/m_uiBossList/gumuxiongxiewindow_gumumodel(Clone)";
        const string WorldBoss = Players.Ui + "ui_worldboss_mainwindow(Clone)";
        const string WorldBossFight = Players.Ui + "ui_worldboss_mainfightwindow(Clone)";
        const string Settlement = Players.Ui + "ui_worldboss_settlementwindow(Clone)";

        /// <summary>
        /// The one fixture that xUnit shares across every test of this class, so its server and
        /// roles outlive a single test. This is why each test picks role names of its own.
        /// </summary>
        readonly Players m_players;

        /// <summary>
        /// xUnit passes in the class fixture; it is kept for every test and helper that is not
        /// static.
        /// </summary>
        public AdventureBossTests(Players players)
        {
            m_players = players;
        }

        /// <summary>Aims at the nearest foe and casts until the boss has fallen (the server's state of the role's fight).</summary>
        public static void Kill(PlayerRun player, RoleState role, int sprite)
        {
            // The aim is changed once, before any cast, so the casts go at the foe it picked. The
            // field boss helper first walks the role next to the bear so that the nearest foe is
            // the boss.
            player.Click(Main + "/ChangeAim");
            // The predicate runs on each poll of the wait. It both checks and acts: every poll
            // that finds the boss alive sends one more cast, so the wait ends only when the server
            // reports the fall.
            player.WaitFor(screen =>
            {
                // The fall is read from the server's record of the sprite's hit points, not from
                // the client's screen. Because the check comes before the cast, no cast is sent
                // once the boss is at zero.
                bool fallen = role.MonsterHp(sprite, GameSession.MonsterMaxHp) == 0;
                if (!fallen)
                {
                    // The click is followed by 30 frames, giving the cast time to go out and land
                    // before the predicate runs again.
                    player.Type("click " + Cast + "\nframes 30\n");
                }
                return fallen;
            }, "the boss's fall");
        }

        /// <summary>The solo boss challenged and killed; the role back in the world when its scene closes.</summary>
        static void KillSoloBoss(PlayerRun player, RoleState role)
        {
            // Opens the solo boss function by its number and waits until the challenge button
            // shows, so the click below finds it.
            Players.OpenFunction(player, 79003001, SoloBoss + "/m_uiChallengeBtn\n");
            player.Click(SoloBoss + "/m_uiChallengeBtn");
            // The boss's sprite line on the screen shows that the boss scene has loaded with the
            // boss in it before Kill aims.
            player.WaitFor("\nsprite" + GameSession.SoloBossSprite + "\n");
            Kill(player, role, GameSession.SoloBossSprite);
            // Both the client's map config line and the server's map id must show map 1001.
            // Waiting on only one could let the caller's next step run while the other side still
            // shows the boss scene.
            player.WaitFor(screen => screen.Contains("\nMapConfig1001\n") && role.MapId == 1001, "back in the world");
        }

        /// <summary>The field boss walked to and killed.</summary>
        static void KillFieldBoss(PlayerRun player, RoleState role)
        {
            // The go-to button must show before the click; the walk it starts is awaited through
            // the role's server-side position below.
            Players.OpenFunction(player, 79003002, FieldBoss + "/m_uiGoToButton\n");
            player.Click(FieldBoss + "/m_uiGoToButton");
            // The walk ends by the bear, which the aim then takes as the nearest.
            player.WaitFor(screen => role.X < 35 && role.Y < 35, "the walk to the bear");
            Kill(player, role, GameSession.FieldBossSprite);
        }

        /// <summary>The world boss challenged and killed; the settlement's screen; the role back in the world.</summary>
        static string KillWorldBoss(PlayerRun player, RoleState role)
        {
            // Waits for the challenge button, so that the world boss window is fully open before
            // it is clicked.
            Players.OpenFunction(player, 79003003, WorldBoss + "/m_uiBtnChallenge\n");
            player.Click(WorldBoss + "/m_uiBtnChallenge");
            // A full 100% on the fight window's hit point label shows that the role is in the
            // boss's map and the boss is untouched when Kill starts.
            player.WaitFor(WorldBossFight + "/m_uiBossHpPercentage  \"100%\"\n");
            Kill(player, role, GameSession.WorldBossSprite);
            // The settlement window is awaited until the first player's damage reads 50. That is
            // the whole of the boss's hit points, which the world boss test also checks on the
            // role.
            string settled = player.WaitFor(Settlement + "/m_uiFirstPlayerDamage  \"50\"\n");
            // The settlement must be closed by hand before the role goes back to the world; the
            // helper then waits on both the client and the server for map 1001.
            player.Click(Settlement + "/m_uiBtnClose");
            player.WaitFor(screen => screen.Contains("\nMapConfig1001\n") && role.MapId == 1001, "back in the world");
            // The settlement's screen is handed back, so the world boss test can check its damage
            // ranks after the role has left.
            return settled;
        }

        [Fact]
        public void InstanceListRowOpensTheDungeonFrameOnItsGroups()
        {
            // InWorld gives a running client whose role is already in the world. The same name
            // later reaches the role's server state through Role and its session through
            // Server.SessionOf.
            PlayerRun ina = m_players.InWorld("ina");

            // Waits for the instance list's first row; the screen kept here is the one the final
            // assert searches.
            string list = Players.OpenFunction(ina, 79000021, Players.Ui + "ui_copyselectwindow(Clone)/m_aTableInstance/copyselectwindow_copymodel(Clone)\n");
            ina.Click(Players.Ui + "ui_copyselectwindow(Clone)/m_aTableInstance/copyselectwindow_copymodel(Clone)/m_aBoxObj");
            // The dungeon's info frame opens on the row's first group, whose name ends in [Easy].
            ina.WaitFor(Players.Ui + "ui_copyinfowindow(Clone)/m_uiInstanceName  \"Wolf Den[Easy]\"\n");
            // The second difficulty is refused with a level notice, which shows that the frame's
            // group buttons are live and check the role's level.
            ina.Click(Players.Ui + "ui_copyinfowindow(Clone)/Difficulty2");
            ina.WaitFor(Players.Notice + "  \"Reach level 10 to enter.\"\n");

            // The list's own screen already held ui_commonraidwindow as a window at the root, so
            // the list is opened together with it.
            Assert.Contains(Players.Ui + "ui_commonraidwindow(Clone)\n", list);
        }

        [Fact]
        public void InstanceListsRegionTokenIsTakenAndATakeWhileItsTimeRunsGivesTheNotice()
        {
            const string List = Players.Ui + "ui_copyselectwindow(Clone)";
            PlayerRun tok = m_players.InWorld("tok");

            // Waits until the list shows its token notice, so the take button below is on screen.
            Players.OpenFunction(tok, 79000021, List + "/theNoticeLabel  \"Take 1 token every 30 min\"\n");
            tok.Click(List + "/theGetBtn");
            // The text has no closing quote, so any minutes and seconds after '29:' match: the
            // countdown starts just under the 30 minutes of the notice.
            string taken = tok.WaitFor(List + "/theNoticeLabel  \"Next token in 29:");
            // A second take while the countdown runs must be refused.
            tok.Click(List + "/theGetBtn");
            tok.WaitFor(Players.Notice + "  \"The next token is not ready yet.\"\n");

            // The label that counts the held tokens reads 1 on the screen taken just after the
            // first take.
            Assert.Contains(List + "/thePassword/m_LabelNumber  \"1\"\n", taken);
            // The bag holds exactly one token, so the refused second take gave nothing.
            Assert.Equal(1, m_players.Role("tok").Count(GameSession.RegionToken));
        }

        [Fact]
        public void AdventurePickerCardOpensItsFunctionAndALockedCardGivesItsLevel()
        {
            const string Picker = Players.Ui + "ui_adventureselectwindow(Clone)";
            const string Card = Picker + "/uiTable/New Game Object/adventureselectwindow_model(Clone)";
            PlayerRun ada = m_players.InWorld("ada");

            // The picker opens from the main window's adventure button, not by function number.
            ada.Click(Main + "/OnClickAdventure");
            // Waits for the card whose open level label reads 40; this is the locked card used
            // below.
            string picker = ada.WaitFor(Card + "/uiOpenLv  \"40\"\n");
            // RowOf searches the picker's screen for the card whose line ends in the given text
            // and gives that card's path, so the click reaches the locked card and not the first
            // card of that name.
            ada.Click(Players.RowOf(picker, Card, "/uiOpenLv  \"40\""));
            // A locked card's click shows its open level as the notice, here 40.
            ada.WaitFor(Players.Notice + "  \"40\"\n");
            // The dungeons card is picked by its description, in the same way as the locked card.
            ada.Click(Players.RowOf(picker, Card, "/uiDown  \"Dungeons: gear and experience with friends.\""));
            // The card's function opens, and a second later the picker closes.
            string opened = ada.WaitFor(screen => screen.Contains(Players.Ui + "ui_copyselectwindow(Clone)\n") && !screen.Contains(Picker), "the instance list");

            // The picker's screen also held the trials card, whose description is a second card of
            // the same name.
            Assert.Contains(Card + "/uiDown  \"Trials: tests of skill for rare rewards.\"\n", picker);
            // The instance list came up with ui_commonraidwindow, as it does when opened by its
            // function number.
            Assert.Contains(Players.Ui + "ui_commonraidwindow(Clone)\n", opened);
        }

        [Fact]
        public void SoloBossIsChallengedInItsSceneKilledAndCountedAndAKeyBuysOneAndAKeylessBuyGivesTheNotice()
        {
            PlayerRun sol = m_players.InWorld("sol");
            RoleState role = m_players.Role("sol");

            // A fresh role starts with all 3 of its 3 challenges; the screen kept here also shows
            // the boss's name and challenge button.
            string window = Players.OpenFunction(sol, 79003001, SoloBoss + "/m_uiRemainCountLabel  \"Challenges left: 3/3\"\n");
            // The add button opens the buy window; with no key in the bag its OK is refused with
            // the notice below.
            sol.Click(SoloBoss + "/m_uiAddBtn");
            sol.Click(Players.Ui + "ui_timesecretbuywindow(Clone)/m_uiOkBtn");
            sol.WaitFor(Players.Notice + "  \"You have no boss keys.\"\n");
            // The buy window is closed before the key is given, so the later buy opens it afresh.
            sol.Click(Players.Ui + "ui_timesecretbuywindow(Clone)/m_uiCloseBtn");
            // A boss key comes into the bag (the client has it once the fight's messages came); it buys a challenge below.
            m_players.Server.SessionOf("sol").GiveItem(GameSession.BossKey, 1);
            // The challenge spends one of the three, which the reopened window shows as 2/3.
            KillSoloBoss(sol, role);
            // Awaited until the count reads 2/3; the screen kept here is searched for the
            // challenge button below.
            string after = Players.OpenFunction(sol, 79003001, SoloBoss + "/m_uiRemainCountLabel  \"Challenges left: 2/3\"\n");
            // With the key now in the bag, the same add and OK buy one challenge back.
            sol.Click(SoloBoss + "/m_uiAddBtn");
            sol.Click(Players.Ui + "ui_timesecretbuywindow(Clone)/m_uiOkBtn");
            // The count is back at 3/3, which also shows the key was taken.
            sol.WaitFor(SoloBoss + "/m_uiRemainCountLabel  \"Challenges left: 3/3\"\n");

            // The window shows the boss's name from the first screen, taken before any fight.
            Assert.Contains(SoloBoss + "/m_uiBossNameLabel  \"Cave Ogre\"\n", window);
            Assert.Contains(SoloBoss + "/m_uiChallengeBtn\n", window);
            // Killed: no challenge of it again.
            Assert.DoesNotContain(SoloBoss + "/m_uiChallengeBtn\n", after);
            // The server records the killed boss by its id in the role's list of killed solo
            // bosses.
            Assert.Contains(40000101, role.SoloBossesKilled);
            // The role's whole experience is one monster's worth, so the kill was counted once.
            Assert.Equal(GameSession.MonsterExp, role.Exp);
            // The key that bought the challenge is gone from the bag.
            Assert.Equal(0, role.Count(GameSession.BossKey));
        }

        [Fact]
        public void DoubleExperienceCardFromTheSoloBossIsUsedAndNoCardGivesTheNotice()
        {
            const string Window = Players.Ui + "ui_doubleexpwindow(Clone)";
            PlayerRun dex = m_players.InWorld("dex");
            RoleState role = m_players.Role("dex");

            // A fresh role's double experience reads 0 of its 300; the window must show before its
            // use button is clicked.
            Players.OpenFunction(dex, 79003005, Window + "/m_DoubleExpValue  \"0/300\"\n");
            // Use with no card in the bag gives the notice rather than any change.
            dex.Click(Window + "/m_UseBtn");
            dex.WaitFor(Players.Notice + "  \"You have no double experience cards.\"\n");
            // The window is closed so that the function can be opened afresh once the card has
            // come.
            dex.Click(Window + "/m_CloseBtn");
            // The solo boss drops a card.
            KillSoloBoss(dex, role);
            // The reopened window must count one card before use is clicked, or the click would
            // meet an empty bag again.
            Players.OpenFunction(dex, 79003005, Window + "/m_DoubleExpItemNum  \"1\"\n");
            dex.Click(Window + "/m_UseBtn");
            // One card adds 100 to the double experience, shown as 100 of 300.
            dex.WaitFor(Window + "/m_DoubleExpValue  \"100/300\"\n");

            // The server holds the same 100 as the window.
            Assert.Equal(100, role.DoubleExp);
            // The card was taken from the bag by its use.
            Assert.Equal(0, role.Count(GameSession.DoubleExpCard));
        }

        [Fact]
        public void FieldBossIsWalkedToAndKilledAndABossAboveTheServersLevelHasNoWay()
        {
            PlayerRun fay = m_players.InWorld("fay");
            RoleState role = m_players.Role("fay");

            // The list is awaited until its first cell shows the boss at full health; the screen
            // kept here is checked for the second cell below.
            string list = Players.OpenFunction(fay, 79003002, FieldBossCell + "/m_uiBossBlood  \"HP [62bbff]100%\"\n");
            // The second cell's button selects a boss that is not open yet, whose description
            // gives the server level it needs.
            fay.Click(FieldBossCell + "#2/m_uiButton");
            // The screen taken with the locked description is checked below for the lack of a
            // go-to button.
            string locked = fay.WaitFor(FieldBoss + "/GotoBossDescription  \"Opens when the server reaches Level: 20.\"\n");
            // Selecting the first cell again puts the open boss back in the window before the
            // helper opens the function and clicks go-to.
            fay.Click(FieldBossCell + "/m_uiButton");
            KillFieldBoss(fay, role);
            // After the kill the first cell's health label reads Killed in its own colour.
            string after = Players.OpenFunction(fay, 79003002, FieldBossCell + "/m_uiBossBlood  \"[fe4366]Killed\"\n");

            Assert.Contains(FieldBossCell + "/m_uiBossName  \"Grey Bear\"\n", list);
            // The list's second cell, above the server's level, shows Not open yet in place of a
            // health label.
            Assert.Contains(FieldBossCell + "/m_uiBossBlood  \"Not open yet\"\n", list);
            Assert.DoesNotContain(FieldBoss + "/m_uiGoToButton\n", locked);
            // The reopened window names the boss it killed.
            Assert.Contains(FieldBoss + "/m_uiBossName  \"Grey Bear\"\n", after);
            // As with the solo boss, the role's experience is exactly one kill's worth.
            Assert.Equal(GameSession.MonsterExp, role.Exp);
        }

        [Fact]
        public void SnowFromTheFieldBossIsHandedInToTheSnowmanAndNoSnowGivesTheNotice()
        {
            const string Window = Players.Ui + "ui_snowmanwindow(Clone)";
            PlayerRun sno = m_players.InWorld("sno");
            RoleState role = m_players.Role("sno");

            // A fresh role's snowman is at 0%; the screen kept here also names the first stage and
            // the first kind of snow.
            string empty = Players.OpenFunction(sno, 79003011, Window + "/m_uiCurProgressLabel  \"Snow: 0%\"\n");
            // Handing in the first kind with none in the bag gives the notice.
            sno.Click(Window + "/Snow1/m_UiOkBtn");
            sno.WaitFor(Players.Notice + "  \"You have no snow of this kind.\"\n");
            // The field boss drops a snowflake.
            KillFieldBoss(sno, role);
            // The window is reopened after the kill and awaited until the first snow's OK button
            // shows.
            Players.OpenFunction(sno, 79003011, Window + "/Snow1/m_UiOkBtn\n");
            sno.Click(Window + "/Snow1/m_UiOkBtn");
            // The count window hands in one snowflake: its 5 snow of the first stage's 10.
            sno.Click(Players.Ui + "ui_snowmangetwindow(Clone)/m_uiOBtn");
            // The client's progress shows 5 of 10 as 50%.
            sno.WaitFor(Window + "/m_uiCurProgressLabel  \"Snow: 50%\"\n");

            // The stage label counts stages done out of 3, none yet.
            Assert.Contains(Window + "/m_uiCurStageLabel  \"Stage: 0/3\"\n", empty);
            Assert.Contains(Window + "/Snow1/m_UiItemPanel/m_LabelName  \"Snowflake\"\n", empty);
            // The server's snow count is the 5 that one item gives.
            Assert.Equal(5, role.SnowManSnow);
            // No item of that id is left in the bag: the one from the boss was handed in.
            Assert.Equal(0, role.Count(50800160));
        }

        [Fact]
        public void WorldBossIsFoughtInItsMapForItsRewardAndRankAndABoostWithoutItsItemOpensTheItemAndWithItRaisesTheHits()
        {
            PlayerRun wob = m_players.InWorld("wob");
            RoleState role = m_players.Role("wob");

            // The first fight runs to the end through the helper; its settlement screen is kept
            // for the damage rank assert.
            string settled = KillWorldBoss(wob, role);
            // The world boss window, reopened, lists the role's damage of 50 in its rank list.
            string ranks = Players.OpenFunction(wob, 79003003, WorldBoss + "/m_uiPlayerRank/m_uiDamageListControl/worldbossmain_listmodel(Clone)/m_uiRankDamage  \"50\"\n");
            // A second fight: a boost without its war drum opens the drum's tips, and the fight is quit.
            wob.Click(WorldBoss + "/m_uiBtnChallenge");
            // The fight window is awaited until its boost button shows; this screen is checked for
            // the boss's sprite at the end.
            string fight = wob.WaitFor(WorldBossFight + "/m_uiBtnWorldBossInspire\n");
            wob.Click(WorldBossFight + "/m_uiBtnWorldBossInspire");
            wob.WaitFor(Players.Ui + "ui_commonitemtipswindow(Clone)/m_aUiItemHeadInfo/m_uiLabelName  \"[c][24ff71]War drum[-][/c]\"\n");
            // With the drum a boost raises the role's hits: the first takes 33 of the boss's 50 hit points (30 without it).
            m_players.Server.SessionOf("wob").Give(50800150, 1);
            // The open tips window updates its count to 1 when the item arrives, so the boost
            // below is sent only once the client knows of it.
            wob.WaitFor(Players.Ui + "ui_commonitemtipswindow(Clone)/m_aUiItemHeadInfo/m_uiLabelNomalItemCount  \"1\"\n");
            wob.Click(WorldBossFight + "/m_uiBtnWorldBossInspire");
            // The boost label reads +10%; with it the first hit below is 33 and not 30.
            wob.WaitFor(WorldBossFight + "/m_uiInspireUpDetails  \"Boost: +10%\"\n");
            wob.Click(Main + "/ChangeAim");
            // Casts until the server reports any damage, then waits for the label. A first hit of
            // 33 leaves 17 of 50 hit points, which is 34%; an unboosted 30 would leave 20, which
            // is 40%.
            wob.WaitFor(screen =>
            {
                // Hit means below full health on the server. Once it is true no more casts are
                // typed, so the label shows the first hit alone.
                bool hit = role.MonsterHp(GameSession.WorldBossSprite, GameSession.MonsterMaxHp) < GameSession.MonsterMaxHp;
                if (!hit)
                {
                    wob.Type("click " + Cast + "\nframes 30\n");
                }
                // The && binds inside the return: the wait ends only when both the hit and the 34%
                // label are seen.
                return hit && screen.Contains(WorldBossFight + "/m_uiBossHpPercentage  \"34%\"\n");
            }, "the boosted hit");
            // The fight is left through the instance's quit button and its confirm, not by killing
            // the boss.
            wob.Click(Players.Ui + "ui_copypictureinbreakwindow(Clone)/m_aInstanceQuitBtn");
            wob.Click(Players.Ui + "ui_commontooltipwindow(Clone)/m_objRightBtn");
            // The server must also have cleared the role's boss fight, so the quit left no fight
            // behind.
            wob.WaitFor(screen => screen.Contains("\nMapConfig1001\n") && role.MapId == 1001 && role.BossFight == null, "back in the world");

            // The second fight's screen held the world boss's sprite, so the quit fight was in the
            // boss's map.
            Assert.Contains("\nsprite" + GameSession.WorldBossSprite + "\n", fight);
            // The settlement's damage rank list shows the role's 50.
            Assert.Contains(Settlement + "/m_uiPlayerDamageRank/m_uiDamageListControl/worldbosssettlement_listmodel(Clone)/m_uiRankDamage  \"50\"\n", settled);
            Assert.Contains(WorldBoss + "/m_uiBossName  \"Ancient Dragon\"\n", ranks);
            // The hurt is the first fight's full 50 hit points: the quit fight's boosted hit does
            // not raise it.
            Assert.Equal(GameSession.MonsterMaxHp, role.WorldBossHurt);
            // One boost was counted, the one taken with the item.
            Assert.Equal(1, role.WorldBossBoosts);
            // The first kill gave one treasure clue.
            Assert.Equal(1, role.Count(GameSession.TreasureClue));
        }

        [Fact]
        public void TreasureMapPieceFromTheWorldBossesClueIsPutOnTheMapAndNoClueGivesTheNotice()
        {
            const string Map = Players.Ui + "ui_treasuremap_mainwindow(Clone)";
            PlayerRun tre = m_players.InWorld("tre");
            RoleState role = m_players.Role("tre");

            // The map is awaited until its first piece's name shows.
            Players.OpenFunction(tre, 79000227, Map + "/m_arrDebris0/m_uiDebrisName  \"Map piece: the hills\"\n");
            // The time left is counted down each second.
            string map = tre.WaitFor(Map + "/m_uiTimeL  \"Ends in 167:");
            // Using a clue with none in the bag gives the notice.
            tre.Click(Map + "/m_uiBtnUseClew");
            tre.WaitFor(Players.Notice + "  \"You have no treasure clue.\"\n");
            // The map is closed, so the helper can open the world boss window on its own.
            tre.Click(Map + "/m_uiBtnClose");
            // The world boss gives a clue, which gives the first piece.
            KillWorldBoss(tre, role);
            // The reopened map counts one clue before it is used.
            Players.OpenFunction(tre, 79000227, Map + "/m_uiClewCountL  \"Held: 1\"\n");
            tre.Click(Map + "/m_uiBtnUseClew");
            // Using the clue puts one of the first piece into the bag, shown as held 1.
            tre.WaitFor(Map + "/m_arrDebris0/m_uiDebrisNum  \"Held: 1\"\n");
            // The recover button puts the held piece on the map; the tooltip's left button
            // confirms it.
            tre.Click(Map + "/m_arrDebris0/m_uiBtnRecover");
            tre.Click(Players.Ui + "ui_commontooltipwindow(Clone)/m_objLeftBtn");
            // The server must record the piece on the map before the asserts.
            tre.WaitFor(screen => role.TreasureMapPieces.Count == 1, "the piece on the map");

            // The map's first screen, taken before the clue, showed none of the first piece held.
            Assert.Contains(Map + "/m_arrDebris0/m_uiDebrisNum  \"Held: 0\"\n", map);
            // The piece on the map is the item id of the first piece.
            Assert.Equal(50800171, role.TreasureMapPieces[0]);
            // Putting the piece on the map took it from the bag.
            Assert.Equal(0, role.Count(50800171));
            // The clue was spent on the piece.
            Assert.Equal(0, role.Count(GameSession.TreasureClue));
        }

        [Fact]
        public void TreasureMapWholeGivesItsRewardAndStartsAgainAndAPieceMissingGivesTheNotice()
        {
            const string Map = Players.Ui + "ui_treasuremap_mainwindow(Clone)";
            PlayerRun tmr = m_players.InWorld("tmr");
            RoleState role = m_players.Role("tmr");
            // The pouch count is read before any step, so the assert below compares with the
            // role's own start and not a fixed number.
            int pouches = role.Count(RoleState.SilverPouch);
            // The three pieces, one of each id, are put in the bag through the server's session
            // before the map opens.
            foreach (int piece in new[] { 50800171, 50800172, 50800173 })
            {
                m_players.Server.SessionOf("tmr").GiveItem(piece, 1);
            }

            // Awaited until the map's first reward line names the silver pouch.
            Players.OpenFunction(tmr, 79000227, Map + "/m_allTheRewardInfo0/m_LabelName  \"Silver pouch\"\n");
            // Puts the first two pieces on the map. The lambda reads i only within this
            // iteration's wait, which ends before i moves on.
            for (int i = 0; i < 2; i++)
            {
                tmr.Click(Map + "/m_arrDebris" + i + "/m_uiBtnRecover");
                tmr.Click(Players.Ui + "ui_commontooltipwindow(Clone)/m_objLeftBtn");
                // With i at 0 the wait is for one piece on the server's map, with i at 1 for two.
                tmr.WaitFor(screen => role.TreasureMapPieces.Count == i + 1, "the piece on the map");
            }
            // With two of the three pieces on the map the reward is refused.
            tmr.Click(Map + "/m_uiBtnGetBtn");
            tmr.WaitFor(Players.Notice + "  \"Put every piece on the map first.\"\n");
            // The third piece goes on the same way, from the third slot.
            tmr.Click(Map + "/m_arrDebris2/m_uiBtnRecover");
            tmr.Click(Players.Ui + "ui_commontooltipwindow(Clone)/m_objLeftBtn");
            // The map whole shows without its grid of pieces.
            tmr.WaitFor(screen => role.TreasureMapPieces.Count == 3 && !screen.Contains(Map + "/m_uiTreasureMapMesh\n"), "the map whole");
            // With every piece on, the reward is taken.
            tmr.Click(Map + "/m_uiBtnGetBtn");
            // The map counts one finished map.
            tmr.WaitFor(Map + "/m_uiFinishCount  \"Maps finished: 1\"\n");

            // The pieces are cleared from the server's map once it is finished, so the map starts
            // again.
            Assert.Empty(role.TreasureMapPieces);
            // The reward is one silver pouch more than the role held at the start.
            Assert.Equal(pouches + 1, role.Count(RoleState.SilverPouch));
        }

        /// <summary>The treasure's close steps back from its check to the list, and closes the window from there.</summary>
        static void CloseNationalTreasure(PlayerRun player)
        {
            // The treasure windows sit on the high camera's root, not under Players.Ui.
            const string Details = "UI Root 2dUI High/2dUI High Camera/ui_nationaltreasure_detailswindow(Clone)";
            // Each poll that still finds the details window clicks its close and runs 30 frames.
            // From the check panel this takes two rounds, one back to the list and one to close;
            // the wait ends on the first poll with the window gone.
            player.WaitFor(screen =>
            {
                bool open = screen.Contains(Details + "\n");
                if (open)
                {
                    player.Type("click " + Details + "/m_objClose\nframes 30\n");
                }
                return !open;
            }, "the treasures closed");
        }

        [Fact]
        public void NationalTreasureIsUnlockedWithTheFieldBossesShardAndNoShardGivesTheNotice()
        {
            // The high camera's root, under which every treasure window and its notices show.
            const string High = "UI Root 2dUI High/2dUI High Camera/";
            const string Details = High + "ui_nationaltreasure_detailswindow(Clone)";
            const string Unlock = High + "ui_nationaltreasure_unlockwindow(Clone)";
            // The first treasure model on the list's curve. The bare path names the seal; the
            // list's other names, such as the bell, are searched in the screen text.
            const string Seal = Details + "/m_iListPanel/m_curveListPanel/m_BezierPointParent/nationaltreasuremainwindow_treasuremodel(Clone)";
            PlayerRun nat = m_players.InWorld("nat");
            RoleState role = m_players.Role("nat");

            // The list's screen, kept here, is checked below for the bell and for the lack of the
            // check panel's parts.
            string list = Players.OpenFunction(nat, 79003013, Seal + "/m_labelName  \"Jade Seal\"\n");
            nat.Click(Seal + "/m_rootClick");
            nat.Click(Details + "/m_iListPanel/m_objCheck");
            // The check panel is awaited until its unlock button shows; its screen gives the
            // treasure's name for the assert.
            string check = nat.WaitFor(Details + "/m_iCheckPanel/m_objInfo/m_objUnLock\n");
            nat.Click(Details + "/m_iCheckPanel/m_objInfo/m_objUnLock");
            // With no shard the unlock window shows 0 of the 1 needed, and its unlock is refused
            // below.
            string unlock = nat.WaitFor(Unlock + "/m_lblConsume  \"Jade shard 0/1\"\n");
            nat.Click(Unlock + "/m_objUnlockBtn");
            // The notice of the high root's common notice window, whose path differs from
            // Players.Notice.
            nat.WaitFor(High + "ui_commonnoticewindow(Clone)/m_trsFAreaParent/commonnoticewindow_barea_itemtips(Clone)/m_ulableTxt  \"Not enough materials.\"\n");
            // The unlock window is closed first; the helper then steps the details back and closes
            // them.
            nat.Click(Unlock + "/m_objCloseBtn");
            CloseNationalTreasure(nat);
            // The field boss drops a jade shard, which unlocks the seal.
            KillFieldBoss(nat, role);
            // The list is reopened and awaited until the seal's click target shows.
            Players.OpenFunction(nat, 79003013, Seal + "/m_rootClick\n");
            nat.Click(Seal + "/m_rootClick");
            nat.Click(Details + "/m_iListPanel/m_objCheck");
            nat.Click(Details + "/m_iCheckPanel/m_objInfo/m_objUnLock");
            // The shard from the boss now shows as 1 of 1.
            nat.WaitFor(Unlock + "/m_lblConsume  \"Jade shard 1/1\"\n");
            nat.Click(Unlock + "/m_objUnlockBtn");
            // The unlock window has closed and the server holds one treasure; the screen kept here
            // must have no unlock button.
            string unlocked = nat.WaitFor(screen => !screen.Contains(Unlock + "\n") && role.NationalTreasures.Count == 1, "the seal unlocked");
            // The details are closed so that nothing of the treasures is left open after the test.
            CloseNationalTreasure(nat);

            // The list's first screen also shows the bell as another treasure.
            Assert.Contains(Seal + "/m_labelName  \"Bronze Bell\"\n", list);
            // The list shows no hidden stage's part: the check's information and the chart are inside their roots.
            Assert.DoesNotContain("/m_lblTreasureName", list);
            Assert.DoesNotContain("/m_arrChartHoleTran0", list);
            // The check panel names the seal picked from the list.
            Assert.Contains(Details + "/m_iCheckPanel/m_objInfo/m_lblTreasureName  \"Jade Seal\"\n", check);
            // The unlock window names the same seal.
            Assert.Contains(Unlock + "/m_lblName  \"Jade Seal\"\n", unlock);
            // Once unlocked, the check panel drops its unlock button.
            Assert.DoesNotContain(Details + "/m_iCheckPanel/m_objInfo/m_objUnLock\n", unlocked);
            // The server's first treasure has id 1, the seal.
            Assert.Equal(1, role.NationalTreasures[0].id);
            // The unlock spent the shard.
            Assert.Equal(0, role.Count(50800175));
        }

        [Fact]
        public void NationalTreasureIsTrainedInlaidAndChartedAndALevelUpWithoutAShardGivesTheNotice()
        {
            const string High = "UI Root 2dUI High/2dUI High Camera/";
            const string Details = High + "ui_nationaltreasure_detailswindow(Clone)";
            const string Inlay = High + "ui_nationaltreasure_inlaywindow(Clone)";
            const string HoleInfo = High + "ui_nationaltreasure_holeinfowindow(Clone)";
            PlayerRun nar = m_players.InWorld("nar");
            RoleState role = m_players.Role("nar");
            GameSession session = m_players.Server.SessionOf("nar");
            // The seal's unlock, level, grade, chart hole and chart level take a jade shard each; a metal gem to inlay.
            session.GiveItem(50800175, 1);

            // UnlockSeal spends the only shard in the bag, so the level up below has none.
            message.Treasure seal = UnlockSeal(nar, role);
            nar.Click(Details + "/m_iCheckPanel/m_objBtnTrain");
            // The train panel's level up with no shard is refused.
            nar.Click(Details + "/m_iTrainPanel/m_objLevelUp");
            // The notice is looked for under the high root by swapping Players.Ui for it in
            // Players.Notice.
            nar.WaitFor(Players.Notice.Replace(Players.Ui, High) + "  \"Not enough materials.\"\n");
            // The refused level up left the level at 0.
            Assert.Equal(0, seal.level);
            // Four shards for the level, grade, hole and chart level, and one gem to inlay.
            session.GiveItem(50800175, 4);
            session.GiveItem(50800176, 1);
            // ClickWhile clicks the level up while the server's level is 0. The lambda reads
            // seal.level afresh on every poll, so the wait ends on the first poll after it becomes
            // 1.
            nar.WaitFor(screen => ClickWhile(nar, screen, Details + "/m_iTrainPanel/m_objLevelUp", seal.level == 0), "level 1");
            // The grade rises in the same way once the level is up.
            nar.WaitFor(screen => ClickWhile(nar, screen, Details + "/m_iTrainPanel/m_objGradeUp", seal.grade == 0), "grade 1");
            nar.Click(Details + "/m_iCheckPanel/m_objBtnInlay");
            nar.Click(Details + "/m_iInlayPanel/m_arrFiveElementStone0");
            // The first gem row's inlay button puts the gem into the first slot.
            nar.Click(Inlay + "/m_uiFiveElementGemTable/nationaltreasureinlaywindow_leftmodel(Clone)/m_InlayBtn");
            // The text has no closing quote, so any inlaid jewel name matches; the screen kept
            // here is checked for the gem's name.
            string inlaid = nar.WaitFor(Inlay + "/m_iInlayedJewel/m_lblJewelName");
            // Back from the inlay window to the check panel, where the chart button is.
            nar.Click(Inlay + "/m_objBackBtn");
            nar.Click(Details + "/m_iCheckPanel/m_objBtnChart");
            nar.Click(Details + "/m_iChartPanel/m_objChartRoot/m_arrChartHoleTran0/nationaltreasuredetailwindow_chartholemodel(Clone)/m_objHoleBox");
            // The hole's unlock is confirmed through the common item tooltip's right button.
            nar.Click(HoleInfo + "/m_objUnlockBtn");
            nar.Click(High + "ui_commontooltipitemwindow(Clone)/RightBtnClick");
            // The hole counts as unlocked on the server, and the client offers its upgrade.
            nar.WaitFor(screen => seal.chartInfo.holes[0].unlocked && screen.Contains(HoleInfo + "/m_objHoleUpgradeBtn\n"), "the hole unlocked");
            // The hole window is closed so that the chart root's toggle and upgrade can be
            // reached.
            nar.Click(HoleInfo + "/m_objClose");
            nar.Click(Details + "/m_iChartPanel/m_objChartRoot/m_iUpgradeToggle");
            nar.Click(Details + "/m_iChartPanel/m_objChartRoot/m_objUpgradeBtn");
            // The chart rises to level 1 with the last shard.
            nar.WaitFor(Details + "/m_iChartPanel/m_objChartRoot/m_lblCurrentLevel  \"Chart level 1\"\n");

            Assert.Contains("Metal gem", inlaid);
            // The first group's first stone is the gem that was inlaid.
            Assert.Equal(50800176, seal.elementStoneGroups[0].stone[0].itemId);
            // All five shards are spent: one for the unlock, then one each for the level, grade,
            // hole and chart level.
            Assert.Equal(0, role.Count(50800175));
        }

        /// <summary>Opens the treasures on the seal and unlocks it with a jade shard of the bag; its check panel shows.</summary>
        static message.Treasure UnlockSeal(PlayerRun player, RoleState role)
        {
            // Needs one shard in the bag and no treasure yet on the role, since the wait below
            // expects exactly one.
            const string Details = "UI Root 2dUI High/2dUI High Camera/ui_nationaltreasure_detailswindow(Clone)";
            const string Seal = Details + "/m_iListPanel/m_curveListPanel/m_BezierPointParent/nationaltreasuremainwindow_treasuremodel(Clone)";
            Players.OpenFunction(player, 79003013, Seal + "/m_rootClick\n");
            player.Click(Seal + "/m_rootClick");
            player.Click(Details + "/m_iListPanel/m_objCheck");
            player.Click(Details + "/m_iCheckPanel/m_objInfo/m_objUnLock");
            // The unlock window's button is clicked by its full path on the high root.
            player.Click("UI Root 2dUI High/2dUI High Camera/ui_nationaltreasure_unlockwindow(Clone)/m_objUnlockBtn");
            // Both the server's treasure and the check panel's train button must show before the
            // caller clicks into the panel.
            player.WaitFor(screen => role.NationalTreasures.Count == 1 && screen.Contains(Details + "/m_iCheckPanel/m_objBtnTrain\n"), "the seal unlocked");
            // The caller keeps this treasure and reads its fields in later waits and asserts.
            return role.NationalTreasures[0];
        }

        [Fact]
        public void NationalTreasureGemsAreCombinedTheSealIsUsedAndItsHoleFedOnceItsChartAllows()
        {
            const string High = "UI Root 2dUI High/2dUI High Camera/";
            const string Details = High + "ui_nationaltreasure_detailswindow(Clone)";
            const string Combine = High + "ui_nationaltreasure_combinewindow(Clone)";
            const string HoleInfo = High + "ui_nationaltreasure_holeinfowindow(Clone)";
            const string HoleUp = High + "ui_nationaltreasure_holelvupwindow(Clone)";
            const string Hole = Details + "/m_iChartPanel/m_objChartRoot/m_arrChartHoleTran0/nationaltreasuredetailwindow_chartholemodel(Clone)/m_objHoleBox";
            PlayerRun nau = m_players.InWorld("nau");
            RoleState role = m_players.Role("nau");
            GameSession session = m_players.Server.SessionOf("nau");
            // Jade shards for the seal's unlock, level, grade, hole and chart level; two metal gems; two chart souls (bag 3).
            session.GiveItem(50800175, 5);
            // The two gems are combined into one finer gem below.
            session.GiveItem(50800176, 2);
            session.GiveItem(50800178, 2);

            message.Treasure seal = UnlockSeal(nau, role);
            // The use button of the check panel sets the seal as used.
            nau.Click(Details + "/m_iCheckPanel/m_objUseTreasure");
            // The use button goes away once the seal is used; the server's flag is awaited with
            // it.
            nau.WaitFor(screen => seal.used && !screen.Contains(Details + "/m_iCheckPanel/m_objUseTreasure\n"), "the seal used");
            nau.Click(Details + "/m_iCheckPanel/m_objBtnTrain");
            // Level and grade rise as in the training test, ahead of the inlay panel's combine.
            nau.WaitFor(screen => ClickWhile(nau, screen, Details + "/m_iTrainPanel/m_objLevelUp", seal.level == 0), "level 1");
            nau.WaitFor(screen => ClickWhile(nau, screen, Details + "/m_iTrainPanel/m_objGradeUp", seal.grade == 0), "grade 1");
            nau.Click(Details + "/m_iCheckPanel/m_objBtnInlay");
            nau.Click(Details + "/m_iInlayPanel/m_objCombine");
            // The combine window shows the finer gem it makes; the screen kept here is checked for
            // the plain gem's absence.
            string gems = nau.WaitFor(Combine + "/m_labelNeedCombineName  \"[c][62bbff]Fine metal gem[-][/c]\"\n");
            nau.Click(Combine + "/m_objCombineBtn");
            // The reward popup shows the one gem made before it is closed.
            nau.WaitFor(High + "ui_rewarded_popupwindow(Clone)/panel_less_5_table/rewardedpopup_iconmodel(Clone)/theNum  \"1\"\n");
            nau.Click(High + "ui_rewarded_popupwindow(Clone)/m_objClickClose");
            // The combine window is closed before the inlay panel's back button.
            nau.Click(Combine + "/m_objCloseButton");
            nau.Click(Details + "/m_iInlayPanel/m_objBtnBack");
            // The inlay's way back is to the check panel, whose arrows to the other treasures show again.
            nau.WaitFor(Details + "/m_iCheckPanel/m_objBtnNextTreasure\n");
            nau.Click(Details + "/m_iCheckPanel/m_objBtnChart");
            // The first chart hole is opened from the chart panel.
            nau.Click(Hole);
            nau.Click(HoleInfo + "/m_objUnlockBtn");
            // The hole's unlock is confirmed with the tooltip's right button.
            nau.Click(High + "ui_commontooltipitemwindow(Clone)/RightBtnClick");
            // At chart level 0 the hole may not rise: the code's notice, and nothing is sent.
            nau.ClickUntil(HoleInfo + "/m_objHoleUpgradeBtn", HoleUp + "/m_lblHoleLevel  \"0/0\"\n");
            // The first item of the level up list is picked to be fed to the hole.
            nau.Click(HoleUp + "/m_iRENLABEXListControl/nationaltreasureholelvupwindow_itemmodel(Clone)/OnClickItem");
            nau.Click(HoleUp + "/m_objSwallow");
            // The feed is refused with the notice: at chart level 0 the hole's cap is 0, as the
            // 0/0 showed.
            nau.WaitFor(Players.Notice.Replace(Players.Ui, High) + "  \"The hole is at the level its chart allows: raise the chart first.\"\n");
            nau.Click(HoleUp + "/m_objClose");
            nau.Click(HoleInfo + "/m_objClose");
            // The chart is raised to level 1, which lifts the hole's cap to 1.
            nau.Click(Details + "/m_iChartPanel/m_objChartRoot/m_iUpgradeToggle");
            nau.Click(Details + "/m_iChartPanel/m_objChartRoot/m_objUpgradeBtn");
            nau.WaitFor(Details + "/m_iChartPanel/m_objChartRoot/m_lblCurrentLevel  \"Chart level 1\"\n");
            nau.Click(Hole);
            // Now the hole label reads 0 of 1, so the feed can go through.
            nau.ClickUntil(HoleInfo + "/m_objHoleUpgradeBtn", HoleUp + "/m_lblHoleLevel  \"0/1\"\n");
            nau.Click(HoleUp + "/m_iRENLABEXListControl/nationaltreasureholelvupwindow_itemmodel(Clone)/OnClickItem");
            nau.Click(HoleUp + "/m_objSwallow");
            // After the feed the hole is at 1, and the '-' shows no next level.
            nau.WaitFor(HoleUp + "/m_lblHoleLevel  \"1/-\"\n");

            // The plain metal gem is combined of nothing, so the list holds the fine one alone.
            Assert.DoesNotContain("_itemmodel(Clone)/m_JewelName  \"[c][24ff71]Metal gem[-][/c]\"\n", gems);
            // One finer gem is in the bag.
            Assert.Equal(1, role.Count(50800177));
            // Both plain gems were used by the combine.
            Assert.Equal(0, role.Count(50800176));
            // The two items of this id are gone from the bag.
            Assert.Equal(0, role.Count(50800178));
            // The server's first hole is at level 1, from the one feed that went through.
            Assert.Equal(1, seal.chartInfo.holes[0].level);
        }

        /// <summary>Clicks the object while the screen shows it and the state still asks for it; whether it still does.</summary>
        static bool ClickWhile(PlayerRun player, string screen, string path, bool asked)
        {
            // The click needs both: the state still asking for it and the object on screen, so
            // that no click goes to a panel that has not opened yet.
            if (asked && screen.Contains(path + "\n"))
            {
                player.Click(path);
            }
            // False keeps WaitFor polling while the state asks. For example, with asked true and
            // the button shown, one click is sent and false is returned; once the server's value
            // changes, asked is false and true is returned with no click.
            return !asked;
        }

        [Fact]
        public void InvasionPlunderMatchesUntilCancelledAndLurkGivesTheNotice()
        {
            const string Window = Players.Ui + "ui_selectmodelwindow(Clone)";
            const string Matching = Players.Ui + "ui_matchingcancelbutton(Clone)";
            PlayerRun inv = m_players.InWorld("inv");
            RoleState role = m_players.Role("inv");

            // The select window is awaited until its m_Buttonqianfu button shows.
            Players.OpenFunction(inv, 79003014, Window + "/m_Buttonqianfu\n");
            // m_Buttonqianfu gives the not-open notice and starts no matching, as the next assert
            // checks on the server.
            inv.Click(Window + "/m_Buttonqianfu");
            inv.WaitFor(Players.Notice + "  \"This feature is not open yet.\"\n");
            Assert.False(role.InvadeMatching);
            // The window is opened afresh and awaited until m_Buttonluedo shows.
            Players.OpenFunction(inv, 79003014, Window + "/m_Buttonluedo\n");
            inv.Click(Window + "/m_Buttonluedo");
            // The matching button's label reads Matching an invasion; the screen kept here must no
            // longer hold the select window.
            string matching = inv.WaitFor(Matching + "/m_aMatchingTargetLabel  \"Matching an invasion\"\n");
            // The server marks the role as matching once the label shows.
            Assert.True(role.InvadeMatching);
            inv.Click(Matching + "/m_aCancelMatchingBtn");
            // Cancelling asks first, through the common tooltip.
            inv.WaitFor(Players.Ui + "ui_commontooltipwindow(Clone)/m_UILabelMsgContent  \"Stop matching for an invasion?\"\n");
            inv.Click(Players.Ui + "ui_commontooltipwindow(Clone)/m_objRightBtn");
            // Both the client's matching button and the server's flag must be gone.
            inv.WaitFor(screen => !screen.Contains(Matching + "\n") && !role.InvadeMatching, "the matching cancelled");

            // The select window closed when matching began.
            Assert.DoesNotContain(Window + "\n", matching);
        }

        [Fact]
        public void DragonTeamIsFormedUnderItsNameAndAnEmptyNameGivesTheNotice()
        {
            const string Platform = Players.Ui + "ui_goldteam_mainwindow(Clone)";
            const string Create = Players.Ui + "ui_goldteam_creatwindow(Clone)";
            PlayerRun dra = m_players.InWorld("dra");
            RoleState role = m_players.Role("dra");

            // The platform is awaited until its create button shows.
            Players.OpenFunction(dra, 79003015, Platform + "/m_CreateBtn\n");
            dra.Click(Platform + "/m_CreateBtn");
            dra.Click(Create + "/m_RegisterBtn");
            // Registering with an empty name gives the notice and forms no team.
            dra.WaitFor(Players.Notice + "  \"Enter a name for the team.\"\n");
            Assert.Null(role.DragonTeam);
            // The type command writes the name into the create window's input.
            dra.Type("type " + Create + "/m_NameInput Dragons\n");
            dra.Click(Create + "/m_RegisterBtn");
            // The server's team must exist under the typed name before the windows are closed.
            dra.WaitFor(screen => role.DragonTeam != null && role.DragonTeam.Name == "Dragons", "the team formed");
            dra.Click(Create + "/m_CloseBtn");
            dra.Click(Platform + "/m_CloseBtn");
            // The platform must have closed before the function is opened again.
            dra.WaitFor(screen => !screen.Contains(Platform + "\n"), "the platform closed");
            // A role whose team is in preparation opens its team's window, not the platform.
            string prepared = Players.OpenFunction(dra, 79003015, Create + "/m_ResponseNum  \"0/2\"\n");
            dra.Click(Create + "/m_CloseBtn");
            // Another role's platform: its union's list holds none (it has no union); a search by name finds the team.
            PlayerRun dro = m_players.InWorld("dro");
            Players.OpenFunction(dro, 79003015, Platform + "/m_uiNoHasListParam\n");
            // A part of the name, 'Drag', is typed; the find below lists the team called Dragons.
            dro.Type("type " + Platform + "/m_uiFindText Drag\n");
            dro.Click(Platform + "/m_btnFindButton");
            // The found row is awaited until it shows the team's name; its screen is checked for
            // the leader's name.
            string found = dro.WaitFor(Platform + "/m_aListControl/goldteammain_listmodel(Clone)/m_TeamName  \"Dragons\"\n");
            // The platform is closed, leaving the second role with no window open.
            dro.Click(Platform + "/m_CloseBtn");

            // Reopening the function showed the create window only; the platform was not among it.
            Assert.DoesNotContain(Platform + "\n", prepared);
            // The found row shows the leader's role name.
            Assert.Contains("/goldteammain_listmodel(Clone)/m_LeaderNameLabel  \"" + role.Info.roleName + "\"\n", found);
            // No manifesto typed: the code gives one of its own.
            Assert.Contains(role.DragonTeam.Content, new[] { "Join us!", "All welcome!", "Hunt dragons!", "Fight as one.", "Be brave." });
        }

        [Fact]
        public void DragonTeamPlatformsSearchShowsItsClearButtonWhichLeavesTheSearch()
        {
            const string Platform = Players.Ui + "ui_goldteam_mainwindow(Clone)";
            PlayerRun drc = m_players.InWorld("drc");
            // The platform's first screen, kept here, must have no clear button before any search.
            string opened = Players.OpenFunction(drc, 79003015, Platform + "/m_uiNoHasListParam\n");
            // A name that matches no team is searched for; the clear button shows all the same.
            drc.Type("type " + Platform + "/m_uiFindText Nobody\n");
            drc.Click(Platform + "/m_btnFindButton");
            drc.WaitFor(Platform + "/m_btnClearFindButton\n");
            drc.Click(Platform + "/m_btnClearFindButton");
            // After the clear the search is left and its button is gone.
            drc.WaitFor(screen => !screen.Contains(Platform + "/m_btnClearFindButton\n"), "the search left");
            drc.Click(Platform + "/m_CloseBtn");

            Assert.DoesNotContain(Platform + "/m_btnClearFindButton\n", opened);
        }

        /// <summary>
        /// A dragon team formed by the leader under its name, two roles that found it respond, the first urges the leader
        /// (759 -> 761: the leader's closed window opens again; 760: the urger's cool down counts), the leader starts it and
        /// its join part opens its window (744); the players of the leader and the two.
        /// </summary>
        PlayerRun[] StartedDragonTeam(string leader, string name, string first, string second)
        {
            // Three roles come into the world, and their runs are handed back in the order leader,
            // first, second.
            const string Platform = Players.Ui + "ui_goldteam_mainwindow(Clone)";
            const string Create = Players.Ui + "ui_goldteam_creatwindow(Clone)";
            var runs = new[] { m_players.InWorld(leader), m_players.InWorld(first), m_players.InWorld(second) };
            // The leader forms the team under the given name, with no wait for the server; each
            // member's find below tries again until the team is listed.
            Players.OpenFunction(runs[0], 79003015, Platform + "/m_CreateBtn\n");
            runs[0].Click(Platform + "/m_CreateBtn");
            runs[0].Type("type " + Create + "/m_NameInput " + name + "\n");
            runs[0].Click(Create + "/m_RegisterBtn");
            // Both members find the team and respond in turn, each from its own platform.
            foreach (PlayerRun member in new[] { runs[1], runs[2] })
            {
                Players.OpenFunction(member, 79003015, Platform + "/m_uiNoHasListParam\n");
                member.Type("type " + Platform + "/m_uiFindText " + name + "\n");
                // Found again until the list holds it: the leader's registration may come to the server after the find.
                member.ClickUntil(Platform + "/m_btnFindButton", Platform + "/m_aListControl/goldteammain_listmodel(Clone)/m_ResponseBtn\n");
                // Responding closes the member's platform, which is awaited before the next member
                // starts.
                member.Click(Platform + "/m_aListControl/goldteammain_listmodel(Clone)/m_ResponseBtn");
                member.WaitFor(screen => !screen.Contains(Platform + "\n"), "the platform closed");
            }
            // The leader's window shows both responses, 2 of 2.
            runs[0].WaitFor(Create + "/m_ResponseNum  \"2/2\"\n");
            runs[0].Click(Create + "/m_CloseBtn");
            // The window must be closed, so that it is seen to open again when the first member
            // urges.
            runs[0].WaitFor(screen => !screen.Contains(Create + "\n"), "the window closed");
            // The first member reopens the function onto its team's window and waits for the urge
            // button.
            Players.OpenFunction(runs[1], 79003015, Create + "/m_UrgeLeaderCreateBtn\n");
            runs[1].Click(Create + "/m_UrgeLeaderCreateBtn");
            // The text has no closing quote, so any time left on the urge's cool down matches.
            runs[1].WaitFor(Create + "/m_UrgeCDLabel  \"Urge again in ");
            runs[1].Click(Create + "/m_CloseBtn");
            // The leader starts the team and clicks its join part. Nothing is awaited after it, so
            // each caller waits on the window it needs.
            runs[0].Click(Create + "/m_ConfirmCreateBtn");
            runs[0].Click(Create + "/m_JoinDragonTeamObj/m_JoinDragonTeamBtn");
            return runs;
        }

        [Fact]
        public void DragonTeamsOneKeyInviteMakesItsLeadersTeamAndAMemberThatLeavesAppliesToIt()
        {
            // The started team's window; the leader's members tab holds the one-key invite.
            const string Window = Players.Ui + "ui_dragongroup_mainwindow(Clone)";
            // A row of the team platform's list of nearby teams, one per team.
            const string Nearby = Players.Ui + "ui_teamplatform_mainwindow(Clone)/m_aTeamTable/teamplatformmain_teamlistmodel(Clone)";
            // On whichever root shows it: the leader's team window is on its own team's tab, whose members' models move the
            // windows over it to the high camera.
            const string Applies = "ui_teamplatform_applywindow(Clone)";
            // The started team's leader, the member who joins the leader's team, and the member
            // who leaves and applies, in that order.
            PlayerRun[] runs = StartedDragonTeam("dka", "Kites", "dke", "dki");
            RoleState leader = m_players.Role("dka");
            RoleState dki = m_players.Role("dki");
            // The members page's one-key invite (1536) makes the leader's team (53) and invites the members (169, 57).
            runs[0].Click(Window + "/TeamRoleListTab");
            runs[0].Click(Window + "/TeamRoleList/m_uiInviteTeamBtn");
            const string Agree = Players.Ui + "ui_inviteteamwindow(Clone)/m_UITableInviteList/inviteteamwindow_invitemodel(Clone)/OnClickAgree";
            // OpenNewEvent is given the agree button's line to wait for, so the invite shows
            // before the click.
            Players.OpenNewEvent(runs[1], Agree + "\n");
            runs[1].Click(Agree);
            // The notice names the team after its leader's role name.
            runs[1].WaitFor(Players.Notice + "  \"You joined the team " + leader.Info.roleName + ".\"\n");
            // The other leaves the dragon team from its members page (795 -> 835: its window closes).
            Players.OpenFunction(runs[2], 79003015, Window + "/TeamRoleListTab\n");
            // The leaving member opens the members tab of its own window.
            runs[2].Click(Window + "/TeamRoleListTab");
            runs[2].Click(Window + "/TeamRoleList/m_uiExitTeamBtn");
            // Leaving asks through the common tooltip, whose right button confirms.
            runs[2].WaitFor(Players.Ui + "ui_commontooltipwindow(Clone)/m_UILabelMsgContent  \"Leave the dragon team?\"\n");
            runs[2].Click(Players.Ui + "ui_commontooltipwindow(Clone)/m_objRightBtn");
            // The window closes and the server drops the role's dragon team.
            runs[2].WaitFor(screen => !screen.Contains(Window + "\n") && dki.DragonTeam == null, "the team left");
            // It applies to the leader's team nearby (59 -> 168, 60); the leader clears the applications at one key (99).
            runs[2].Click(Players.Ui + "ui_mainleftlistwindow(Clone)/m_uiToggleTeam");
            runs[2].Click(Players.Ui + "ui_teamplatform_mainwindow(Clone)/m_NearTeamToggle");
            string nearby = runs[2].WaitFor(Nearby + "/m_aTeamCaptainNameLabel  \"" + leader.Info.roleName + "\"\n");
            // RowOf picks the nearby row whose captain is the leader, so the application goes to
            // that team even when others are listed.
            runs[2].Click(Players.RowOf(nearby, Nearby, "/m_aTeamCaptainNameLabel  \"" + leader.Info.roleName + "\"") + "/OnClickApplyForTeam");
            // The server records the application on the leader's team before the leader looks.
            runs[0].WaitFor(screen => leader.Team.Applies.Contains(dki), "the application");
            // The applications window is opened through the new event and awaited until it lists
            // the applicant's name.
            Players.OpenNewEvent(runs[0], Applies + "/m_UITableApplyList/teamplatformapply_applymodel(Clone)/m_UILabelNameStr  \"" + dki.Info.roleName + "\"\n");
            runs[0].Click(Applies + "/ClickClearAll");
            // The clear-all empties the team's applications on the server.
            runs[0].WaitFor(screen => leader.Team.Applies.Count == 0, "the applications cleared");

            // The team holds the leader and the member who agreed, in that order; the cleared
            // applicant is not in it.
            Assert.Equal(new[] { leader, m_players.Role("dke") }, leader.Team.Members);
            // Only the member who stayed is still a responder of the dragon team.
            Assert.Equal(new[] { m_players.Role("dke") }, leader.DragonTeam.Responders);
        }

        [Fact]
        public void DragonTeamsTaskIsDoneByAWolfKilledAndItsRewardTakenInTheTeamWindow()
        {
            const string Task = "ui_dragongroup_mainwindow(Clone)/TeamParam/m_traActivityDetails/dragongroupmainwindow_taskinformationmodel(Clone)";
            const string Situation = Players.Ui + "ui_dragongroup_tasksituationwindow(Clone)";
            const string Relive = Players.Ui + "ui_resurrectionwindow(Clone)";
            // Only the leader's run is needed; the other two only make the team.
            PlayerRun dta = StartedDragonTeam("dta", "Talons", "dte", "dti")[0];
            // The leader's role, whose tasks and pouches are read below.
            RoleState leader = m_players.Role("dta");
            // The started team's task (411 to each member; 744's groupTaskId): its progress lists who has not done it (861 -> 862).
            dta.WaitFor(Task + "/m_uiTaskName  \"The Team Wolf Hunt\"\n");
            // The progress window lists the leader's name while the task is not done.
            dta.Click(Task + "/m_uiLookAllTeamTaskProgress");
            dta.WaitFor(Situation + "/m_uiDragonTeamPoint/dragongrouptasksituation_situationmodel(Clone)/m_iRoleName  \"" + leader.Info.roleName + "\"\n");
            dta.Click(Situation + "/m_uiClose");
            // Its go closes the window; a Field Wolf killed (the role dies of the first fight and revives) does it (324).
            dta.Click(Task + "/m_uiGotoTask");
            dta.Click(Main + "/ChangeAim");
            // The aim is awaited until it names the wolf, so the cast goes at it.
            dta.WaitFor(Main + "/m_objAimInfoFather/mainwindow_smallmonster_model(Clone)/m_aAimLabelName  \"Field Wolf\"\n");
            // Three hundred frames after the cast give the wolf time to kill the role.
            dta.Type("click " + Cast + "\nframes 300\n");
            dta.WaitFor(Relive + "/m_labelKillerInfo  \"You were defeated by Field Wolf.\"\n");
            // The role revives nearby and is awaited until the revive window is gone.
            dta.Click(Relive + "/m_aNearByReliveBtn");
            dta.WaitFor(screen => !screen.Contains(Relive), "the role revived");
            // A cast after the revive kills the wolf, which does the task.
            dta.Click(Cast);
            // State 3 on the server is the done task, before its reward.
            dta.WaitFor(screen => leader.Tasks[GameSession.DragonTeamTask].state == 3, "the task done");
            // The left list marks it done (CanSubmit, its Finished).
            dta.WaitFor("/mainleftlistwindow_task_tasklistmodle(Clone)/m_uiLabelNameNoTittleSprite  \"[ededed]The Team Wolf Hunt[c][50ff47](Done)[-][/c][-]\"\n");
            // The window's task panel takes the reward (859 -> 860, 116).
            Players.OpenFunction(dta, 79003015, Task + "/m_uiGetTask\n");
            // Pouches are counted after the window is open and before the reward, so the assert
            // below sees only this reward's pouch.
            int pouches = leader.Count(RoleState.SilverPouch);
            dta.Click(Task + "/m_uiGetTask");
            // The panel swaps its get button for the already-got one.
            dta.WaitFor(Task + "/m_uiAgoGetTask\n");

            // Taking the reward moves the task's state on from 3 to 4.
            Assert.Equal(4, leader.Tasks[GameSession.DragonTeamTask].state);
            // The reward is one silver pouch.
            Assert.Equal(pouches + 1, leader.Count(RoleState.SilverPouch));
        }

        [Fact]
        public void DragonTeamTakesARoleThatRespondsAndAnInvitedUnionMemberAndItsLeaderStartsIt()
        {
            const string Platform = Players.Ui + "ui_goldteam_mainwindow(Clone)";
            const string Row = Platform + "/m_aListControl/goldteammain_listmodel(Clone)";
            const string Create = Players.Ui + "ui_goldteam_creatwindow(Clone)";
            const string Invite = Players.Ui + "ui_goldteam_invitewindow(Clone)";
            const string Invited = Invite + "/m_InviteTable/goldteaminvite_listmodel(Clone)";
            const string Members = Players.Ui + "ui_union_memberwindow(Clone)";
            const string Applies = Players.Ui + "ui_union_disposeapplywindow(Clone)";
            // The leader chairs a union, which the role to invite joins.
            PlayerRun dla = UnionFundsTests.Chairman(m_players, "dla", "Wyverns");
            PlayerRun dli = m_players.InWorld("dli");
            RoleState leader = m_players.Role("dla");
            RoleState invited = m_players.Role("dli");
            // The second role finds the union in its list and applies to it, confirming through
            // the tooltip.
            Players.OpenFunction(dli, 79000055, Players.Ui + "ui_union_listwindow(Clone)/m_aListControl/unionlist_listmodel(Clone)/m_unionName  \"Wyverns\"\n");
            dli.Click(Players.Ui + "ui_union_listwindow(Clone)/m_aApplyUnionBtn");
            dli.Click(Players.Ui + "ui_commontooltipwindow(Clone)/m_objRightBtn");
            // The server records the application on the leader's union.
            dli.WaitFor(screen => leader.Union.Applies.Contains(invited), "the application");
            Players.OpenFunction(dla, 79000056, Members + "/m_uiDisposeApply\n");
            dla.Click(Members + "/m_uiDisposeApply");
            // The first application row's OK takes the role in.
            dla.Click(Applies + "/m_uiListControl/uniondisposeapply_applylistmodel(Clone)/m_uiButtonOK");
            // The server places the role in the leader's union, the same object.
            dla.WaitFor(screen => invited.Union == leader.Union, "the role in the union");
            dla.Click(Applies + "/m_uiCloseBtn");
            // UnionFundsTests.CloseFrame closes the union's frame before the dragon team function
            // is opened.
            UnionFundsTests.CloseFrame(dla);
            // The team formed, its leader invites the union's member (749 -> 750, 751 -> 752).
            Players.OpenFunction(dla, 79003015, Platform + "/m_CreateBtn\n");
            dla.Click(Platform + "/m_CreateBtn");
            dla.Type("type " + Create + "/m_NameInput Wyrms\n");
            dla.Click(Create + "/m_RegisterBtn");
            // The new team shows no responses yet, 0 of 2.
            dla.WaitFor(Create + "/m_ResponseNum  \"0/2\"\n");
            dla.Click(Create + "/m_InviteResponseBtn");
            // The invite window lists the union's member by its role name.
            dla.WaitFor(Invited + "/m_NameLabel  \"" + invited.Info.roleName + "\"\n");
            dla.Click(Invited + "/m_InviteBtn");
            // The invite button turns into the has-invited button once the invite is sent.
            dla.WaitFor(Invited + "/m_HasInviteBtn\n");
            dla.Click(Invite + "/m_CloseBtn");
            // A role of no union: an empty search gives the code's notice; the team found by name, it responds (753 -> 754, 748).
            PlayerRun dlo = m_players.InWorld("dlo");
            Players.OpenFunction(dlo, 79003015, Platform + "/m_uiNoHasListParam\n");
            // A find with an empty search box is refused with the notice.
            dlo.Click(Platform + "/m_btnFindButton");
            dlo.WaitFor(Players.Notice + "  \"Enter a team name to search for.\"\n");
            dlo.Type("type " + Platform + "/m_uiFindText Wyr\n");
            dlo.Click(Platform + "/m_btnFindButton");
            // The row of the found team; responding closes this role's platform.
            dlo.Click(Row + "/m_ResponseBtn");
            dlo.WaitFor(screen => !screen.Contains(Platform + "\n"), "the platform closed");
            // The leader's window counts the response, 1 of 2.
            dla.WaitFor(Create + "/m_ResponseNum  \"1/2\"\n");
            // The invited role's platform opens on its invitations: it agrees; the leader starts the team (762 -> 763 to all).
            Players.OpenFunction(dli, 79003015, Row + "/m_AgreeBtn\n");
            dli.Click(Row + "/m_AgreeBtn");
            // The agree fills the team, 2 of 2.
            dla.WaitFor(Create + "/m_ResponseNum  \"2/2\"\n");
            dla.Click(Create + "/m_ConfirmCreateBtn");
            // The started window lists the three in slots 0 to 2; the invited role, which agreed
            // last, is in slot 2.
            string started = dla.WaitFor(Create + "/m_JoinDragonTeamObj/m_ltCreateFinshPlayer2/m_uiPlayerName  \"" + invited.Info.roleName + "\"\n");
            // The invited role's own window shows the join part under the team's name.
            dli.WaitFor(Create + "/m_JoinDragonTeamObj/m_JoinNameLabel  \"Wyrms\"\n");

            // Slot 0 is the leader.
            Assert.Contains(Create + "/m_JoinDragonTeamObj/m_ltCreateFinshPlayer0/m_uiPlayerName  \"" + leader.Info.roleName + "\"\n", started);
            // Slot 1 is the role that responded by search.
            Assert.Contains(Create + "/m_JoinDragonTeamObj/m_ltCreateFinshPlayer1/m_uiPlayerName  \"" + m_players.Role("dlo").Info.roleName + "\"\n", started);
            // The server marks the team as started.
            Assert.True(leader.DragonTeam.Started);
            // The responding role belongs to the same team object as the leader.
            Assert.Same(leader.DragonTeam, m_players.Role("dlo").DragonTeam);
        }

        [Fact]
        public void StartedDragonTeamsWindowListsItsMembersWhoseLeaderKicksOneTakesItsApplicationAndHandsOnTheLead()
        {
            const string Platform = Players.Ui + "ui_goldteam_mainwindow(Clone)";
            const string Window = Players.Ui + "ui_dragongroup_mainwindow(Clone)";
            const string Row = Window + "/TeamRoleList/m_uiDragonTeamListPoint/dragongroupmain_grouplistmodel(Clone)";
            const string Menu = Players.Ui + "ui_interactioninfowindow(Clone)/m_uiTable/interactioninfo_button(Clone)";
            const string Ask = Players.Ui + "ui_commontooltipwindow(Clone)/m_objRightBtn";
            const string Details = Players.Ui + "ui_goldteam_detailjoinwindow(Clone)";
            const string Applied = Players.Ui + "ui_goldteam_applywindow(Clone)/m_UITableApplyList/goldteamapply_listmodel(Clone)";
            // Only the leader's run is kept; the members' runs are fetched again below where
            // needed.
            PlayerRun dwa = StartedDragonTeam("dwa", "Drakes", "dwe", "dwi")[0];
            RoleState leader = m_players.Role("dwa");
            RoleState dwe = m_players.Role("dwe");
            RoleState dwi = m_players.Role("dwi");
            // The team window shows its name; the screen kept here is checked for the team's
            // level.
            string details = dwa.WaitFor(Window + "/TeamParam/m_uiTeamName  \"Drakes\"\n");
            // The leader's settings change the manifesto (793 -> 794).
            dwa.Click(Window + "/TeamParam/m_uiSetUpTeamInfo");
            // The settings input is typed into and its set button changes the manifesto.
            dwa.Type("type " + Players.Ui + "ui_dragongroup_settingwindow(Clone)/m_uiTeamDetailsInput Fly high\n");
            dwa.Click(Players.Ui + "ui_dragongroup_settingwindow(Clone)/m_uiSetDetails");
            dwa.WaitFor(Players.Notice + "  \"The manifesto has been changed.\"\n");
            // The settings window is closed before the members tab is opened.
            dwa.Click(Players.Ui + "ui_dragongroup_settingwindow(Clone)/m_uiColse");
            // The members page (796 -> 827): the leader may not leave it; it asks a member to leave (797 -> 798, 835).
            dwa.Click(Window + "/TeamRoleListTab");
            // The members tab counts 3 of 10; this screen is searched for the member to kick.
            string members = dwa.WaitFor(Window + "/TeamRoleList/m_uiRoleNum  \"3/10\"\n");
            dwa.Click(Window + "/TeamRoleList/m_uiExitTeamBtn");
            // The leader cannot leave while others are in the team.
            dwa.WaitFor(Players.Notice + "  \"The leader can leave only as the team's last member.\"\n");
            // RowOf picks the row with the member's name, and its click opens the interaction
            // menu.
            dwa.Click(Players.RowOf(members, Row, "/m_uiMenberName  \"" + dwi.Info.roleName + "\"") + "/m_uiClickMember");
            // The menu's button marked #3 asks the member to leave, confirmed through Ask.
            dwa.Click(Menu + "#3/m_uiButton");
            dwa.Click(Ask);
            // The count falls to 2 of 10.
            dwa.WaitFor(Window + "/TeamRoleList/m_uiRoleNum  \"2/10\"\n");
            // The role asked to leave applies from the team's details on the platform (766 -> 767, 831 -> 832); the leader's
            // applications list (801 -> 802) is cleared (849), and after a second application it takes the role in (841 -> 842).
            PlayerRun run = m_players.InWorld("dwi");
            Players.OpenFunction(run, 79003015, Platform + "/m_uiNoHasListParam\n");
            run.Type("type " + Platform + "/m_uiFindText Drakes\n");
            run.Click(Platform + "/m_btnFindButton");
            // The found row is awaited until it counts 2 of 10, the team after the kick.
            run.WaitFor(Platform + "/m_aListControl/goldteammain_listmodel(Clone)/m_uiUnPrepareSwitch/m_MemberNumLabel  \"2/10\"\n");
            run.Click(Platform + "/m_aListControl/goldteammain_listmodel(Clone)/m_CheckBtn");
            // The details show the manifesto set above; this screen is checked for the member
            // count.
            string team = run.WaitFor(Details + "/m_TeamManifesto  \"Fly high\"\n");
            run.Click(Details + "/m_uiApplyBtn");
            // The application is sent from the details.
            run.WaitFor(Players.Notice + "  \"Application sent.\"\n");
            dwa.Click(Window + "/TeamRoleList/m_uiEntryList");
            dwa.WaitFor(Applied + "/m_UILabelNameStr  \"" + dwi.Info.roleName + "\"\n");
            // The empty button clears all applications.
            dwa.Click(Players.Ui + "ui_goldteam_applywindow(Clone)/m_uiEmptyBtn");
            // The server's list of applicants is empty after the clear.
            dwa.WaitFor(screen => leader.DragonTeam.Applicants.Count == 0, "the applications cleared");
            // The details are closed before the second search.
            run.Click(Details + "/m_CloseBtn");
            // The second search uses part of the name, 'Drake'.
            run.Type("type " + Platform + "/m_uiFindText Drake\n");
            run.Click(Platform + "/m_btnFindButton");
            // The row's own apply button applies without opening the details.
            run.Click(Platform + "/m_aListControl/goldteammain_listmodel(Clone)/m_uiApplyTeamBtn");
            // The server holds the second application.
            dwa.WaitFor(screen => leader.DragonTeam.Applicants.Contains(dwi), "the second application");
            dwa.Click(Window + "/TeamRoleList/m_uiEntryList");
            // The applications window's agree takes the role in.
            dwa.Click(Applied + "/m_uiAgreeBtn");
            // The count is back at 3 of 10; the screen kept here is searched for the member who
            // gets the lead.
            members = dwa.WaitFor(Window + "/TeamRoleList/m_uiRoleNum  \"3/10\"\n");
            // The lead handed on (799 -> 800, 847): the new leader's row shows it.
            dwa.Click(Players.RowOf(members, Row, "/m_uiMenberName  \"" + dwe.Info.roleName + "\"") + "/m_uiClickMember");
            // The menu's button marked #4 hands on the lead, confirmed through Ask.
            dwa.Click(Menu + "#4/m_uiButton");
            dwa.Click(Ask);
            // The leader mark's line must be followed directly by the new leader's name line, so
            // the mark is in that member's row.
            members = dwa.WaitFor(Row + "/m_uiIsLeader\n" + Row + "/m_uiMenberName  \"" + dwe.Info.roleName + "\"\n");
            // The window has no close button: its backdrop closes it.
            dwa.Click(Window + "/ui_commonblackbgwindow(Clone)");
            dwa.WaitFor(screen => !screen.Contains(Window + "\n"), "the team's window closed");

            // A new team is at level 1.
            Assert.Contains(Window + "/TeamParam/m_uiTeamLv  \"1\"\n", details);
            // The details counted 2 of 10 at the time of the application.
            Assert.Contains(Details + "/m_MemberNum  \"2/10\"\n", team);
            // The member taken back is in the same team object as the leader.
            Assert.Same(leader.DragonTeam, dwi.DragonTeam);
            // The server holds the manifesto set in the settings.
            Assert.Equal("Fly high", leader.DragonTeam.Content);
            // The old leader's row no longer has the leader mark in front of its name.
            Assert.DoesNotContain(Row + "/m_uiIsLeader\n" + Row + "/m_uiMenberName  \"" + leader.Info.roleName + "\"\n", members);
            // The server names the member who got the lead as the team's leader.
            Assert.Same(dwe, leader.DragonTeam.Leader);
        }

        [Fact]
        public void DragonTeamsDetailsMemberMenuOffersItsFourActionsAndViewsTheMembersInfo()
        {
            const string Platform = Players.Ui + "ui_goldteam_mainwindow(Clone)";
            const string Member = Players.Ui + "ui_goldteam_detailjoinwindow(Clone)/m_MemberItemTable/goldteamdetail_listmodel(Clone)";
            const string Menu = Players.Ui + "ui_interactioninfowindow(Clone)/m_uiTable/interactioninfo_button(Clone)";
            // Only the team's state is needed, so its runs are not kept.
            StartedDragonTeam("dma", "Manes", "dme", "dmi");
            // The member whose row opens the menu, by role name.
            string dme = m_players.Role("dme").Info.roleName;
            // A role of no team finds the team and opens its details (766 -> 767); a member's row opens the menu.
            PlayerRun dmo = m_players.InWorld("dmo");
            Players.OpenFunction(dmo, 79003015, Platform + "/m_uiNoHasListParam\n");
            dmo.Type("type " + Platform + "/m_uiFindText Manes\n");
            // Find is clicked again until the row's check button shows, since the team may reach
            // the server after the first find.
            dmo.ClickUntil(Platform + "/m_btnFindButton", Platform + "/m_aListControl/goldteammain_listmodel(Clone)/m_CheckBtn\n");
            dmo.Click(Platform + "/m_aListControl/goldteammain_listmodel(Clone)/m_CheckBtn");
            // The details are awaited until the member's name shows; this screen is searched for
            // that member's row.
            string details = dmo.WaitFor(Member + "/m_NameLabel  \"" + dme + "\"\n");
            // RowOf picks the member's row; its role object opens the interaction menu.
            dmo.Click(Players.RowOf(details, Member, "/m_NameLabel  \"" + dme + "\"") + "/m_RoleObj");
            // The menu is awaited until its private chat button shows; the screen kept here is
            // checked for the other actions.
            string menu = dmo.WaitFor(Menu + "/m_uiLabelButtonName  \"Private chat\"\n");
            // Its View info asks for the member's card (the menu's CheckInformation).
            dmo.Click(Menu + "#1/m_uiButton");
            // The player info window opens on the member's name.
            dmo.WaitFor(Players.Ui + "ui_playerinfo_mainwindow(Clone)/theName  \"" + dme + "\"\n");

            // The menu offers View info among its actions.
            Assert.Contains(Menu + "/m_uiLabelButtonName  \"View info\"\n", menu);
            // The menu offers Invite to team as well.
            Assert.Contains(Menu + "/m_uiLabelButtonName  \"Invite to team\"\n", menu);
        }

        [Fact]
        public void DetailsRefusedForACancelledDragonTeamLeaveNoSecondWindowToTheNextTeamsDetails()
        {
            const string Platform = Players.Ui + "ui_goldteam_mainwindow(Clone)";
            const string Create = Players.Ui + "ui_goldteam_creatwindow(Clone)";
            const string Row = Platform + "/m_aListControl/goldteammain_listmodel(Clone)/";
            const string Details = Players.Ui + "ui_goldteam_detailjoinwindow(Clone)";
            PlayerRun dgo = m_players.InWorld("dgo");
            // Two teams are formed by two leaders, each under its own name; each is awaited on the
            // server.
            foreach ((string user, string name) in new[] { ("dga", "Ghosts"), ("dgu", "Ghouls") })
            {
                PlayerRun run = m_players.InWorld(user);
                Players.OpenFunction(run, 79003015, Platform + "/m_CreateBtn\n");
                run.Click(Platform + "/m_CreateBtn");
                run.Type("type " + Create + "/m_NameInput " + name + "\n");
                run.Click(Create + "/m_RegisterBtn");
                run.WaitFor(screen => m_players.Role(user).DragonTeam != null, "the team formed");
            }
            Players.OpenFunction(dgo, 79003015, Platform + "/m_uiNoHasListParam\n");
            dgo.Type("type " + Platform + "/m_uiFindText Ghosts\n");
            // Find is clicked until the row of the first team shows.
            dgo.ClickUntil(Platform + "/m_btnFindButton", Row + "m_TeamName  \"Ghosts\"\n");
            // The leader cancels its team (757); the row's details are then refused (766 -> 767 with 0) and open nothing.
            PlayerRun dga = m_players.InWorld("dga");
            RoleState leader = m_players.Role("dga");
            dga.Click(Create + "/m_CancleCreateBtn");
            // The cancel asks through the tips window, whose own cancel button confirms it.
            dga.Click(Players.Ui + "ui_goldteam_tipswindow(Clone)/m_CancleCreateBtn");
            // The server drops the leader's team.
            dga.WaitFor(screen => leader.DragonTeam == null, "the team cancelled");
            // The stale row's details are asked for after the cancel; nothing is awaited, since no
            // window should open.
            dgo.Click(Row + "m_CheckBtn");
            // The other team's details open once; their close leaves none open.
            dgo.Type("type " + Platform + "/m_uiFindText Ghouls\n");
            // The second team is found in the same way.
            dgo.ClickUntil(Platform + "/m_btnFindButton", Row + "m_TeamName  \"Ghouls\"\n");
            dgo.Click(Row + "m_CheckBtn");
            // The details open on the second team.
            dgo.WaitFor(Details + "/m_TeamName  \"Ghouls\"\n");
            dgo.Click(Details + "/m_CloseBtn");
            // The wait has no newline after the window's path, so no object of the window at all
            // may remain after the close.
            dgo.WaitFor(screen => !screen.Contains(Details), "the details closed");
        }

        [Fact]
        public void DragonTeamSwearsBrothersAtTheOathMasterWhoTakeAnApplicantAndChangeTheirTitle()
        {
            const string Window = Players.Ui + "ui_dragongroup_mainwindow(Clone)";
            // The sworn page's windows sit under the dragon team window's scene point.
            const string Page = Window + "/Sworn/m_uiScenePoint/";
            const string Init = Page + "ui_swornbrother_mainwindow(Clone)";
            const string Rite = Page + "ui_swornbrother_swornwindow(Clone)";
            // A row of the ceremony's list of players.
            const string Row = Rite + "/m_uiInviteSwornPlayerTable/swornbrothersworn_playerlistmodel(Clone)";
            const string Room = Page + "ui_swornbrother_roomwindow(Clone)";
            const string List = Players.Ui + "ui_swornbrother_applywindow(Clone)";
            // A row of the list the leader invites from and takes applicants from.
            const string ListRow = List + "/m_uiTable/swornbrotherapply_applymodel(Clone)";
            const string Ask = Players.Ui + "ui_commontooltipwindow(Clone)/m_objRightBtn";
            const string Title = Players.Ui + "ui_swornbrother_changenamewindow(Clone)";
            // A team started by its leader with two roles that responded; the leader opens its window's sworn page (796 -> 827).
            PlayerRun[] runs = StartedDragonTeam("swa", "Oaths", "swb", "swc");
            PlayerRun swa = runs[0], swb = runs[1], swc = runs[2];
            RoleState leader = m_players.Role("swa");
            // The names of the two members, as their lines show them.
            string nameB = m_players.Role("swb").Info.roleName, nameC = m_players.Role("swc").Info.roleName;
            swa.Click(Window + "/SwornTab");
            // The leader's start without Oath incense opens its quick buy; with it (895 -> 898) the leader walks to the Oath
            // Master, whose ceremony opens (917 -> 899, 927).
            swa.Click(Init + "/m_uiBtnCreate/uiClickBtn");
            // The start with no incense in the bag leads to the quick buy, which gives the notice.
            swa.WaitFor(Players.Notice + "  \"Nowhere sells this item.\"\n");
            m_players.Server.SessionOf("swa").Give(50800179, 1);
            // The start window counts 1 of 1 once the item is in the bag.
            swa.WaitFor(Init + "/m_uiUseItemNum  \"1/1\"\n");
            swa.Click(Init + "/m_uiBtnCreate/uiClickBtn");
            // The ceremony's first row shows the leader's name in its colour, so the ceremony is
            // open.
            swa.WaitFor(Row + "/m_uiPlayerInfoSwitch/m_uiPlayerName  \"[65B2D6]" + leader.Info.roleName + "\"\n");
            // The leader invites a member (894 -> 901, 928 -> 929, 896), which agrees and comes; the other joins from its own
            // sworn page (895 of reqType 2); the leader asks that one to leave (931 -> 932, 912: its window closes).
            swa.Click(Rite + "/m_uiSwornFirstStep/uiSwitch/uiInviteTeammate/uiClickBtn");
            // The invite list is awaited until it shows the first member; this screen is searched
            // for that member's row.
            string list = swa.WaitFor(ListRow + "/m_uiPlayerName  \"" + nameB + "\"\n");
            swa.Click(Players.RowOf(list, ListRow, "/m_uiPlayerName  \"" + nameB + "\"") + "/m_uiInvite");
            // The first member sees the invitation naming the leader and the team.
            swb.WaitFor(Players.Ui + "ui_commontooltipwindow(Clone)/m_UILabelMsgContent  \"" + leader.Info.roleName + " of Oaths invites you to the oath ceremony.\"\n");
            swb.Click(Ask);
            // The invite list is closed before the other member joins.
            swa.Click(List + "/m_uiColseBtn");
            Players.OpenFunction(swc, 79003015, Window + "/SwornTab\n");
            swc.Click(Window + "/SwornTab");
            // The other member's add button joins it to the ceremony.
            swc.Click(Init + "/m_uiBtnAdd/uiClickBtn");
            // The ceremony counts 3; this screen is searched for the row to remove.
            string rite = swa.WaitFor(Rite + "/m_uiSwornFirstStep/uiSwitch/uiSwornRoleNumText  \"Brothers: 3\"\n");
            swa.Click(Players.RowOf(rite, Row, "/m_uiPlayerInfoSwitch/m_uiPlayerName  \"" + nameC + "\"") + "/m_uiBtnRemove");
            swa.Click(Ask);
            // The count falls back to 2 after the removal is confirmed.
            swa.WaitFor(Rite + "/m_uiSwornFirstStep/uiSwitch/uiSwornRoleNumText  \"Brothers: 2\"\n");
            swc.WaitFor(screen => !screen.Contains(Window + "\n"), "the window closed");
            // The ceremony's chat opens the chat window on the camp channel, whose line goes to the team's members (287 -> 288).
            swa.Click(Rite + "/m_uiChatBtn");
            // The chat window's input is typed into and sent.
            swa.Type("type " + Players.Ui + "ui_bigchatwindow(Clone)/m_uiInputBox For the oath\n");
            swa.Click(Players.Ui + "ui_bigchatwindow(Clone)/m_objSendWordBtn");
            // The first member's screen shows the leader's name and the line.
            swb.WaitFor(leader.Info.roleName + "[-][/c]：For the oath\"");
            // Its close is taken once its opening's tween is over.
            swa.WaitFor(screen =>
            {
                // Each poll that still finds the chat window clicks its close and runs 30 frames;
                // the wait ends once the window is gone.
                bool open = screen.Contains(Players.Ui + "ui_bigchatwindow(Clone)\n");
                if (open)
                {
                    swa.Type("click " + Players.Ui + "ui_bigchatwindow(Clone)/m_objCloseBtn\nframes 30\n");
                }
                return !open;
            }, "the chat closed");
            // Started (902 -> 903, 927), the leader ranks the two (904 -> 905, 906), takes the last rank back (926 -> 899), ranks
            // again and confirms (907 -> 908, 927); each takes a title (909 -> 910, 911), and the brothers are sworn (927).
            swa.Click(Rite + "/m_uiSwornFirstStep/uiSwitch/uiStartSworn/uiClickBtn");
            swa.Click(Ask);
            // The team's sworn state, whose ranks and members are read below.
            SwornState sworn = leader.DragonTeam.Sworn;
            // The steps in order: rank the leader, rank the first member, take the last rank back,
            // rank the first member again. The counts go 1, 2, 1, 2.
            foreach (string name in new[] { "[65B2D6]" + leader.Info.roleName, nameB, null, nameB })
            {
                // The null step waits for both ranks, takes the last one back and waits until only
                // one is left.
                if (name == null)
                {
                    swa.WaitFor(screen => sworn.Orders.Count == 2, "both ranked");
                    swa.Click(Rite + "/m_uiSwornSecondStep/uiSwitch/uiReturn/uiClickBtn");
                    swa.WaitFor(screen => sworn.Orders.Count == 1, "the last rank taken back");
                    continue;
                }
                // The rows are rebuilt (the selection with them) by each rank's answer: the ranks given show before a row is chosen.
                rite = swa.WaitFor(screen => screen.Contains(Rite + "/m_uiSwornSecondStep/uiSwitch/uiEnsureSelect/uiClickBtn\n")
                    && screen.Split(Row + "/m_uiPlayerStatusSwitch/m_uiPlayerStatus  \"").Length - 1 == sworn.Orders.Count, "the ranks shown");
                // RowOf picks the row of this name in the rebuilt list, and its select button
                // chooses it.
                swa.Click(Players.RowOf(rite, Row, "/m_uiPlayerInfoSwitch/m_uiPlayerName  \"" + name + "\"") + "/m_uiSelectMe");
                swa.Click(Rite + "/m_uiSwornSecondStep/uiSwitch/uiEnsureSelect/uiClickBtn");
                // The leader's rank makes one and the first member's makes two.
                swa.WaitFor(screen => sworn.Orders.Count == (name == nameB ? 2 : 1), "the rank given");
            }
            // The ranks are confirmed, which moves to the title step.
            swa.Click(Rite + "/m_uiSwornSecondStep/uiSwitch/uiEnsureOver/uiClickBtn");
            foreach (PlayerRun brother in new[] { swa, swb })
            {
                // Each brother types its own title: the leader types one and the first member the
                // other.
                brother.Type("type " + Rite + "/m_uiSwornThirdlyStep/uiSwitch/uiSwornTitle " + (brother == swa ? "Oakmen" : "Ashen") + "\n");
                brother.Click(Rite + "/m_uiSwornThirdlyStep/uiSwitch/uiEnsureTitle/uiClickBtn");
            }
            // Both screens show the leader's title, so that is the title the bond takes.
            swb.WaitFor(Room + "/m_uiSwornTitle  \"Oakmen\"\n");
            swa.WaitFor(Room + "/m_uiSwornTitle  \"Oakmen\"\n");
            // The third applies from its sworn page (895 of reqType 3); a brother takes it in (935 -> 936, 937 -> 938).
            Players.OpenFunction(swc, 79003015, Window + "/SwornTab\n");
            swc.Click(Window + "/SwornTab");
            // The removed member applies from its own sworn page.
            swc.Click(Init + "/m_uiBtnApply/uiClickBtn");
            swc.WaitFor(Players.Notice + "  \"Your application has been sent.\"\n");
            // The leader opens the applications from the room.
            swa.Click(Room + "/m_uiApplyBtn/uiClickBtn");
            swa.WaitFor(ListRow + "/m_uiPlayerName  \"" + nameC + "\"\n");
            // The applicant's row takes it in.
            swa.Click(ListRow + "/m_uiApplyBtn");
            swa.WaitFor(Players.Notice + "  \"" + nameC + " has joined the sworn brothers.\"\n");
            // The page lists the brothers by their ranks, the one taken in (none) first.
            string room = swa.WaitFor(Room + "/m_ltSmallPlayerModels0/m_uiPlayerInfoSwitch/m_uiPlayerName  \"" + nameC + "\"\n");
            swa.Click(List + "/m_uiColseBtn");
            // The bond's title changed (915 -> 916); the one it has gives the code's notice.
            swa.Click(Room + "/m_uiSetTitleBtn");
            swa.Type("type " + Title + "/m_uiSetSwornTitleInput Oakmen\n");
            swa.Click(Title + "/m_uiConfirmBtn");
            // Setting the same title gives the notice.
            swa.WaitFor(Players.Notice + "  \"That is the title already.\"\n");
            swa.Type("type " + Title + "/m_uiSetSwornTitleInput Oaks\n");
            swa.Click(Title + "/m_uiConfirmBtn");
            // A different title changes the bond's title.
            swa.WaitFor(Room + "/m_uiSwornTitle  \"Oaks\"\n");

            // Slot 1 is the leader, shown in its colour.
            Assert.Contains(Room + "/m_ltSmallPlayerModels1/m_uiPlayerInfoSwitch/m_uiPlayerName  \"[65B2D6]" + leader.Info.roleName + "\"\n", room);
            // Slot 2 is the first member.
            Assert.Contains(Room + "/m_ltSmallPlayerModels2/m_uiPlayerInfoSwitch/m_uiPlayerName  \"" + nameB + "\"\n", room);
            // The bond holds the leader, the first member and the member taken in, in that order.
            Assert.Equal(new[] { leader, m_players.Role("swb"), m_players.Role("swc") }, sworn.Members);
            // The first member's rank is 2.
            Assert.Equal(2, sworn.Orders[m_players.Role("swb")]);
            // The server holds the changed title.
            Assert.Equal("Oaks", sworn.Title);
            // The incense was spent on the start.
            Assert.Equal(0, leader.Count(50800179));
        }

        [Fact]
        public void PersonalDungeonNodeIsClearedForItsRewardAndATierThatNeedsAKeyOpensForItOrGivesTheNotice()
        {
            const string Caves = Players.Ui + "ui_secretcave_mainwindow(Clone)";
            const string Tier = Caves + "/m_uiListControl/secretcavemainwindow_leftlistmodel(Clone)";
            const string Node = Players.Ui + "ui_secretcave_mapwindow(Clone)/m_aMapPanel/small_Root_ts/digongmain_secretcavemodel(Clone)";
            const string End = Players.Ui + "ui_secretcave_endwindow(Clone)/m_uiResultWin";
            PlayerRun cav = m_players.InWorld("cav");
            RoleState role = m_players.Role("cav");

            Players.OpenFunction(cav, 79003008, Tier + "/m_uiDungeonName  \"Echo Cave\"\n");
            // The second tier is selected; without a cave key its go-to gives the notice.
            cav.Click(Tier + "#2/m_uiToggleButton");
            cav.Click(Caves + "/m_uiGoToDungeonButton");
            cav.WaitFor(Players.Notice + "  \"You need a cave key to open this tier.\"\n");
            // Back to the first tier, which needs no key.
            cav.Click(Tier + "/m_uiToggleButton");
            cav.Click(Caves + "/m_uiGoToDungeonButton");
            // The map is awaited until its node shows the cave's name; this screen is checked for
            // the node.
            string map = cav.WaitFor(Node + "/m_uiLabelName  \"Echo Cave\"\n");
            cav.Click(Node + "/m_objCollider");
            // The explain window's go starts the run.
            cav.Click(Players.Ui + "ui_digong_explain(Clone)/m_objGOBtn");
            // The boss's sprite line shows that the cave scene is loaded before Kill aims.
            cav.WaitFor("\nsprite" + GameSession.PersonalDungeonBossSprite + "\n");
            Kill(cav, role, GameSession.PersonalDungeonBossSprite);
            // The end window is awaited until its leave button shows; the screen kept here is
            // checked for the reward.
            string end = cav.WaitFor(End + "/m_uiBtnLeave\n");
            cav.Click(End + "/m_uiBtnLeave");
            // Both the client and the server must show map 1001 before the mall is opened.
            cav.WaitFor(screen => screen.Contains("\nMapConfig1001\n") && role.MapId == 1001, "back in the world");
            // A cave key bought in the mall (its third good, 500 Silver): the second tier asks to use it and opens for it.
            const string Mall = Players.Ui + "ui_cofcwindow(Clone)/m_aUiMallBuyPanel/";
            cav.Click(Players.Ui + "ui_mainwindow(Clone)/OnClickActivity");
            cav.Click(Players.Ui + "ui_commonbigbgwindow(Clone)/m_uiTableBtnGroup/commonbigbgwindow_togglemodel(Clone)/m_uiToggle");
            // The mall's third item is picked; its detail is awaited until it names the cave key.
            cav.Click(Mall + "m_uiTableItems/cofcwindow_itemselectmodel(Clone)#3/m_uiToggle");
            cav.WaitFor(Mall + "m_traMallInfoPosition/cofcwindow_itemdetailmodel(Clone)/m_aUiItemHeadInfoPanel/m_uiLabelName  \"[c][24ff71]Cave key[-][/c]\"\n");
            cav.Click(Mall + "m_traMallInfoPosition/cofcwindow_itemdetailmodel(Clone)/m_uiBuyOrSaleButton");
            // The server counts one cave key in the bag.
            cav.WaitFor(screen => role.Count(GameSession.CaveKey) == 1, "the cave key bought");
            cav.Click(Players.Ui + "ui_commonbigbgwindow(Clone)/m_uiCloseBtn");
            Players.OpenFunction(cav, 79003008, Tier + "/m_uiDungeonName  \"Echo Cave\"\n");
            cav.Click(Tier + "#2/m_uiToggleButton");
            cav.Click(Caves + "/m_uiGoToDungeonButton");
            // With the key, the second tier asks to use it.
            cav.WaitFor(Players.Ui + "ui_commontooltipwindow(Clone)/m_UILabelMsgContent  \"Use the Cave key to open Deep Echo Cave?\"\n");
            cav.Click(Players.Ui + "ui_commontooltipwindow(Clone)/m_objRightBtn");
            // The map node shows and the server records the second tier as opened.
            cav.WaitFor(screen => screen.Contains(Node + "\n") && role.PersonalDungeonOpened.Contains(49000002), "the second tier's map");

            // The run's end window listed the silver pouch among its rewards.
            Assert.Contains("/m_LabelName  \"Silver pouch\"\n", end);
            Assert.Contains(Node + "\n", map);
            // The key was spent on the second tier.
            Assert.Equal(0, role.Count(GameSession.CaveKey));
            // The silver left after the key's 500, as the server holds it.
            Assert.Equal(4500, role.Coin(2));
        }

        [Fact]
        public void ASwitchOfAccountBeforeAWonCavesSettleWindowLeavesNoSettleToOpenOnTheLogin()
        {
            const string Caves = Players.Ui + "ui_secretcave_mainwindow(Clone)";
            const string Node = Players.Ui + "ui_secretcave_mapwindow(Clone)/m_aMapPanel/small_Root_ts/digongmain_secretcavemodel(Clone)";
            const string Settings = Players.Ui + "ui_systemsetwindow(Clone)";
            PlayerRun cvs = m_players.InWorld("cvs");
            RoleState role = m_players.Role("cvs");
            Players.OpenFunction(cvs, 79003008, Caves + "/m_uiListControl/secretcavemainwindow_leftlistmodel(Clone)/m_uiDungeonName  \"Echo Cave\"\n");
            // The first tier is the default, so its go-to is clicked without a selection.
            cvs.Click(Caves + "/m_uiGoToDungeonButton");
            cvs.Click(Node + "/m_objCollider");
            cvs.Click(Players.Ui + "ui_digong_explain(Clone)/m_objGOBtn");
            cvs.WaitFor("\nsprite" + GameSession.PersonalDungeonBossSprite + "\n");
            // The boss is killed; the settle window has not opened yet.
            Kill(cvs, role, GameSession.PersonalDungeonBossSprite);
            // The won run's settle window waits 3 s (20029); the account is switched before it.
            cvs.Type("frames 10\n");
            // The settings open from the little chat window's settings button.
            cvs.Click(Players.Ui + "ui_littlechatwindow(Clone)/m_uiBtnSetting");
            cvs.Click(Settings + "/SystemSetting/m_uiToggleChoose");
            cvs.Click(Settings + "/m_aSystemSettingBoard/m_uiObjSwitchAccount");
            // The login window's server panel shows its login button once the switch is done.
            cvs.WaitFor(Players.Login + "/m_uiSelectServerPanel/m_uiButtonLogin\n");
            // Further frames run before the screen is read, so a settle window still pending would
            // have had time to appear.
            cvs.Type("frames 150\n");
            // Show gives the current screen text, with no wait.
            string login = cvs.Show();

            Assert.DoesNotContain("ui_secretcave_endwindow", login);
            // The client's error log must not mention the settle callback.
            Assert.DoesNotContain("OpenSettleCallBack", cvs.Errors);
        }

        [Fact]
        public void PersonalDungeonsRankButtonOpensTheRanks()
        {
            PlayerRun rnk = m_players.InWorld("rnk");
            // The dungeon's rank button shows once the function is open.
            Players.OpenFunction(rnk, 79003008, Players.Ui + "ui_secretcave_mainwindow(Clone)/m_uiDungeonRank\n");
            rnk.Click(Players.Ui + "ui_secretcave_mainwindow(Clone)/m_uiDungeonRank");
            // The ranks open on their first tab, its group named (the rank window has no page of the dungeon's, 701), its first
            // row on; their backdrop closes them.
            const string Tab = Players.Ui + "ui_commonranklistwindow(Clone)/m_uiClassifyListTable/commonranklist_classifylist1(Clone)/";
            // Awaited until the nested tab's toggle is on.
            string ranks = rnk.WaitFor(Tab + "commonranklist_classifylist2(Clone)/m_uiBoxToggle  (on)\n");
            // Three lines in a row: the first tab's toggle on, its active sprite and its label.
            Assert.Contains(Tab + "m_uiBoxToggle  (on)\n" + Tab + "m_uiBoxToggle/activeSprite\n" + Tab + "m_uiLabel  \"Boss ranks\"\n", ranks);
            // The backdrop is awaited before it is clicked.
            rnk.WaitFor(Players.Ui + "ui_commonranklistwindow(Clone)/ui_commonblackbgwindow(Clone)\n");
            rnk.Click(Players.Ui + "ui_commonranklistwindow(Clone)/ui_commonblackbgwindow(Clone)");
            // The rank window is gone and the dungeon window is back.
            rnk.WaitFor(screen => !screen.Contains("ui_commonranklistwindow(Clone)\n") && screen.Contains(Players.Ui + "ui_secretcave_mainwindow(Clone)\n"), "the ranks closed");
        }

        [Fact]
        public void TheCampBattlesSmallTeamInvitationGoesToTheStartedTeamsMembersWhoAnswerItAndItsInviterCallsItOff()
        {
            const string Camp = Players.Ui + "ui_rank_camparenawindow(Clone)/";
            const string Invite = Players.Ui + "ui_rank_10v10tipswindow(Clone)/";
            // Three roles of a started team: the inviter, the one who says yes and the one who
            // says no.
            PlayerRun[] runs = StartedDragonTeam("sta", "Anvils", "ste", "sti");
            // The team's server state, whose inviter is read in the loop.
            DragonTeamState team = m_players.Role("sta").DragonTeam;
            // The camp battle's window knows the role's team (1405 -> 1406): its invite (1400) gives each member the
            // invitation (1440), which the others answer within its 15 s (1402 -> 1401 to all: yes, no).
            Players.OpenFunction(runs[0], 79003104, Camp + "m_objGloryInfo\n");
            // Null means no screen with both answers has been kept yet; the loop runs until one is
            // kept and the inviter is cleared.
            string answered = null;
            // Each window closes itself 15 s after it opened, which a loaded machine's frames may reach before the answers or
            // the call-off: then the team is invited again.
            for (int round = 1; answered == null || team.SmallTeamInviter != null; round++)
            {
                // Five rounds at most, so a slow machine cannot keep the test going on and on.
                Assert.True(round <= 5, "the invitation answered and called off within its 15 s");
                runs[0].Click(Camp + "m_btnSmallTeamInvite");
                runs[1].Click(Invite + "m_btnYes");
                runs[2].Click(Invite + "m_btnNo");
                // Set once the invitation window has been seen, so that its close on the timer can
                // be told from not yet opened.
                bool opened = false;
                // Each row shows its member's answer (the window's ACCEPT and REJECT are the answers Yes and No).
                answered = runs[0].WaitFor(screen =>
                {
                    bool open = screen.Contains(Invite + "m_btnCancel\n");
                    // Once true it stays true through the later polls.
                    opened |= open;
                    // The && binds tighter than the ||: the wait ends either when the window has
                    // been seen and is then gone, or when the tips and both answers show.
                    return opened && !open || screen.Contains(Invite + "m_lbTips  \"2 joined: glory +10%, 0 glory a win\"\n")
                        && screen.Contains("/rank10v10tipswindow_model(Clone)/m_objYes\n") && screen.Contains("/rank10v10tipswindow_model(Clone)/m_objNo\n");
                }, "the rows' yes and no");
                // A kept screen without the cancel button means the window closed on its timer;
                // answered is reset and the round is tried again.
                if (!answered.Contains(Invite + "m_btnCancel\n"))
                {
                    answered = null;
                    continue;
                }
                // The inviter calls it off (1403 -> 1407): the others' windows close.
                runs[0].Click(Invite + "m_btnCancel");
                runs[0].WaitFor(screen => !screen.Contains(Invite), "the invitation called off");
                // Both other members' windows close.
                runs[1].WaitFor(screen => !screen.Contains(Invite), "the invitation closed");
                runs[2].WaitFor(screen => !screen.Contains(Invite), "the invitation closed");
            }

            // The answers' screen lists the member who said no by name.
            Assert.Contains(Invite + "m_tabMember/rank10v10tipswindow_model(Clone)/m_lbName  \"" + m_players.Role("sti").Info.roleName + "\"\n", answered);
            // The call-off cleared the inviter.
            Assert.Null(team.SmallTeamInviter);
        }
    }
}
