/*
 * Pop-up window that registers one prefab as its UI resource before opening and otherwise leaves
 * opening and closing to the base class. It keeps no state of its own, and its Close adds nothing
 * beyond the base close.
 */
using RENLABEX.Game;

namespace RENLABEX.Ui {
    public class UiSystemNoticeLogic : BomberUiLogicBase {
        const string const_StrLoginNoticePath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_QQlogingwindow/ui_SystemNoticeWindow.prefab";
        public override void Open() {
            AddNeedResources(const_StrLoginNoticePath, BomberUiLogicBase.TUiResourceType.EUi, false);
            base.Open();
        }

        public override void Close() {
            base.Close();
        }

        public override BomberUiLogicBase.E_UIWindow_Level UIWindowLevel() {
            return E_UIWindow_Level.E_UIWindow_Level_PopUI;
        }
    }
}
