// The player's part: what the started dragon team's window (ui_DragonGroup_MainWindow) holds and no code makes. Its pages,
// a tab a page, index for index (UiMyDragonTeamDetailsDesigner's m_LtTeamDetaulsPanel and m_ltTeamTypeToggle): the team's
// details ("TeamParam"), its members ("TeamRoleList"), its field ("TeamPeculiarity") and its sworn page ("Sworn"; the fourth,
// as the window's code takes it), each a child named after its page's type, its tab "<type>Tab" (one group).
// The details page's activities (m_ltActivityItem), one a detail panel it adds (the task's and the points'): a child
// "m_ltActivityItem<n>" whose first child is the toggle its code clicks and sets ("Toggle").
using System.Collections.Generic;
using RENLABEX.Ui;
using UnityEngine;

namespace Player
{
    public static class DragonTeamViews
    {
        public static void Add(GameObject prefab, Component script)
        {
            if (script is UiMyDragonTeamDetailsDesigner)
            {
                var pages = PrefabLists.Field<List<UiMyDragonTeamDetailsParentPanel>>(script, "m_LtTeamDetaulsPanel");
                var tabs = PrefabLists.Field<List<UIToggle>>(script, "m_ltTeamTypeToggle");
                pages.Add(Page<UiMyDragonTeamDetailsPanel>(prefab, "TeamParam"));
                pages.Add(Page<UiMyDragonTeamListPanel>(prefab, "TeamRoleList"));
                pages.Add(Page<UiDragonTeamPeculiarityPanel>(prefab, "TeamPeculiarity"));
                pages.Add(SwornPage(prefab));
                foreach (string type in new[] { "TeamParam", "TeamRoleList", "TeamPeculiarity", "Sworn" })
                {
                    UIToggle tab = PrefabContent.NewChild(prefab, type + "Tab").AddComponent<UIToggle>();
                    tab.group = (int)E_UIForType.UI_DragonTeam;
                    tabs.Add(tab);
                }
            }
            else if (script is UiMyDragonTeamDetailsPanel)
            {
                var activities = PrefabLists.Field<List<UiDragonTeamActivityItemPanel>>(script, "m_ltActivityItem");
                for (int i = 0; i < 2; i++)
                {
                    GameObject child = PrefabContent.NewChild(script.gameObject, "m_ltActivityItem" + i);
                    PrefabContent.NewChild(child, "Toggle").AddComponent<UIToggle>();
                    var activity = child.AddComponent<UiDragonTeamActivityItemPanel>();
                    ViewPrefabs.AddWidgets(child, activity, 2, PrefabContent.NewChild);
                    activities.Add(activity);
                }
            }
        }

        /// <summary>The sworn page holds only its mount point: it loads its three panels by their paths, as its code does where
        /// the prefab keeps none (UiDragonTeamSwornPanel's LoadSworn…Show).</summary>
        static UiDragonTeamSwornPanel SwornPage(GameObject prefab)
        {
            GameObject child = PrefabContent.NewChild(prefab, "Sworn");
            UiDragonTeamSwornPanel page = child.AddComponent<UiDragonTeamSwornPanel>();
            PrefabLists.SetField(page, "m_uiScenePoint", PrefabContent.NewChild(child, "m_uiScenePoint").transform);
            return page;
        }

        static T Page<T>(GameObject prefab, string type) where T : Component
        {
            GameObject child = PrefabContent.NewChild(prefab, type);
            T page = child.AddComponent<T>();
            ViewPrefabs.AddWidgets(child, page, 1, PrefabContent.NewChild);
            Add(child, page);
            return page;
        }
    }
}
