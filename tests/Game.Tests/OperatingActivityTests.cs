using System;
using System.Linq;
using GameServer;
using Xunit;

namespace Game.Tests
{
    // The operating activities, played from the world (Players: Player processes against one stand-in server): the
    // operate-activity window, the questionnaires and the pop-up adverts.
    public class OperatingActivityTests : IClassFixture<Players>
    {
        const string Main = Players.Ui + "ui_mainwindow(Clone)";
        const int Potion = 30100001;
        const string Tooltip = Players.Ui + "ui_commontooltipwindow(Clone)";

        readonly Players m_players;

        public OperatingActivityTests(Players players)
        {
            m_players = players;
        }

        [Fact]
        public void OperateActivityWindowGivesTheLevelGiftAndAsksToRechargeForTheJadeGift()
        {
            const string Window = Players.Ui + "ui_operatewindow(Clone)";
            const string Row = Window + "/thePanel_ts/cumulativerechargewindow(Clone)/thePanel_ts/operatewindow_cumulativerechargemodel(Clone)";
            PlayerRun ann = m_players.InWorld("ann");
            int potions = m_players.Role("ann").Count(Potion);

            string gifts = Players.OpenFunction(ann, 79000132, Row + "/thedesLabel  \"Buy for 500 Jade\"\n");
            ann.Click(Players.RowOf(gifts, Row, "/thedesLabel  \"Reach level 1\"") + "/GetBtn");
            ann.WaitFor(Row + "/theConditionHaveGet  \"Taken\"\n");
            // The Jade gift costs more than the role's 100 Jade: the code asks to recharge and sends nothing.
            ann.Click(Players.RowOf(ann.Show(), Row, "/thedesLabel  \"Buy for 500 Jade\"") + "/GetBtn");
            ann.WaitFor(Tooltip + "/m_UILabelMsgContent  \"Not enough Jade. Go to recharge?\"\n");
            ann.Click(Tooltip + "/m_objLeftBtn");
            ann.Click(Window + "/theCloseClick_Obj");
            ann.WaitFor(screen => !screen.Contains(Window), "the window closed");

            Assert.Contains(Window + "/theTitle_ts/operate_togelmodel(Clone)/theTitleLabel  \"Level gifts\"\n", gifts);
            Assert.Contains(Row + "/thedesLabel_add  \"9 levels to go\"\n", gifts);
            RoleState role = m_players.Role("ann");
            Assert.Equal(potions + 2, role.Count(Potion));
            Assert.Equal(100, role.Coin(3));
        }

        [Fact]
        public void QuestionnaireTakesTheAnswersAndGivesItsRewardForEachRightOne()
        {
            const string Window = Players.Ui + "ui_event_questionnairewindow(Clone)";
            // The question stage's widgets are inside its root, which the code hides after the last answer.
            const string Question = Window + "/mTrsQues";
            const string Option = Question + "/mQuesList/questionnaire_optionsmodel(Clone)";
            // The questionnaire's window has no close button: a role of its own.
            PlayerRun quinn = m_players.InWorld("quinn");

            string first = Players.OpenFunction(quinn, 79000106, Question + "/mContent  \"How did you hear of the game?\"\n");
            quinn.Click(Question + "/mNextQues");
            quinn.WaitFor(Players.Notice + "  \"Choose an answer first.\"\n");
            // The first question's right answer is its second option; the second's is its first, which with the third is wrong.
            quinn.Click(Option + "#2/mToggle");
            quinn.Click(Question + "/mNextQues");
            quinn.WaitFor(Question + "/mTitle  \"Question 2/2\"\n");
            quinn.Click(Option + "/mToggle");
            quinn.Click(Option + "#3/mToggle");
            quinn.Click(Question + "/mNextQues");
            // Once the server's state says the reward waits (1143, after the last answer), the result lists it and its join
            // button takes it; it is pressed until the code closes the function, as it does with the reward taken.
            const string Result = Window + "/mTrsQun/questionnaire_resultmodel(Clone)";
            string result = quinn.WaitFor(Result + "/mBtnLabel  \"Take reward\"\n");
            bool menu = false;
            quinn.WaitFor(screen =>
            {
                bool closed = screen.Contains(Players.Menu + "/Func79000030/") && !screen.Contains(Players.Menu + "/Func79000106/");
                if (!closed && screen.Contains(Result + "/mJoin\n"))
                {
                    quinn.Click(Result + "/mJoin");
                }
                // The function that opened closed the menu: it is opened again, once (it opens frames later), to show the
                // function's row gone.
                if (!menu && !screen.Contains(Players.Menu + "\n"))
                {
                    menu = true;
                    quinn.Click(Players.Ui + "ui_mainwindow(Clone)/OnClickMenu");
                }
                return closed;
            }, "the questionnaire's function closed");

            Assert.Contains(Question + "/mType  \"Single choice\"\n", first);
            Assert.DoesNotContain(Question, result);
            Assert.Contains(Result + "/mRewardsRoot/commonitem_smallitemmodel(Clone)/m_LabelName  \"Healing Potion\"\n", result);
            Assert.Contains(Option + "/mAnswer  \"From an advert\"\n", first);
            RoleState role = m_players.Role("quinn");
            Assert.Equal(1, role.QuestionsRight);
            // One for the right answer, three the result listed.
            Assert.Equal(4, role.Count(Potion));
        }

        [Fact]
        public void OperatingQuestionnaireOpensFromTheHudKeepsTheAnswersAndGivesItsReward()
        {
            const string Window = Players.Ui + "ui_questionnairewindow(Clone)";
            const string Option = Window + "/m_uiSelectQuestionTable/choice_itemselectmodel(Clone)";
            const string Button = Players.Ui + "ui_mainleftlistwindow(Clone)/m_uiOperateQuestionnaireRoot/m_uiBtnOperateQuestionnaire";
            const string Entrance = Players.Ui + "ui_mainleftlistwindow(Clone)/m_uiOperateQuestionnaireRoot";
            PlayerRun ann = m_players.InWorld("ann");
            int potions = m_players.Role("ann").Count(Potion);

            ann.Click(Button);
            ann.Click(Window + "/m_uiBtnStartAnswer");
            string first = ann.WaitFor(Window + "/m_uiQuestionDesL  \"How often do you play?\"\n");
            ann.Click(Window + "/m_uiBtnNextQuestion");
            ann.WaitFor(Players.Notice + "  \"Choose one option.\"\n");
            ann.Click(Option + "#2/m_uiSelectBtn");
            ann.Click(Window + "/m_uiBtnNextQuestion");
            ann.WaitFor(Window + "/m_uiQuestionTypeL  \"Multiple choice\"\n");
            ann.Click(Option + "/m_uiSelectBtn");
            ann.Click(Option + "#3/m_uiSelectBtn");
            ann.Click(Window + "/m_uiBtnCertain");
            ann.Click(Tooltip + "/m_objRightBtn");
            // The finish button takes clicks once the server has the answers and the window hides the commit button.
            ann.WaitFor(screen => screen.Contains(Window + "/m_uiBtnCertainFinish\n") && !screen.Contains(Window + "/m_uiBtnCertain\n"), "the answers taken");
            ann.Click(Window + "/m_uiBtnCertainFinish");
            // With its reward taken the questionnaire is done: its window and its HUD entrance go.
            ann.WaitFor(screen => !screen.Contains(Window) && !screen.Contains(Entrance), "the questionnaire done");

            Assert.Contains(Option + "/m_uiOptionDesL  \"Each week\"\n", first);
            RoleState role = m_players.Role("ann");
            Assert.Equal(new[] { "2" }, role.OperateAnswers[97035003]);
            Assert.Equal(new[] { "1", "3" }, role.OperateAnswers[97035004]);
            Assert.Equal(potions + 3, role.Count(Potion));
        }

        [Fact]
        public void PopUpAdvertShowsTheAdvertsOfTheRolesLevelAndOpensItsWindow()
        {
            const string Pop = Players.Ui + "ui_operate_popwindow(Clone)";
            const string Activities = Players.Ui + "ui_event_eventmainwindow(Clone)";
            PlayerRun ann = m_players.InWorld("ann");

            Players.OpenFunction(ann, 79003501, Pop + "/AdvClick\n");
            // Its picture comes once the advert table is downloaded; its click opens the advert's window (the activities).
            ann.ClickUntil(Pop + "/AdvClick", Activities + "/m_traCloseCollider\n");
            ann.Click(Pop + "/CloseBtn");
            // The second advert is for level 30: a new role sees one, and the close ends the pop-up.
            ann.WaitFor(screen => !screen.Contains(Pop), "the pop-up closed");
            ann.Click(Activities + "/m_traCloseCollider");
            ann.WaitFor(screen => !screen.Contains(Activities), "the activities closed");
            // A new role has a fraud warning to read (631's lieTipsNum): the chat's first opening shows it, read (2692) as it
            // shows; its close leaves the chat, whose close (taken once its opening's tween is over) closes it.
            const string Chat = Players.Ui + "ui_bigchatwindow(Clone)";
            ann.Click(Players.Ui + "ui_littlechatwindow(Clone)/m_objOpenBigChat");
            ann.WaitFor(screen => screen.Contains(Pop + "/CloseBtn\n") && m_players.Role("ann").FraudWarnings == 0, "the warning read");
            ann.Click(Pop + "/CloseBtn");
            ann.WaitFor(screen => !screen.Contains(Pop) && screen.Contains(Chat + "\n"), "the warning closed");
            ann.WaitFor(screen =>
            {
                bool open = screen.Contains(Chat + "\n");
                if (open)
                {
                    ann.Type("click " + Chat + "/m_objCloseBtn\nframes 30\n");
                }
                return !open;
            }, "the chat closed");
        }

        [Fact]
        public void NewFunctionPreviewListsThePeakFunctionsAndOpensTheOnesTheRolesPeakLevelReaches()
        {
            const string Window = Players.Ui + "ui_noticewindow(Clone)";
            const string Card = Window + "/m_uiTable/noticewindow_activitymodel(Clone)";
            const string Wings = Players.Ui + "ui_beishi_mainwindow(Clone)";
            const string Help = Players.Ui + "ui_commonexplainwindow(Clone)/";
            PlayerRun ann = m_players.InWorld("ann");

            string cards = Players.OpenFunction(ann, 79003502, Card + "/m_aFuncOpenLv  \"Opens at peak level 200\"\n");
            // The hexagrams want peak level 200: the code's notice, and nothing opens.
            ann.Click(Card + "#2/m_aBtnMiddle");
            ann.WaitFor(Players.Notice + "  \"Your peak level is too low for this.\"\n");
            ann.Click(Card + "/m_aBtnMiddle");
            ann.WaitFor(Wings + "/m_aPreviewPanel/m_labelName  \"Feather wings\"\n");
            ann.Click(Wings + "/m_objClose");
            // The help button's page (PeakNewFunc, the declared PeakOpenDes).
            string help = ann.ClickUntil(Window + "/helpBtn", Help + "m_aTitle  \"New functions\"\n");
            ann.Click(Help + "m_aObjClose");
            ann.WaitFor(screen => !screen.Contains(Help + "m_aObjClose\n"), "the help page closed");
            ann.Click(Window + "/m_aObjClose");
            ann.WaitFor(screen => !screen.Contains(Window + "\n") && !screen.Contains(Wings + "\n"), "the windows closed");

            Assert.Contains(Card + "/m_aRewardLabel  \"Wings: new looks for your back.\"\n", cards);
            Assert.Contains(Help + "m_aTable/commonexplainwindow_model(Clone)/m_aTitleLabel  \"New functions\"\n", help);
            Assert.Contains(Window + "/myLevelLabel  \"1\"\n", cards);
        }

        [Fact]
        public void AdvertisementShowsTheComingFunctionAndGivesItsTasksRewardsInOrder()
        {
            const string Main = Players.Ui + "ui_main_advertisementwindow(Clone)";
            const string Tasks = Players.Ui + "ui_task_advertisementwindow(Clone)";
            PlayerRun ann = m_players.InWorld("ann");
            int potions = m_players.Role("ann").Count(Potion);

            string advert = Players.OpenFunction(ann, 79003503, Main + "/m_uiContentLabel  \"The wings are coming: gather their gifts before they open.\"\n");
            ann.Click(Main + "/m_uiSearchBtn");
            // The third, level 30, is not done yet (RewardStaus NoGet: its lock, its text not green).
            string tasks = ann.WaitFor(Tasks + "/m_ltItemPanel2/m_uiActivityContentLabel  \"Reach level 30 (level 1 now)\"\n");
            // The second task is done too, but the first is not taken yet: the code's notice, and nothing is sent.
            ann.Click(Tasks + "/m_ltItemPanel1/m_uiButton");
            ann.WaitFor(Players.Notice + "  \"Take the rewards before this one first.\"\n");
            ann.Click(Tasks + "/m_ltItemPanel0/m_uiButton");
            ann.WaitFor(Tasks + "/m_ltItemPanel0/m_uiHasGotObj\n");
            ann.Click(Tasks + "/m_uiCloseBtn");
            ann.WaitFor(screen => !screen.Contains(Tasks + "\n") && !screen.Contains(Main + "\n"), "the windows closed");

            Assert.Contains(Main + "/m_uiAwardTable/commonitem_smallitemmodel(Clone)/m_LabelName  \"Healing Potion\"\n", advert);
            Assert.DoesNotContain(Tasks + "/m_ltItemPanel0/m_uiHasGotObj\n", tasks);
            Assert.Contains(Tasks + "/m_ltItemPanel2/m_uiLockObj\n", tasks);
            Assert.DoesNotContain(Tasks + "/m_ltItemPanel1/m_uiLockObj\n", tasks);
            RoleState role = m_players.Role("ann");
            Assert.Equal(new[] { 1 }, role.PreheatTaken);
            Assert.Equal(potions + 1, role.Count(Potion));
        }

        [Fact]
        public void FestivalVoteCountsOneVoteARoleADay()
        {
            const string Window = Players.Ui + "ui_festivalevent_mainwindow(Clone)";
            const string Harvest = Window + "/uiActivityFestivalItemPanels1";
            const string Snow = Window + "/uiActivityFestivalItemPanels2";
            PlayerRun ann = m_players.InWorld("ann");

            string festivals = Players.OpenFunction(ann, 79003504, Snow + "/uiFestivalProgressLabel  \"Votes: 0\"\n");
            ann.Click(Harvest + "/uiVoteBtn");
            ann.WaitFor(Harvest + "/uiFestivalProgressLabel  \"Votes: 1\"\n");
            // A second vote on the same day is not counted (the window has no check of its own).
            ann.Click(Snow + "/uiVoteBtn");
            ann.Click(Window + "/uiCloseBtn");
            ann.WaitFor(screen => !screen.Contains(Window + "\n"), "the window closed");
            string again = Players.OpenFunction(ann, 79003504, Harvest + "/uiFestivalProgressLabel  \"Votes: 1\"\n");
            ann.Click(Window + "/uiCloseBtn");
            ann.WaitFor(screen => !screen.Contains(Window + "\n"), "the window closed");

            Assert.Contains(Window + "/uiActivityFestivalItemPanels0/uiFestivalDesLabel  \"Lanterns light the city: double experience for a day.\"\n", festivals);
            Assert.Contains(Snow + "/uiFestivalProgressLabel  \"Votes: 0\"\n", again);
        }

        [Fact]
        public void TemplateFunctionsEntryOpensFromItsRowAndCloses()
        {
            const string Window = Players.Ui + "ui_growingupmainwindow(Clone)";
            PlayerRun ann = m_players.InWorld("ann");

            // Its function buttons are the prefab's (their ids are not in the code): the window holds its close button and table.
            Players.OpenFunction(ann, 79003505, Window + "/m_uiTable\n");
            ann.Click(Window + "/m_uiCloseBtn");
            ann.WaitFor(screen => !screen.Contains(Window + "\n"), "the window closed");
        }

        [Fact]
        public void TemplateSystemOpensItsStrengthenFunctionAndRaisesAModuleForItsCost()
        {
            const string Window = Players.Ui + "ui_templatestrengthenwindow(Clone)";
            const string Module = Window + "/m_ltObjCompAttachement0/templatewindow_strengthencompmodel(Clone)/m_lbLv";
            const string Cost = Window + "/m_tbConsume/commonitem_smallitemmodel(Clone)/m_LabelNumber";
            const int Stone = 51000002;
            // A role of its own: the wheels of the class's other tests may give the shared role strengthening stones.
            PlayerRun tina = m_players.InWorld("tina");

            // The system's row (go_serial 802:1) asks for its functions (2008 -> 2009) and opens its strengthen function.
            string opened = Players.OpenFunction(tina, 79003508, Module + "  \"Lv 0\"\n");
            // The new role's five stones pay the first level (2000 -> 121, 2001; a press again before the answer costs six and
            // is refused); the next costs six.
            tina.ClickUntil(Window + "/m_goUpgrade", Module + "  \"Lv 1\"\n");
            tina.WaitFor(Cost + "  \"6\"\n");
            // Too few stones: the code's notice, nothing is sent.
            tina.Click(Window + "/m_goUpgrade");
            tina.WaitFor(Players.Notice + "  \"Not enough materials.\"\n");
            tina.Click(Players.Ui + "ui_commonbigbgwindow(Clone)/CloseWindow");
            tina.WaitFor(screen => !screen.Contains(Window + "\n"), "the window closed");

            Assert.Contains(Window + "/m_lbTitle  \"Spirit Armour\"\n", opened);
            Assert.Contains(Cost + "  \"2\"\n", opened);
            RoleState role = m_players.Role("tina");
            Assert.Equal(1, role.TemplateLevels[100101]);
            Assert.Equal(3, role.Count(Stone));
        }

        [Fact]
        public void TemplateSystemsDevourFunctionDevoursTheChosenStonesAndAFullModuleAdvances()
        {
            const string Window = Players.Ui + "ui_templatedevourwindow(Clone)";
            const string Select = Players.Ui + "ui_templatedevourselectwindow(Clone)";
            const string Cell = Select + "/m_iRENLABEXListControl/templatewindow_selectitemmodel(Clone)";
            const string Attack = Window + "/m_tbPropAward/templatewindow_propertymodel(Clone)/m_lbProVal";
            PlayerRun dev = m_players.InWorld("dev");

            // The system's devour function (temp_system 1002, module_type 3; its tab the third, after the inlay's): its module's
            // state comes with the system (2009).
            Players.OpenFunction(dev, 79003508, Players.Ui + "ui_templatestrengthenwindow(Clone)/m_lbTitle  \"Spirit Armour\"\n");
            string opened = dev.ClickUntil(Players.Ui + "ui_commonbigbgwindow(Clone)/m_uiTableBtnGroup/commonbigbgwindow_togglemodel(Clone)#3/m_uiToggle", Window + "/m_DevourProgressLabel  \"0/20\"\n");
            // The bag's stones are listed one a cell (devour_type2: 10 experience each); two chosen fill it (2002 -> 121, 2003).
            dev.ClickUntil(Window + "/m_objDevourBtn", Cell + "/objClick\n");
            dev.Click(Cell + "/objClick");
            dev.Click(Cell + "#2/objClick");
            dev.WaitFor(Select + "/m_DevourProgressLabel  \"20/20\"\n");
            dev.Click(Select + "/m_objDevourBtn");
            dev.WaitFor(Attack + "  \"10\"\n");
            // Full, it advances for one stone more (2002 type 1): the devour's and the advance's attack.
            dev.ClickUntil(Window + "/m_objUpgradeBtn", Attack + "  \"30\"\n");

            Assert.Contains(Attack + "  \"0\"\n", opened);
            RoleState role = m_players.Role("dev");
            Assert.Equal(1, role.TemplateDevours[1002].grade);
            Assert.Equal(20, role.TemplateDevours[1002].exp);
            Assert.Equal(2, role.Count(RoleState.StrengthenStone));
        }

        [Fact]
        public void TemplateSystemsInlayFunctionSetsAStoneInItsHoleAndAFullModuleAdvances()
        {
            const string Window = Players.Ui + "ui_templateinlaywindow(Clone)";
            const string Select = Players.Ui + "ui_templateinlayselectwindow(Clone)";
            const string Attack = Window + "/m_tbPropAward/templatewindow_propertymodel(Clone)/m_lbProVal";
            PlayerRun inl = m_players.InWorld("inl");

            // The system's inlay function (temp_system 1003, module_type 2): its module's one hole comes with the system (2009).
            Players.OpenFunction(inl, 79003508, Players.Ui + "ui_templatestrengthenwindow(Clone)/m_lbTitle  \"Spirit Armour\"\n");
            inl.ClickUntil(Players.Ui + "ui_commonbigbgwindow(Clone)/m_uiTableBtnGroup/commonbigbgwindow_togglemodel(Clone)#2/m_uiToggle", Window + "/m_labelInlayDesc  \"Takes a strengthening stone.\"\n");
            inl.ClickUntil(Window + "/m_ltObjCompAttachement0/templatewindow_inlayholemodel(Clone)/m_AddBtn", Select + "/m_objInlayBtn\n");
            // Nothing chosen: the code's notice, nothing sent; the bag's stones chosen, one set in the hole (2004 -> 121, 2005).
            inl.ClickUntil(Select + "/m_objInlayBtn", Players.Notice + "  \"Choose the item to inlay first.\"\n");
            inl.Click(Select + "/m_iRENLABEXListControl/templatewindow_selectitemmodel(Clone)/objClick");
            inl.Click(Select + "/m_objInlayBtn");
            inl.WaitFor(Attack + "  \"15\"\n");
            // Its hole filled, it advances for one stone more (2006 -> 121, 2007): the hole's and the module's attack.
            inl.ClickUntil(Window + "/m_objUpgradeBtn", Attack + "  \"45\"\n");

            RoleState role = m_players.Role("inl");
            Assert.Equal(1, role.TemplateInlays[1003].grade);
            Assert.Equal(RoleState.StrengthenStone, role.TemplateInlays[1003].templetInlayHoleInfo[0].useItemList[0].key);
            Assert.Equal(3, role.Count(RoleState.StrengthenStone));
        }

        [Fact]
        public void SelectBoxFromTheBagGivesTheItemChosen()
        {
            const string Bag = Players.Ui + "ui_backpack_mainwindow(Clone)";
            const string Cell = Bag + "/m_aListControl/backpackwindow_itemmodel(Clone)";
            const string Tips = "UI Root 2dUI High/2dUI High Camera/ui_comparewindow(Clone)/trsTips/ui_commonitemtipswindow(Clone)";
            const string Window = "UI Root 2dUI High/2dUI High Camera/ui_giftselectwindow(Clone)";
            const string Choice = Window + "/m_aListControl/commonitem_currencysmallicon(Clone)";
            const int Chest = 50900001;
            const int Scroll = 30100002;
            PlayerRun ann = m_players.InWorld("ann");
            m_players.Server.SessionOf("ann").GiveItem(Chest, 1);

            int scrolls = m_players.Role("ann").Count(Scroll);

            // The chest, new and of the highest quality in the bag, is its first item; its tips' Use opens the choice of its items.
            ann.Click(Main + "/OnClickHead");
            ann.Click(Bag + "/OnClickNormalItems");
            ann.Click(Cell + "/OnSelected");
            ann.WaitFor(Tips + "/m_aUiItemHeadInfo/m_uiLabelName  \"[c][");
            ann.WaitFor(screen => screen.Replace("\n", "").Contains("]Chooser's Chest[-][/c]\""), "the chest's tips");
            ann.Click(Tips + "/m_uiTableMidRightBtnGroup/itemtips_detail_buttonmodel(Clone)/m_uiClickToggle");
            string choices = ann.WaitFor(Choice + "/m_LabelName  \"Travel Scroll\"\n");
            ann.Click(Choice + "#2");
            ann.Click(Window + "/m_Obj_confirm");
            // The window closes on the click, before the server uses the chest (142 -> 121, 116, 143): its scrolls, the last
            // that the use changes, show it done.
            ann.WaitFor(screen => !screen.Contains(Window + "\n") && m_players.Role("ann").Count(Scroll) == scrolls + 2, "the chest used");
            ann.Click(Players.Ui + "ui_commonbigbgwindow(Clone)/CloseWindow");
            ann.WaitFor(screen => !screen.Contains(Bag + "\n"), "the bag closed");

            Assert.Contains(Window + "/m_Label_Des  \"Choose one of these to take.\"\n", choices);
            RoleState role = m_players.Role("ann");
            Assert.Equal(0, role.Count(Chest));
            Assert.Equal(scrolls + 2, role.Count(Scroll));
        }

        [Fact]
        public void ParkourRaceRunsToItsFinishGateTakesOneOfTheRacesLeftTodayAndRanksItsTime()
        {
            const string Window = Players.Ui + "ui_parkourmainwindow(Clone)";
            const string Rewards = Players.Ui + "ui_parkour_rankingwindow(Clone)";
            const string Reward = Rewards + "/m_uiTable/rankingwindow_model (Clone)";
            const string End = Players.Ui + "ui_parkour_endwindow(Clone)/m_uiResultWin";
            PlayerRun ann = m_players.InWorld("ann");

            // The server's info on entering shows the row; opened, the window asks again (20105 -> 20106).
            string parkour = Players.OpenFunction(ann, 79000270, Window + "/m_uiRemainTimesLabel  \"Races today: 3/3\"\n");
            ann.Click(Window + "/m_uiBtnReward");
            string rewards = ann.WaitFor(Reward + "/m_uiPersonalRewardDesLabel  \"Finish within 1:00\"\n");
            ann.Click(Rewards + "/m_uiBtnClose");
            ann.Click(Window + "/m_uiBtnClose");
            ann.WaitFor(screen => !screen.Contains(Window + "\n") && !screen.Contains(Rewards + "\n"), "the windows closed");
            // A race (20107 -> 20108) on the racecourse: the walk onto the finish gate in its middle (145) runs its one
            // circle and ends it (20110); back in town, one race of the day is gone.
            Players.OpenFunction(ann, 79000270, Window + "/m_uiBtnParticipate\n");
            ann.Click(Window + "/m_uiBtnParticipate");
            ann.WaitFor(Players.Ui + "ui_parkour_awardwindow(Clone)/m_uiLastingTime");
            ann.Click(Players.Ui + "ui_littlemapwindow(Clone)/m_objOpenDetial");
            ann.Click(Players.Ui + "ui_littlemap_enlargewindow(Clone)/m_aUiMap/m_objDrag");
            ann.WaitFor(End + "/m_uiBtnLeave\n");
            ann.Click(End + "/m_uiBtnLeave");
            ann.WaitFor("\nMapConfig1001\n");
            // The ranking (20106) holds the race's time, first, and so does the role's own place.
            string ranked = Players.OpenFunction(ann, 79000270, Window + "/m_uiRemainTimesLabel  \"Races today: 2/3\"\n");
            ann.Click(Window + "/m_uiBtnClose");
            ann.WaitFor(screen => !screen.Contains(Window + "\n"), "the window closed");

            Assert.Contains(Window + "/m_uiDateLabel  \"2026-12-01 to 2026-12-31\"\n", parkour);
            Assert.DoesNotContain(Window + "/m_personalRankPanel\n", parkour);
            Assert.Contains(Reward + "/m_uiArrReward0/m_LabelName  \"Healing Potion\"\n", rewards);
            RoleState role = m_players.Role("ann");
            string time = role.ParkourBest / 60 + ":" + (role.ParkourBest % 60).ToString("00");
            Assert.Contains(Window + "/m_arrParkourRankItemPanel0/m_uiPlayerNameLabel  \"" + role.Info.roleName + "\"\n", ranked);
            Assert.Contains(Window + "/m_arrParkourRankItemPanel0/m_uiRankResultLabel  \"" + time + "\"\n", ranked);
            Assert.Contains(Window + "/m_personalRankPanel/m_uiRankLabel  \"1\"\n", ranked);
        }

        [Fact]
        public void GeneralActivityButtonOpensItsFunction()
        {
            const string Window = Players.Ui + "ui_mainicon_commonwindow(Clone)";
            const string Entry = Players.Ui + "ui_growingupmainwindow(Clone)";
            PlayerRun ann = m_players.InWorld("ann");

            // The server's activity on entering shows its row and takes its button's function (79003506) from the menu into it.
            if (!ann.Show().Contains(Players.Menu + "\n"))
            {
                ann.Click(Main + "/OnClickMenu");
            }
            string menu = ann.WaitFor(Players.Menu + "/Func79000274/");
            string activity = Players.OpenFunction(ann, 79000274, Window + "/m_arrActivityBtnPanel0/m_uiBtnNameLabel  \"Growing up\"\n");
            ann.Click(Window + "/m_arrActivityBtnPanel0/m_objBtn");
            ann.WaitFor(screen => screen.Contains(Entry + "\n") && !screen.Contains(Window + "\n"), "the button's window instead");
            ann.Click(Entry + "/m_uiCloseBtn");
            ann.WaitFor(screen => !screen.Contains(Entry + "\n"), "the window closed");

            Assert.Contains(Window + "/m_uiActivityDesLabel  \"The winter games: each button leads to one of them.\"\n", activity);
            Assert.DoesNotContain(Players.Menu + "/Func79003506/", menu);
        }

        [Fact]
        public void ConfessionWallPostsAThemesTextForItsCost()
        {
            const string Wall = Players.Ui + "ui_confessionwall_mainwindow(Clone)";
            const string Window = Players.Ui + "ui_confessionwall_themewindow(Clone)";
            PlayerRun ann = m_players.InWorld("ann");
            m_players.Server.SessionOf("ann").GiveItem(Potion, 1);
            int potions = m_players.Role("ann").Count(Potion);

            string wall = Players.OpenFunction(ann, 79000276, Wall + "/m_uiDateLabel  \"2026-12-01 to 2026-12-31\"\n");
            ann.Click(Wall + "/m_uiBtnConfession");
            ann.WaitFor(Window + "/m_uiArrThemeType0/m_uiThemeTypeNameLabel  \"Thanks\"\n");
            // No theme chosen: the code's notice, and no text.
            ann.Click(Window + "/m_uiBtnGenerate");
            ann.WaitFor(Players.Notice + "  \"Choose a theme first.\"\n");
            ann.Click(Window + "/m_uiArrThemeType0/m_uiThemeToggle");
            ann.Click(Window + "/m_uiBtnGenerate");
            ann.WaitFor(Window + "/m_uiConfessionContentLabel  \"Thank you for the help on the road.\"\n");
            // Posted for the wall's potion, the confession window closes.
            ann.Click(Window + "/m_uiBtnSend");
            ann.WaitFor(screen => !screen.Contains(Window + "\n"), "the confession window closed");
            ann.Click(Wall + "/m_uiBtnClose");
            ann.WaitFor(screen => !screen.Contains(Wall + "\n"), "the wall closed");

            Assert.Contains(Wall + "/m_uiConfessionConsume/m_LabelName  \"Healing Potion\"\n", wall);
            Assert.Equal(1, m_players.Server.SessionOf("ann").Confessions());
            Assert.Equal(potions - 1, m_players.Role("ann").Count(Potion));
        }

        [Fact]
        public void BackflowActivityGivesTheReturnDaysRewardAndShowsTheRecallTasks()
        {
            const string Window = Players.Ui + "ui_regressionmainwindow(Clone)";
            const string Return = Players.Ui + "ui_regression_playerwindow(Clone)";
            const string Row = Return + "/m_uiReturnRewardPanel/m_uiRewardViewTable/playerwindow_luxurygiftspagellistmodel(Clone)";
            const string Recall = Players.Ui + "ui_regression_friendwindow(Clone)";
            PlayerRun ann = m_players.InWorld("ann");
            int potions = m_players.Role("ann").Count(Potion);

            // The server's returning role (its day 1, sent on entering) opens on the return page; its button asks for the days (20040 -> 20041).
            Players.OpenFunction(ann, 79004009, Window + "/m_uiPlayerReturnBtn\n");
            ann.Click(Window + "/m_uiPlayerReturnBtn");
            string days = ann.WaitFor(Row + "/m_uiBtnGetReward\n");
            ann.Click(Players.RowOf(days, Row, "/m_uiTitleL  \"Day 1\"") + "/m_uiBtnGetReward");
            string taken = ann.WaitFor(Row + "/m_uiBtnAlreadyGet\n");
            ann.Click(Return + "/m_uiBtnClose");
            ann.Click(Window + "/m_uiRecallFriendBtn");
            string tasks = ann.WaitFor(Recall + "/m_numInviteFriend  \"Friends recalled: 0\"\n");
            ann.Click(Recall + "/m_uiBtnCloseAll");
            ann.WaitFor(screen => !screen.Contains(Window + "\n") && !screen.Contains(Recall + "\n"), "the windows closed");

            Assert.Equal(potions + 1, m_players.Role("ann").Count(Potion));
            // A day not reached shows when it comes instead of the button.
            Assert.Contains(Row + "/m_uiCanRewardL  \"In 1 days\"\n", days);
            Assert.DoesNotContain(Row + "/m_uiBtnGetReward\n", taken);
            Assert.Contains(Recall + "/controlList/friendwindow_invitationcodellistmodel(Clone)/m_uiTitleLabel  \"Recall a friend (0/1)\"\n", tasks);
        }

        [Fact]
        public void BackflowBindTabBindsToAnotherRolesReturnCodeOnceForItsReward()
        {
            const string Window = Players.Ui + "ui_regressionmainwindow(Clone)";
            const string Return = Players.Ui + "ui_regression_playerwindow(Clone)";
            const string Bind = Return + "/m_uiReturnBindPanel";
            PlayerRun ann = m_players.InWorld("ann");
            // The friend whose return code ann enters is online: quinn, whose code is its role's id.
            m_players.InWorld("quinn");
            string code = m_players.Role("quinn").Info.roleId.ToString();
            int potions = m_players.Role("ann").Count(Potion);

            Players.OpenFunction(ann, 79004009, Window + "/m_uiPlayerReturnBtn\n");
            ann.Click(Window + "/m_uiPlayerReturnBtn");
            ann.Click(Return + "/m_uiToggleReturnBind");
            string tab = ann.WaitFor(Bind + "/m_uiAwardItem0/m_LabelName  \"Healing Potion\"\n");
            // The role's own code binds nothing (20048: false): the tab stays unbound.
            ann.Type("type " + Bind + "/m_codeInput " + m_players.Role("ann").Info.roleId + "\n");
            ann.Click(Bind + "/m_okBtn");
            ann.Type("type " + Bind + "/m_codeInput " + code + "\n");
            ann.Click(Bind + "/m_okBtn");
            ann.WaitFor(Bind + "/m_uiUnBindRoot\n");
            ann.Click(Return + "/m_uiBtnCloseAll");
            ann.WaitFor(screen => !screen.Contains(Window + "\n") && !screen.Contains(Return + "\n"), "the windows closed");

            Assert.Contains(Bind + "/m_uiBindRoot\n", tab);
            Assert.Equal(potions + 2, m_players.Role("ann").Count(Potion));
            Assert.Contains(m_players.Role("ann").Info.roleId, m_players.Role("quinn").Recalled);
        }

        [Fact]
        public void LuckWheelSpinsFreeOnceADayAndAsksToRechargeForTheDearerSpin()
        {
            const string Window = Players.Ui + "ui_luckwheel_mainwindow(Clone)";
            const string Reward = Players.Ui + "ui_rewarded_popupwindow(Clone)";
            int[] cells = { Potion, 30100002, 51000002 };
            PlayerRun ann = m_players.InWorld("ann");
            int held = Array.ConvertAll(cells, m_players.Role("ann").Count).Sum();

            // The row shows once the server says the wheel is open (1545 -> 1546); the window asks for the wheel (1543 -> 1544).
            string wheel = Players.OpenFunction(ann, 79000140, Window + "/OneClickFreeLabel  \"Free\"\n");
            ann.Click(Window + "/OneClickBtn");
            string won = ann.WaitFor(Reward + "/panel_less_5_table/rewardedpopup_iconmodel(Clone)/theNum");
            // Its two buttons, m_objClickClose hidden: spin again, close.
            Assert.Contains(Reward + "/m_uiRightBtn/uiBtnLabel  \"Again (1)\"\n", won);
            Assert.Contains(Reward + "/m_uiLeftBtn/uiBtnLabel  \"Close\"\n", won);
            ann.Click(Reward + "/m_uiLeftBtn/uiBtnClick");
            string spun = ann.WaitFor(Window + "/OneClickCostNumLabel  \"50\"\n");
            // Five spins cost 225 Jade, more than the role's 100: the code asks to recharge and sends nothing.
            ann.Click(Window + "/MoreClickBtn");
            ann.WaitFor(Tooltip + "/m_UILabelMsgContent  \"Not enough Jade. Go to recharge?\"\n");
            ann.Click(Tooltip + "/m_objLeftBtn");
            RoleState role = m_players.Role("ann");
            int count = int.Parse(won.Split(Reward + "/panel_less_5_table/rewardedpopup_iconmodel(Clone)/theNum  \"")[1].Split('"')[0]);
            Assert.Equal(held + count, Array.ConvertAll(cells, role.Count).Sum());
            // The score's exchange boxes (1547 -> 1548): the one of 10 points gives its two potions; the one of 50 is out of
            // reach, which the code says and sends nothing.
            const string Row = Players.Ui + "ui_luckwheel_rankboxwindow(Clone)/BoxTable/luckwheelrankwindow_rankboxmodel(Clone)";
            ann.Click(Window + "/ExchangeBoxBtn");
            string boxes = ann.WaitFor(Players.Ui + "ui_luckwheel_rankboxwindow(Clone)/HaveScore  \"10\"\n");
            ann.Click(Players.RowOf(boxes, Row, "/ScoreLimit  \"10\"") + "/ExchangeBtn");
            string taken = ann.WaitFor(Row + "/HaveGet\n");
            ann.Click(Players.RowOf(taken, Row, "/ScoreLimit  \"50\"") + "/ExchangeBtn");
            ann.WaitFor(Players.Notice + "  \"Your points are not enough for this box.\"\n");
            ann.Click(Players.Ui + "ui_luckwheel_rankboxwindow(Clone)/CloseBtn");
            ann.Click(Window + "/CloseObj");
            ann.WaitFor(screen => !screen.Contains(Window + "\n"), "the window closed");

            Assert.Contains(Window + "/arrItem15/Itembase/m_LabelName  \"Healing Potion\"\n", wheel);
            Assert.Contains(Window + "/ScoreNumLabel  \"10\"\n", spun);
            Assert.Contains(Row + "/arrItem0/m_LabelName  \"Travel Scroll\"\n", boxes);
            Assert.Equal(held + count + 2, Array.ConvertAll(cells, role.Count).Sum());
            Assert.Equal(new[] { 1 }, role.LuckWheelBoxes);
            Assert.Equal(10, role.LuckWheelScore);
            Assert.Equal(100, role.Coin(3));
        }

        [Fact]
        public void SelectWheelsMultiRollOfTenSaysItSpinsTenTimes()
        {
            const string Window = Players.Ui + "ui_customizewheelwindow(Clone)";
            PlayerRun ann = m_players.InWorld("ann");

            Players.OpenFunction(ann, 79003507, Window + "/MoreClickDesLabel  \"Spin 10 times\"\n");
            ann.Click(Window + "/m_objClose");
            ann.WaitFor(screen => !screen.Contains(Window + "\n"), "the window closed");
        }

        [Fact]
        public void SelectWheelRollsFreeOnceADayAndRefusesToRollWhileChoosing()
        {
            const string Window = Players.Ui + "ui_customizewheelwindow(Clone)";
            const string Reward = Players.Ui + "ui_rewarded_popupwindow(Clone)";
            int[] places = { Potion, 30100002, 51000002 };
            PlayerRun ann = m_players.InWorld("ann");
            int held = Array.ConvertAll(places, m_players.Role("ann").Count).Sum();

            // The window asks for the wheel and its choice types (2579 -> 2580, 2583 -> 2584).
            string wheel = Players.OpenFunction(ann, 79003507, Window + "/OneClickFreeLabel  \"Free\"\n");
            ann.Click(Window + "/m_objRollBtn");
            ann.WaitFor(Reward + "/panel_less_5_table/rewardedpopup_iconmodel(Clone)/theNum");
            ann.Click(Reward + "/m_uiLeftBtn/uiBtnClick");
            ann.WaitFor(Window + "/OneClickCostNumLabel  \"1\"\n");
            // Choosing the places' rewards, the window refuses to roll and sends nothing.
            ann.Click(Window + "/m_objSelectBtn");
            ann.Click(Window + "/m_objRollBtn");
            ann.WaitFor(Players.Notice + "  \"Confirm the rewards you chose before rolling.\"\n");
            // The first place's potion taken out, the choice is not confirmed; the five potions (a choice beyond the
            // places') put in its place, it is (2585 -> 2586), and the place keeps them when the window opens again.
            const string Choice = Window + "/m_uiSelectPanel/m_ListControl/customizewheelwindow_rewarditemmodel(Clone)";
            ann.Click(Choice + "/OnSelected");
            ann.Click(Window + "/m_uiSelectPanel/m_objSure");
            ann.WaitFor(Players.Notice + "  \"Choose a reward for every place first.\"\n");
            ann.Click(Choice + "#9/OnSelected");
            ann.Click(Window + "/m_uiSelectPanel/m_objSure");
            ann.WaitFor(screen => screen.Contains(Window + "/awards0/m_uiItem/m_LabelNumber  \"5\"\n") && !screen.Contains(Window + "/m_uiSelectPanel\n"), "the choice kept");
            ann.Click(Window + "/m_objClose");
            ann.WaitFor(screen => !screen.Contains(Window + "\n"), "the window closed");
            Players.OpenFunction(ann, 79003507, Window + "/awards0/m_uiItem/m_LabelNumber  \"5\"\n");
            ann.Click(Window + "/m_objClose");
            ann.WaitFor(screen => !screen.Contains(Window + "\n"), "the window closed");

            Assert.Contains(Window + "/awards7/m_uiItem/m_LabelName  \"Travel Scroll\"\n", wheel);
            // The roll's count by the server's record of it (a reward window of an earlier test may still be shown).
            RoleState role = m_players.Role("ann");
            int count = role.SelectWheelRecord[0].itemNum;
            Assert.Equal(held + count, Array.ConvertAll(places, role.Count).Sum());
            Assert.Single(role.SelectWheelRecord);
            Assert.Equal("30100001:5", role.SelectWheelChoices[1]);
        }
    

        [Fact]
        public void RankActivityRanksTheRolesThatRechargedItsCondition()
        {
            const string Window = Players.Ui + "ui_recagerankwindow_new(Clone)";
            const string Ranks = Players.Ui + "ui_recageranksmallwindow_new(Clone)";
            PlayerRun ann = m_players.InWorld("ann");
            // Quinn recharged 300 Jade (set here: the payment stand-in answers unpaid) and is online; ann recharged none.
            m_players.InWorld("quinn");
            m_players.Role("quinn").RechargedJade[0] = 300;

            // The row shows once the server sends an open activity (2811 -> 2812 on entering); its click asks again.
            string rank = Players.OpenFunction(ann, 79000278, Window + "/m_uiMyRankLabel  \"Not ranked\"\n");
            ann.Click(Window + "/m_uiRankBtn");
            string list = ann.WaitFor(Ranks + "/m_uiTipsLabel  \"Recharge at least 100 Jade to be ranked.\"\n");
            ann.Click(Ranks + "/m_uiCloseBtn");
            ann.Click(Window + "/m_uiReturnBtn");
            ann.WaitFor(screen => !screen.Contains(Window + "\n") && !screen.Contains(Ranks + "\n"), "the windows closed");

            Assert.Contains(Window + "/m_uiDesLabel  \"Recharge the most Jade this week for the top rewards.\"\n", rank);
            Assert.Contains(Window + "/m_uiRewardTable/recagerank_listmodel(Clone)/m_uiConditionLabel  \"Recharge at least 100 Jade\"\n", rank);
            const string Row = Ranks + "/m_uiRewardTable/smallrecagerank_listmodel(Clone)";
            Assert.Contains(Row + "/m_uiPlayerNameLabel  \"" + m_players.Role("quinn").Info.roleName + "\"\n", list);
            Assert.Contains(Row + "/m_uiCostLabel  \"300\"\n", list);
        }
    

        [Fact]
        public void FireworkCelebrationGivesTheDaysGiftOnceWhosePointsTakeThePointsPagesFirstReward()
        {
            const string Window = Players.Ui + "ui_celebrationwindow(Clone)";
            const string Gift = Window + "/GiftPage";
            const string Reward = Window + "/PointsPage/m_uiGradeRewardViewTable/celebrationwindow_integralpagemodel_right(Clone)";
            PlayerRun ann = m_players.InWorld("ann");
            int potions = m_players.Role("ann").Count(Potion);

            // The row shows once the server sends the celebration (10006 on entering); the window asks again (10005 -> 10006).
            string page = Players.OpenFunction(ann, 79000218, Gift + "/m_uiGetBtn\n");
            ann.Click(Gift + "/m_uiGetBtn");
            string taken = ann.WaitFor(Gift + "/m_uiAlreadyGetBtn\n");
            // The gift's 10 points (10016) reach the points page's first reward (cele5), taken once (10013 -> 116, 10019).
            ann.Click(Window + "/PointsTab");
            ann.WaitFor(screen => screen.Contains(Window + "/PointsPage/m_uiGradeL  \"Points: 10\"\n") && screen.Contains(Reward + "/m_uiGetBtn\n"), "the reward to take");
            ann.Click(Reward + "/m_uiGetBtn");
            ann.WaitFor(Reward + "/m_uiAlreadyGetBtn\n");
            ann.Click(Window + "/m_uiCloseBtn");
            ann.WaitFor(screen => !screen.Contains(Window + "\n"), "the window closed");

            Assert.Contains(Gift + "/m_awardListTabel/celebrationwindow_giftbagpagemodel(Clone)/m_LabelName  \"Travel Scroll\"\n", page);
            Assert.DoesNotContain(Gift + "/m_uiGetBtn\n", taken);
            Assert.Equal(potions + 3, m_players.Role("ann").Count(Potion));
        }

        [Fact]
        public void FireworkCelebrationsRevelrySellsFireworksForJadeEachLitForOneOfItsOutputs()
        {
            const string Window = Players.Ui + "ui_celebrationwindow(Clone)";
            const string Revelry = Window + "/RevelryPage";
            const string Ask = Players.Ui + "ui_commontooltipwindow(Clone)/";
            PlayerRun fia = m_players.InWorld("fia");
            RoleState role = m_players.Role("fia");
            int held = role.Count(Potion) + role.Count(30100002);

            // The revelry page (cele2 of 10006): a firework for 10 Jade, bought after the code's ask.
            Players.OpenFunction(fia, 79000218, Window + "/RevelryTab\n");
            fia.Click(Window + "/RevelryTab");
            fia.WaitFor(Revelry + "/m_uiPriceL  \"10\"\n");
            fia.Click(Revelry + "/m_uiPurchaseBtn");
            fia.WaitFor(Ask + "m_UILabelMsgContent  \"Buy 1 for 10 Jade?\"\n");
            fia.Click(Ask + "m_objRightBtn");
            // Lit (10009 -> 189, 116, 10018, 10020): its output in the bag, the items got shown, the page's log its line.
            string lit = fia.WaitFor(Revelry + "/m_rewardLogTable/m_uiLogLabel(Clone)  \"" + role.Info.roleName + ": ");
            fia.Click(Window + "/m_uiCloseBtn");

            Assert.Contains(Players.Ui + "ui_restrictiontipswindow(Clone)/m_uiMutilItemViewTable/restrictiontips_listmodel(Clone)\n", lit);
            Assert.Equal(90, role.Coin(3));
            Assert.Equal(held + 1, role.Count(Potion) + role.Count(30100002));
        }

        [Fact]
        public void SmashEggsBreaksAnEggForItsHammers()
        {
            const string Window = Players.Ui + "ui_luckgoldeneggs_mainwindow(Clone)";
            const string Ask = Players.Ui + "ui_luckgoldeneggstipwindow(Clone)";
            const string Reward = Players.Ui + "ui_rewarded_popupwindow(Clone)";
            const string Boxes = Players.Ui + "ui_luckluckgoldeneggs_rankboxwindow(Clone)";
            const int Scroll = 30100002;
            PlayerRun ann = m_players.InWorld("ann");
            m_players.Server.SessionOf("ann").GiveItem(Scroll, 21);
            int held = m_players.Role("ann").Count(Potion) + m_players.Role("ann").Count(Scroll);

            // The row shows once the server sends the eggs (20015, 20009 on entering); the window asks again (20008 -> 20009).
            string eggs = Players.OpenFunction(ann, 79000231, Window + "/m_arrEggs5/m_uiConsumeHammer  \"2\"\n");
            ann.Click(Window + "/m_arrEggs0/m_uiBtnClick");
            ann.WaitFor(Ask + "/m_UILabelMsgContent  \"Smash it for 1 Travel Scrolls?\"\n");
            ann.Click(Ask + "/m_objRightBtn");
            ann.WaitFor(Window + "/m_uiScoreNumLabel  \"10\"\n");
            // The egg breaks and the reward window shows what it gave.
            string reward = ann.WaitFor(Reward + "/panel_less_5_table/rewardedpopup_iconmodel(Clone)/theNum  \"1\"\n");
            Assert.Contains(Reward + "/m_objCloseBtnTxt  \"Close\"\n", reward);
            ann.Click(Reward + "/m_objClickClose");
            ann.WaitFor(screen => !screen.Contains(Reward + "\n"), "the reward window closed");
            // The log that the window asks for while it is open (20023 -> 20024) lists what the smash gave.
            ann.WaitFor(Window + "/m_rewardLogTable/m_uiLogLabel(Clone)  \"" + m_players.Role("ann").Info.roleName + " got ");
            Assert.Equal(new[] { true, false, false, false, false, false }, m_players.Role("ann").SmashEggsBroken);
            // The points' boxes: the first (10 points) gives its two potions (20018 -> 116, 20010); the second (50) is refused.
            ann.Click(Window + "/m_exchangeBoxBtn");
            ann.WaitFor(Boxes + "/HaveScore  \"10\"\n");
            ann.Click(Boxes + "/BoxTable/luckgoldeneggsrankwindow_rankboxmodel(Clone)/ExchangeBtn");
            ann.WaitFor(Boxes + "/BoxTable/luckgoldeneggsrankwindow_rankboxmodel(Clone)/HaveGet\n");
            ann.Click(Boxes + "/BoxTable/luckgoldeneggsrankwindow_rankboxmodel(Clone)#2/ExchangeBtn");
            ann.WaitFor(Players.Notice + "  \"Your points are not enough for this box.\"\n");
            ann.Click(Boxes + "/CloseBtn");
            // A refresh (two golden eggs: the code asks; then the scroll's ask) makes the six whole (20012 -> 121, 20016).
            ann.Click(Window + "/m_uiBtnRefreshEgg");
            ann.WaitFor(Players.Ui + "ui_commontooltipwindow(Clone)/m_UILabelMsgContent  \"There are 2 golden eggs. Refresh the eggs anyway?\"\n");
            ann.Click(Players.Ui + "ui_commontooltipwindow(Clone)/m_objRightBtn");
            ann.WaitFor(Ask + "/m_UILabelMsgContent  \"Refresh the eggs for 1 Travel Scrolls?\"\n");
            ann.Click(Ask + "/m_objRightBtn");
            ann.WaitFor(screen => !m_players.Role("ann").SmashEggsBroken[0]
                && screen.Contains(Window + "/m_arrEggs5/m_uiConsumeHammer  \"" + m_players.Role("ann").SmashEggKinds[5] + "\"\n"), "the eggs refreshed");
            // All smashed at once (20013 of type 2 -> 121, 116, 20011: six scrolls, each egg gives); the reward window's close
            // asks for the eggs (20017 -> 20016), which come back whole: a click on one asks again.
            ann.Click(Window + "/m_uiBtnSmashAll");
            ann.WaitFor(Ask + "/m_UILabelMsgContent  \"Smash it for 6 Travel Scrolls?\"\n");
            ann.Click(Ask + "/m_objRightBtn");
            ann.WaitFor(Window + "/m_uiScoreNumLabel  \"70\"\n");
            ann.Click(Reward + "/m_objClickClose");
            ann.ClickUntil(Window + "/m_arrEggs0/m_uiBtnClick", Ask + "/m_UILabelMsgContent  \"Smash it for ");
            ann.Click(Ask + "/m_objLeftBtn");
            // The better eggs are smashed all at once (20013 of type 3 -> 121, 116, 20011 type 2: twelve scrolls, each egg
            // gives); the reward window's close asks for them (20017 of type 2 -> 20016), and whole again, a click on one gives
            // the code's notice (a broken one takes none), nothing is sent.
            ann.Click(Window + "/m_uiSmashTypeChangeBtn");
            ann.Click(Window + "/m_uiAdvanceSmashRoot/m_uiBtnSmashAllEgg");
            ann.WaitFor(Ask + "/m_UILabelMsgContent  \"Smash it for 12 Travel Scrolls?\"\n");
            ann.Click(Ask + "/m_objRightBtn");
            ann.WaitFor(Window + "/m_uiScoreNumLabel  \"130\"\n");
            ann.Click(Reward + "/m_objClickClose");
            ann.ClickUntil(Window + "/m_arrEggs0/m_uiBtnClick", Players.Notice + "  \"The better eggs are smashed all at once.\"\n");
            ann.Click(Window + "/m_uiBtnClose");
            ann.WaitFor(screen => !screen.Contains(Window + "\n"), "the window closed");

            Assert.Contains(Window + "/m_uiSmashAllEggConsume/m_LabelName  \"Travel Scroll\"\n", eggs);
            RoleState role = m_players.Role("ann");
            Assert.Equal(new[] { 1 }, role.SmashEggBoxes);
            Assert.Equal(held + 2 - 1 - 6, role.Count(Potion) + role.Count(Scroll));
            Assert.DoesNotContain(true, role.SmashEggsBroken);
            Assert.DoesNotContain(true, role.BetterEggsBroken);
        }

        [Fact]
        public void DrawCardsGoIntoTheRoundsPoolFromTheBagAndTheSettledRoundsWinnerTakesIt()
        {
            const string Bag = Players.Ui + "ui_backpack_mainwindow(Clone)";
            const string Tips = "UI Root 2dUI High/2dUI High Camera/ui_comparewindow(Clone)/trsTips/ui_commonitemtipswindow(Clone)";
            const string High = "UI Root 2dUI High/2dUI High Camera/";
            const int Card = 50002000;
            // A role of its own: the card left over would be the first item of the bag for the class's other tests.
            PlayerRun dora = m_players.InWorld("dora");
            m_players.Server.SessionOf("dora").GiveItem(Card, 11);

            // The card, new and of the highest quality in the bag, is its first item; its tips' Use opens the round (10028 -> 10029).
            dora.Click(Main + "/OnClickHead");
            dora.Click(Bag + "/OnClickNormalItems");
            dora.Click(Bag + "/m_aListControl/backpackwindow_itemmodel(Clone)/OnSelected");
            dora.WaitFor(screen => screen.Replace("\n", "").Contains("]Draw Card[-][/c]\""), "the card's tips");
            dora.Click(Tips + "/m_uiTableMidRightBtnGroup/itemtips_detail_buttonmodel(Clone)/m_uiClickToggle");
            // The round's window comes on the root that shows it.
            string Window = (dora.WaitFor("ui_gglwindow(Clone)\n").Contains(High + "ui_gglwindow(Clone)\n") ? High : Players.Ui) + "ui_gglwindow(Clone)";
            string round = dora.WaitFor(Window + "/m_uiNumLCardL  \"Draw cards: 11\"\n");
            dora.Click(Window + "/m_uiUseOneBtn");
            dora.WaitFor(Window + "/m_uiCurTrancheLCardUseL  \"Used this round: 1/10\"\n");
            // All at once: as many as the round still takes.
            dora.Click(Window + "/m_uiToggleUseAll");
            dora.Click(Window + "/m_uiUseOneBtn");
            dora.WaitFor(Window + "/m_uiCurTrancheLCardUseL  \"Used this round: 10/10\"\n");
            // With the round full the window gives the code's notice (on the root that shows the window) and sends nothing.
            dora.Click(Window + "/m_uiUseOneBtn");
            dora.WaitFor("commonnoticewindow_barea_itemtips(Clone)/m_ulableTxt  \"No draw cards to use this round.\"\n");
            // The round's buying ends (the console's "open luckcar"): the open window, which asks again every 3 s, shows it
            // settled; its one entrant wins the pool and takes it (10032 -> 189, 10033).
            int silver = m_players.Role("dora").Coin(2);
            m_players.Server.Open("luckcar");
            string settled = dora.WaitFor(Window + "/m_uiGetRewardBtn\n");
            dora.Click(Window + "/m_uiGetRewardBtn");
            dora.WaitFor(Window + "/m_uiCurTrancheLCardUseL  \"1000 silver taken\"\n");
            dora.Click(Window + "/m_uiBtnClose");
            dora.WaitFor(screen => !screen.Contains(Window + "\n"), "the round's window closed");
            dora.Click(Players.Ui + "ui_commonbigbgwindow(Clone)/CloseWindow");
            dora.WaitFor(screen => !screen.Contains(Bag + "\n"), "the bag closed");

            Assert.Contains(Window + "/m_uiCurTrancheLCardUseL  \"Used this round: 0/10\"\n", round);
            Assert.Contains(Window + "/m_uiOneTicketAddDiamondL  \"Each card adds 100 to the pool\"\n", round);
            Assert.Equal(1, m_players.Role("dora").Count(Card));
            Assert.Equal(10, m_players.Server.LuckCar.Cards(m_players.Role("dora").Info.roleId));
            Assert.Contains(Window + "/m_uiNumLCardL  \"This round: Prize 1\"\n", settled);
            Assert.Contains(Window + "/m_uiFirstPriceRoleL  \"Local " + m_players.Role("dora").Info.roleName + "\"\n", settled);
            Assert.Equal(silver + 1000, m_players.Role("dora").Coin(2));
        }
    }
}
