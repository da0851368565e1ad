// The player's part: the function menu's prefab (ui_main_FunctiontableWindow) holds a button for each function of the
// game's function table (construction, MeunButtonData), as the real prefab holds one for each of its functions: a child
// "Func<id>" with the button panel of that id, whose widgets are blank children (its button: "Func<id>/m_uiBoxButton",
// which carries the red point panel that the button looks up).
using System.Collections.Generic;
using RENLABEX.Data;
using RENLABEX.Ui;
using UnityEngine;

namespace Player
{
    public static class FunctionButtons
    {
        public static void Add(GameObject prefab, UiFunctiontableWindowDesigner script)
        {
            var buttons = (List<UiMainWndFuncButtonPanle>)typeof(UiFunctiontableWindowDesigner)
                .GetField("m_MainWndFuncButton", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic)
                .GetValue(script);
            foreach (MeunButtonData row in MeunButtonData.Dict.Values)
            {
                GameObject child = PrefabContent.NewChild(prefab, "Func" + row.iId);
                UiMainWndFuncButtonPanle button = child.AddComponent<UiMainWndFuncButtonPanle>();
                button.m_nID = row.iId;
                ViewPrefabs.AddWidgets(child, button, 1, PrefabContent.NewChild);
                ViewPrefabs.AddWidgets(button.m_uiBoxButton.gameObject, button.m_uiBoxButton.gameObject.AddComponent<UiCommonRedPointPanel>(), 2, PrefabContent.NewChild);
                buttons.Add(button);
            }
        }
    }
}
