/*
 * Window logic tied to the ui_UnionMainWindow prefab: Open closes the window if it is already
 * showing and queues that prefab as a UI-level resource. MoudlePlay is read from the CGameMaster
 * singleton on each access and is not stored.
 */
namespace RENLABEX.Ui
{
    using RENLABEX.Game;

    public class UiUnionBossDetailsLogic : UiFrameViewLogic
    {
        private const string strPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_UnionWindow/ui_UnionMainWindow.prefab";

        public override void Close()
        {
        }

        public override void Open()
        {
            if (base.IsShowing)
            {
                this.Close();
            }
            base.AddNeedResources("Assets/Source_UI/UISource/Source_Prefab/package_ui_UnionWindow/ui_UnionMainWindow.prefab", TUiResourceType.EUi, false);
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
