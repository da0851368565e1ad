// The player's part: what the equipment windows' prefabs hold and no code makes. The medal windows (ui_XunZhangWindow,
// ui_UnionHuiZhang_MainWindow) hold a hook for each of the 18 medal holes (marrHook, "in order"): "Hook0" … "Hook17"; a
// hole's click objects carry their colliders, as do the synthesis window's two class pop-ups; the synthesis window's
// material list holds three material slots ("Material0" … "Material2") in the part that shows a recipe's materials
// (traNoAddItems) and three in the part that shows them with the advanced materials' slot (traAddItems,
// m_uiCombioneIcon), and its right panel (m_uiRightInfoPanel, which the
// window refreshes after a synthesis) is the one its left panel shows the materials on. The one-key appraisal window
// (ui_IdentifySpendWindow) holds a toggle for each quality its tooltip names ("E_Quality_White" …); the decompose window
// (ui_Equipment_DecomposeWindow) a quality filter toggle for each quality in order ("Quality1" …, white first). A collection
// piece's alpha root (m_uiAlphaRoot) is a widget. The one-key antique windows (UiAntiqueAllDoDesigner) hold a toggle for
// each appraisal state their sale filters by (m_uiToggleAndPara: genuine 0, fake 1, not appraised 2; "m_uiToggleAndPara0" …).
// The amulet equipment window's curved list centres on its content root (m_BezierPointParent), a grid, and bends along
// the cubic curve of four points (BezierPoint: "BezierPoint0" … "BezierPoint3"). The bag's bulk sale window
// (ui_Backpack_QuickSellWindow) holds its four quality toggles, white to purple ("E_Quality_White" …). The item tips' "more"
// list (m_MorePopUpList: an equipment's buttons past Equip and Take off) makes its cells of its cell prefab, a panel (the
// list hands each the tips' logic) with the label that shows its button's name (through its toggled objects).
using RENLABEX.Ui;
using UnityEngine;

namespace Player
{
    public static class EquipmentViews
    {
        const int MedalHoles = 18;
        const int MaterialSlots = 3;
        const int BezierPoints = 4;
        /// <summary>The appraisal states of the one-key antique sale's filter: genuine, fake, not appraised.</summary>
        const int AntiqueStates = 3;
        /// <summary>The bulk sale's quality toggles ("its four qualities"): the first four of the appraisal's.</summary>
        const int SaleQualities = 4;
        /// <summary>The qualities of the appraisal window's tooltip, in order.</summary>
        static readonly E_Quality[] Qualities = { E_Quality.E_Quality_White, E_Quality.E_Quality_Green, E_Quality.E_Quality_Blue,
            E_Quality.E_Quality_Purple, E_Quality.E_Quality_Orange, E_Quality.E_Quality_Gold, E_Quality.E_Quality_Red, E_Quality.E_Quality_BlackGold };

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
            if (script is UiMedalItemPanel)
            {
                AddColliders(script, "mClickObj", "mClickAddObj");
            }
            if (script is UiQuickEquipCollectPanel || script is UiCollectionItemPanel)
            {
                // A collection piece's alpha root is a widget (its code sets its alpha).
                PrefabLists.Field<Transform>(script, "m_uiAlphaRoot").gameObject.AddComponent<UIWidget>();
            }
            if (script is UiAllAppraisalDesigner)
            {
                var qualities = PrefabLists.Field<System.Collections.Generic.List<UiAllAppraisalDesigner.AppraisalSetUp>>(script, "m_uiLtAppraisalSetUp");
                foreach (E_Quality quality in Qualities)
                {
                    qualities.Add(new UiAllAppraisalDesigner.AppraisalSetUp { eUiAppraisalSetUpType = quality, m_uiToggle = PrefabContent.NewChild(prefab, quality.ToString()).AddComponent<UIToggle>() });
                }
            }
            if (script is UiAntiqueAllDoDesigner)
            {
                var states = new System.Collections.Generic.List<ToggleWithPara>();
                for (int i = 0; i < AntiqueStates; i++)
                {
                    states.Add(new ToggleWithPara { nPara = i, uiToggle = PrefabContent.NewChild(prefab, "m_uiToggleAndPara" + i).AddComponent<UIToggle>() });
                }
                PrefabLists.SetField(script, "m_uiToggleAndPara", states);
            }
            if (script is UiBagEquipQuickDecomposeDesigner)
            {
                var filters = new UIToggle[Qualities.Length];
                for (int i = 0; i < filters.Length; i++)
                {
                    filters[i] = PrefabContent.NewChild(prefab, "Quality" + (i + 1)).AddComponent<UIToggle>();
                }
                PrefabLists.SetField(script, "qualityFilterToggles", filters);
            }
            if (script is UiBagEquipQuickSellDesigner)
            {
                var toggles = new UiBagEquipQuickSellDesigner.SettingQualityType[SaleQualities];
                for (int i = 0; i < toggles.Length; i++)
                {
                    toggles[i] = new UiBagEquipQuickSellDesigner.SettingQualityType { m_uiQuality = Qualities[i], m_aQualityToggle = PrefabContent.NewChild(prefab, Qualities[i].ToString()).AddComponent<UIToggle>() };
                }
                PrefabLists.SetField(script, "m_arrQualityToggle", toggles);
            }
            if (script is UiItemTipsDesigner)
            {
                GameObject cell = PrefabLists.Field<GameObject>(PrefabLists.Field<Component>(script, "m_MorePopUpList"), "m_objCellPrefab");
                cell.AddComponent<NGUIPanelBase>();
                GameObject label = PrefabContent.NewChild(cell, "m_uiLabel");
                label.AddComponent<UILabel>();
                cell.AddComponent<UIToggledObjects>().activate = new System.Collections.Generic.List<GameObject> { label };
            }
            UiCombineDesigner synthesis = script as UiCombineDesigner;
            if (synthesis != null)
            {
                Object.DestroyImmediate(synthesis.m_uiRightInfoPanel.gameObject);
                synthesis.m_uiRightInfoPanel = synthesis.m_uiLeftInfoPanel.m_aCombineRightPanel;
            }
            foreach (UiCombineInfoPanel panel in prefab.GetComponentsInChildren<UiCombineInfoPanel>(true))
            {
                AddColliders(panel, "m_uiClassButton1", "m_uiClassButton2");
            }
            foreach (UiAmuletEquipListCurvePanel list in prefab.GetComponentsInChildren<UiAmuletEquipListCurvePanel>(true))
            {
                GameObject content = PrefabLists.Field<Transform>(list, "m_BezierPointParent").gameObject;
                content.AddComponent<UIGrid>();
                content.AddComponent<UICenterOnChild>();
                Transform[] given = PrefabLists.Field<Transform[]>(list, "BezierPoint");
                var points = new Transform[BezierPoints];
                for (int i = 0; i < points.Length; i++)
                {
                    points[i] = i < given.Length ? given[i] : PrefabContent.NewChild(list.gameObject, "BezierPoint" + i).transform;
                }
                PrefabLists.SetField(list, "BezierPoint", points);
            }
            foreach (UiCombineRightHeadPanel panel in prefab.GetComponentsInChildren<UiCombineRightHeadPanel>(true))
            {
                for (int i = 0; i < MaterialSlots; i++)
                {
                    panel.ltItemIcons.Add(MaterialSlot(panel.traNoAddItems, "Material" + i));
                    panel.ltCombineIconPanel.Add(MaterialSlot(panel.traAddItems, "Material" + i));
                }
                panel.m_uiCombioneIcon = MaterialSlot(panel.traAddItems, "m_uiCombioneIcon");
            }
        }

        /// <summary>A material slot of the synthesis window's right panel, under the part of the panel that shows it.</summary>
        static UiCombineItemIcons MaterialSlot(Transform part, string name)
        {
            GameObject slot = PrefabContent.NewChild(part.gameObject, name);
            UiCombineItemIcons icons = slot.AddComponent<UiCombineItemIcons>();
            ViewPrefabs.AddWidgets(slot, icons, 1, PrefabContent.NewChild);
            return icons;
        }

        static void AddColliders(Component script, params string[] fields)
        {
            foreach (string field in fields)
            {
                object kept = PrefabLists.Field<object>(script, field);
                (kept as GameObject ?? ((Component)kept).gameObject).AddComponent<BoxCollider>();
            }
        }
    }
}
