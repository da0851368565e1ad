/*
 * Drives a received-proposal window. Open(MarryApplyInfo) keeps the application, and the click
 * handlers answer it by sending a CHandleMarryApply1620 with the applicant's role id over the
 * marriage logic's network connection. Agree sends handle 0 and leaves the window open. Refuse
 * sends handle 1 and then closes, and the think choice only closes. Applyinfo must be set through
 * Open(MarryApplyInfo) before either answer is clicked.
 */
using RENLABEX.Data;
using RENLABEX.Game;
using RENLABEX.Net;
using LiteExtra;
using message;
using UnityEngine;

namespace RENLABEX.Ui
{
    public class UiMarriageExpressMeLetterLogic : BomberUiLogicBase
    {
        //-----------------------------------------------
        // Constructor Member
        //-----------------------------------------------
        private const string const_StrPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_MarryWindow/ui_ReceivedLoveLetterWindow.prefab";

        public CMarriageLogic MarriageLogic { get; private set; }

        public UiMarriageExpressMeLetterLogic(CMarriageLogic _logic)
        {
            MarriageLogic = _logic; 
        }

        public MarryApplyInfo Applyinfo { get; private set; }

        //-----------------------------------------------
        // UI Logic
        //-----------------------------------------------
        public void Open(MarryApplyInfo _applyinfo)
        {
            Applyinfo = _applyinfo;

            Open();
        }

        public override void Open()
        {
            if (IsShowing)
            {
                Close();
            }

            //----------------------------------
            // 添加显示到不同层级的资源
            //----------------------------------
            AddNeedResources(const_StrPath, TUiResourceType.EUi, false);

            base.Open();
        }

        public override void InitLogic()
        {
            base.InitLogic();
        }

        public void ClickAgree()
        {
            //ToSend
            CHandleMarryApply1620 send = new CHandleMarryApply1620();
            // Handle 0 is the agree answer; unlike ClickRefuse, this method does not close the
            // window.
            send.handle = 0;
            send.roleId = Applyinfo.basicInfo.roleId;

            ATPackage.Instance.SendToServer(send, MarriageLogic.m_iMoudlePlay.Master.NetGame);
        }

        public void ClickRefuse()
        {
            //ToSend
            CHandleMarryApply1620 send = new CHandleMarryApply1620();
            send.handle = 1;
            send.roleId = Applyinfo.basicInfo.roleId;
            ATPackage.Instance.SendToServer(send, MarriageLogic.m_iMoudlePlay.Master.NetGame);

            // Closed only after the refusal has been passed to SendToServer.
            Close();
        }

        public void ClickThink()
        {
            // Closes without sending any answer, so the application gets no reply from this
            // window.
            Close();
        }
    }


}
