// The player's part: what the skill views' prefabs hold and no code makes. The skill bar (ui_MainSkillWindow) holds a
// slot for each of the four skill positions (UiMainSkillDesigner.m_ltSkillItemInfo): a child "Skill<n>" with the slot's
// widgets (a skill is cast by a click at "Skill<n>/aBtn"). In the skill window (ui_SkillWindow_New) the emblem buttons
// show their caption in their second child (a background, then a label), the selection mark is a widget, and the skill
// set panel is not there.
using System.Collections.Generic;
using System.Reflection;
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
                var slots = (List<UiMainSkillDesigner.CSkillItemInfo>)Field(script, "m_ltSkillItemInfo");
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
                    GameObject host = (GameObject)Field(script, button);
                    PrefabContent.NewChild(host, "Background").AddComponent<UISprite>();
                    PrefabContent.NewChild(host, "Label").AddComponent<UILabel>();
                }
                ((GameObject)Field(script, "m_uiSelect")).AddComponent<UISprite>();
                // The skill set panel is not in the prefab: the window loads it under m_uiSetSkillSetOBJ when asked.
                Object.DestroyImmediate(((Component)Field(script, "m_uiSetSkill")).gameObject);
                script.GetType().GetField("m_uiSetSkill", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(script, null);
            }
        }

        static object Field(Component script, string name)
        {
            return script.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).GetValue(script);
        }
    }
}
