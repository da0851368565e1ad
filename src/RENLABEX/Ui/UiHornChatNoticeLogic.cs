/*
 * Manages the horn notice window, which sits at the main UI level rather than as a pop-up. Open
 * registers the notice window prefab and the horn chat item prefab and then lets the base class
 * load and show them. Close adds nothing to the base behaviour.
 */
using UnityEngine;

using RENLABEX.Game;
using RENLABEX.Ui;

namespace RENLABEX.Ui
{
    /// <summary>
    /// 喇叭通知 类
    /// <remarks 类功能="喇叭通知界面的逻辑处理">
    /// </remarks>
    /// </summary>
    public class UiHornChatNoticeLogic : BomberUiLogicBase
    {
        public const string const_StrUiPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_Mainwindow_HornHookwindow/ui_Mainwindow_HornHookwindow.prefab";//喇叭通知的窗口的预设
        /// <summary>
        /// Registered as a panel resource next to the window, so each horn entry can be built from
        /// it once the window loads.
        /// </summary>
        public const string const_StrHornItemUiPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_Mainwindow_HornHookwindow/HornHookwindow_HornChatModel.prefab";//喇叭模型
        #region 成员变量
        public CMoudlePlay m_iMoudlePlay;
        #endregion

        public RENLABEX.Game.CMoudlePlay MoudlePlay
        {
            get { return m_iMoudlePlay; }
        }
        public override BomberUiLogicBase.E_UIWindow_Level UIWindowLevel()
        {
            // Main UI level, unlike the pop-up level used by the horn chat window.
            return BomberUiLogicBase.E_UIWindow_Level.E_UIWindow_Level_MainUI;
        }

        public UiHornChatNoticeLogic(CMoudlePlay iMoudlePlay)
        {
            m_iMoudlePlay = iMoudlePlay;
        }

        public override void Open()
        {
            //添加需要加载的资源
            AddNeedResources(const_StrUiPath, TUiResourceType.EUi);
            AddNeedResources(const_StrHornItemUiPath, TUiResourceType.EPanel);

            base.Open();
        }

        public override void Close()
        {
            base.Close();
        }
        
    }
}
