/*
 * Holds the play module and reads the backflow return info from its operate-activity logic on each
 * access instead of storing it. Open loads the player window prefab and its reward list item
 * prefab before the base open. The module is set once in the constructor and cannot be replaced
 * from outside.
 */
using UnityEngine;

namespace RENLABEX.Ui
{
    public class UiPlayerReturnLogic : BomberUiLogicBase
    {
        public const string const_strDesignerPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_RegressionWindow/ui_Regression_PlayerWindow.prefab";
        public const string const_strReturnRewardItemPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_RegressionWindow/PlayerWindow_LuxuryGiftsPageLlistModel.prefab";

        public RENLABEX.Game.CMoudlePlay MoudlePlay
        {
            get;
            private set;
        }

        public RENLABEX.Game.CLogicOperateActivity.CBackflowReturnInfo BackflowReturnInfo
        {
            get
            {
                // This goes through MoudlePlay on each read, so it returns whatever the activity
                // logic holds at that moment and requires a non-null module.
                return MoudlePlay.LogicOperateActivity.BackflowReturnInfo;
            }
        }

        public UiPlayerReturnLogic(RENLABEX.Game.CMoudlePlay aMoudlePlay)
        {
            MoudlePlay = aMoudlePlay;
        }

        public override void Open()
        {
            AddNeedResources(const_strDesignerPath, BomberUiLogicBase.TUiResourceType.EUi, false);
            // The reward list item is loaded as a panel resource alongside the window, before
            // base.Open runs.
            AddNeedResources(const_strReturnRewardItemPath, BomberUiLogicBase.TUiResourceType.EPanel, false);
            base.Open();
        }

    }
}
