/*
 * Backs the invitation-code reward pop-up. Open registers the one window prefab and calls
 * base.Open, and GetInvitationReward sends the entered code to the server. The module reference
 * comes from the welfare logic given to the constructor; its MoudlePlay is read once there and
 * kept.
 */
using RENLABEX.Ui;
using UnityEngine;
using RENLABEX.Game;
using message;
using RENLABEX.Net;
using LitJson;

namespace RENLABEX.Ui
{
    public class UiWelfareGetInviteRewardLogic : BomberUiLogicBase
    {
        public const string strMainPanel = @"Assets/Source_UI/UISource/Source_Prefab/package_ui_Welfare_WelfareMainWindow/ui_Welfare_InvitationCodeItemWindow.prefab";

        private CMoudlePlay m_iMoudlePlay;

        public CMoudlePlay MoudlePlay
        {
            get { return m_iMoudlePlay; }
        }

        private UiWelfareLogic m_welfareLogic;
        public UiWelfareLogic WelfareLogic
        {
            get { return m_welfareLogic; }
        }


        public UiWelfareGetInviteRewardLogic(UiWelfareLogic _iMoudle)
        {
            m_welfareLogic = _iMoudle;
            m_iMoudlePlay = _iMoudle.MoudlePlay;
        }

        public override void Open()
        {
            AddNeedResources(strMainPanel, TUiResourceType.EUi, false);
            base.Open();
        }

        public override void Close()
        {
            base.Close();
        }

        public void GetInvitationReward(string code)
        {
            // The code is copied into a CBeInvitationMsg10022 and sent through ATPackage over the
            // master's NetGame connection, with null passed as the last argument. This method does
            // not handle any reply.
            CBeInvitationMsg10022 msg = new CBeInvitationMsg10022();
            msg.code = code;
            ATPackage.Instance.SendToServer(msg, this.MoudlePlay.Master.NetGame, null);
        }



        public override E_UIWindow_Level UIWindowLevel()
        {
            return E_UIWindow_Level.E_UIWindow_Level_PopUI;
        }
    }
}
