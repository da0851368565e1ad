/*
 * UI logic for a window whose single prefab is registered before the base Open loads it. Its two
 * button handlers forward a backflow info request to the activity logic. The requests differ only
 * in the integer argument: 2 for recalling a friend, 1 for a returning player.
 */
namespace RENLABEX.Ui {
    using RENLABEX.Game;

    public class UiBackflowActivityLogic : BomberUiLogicBase
    {
        private const string const_strDesignerPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_RegressionWindow/ui_RegressionMainWindow.prefab";

        public UiBackflowActivityLogic(CMoudlePlay aMoudlePlay)
        {
            this.MoudlePlay = aMoudlePlay;
        }

        public void OnRecallFriendBtnClick()
        {
            this.MoudlePlay.LogicOperateActivity.RequestBackflowInfo(2);
        }

        public void OnReturnPlayerBtnClick()
        {
            this.MoudlePlay.LogicOperateActivity.RequestBackflowInfo(1);
        }

        public override void Open()
        {
            this.AddNeedResources("Assets/Source_UI/UISource/Source_Prefab/package_ui_RegressionWindow/ui_RegressionMainWindow.prefab", BomberUiLogicBase.TUiResourceType.EUi, false);
            base.Open();
        }

        public CMoudlePlay MoudlePlay { get; private set; }
    }
}
