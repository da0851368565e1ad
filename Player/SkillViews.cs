// The player's part: what the skill views' prefabs hold and no code makes. The skill bar (ui_MainSkillWindow) holds a
// slot for each of the four skill positions (UiMainSkillDesigner.m_ltSkillItemInfo): a child "Skill<n>" with the slot's
// widgets (a skill is cast by a click at "Skill<n>/aBtn"). In the skill window (ui_SkillWindow_New) the emblem buttons
// show their caption in their second child (a background, then a label), the selection mark is a widget, the skill
// set panel is not there, and each emblem slot is a toggle; the emblem window's (ui_DetailHeraldryWindow) set button and
// the light-up window's (ui_SkillWindowRuneItemWindow) buttons show their caption the same way, and the fuse window's
// (ui_SkillWindow_Rune) star trays take their clicks on their roots. The hexagrams window (ui_SkillrunesWindow) holds a
// rune place for each hexagrams_pos of a skill's hexagrams (UiHexagramsPanel.m_nHexaPosId 1 and 2), its unlock button,
// costs and requirements inside what it hides once a rune is unlocked (m_uiRunesDES), and its skill column the four
// points of its curve; a column's skill icon (SkillrunesWindow_skillMode) is touched through the collider on its root. The trades tab (ui_SecondJob_SecondJobMainWindow)
// holds its grade upgrade (m_DegreeRaisingUI) inside the upgrade state's root (m_UpGradeObj), which the level-up state hides.
using System.Collections.Generic;
using RENLABEX.Ui;
using UnityEngine;

namespace Player
{
    public static class SkillViews
    {
        const int Slots = 4;

        public static void Add(GameObject prefab, Component script)
        {
            if (script is UiMainSkillDesigner)
            {
                var slots = PrefabLists.Field<List<UiMainSkillDesigner.CSkillItemInfo>>(script, "m_ltSkillItemInfo");
                for (int i = 1; i <= Slots; i++)
                {
                    var slot = new UiMainSkillDesigner.CSkillItemInfo();
                    ViewPrefabs.AddWidgets(PrefabContent.NewChild(prefab, "Skill" + i), slot, 1, PrefabContent.NewChild);
                    slots.Add(slot);
                }
            }
            else if (script is UiSkillUpgradeDesigner)
            {
                foreach (string button in new[] { "m_uiArmFuseBtn", "m_uiArmChangeBtn" })
                {
                    GameObject host = PrefabLists.Field<GameObject>(script, button);
                    PrefabContent.NewChild(host, "Background").AddComponent<UISprite>();
                    PrefabContent.NewChild(host, "Label").AddComponent<UILabel>();
                }
                PrefabLists.Field<GameObject>(script, "m_uiSelect").AddComponent<UISprite>();
                // An emblem slot is a toggle, chosen as the window selects it.
                foreach (UiArmSlotPanel slot in PrefabLists.Field<List<UiArmSlotPanel>>(script, "m_ltArmSlots"))
                {
                    slot.gameObject.AddComponent<UIToggle>();
                    slot.gameObject.AddComponent<BoxCollider>();
                }
                // The skill set panel is not in the prefab: the window loads it under m_uiSetSkillSetOBJ when asked.
                Object.DestroyImmediate(PrefabLists.Field<Component>(script, "m_uiSetSkill").gameObject);
                PrefabLists.SetField(script, "m_uiSetSkill", null);
            }
            else if (script is UiSkillArmChangeDesigner || script is UiSkillArmStarPayLightUpDesigner)
            {
                foreach (string button in new[] { "mPutonBtn", "m_uiLightUpSelectBtn", "m_uiLightUpAllBtn" })
                {
                    GameObject host = PrefabLists.Field<GameObject>(script, button);
                    if (host != null)
                    {
                        PrefabContent.NewChild(host, "Background").AddComponent<UISprite>();
                        PrefabContent.NewChild(host, "Label").AddComponent<UILabel>();
                    }
                }
            }
            else if (script is UiSkillArmFuseDesigner)
            {
                // A star tray takes its click on its root.
                foreach (UiSkillArmStarTrayPanel tray in PrefabLists.Field<List<UiSkillArmStarTrayPanel>>(script, "m_ltStarTrays"))
                {
                    tray.gameObject.AddComponent<BoxCollider>();
                }
            }
            else if (script is UiSkillHexagramsDesigner)
            {
                var runes = (UiSkillHexagramsDesigner)script;
                for (int i = 0; i < runes.m_arrHexas.Length; i++)
                {
                    runes.m_arrHexas[i].m_nHexaPosId = i + 1;
                }
                runes.m_deblockingButton.transform.parent = runes.m_uiRunesDES.transform;
                foreach (UiCommonSmallItemPanel cost in runes.m_arrCostItems)
                {
                    cost.transform.parent = runes.m_uiRunesDES.transform;
                }
                foreach (UILabel requirement in runes.m_arrLevelupReq)
                {
                    requirement.transform.parent = runes.m_uiRunesDES.transform;
                }
            }
            else if (script is UISecondJobDesigner)
            {
                prefab.transform.Find("m_DegreeRaisingUI").parent = PrefabLists.Field<UpGradeInfo>(script, "m_UpGradeUI").m_UpGradeObj.transform;
            }
            else if (script is UiSkillIcon && prefab.GetComponent<Collider>() == null)
            {
                prefab.AddComponent<BoxCollider>();
            }
        }
    }
}
