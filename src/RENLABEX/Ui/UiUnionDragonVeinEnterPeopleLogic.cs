/*
 * Opens a window from a window prefab and an item prefab, and forwards a leader's change to a
 * territory's entered-member list to the dragon vein logic. The play module comes from the
 * constructor and is read through MoudlePlay for each send. Open returns at once while the window
 * is showing, so repeated calls neither register the resources again nor reopen it.
 */
using RENLABEX;
using RENLABEX.Engine;
using RENLABEX.Ui;
using LiteCommon;
using UnityEngine;
using RENLABEX.Game;
namespace RENLABEX.Ui
{
    public class UiUnionDragonVeinEnterPeopleLogic : BomberUiLogicBase
    {
        public const string strEnterPeopleWindow = "Assets/Source_UI/UISource/Source_Prefab/package_ui_UnionTerritoryWindow/ui_Union_SettledMemberWindow.prefab";
        public const string strEnterPeopleItem = "Assets/Source_UI/UISource/Source_Prefab/package_ui_UnionTerritoryWindow/SettledMemberWindow_InfoModel.prefab";

        private CMoudlePlay m_iMoudlePlay;
        public CMoudlePlay MoudlePlay
        {
            get { return m_iMoudlePlay; }
        }


        public UiUnionDragonVeinEnterPeopleLogic(CMoudlePlay _iMoudlePlay)
        {
            m_iMoudlePlay = _iMoudlePlay;
        }

        public override void Open()
        {
            if (IsShowing)
            {
                return;
            }

            AddNeedResources(strEnterPeopleWindow, TUiResourceType.EUi);
            AddNeedResources(strEnterPeopleItem, TUiResourceType.EPanel);

            base.Open();
        }

        public override void Close()
        {
            base.Close();
        }


        /***********************方法************************************/
        public void SendCLeaderSetEnterDragonCaptureListMsgToServer(int captureId, int setType,int roleId)
        {
            // captureId, setType and roleId reach LogicUnionDragonVein unchanged, and no check is
            // made here first.
            MoudlePlay.LogicUnionDragonVein.SendLeaderSetEnterDragonCaptureListMsg(captureId, setType,roleId);
        }
    }

}
