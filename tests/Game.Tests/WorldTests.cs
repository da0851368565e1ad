using System;
using GameServer;
using Xunit;

namespace Game.Tests
{
    // The world's screen and its moves, played from the world (Player against the stand-in server).
    public class WorldTests : IClassFixture<Players>
    {
        const string Main = Players.Ui + "ui_mainwindow(Clone)/";
        const string SmallMap = Players.Ui + "ui_littlemapwindow(Clone)/";
        const string BigMap = Players.Ui + "ui_littlemap_enlargewindow(Clone)/";

        readonly Players m_players;

        public WorldTests(Players players)
        {
            m_players = players;
        }

        [Fact]
        public void TheWorldShowsTheRoleAndEveryHudClickFindsItsView()
        {
            string[] hud = { "ui_mainwindow", "ui_littlemapwindow", "ui_littlechatwindow", "ui_mainleftlistwindow", "ui_locktargetwindow" };
            PlayerRun player = m_players.InWorld("alice");
            string world = player.WaitFor(SmallMap + "m_aSceneName  \"Stone Town[c](Line 1)\"\n");
            int clicks = 0;
            foreach (string line in world.Split('\n'))
            {
                // The click children: named after their view's methods, right under a HUD window.
                string[] parts = line.Split('/');
                if (parts.Length == 4 && Array.Exists(hud, w => parts[2] == w + "(Clone)") && char.IsUpper(parts[3][0]) && parts[3] != "ParentPanel" && !line.Contains("  "))
                {
                    player.Type("click " + line + "\nframes 60\n");
                    clicks++;
                    if (line == Main + "OnClickMenu")
                    {
                        // After the clicks before it, the function menu opens as well.
                        player.WaitFor(Players.Ui + "ui_main_functiontablewindow(Clone)\n");
                    }
                }
            }
            player.Show();

            Assert.Contains("\nsprite" + m_players.Role("alice").Info.roleId + "\n", world);
            Assert.Contains(Players.Ui + "ui_roamheadinfowindowex(Clone)\n", world);
            Assert.Contains(Main + "OnClickBag\n", world);
            Assert.True(clicks > 20, clicks + " clicks");
            Assert.DoesNotContain("cant find designer component", player.Errors);
            Assert.DoesNotContain("load ui error", player.Errors);
        }

        [Fact]
        public void AClickOnTheMapWalksTheRoleOntoTheTransferPointToTheNextMapAndASecondPlayerSeesItComeAndGo()
        {
            PlayerRun watcher = m_players.InWorld("carl");
            PlayerRun walker = m_players.InWorld("bob");
            string bobSprite = "\nsprite" + m_players.Role("bob").Info.roleId + "\n";
            // Carl sees bob in his map.
            watcher.WaitFor(bobSprite);
            walker.Click(SmallMap + "m_objOpenDetial");
            string map = walker.WaitFor(BigMap + "m_aUiMap/m_trsComponets/mainwindow_markmodel_organ(Clone)/m_objBtn\n");
            walker.Click(BigMap + "m_aUiMap/m_objDrag");
            string next = walker.WaitFor(screen => screen.Contains("\nMapConfig1002\n") && screen.Contains("\nsprite900002\n"), "map 1002");

            Assert.Contains(BigMap + "m_uilabelName  \"Stone Town\"\n", map);
            Assert.Contains("\nsprite900001\n", map);
            // The map's middle is the scene's (100, 100), where map 1001's transfer point stands: the role walked
            // there, the point sent it to map 1002, whose scene, map and transfer point back are there now.
            Assert.Contains(SmallMap + "m_aSceneName  \"Willow Vale[c](Line 1)\"\n", next);
            Assert.Equal(1002, m_players.Role("bob").MapId);
            // By carl's later look bob has left his map.
            watcher.WaitFor(screen => !screen.Contains(bobSprite), "bob gone");
            Assert.Equal(1001, m_players.Role("carl").MapId);
        }

        [Fact]
        public void TheJadeLockAtTheNextMapsEntryOpensItsPuzzleWhoseJadesClickedInTheirOrderWorkTheGate()
        {
            string riddle = Players.Ui + "ui_riddle_snakelockwindow(Clone)/";
            PlayerRun dora = m_players.InWorld("dora");
            dora.Click(SmallMap + "m_objOpenDetial");
            dora.WaitFor(BigMap + "m_aUiMap/m_trsComponets/mainwindow_markmodel_organ(Clone)/m_objBtn\n");
            dora.Click(BigMap + "m_aUiMap/m_objDrag");
            // Map 1002's entry is the lock's place (sprite900004): its operate button shows, which asks for its puzzle (505 -> 506).
            dora.WaitFor(screen => screen.Contains("\nMapConfig1002\n") && screen.Contains("\nsprite900004\n") && screen.Contains("interactionbuttonwindow_buttonmodel(Clone)\n"), "the lock");
            dora.Click(Players.Ui + "ui_interactionbuttonwindow(Clone)/m_aMainOperaBtnParent/interactionbuttonwindow_buttonmodel(Clone)");
            dora.Click(riddle + "m_uiBtnStart");
            // The order shown (the lock's normalJade), the three lit jades take clicks.
            dora.WaitFor(screen => !screen.Contains(riddle + "m_objColliderShade\n") && screen.Contains(riddle + "m_ltDecrytionObject2/m_objActivate\n"), "the jades shown");
            foreach (int jade in m_players.Role("dora").JadeOrder)
            {
                dora.Click(riddle + "m_ltDecrytionObject" + (jade - 1) + "/m_objColldier");
            }
            // Solved, the window closes and the lock is triggered (145): the gate sends the role to its world.
            dora.WaitFor(screen => screen.Contains(SmallMap + "m_aSceneName  \"Stone Town[c](Line 1)\"\n") && !screen.Contains(riddle), "map 1001");
            Assert.Equal(1001, m_players.Role("dora").MapId);
        }

        [Fact]
        public void TheIronGateOfTheNextMapIsPriedOpenByItsCrowbarAndAFailedTryLeavesItShut()
        {
            const string Riddle = Players.Ui + "ui_riddlewindow(Clone)/";
            PlayerRun gil = m_players.InWorld("gil");
            string crowbar = ToTheIronGate(gil, "gil");
            // Left alone for ten seconds, the crowbar pries the gate open (173 with 2): the gate is triggered (145) and sends
            // the role to map 1001.
            gil.Type("frames 300\n");
            gil.WaitFor(screen => screen.Contains(SmallMap + "m_aSceneName  \"Stone Town[c](Line 1)\"\n") && !screen.Contains(Riddle), "map 1001");
            Assert.Equal(1001, m_players.Role("gil").MapId);
            // Mistake: the crowbar held with the dial off its mark fails (173 with 3): the window closes, the gate stays shut.
            ToTheIronGate(gil, "gil");
            gil.Type("frames 60\nhold " + Riddle + "m_aSpriteCrowbar 150\n");
            string failed = gil.WaitFor(screen => !screen.Contains(Riddle), "the crowbar's window closed");

            Assert.Contains(Riddle + "theNoticeMsg  \"Turn the dial to its mark, then press the crowbar.\"\n", crowbar);
            Assert.Contains("\nMapConfig1002\n", failed);
            Assert.Equal(1002, m_players.Role("gil").MapId);
        }

        /// <summary>From map 1001 to the next map, whose iron gate's mark on the map walks the role there; its operate button
        /// opens the crowbar's window (173 with 1).</summary>
        string ToTheIronGate(PlayerRun player, string user)
        {
            const string Button = Players.Ui + "ui_interactionbuttonwindow(Clone)/m_aMainOperaBtnParent/interactionbuttonwindow_buttonmodel(Clone)";
            player.Click(SmallMap + "m_objOpenDetial");
            player.WaitFor(BigMap + "m_aUiMap/m_trsComponets/mainwindow_markmodel_organ(Clone)/m_objBtn\n");
            player.Click(BigMap + "m_aUiMap/m_objDrag");
            player.WaitFor(screen => screen.Contains("\nMapConfig1002\n") && screen.Contains("\nsprite900005\n"), "map 1002");
            player.Click(SmallMap + "m_objOpenDetial");
            player.Click(BigMap + "m_aUiMap/m_trsComponets/mainwindow_markmodel_organ(Clone)#3/m_objBtn");
            player.WaitFor(screen => screen.Contains(Button + "\n") && m_players.Role(user).X > 120, "the gate's button");
            player.Click(Button);
            return player.WaitFor(Players.Ui + "ui_riddlewindow(Clone)/m_aSpriteCrowbar\n");
        }

        [Fact]
        public void TheCarInTheUnionTerritoryTakesTheRoleOnItsDriversSeatAndLetsItOff()
        {
            const string Button = Players.Ui + "ui_interactionbuttonwindow(Clone)/m_aMainOperaBtnParent/interactionbuttonwindow_buttonmodel(Clone)";
            const string Car = Players.Ui + "ui_mainmotoringwindow(Clone)/m_uiMainCarInfoPanel/";
            const string Items = Players.Ui + "ui_usespecialitemwindow(Clone)/";
            PlayerRun ivy = UnionFundsTests.Chairman(m_players, "ivy", "Drivers");
            RoleState role = m_players.Role("ivy");
            // The union's territory (579 -> 93) holds the car (448); the enlarged map's click walks the role to its middle,
            // beside the car: its button, the only one there.
            Players.OpenFunction(ivy, 79000055, Players.Ui + "ui_union_mainwindow(Clone)\n");
            ivy.Click(Players.Ui + "ui_union_mainwindow(Clone)/m_uiEnterTerritoryBtn");
            ivy.WaitFor(screen => screen.Contains(SmallMap + "m_aSceneName  \"Union territory\"\n") && screen.Contains("\nsprite" + GameSession.CarSprite + "\n"), "the territory's car");
            ivy.Click(SmallMap + "m_objOpenDetial");
            ivy.Click(BigMap + "m_aUiMap/m_objDrag");
            string near = ivy.WaitFor(screen => screen.Contains(Button + "\n") && role.X > 90 && role.Y > 90, "the car's button");
            Assert.Equal(2, near.Split(Button + "\n").Length);
            ivy.Click(Button);
            // It gets the role on the driver's seat (449 -> 450; off the mount its walk rode first, 530): the car's window
            // opens and the item bar shows its get-out.
            string on = ivy.WaitFor(Car + "m_uiLabelCarName  \"Cart\"\n");
            Assert.Equal(GameSession.CarSprite, role.Car);
            Assert.Equal(0, role.CarSeat);
            Assert.False(role.Riding);
            Assert.Contains(Car + "m_uiLabelCarHpValue  \"50/50\"\n", on);
            Assert.Contains(Items + "m_objGetOnTweenPos\n", on);
            Assert.DoesNotContain(Button + "\n", on);
            // Its get-out (453 -> 454) sets the role down where it stands: the window closes, the item bar's car part goes
            // and the button comes back.
            ivy.Click(Items + "m_uiGetOutBtn");
            ivy.WaitFor(screen => !screen.Contains(Car) && !screen.Contains(Items + "m_objGetOnTweenPos\n") && screen.Contains(Button + "\n"), "off the car");
            Assert.Equal(0, role.Car);
        }

        [Fact]
        public void ThePanoramaMapsDivinationDrawsAReadingThatItsResultWindowShows()
        {
            const string Panorama = Players.Ui + "ui_panoramamapwindow(Clone)/";
            const string Result = Players.Ui + "ui_resultunscramblewindow(Clone)/";
            PlayerRun eve = m_players.InWorld("eve");
            eve.Click(SmallMap + "ClickMe");
            // No reading yet: the result window does not open.
            eve.Click(Panorama + "ClickDivinationLabel");
            eve.WaitFor(Players.Notice + "  \"You have no reading yet: divine first.\"\n");
            // 312 -> 313: the reading drawn, shown once the dials have turned.
            eve.Click(Panorama + "ClickDivination");
            string map = eve.WaitFor(Panorama + "m_uiDivinationDes  \"Heaven below, earth above: what is small goes, what is great comes.\"\n");
            // While it lasts, a second ask is not sent: the time left.
            eve.Click(Panorama + "ClickDivination");
            eve.WaitFor(Players.Notice + "  \"You can divine again in 0:");
            eve.Click(Panorama + "ClickDivinationLabel");
            string result = eve.WaitFor(Result + "m_name  \"Peace\"\n");

            Assert.Contains(Panorama + "m_uiDivinationDesTitle  \"Today's reading\"\n", map);
            Assert.Contains(Result + "m_startPos  \"Stone Town\"\n", result);
            Assert.Contains(Result + "m_decision  \"Decision: act now, the time is ripe.\"\n", result);
            Assert.Equal(1, m_players.Role("eve").Divination);
        }

        [Fact]
        public void ThePanoramaMapsLineListSwitchesTheRoleToAnotherLineWhoseRolesAloneItSees()
        {
            const string Panorama = Players.Ui + "ui_panoramamapwindow(Clone)/";
            const string Line = Panorama + "m_objLineList/m_uiTableLine/panoramamapwindow_linelistmodel(Clone)";
            PlayerRun lin = m_players.InWorld("lin");
            PlayerRun lou = m_players.InWorld("lou");
            string self = "\nsprite" + m_players.Role("lin").Info.roleId + "\n";
            string other = "\nsprite" + m_players.Role("lou").Info.roleId + "\n";
            lin.WaitFor(other);
            // The switch lists the world's lines (1316 -> 1317): two, free; the role's, told as it entered (1318), is the first.
            lin.Click(SmallMap + "ClickMe");
            lin.Click(Panorama + "m_uiBtnSwitchLine");
            string lines = lin.WaitFor(Line + "/m_uiLineName  \"Line 2 (free)\"\n");
            Assert.Contains(Panorama + "m_uiCurLine  \"Line 1\"\n", lines);
            Assert.Contains(SmallMap + "m_aSceneName  \"Stone Town[c](Line 1)\"\n", lines);
            // The second line (1319 -> 1354, 1318): the small map names it, the roles of the first no longer meet.
            lin.Click(Line + "#2/m_uiLineButton");
            lin.WaitFor(screen => screen.Contains(SmallMap + "m_aSceneName  \"Stone Town[c](Line 2)\"\n") && !screen.Contains(other), "the second line");
            lou.WaitFor(screen => !screen.Contains(self), "the other gone");
            Assert.Equal(2, m_players.Role("lin").VLine);
            // The line the role is on, chosen again, sends nothing; the first again, they meet again.
            lin.Click(SmallMap + "ClickMe");
            lin.Click(Panorama + "m_uiBtnSwitchLine");
            lin.WaitFor(Line + "/m_uiLineName  \"Line 2 (free)\"\n");
            lin.Click(Line + "#2/m_uiLineButton");
            lin.Click(Line + "/m_uiLineButton");
            lin.WaitFor(screen => screen.Contains(SmallMap + "m_aSceneName  \"Stone Town[c](Line 1)\"\n") && screen.Contains(other), "the first line");
            lou.WaitFor(self);

            Assert.Contains(Line + "/m_uiLineName  \"Line 1 (free)\"\n", lines);
            Assert.Equal(1, m_players.Role("lin").VLine);
        }

        [Fact]
        public void ThePanoramaMapsOverlayToggleSwitchesOffAndOn()
        {
            const string Panorama = Players.Ui + "ui_panoramamapwindow(Clone)/";
            PlayerRun eve = m_players.InWorld("eve");
            eve.Click(SmallMap + "ClickMe");
            eve.WaitFor(Panorama + "m_aMonsterToggle  (on)\n");
            eve.Click(Panorama + "ClickMonsterToggle");
            string off = eve.WaitFor(Panorama + "m_aMonsterToggle\n");
            eve.Click(Panorama + "ClickMonsterToggle");
            eve.WaitFor(Panorama + "m_aMonsterToggle  (on)\n");

            Assert.Contains(Panorama + "m_aTaskToggle  (on)\n", off);
        }

        [Fact]
        public void ThePanoramaMapsReturnToTownSendsTheRoleFromTheNextMapToTown()
        {
            PlayerRun fred = m_players.InWorld("fred");
            fred.Click(SmallMap + "m_objOpenDetial");
            fred.WaitFor(BigMap + "m_aUiMap/m_trsComponets/mainwindow_markmodel_organ(Clone)/m_objBtn\n");
            fred.Click(BigMap + "m_aUiMap/m_objDrag");
            // The map's name changes as the change begins; its scene and transfer point come once it has loaded.
            fred.WaitFor(screen => screen.Contains("\nMapConfig1002\n") && screen.Contains("\nsprite900002\n"), "map 1002");
            fred.Click(SmallMap + "ClickMe");
            // 447 with -1, sent once the loading window has started.
            fred.WaitFor(Players.Ui + "ui_panoramamapwindow(Clone)/ClickBackCity\n");
            fred.Click(Players.Ui + "ui_panoramamapwindow(Clone)/ClickBackCity");
            string town = fred.WaitFor(SmallMap + "m_aSceneName  \"Stone Town[c](Line 1)\"\n");

            Assert.DoesNotContain(Players.Ui + "ui_panoramamapwindow(Clone)\n", town);
            Assert.Equal(1001, m_players.Role("fred").MapId);
        }

        [Fact]
        public void ThePkPopUpSwitchesTheRolesModeAndRefusesSparringWhereTheMapHasNone()
        {
            const string Main = Players.Ui + "ui_mainwindow(Clone)/";
            PlayerRun player = m_players.InWorld("alice");
            // Sparring: the world table marks no map open to it, so the code's notice, and nothing is sent.
            player.Click(Main + "m_uishalu_Button");
            player.Click(Main + "PkOutCrossBattle/Compare");
            player.WaitFor(Players.Notice + "  \"Sparring is not open on this map.\"\n");
            // Slaughter (520 -> 521, to the map's others too): the main window shows the mode.
            player.Click(Main + "m_uishalu_Button");
            player.Click(Main + "PkOutCrossBattle/Slaughter");
            player.WaitFor(Players.Notice + "  \"You are in slaughter mode.\"\n");
            string screen = player.WaitFor(Main + "m_aLabelshalu\n");

            Assert.DoesNotContain(Main + "m_aLabelputong\n", screen);
            Assert.Equal(1, m_players.Role("alice").PkState);
        }

        [Fact]
        public void TheHeadInfoShowsARolesNameBarTitleAndUnionToAnotherPlayerAndTheTitleGoesWhenTakenOff()
        {
            const string Head = Players.Ui + "ui_roamheadinfowindowex(Clone)/";
            const string Titles = "UI Root 2dUI High/2dUI High Camera/ui_designationwindow(Clone)/m_uiTitleDetailPanel/";
            const string Title = Head + "roamheadinfo_designation(Clone)/m_uiLabelTitleType1  \"Newcomer\"\n";
            PlayerRun hana = m_players.InWorld("hana");
            UnionListTests.CreateUnion(hana, "Heralds");
            UnionFundsTests.CloseFrame(hana);
            hana.Click(Main + "OnClickHead");
            hana.Click(Players.Ui + "ui_roleinfowindow(Clone)/m_uiBtnSetTitle");
            hana.Click(Titles + "m_uiBtnUse");
            // Worn (724): over its own head at once, and by its entering (25) over it as another player sees it.
            hana.WaitFor(Title);
            PlayerRun ivo = m_players.InWorld("ivo");
            string seen = ivo.WaitFor(Title);
            hana.Click(Titles + "m_uiBtnRelease");
            hana.WaitFor(screen => !screen.Contains(Title), "the title gone from its head");
            ivo.WaitFor(screen => !screen.Contains(Title), "the title gone from its head to the other");

            Assert.Contains(Head + "roamheadinfo_name(Clone)/m_NameLabel  \"" + m_players.Role("hana").Info.roleName + "\"\n", seen);
            Assert.Contains(Head + "roamheadinfo_unionname(Clone)/m_uiUnionName  \"[b4fbf7]<Heralds>[-]\"\n", seen);
            Assert.Contains(Head + "roamheadinfo_unioniconname(Clone)/m_UnionMarkName  \"H\"\n", seen);
            // The other role's bar and the wolves' (display_hp), and the role's own (its E_DeathSneak 0).
            Assert.Contains(Head + "roamheadinfo_otherblood(Clone)/m_LastHpBar\n", seen);
            Assert.Contains(Head + "roamheadinfo_playerblood(Clone)/m_LastHpBar\n", seen);
            Assert.Contains(Head + "roamheadinfo_name(Clone)/m_NameLabel  \"[ff000e]Field Wolf[-]\"\n", seen);
        }

        [Fact]
        public void AnOrgansPathRequestIsNotTakenForAnNpcs()
        {
            // The path's consumers branch on Type (CRoamController._FindPath, the NPC-talk on arrival).
            RENLABEX.Game.COrganFindPath organ = new RENLABEX.Game.COrganFindPath(1002, RENLABEX.Game.E_FindPathLevel.User, 7);

            Assert.Equal(RENLABEX.Game.E_FindPathType.Organ, organ.Type);
            Assert.Equal(1002, organ.DstWorldId);
            Assert.Equal(7, organ.OrganTPID);
        }
    }
}
