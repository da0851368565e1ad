/*
 * Plays the marriage, mate and gift features end to end: each test drives one or two player
 * processes with clicks, typed scripts and waits on screen text, then checks both the screens it
 * kept and the server's RoleState. The helpers chain into the marriage path:
 * FriendsWhoLoveEachOther makes two roles friends and mutual loves, Buy gets the gold ring,
 * Confess sends the letter, and Accept with Agree answers it. Mates runs that chain only while the
 * first role has no MateId, so cal and dan are paired once and reused. The Players fixture and its
 * server are shared by every test of the class, so tests that must not see other tests' charm or
 * gifts use roles of their own.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Xunit;

namespace Game.Tests
{
    // Marriage, what mates share and gifts, played from the world by roles on one stand-in server (Players): friends
    // made in the friend window, loves, a confession with a ring from the shop and its answer, then the mates' windows.
    public class MarriageGiftTests : IClassFixture<Players>
    {
        const string Ui = Players.Ui;
        /// <summary>
        /// Root of the high 2D UI camera: the crush window, letters and some confirms opened over
        /// the marriage window appear under it rather than under Ui, so each path must start from
        /// the right root.
        /// </summary>
        const string High = "UI Root 2dUI High/2dUI High Camera/";
        /// <summary>
        /// Notice tip label with no root in front; as with Ask in Agree, screens are matched by
        /// text, so the tip is found whichever root shows it.
        /// </summary>
        const string Notice = "commonnoticewindow_barea_itemtips(Clone)/m_ulableTxt  ";
        const string FriendWindow = Ui + "ui_friend_mainwindow(Clone)/";
        const string ApplyWindow = Ui + "ui_friend_applywindow(Clone)/";
        /// <summary>
        /// First row of the apply window's list; the asker's search results and the asked's
        /// received applications both fill this list, so one path serves both sides.
        /// </summary>
        const string ApplyRow = ApplyWindow + "m_aListControl_item/friendapply_filtratelistmodel(Clone)/";
        /// <summary>
        /// First row of the friend list; every path built on it reaches whichever friend is listed
        /// first.
        /// </summary>
        const string FriendRow = FriendWindow + "theFriendRoot/friendmainwindow_friendmodel(Clone)/FriendTable/friendmain_filtratelistmodel(Clone)/";
        const string Marriage = Ui + "ui_singlemainwindow(Clone)/";
        const string Letter = High + "ui_writeloveletterwindow(Clone)/";
        /// <summary>
        /// Confirm (right) button of the common tooltip, kept without a root so Agree and the
        /// dungeon test can put High or Ui before it.
        /// </summary>
        const string Ask = "ui_commontooltipwindow(Clone)/m_objRightBtn";
        /// <summary>The shop's goods by place: the gold ring and the rose.</summary>
        const int GoldRing = 4;
        /// <summary>
        /// Both values become the '#n' suffix of the shop item row that Buy clicks.
        /// </summary>
        const int Rose = 5;

        readonly Players m_players;

        public MarriageGiftTests(Players players)
        {
            m_players = players;
        }

        /// <summary>
        /// Reads the role's current name from the server's state; the friend search, the expected
        /// labels and the gift texts are all built from it.
        /// </summary>
        string Name(string user)
        {
            return m_players.Role(user).Info.roleName;
        }


        /// <summary>The shop's n-th good bought for Jade, the shop closed.</summary>
        static void Buy(PlayerRun player, int good)
        {
            const string Shop = Ui + "ui_shopwindow(Clone)/";
            // The shop opens from the main window's activity button; waiting for its buy button
            // means the item list is there before the script clicks into it.
            player.Click(Ui + "ui_mainwindow(Clone)/OnClickActivity");
            player.WaitFor(Shop + "OnBuyBtnClick");
            // One script: select item #good, let 30 frames pass, buy, let 60 frames pass, then
            // close the shop's big background window; nothing here waits on the purchase itself,
            // so callers see its effect only through later steps.
            player.Type("click " + Shop + "m_uiTableItems/shopwindow_itemselectmodel(Clone)#" + good + "/m_uiBtnIcon\nframes 30\n"
                + "click " + Shop + "OnBuyBtnClick\nframes 60\nclick " + Ui + "ui_commonbigbgwindow(Clone)/CloseWindow\nframes 30\n");
        }

        /// <summary>Two roles made friends in the friend window (a asks, b agrees), then each loves the other (1600).</summary>
        void FriendsWhoLoveEachOther(string a, string b)
        {
            // Each role needs its own player process, as each side clicks in its own friend
            // window.
            PlayerRun asker = m_players.InWorld(a);
            PlayerRun asked = m_players.InWorld(b);
            // The asker opens the friend window from the little chat window, presses Add, types
            // b's name and searches.
            asker.Type("click " + Ui + "ui_littlechatwindow(Clone)/OnClickFriend\nclick " + FriendWindow + "OnClickAddBtm\n"
                + "type " + ApplyWindow + "theNameYouWant " + Name(b) + "\nclick " + ApplyWindow + "OnClickSearch\n");
            // The search row showing b's name; the pattern has no closing line break, so the match
            // does not depend on what follows the name.
            asker.WaitFor(ApplyRow + "theName_label  \"" + Name(b) + "\"");
            // Add sends the application; 30 frames later the apply window is closed.
            asker.Type("click " + ApplyRow + "OnClickAdd\nframes 30\nclick " + ApplyWindow + "OnClickClose\nframes 30\n");
            // The asked's list shows the application once the server has it (a list asked before lists none).
            asker.WaitFor(screen => m_players.Role(b).FriendApplies.Contains(m_players.Role(a).Info.roleId), "the application sent");
            // The asked opens the applications list and agrees to its first row, which is why the
            // application must have reached the server first.
            asked.Type("click " + Ui + "ui_littlechatwindow(Clone)/OnClickFriend\nclick " + FriendWindow + "OnClickApplyForBtn\nclick " + ApplyRow + "OnClickAgree\nframes 60\n"
                + "click " + ApplyWindow + "OnClickClose\nframes 30\n");
            // Favor is given on both sides in turn, each from its own friend window;
            // CancelFavorBtn replacing FavorBtn shows the click took before the window is closed.
            foreach (PlayerRun player in new[] { asker, asked })
            {
                player.WaitFor(FriendRow + "FavorBtn");
                player.Type("click " + FriendRow + "FavorBtn\nframes 30\n");
                player.WaitFor(FriendRow + "CancelFavorBtn");
                player.Type("click " + FriendWindow + "OnClickClose\nframes 30\n");
            }
        }

        /// <summary>The confession's letter (its ring left unchosen first: the screen of that notice), sent with the gold ring.</summary>
        static string Confess(PlayerRun player)
        {
            // The marriage window's both-favor button opens the fall-in-love window on the high
            // root, whose ExpressBtn leads to the letter.
            player.Type("click " + Marriage + "BothFavorNotifyBtn\n");
            player.WaitFor(High + "ui_fallinlovewindow(Clone)/ExpressBtn");
            player.Type("click " + High + "ui_fallinlovewindow(Clone)/ExpressBtn\n");
            player.WaitFor(Letter + "RightHaveObj");
            // RightItem then SelectOk before a ring is picked gives the 'Choose a ring first.'
            // notice; the screen returned still shows SelectOk, so the ring choice stays open.
            player.Type("click " + Letter + "RightItem\nframes 10\nclick " + Letter + "SelectOk\nframes 10\n");
            string mistake = player.WaitFor(Notice + "\"Choose a ring first.\"");
            // Second pass: RightItem and SelectOk again, 150 frames for the letter, then the words
            // 'Be mine', which the receiver's ContentLabel is checked against, and OkBtn sends it.
            player.Type("click " + Letter + "RightItem\nframes 10\nclick " + Letter + "SelectOk\nframes 150\ntype " + Letter + "UserInput Be mine\nclick " + Letter + "OkBtn\nframes 30\n");
            return mistake;
        }

        /// <summary>The letter, from the marriage window, read and accepted: the two are mates.</summary>
        static string Accept(PlayerRun player)
        {
            // Function 79033004 opens the marriage window; the wait is for its received-confession
            // button, so it holds until the letter has reached this role.
            Players.OpenFunction(player, 79033004, Marriage + "ExpressToMeNotifyBtn");
            player.Type("click " + Marriage + "ExpressToMeNotifyBtn\n");
            // Opened from the marriage window, the letter lies on the high root.
            return Agree(player, High);
        }

        /// <summary>The letter open on the root (the high one over the marriage window) read and accepted.</summary>
        static string Agree(PlayerRun player, string root)
        {
            // The letter is opened and 150 frames pass before AgreeBtn is looked for.
            player.Type("click " + root + "ui_receivedloveletterwindow(Clone)/OpenLetterBtn\nframes 150\n");
            // The screen holding AgreeBtn is the one returned, as it still carries the letter's
            // content label.
            string letter = player.WaitFor(root + "ui_receivedloveletterwindow(Clone)/AgreeBtn");
            player.Type("click " + root + "ui_receivedloveletterwindow(Clone)/AgreeBtn\nframes 30\n");
            // Agreeing asks for confirmation; the tooltip is found without a root, and its button
            // is clicked under whichever root the screen shows it.
            string ask = player.WaitFor(Ask);
            player.Type("click " + (ask.Contains(High + Ask) ? High : Ui) + Ask + "\nframes 60\n");
            return letter;
        }

        /// <summary>Cal and dan (or the two named), mates (made so by the first test that needs them).</summary>
        PlayerRun[] Mates(string a = "cal", string b = "dan")
        {
            PlayerRun asker = m_players.InWorld(a);
            // Only a's MateId is checked; once it is set, the pair is handed back without
            // replaying friendship, ring and letter.
            if (m_players.Role(a).MateId != 0)
            {
                return new[] { asker, m_players.InWorld(b) };
            }
            // The full path for a fresh pair: friends and loves, the ring bought, the marriage
            // window, the confession, and b's acceptance.
            FriendsWhoLoveEachOther(a, b);
            Buy(asker, GoldRing);
            Players.OpenFunction(asker, 79033004, Marriage + "BothFavorNotifyBtn");
            Confess(asker);
            Accept(m_players.InWorld(b));
            // Both wait for the marriage window's mates view and close it, so each returns to the
            // world's windows.
            foreach (PlayerRun player in new[] { asker, m_players.InWorld(b) })
            {
                player.WaitFor(Marriage + "mLoveUI/RootObj\n");
                player.Type("click " + Marriage + "CloseBtn\nframes 30\n");
            }
            // Only the link from a to b is asserted here; the first test checks both directions.
            Assert.Equal(m_players.Role(b).Info.roleId, m_players.Role(a).MateId);
            return new[] { asker, m_players.InWorld(b) };
        }

        [Fact]
        public void TwoFriendsLoveEachOtherOneConfessesWithARingAndTheOtherAcceptsTheyAreMates()
        {
            // ann and bob are paired here directly rather than through Mates, so each step's
            // screen can be kept and checked.
            FriendsWhoLoveEachOther("ann", "bob");
            PlayerRun ann = m_players.InWorld("ann");
            PlayerRun bob = m_players.InWorld("bob");
            Buy(ann, GoldRing);
            Players.OpenFunction(ann, 79033004, Marriage + "BothFavorNotifyBtn");
            // The crush window counts bob as the one mutual love out of three places; the same
            // screen lists bob's name.
            string single = ann.WaitFor(High + "ui_singlecrushwindow(Clone)/TypeProgressLabel  \"Crushes: 1/3\"");
            string mistake = Confess(ann);
            // The letter window gone from ann's screen means OkBtn has sent it.
            ann.WaitFor(screen => !screen.Contains(Letter), "the letter sent");
            // The letter comes to Bob as the HUD's new event (PET_MARRY, the declared ExpressMeNotify), which opens it.
            Players.OpenNewEvent(bob, Ui + "ui_receivedloveletterwindow(Clone)/OpenLetterBtn\n");
            // Opened from the HUD's event rather than the marriage window, the letter lies under
            // Ui, not High.
            string letter = Agree(bob, Ui);
            // ann's marriage window turns to the mates view once bob agrees.
            string mates = ann.WaitFor(Marriage + "mLoveUI/RootObj\n");
            ann.Type("click " + Marriage + "CloseBtn\nframes 30\n");

            Assert.Contains(High + "ui_singlecrushwindow(Clone)/TypeProgressLabel  \"Crushes: 1/3\"", single);
            Assert.Contains("singlemainwindow_listmodel(Clone)/theName_label  \"" + Name("bob") + "\"", single);
            Assert.Contains(Letter + "SelectOk", mistake);
            Assert.Contains("ui_receivedloveletterwindow(Clone)/ContentLabel  \"Be mine\"", letter);
            Assert.Contains(Marriage + "mLoveUI/RootObj\n", mates);
            Assert.Equal(m_players.Role("ann").Info.roleId, m_players.Role("bob").MateId);
            Assert.Equal(m_players.Role("bob").Info.roleId, m_players.Role("ann").MateId);
            // The ring went with the letter.
            Assert.Equal(0, m_players.Role("ann").Count(30330003));
        }

        [Fact]
        public void TheCrushWindowsEmptyPlaceOpensTheFriendWindow()
        {
            const string Place = High + "ui_singlecrushwindow(Clone)/ItemTable/singlemainwindow_listmodel(Clone)/";
            const string Friends = "ui_friend_mainwindow(Clone)/";
            // eve has no friends and no mate, so the crush window counts no crushes.
            PlayerRun single = m_players.InWorld("eve");
            Players.OpenFunction(single, 79033004, High + "ui_singlecrushwindow(Clone)/TypeProgressLabel  \"Crushes: 0/3\"");
            // The place after the crushes (none yet) offers the friends to choose from (Marriage_Friend, the friend window).
            single.Click(Place + "AddPlusBtn");
            // The friend window opened from the crush place shows its empty-list text, since eve
            // has no friends.
            string friends = single.WaitFor(Friends + "nothingShow_label  \"No friends yet.\"");
            // The friend window is closed first, then the marriage window.
            single.Type("click " + Friends + "OnClickClose\nframes 30\nclick ui_singlemainwindow(Clone)/CloseBtn\nframes 30\n");

            Assert.Contains(Friends + "theFriendList", friends);
        }

        [Fact]
        public void WithoutAMateTheDungeonSaysSoAndAMateBuysAnEntryAndRaisesItsGrade()
        {
            const string Copy = Ui + "ui_marrycopywindow(Clone)/";
            PlayerRun single = m_players.InWorld("eve");
            // Without a mate, eve gets the notice instead of the dungeon window; the first
            // assertion checks that no dungeon path is on that screen.
            string mistake = Players.OpenFunction(single, 79033005, Notice + "\"Only mates can enter the couple dungeon.\"");
            PlayerRun cal = Mates()[0];
            // Coin 3 before buying; the final assertion expects it 20 lower after both the grade
            // raise and the extra entry.
            int jade = m_players.Role("cal").Coin(3);
            // The window's labels are filled as its answer comes: both waited for.
            Players.OpenFunction(cal, 79033005, Copy + "m_labBuyMore  \"Entries: 1/1\"");
            string dungeon = cal.WaitFor(Copy + "m_labCopyName  \"Lantern Bridge\"");
            // m_objCopyUp raises the dungeon's grade (its name turns to Willow Pond), and
            // m_objBuyMore asks to buy an entry, which is confirmed below.
            cal.Type("click " + Copy + "m_objCopyUp\nframes 30\nclick " + Copy + "m_objBuyMore\n");
            cal.WaitFor(Ui + Ask);
            cal.Type("click " + Ui + Ask + "\nframes 30\n");
            // After the purchase, the bought entry is counted above the shown limit, as 2/1.
            string bought = cal.WaitFor(Copy + "m_labBuyMore  \"Entries: 2/1\"");
            cal.Type("click " + Copy + "m_objClose\nframes 30\n");

            Assert.DoesNotContain(Copy, mistake);
            Assert.Contains(Copy + "m_labCopyName  \"Lantern Bridge\"", dungeon);
            Assert.Contains(Copy + "m_labBuyMore  \"Entries: 1/1\"", dungeon);
            Assert.Contains(Copy + "m_labCopyName  \"Willow Pond\"", bought);
            // Once the entry is bought, the buy button is no longer shown.
            Assert.DoesNotContain(Copy + "m_objBuyMore\n", bought);
            Assert.Equal(94000002, m_players.Role("cal").CopyGrade);
            Assert.Equal(jade - 20, m_players.Role("cal").Coin(3));
        }

        /// <summary>The role fights the wolves around it (the aim, the skill, a revival when they killed it) until its couple
        /// dungeon's run counts the kills.</summary>
        static void KillWolves(PlayerRun player, GameServer.RoleState role, int kills)
        {
            const string Cast = Ui + "ui_mainskillwindow(Clone)/Skill1/aBtn";
            const string Relive = "ui_resurrectionwindow(Clone)/m_aNearByReliveBtn\n";
            // The wait's predicate doubles as the fight loop: each time it is checked against a
            // fresh screen it sends one round of input, until the server's CopyKills reaches
            // kills.
            player.WaitFor(screen =>
            {
                if (role.CopyKills < kills)
                {
                    // The revival's window opens on the high root or the main one.
                    string relive = screen.Contains(High + Relive) ? High : screen.Contains(Ui + Relive) ? Ui : null;
                    // A shown revival window is answered first; otherwise ChangeAim picks a target
                    // and Skill1 is cast, and then 30 frames pass.
                    player.Type(relive != null ? "click " + relive + Relive + "frames 30\n" : "click " + Ui + "ui_mainwindow(Clone)/ChangeAim\nclick " + Cast + "\nframes 30\n");
                }
                return role.CopyKills >= kills;
            }, "the dungeon's kills");
        }

        [Fact]
        public void BothMatesAgreeToTheCoupleDungeonWhoseWolvesKilledByOneCountForBothAndGiveBothRewards()
        {
            const string Copy = Ui + "ui_marrycopywindow(Clone)/";
            const string Agree = Ui + "ui_rank_pvetipswindow(Clone)/";
            const string Over = Ui + "ui_marrycopyoverwindow(Clone)/";
            PlayerRun[] mates = Mates();
            GameServer.RoleState cal = m_players.Role("cal");
            GameServer.RoleState dan = m_players.Role("dan");
            // dan's entries before the runs; a refused ask followed by one run must spend exactly
            // one.
            int entries = dan.CopyTimes;
            int potions = cal.Count(30100001);
            // dan asks from his own dungeon window; cal then gets the agree window, which names
            // the dungeon and both mates.
            Players.OpenFunction(mates[1], 79033005, Copy + "m_objFight");
            mates[1].Click(Copy + "m_objFight");
            // A refusal closes both asks, and no entry is spent.
            string asked = mates[0].WaitFor(Agree + "m_uiTargetLabel  \"Couple dungeon-Lantern Bridge\"");
            // cal refuses; dan's ask closing as well shows that the refusal reached both.
            mates[0].Click(Agree + "refuceBtn");
            mates[1].WaitFor(screen => !screen.Contains(Agree), "the ask closed");
            // dan asks again, and this time both accept.
            mates[1].Click(Copy + "m_objFight");
            foreach (PlayerRun mate in mates)
            {
                mate.WaitFor(Agree + "acceptBtn");
                mate.Click(Agree + "acceptBtn");
            }
            foreach (GameServer.RoleState role in new[] { cal, dan })
            {
                // Each mate waits for its own client to load the dungeon map's config and for the
                // server to place its role on the dungeon map.
                mates[role == cal ? 0 : 1].WaitFor(screen => screen.Contains("\nMapConfig2001\n") && role.MapId == GameServer.GameSession.MarryCopyMap, "in the dungeon");
            }
            const string Kills = Ui + "ui_mainleftlistwindow(Clone)/subPanelHook/mainleftlistwindow_marrycopywindow(Clone)/m_labCount  ";
            // cal's side list starts at 0/3; dan does all the fighting.
            mates[0].WaitFor(Kills + "\"0/3\"");
            KillWolves(mates[1], dan, 3);
            // Dan's kills count on Cal's list too.
            mates[0].WaitFor(Kills + "\"3/3\"");
            // cal's result window with its leave button; this screen is kept for the double-reward
            // check.
            string passed = mates[0].WaitFor(Over + "m_objWinLeaveBtn");
            mates[0].Click(Over + "m_objWinLeaveBtn");
            // Leaving puts cal back on map 1001, on both the client and the server.
            mates[0].WaitFor(screen => screen.Contains("\nMapConfig1001\n") && cal.MapId == 1001, "back in town");

            Assert.Contains("m_lbName  \"" + Name("dan") + "\"", asked);
            Assert.Contains("m_lbName  \"" + Name("cal") + "\"", asked);
            Assert.Contains(Over + "m_objDoubleRewardRoot", passed);
            // cal's kill count is 3 although only dan fought.
            Assert.Equal(3, cal.CopyKills);
            // Lantern Bridge's single reward and the double one: three potions.
            Assert.Equal(potions + 3, cal.Count(30100001));
            Assert.Equal(entries - 1, dan.CopyTimes);
        }

        [Fact]
        public void ACoupleDungeonsRunShortOfItsKillsAtItsEndIsLost()
        {
            const string Agree = Ui + "ui_rank_pvetipswindow(Clone)/";
            const string Over = Ui + "ui_marrycopyoverwindow(Clone)/";
            PlayerRun[] mates = Mates("joy", "kit");
            GameServer.RoleState joy = m_players.Role("joy");
            int potions = joy.Count(30100001);
            // The run length is cut to 10 seconds so it ends with no kills; finally puts 600 back,
            // because the server is shared by every test of the class.
            m_players.Server.MarryCopySeconds = 10;
            try
            {
                // joy asks from the dungeon window, and both mates accept below.
                Players.OpenFunction(mates[0], 79033005, Ui + "ui_marrycopywindow(Clone)/m_objFight");
                mates[0].Click(Ui + "ui_marrycopywindow(Clone)/m_objFight");
                foreach (PlayerRun mate in mates)
                {
                    mate.WaitFor(Agree + "acceptBtn");
                    mate.Click(Agree + "acceptBtn");
                }
                // The losing window's leave countdown; this screen must not show the win result.
                string lost = mates[0].WaitFor(Over + "m_labLoseLeave  \"Leaving in");
                mates[0].Click(Over + "m_objLoseLeaveBtn");
                mates[0].WaitFor(screen => screen.Contains("\nMapConfig1001\n") && joy.MapId == 1001, "back in town");

                Assert.DoesNotContain(Over + "m_objResultWin\n", lost);
                // The lost run leaves joy with no entries, and the next assertion shows it gave no
                // potions.
                Assert.Equal(0, joy.CopyTimes);
                Assert.Equal(potions, joy.Count(30100001));
            }
            finally
            {
                m_players.Server.MarryCopySeconds = 600;
            }
        }

        [Fact]
        public void AMateStrengthensTheCouplesRingWithStonesUntilTooFewAreLeft()
        {
            const string Equip = Ui + "ui_marryequipwindow(Clone)/";
            const string Level = Equip + "equipCellLevel  ";
            PlayerRun single = m_players.InWorld("eve");
            // Without a mate, function 79033007 answers with the notice while the marriage window
            // stays open, which is why it is closed next.
            string mistakeAlone = Players.OpenFunction(single, 79033007, Notice + "\"You need a mate for this.\"");
            single.Type("click " + Marriage + "CloseBtn\nframes 30\n");
            PlayerRun cal = Mates()[0];
            // The ring starts at level 0; each strengthen click is then waited on until the label
            // shows the new level.
            string before = Players.OpenFunction(cal, 79033007, Level + "\"0级\"");
            cal.Click(Equip + "strongthenBtn");
            // The screen after the first raise shows the material count label checked below.
            string once = cal.WaitFor(Level + "\"1级\"");
            cal.Click(Equip + "strongthenBtn");
            cal.WaitFor(Level + "\"2级\"");
            // The third level costs three stones, more than are left.
            cal.Click(Equip + "strongthenBtn");
            // The refused third raise leaves the label at level 2 on the same screen.
            string mistake = cal.WaitFor(Notice + "\"Not enough materials.\"");
            cal.Type("click " + Equip + "closeBtn\nframes 30\n");

            Assert.Contains(Marriage + "CloseBtn", mistakeAlone);
            Assert.Contains(Equip + "m_uiMarriageEquipListTable/marryequipwindow_listmodel(Clone)/partName  \"Couple's Ring\"", before);
            Assert.Contains("marryequipwindowaterial_model(Clone)/itemNum  \"", once);
            Assert.Contains(Level + "\"2级\"", mistake);
            // The server's record for the couple's ring part, checked after the two raises.
            Assert.Equal(96000002, m_players.Role("cal").EquipLevels[95000001]);
        }

        [Fact]
        public void AMatesFirstSkillPositionOpensAtEquipmentLevelOneAndTakesTheFirstSkill()
        {
            const string Skills = Ui + "ui_marryskillwindow(Clone)/";
            const string Skill = Skills + "m_renlabexListControl/marryskillwindow_listmodel(Clone)/";
            PlayerRun single = m_players.InWorld("eve");
            // As in the equipment test, eve without a mate gets the notice, and the marriage
            // window is closed.
            string mistake = Players.OpenFunction(single, 79033006, Notice + "\"You need a mate for this.\"");
            single.Type("click " + Marriage + "CloseBtn\nframes 30\n");
            PlayerRun dan = Mates()[1];
            // The equipment's first level opens the first position.
            Players.OpenFunction(dan, 79033007, Ui + "ui_marryequipwindow(Clone)/strongthenBtn");
            dan.Type("click " + Ui + "ui_marryequipwindow(Clone)/strongthenBtn\nframes 30\n");
            // The label at level 1 is waited for, so the skill window opens after the raise has
            // taken effect.
            dan.WaitFor(Ui + "ui_marryequipwindow(Clone)/equipCellLevel  \"1级\"");
            dan.Type("click " + Ui + "ui_marryequipwindow(Clone)/closeBtn\nframes 30\n");
            // The skill window's screen, kept when the unlock button shows: it names the first
            // skill and the lock text of the next one.
            string skills = Players.OpenFunction(dan, 79033006, Skills + "m_TabSkillPosition/marryskillwindow_model(Clone)/m_objUnLockBtn");
            dan.Click(Skills + "m_TabSkillPosition/marryskillwindow_model(Clone)/m_objUnLockBtn");
            // Once the position is unlocked, the first skill offers m_objCanUse; pressing it turns
            // that into m_labHadUse.
            dan.WaitFor(Skill + "m_objCanUse");
            dan.Click(Skill + "m_objCanUse");
            string used = dan.WaitFor(Skill + "m_labHadUse");
            dan.Click(Skills + "m_objClose");

            Assert.Contains(Marriage + "CloseBtn", mistake);
            Assert.Contains(Skill + "m_labSkillName  \"Shared Strength\"", skills);
            Assert.Contains(Skill + "m_labCanNotUse  \"Opens at marriage level 2\"", skills);
            Assert.Contains(Skill + "m_labCanNotUse  \"Opens at marriage level 2\"", used);
            // The server's record that the position now holds the skill.
            Assert.Equal(97000001, m_players.Role("dan").SkillPositions[98000001]);
        }

        [Fact]
        public void AMateTakesTheWeeksKeepsakeOnceAndBuysItsBoxForJade()
        {
            const string Day = "ui_memorialdaywindow(Clone)/";
            const string Gift = "ui_memorialdaygiftwindow(Clone)/";
            PlayerRun dan = Mates()[1];
            int jade = m_players.Role("dan").Coin(3);
            int potions = m_players.Role("dan").Count(30100001);
            int roses = m_players.Role("dan").Count(30330001);
            // For dan, who has a mate, function 79033004 shows the keepsake window; the wait is
            // for the weekly box's take label.
            string week = Players.OpenFunction(dan, 79033004, Day + "m_weekendTimeDownLabel  \"Take the box\"");
            // The box's time left counts down each second: two more times shown after the first.
            Func<string, string> time = screen => screen.Split('\n').FirstOrDefault(line => line.Contains(Day + "m_monthItemTimeDownLabel  \""));
            var times = new List<string> { time(week) };
            // Two waits, each for a value not seen before, show the countdown changing twice after
            // the first reading.
            for (int i = 0; i < 2; i++)
            {
                times.Add(time(dan.WaitFor(screen => time(screen) != null && !times.Contains(time(screen)), "the box's time counting down")));
            }
            // Taking the weekly box turns its label into the seven-day wait.
            dan.Click(Day + "m_weekendItemPanel");
            string taken = dan.WaitFor(Day + "m_weekendTimeDownLabel  \"The next keepsake comes in 7 days.\"");
            // Taken this week: the code's notice of the days left, nothing sent.
            dan.Click(Day + "m_weekendItemPanel");
            string mistake = dan.WaitFor(Notice + "\"The next keepsake comes in 7 days.\"");
            // The month box opens its buy window, whose total and unit price (3) are checked
            // below.
            dan.Click(Day + "m_monthItemPanel");
            string offer = dan.WaitFor(Gift + "m_BtnBuy");
            // Quantity 2 at a price of 3 each: the final assertion expects 6 of coin 3 spent.
            dan.Type("type " + Gift + "m_aValueSetter/m_aInputNum 2\nframes 10\nclick " + Gift + "m_BtnBuy\n");
            // The week's state again (2611, after the boxes' roses): one box of three left.
            dan.WaitFor(Day + "m_monthItemPanel/m_LabelNumber  \"1\"\n");
            dan.Click(Marriage + "CloseBtn");

            // Before the purchase, the month box is a Red Rose box with 3 left.
            Assert.Contains(Day + "m_monthItemPanel/m_LabelName  \"Red Rose\"", week);
            Assert.Contains(Day + "m_monthItemPanel/m_LabelNumber  \"3\"", week);
            Assert.Contains(Day + "m_weekendTimeDownLabel  \"The next keepsake comes in 7 days.\"", mistake);
            Assert.Contains(Gift + "m_uiLabelTotalNum  \"3\"", offer);
            Assert.Contains(Gift + "m_uiNewPriceLabel  \"3\"", offer);
            // After the take and the purchase, dan has two potions and two roses more than at the
            // start.
            Assert.Equal(potions + 2, m_players.Role("dan").Count(30100001));
            Assert.Equal(roses + 2, m_players.Role("dan").Count(30330001));
            Assert.Equal(jade - 6, m_players.Role("dan").Coin(3));
            Assert.Contains(Day + "m_weekendItemPanel", taken);
        }

        [Fact]
        public void ARoseFromTheBagGoesToAFriendWhoseCharmAndFavorGrowAndAGiftNotHeldIsNotSent()
        {
            const string Gifts = Ui + "ui_giftsendwindow(Clone)/";
            const string Friend = Gifts + "memberTable/giftsendwindow_playermodel(Clone)/";
            PlayerRun cal = Mates()[0];
            // The rose comes from the shop; only that one is held, so a second one has to be
            // bought.
            Buy(cal, Rose);
            // The gift window opens listing dan, who has no favor yet.
            string window = Players.OpenFunction(cal, 79033008, Friend + "m_labelName  \"" + Name("dan") + "\"");
            // The normal-gift tab and the give button bring up a confirmation naming dan.
            cal.Type("click " + Gifts + "normalItemToggle\nframes 30\nclick " + Gifts + "buyNormalBtn\n");
            string ask = cal.WaitFor(Ui + "ui_commontooltipitemwindow(Clone)/RightBtnClick");
            cal.Click(Ui + "ui_commontooltipitemwindow(Clone)/RightBtnClick");
            // dan's row shows charm 5 once the rose has been given, and the favor text shown on
            // that screen is checked below.
            string given = cal.WaitFor(Friend + "m_labelGlamour  \"Charm: 5\"");
            // The friend's main window shows who gave what, a few seconds (1686).
            string got = Mates()[1].WaitFor(Ui + "ui_mainwindow(Clone)/m_objReceiveGiftPoint/mainwindow_gifttips(Clone)/m_uiGivePlayerName  \"" + Name("cal") + "\"");
            // The stuff tab's gift is one cal has none of: the notice comes without any confirm
            // window, as the mistake screen is checked for.
            cal.Type("click " + Gifts + "stuffItemToggle\nframes 30\nclick " + Gifts + "buyNormalBtn\nframes 10\n");
            string mistake = cal.WaitFor(Notice + "\"You have none of this gift.\"");
            // Back on the roses, none left: the one to give is to be bought, at the rose's price in the shop.
            cal.Click(Gifts + "normalItemToggle");
            // With no rose left, the cost label and its object appear in the normal panel.
            string cost = cal.WaitFor(Gifts + "normalItemSetPanel/giftCostLabel  \"5\"");
            cal.Click(Gifts + "closeBtn");

            Assert.Contains(Friend + "m_labelFriendly  \"No favor yet\"", window);
            Assert.Contains("m_uiLabelContent  \"Send this gift to " + Name("dan") + "?\"", ask);
            Assert.Contains(Friend + "m_labelFriendly  \"Acquaintance (favor 10)\"", given);
            Assert.DoesNotContain("ui_commontooltipitemwindow", mistake);
            Assert.Contains(Gifts + "normalItemSetPanel/giftCostObj\n", cost);
            Assert.Contains("mainwindow_gifttips(Clone)/m_uiReceiveGiftDetails  \"sent you a gift: Red Rose\"", got);
            Assert.Equal(0, m_players.Role("cal").Count(30330001));
            Assert.Equal(5, m_players.Role("dan").Charm);
            // Charm and favor on the server match the labels: 5 charm for dan, and 10 favor toward
            // cal.
            Assert.Equal(10, m_players.Role("dan").Favor[m_players.Role("cal").Info.roleId]);
        }

        [Fact]
        public void AHairpinGivenWithWordsReachesTheFriendAsAGiftMailWhoseThanksTakeItAndReachTheGiver()
        {
            const string Gifts = Ui + "ui_giftsendwindow(Clone)/";
            const string Received = Ui + "ui_giftreceivewindow(Clone)/";
            // Friends of their own: the gift's charm would count in the rose's test.
            FriendsWhoLoveEachOther("hal", "ivy");
            PlayerRun[] mates = { m_players.InWorld("hal"), m_players.InWorld("ivy") };
            // The hairpin is put in hal's bag on the server rather than bought.
            m_players.Server.SessionOf("hal").GiveItem(30330006, 1);
            Players.OpenFunction(mates[0], 79033008, Gifts + "stuffItemToggle");
            // Stuff tab, the words 'For you', then give; the confirmation is accepted and the
            // window closed.
            mates[0].Type("click " + Gifts + "stuffItemToggle\nframes 30\ntype " + Gifts + "messageInput For you\nclick " + Gifts + "buyNormalBtn\n");
            mates[0].WaitFor(Ui + "ui_commontooltipitemwindow(Clone)/RightBtnClick");
            mates[0].Type("click " + Ui + "ui_commontooltipitemwindow(Clone)/RightBtnClick\nframes 30\nclick " + Gifts + "closeBtn\n");
            // ivy's main window counts one gift waiting.
            mates[1].WaitFor(Ui + "ui_mainwindow(Clone)/m_objGiftPoint/mainwindow_giftreceive(Clone)/m_aNoticeCount  \"1\"");
            mates[1].Click(Ui + "ui_mainwindow(Clone)/m_objGiftPoint/mainwindow_giftreceive(Clone)");
            // The receive window's screen is kept for the giver's name and words.
            string gift = mates[1].WaitFor(Received + "m_btnThank");
            mates[1].Type("type " + Received + "m_uiThankTalk Lovely\nclick " + Received + "m_btnThank\n");
            // The window closing and ivy holding one hairpin show that the thanks also took the
            // gift.
            mates[1].WaitFor(screen => !screen.Contains(Received) && m_players.Role("ivy").Count(30330006) == 1, "the gift taken");

            Assert.Contains(Received + "m_uiPayOutGiftPlayerName  \"" + Name("hal") + "\"", gift);
            Assert.Contains(Received + "m_uiPayOutTalk  \"For you\"", gift);
            Assert.Equal(0, m_players.Role("hal").Count(30330006));
            // hal gets a mail with two content parameters, the second of which carries ivy's
            // thanks.
            Assert.Contains(m_players.Role("hal").Mails, mail => mail.mailContentParm.Count == 2 && mail.mailContentParm[1].context == "Lovely");
        }

        [Fact]
        public void TheFriendWindowsGiftGivesARoseFromTheBagToTheFriendChosen()
        {
            const string Gifts = Ui + "ui_friend_giftswindow(Clone)/";
            // fay and gus are a pair of their own, so the charm and favor counted here are gus's
            // alone.
            FriendsWhoLoveEachOther("fay", "gus");
            PlayerRun fay = m_players.InWorld("fay");
            Buy(fay, Rose);
            fay.Click(Ui + "ui_littlechatwindow(Clone)/OnClickFriend");
            // gus in the first friend row, which the give-gift button acts on.
            fay.WaitFor(FriendRow + "theName_label  \"" + Name("gus") + "\"");
            fay.Click(FriendWindow + "OnClickTheGiveGiftBtn");
            string gifts = fay.WaitFor(Gifts + "give_png\n");
            // A typed 0 is put back to 1, and 1 is what is given.
            fay.Type("type " + Gifts + "input_num 0\n");
            fay.Click(Gifts + "give_png");
            // The rose given (706 -> 121, 707): the code's notice; none left, a second is not sent.
            fay.WaitFor(Notice + "\"The gift was sent.\"");
            // The server's count of roses reaching 0 confirms the single rose left the bag.
            fay.WaitFor(screen => m_players.Role("fay").Count(30330001) == 0, "the rose given");
            // A second give with no rose left gets the too-few notice, and nothing is sent.
            fay.Click(Gifts + "give_png");
            string none = fay.WaitFor(Notice + "\"You have too few of this gift.\"");
            fay.Click(Gifts + "OnClickClose");
            // Gus's card (the friend window's View) lists the gifts he got (1593 -> 1594): the rose, from Fay.
            fay.Click(FriendWindow + "OnClickLook");
            fay.Click(Ui + "ui_playerinfo_mainwindow(Clone)/m_uiBtnLookObtainGiftDetails");
            // The history line names the giver and the count, 1, that the typed 0 was raised to.
            string got = fay.WaitFor("ui_playerinfo_giftdetailwindow(Clone)/m_uiGiftHistory/playerinfo_giftdetailmodel(Clone)/m_uiObtainGiftText  \""
                + Name("fay") + " gave 1 Red Rose.\"\n");

            Assert.Contains("ui_playerinfo_giftdetailwindow(Clone)/m_uiGiftTable/commonitem_smallitemmodel(Clone)/m_LabelName  \"Red Rose\"\n", got);
            Assert.Contains(Gifts + "gift_panel_pos/friend_giftsmodel(Clone)", gifts);
            // The same charm and favor as in the gift window's rose test, reached here through the
            // friend window.
            Assert.Equal(5, m_players.Role("gus").Charm);
            Assert.Equal(10, m_players.Role("gus").Favor[m_players.Role("fay").Info.roleId]);
            Assert.Contains(Gifts + "give_png\n", none);
        }
    }
}
