/*
 * Manages a small text-tips window. Open closes any showing instance, registers the role-attribute
 * tips prefab and runs the base open. After that the window is shown or hidden with SetVisible
 * rather than reopened or closed. ShowMiniWindow passes the text lines and position to whatever
 * subscribed to EventShowMiniWindow.
 */
using UnityEngine;
using LiteExtra;

namespace RENLABEX.Ui
{
    /// <summary>
    /// 消息弹框(模型)
    /// </summary>
    public class UiMiniTxtWindowLogic : BomberUiLogicBase
    {
        public delegate void DelegateShowMiniTxtWindow(string[] strTxt, Vector3 v3Pos);
        public delegate void DelegateHideMiniTxtWindow();

        private const string strMiniTxtPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_RoleInfoWindow/Role_Attribute_Tips.prefab";

        public DelegateShowMiniTxtWindow EventShowMiniWindow;
        public DelegateHideMiniTxtWindow EventHideMiniWindow;

        public override E_UIWindow_Level UIWindowLevel()
        {
            return E_UIWindow_Level.E_UIWindow_Level_RollMsg;
        }

        public override void Open()
        {
            if (IsShowing)
            {
                Close();
            }
            AddNeedResources(strMiniTxtPath, TUiResourceType.EUi);
            base.Open();
        }

        public override void Close()
        {
            base.Close();
        }

        public void ShowMiniWindow(string[] strTxt, Vector3 v3Pos)
        {
            // Visibility is set before the event is raised, and the event is skipped when nothing
            // is subscribed. HideMiniWindow only hides the window and does not raise
            // EventHideMiniWindow.
            SetVisible(true);
            if (null != EventShowMiniWindow)
            {
                EventShowMiniWindow(strTxt, v3Pos);
            }
        }

        public void HideMiniWindow()
        {
            SetVisible(false);
        }
    }
}
