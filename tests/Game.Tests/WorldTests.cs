using System;
using System.Diagnostics;
using System.Text;
using GameServer;
using Xunit;

namespace Game.Tests
{
    // The world's screen and its moves, played from the world (Player against the stand-in server).
    public class WorldTests : IDisposable
    {
        const string Main = Players.Ui + "ui_mainwindow(Clone)/";
        const string SmallMap = Players.Ui + "ui_littlemapwindow(Clone)/";
        const string BigMap = Players.Ui + "ui_littlemap_enlargewindow(Clone)/";

        readonly Players m_players = new Players();

        public void Dispose()
        {
            m_players.Dispose();
        }

        [Fact]
        public void TheWorldShowsTheRoleAndEveryHudClickFindsItsView()
        {
            string[] hud = { "ui_mainwindow", "ui_littlemapwindow", "ui_littlechatwindow", "ui_mainleftlistwindow", "ui_locktargetwindow" };
            string[] first = m_players.Play(Players.EnterAsNewRole("alice") + "show\n");
            var clicks = new StringBuilder(Players.EnterAsNewRole("bob"));
            foreach (string line in first[first.Length - 1].Split('\n'))
            {
                // The click children: named after their view's methods, right under a HUD window.
                string[] parts = line.Split('/');
                if (parts.Length == 4 && Array.Exists(hud, w => parts[2] == w + "(Clone)") && char.IsUpper(parts[3][0]) && parts[3] != "ParentPanel")
                {
                    clicks.Append("click ").Append(line).Append("\nframes 60\nshow\n");
                }
            }
            string[] screens = m_players.Play(clicks.ToString());

            string world = first[first.Length - 1];
            Assert.Contains("\nsprite" + m_players.Role("alice").Info.roleId + "\n", world);
            Assert.Contains(SmallMap + "m_aSceneName  \"Stone Town\"\n", world);
            Assert.Contains(Players.Ui + "ui_roamheadinfowindowex(Clone)\n", world);
            Assert.Contains(Main + "OnClickBag\n", world);
            Assert.True(screens.Length > 20, screens.Length + " screens");
            foreach (string screen in screens)
            {
                Assert.DoesNotContain("cant find designer component", screen);
                Assert.DoesNotContain("load ui error", screen);
            }
        }

        [Fact]
        public void AClickOnTheMapWalksTheRoleOntoTheTransferPointToTheNextMapAndASecondPlayerSeesItComeAndGo()
        {
            Process watcher = m_players.Start(Players.EnterAsNewRole("carl") + "frames 500\nshow\nframes 1500\nshow\n");
            string[] walker = m_players.Play(Players.EnterAsNewRole("bob")
                + "frames 600\n"
                + "click " + SmallMap + "m_objOpenDetial\nframes 60\nshow\n"
                + "click " + BigMap + "m_aUiMap/m_objDrag\nframes 1500\nshow\n");
            string[] watched = m_players.Screens(watcher);

            Assert.Equal(3, walker.Length);
            Assert.Contains(BigMap + "m_uilabelName  \"Stone Town\"\n", walker[1]);
            Assert.Contains("\nsprite900001\n", walker[1]);
            Assert.Contains(BigMap + "m_aUiMap/m_trsComponets/mainwindow_markmodel_organ(Clone)/m_objBtn\n", walker[1]);
            // The map's middle is the scene's (100, 100), where map 1001's transfer point stands: the role walked
            // there, the point sent it to map 1002, whose scene, map and transfer point back are there now.
            Assert.Contains("\nMapConfig1002\n", walker[2]);
            Assert.Contains(SmallMap + "m_aSceneName  \"Willow Vale\"\n", walker[2]);
            Assert.Contains("\nsprite900002\n", walker[2]);
            RoleState bob = m_players.Role("bob");
            Assert.Equal(1002, bob.MapId);
            // Carl saw bob in his map; by carl's last look bob had left it.
            Assert.Equal(3, watched.Length);
            string bobSprite = "\nsprite" + bob.Info.roleId + "\n";
            Assert.Contains(bobSprite, watched[1]);
            Assert.DoesNotContain(bobSprite, watched[2]);
            Assert.Equal(1001, m_players.Role("carl").MapId);
        }
    }
}
