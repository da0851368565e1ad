/*
 * Shows the friends and union members who can be invited to the dragon team. ShowOpen registers
 * the 750 handler and sends request 749. The window opens only when the 750 reply arrives, and
 * that reply replaces FriendList and UnionList. The 752 invite-result handler is registered in
 * InitLogic, and Close removes both handlers. A successful invite first notifies the listener with
 * the invited role id, then sets invite state 2 on that role's entry in each list where it
 * appears.
 */
using UnityEngine;
using RENLABEX.Game;
using RENLABEX.Net;
using System.Collections.Generic;

namespace RENLABEX.Ui
{
    public class UIDragonTeamInviteListLogic : BomberUiLogicBase
    {
        private const string strDesignerPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_GoldTeamWindow/ui_GoldTeam_InviteWindow.prefab";
        public const string strItemPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_GoldTeamWindow/GoldTeamInvite_ListModel.prefab";

        public CMoudlePlay MoudlePlay { get; private set; }

        //邀请过后触发刷新的回调
        public delegate void RefreshInviteSomeoneResultHandle(int nRoleId);
        /// <summary>
        /// Called only on result code 1, with the invited role id, and before the list entries are
        /// marked.
        /// </summary>
        public RefreshInviteSomeoneResultHandle RefreshInviteSomeoneResult = null;

        //默认打开时触发回调
        public delegate void OpenInviteListWindowHandle();
        public OpenInviteListWindowHandle OpenInviteListWindow = null;

        /// <summary>
        /// Each 750 reply replaces both lists by assignment rather than merging into them, so
        /// earlier list instances are no longer updated.
        /// </summary>
        public List<message.CanRespRoleInfo> FriendList = new List<message.CanRespRoleInfo>();

        public List<message.CanRespRoleInfo> UnionList = new List<message.CanRespRoleInfo>();

        public UIDragonTeamInviteListLogic(CMoudlePlay aMoudlePlay)
        {
            MoudlePlay = aMoudlePlay;
        }

        public override void Open()
        {
            AddNeedResources(strDesignerPath, TUiResourceType.EUi, false);
            AddNeedResources(strItemPath, TUiResourceType.EPanel, false);
            base.Open();
        }

        /// <summary>
        /// Returns early while the window is showing. A second call therefore sends no request and
        /// registers no extra handler.
        /// </summary>
        public void ShowOpen()
        {
            if (IsShowing)
            { return; }
            ATPackage.Instance.RegistResponseCallback<message.SSendRespList750>(750, InviteListDownMsg);
            InviteListUpMsg();
        }

        public override void InitLogic()
        {
            base.InitLogic();
            ATPackage.Instance.RegistResponseCallback<message.SInviteSomeOneRespResult752>(752, InviteSomeOneDownMsg);
        }

        public override void Close()
        {
            ATPackage.Instance.UnregistResponseCallBack<message.SInviteSomeOneRespResult752>(752, InviteSomeOneDownMsg);
            ATPackage.Instance.UnregistResponseCallBack<message.SSendRespList750>(750, InviteListDownMsg);
            base.Close();
        }

        public override E_UIWindow_Level UIWindowLevel()
        {
            return E_UIWindow_Level.E_UIWindow_Level_PopUI;
        }

        //发送消息
        #region
        /// <summary>
        /// 邀请某人
        /// </summary>
        public void InviteSomeOneUpMsg(int nRoleId)
        {
            message.CInviteRespDragonGroup751 packet = new message.CInviteRespDragonGroup751();
            packet.roleId = nRoleId;

            ATPackage.Instance.SendToServer(packet, MoudlePlay.Master.NetGame);
        }

        /// <summary>
        /// 邀请列表请求
        /// </summary>
        public void InviteListUpMsg()
        {
            ATPackage.Instance.SendToServer(new message.CReqCanResponseList749(), MoudlePlay.Master.NetGame);
        }

        #endregion

        //接收消息
        #region
        //邀请某人返回
        private void InviteSomeOneDownMsg(message.SInviteSomeOneRespResult752 vMsg)
        {
            if (vMsg.resultCode == 1)
            {
                if(RefreshInviteSomeoneResult!=null)
                {
                    RefreshInviteSomeoneResult.Invoke(vMsg.invitedRoleId);
                }

                // A role can appear in both lists, so each list is searched separately. A role
                // found in neither list still triggers the callback but changes no entry.
                message.CanRespRoleInfo canRespRoleInfo = FriendList.Find(P => P.roleId == vMsg.invitedRoleId);
                if (canRespRoleInfo != null)
                {
                    canRespRoleInfo.inviteState = 2;
                }

                canRespRoleInfo = UnionList.Find(P => P.roleId == vMsg.invitedRoleId);
                if (canRespRoleInfo != null)
                {
                    canRespRoleInfo.inviteState = 2;
                }

            }
        }

        /// <summary>
        /// 请求邀请列表返回
        /// </summary>
        private void InviteListDownMsg(message.SSendRespList750 vMsg)
        {
            // Both lists are assigned before Open is called.
            FriendList = vMsg.friendlist;
            UnionList = vMsg.unionlist;

            Open();
        }
        #endregion
    }
}
