/*
 * Opens a window from a window prefab and a model prefab, and forwards a leader's change to a
 * territory's sign-up list to the dragon vein logic. Open returns at once while the window is
 * showing. Before the base close, Close empties m_unionDragonVeinPlayerInfoList on the current
 * sign info held by LogicUnionDragonVein, so that shared list is empty after every close.
 */
using RENLABEX.Engine;
using RENLABEX.Game;
using UnityEngine;

namespace RENLABEX.Ui
{
    public class UiUnionDragonVeinTerritoryTrusteeshipLogic : BomberUiLogicBase
    {
        public const string strShipModel = "Assets/Source_UI/UISource/Source_Prefab/package_ui_UnionTerritoryWindow/TerritoryTrusteeshipWindow_Model.prefab";
        public const string strShipWindow = "Assets/Source_UI/UISource/Source_Prefab/package_ui_UnionTerritoryWindow/ui_Union_TerritoryTrusteeshipWindow.prefab";

        private CMoudlePlay m_iMoudlePlay;
        public CMoudlePlay MoudlePlay
        {
            get { return m_iMoudlePlay; }
        }

        public UiUnionDragonVeinTerritoryTrusteeshipLogic(CMoudlePlay _iMoudlePlay)
        {
            m_iMoudlePlay = _iMoudlePlay;
        }

        public override void Open()
        {
            if (IsShowing)
            {
                return;
            }
            
            AddNeedResources(strShipWindow, TUiResourceType.EUi);
            AddNeedResources(strShipModel, TUiResourceType.EPanel);

            base.Open();
        }

        public override void Close()
        {
            // The list belongs to the dragon vein logic, so any other reader of the current sign
            // info also sees it empty after this window closes.
            m_iMoudlePlay.LogicUnionDragonVein.UnionDragonVeinCurrentSignInfo.m_unionDragonVeinPlayerInfoList.Clear();
            base.Close();
        }

        /***********************方法************************************/
        public void SendLeaderSetSignDragonCaptureToServer(int captureId, int setType,int roleId)
        {
            // captureId, setType and roleId go to LogicUnionDragonVein as given, and no check is
            // made here.
            MoudlePlay.LogicUnionDragonVein.SendLeaderSetSignDragonCaptureListMsg(captureId, setType,roleId);
        }
    }

}
