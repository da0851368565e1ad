/*
 * Plays recruiting, recall, the returning days' rewards and the chat's @ picker with two or more
 * clients per test. It checks what one role's action shows in another role's window and what the
 * server records. A code one role enters changes the owner's window, so those tests wait on the
 * owner's screen. EnterCode sends a refused code first and then the real one, returning the
 * refusal's snapshot. One Players fixture serves the class, so ann and bob keep their state
 * between tests.
 */
using System;
using Xunit;

namespace Game.Tests
{
    // Recruiting, recall, the returning days and the chat's @ names, played from the world by two roles on one stand-in
    // server (Players): the function menu's windows and the chat window as the code opens them.
    public class RecruitRecallAtTests : IClassFixture<Players>
    {
        const string Ui = Players.Ui;
        const string Code = Ui + "ui_cdkwindow(Clone)/";
        /// <summary>
        /// The notice fragment has no root, so it matches a notice line wherever the notice window
        /// sits.
        /// </summary>
        const string Notice = "commonnoticewindow_barea_itemtips(Clone)/m_ulableTxt  ";
        const string BigChat = Ui + "ui_bigchatwindow(Clone)/";
        const string Picker = Ui + "ui_bigchat_checkwindow(Clone)/";

        readonly Players m_players;

        public RecruitRecallAtTests(Players players)
        {
            m_players = players;
        }


        /// <summary>
        /// Expected lines hold the role's name as the server has it, so it is read here, not
        /// hard-coded.
        /// </summary>
        string Name(string user)
        {
            return m_players.Role(user).Info.roleName;
        }

        /// <summary>The code window of the recruit or recall window: a mistaken code, then the owner's code.</summary>
        static string EnterCode(PlayerRun player, string window, string code)
        {
            // Type sends a script of clicks, typed text and frame waits. The dash in R-1 breaks
            // the letters-and-digits rule, so the code is refused.
            player.Type("click " + window + "m_objGetRewardBtn\n"
                + "type " + Code + "m_uiInput R-1\nclick " + Code + "m_objGetBtn\nframes 10\n");
            string mistake = player.WaitFor(Notice + "\"A code holds only letters and digits.\"");
            player.Type("type " + Code + "m_uiInput " + code + "\nclick " + Code + "m_objGetBtn\nframes 30\n");
            // The code window closing ends the helper, so the caller's next wait starts after the
            // code was sent.
            player.WaitFor(screen => !screen.Contains(Code), "the code window closed");
            return mistake;
        }

        [Fact]
        public void ARecruitCodeEnteredJoinsTheOwnersListWhoseRewardGoesToTheBag()
        {
            const string Window = Ui + "ui_recruitwindow(Clone)/";
            const string Row = Window + "m_tableReWard/recruitwindow_rewardmodel(Clone)/";
            PlayerRun ann = m_players.InWorld("ann");
            PlayerRun bob = m_players.InWorld("bob");
            int annId = m_players.Role("ann").Info.roleId;
            string before = Players.OpenFunction(ann, 79033001, Window + "m_labRecruitCount  \"Recruited: 0\"");
            Players.OpenFunction(bob, 79033001, Window + "m_objGetRewardBtn");
            // R followed by ann's role id is ann's own code, as her window shows it below.
            string mistake = EnterCode(bob, Window, "R" + annId);
            // The count rises on ann's screen, not bob's, because the server pushes the recruit to
            // the code's owner.
            string after = ann.WaitFor(Window + "m_labRecruitCount  \"Recruited: 1\"");
            ann.Click(Row + "m_uiGetBtn");
            // Taking the reward lowers the row from 3/3 to 2/3 and removes its get button.
            string taken = ann.WaitFor(Row + "m_lababGetCount  \"Left: 2/3\"");
            ann.Click(Window + "m_objClose");
            bob.Click(Window + "m_objClose");

            Assert.Contains(Window + "m_labRecruit  \"My recruit code: R" + annId + "\"", before);
            Assert.Contains(Row + "m_uiLabel  \"A recruit reaches level 1\"", before);
            Assert.Contains(Row + "m_lababGetCount  \"Left: 3/3\"", before);
            Assert.DoesNotContain(Row + "m_uiGetBtn\n", before);
            Assert.Contains(Notice, mistake);
            Assert.Contains("recruitwindow_namemodel(Clone)/m_uiDes  \"" + Name("bob") + " joined with your recruit code.\"", after);
            Assert.Contains(Row + "m_uiGetBtn\n", after);
            Assert.DoesNotContain(Row + "m_uiGetBtn\n", taken);
            // The server lists bob's id as ann's one recruit.
            Assert.Equal(new[] { m_players.Role("bob").Info.roleId }, m_players.Role("ann").Recruits);
            Assert.Equal(2, m_players.Role("ann").Count(30100001));
        }

        [Fact]
        public void ARecallCodeEnteredCountsTheRoleBackAndTheFirstRewardIsTakenOnce()
        {
            const string Window = Ui + "ui_recallwindow(Clone)/";
            const string Row = Window + "m_tableReWard/recallwindow_rewardmodel(Clone)/";
            PlayerRun ann = m_players.InWorld("ann");
            PlayerRun bob = m_players.InWorld("bob");
            int bobId = m_players.Role("bob").Info.roleId;
            string before = Players.OpenFunction(bob, 79033002, Window + "m_labRecallCount  \"Recalled: 0\"");
            Players.OpenFunction(ann, 79033002, Window + "m_objGetRewardBtn");
            // Ann enters bob's code, C followed by bob's role id.
            EnterCode(ann, Window, "C" + bobId);
            string after = bob.WaitFor(Window + "m_labRecallCount  \"Recalled: 1\"");
            // Bob's potions are counted before taking, so the assert can check exactly one more.
            int potions = m_players.Role("bob").Count(30100001);
            bob.Click(Row + "m_uiGetBtn");
            bob.WaitFor(screen => !screen.Contains(Row + "m_uiGetBtn\n"), "the reward taken");
            ann.Click(Window + "m_objClose");
            bob.Click(Window + "m_objClose");

            Assert.Contains(Window + "m_labRecall  \"My recall code: C" + bobId + "\"", before);
            Assert.Contains(Row + "m_uiLabel  \"Friends recalled: 1\"", before);
            Assert.Contains(Row + "m_uiLabel  \"Friends recalled: 3\"", before);
            Assert.Contains("/m_uiDes  \"" + Name("ann") + " came back with your recall code.\"", after);
            Assert.Equal(potions + 1, m_players.Role("bob").Count(30100001));
            // RecallTaken[1] at 1 means the first tier was taken once.
            Assert.Equal(1, m_players.Role("bob").RecallTaken[1]);
        }

        [Fact]
        public void TheFirstReturningDayIsTakenAndADayNotReachedIsRefused()
        {
            // Without an index the path is the first day's row; "#2" below selects the second.
            const string Day = Ui + "ui_backwindow(Clone)/m_ListControl/backwindow_rewardmodel(Clone)";
            PlayerRun cal = m_players.InWorld("cal");
            string days = Players.OpenFunction(cal, 79033003, Day + "/m_objCanGet");
            cal.Click(Day + "/m_uiGetBtn");
            string taken = cal.WaitFor(Day + "/m_objGeted");
            // The second day is not reached: the code sends it, the server refuses it, it stays a later day.
            cal.Click(Day + "#2/m_uiGetBtn");
            cal.Click(Ui + "ui_backwindow(Clone)/m_objClose");
            // Reopening reloads the days from the server, which still shows only the first as
            // taken.
            string again = Players.OpenFunction(cal, 79033003, Day + "/m_objGeted");
            cal.Click(Ui + "ui_backwindow(Clone)/m_objClose");

            Assert.Contains(Day + "/m_uiLabel  \"Day 1\"", days);
            Assert.Contains(Day + "/m_uiLabel  \"Day 7\"", days);
            Assert.Contains(Day + "/m_ItemGood/m_LabelName  \"Healing Potion\"", days);
            Assert.Contains(Day + "/m_objLaterGet", days);
            Assert.Contains(Day + "/m_objLaterGet", taken);
            Assert.Contains(Day + "/m_objLaterGet", again);
            Assert.Equal(new[] { 1 }, m_players.Role("cal").BackDaysTaken);
            Assert.Equal(1, m_players.Role("cal").Count(30100001));
        }

        [Fact]
        public void TheAtButtonListsTheRolesOfTheMapAndTheLineNamesTheOneChosen()
        {
            PlayerRun dan = m_players.InWorld("dan");
            PlayerRun eve = m_players.InWorld("eve");
            string eveName = Name("eve");
            // Both clients open the big chat, so dan's line can be awaited on eve's screen too.
            foreach (PlayerRun player in new[] { dan, eve })
            {
                player.Click(Ui + "ui_littlechatwindow(Clone)/m_objOpenBigChat");
                player.WaitFor(BigChat + "m_aAtBtn");
            }
            // The private channel is chosen first, so @ gives the refusal notice and no picker.
            dan.Type("click " + BigChat + "ChannelPrivateWaitChoose/m_uiToggleChoose\nframes 30\nclick " + BigChat + "m_aAtBtn\nframes 10\n");
            string mistake = dan.WaitFor(Notice + "\"Roles can be named with @ only in the world and union channels.\"");
            dan.Type("click " + BigChat + "ChannelWorld/m_uiToggleChoose\nframes 30\nclick " + BigChat + "m_aAtBtn\n");
            // Switched to the world channel, @ opens the picker listing eve as a role of the map.
            string picker = dan.WaitFor(Picker + "m_listControl/bigchat_check_list(Clone)/m_LabelName  \"" + eveName + "\"");
            // The picker's search keeps the roles whose name holds the text: eve alone.
            dan.Type("type " + Picker + "m_uiInputBox " + eveName + "\nclick " + Picker + "m_objFind\nframes 30\n");
            dan.WaitFor(screen => screen.Contains(Picker + "m_listControl/bigchat_check_list(Clone)/m_LabelName  \"" + eveName + "\"")
                && !screen.Contains(Picker + "m_listControl/bigchat_check_list(Clone)/m_LabelName  \"" + Name("ann") + "\""), "eve found");
            // Ticking the found row and confirming puts {@name} into dan's input box, awaited
            // next.
            dan.Type("click " + Picker + "m_listControl/bigchat_check_list(Clone)/m_uiToggle\nframes 10\nclick " + Picker + "m_objSure\nframes 30\n");
            dan.WaitFor(BigChat + "m_uiInputBox  [{@" + eveName + "}]");
            dan.Click(BigChat + "m_objSendWordBtn");
            string line = "/Label(Clone)  \"[c][ff8e01]{@" + eveName + "}[-][/c]\"";
            string named = eve.WaitFor(line);
            dan.WaitFor(line);
            dan.Click(BigChat + "m_objCloseBtn");
            eve.Click(BigChat + "m_objCloseBtn");

            Assert.DoesNotContain(Picker, mistake);
            Assert.Contains(Picker + "m_listControl/bigchat_check_list(Clone)/m_uiRelation  \"Nearby\"", picker);
            // The search starts at the picker's first line, so dan's name elsewhere on screen is
            // not counted. IndexOf cannot return -1 here, because the picker snapshot was awaited
            // with that path.
            Assert.DoesNotContain("  \"" + Name("dan") + "\"", picker.Substring(picker.IndexOf(Picker, StringComparison.Ordinal)));
            Assert.Contains("otherpeoplechat_model(Clone)", named);
        }
    }
}
