/*
 * Opens a notice window built from two prefabs, one loaded as the main UI and one as a panel. It
 * keeps the play module it was created with, and callers reach that module through MoudlePlay.
 * Open first closes a window that is already showing, so each open starts again from the resource
 * registration.
 */
using RENLABEX.Game;
using RENLABEX.Data;

using RENLABEX.Net;
using message;
using LiteCommon;

namespace RENLABEX.Ui
{
    public class UiPeakNewFuncWndLogic : BomberUiLogicBase
    {
        public const string const_strDesignerPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_NoticeWindow/ui_NoticeWindow.prefab";
        public const string const_strPanelPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_NoticeWindow/NoticeWindow_ActivityModel.prefab";

        CMoudlePlay m_iMoudlePlay;

        /// <summary>
        /// 界面逻辑操控
        /// </summary>
        public CMoudlePlay MoudlePlay
        {
            get { return m_iMoudlePlay; }
        }

        public UiPeakNewFuncWndLogic(CMoudlePlay aMoudlePlay)
        {
            m_iMoudlePlay = aMoudlePlay;
        }

        /// <summary>
        /// 打开界面
        /// </summary>
        public override void Open()
        {
            if (IsShowing)
            {
                Close();
            }

            AddNeedResources(const_strDesignerPath, TUiResourceType.EUi, false);
            AddNeedResources(const_strPanelPath, TUiResourceType.EPanel, false);

            base.Open();
        }

        public override void Close()
        {
            // Nothing extra is released here. Closing is left entirely to the base class.
            base.Close();
        }
    }
}
