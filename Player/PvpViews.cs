// The player's part: what the prefabs of the fighting windows (sports, ladders, solo war, escorts, cross-server battle,
// battle shop, camp) hold and no code makes. The sports window (ui_Rank_SelectModeWindow) holds a button for each mode
// its logic lists (UiLadderSportsLogic.LtBtnOpenScreen), named as the logic's comments name the prefab's buttons. The
// battle shop's goods list and the cross-server battle's layer and boss lists have one cell a line. The solo war ranking's
// group toggles are named "Rank1" … "Rank5" by the groups they show. The ladders' combat log's tabs are one toggle group.
// The escort's cart slots stand for the carts' icon positions 1 and 2.
using RENLABEX.Ui;
using UnityEngine;

namespace Player
{
    public static class PvpViews
    {
        static readonly string[] s_sportsButtons = { "Btn_AcrossServerInvasionMode", "Btn_LadderMatch", "Btn_5v5Match", "Btn_RedBlueMatch", "Button_Corpse" };
        static readonly string[] s_soloWarGroupToggles = { "m_Tog_RankOneToggle", "m_Tog_RankTwoToggle", "m_Tog_RankThreeToggle", "m_Tog_RankFourToggle", "m_Tog_RankFiveToggle" };
        static readonly SoloWarRankType[] s_soloWarGroups = { SoloWarRankType.SoloWarRank_Legend, SoloWarRankType.SoloWarRank_Valour, SoloWarRankType.SoloWarRank_Wind, SoloWarRankType.SoloWarRank_Cacumen, SoloWarRankType.SoloWarRank_Tyrant };

        public static void Add(GameObject prefab, Component script)
        {
            if (script is UiLadderSportsDesigner)
            {
                var buttons = new UiCommonSelectSpritePanel[s_sportsButtons.Length];
                for (int i = 0; i < buttons.Length; i++)
                {
                    GameObject child = PrefabContent.NewChild(prefab, s_sportsButtons[i]);
                    buttons[i] = child.AddComponent<UiCommonSelectSpritePanel>();
                    ViewPrefabs.AddWidgets(child, buttons[i], 1, PrefabContent.NewChild);
                }
                PrefabLists.SetField(script, "m_ltCommonSelectSpritePanel", buttons);
            }
            else if (script is UiBattleShopWndDesigner)
            {
                PrefabLists.Field<RENLABEXListControl>(script, "m_uiShopItemListControl").m_nCellHorizonCount = 1;
            }
            else if (script is UiCrossBattleMainDesigner)
            {
                PrefabLists.Field<RENLABEXListControl>(script, "m_uiBtnList").m_nCellHorizonCount = 1;
                PrefabLists.Field<RENLABEXListControl>(script, "m_uiBossList").m_nCellHorizonCount = 1;
            }
            else if (script is UiLadderCombatLogWindowDesigner)
            {
                // The combat log's ladder tabs are one toggle group (its own number: the 3v3 ladder's UI type), one on at a time.
                foreach (string tab in new[] { "m_uiToggle3v3", "m_uiToggle5v5", "m_uiToggle10v10" })
                {
                    PrefabLists.Field<UIToggle>(script, tab).group = (int)E_UIForType.Ui_LadderTeam3v3;
                }
            }
            else if (script is UiUnionChangeEscortDesigner)
            {
                // Each cart slot stands for its icon position (the first slot the first), as the carts' rows name them.
                UiUnionDartCarItemPanel[] carts = ((UiUnionChangeEscortDesigner)script).DartCarItemPanels;
                for (int i = 0; i < carts.Length; i++)
                {
                    carts[i].m_aDartCarQuality = (DartCarQuality)(i + 1);
                }
            }
            else if (script is UiSoloWarRankDesigner)
            {
                // Each group's toggle is named "Rank<n>" by the group it shows (ReSetToggle), as its click reads it.
                for (int i = 0; i < s_soloWarGroups.Length; i++)
                {
                    PrefabLists.Field<UIToggle>(script, s_soloWarGroupToggles[i]).gameObject.name = "Rank" + (int)s_soloWarGroups[i];
                }
            }
        }
    }
}
