using System.Text.RegularExpressions;
using System.Threading.Tasks;
using Xunit;

namespace Game.Tests
{
    // The windows that items of the bag open: the rename card, the photo and the film, each bought in the shop and used
    // from the bag as a player does (Player against the stand-in server, one class fixture).
    public class RenamePhotoFilmTests : IClassFixture<Players>
    {
        const string Ui = Players.Ui;
        const string High = "UI Root 2dUI High/2dUI High Camera/";
        const string Notice = "commonnoticewindow_barea_itemtips(Clone)/m_ulableTxt  ";
        const string Bag = Ui + "ui_backpack_mainwindow(Clone)/";
        const string Use = High + "ui_comparewindow(Clone)/trsTips/ui_commonitemtipswindow(Clone)/m_uiTableMidRightBtnGroup/itemtips_detail_buttonmodel(Clone)/m_uiClickToggle";

        readonly Players m_players;

        public RenamePhotoFilmTests(Players players)
        {
            m_players = players;
        }

        /// <summary>The shop's n-th good bought, then used from the bag's cell (the bag lists its items by their itembase type,
        /// the greatest first: a good of type 1 after a new role's strengthening stones, of type 9).</summary>
        PlayerRun BuyAndUse(string user, int good, string cell = "")
        {
            const string Shop = Ui + "ui_shopwindow(Clone)/";
            PlayerRun player = m_players.InWorld(user);
            player.Click(Ui + "ui_mainwindow(Clone)/OnClickActivity");
            player.WaitFor(Shop + "OnBuyBtnClick");
            player.Type("click " + Shop + "m_uiTableItems/shopwindow_itemselectmodel(Clone)#" + good + "/m_uiBtnIcon\nframes 30\n"
                + "click " + Shop + "OnBuyBtnClick\nframes 60\nclick " + Ui + "ui_commonbigbgwindow(Clone)/CloseWindow\nframes 30\n"
                + "click " + Ui + "ui_mainwindow(Clone)/OnClickHead\nclick " + Bag + "OnClickNormalItems\nframes 30\n"
                + "click " + Bag + "m_aListControl/backpackwindow_itemmodel(Clone)" + cell + "/OnSelected\nclick " + Use + "\n");
            return player;
        }

        [Fact]
        public void ARenameCardUsedGivesTheRoleTheNameTypedAndAnEmptyNameIsRefused()
        {
            const string Rename = High + "ui_changenamewindow(Clone)/";
            PlayerRun fay = BuyAndUse("fay", 6, "#2");
            string window = fay.WaitFor(Rename + "OKBtn");
            fay.Type("click " + Rename + "OKBtn\nframes 10\n");
            string mistake = fay.WaitFor(Notice + "\"Enter a new name.\"");
            fay.Type("type " + Rename + "NameInput Fayette\nclick " + Rename + "OKBtn\n");
            string ask = fay.WaitFor(High + "ui_commontooltipwindow(Clone)/m_UILabelMsgContent");
            fay.Click(High + "ui_commontooltipwindow(Clone)/m_objRightBtn");
            string renamed = fay.WaitFor(screen => !screen.Contains(Rename), "the rename window closed");
            fay.Click(Ui + "ui_commonbigbgwindow(Clone)/CloseWindow");

            Assert.Contains(Rename + "ItemPanel/m_LabelName  \"Rename Card\"", window);
            Assert.Contains(Rename + "ItemPanel/m_LabelNumber  \"1\"", window);
            Assert.Contains(Rename + "NameInput  []", mistake);
            Assert.Contains("m_UILabelMsgContent  \"Change your name to Fayette?\"", ask);
            Assert.Contains("/m_uiLabelName  \"Fayette\"", renamed);
            Assert.Equal("Fayette", m_players.Role("fay").Info.roleName);
            Assert.Equal(0, m_players.Role("fay").Count(50000079));
        }

        [Fact]
        public void TheSettingsBoardsChangeNameOpensTheRenameWindowAndTheBoardShowsTheNewName()
        {
            const string Board = Ui + "ui_systemsetwindow(Clone)/m_aSystemSettingBoard/";
            PlayerRun kit = m_players.InWorld("kit");
            m_players.Server.SessionOf("kit").GiveItem(50000079, 1);
            kit.Click(Ui + "ui_littlechatwindow(Clone)/m_uiBtnSetting");
            kit.Click(Ui + "ui_systemsetwindow(Clone)/SystemSetting/m_uiToggleChoose");
            kit.Click(Board + "m_uiObjChangename");
            // The card's count, which the window shows again once the card given reaches the client (116); its name shows before.
            string window = kit.WaitFor("ui_changenamewindow(Clone)/ItemPanel/m_LabelNumber  \"1\"");
            kit.Type("type ui_changenamewindow(Clone)/NameInput Kittredge\nclick ui_changenamewindow(Clone)/OKBtn\n");
            kit.Click("ui_commontooltipwindow(Clone)/m_objRightBtn");
            string renamed = kit.WaitFor(Board + "m_uiRoleName  \"Kittredge\"");

            Assert.Contains("ui_changenamewindow(Clone)/ItemPanel/m_LabelName  \"Rename Card\"", window);
            Assert.DoesNotContain("ui_changenamewindow(Clone)", renamed);
            Assert.Equal("Kittredge", m_players.Role("kit").Info.roleName);
        }

        [Fact]
        public void ThePhotosRegionPickedAndConfirmedShowsItsTipAndUsesThePhotoAndAConfirmWithoutAPickIsWrong()
        {
            const string Photo = High + "ui_viewphotowindow(Clone)/";
            PlayerRun gus = BuyAndUse("gus", 7);
            string window = gus.WaitFor(Photo + "m_objSure");
            gus.Click(Photo + "m_objSure");
            string mistake = gus.WaitFor(Photo + "m_uiLabelLose  \"That is not the place in the photo.\"");
            // A pick counts once the wrong confirm's look (the magnifier, then the tip) is over.
            string picked = gus.ClickUntil(Photo + "m_objCollider", Photo + "Region9/m_trsSelect");
            gus.Click(Photo + "m_objSure");
            // The right pick shows the photo's found tip (the third text of its para1) before the photo is used.
            gus.WaitFor(Photo + "m_uiLabelSuccess  \"You found it: the photo was taken at the edge of the town.\"");
            // Used: the window closes and the bag's cell of one photo is gone.
            gus.WaitFor(screen => !screen.Contains(Photo) && !screen.Contains("backpackwindow_itemmodel(Clone)/uiLabelNumber  \"1\""), "the photo used");
            gus.Click(Ui + "ui_commonbigbgwindow(Clone)/CloseWindow");

            Assert.Contains(Photo + "m_uiDescription  \"An old photo of Stone Town. Where was it taken?\"", window);
            Assert.Contains(Photo + "m_objSure", picked);
            // The wrong confirm sent nothing: the photo is used once, by the right pick.
            Assert.Equal(0, m_players.Role("gus").Count(30330004));
            Assert.Contains(Photo, mistake);
        }

        [Fact]
        public void TheFilmPlaysNothingSoItsClueButtonClosesTheWindowAndTheFilmStays()
        {
            const string Film = High + "ui_viewvideowindow(Clone)/";
            PlayerRun hal = BuyAndUse("hal", 8);
            string window = hal.WaitFor(Film + "m_objPauseOrPlayRoot");
            hal.Type("click " + Film + "m_objPauseOrPlayRoot\nframes 30\nclick " + Film + "m_objPauseOrPlayRoot\nframes 10\n");
            string paused = hal.WaitFor(Film + "m_uiButtonFindClue");
            hal.Click(Film + "m_uiButtonFindClue");
            hal.WaitFor(screen => !screen.Contains(Film), "the film window closed");
            hal.Click(Ui + "ui_commonbigbgwindow(Clone)/CloseWindow");

            Assert.Contains(Film + "m_uiLabelTime  \"00:00/00:00\"", window);
            Assert.Contains(Film + "m_objXueHua", window);
            Assert.Contains(Film + "m_objPause", paused);
            Assert.Equal(1, m_players.Role("hal").Count(30330005));
        }

        [Fact]
        public void AHornBelowLevel13IsRefusedAndFromLevel13ItsLineShowsOverEveryRolesMainWindow()
        {
            const string Horn = High + "ui_hornwindow(Clone)/";
            const string BigChat = Ui + "ui_bigchatwindow(Clone)/";
            const string Hook = Ui + "ui_mainwindow_hornhookwindow(Clone)/HornChatNoticeTS/hornhookwindow_hornchatmodel(Clone)/CurChatItem/";
            PlayerRun ivy = BuyAndUse("ivy", 10, "#2");
            string window = ivy.WaitFor(Horn + "m_objSendWordBtn");
            ivy.Type("type " + Horn + "m_uiInputBox Hello all\nclick " + Horn + "m_objSendWordBtn\n");
            string mistake = ivy.WaitFor(Notice + "\"Reach level 13 to speak on the horn.\"");
            ivy.Click(Horn + "m_objCloseBtn");
            ivy.WaitFor(screen => !screen.Contains(Horn), "the horn window closed");
            ivy.Click(Ui + "ui_commonbigbgwindow(Clone)/CloseWindow");
            int held = m_players.Role("ivy").Count(30330007);
            // Another role of the class's server, played now, gets the line too.
            PlayerRun hal = m_players.InWorld("hal");
            // What levels 1 to 12 need (playerlevel: 1000 a level more each): the chat window's horn button shows.
            m_players.Server.SessionOf("ivy").AddExp(78000);
            ivy.WaitFor(Players.MainWindow + "  \"13\"\n");
            ivy.Click(Ui + "ui_littlechatwindow(Clone)/m_objOpenBigChat");
            ivy.Click(BigChat + "m_objHornBtn");
            // Over the chat window the horn window opens on the main layer.
            ivy.Type("type " + Ui + "ui_hornwindow(Clone)/m_uiInputBox Hello all\nclick " + Ui + "ui_hornwindow(Clone)/m_objSendWordBtn\n");
            // The line shows for 4 s over each main window (both watched at once), with its sender's name and level.
            Task<string> own = Task.Run(() => ivy.WaitFor(Hook + "m_trsChatRoot/Label(Clone)  \"Hello all\""));
            string line = hal.WaitFor(Hook + "m_trsChatRoot/Label(Clone)  \"Hello all\"");
            own.Wait();
            int afterLine = m_players.Role("ivy").Count(30330007);
            // With another horn, a second line within the horn's minute of cool-down (gameconfig's horn) is refused with the
            // seconds left, and sends nothing.
            m_players.Server.SessionOf("ivy").GiveItem(30330007, 1);
            // While the level-up window shows, the code drops notices.
            ivy.WaitFor(screen => screen.Contains(Ui + "ui_hornwindow(Clone)/m_lbHornItemCount  \"1\"") && !screen.Contains("/ui_levelupwindow(Clone)\n"),
                "the second horn, the level-up window closed");
            ivy.Type("type " + Ui + "ui_hornwindow(Clone)/m_uiInputBox Again\nclick " + Ui + "ui_hornwindow(Clone)/m_objSendWordBtn\n");
            ivy.WaitFor(Notice + "\"You can speak on the horn again in ");
            ivy.Type("click " + Ui + "ui_hornwindow(Clone)/m_objCloseBtn\nclick " + BigChat + "m_objCloseBtn\n");

            Assert.Contains(Horn + "m_lbHornItemCount  \"1\"", window);
            Assert.Contains(Horn + "m_uiInputBox  [Hello all]", mistake);
            // The refused line sent nothing: the horn was still held after it, and the line from level 13 took it.
            Assert.Equal(1, held);
            Assert.Equal(0, afterLine);
            Assert.Equal(1, m_players.Role("ivy").Count(30330007));
            Assert.Contains(Hook + "m_uiLevel  \"13\"", line);
            // The sender's name in its sex's colour.
            Assert.Matches(Regex.Escape(Hook + "m_uiLabelName  \"[") + "[0-9a-f]{6}]" + Regex.Escape(m_players.Role("ivy").Info.roleName + "[-]\""), line);
            Assert.Contains(Hook + "m_uiLevel  \"13\"", own.Result);
        }
    }
}
