/*
 * Runs the command red packet dialog. ShowFinished takes the UiCommandRedbagLogic from UiLogic,
 * shows the packet's name and a formatted command text, and wires the send and close buttons.
 * Sending grabs the packet by the logic's RedbagKey and then closes the dialog.
 */
using UnityEngine;



using RENLABEX.Data;
using RENLABEX.Game;
namespace RENLABEX.Ui
{
    [BomberUiPanelEditor]
    public class UiCommandRedbagDesigner : NGUIDesignerBase
    {
        public UILabel redbagTypeLabel;
        public GameObject closeButton;
        public UILabel commandLabel;
        public GameObject sendCommandButton;


        public UiCommandRedbagLogic m_UICommandRedbagLogic;
        public override void ShowFinished()
        {
            base.ShowFinished();

            // The cast happens here rather than in Init, so OnClickSendButton depends on
            // ShowFinished having run; the buttons are only wired below this line, which keeps
            // that order.
            m_UICommandRedbagLogic = (UiCommandRedbagLogic)UiLogic;

            if (redbagTypeLabel != null)
            {
                redbagTypeLabel.text = m_UICommandRedbagLogic.RedbagData.RedBagOutInfo.RedBagName;
            }

            if (commandLabel != null)
            {
                commandLabel.text = CTools.GetTextByStrID(90160760,m_UICommandRedbagLogic.RedbagData.RedBagOutInfo.TxtParaDataMsg);
            }

            if (sendCommandButton != null)
            {
                // Assigning onClick replaces any earlier handler, so repeated ShowFinished calls
                // do not stack up clicks.
                UIEventListener.Get(sendCommandButton).onClick = OnClickSendButton;
            }

            if (closeButton != null)
            {
                UIEventListener.Get(closeButton).onClick = OnClickCLoseButton;
            }
        }

        void OnClickCLoseButton(GameObject go)
        {
            if (UiLogic != null)
            {
                UiLogic.Close();
            }
        }

        void OnClickSendButton(GameObject go)
        {
            if (!string.IsNullOrEmpty(m_UICommandRedbagLogic.RedbagKey))
            {
                CGameMaster.Instance.MoudlePlay.LogicRedBag.GrabRedPacket(m_UICommandRedbagLogic.RedbagKey);
                if (UiLogic != null)
                {
                    UiLogic.Close();
                }
            }
            else
            {
                // With an empty key nothing is grabbed and the dialog stays open.
                LiteCommon.BLog.E(this, "redbagkey is empty");
            }
        }



        public override void Release()
        {
            base.Release();
        }

    }
}
