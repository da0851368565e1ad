/*
 * Holds the play module and reads the backflow return info from its operate-activity logic on each
 * access instead of storing it. Open loads the friend window prefab and its invitation list item
 * prefab before the base open. The module is set once in the constructor and cannot be replaced
 * from outside.
 */
using UnityEngine;

namespace RENLABEX.Ui
{
    public class UiRecallFriendLogic : BomberUiLogicBase
    {
        public const string const_strDesignerPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_RegressionWindow/ui_Regression_FriendWindow.prefab";
        public const string const_strInviteRewardItemPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_RegressionWindow/FriendWindow_InvitationCodeLlistModel.prefab";

        public RENLABEX.Game.CMoudlePlay MoudlePlay
        {
            get;
            private set;
        }

        public RENLABEX.Game.CLogicOperateActivity.CBackflowReturnInfo BackflowReturnInfo
        {
            get
            {
                // This goes through MoudlePlay on each read, so it returns the activity logic's
                // current value and requires a non-null module.
                return MoudlePlay.LogicOperateActivity.BackflowReturnInfo;
            }
        }

        public UiRecallFriendLogic(RENLABEX.Game.CMoudlePlay aMoudlePlay)
        {
            MoudlePlay = aMoudlePlay;
        }

        public override void Open()
        {
            AddNeedResources(const_strDesignerPath, BomberUiLogicBase.TUiResourceType.EUi, false);
            // The invitation list item is loaded as a panel resource alongside the window, before
            // base.Open runs.
            AddNeedResources(const_strInviteRewardItemPath, BomberUiLogicBase.TUiResourceType.EPanel, false);
            base.Open();
        }

    }
}
