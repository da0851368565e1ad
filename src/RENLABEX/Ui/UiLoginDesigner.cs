/*
 * Login panel view that fills its inputs from saved settings and shows login results in its
 * message label. Init casts the logic, shows the current server name, and replaces the logic's
 * delRefreshServerName callback with RefreshServerName so later name changes reach the label. It
 * also shows the game version and prefills the user name and password saved under "userName" and
 * "passWord". Release clears both inputs and the message. DoLogin takes a three-string result: on
 * success it passes the first string to Login, and on failure it formats a message from the second
 * and third.
 */
using UnityEngine;
using LiteCommon;
using RENLABEX.Engine;
using RENLABEX.Game;
using RENLABEX.Data;
using RENLABEX.Ui;
using UnityEngine.SceneManagement;

namespace RENLABEX.Ui
{
    [BomberUiPanelEditor]
    public class UiLoginDesigner : NGUIDesignerBase
    {
        private UiLoginLogic m_iUiLogic;

        public UIInput UsrInput;
        public UIInput PwdInput;
        public UILabel Msg;

        [SerializeField]
        private UILabel VersionLabel;
        [SerializeField]
        private UILabel ServerNameLabel;
        

        string User = string.Empty;
        string Password = string.Empty;

        public UiLoginDesigner()
        {
            // Records the runtime type name in the base class's strTypeName.
            strTypeName = this.GetType().ToString();
        }
        #region  继承自NGUIDesignerBase

        /// <summary>
        /// 释放
        /// </summary>
        public override void Release()
        {
            if (UsrInput != null)
            {
                UsrInput.value = string.Empty;
            }
            if (PwdInput != null)
            {
                PwdInput.value = string.Empty;
            }
            if (Msg != null)
            {
                Msg.text = string.Empty;
            }
            base.Release();
        }

        public override void Init()
        {
            base.Init();

            m_iUiLogic = (UiLoginLogic)UiLogic;

            // The name is shown here only if ServerInfo is already set; later updates come through
            // the callback assigned below.
            if (m_iUiLogic.ServerInfo != null)
            {
                RefreshServerName(m_iUiLogic.ServerInfo.name);
            }
            // A plain assignment replaces any handler the logic already held instead of adding
            // one.
            m_iUiLogic.delRefreshServerName = RefreshServerName;

            User = LocalSettingHelper.GetString("userName", string.Empty);
            Password = LocalSettingHelper.GetString("passWord", string.Empty);
            if (VersionLabel != null)
                VersionLabel.text = m_iUiLogic.MoudleLogin.Master.DatGameInfo.iVersion.ToString();

            // The password is filled in only when a saved user name exists; an empty user name
            // leaves both inputs as they are.
            if (!string.IsNullOrEmpty(User))
            {
                if (UsrInput != null)
                {
                    UsrInput.value = User;
                }

                if (PwdInput != null)
                {
                    PwdInput.value = Password;
                }
            }
            if (Msg != null)
                Msg.text = string.Empty;
        }

        public override void ShowFinished()
        {
            base.ShowFinished();
        }
        #endregion

        /// <summary>
        /// Called from Init and by the logic through delRefreshServerName.
        /// </summary>
        void RefreshServerName(string strName)
        {
            ServerNameLabel.text = strName;
        }

        [BomberUiMethodEditor]
        void ToLogin()
        {
            
        }

        void DoLogin(bool _bSuc, params string[] _args)
        {
            // A result with any count other than three strings is ignored, and the message stays
            // unchanged.
            if (_args != null && _args.Length == 3)
            {
                if (_bSuc && _args != null)
                {
                    // The first argument goes to Login with an empty first parameter; the success
                    // text appears only if Login returns true.
                    if (m_iUiLogic.Login(string.Empty, _args[0]) && Msg != null)
                    {
                        Msg.text = CTools.GetTextByStrID(90190176);
                    }
                }
                else if (Msg != null)
                {
                    // On failure the second and third arguments fill the placeholders of the
                    // failure text.
                    Msg.text = CTools.GetTextByStrID(90190177, _args[1], _args[2]);
                }
            }


        }

        [BomberUiMethodEditor]
        void OpenServerListWnd()
        {
        }
    }
}
