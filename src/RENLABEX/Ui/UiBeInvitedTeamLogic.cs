/*
 * Runs the window that lists team invitations. Open loads its prefabs and subscribes to three
 * CLogicTeam events, and Close unsubscribes them. New invites and refusals or failures are passed
 * on to the view's events, while a successful acceptance closes the window. Refusing and accepting
 * each send CInviteResultMsg58 with the team id, sender id and a result flag; only refusing also
 * removes the invite locally. ClearAllInvite clears the local list, tells the server, updates the
 * main notice count and closes.
 */
namespace RENLABEX.Ui
{
    using System.Collections.Generic;
    using RENLABEX.Net;
    using message;
    using RENLABEX.Game;
    /// <summary>
    /// 被邀请列表
    /// </summary>
    public class UiBeInvitedTeamLogic : BomberUiLogicBase
    {
        /// <summary>
        /// ui资源
        /// </summary>
        private const string const_strUiPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_InviteTeamWindow/ui_InviteTeamWindow.prefab";

        /// <summary>
        /// 被邀请团队列表项资源
        /// </summary>
        public const string const_strTeamItemPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_InviteTeamWindow/InviteTeamWindow_InviteModel.prefab";

        /// <summary>
        /// 玩家逻辑管理
        /// </summary>
        private CMoudlePlay m_aMoudlePlay;

        public DelegateBeInvite EventBeInvite;

        public DelegateApplyInviteRefuseOrFail EventApplyInviteRefuseOrFail;

        public DelegateApplyInviteSuccess EventApplyInviteSuccess;

        /// <summary>
        /// 游戏逻辑管理器
        /// </summary>
        public CMoudlePlay MoudlePlay
        {
            get
            {
                return m_aMoudlePlay;
            }
        }

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="aMoudlePlay">玩家逻辑</param>
        public UiBeInvitedTeamLogic(CMoudlePlay aMoudlePlay)
        {
            m_aMoudlePlay = aMoudlePlay;
        }

        /// <summary>
        /// 被邀请列表
        /// </summary>
        public List<CLogicTeam.CBeInviteTeamInfo> BeInviteTeamList
        {
            // Returns null, not an empty list, when the play module or team logic is missing.
            get
            {
                if (m_aMoudlePlay != null && m_aMoudlePlay.TeamLogic != null)
                {
                    return m_aMoudlePlay.TeamLogic.BeInviteTeamList;
                }
                else
                {
                    return null;
                }
            }
        }

        /// <summary>
        /// 打开
        /// </summary>
        public override void Open()
        {
            // Closing first removes the existing handlers, so reopening a showing window does not
            // subscribe them twice.
            if (IsShowing == true)
            {
                Close();
            }

            AddNeedResources(const_strUiPath, TUiResourceType.EUi);
            AddNeedResources(const_strTeamItemPath, TUiResourceType.EPanel);

            m_aMoudlePlay.TeamLogic.EventBeInvite += BeInvite;

            m_aMoudlePlay.TeamLogic.EventApplyInviteSuccess += ApplyInviteSuccess;

            m_aMoudlePlay.TeamLogic.EventApplyInviteRefuseOrFail += ApplyInviteRefuseOrFail;

            base.Open();
        }

        /// <summary>
        /// 关闭
        /// </summary>
        public override void Close()
        {
            // TeamLogic is used without a null check. Removing a handler that was never added is a
            // no-op for C# delegates, so Close is harmless without a matching Open.
            m_aMoudlePlay.TeamLogic.EventBeInvite -= BeInvite;

            m_aMoudlePlay.TeamLogic.EventApplyInviteSuccess -= ApplyInviteSuccess;

            m_aMoudlePlay.TeamLogic.EventApplyInviteRefuseOrFail -= ApplyInviteRefuseOrFail;

            base.Close();
        }

        /// <summary>
        /// 被邀请回调
        /// </summary>
        /// <param name="inviteTeamInfo">被邀请信息</param>
        private void BeInvite(CLogicTeam.CBeInviteTeamInfo inviteTeamInfo)
        {
            if (EventBeInvite != null)
            {
                EventBeInvite(inviteTeamInfo);
            }
        }

        /// <summary>
        /// 同意邀请成功回调
        /// </summary>
        private void ApplyInviteSuccess()
        {
            // The window closes only when the team logic reports that joining succeeded, not when
            // the accept message is sent.
            Close();
        }

        /// <summary>
        /// 申请被拒绝或失败回调
        /// </summary>
        /// <param name="nTeamId">团队Id</param>
        /// <param name="nSpriteId">角色Id</param>
        private void ApplyInviteRefuseOrFail(int nTeamId, int nSpriteId)
        {
            if (EventApplyInviteRefuseOrFail != null)
            {
                EventApplyInviteRefuseOrFail(nTeamId, nSpriteId);
            }
        }

        /// <summary>
        /// 拒绝邀请
        /// </summary>
        /// <param name="nTeamId">团队Id</param>
        public void RefuseInvite(int nTeamId, int nSpriteId)
        {
            // Sends a false result for this team and sender, then removes the invite from the
            // local list right away without waiting for a reply.
            CInviteResultMsg58 msg = new CInviteResultMsg58();
            msg.nTeamID = nTeamId;
            msg.result = false;
            msg.spriteId = nSpriteId;
            ATPackage.Instance.SendToServer(msg, m_aMoudlePlay.Master.NetGame);

            m_aMoudlePlay.TeamLogic.RemoveBeInviteByTeamId(nTeamId, nSpriteId);
        }

        /// <summary>
        /// 同意邀请
        /// </summary>
        /// <param name="nTeamId">团队Id</param>
        public void AgreeInvite(int nTeamId, int nSpriteId)
        {
            // A full team or an escort in progress blocks acceptance with a notice before any
            // message is sent.
            if (m_aMoudlePlay.TeamLogic.IsFullTeam())
            {
                m_aMoudlePlay.ShowNotice(90090037, 0);
                return;
            }
            if (m_aMoudlePlay.LogicUnion.UnionEscort.IsDoingEscort())
            {
                m_aMoudlePlay.ShowNotice(90098245, 0);
                return;
            }

            // The invite stays in the local list here; the window closes later through
            // ApplyInviteSuccess.
            CInviteResultMsg58 msg = new CInviteResultMsg58();
            msg.nTeamID = nTeamId;
            msg.result = true;
            msg.spriteId = nSpriteId;
            ATPackage.Instance.SendToServer(msg, m_aMoudlePlay.Master.NetGame);
        }

        /// <summary>
        /// 打开组队任务
        /// </summary>
        /// <param name="nInstanceId"></param>
        public void OpenInstance(int nInstanceId)
        {
        }

        /// <summary>
        /// 清空所有请求
        /// </summary>
        public void ClearAllInvite()
        {
            // Does nothing when the list is empty, so no clear message is sent and the window
            // stays open.
            if (m_aMoudlePlay != null && m_aMoudlePlay.TeamLogic != null && m_aMoudlePlay.TeamLogic.BeInviteTeamList.Count > 0)
            {
                m_aMoudlePlay.TeamLogic.ClearBeInviteList();
                CClearInviteApplyMsg100 msg = new CClearInviteApplyMsg100();
                ATPackage.Instance.SendToServer(msg, m_aMoudlePlay.Master.NetGame);
                // BeInviteCount is read after the list has been cleared, so the main notice shows
                // the count after clearing.
                m_aMoudlePlay.UiMainNoticeLogic.AddNotice(NoticType.Team_Invite, m_aMoudlePlay.TeamLogic.BeInviteCount);
                Close();
            }
        }

        #region 回调

        /// <summary>
        /// 被邀请回调
        /// </summary>
        /// <param name="inviteTeamInfo">被邀请信息</param>
        public delegate void DelegateBeInvite(CLogicTeam.CBeInviteTeamInfo inviteTeamInfo);

        /// <summary>
        /// 申请被拒绝成功回调
        /// </summary>
        /// <param name="nTeamId">团队Id</param>
        public delegate void DelegateApplyInviteRefuseOrFail(int nTeamId, int nSpriteId);

        /// <summary>
        /// 申请成功回调
        /// </summary>
        public delegate void DelegateApplyInviteSuccess();

        #endregion
    }
}
