/*
 * Opens a full-level tips pop-up by loading its single window prefab at pop-up window level, with
 * no event wiring or state.
 */
namespace RENLABEX.Ui
{
    public class UiFullLevelTipsLogic : BomberUiLogicBase
    {
        public const string const_strUiPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_FullLevelTipsWinod/ui_FullLevelTipsWindow.prefab";
        public override void Open()
        {
            AddNeedResources(const_strUiPath, TUiResourceType.EUi, false);
            base.Open();
        }

        public override void Close()
        {
            base.Close();
        }

        public override E_UIWindow_Level UIWindowLevel()
        {
            return E_UIWindow_Level.E_UIWindow_Level_PopUI;
        }
    }
}
