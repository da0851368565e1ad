/*
 * Holds the end data of a session and shows one window prefab, reaching the game module through
 * the game master. The data must be stored with Open(info) before the parameterless Open shows the
 * window. Close does not clear the data, so it stays until the next Open(info).
 */
using message;
using RENLABEX.Game;

namespace RENLABEX.Ui
{
    /// <summary>
    /// Open(info) only stores the session end data and does not open anything; the parameterless
    /// Open shows the window.
    /// </summary>
    public class UiUnionTeachFinishedLogic : UiFrameViewLogic
    {
        public SEndTranMsg809 m_oEndInfo;
        private const string strPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_GuildTeachWindow/ui_UnionMainWindow.prefab";

        public override void Close()
        {
            base.Close();
        }

        public void Open(SEndTranMsg809 _info)
        {
            this.m_oEndInfo = _info;
        }

        /// <summary>
        /// Closing first when already shown restarts the window, with the main prefab as its only
        /// needed resource.
        /// </summary>
        public override void Open()
        {
            if (base.IsShowing)
            {
                this.Close();
            }
            base.AddNeedResources("Assets/Source_UI/UISource/Source_Prefab/package_ui_GuildTeachWindow/ui_UnionMainWindow.prefab", TUiResourceType.EUi, false);
            base.Open();
        }

        public CMoudlePlay MoudlePlay
        {
            get
            {
                return CGameMaster.Instance.MoudlePlay;
            }
        }
    }
}
