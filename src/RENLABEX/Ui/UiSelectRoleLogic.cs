/*
 * Drives the role-selection window for the login module: it loads its prefab, then once the
 * designer has loaded it closes the scene loading screen and starts preloading for the create-role
 * step. Opening role creation waits for that preload when it is still running, showing a waiting
 * window until its Complate event fires. Deleting a role goes through one or two confirmation
 * boxes: DelRole stores the role ID in a field, type 2 sends the delete after one confirmation,
 * and type 1 queues a second, level-dependent confirmation through TimeCallBack before sending.
 * Close resets the stored ID, closes the shared message box and stops this object's pending
 * delayed callbacks.
 */
using System;
using RENLABEX.Game;
using RENLABEX.Net;
using message;
using UnityEngine;
using RENLABEX.Engine;

namespace RENLABEX.Ui
{
    /// <summary>
    /// 选择角色界面
    /// </summary>
    public class UiSelectRoleLogic : BomberUiLogicBase
    {
        /// <summary>
        /// 登陆Moudle
        /// </summary>
        private CMoudleLogin m_iMoudleLogin;

        public CMoudleLogin MoudleLogin
        {
            get
            {
                return m_iMoudleLogin;
            }
        }

        public UiSelectRoleLogic(CMoudleLogin iMoudleLogin)
        {
            m_iMoudleLogin = iMoudleLogin;
        }

        #region 属性

        /// <summary>
        /// Backing field for messageBox; Close closes it and sets it to null, so the next deletion
        /// builds a fresh box.
        /// </summary>
        private UiMessageBoxLogic _messageBox = null;
        /// <summary>
        /// Created lazily on first access, and both confirmation steps reuse this one instance.
        /// </summary>
        private UiMessageBoxLogic messageBox
        {
            get
            {
                if (_messageBox == null)
                {
                    _messageBox = new UiMessageBoxLogic();
                }
                return _messageBox;
            }
        }

        /// <summary>
        /// Role ID awaiting deletion, set by DelRole and read by every later step and by the send;
        /// Close sets it back to 0.
        /// </summary>
        private int m_nHanelRoleId = 0;
        #endregion

        #region 方法
        public override E_UIWindow_Level UIWindowLevel()
        {
            return E_UIWindow_Level.E_UIWindow_Level_MainUI;
        }

        /// <summary>
        /// 打开界面
        /// </summary>
        public override void Open()
        {
            // When already showing, the window is closed and reopened.
            if (this.IsShowing)
            {
                this.Close();
            }

            AddNeedResources("Assets/Source_UI/UISource/Source_Prefab/package_ui_selectrolewindow/ui_selectrolewindow_new.prefab",
                BomberUiLogicBase.TUiResourceType.EUi, false);

            base.Open();
        }

        /// <summary>
        /// The base handling runs first, then the loading screen is closed and preloading is
        /// started with the login module as context.
        /// </summary>
        public override void DesignerLoadFinish()
        {
            base.DesignerLoadFinish();

            //关闭场景loading
            m_iMoudleLogin.Master.CloseMainSceneLoading(false);

			//需要预先加载的资源
			AheadLoadManager.GetInstance().Action(AheadLoadManager.E_HeadLoadType.LoginStep2AndCreateRoleAll, m_iMoudleLogin);
        }

        /// <summary>
        /// 关闭
        /// </summary>
        public override void Close()
        {
            // Also closes the waiting window that OpenCreateRole may have opened while preloading
            // was still running.
            if (m_iMoudleLogin != null && m_iMoudleLogin.Master != null)
                m_iMoudleLogin.Master.CloseWaitingWindow();

            if (_messageBox != null)
            {
                _messageBox.Close();
                _messageBox = null;
            }

            //防止删除角色
            m_nHanelRoleId = 0;

            // Stops any pending delayed callback, such as the queued second confirmation step.
            TimeCallBack.StopAllSelf(this);
            
            base.Close();
        }

        /// <summary>
        /// 打开登陆
        /// </summary>
        public void OpenLogin()
        {
            // Only closes this window; nothing else is opened here.
            this.Close();
        }

        /// <summary>
        /// 打开创建新角色界面
        /// </summary>
        public void OpenCreateRole()
        {

            // Role creation opens straight away only when preloading is complete or was never
            // started; otherwise it waits for the Complate event.
            if(AheadLoadManager.GetInstance().CurState == AheadLoadManager.ELOAD_STATE.COMPLATE
               || AheadLoadManager.GetInstance().CurState == AheadLoadManager.ELOAD_STATE.NONE)
            {
                this.m_iMoudleLogin.OpenUiCreateRole();
            }
            else
            {
                this.m_iMoudleLogin.Master.OpenWaitingWindow();
                AheadLoadManager.GetInstance().Complate += this.OnComplate;
            }
        }

        private void OnComplate()
        {
            // The handler unsubscribes itself so it runs only once per wait.
            AheadLoadManager.GetInstance().Complate -= this.OnComplate;
            this.m_iMoudleLogin.Master.CloseWaitingWindow();
            this.m_iMoudleLogin.OpenUiCreateRole();
        }

        /// <summary>
        /// Linear search of the login module's role list; returns the first entry whose roleId
        /// matches, or null when the module, the list or a match is missing.
        /// </summary>
        public CLoginRoleInfo GetRoleInfo(int _RoleId)
        {
            if (MoudleLogin != null && MoudleLogin.LtRoleInfo != null)
            {
                for (int iTmp = 0; iTmp < MoudleLogin.LtRoleInfo.Count; iTmp++)
                {
                    if (_RoleId == MoudleLogin.LtRoleInfo[iTmp].roleId)
                    {
                        return MoudleLogin.LtRoleInfo[iTmp];
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// The ID is stored in a field because the confirmation callbacks read it later instead of
        /// capturing it.
        /// </summary>
        public void DelRole(int _RoleId, int _Type)
        {
            m_nHanelRoleId = _RoleId;
            ShowStep1MessageBox(_Type);
        }

        /// <summary>
        /// 第一步提示小于20级和大于20级不一样
        /// </summary>
        private void ShowStep1MessageBox(int _Type)
        {
            // If the stored ID no longer matches a role, no box is shown and nothing is sent.
            CLoginRoleInfo iInfo = GetRoleInfo(m_nHanelRoleId);
            if (iInfo != null)
            {
                this.messageBox.HoldTop = true;
                // Only types 1 and 2 show a box; any other value does nothing.
                if (_Type == 1)
                {
                    // The left button does not open the second step directly but schedules it once
                    // with zero delay, so it runs from the TimeCallBack queue that Close stops.
                    UiMessageBoxLogic.DelegateBtnCallBack iLeftcallback = delegate() {
                        // 延迟关闭弹框，防止玩家视觉效果变化
                        TimeCallBack.BeginForNormalCallBack(this, 0.0f,
                            new TimeCallBack.DelegateNormalCallBack(this.OpenSureDelRoleMessageBox),
                            TimeCallBack.E_Style.E_Style_Once);
                    };

                    // The role name fills the localized text through String.Format.
                    string iDesc = String.Format(CTools.GetTextByStrID (90095272), iInfo.roleName);
                    this.messageBox.OpenForLeftAndRightBtn(CTools.GetTextByStrID(90095277)
                    ,
                    iDesc
                    ,
                    CTools.GetTextByStrID(90090047), CTools.GetTextByStrID(90090046), null, iLeftcallback, true, false);
                }
                else if (_Type == 2)
                {
                    UiMessageBoxLogic.DelegateBtnCallBack iLeftcallback = delegate() {
                        // Sends type 2 straight away, using the stored ID as it stands at click
                        // time.
                        SendToServerToDel(_Type);
                    };

                    string iDesc = String.Format(CTools.GetTextByStrID(90095275), iInfo.roleName);
                    this.messageBox.OpenForLeftAndRightBtn(CTools.GetTextByStrID(90095279)
                    ,
                    iDesc
                    ,
                    CTools.GetTextByStrID(90090047), CTools.GetTextByStrID(90090046), null, iLeftcallback, true, false);
                }
            }
        }

        private void OpenSureDelRoleMessageBox(object _obj)
        {
            ShowSureDelRole();
        }

        /// <summary>
        /// 第二步确认删除角色
        /// </summary>
        private void ShowSureDelRole()
        {
            // Looked up again rather than reused from step one, so it reflects the role list when
            // the deferred callback runs.
            CLoginRoleInfo iInfo = GetRoleInfo(m_nHanelRoleId);

            if (iInfo != null)
            {
                this.messageBox.HoldTop = true;
                string iDesc;
                string iTitle = "";
                // The wording for the final confirmation depends on level: below 20 it uses one
                // pair of texts, at 20 or above it uses another.
                if (iInfo.level < 20)
                {
                    iDesc = string.Format(CTools.GetTextByStrID(90095273), iInfo.roleName);
                    iTitle = CTools.GetTextByStrID(90095277);
                }
                else
                {
                    iDesc = string.Format(CTools.GetTextByStrID(90095274), iInfo.roleName);
                    iTitle = CTools.GetTextByStrID(90095278);
                }

                UiMessageBoxLogic.DelegateBtnCallBack iLeftcallback = delegate() {
                    // The second step always sends type 1, since only type 1 reaches it.
                    SendToServerToDel(1);
                };

                this.messageBox.OpenForLeftAndRightBtn(iTitle, iDesc, CTools.GetTextByStrID(90090047),
                    CTools.GetTextByStrID(90090046), null, iLeftcallback, true, false);
            }
        }
        /// <summary>
        /// 发送删除消息
        /// </summary>
        private void SendToServerToDel(int _Type)
        {
            // Both the role ID and the type are read when the message is built; the ID comes from
            // the field, not from the original DelRole argument.
            CReqDeleteRoleMsg740 iMsg = new CReqDeleteRoleMsg740();
            iMsg.roleId = m_nHanelRoleId;
            iMsg.type = _Type;
            // Sent through the login module's network connection with no completion callback.
            ATPackage.Instance.SendToServer(iMsg, MoudleLogin.Master.NetGame, null);
        }
        #endregion
    }
}
