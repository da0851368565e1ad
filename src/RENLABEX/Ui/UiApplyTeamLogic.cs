/*
 * Logic for the popup that lists players asking to join the local player's team. Open subscribes
 * to the team logic's apply and operate-result events, queues the window and item prefabs, and
 * turns off the team-apply red point before opening through the base class. Close unsubscribes
 * before closing. Incoming events are passed unchanged to this class's own delegates for the view.
 * The agree, refuse and clear-all actions send their messages to the server through ATPackage on
 * the master's net game.
 */
using RENLABEX.Game;
using message;
using System.Collections.Generic;

namespace RENLABEX.Ui
{
    public class UiApplyTeamLogic : BomberUiLogicBase
    {
        public delegate void DelegateApplyJoinNew(CLogicTeam.CBeApplyJoinTeamPlayerInfo result);
        public delegate void DelegateApplyJoinOpration(int nSpriteId);

        private const string const_strDesignerPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_TeamPlatformWindow/ui_TeamPlatform_ApplyWindow.prefab";
        public const string const_strApplyTeamItemPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_TeamPlatformWindow/TeamPlatformApply_ApplyModel.prefab";

        private CMoudlePlay m_aMoudlePlay;

        public DelegateApplyJoinNew EventApplyJoinNew;             //新的 申请加入
        public DelegateApplyJoinOpration EventApplyJoinOpration;    //对申请操作的结果


        public UiApplyTeamLogic(CMoudlePlay aMoudlePlay)
        {
            m_aMoudlePlay = aMoudlePlay;
        }

        public CMoudlePlay MoudlePlay
        {
            get { return m_aMoudlePlay; }
        }

        /// <summary>
        /// Null when the module or its team logic is missing, so callers must check before
        /// iterating.
        /// </summary>
        public List<CLogicTeam.CBeApplyJoinTeamPlayerInfo> BeApplyJoinTeamList
        {
            get
            {
                if (m_aMoudlePlay != null && m_aMoudlePlay.TeamLogic != null)
                {
                    return m_aMoudlePlay.TeamLogic.BeApplyJoinTeamList;
                }
                return null;
            }
        }

        public override void Open()
        {
            // Closing first removes the earlier subscriptions, so the AddEvent below never leaves
            // a handler attached twice.
            if (IsShowing)
            {
                Close();
            }

            AddEvent();

            AddNeedResources(const_strDesignerPath, TUiResourceType.EUi);
            AddNeedResources(const_strApplyTeamItemPath, TUiResourceType.EPanel);

            if (MoudlePlay != null)
            {
                // Opening the list counts as seeing the requests, so the team-apply red point is
                // turned off.
                MoudlePlay.LogicRedPoint.ChangeRedPointState(RedPointFunctionType.TeamApplyUIPrompt, false);
            }

            base.Open();
        }

        /// <summary>
        /// Needs a module with team logic; the handlers added here are removed only in Close.
        /// </summary>
        private void AddEvent()
        {
            m_aMoudlePlay.TeamLogic.EventBeApplyJoinTeam += ApplyJoinNew;
            m_aMoudlePlay.TeamLogic.EventApplyJoinOperateResult += ApplyJoinOpration;
        }

        public override void Close()
        {
            m_aMoudlePlay.TeamLogic.EventBeApplyJoinTeam -= ApplyJoinNew;
            m_aMoudlePlay.TeamLogic.EventApplyJoinOperateResult -= ApplyJoinOpration;
            base.Close();
        }

        /// <summary>
        /// When no listener is attached, the relayed event is dropped.
        /// </summary>
        private void ApplyJoinNew(CLogicTeam.CBeApplyJoinTeamPlayerInfo result)
        {
            if (EventApplyJoinNew != null)
            {
                EventApplyJoinNew(result);
            }
        }
        private void ApplyJoinOpration(int nSpriteId )
        {
            if (EventApplyJoinOpration != null)
            {
                EventApplyJoinOpration(nSpriteId);
            }
        }

        public override E_UIWindow_Level UIWindowLevel()
        {
            return E_UIWindow_Level.E_UIWindow_Level_PopUI;
        }

        //拒绝申请
        public void RefuseApplyJoinTeam(int nSpriteId)
        {
            // Refusing also drops the request from the local list, while agreeing leaves the list
            // unchanged.
            ApplyJoinTeam(nSpriteId, false);

            m_aMoudlePlay.TeamLogic.RemoveApplyJoinTeamBySpriteId(nSpriteId);
        }

        //申请加入队伍
        private void ApplyJoinTeam(int nSpriteId, bool bApplayResult)
        {
            // applayResult is true when agreeing and false when refusing, and applyRoleId names
            // the applicant by sprite id.
            CApplyJoinResultMsg61 result = new CApplyJoinResultMsg61();
            result.applayResult = bApplayResult;
            result.applyRoleId = nSpriteId;
            RENLABEX.Net.ATPackage.Instance.SendToServer(result, m_aMoudlePlay.Master.NetGame);
        }
        //同意申请
        public void AgreeApplyJoinTeam(int nSpriteId)
        {
            ApplyJoinTeam(nSpriteId, true);
        }

        public bool ClearAllApply()
        {
            // Does nothing when there are no requests; the method returns true in every case.
            if (m_aMoudlePlay != null && m_aMoudlePlay.TeamLogic != null
                && m_aMoudlePlay.TeamLogic.ApplyJoinCount > 0)
            {
                m_aMoudlePlay.TeamLogic.ClearApplyJoinList();

                // The notice gets the count read after the list has been cleared.
                m_aMoudlePlay.UiMainNoticeLogic.AddNotice(NoticType.Team_ApplyJoin, m_aMoudlePlay.TeamLogic.ApplyJoinCount);

                CClearJoinApplyMsg99 result = new CClearJoinApplyMsg99();
                RENLABEX.Net.ATPackage.Instance.SendToServer(result, m_aMoudlePlay.Master.NetGame);

                // The popup closes after a clear, which also unsubscribes its event handlers.
                Close();
            }

            return true;
        }
    }
}
