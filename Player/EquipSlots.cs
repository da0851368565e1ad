// The player's part: the role window's prefab (ui_RoleInfoWindow) holds the slots of the worn equipment, as the real
// prefab does: a child "Equip<position>" for each of the first set's ten positions, with its slot panel (nPosition
// kept) whose widgets are blank children, and whose click calls OnClickEquipPosiotion with the slot's nPosition, as the
// prefab's event does.
using RENLABEX.Ui;
using UnityEngine;

namespace Player
{
    public static class EquipSlots
    {
        const int Count = 10;

        public static void Add(GameObject prefab, UiRoleInfoDesigner script)
        {
            var slots = new UiEquipedItem[Count];
            for (int i = 0; i < Count; i++)
            {
                GameObject child = PrefabContent.NewChild(prefab, "Equip" + (i + 1));
                slots[i] = child.AddComponent<UiEquipedItem>();
                slots[i].nPosition = i + 1;
                ViewPrefabs.AddWidgets(child, slots[i], 1, PrefabContent.NewChild);
                ViewPrefabs.AddParamClick(child, slots[i], new[] { typeof(UiRoleInfoDesigner).FullName, "OnClickEquipPosiotion", "nPosition" });
            }
            typeof(UiRoleInfoDesigner).GetField("m_aryEquipedItems").SetValue(script, slots);
        }
    }
}
