/*
 * Opens the amulet attribute tips window by registering its window prefab and the attribute and
 * skill item prefabs as needed resources, then calling the base open.
 */
using UnityEngine;
using UnityEngine.UI;
using RENLABEX.Game;
using LiteCommon;
using RENLABEX.Data;

namespace RENLABEX.Ui
{
    /// <summary>
    /// Attribute tips window; it loads the attribute and skill item prefabs along with the window
    /// itself.
    /// </summary>
    public class UiAmuletPropertyLogic : BomberUiLogicBase
    {
        /// <summary>
        /// These paths are static and not readonly, so any new value assigned here changes what
        /// later Open calls load.
        /// </summary>
        public static string STR_AMULET_PROP_UI = "Assets/Source_UI/UISource/Source_Prefab/package_ui_MoJinWindow/ui_Mojin_AttributeTipsWindow.prefab";
        public static string STR_AMULET_PROP_ITEM = "Assets/Source_UI/UISource/Source_Prefab/package_ui_MoJinWindow/MoJin_AttributeTips_AttributeModel.prefab";
        public static string STR_AMULET_SKILL_ITEM = "Assets/Source_UI/UISource/Source_Prefab/package_ui_MoJinWindow/MoJin_AttributeTips_SkillModel.prefab";

        public override void Open()
        {
            // Only the window prefab is registered as EUi; both item prefabs are registered as
            // EPanel.
            AddNeedResources(STR_AMULET_PROP_UI, TUiResourceType.EUi, false);
            AddNeedResources(STR_AMULET_PROP_ITEM, TUiResourceType.EPanel, false);
           
            // 技能添加
            AddNeedResources(STR_AMULET_SKILL_ITEM, TUiResourceType.EPanel, false);

            // All three paths are registered before base.Open runs.
            base.Open();
        }
    }
}
