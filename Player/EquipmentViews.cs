// The player's part: what the equipment windows' prefabs hold and no code makes. The medal windows (ui_XunZhangWindow,
// ui_UnionHuiZhang_MainWindow) hold a hook for each of the 18 medal holes (marrHook, "in order"): "Hook0" … "Hook17"; a
// hole's click objects carry their colliders.
using UnityEngine;

namespace Player
{
    public static class EquipmentViews
    {
        const int MedalHoles = 18;

        public static void Add(GameObject prefab, Component script)
        {
            if (script is UiMedalMainDesigner || script is UiUnionMedalMainDesigner)
            {
                var hooks = new Transform[MedalHoles];
                for (int i = 0; i < hooks.Length; i++)
                {
                    hooks[i] = PrefabContent.NewChild(prefab, "Hook" + i).transform;
                }
                PrefabLists.SetField(script, "marrHook", hooks);
            }
            else if (script is UiMedalItemPanel)
            {
                foreach (string click in new[] { "mClickObj", "mClickAddObj" })
                {
                    PrefabLists.Field<GameObject>(script, click).AddComponent<BoxCollider>();
                }
            }
        }
    }
}
