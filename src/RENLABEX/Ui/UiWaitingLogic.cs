/*
 * Shows the waiting window prefab at the roll-message window level, and closes and reloads it when
 * Open is called while it is already showing; Close and DesignerLoadFinish only defer to the base
 * class.
 */
using RENLABEX.Game;

namespace RENLABEX.Ui
{
    public class UiWaitingLogic : BomberUiLogicBase
    {
        public override void Open()
        {
            if (IsShowing)
            {
                Close();
            }
            AddNeedResources("Assets/Source_UI/UISource/Source_Prefab/package_ui_WaitingWindow/ui_WaitingWindow.prefab", TUiResourceType.EUi, false);
            base.Open();
        }

        public override void Close()
        {
            base.Close();
        }

        public override E_UIWindow_Level UIWindowLevel()
        {
            return E_UIWindow_Level.E_UIWindow_Level_RollMsg;
        }

        public override void DesignerLoadFinish()
        {
            base.DesignerLoadFinish();
        }
    }
}
