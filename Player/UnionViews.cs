// The player's part: what the union windows' prefabs hold and no code makes. The donation window (ui_Union_DonateWindow)
// holds its four donations (UiUnionTechnologyDesigner.allTheStudyItem, one a row of unionconfig's technical_study): a
// child "Donate<n>" with the donation's widgets (a donation is made by a click at "Donate<n>/m_objClick"). The tech study
// window (ui_Union_ExplainWindow) holds the slot of a level's cost ("Need1", UiUnionTechStudyDesigner.m_ltNeedItems). The
// emblem window (ui_Union_BigFlagWindow) centres its colours on their table, whose colour cells are centred by a click on
// themselves (UICenterOnClick on the cell that UiUnionChangeIconColorPanel is). The party's window
// (ui_GuildParty_MainFightWindow) holds how long it shows the result of an answer (its answer effect window). The red
// packets' window (ui_RedBag_MainWindow) and an opened packet's (ui_RedBag_WorldWindow) lay their lists out a row a
// line, the first's two tabs one toggle group; the union teaching's teachers (ui_GuildTeach_MemberlistWindow) a row a line.
// The dragon vein map (ui_Union_TerritoryMapWindow) holds the root of its one territory besides the union's own land. The
// union war's season rewards (ui_UnionCampArenaAwardWindow) have their two tabs in one toggle group. The dragon vein
// battle's candidates' cards (ui_DragonVein_SelectLeader) are widgets, whose alpha their code sets.
using System.Collections.Generic;
using RENLABEX.Ui;
using UnityEngine;

namespace Player
{
    public static class UnionViews
    {
        /// <summary>How long (s) the party's answer effect shows.</summary>
        const float AnswerEffectTime = 2f;
        /// <summary>The donations of unionconfig's technical_study: silver, jade, gold and the dragon vein's.</summary>
        const int Donations = 4;
        /// <summary>The dragon vein war's territory other than a union's own land (dragonwar_territory).</summary>
        const int DragonVeinTerritory = 10001;

        public static void Add(GameObject prefab, Component script)
        {
            if (script is UiUnionTechnologyDesigner)
            {
                var donations = new UiunionStudyTecItemPanel[Donations];
                PrefabLists.SetField(script, "allTheStudyItem", donations);
                for (int i = 0; i < donations.Length; i++)
                {
                    GameObject child = PrefabContent.NewChild(prefab, "Donate" + (i + 1));
                    donations[i] = child.AddComponent<UiunionStudyTecItemPanel>();
                    ViewPrefabs.AddWidgets(child, donations[i], 1, PrefabContent.NewChild);
                }
            }
            else if (script is UiUnionDragonVeinTerritoryMapDesigner)
            {
                // The map's territory root holds the territory of dragonwar_territory other than the union's own land.
                ((UiUnionDragonVeinTerritoryMapDesigner)script).m_uiTerritoryItemObj[0].m_nTerritoryId = DragonVeinTerritory;
            }
            else if (script is UiUnionTechStudyDesigner)
            {
                GameObject child = PrefabContent.NewChild(prefab, "Need1");
                var need = child.AddComponent<UiCommonSmallItemPanel>();
                ViewPrefabs.AddWidgets(child, need, 1, PrefabContent.NewChild);
                PrefabLists.Field<List<UiCommonSmallItemPanel>>(script, "m_ltNeedItems").Add(need);
            }
            else if (script is UiUnionSelectIconDesigner)
            {
                var emblem = (UiUnionSelectIconDesigner)script;
                Object.DestroyImmediate(emblem.m_uiColorCenterOnChild.gameObject);
                emblem.m_uiColorCenterOnChild = emblem.m_uiColorTable.gameObject.AddComponent<UICenterOnChild>();
            }
            else if (script is UiUnionChangeIconColorPanel)
            {
                var colour = (UiUnionChangeIconColorPanel)script;
                Object.DestroyImmediate(colour.m_uiUnionIconClickObject.gameObject);
                colour.m_uiUnionIconClickObject = prefab.AddComponent<UICenterOnClick>();
            }
            else if (script is UiUnionPartyMainWndDesigner)
            {
                PrefabLists.SetField(script, "m_fQuestionSuccessFxTime", AnswerEffectTime);
                PrefabLists.SetField(script, "m_fQuestionFailFxTime", AnswerEffectTime);
            }
            else if (script is UiRedBagMainWindowDesigner)
            {
                // The red packets' lists have a row a line, and its two tabs are one toggle group (its own number: the activity's type).
                PrefabLists.Field<RENLABEXListControl>(script, "m_uiRedBagTable").m_nCellHorizonCount = 1;
                PrefabLists.Field<RENLABEXListControl>(script, "m_uiRedBagReceiveTable").m_nCellHorizonCount = 1;
                PrefabLists.Field<UIToggle>(script, "m_uiGetRedBag").group = (int)RENLABEX.Game.E_UnionActivityType.RedBag;
                PrefabLists.Field<UIToggle>(script, "m_uiRedBagWarehouse").group = (int)RENLABEX.Game.E_UnionActivityType.RedBag;
            }
            else if (script is UiUnionTeachMemberListWindowDesigner)
            {
                // The union's teachers, a row a line.
                PrefabLists.Field<RENLABEXListControl>(script, "m_uiListControl").m_nCellHorizonCount = 1;
            }
            else if (script is UiUnionWarSeasonRewardDesigner)
            {
                // The union war's season rewards: its season and week tabs are one toggle group (its own number: the war's UI type).
                PrefabLists.Field<List<UIToggle>>(script, "m_uiUnionWarSeasonTab").ForEach(tab => tab.group = (int)E_UIForType.UI_UnionWar);
            }
            else if (script is UiDragonVeinSelectLeaderDesigner)
            {
                // A card fades as a widget, and its release sets its alpha back (UiDragonVeinSelectLeaderPanel.cs:122, :249).
                PrefabLists.Field<List<UiDragonVeinSelectLeaderPanel>>(script, "m_lDragonVeinSelectLeaderPanelList").ForEach(card => card.gameObject.AddComponent<UIWidget>());
            }
            else if (script is UiRedBagWorldDesigner)
            {
                // An opened red packet's takers, a row a line.
                PrefabLists.Field<RENLABEXListControl>(script, "m_uiRedBagTable").m_nCellHorizonCount = 1;
                PrefabLists.Field<RENLABEXListControl>(script, "m_uiNoRedBagTable").m_nCellHorizonCount = 1;
            }
        }
    }
}
