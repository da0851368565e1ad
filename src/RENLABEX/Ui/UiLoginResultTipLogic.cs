/*
 * Shows a pop-up tip after a login attempt whose only action quits the application. Opening it
 * while it is already shown closes it first, so the window is rebuilt. It sits at the pop-up
 * window level, and AutoPop returns true.
 */
using RENLABEX.Data;
using RENLABEX.Net;
using static RENLABEX.Net.Client;
using RENLABEX.Game;
using UnityEngine;

namespace RENLABEX.Ui
{
    public class UiLoginResultTipLogic : BomberUiLogicBase
    {
        const string const_StrPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_selectseverwindow/ui_selectseverTipWindow.prefab";

        public override void Open()
        {
            if (IsShowing)
                Close();
            AddNeedResources(const_StrPath, TUiResourceType.EUi);
            base.Open();
        }

        public override E_UIWindow_Level UIWindowLevel()
        {
            return E_UIWindow_Level.E_UIWindow_Level_PopUI;
        }
        public override bool AutoPop()
        {
            return true;
        }
        public void ClickOk()
        {
            Application.Quit();
        }
    }
}
