/*
 * Shows the reconnect countdown window: Open(cd) stores the countdown value, which the view reads
 * through cdTime, and then opens the window. Because Open returns early while the window is
 * showing, a second Open(cd) only updates cdTime.
 */
using UnityEngine;
using RENLABEX.Game;
using RENLABEX.Data;
using LiteExtra;
namespace RENLABEX.Ui
{
    public class UiReBirthCDLabelLogic : BomberUiLogicBase
    {
        const string strPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_DisconnectionReconnectionWindow/ui_ReconnectOnLossWindow.prefab";
        private CMoudlePlay m_iMoudlePlay;
        private int m_cdTime;
        public CMoudlePlay MoudlePlay
        {
            get { return m_iMoudlePlay; }
        }
        public int cdTime 
        {
            get { return m_cdTime; }
        }
        public UiReBirthCDLabelLogic(CMoudlePlay moudlyPlay)
        {
            m_iMoudlePlay = moudlyPlay;
        }

        public override void Open()
        {
            // The early return keeps resources from being registered again and the base open from
            // running twice.
            if (this.IsShowing)
                return;
            AddNeedResources(strPath, TUiResourceType.EUi);
            base.Open();
        }
        public override void Close()
        {
            base.Close();
        }

        public void Open(int cd)
        {
            m_cdTime = cd;
            Open();
        }
    }
}
