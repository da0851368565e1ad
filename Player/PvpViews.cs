// The player's part: what the prefabs of the fighting windows (sports, ladders, solo war, escorts, cross-server battle,
// battle shop, camp) hold and no code makes. The sports window (ui_Rank_SelectModeWindow) holds a button for each mode
// its logic lists (UiLadderSportsLogic.LtBtnOpenScreen), named as the logic's comments name the prefab's buttons. The
// battle shop's goods list and the cross-server battle's layer and boss lists have one cell a line.
using RENLABEX.Ui;
using UnityEngine;

namespace Player
{
    public static class PvpViews
    {
        static readonly string[] s_sportsButtons = { "Btn_AcrossServerInvasionMode", "Btn_LadderMatch", "Btn_5v5Match", "Btn_RedBlueMatch", "Button_Corpse" };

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
        }
    }
}
