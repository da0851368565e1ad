/*
 * Opens a single-prefab window that keeps a CMoudlePlay reference for its view. An Open while the
 * window is already showing closes it first, so each call loads the window again instead of being
 * ignored.
 */
using RENLABEX.Data;
using RENLABEX.Game;

namespace RENLABEX.Ui
{
    public class UiDivinationLogic : BomberUiLogicBase
    {
        /// <summary>
        /// 界面路径
        /// </summary>
        private const string strPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_PanoramaMapWindow/ui_ResultUnscrambleWindow.prefab";

        private CMoudlePlay m_aMoudlePlay;

        public CMoudlePlay MoudlePlay
        {
            get { return m_aMoudlePlay; }
        }

        public UiDivinationLogic(CMoudlePlay aMoudleplay)
        {
            m_aMoudlePlay = aMoudleplay;
        }

        public override void Open()
        {
            if (IsShowing)
            {
                // Closing first turns a repeated Open into a full reopen rather than a no-op.
                Close();
            }

            AddNeedResources(strPath, TUiResourceType.EUi, false);
            base.Open();
        }

        public override void Close()
        {
            base.Close();
        }
    }
}
