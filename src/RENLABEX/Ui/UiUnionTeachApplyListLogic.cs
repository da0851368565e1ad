/*
 * Shows a request list window built from one window prefab and one list entry prefab, and reaches
 * the game module through the game master. Open closes the window first if it is already showing,
 * adds both prefabs as needed resources, then calls the base open.
 */
using message;
using RENLABEX.Game;

namespace RENLABEX.Ui
{
    /// <summary>
    /// Request list window; its accept handler is empty, so accepting does nothing here.
    /// </summary>
    public class UiUnionTeachApplyListLogic : UiFrameViewLogic
    {
        private const string strPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_GuildTeachWindow/ui_GuildTeach_InviteWindow.prefab";
        public const string strItemPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_GuildTeachWindow/GuildTeachInvite_ListModel.prefab";

        public override void Close()
        {
            base.Close();
        }

        public override void Open()
        {
            if (base.IsShowing)
            {
                this.Close();
            }
            // The window prefab loads at UI level and the entry prefab at panel level; both paths
            // match the two constants above.
            base.AddNeedResources("Assets/Source_UI/UISource/Source_Prefab/package_ui_GuildTeachWindow/ui_GuildTeach_InviteWindow.prefab", TUiResourceType.EUi, false);
            base.AddNeedResources("Assets/Source_UI/UISource/Source_Prefab/package_ui_GuildTeachWindow/GuildTeachInvite_ListModel.prefab", TUiResourceType.EPanel, false);
            base.Open();
        }

        public void SendTeachAcceptMsg()
        {
        }

        /// <summary>
        /// Reads the module from the game master on each access rather than keeping a reference, so
        /// it returns whatever module the master holds at that moment.
        /// </summary>
        public CMoudlePlay MoudlePlay
        {
            get
            {
                return CGameMaster.Instance.MoudlePlay;
            }
        }
    }
}
