/*
 * Main-UI-level window that only registers its one prefab as a UI resource before the base open;
 * it keeps no state or events of its own.
 */
namespace RENLABEX.Ui {
    public class UiLowHPWarningLogic : BomberUiLogicBase {
        private const string strMailPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_DeathEffectWindow/ui_DeathEffectWindow.prefab";
        public override BomberUiLogicBase.E_UIWindow_Level UIWindowLevel() {
            return E_UIWindow_Level.E_UIWindow_Level_MainUI;
        }

        public override void Open() {
            AddNeedResources(strMailPath, TUiResourceType.EUi, false);
            base.Open();
        }
    }
}
