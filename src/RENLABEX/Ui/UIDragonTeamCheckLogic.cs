/*
 * Shows the details of one dragon team. Open with a group id first registers a handler for reply
 * 767, then stores the id and the apply flag, and then sends request 766. The window is loaded
 * only when the reply carries result code 1. In that case the reply is kept in DragonTeamInfo, and
 * the parameterless Open queues the window and list-item prefabs. Close removes the 767 handler,
 * so the handler stays active from the request until the window closes.
 */
using UnityEngine;
using RENLABEX.Game;
using RENLABEX.Net;

/// <summary>
/// 查看龙团详细信息
/// </summary>
namespace RENLABEX.Ui
{
    public class UIDragonTeamCheckLogic : BomberUiLogicBase
    {
        private const string strDesignerPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_GoldTeamWindow/ui_GoldTeam_DetailJoinWindow.prefab";

        public const string strItemPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_GoldTeamWindow/GoldTeamDetail_ListModel.prefab";

        public CMoudlePlay MoudlePlay { get; private set; }

        /// <summary>
        /// Set by Open(string, bool) before the request goes out. Both the 766 request and
        /// ApplyTeam read it, so ApplyTeam always targets the team that was last requested through
        /// this object.
        /// </summary>
        private string GroupId = string.Empty;

        //查看的龙团是否需要申请
        public bool bApply { get; private set; }

        public UIDragonTeamCheckLogic(CMoudlePlay aMoudlePlay)
        {
            MoudlePlay = aMoudlePlay;
        }

        public message.SSendGroupInfo767 DragonTeamInfo;      //龙团详细信息

        /// <summary>
        /// The 767 handler is registered before the request is sent, so the reply always finds a
        /// handler. _bApply is true when the caller leaves it out.
        /// </summary>
        public void Open(string strGroupId, bool _bApply = true)
        {
            ATPackage.Instance.RegistResponseCallback<message.SSendGroupInfo767>(767, CheckTeamInfoDownMsg);

            GroupId = strGroupId;
            
            bApply = _bApply;

            CheckTeamInfoUpMsg();
        }

        /// <summary>
        /// Reached from the 767 handler after a successful reply, so DragonTeamInfo is already set
        /// when the window and item resources start loading.
        /// </summary>
        public override void Open()
        {
            AddNeedResources(strDesignerPath, TUiResourceType.EUi, false);
            AddNeedResources(strItemPath, TUiResourceType.EPanel, false);
            base.Open();
        }

        public override void InitLogic()
        {
            base.InitLogic();
        }

        public override void Close()
        {
            ATPackage.Instance.UnregistResponseCallBack<message.SSendGroupInfo767>(767, CheckTeamInfoDownMsg);
            base.Close();
        }

        public override E_UIWindow_Level UIWindowLevel()
        {
            return E_UIWindow_Level.E_UIWindow_Level_PopUI;
        }

        /// <summary>
        /// 申请加入龙团
        /// </summary>
        public void ApplyTeam()
        {
            MoudlePlay.DragonLogic.SendApplyForDragonTeam(GroupId);     
        }

        //发送消息
        #region
        //查看龙团详细信息消息上行
        private void CheckTeamInfoUpMsg()
        {
            message.CReqOneGroupInfo766 packet = new message.CReqOneGroupInfo766();
            packet.groupId = GroupId;

            ATPackage.Instance.SendToServer(packet, MoudlePlay.Master.NetGame);
        }
        #endregion

        //接收消息
        #region
        //查看龙团详细信息消息下行
        private void CheckTeamInfoDownMsg(message.SSendGroupInfo767 vMsg)
        {
            // Any result code other than 1 leaves the window closed and DragonTeamInfo
            // unchanged; as Close never runs then, the 767 handler is dropped here.
            if (vMsg.resultCode == 1)
            {
                DragonTeamInfo = vMsg;
                Open();
           
            }
            else
            {
                ATPackage.Instance.UnregistResponseCallBack<message.SSendGroupInfo767>(767, CheckTeamInfoDownMsg);
            }
        }
        #endregion
    }
}
