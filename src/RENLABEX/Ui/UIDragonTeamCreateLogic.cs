/*
 * Drives the team-creation window. It loads the creation prefab, and when opened from a 763
 * confirmation it also loads the career icon effect of each listed member. While the window is set
 * up it handles the 747 registration reply and the 760 urge reply: InitLogic registers both
 * handlers and Close removes them. RegisterDragonTeamUpMsg caches the name and manifesto before
 * sending 746, because the success handler needs them together with the group id from 747 to build
 * the preparation info. That info is kept in MoudlePlay.DragonLogic. Other methods send 759 or
 * 762, or hand off to the cancel, invite list and main team windows.
 */
using UnityEngine;
using RENLABEX.Game;
using RENLABEX.Net;
using RENLABEX.Data;
using LiteCommon;
using LiteExtra;

/// <summary>
/// 创建龙团
/// </summary>
namespace RENLABEX.Ui
{
    public class UIDragonTeamCreateLogic : BomberUiLogicBase
    {
        private const string strDesignerPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_GoldTeamWindow/ui_GoldTeam_CreatWindow.prefab";

        public CMoudlePlay MoudlePlay { get; private set; }

        #region

        //登记成功触发刷新的回调
        public delegate void RefreshRegisterResultHandle();
        /// <summary>
        /// Invoked with no arguments only after a successful 747 reply, and only once the shared
        /// team info has been updated. A null value means nobody is listening.
        /// </summary>
        public RefreshRegisterResultHandle RefreshRegisterResult = null;

        //联系队长催一催回调
        public delegate void RefreshUrgeResultHandle();
        /// <summary>
        /// Invoked only after a successful 760 reply, once UrgeCD has been set. Failed replies
        /// raise nothing.
        /// </summary>
        public RefreshUrgeResultHandle RefreshUrgeResult = null;

        /// <summary>
        /// Holds the values between sending 746 and receiving 747, so the reply handler can fill in
        /// the name and manifesto. A second registration sent before the first reply arrives
        /// overwrites them.
        /// </summary>
        private string DragonTeamName { get; set; }

        private string Manifesto { get; set; }
        #endregion

        public UIDragonTeamCreateLogic(CMoudlePlay aMoudlePlay)
        {
            MoudlePlay = aMoudlePlay;
        }

        public override void Open()
        {
            AddNeedResources(strDesignerPath, TUiResourceType.EUi, false);
            base.Open();
        }

        /// <summary>
        /// A window that is already showing is closed first, then the resources are queued and the
        /// window is opened again. A member whose career has no RoleBase entry is skipped without a
        /// log. An entry with an empty icon path is logged and skipped, so only non-empty icon
        /// paths are added as panel resources.
        /// </summary>
        public void Open(message.SConfirmCreateDragonGroupResult763 vMsg)
        {
            if (IsShowing)
            {
                Close();
            }
            if (vMsg.memberSimpleInfo != null)
            {
                RoleBase role;
                for(int i=0;i< vMsg.memberSimpleInfo.Count; i++)
                {
                    if (AData<RoleBase>.Dict.TryGetValue(vMsg.memberSimpleInfo[i].roleCarrer, out role))
                    {
                        if (string.IsNullOrEmpty(role.strEffectCareerIcon))
                        {
                            BLog.E("RoleBase  " + vMsg.memberSimpleInfo[i].roleCarrer + " CarrerIconEffect Is Null");
                        }
                        else
                        {
                            AddNeedResources(role.strEffectCareerIcon, TUiResourceType.EPanel, false);
                        }
                    }
                }              
            }
            Open();
        }

        public override void InitLogic()
        {
            base.InitLogic();
            ATPackage.Instance.RegistResponseCallback<message.SCreateDragonGroupResult747>(747, RegisterDragonTeamDownMsg);
            ATPackage.Instance.RegistResponseCallback<message.SUrgeleaderResult760>(760, UrgeLeaderCreateDownMsg);
        }

        public override void Close()
        {

            ATPackage.Instance.UnregistResponseCallBack<message.SCreateDragonGroupResult747>(747, RegisterDragonTeamDownMsg);
            ATPackage.Instance.UnregistResponseCallBack<message.SUrgeleaderResult760>(760, UrgeLeaderCreateDownMsg);
            base.Close();
        }

        public override E_UIWindow_Level UIWindowLevel()
        {
            return E_UIWindow_Level.E_UIWindow_Level_PopUI;
        }

        /// <summary>
        /// 登记组建龙团
        /// </summary>
        public void RegisterDragonTeamUpMsg(string strName, string strManifesto)
        {
            DragonTeamName = strName;
            Manifesto = strManifesto;
            message.CCreateDragonGroup746 packet = new message.CCreateDragonGroup746();
            packet.groupName = DragonTeamName;
            packet.content = Manifesto;

            ATPackage.Instance.SendToServer(packet, MoudlePlay.Master.NetGame);
        }

        /// <summary>
        /// 取消响应
        /// </summary>
        public void CancleResponseUpMsg()
        {
            UIDragonTeamCancleLogic cancleDragonTeam = new UIDragonTeamCancleLogic(MoudlePlay);
            // Reads the group name from DragonLogic.DragonTeamInfo.preparationInfo, so that info
            // must already exist when this is called.
            cancleDragonTeam.Open(MoudlePlay.DragonLogic.DragonTeamInfo.preparationInfo.groupName);
        }

        /// <summary>
        /// 进入界面发送消息
        /// </summary> 
        public void ConfirmCreateUpMsg()
        {
            ATPackage.Instance.SendToServer(new message.CConfirmCreateDragonGroup762(), MoudlePlay.Master.NetGame);
        }

        //发送消息
        #region
        /// <summary>
        /// 催队长发布组建
        /// </summary>
        public void UrgeLeaderCreateUpMsg()
        {
            ATPackage.Instance.SendToServer(new message.CUrgeleader759(), MoudlePlay.Master.NetGame);
        }
        #endregion

        /// <summary>
        /// 响应玩家发送过来的邀请消息，打开邀请界面
        /// </summary>
        public void OpenInviteListWindow()
        {
            UIDragonTeamInviteListLogic dragonTeamInviteListLogic = new UIDragonTeamInviteListLogic(MoudlePlay);
            dragonTeamInviteListLogic.ShowOpen();
        }
        
        /// <summary>
        /// 进入龙团主界面
        /// </summary>
        public void JoinDragonMainWindow()
        {
            // Asks for the main team window first and then closes this one. Closing also removes
            // the 747 and 760 handlers.
            MoudlePlay.DragonLogic.OpenDragonTeamUpMsg();
            Close();
        }

      
        //接收消息
        #region
        /// <summary>
        /// 登记成功或者修改了登记
        /// </summary>
        private void RegisterDragonTeamDownMsg(message.SCreateDragonGroupResult747 vMsg)
        {
            // Only result 1 changes state. The player is marked as team head, and a preparation
            // info is built from the reply's group id, the cached name and manifesto, and the
            // player's own role id and name. Any other result changes nothing and raises no
            // callback.
            if (vMsg.result == 1)
            {
                MoudlePlay.DragonLogic.DragonTeamInfo.eTeamHead = DragonTeamPost.TeamHead;    //组建队团职位
                message.DragonGroupPreparationInfo preparationInfo = new message.DragonGroupPreparationInfo();
                preparationInfo.groupId = vMsg.goupId;
                preparationInfo.groupName = DragonTeamName;
                preparationInfo.leaderId = MoudlePlay.RoleInfo.RoleId;
                preparationInfo.leaderName = MoudlePlay.RoleInfo.RoleName;
                preparationInfo.recruitmentContent = Manifesto;

                MoudlePlay.DragonLogic.DragonTeamInfo.CreateDragonTeam(preparationInfo);

                if (RefreshRegisterResult != null)
                {
                    RefreshRegisterResult.Invoke();
                }
            }

        }

        /// <summary>
        /// 处理任命状态下行
        /// </summary>
        private void ResponseDragonTeamUpMsg(message.SAgreeSomeOneRespResult754 vMsg)
        {
  
        }

        //联系队长催一催下行
        private void UrgeLeaderCreateDownMsg(message.SUrgeleaderResult760 vMsg)
        {
            // A failed urge leaves UrgeCD as it was.
            if (vMsg.resultCode == 1)
            {
                // Starts the urge cooldown at 60.
                MoudlePlay.DragonLogic.UrgeCD = 60;
                if (RefreshUrgeResult != null)
                {
                    RefreshUrgeResult.Invoke();
                }
            }
        }
        #endregion
    }
}
