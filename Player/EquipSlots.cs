// The player's part: the role window's prefab (ui_RoleInfoWindow) holds the slots of the worn equipment, as the real
// prefab does: a child "Equip<position>" for each of the first set's ten positions, with its slot panel (nPosition
// kept) whose widgets are blank children, and whose click calls OnClickEquipPosiotion with the slot's nPosition, as the
// prefab's event does.
using System;
using System.Reflection;
using RENLABEX.Ui;
using UnityEngine;

namespace Player
{
    public static class EquipSlots
    {
        const int Count = 10;

        public static void Add(GameObject prefab, UiRoleInfoDesigner script)
        {
            Type clickEvent = Scripts.Find("BomberUiClickEvent");
            Type paramInfo = clickEvent.BaseType.GetNestedType("BomberUiParamInfo");
            var slots = new UiEquipedItem[Count];
            for (int i = 0; i < Count; i++)
            {
                GameObject child = PrefabContent.NewChild(prefab, "Equip" + (i + 1));
                slots[i] = child.AddComponent<UiEquipedItem>();
                slots[i].nPosition = i + 1;
                ViewPrefabs.AddWidgets(child, slots[i], 1, PrefabContent.NewChild);

                Component click = child.AddComponent(clickEvent);
                clickEvent.GetField("strTypeName").SetValue(click, typeof(UiRoleInfoDesigner).FullName);
                clickEvent.GetField("strFuncName").SetValue(click, "OnClickEquipPosiotion");
                clickEvent.GetField("prePanelHost").SetValue(click, slots[i]);
                Array param = Array.CreateInstance(paramInfo, 1);
                object info = Activator.CreateInstance(paramInfo);
                paramInfo.GetField("strTypeName").SetValue(info, typeof(UiEquipedItem).FullName);
                paramInfo.GetField("strFieldName").SetValue(info, "nPosition");
                param.SetValue(info, 0);
                clickEvent.GetField("arrParam").SetValue(click, param);
            }
            typeof(UiRoleInfoDesigner).GetField("m_aryEquipedItems").SetValue(script, slots);
        }
    }
}
