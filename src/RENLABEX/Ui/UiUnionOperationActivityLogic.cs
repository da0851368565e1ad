/*
 * Shows the union operation activity window and passes the player's actions to
 * LogicUnion.UnionOperationActivity. Open runs once per showing: it registers the window and two
 * item prefabs and asks the server for activity state before base.Open. The info property reads
 * the activity data live on each access. Reward and join requests go straight to the server,
 * GotoActivity hands off to UnionBigActiviteLogic, and detail tips use one lazily built
 * UiActivtyTipLogic.
 */
namespace RENLABEX.Ui
{
    using Game;
    using RENLABEX.Data;
    using UnityEngine;
    
    public class UiUnionOperationActivityLogic : BomberUiLogicBase
    {
        public const string const_strDesignerPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_GuildOperation/ui_GuildOperateWindow.prefab";
      
        public const string const_strPanelItemPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_GuildOperation/Guild_operationItem.prefab";
      
        public const string const_strAwardItemPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_GuildOperation/ShowAward_item.prefab";

        public CMoudlePlay m_iMoudlePlay;
       
        /// <summary>
        /// Created on the first OpenDetailTips and reused after that; Close does not release it.
        /// </summary>
        private UiActivtyTipLogic m_aActivetyTips;

        public UiUnionOperationActivityLogic(CMoudlePlay aMoudlePlay)
        {
            m_iMoudlePlay = aMoudlePlay;
        }

        public override void Open()
        {
            if(IsShowing)
            {
                return;
            }
            AddNeedResources(const_strDesignerPath, TUiResourceType.EUi, false);
            AddNeedResources(const_strPanelItemPath, TUiResourceType.EPanel, false);
            AddNeedResources(const_strAwardItemPath, TUiResourceType.EPanel, false);
            // The state request is sent on every opening that gets past the IsShowing guard.
            m_iMoudlePlay.LogicUnion.UnionOperationActivity.RequestUnionActiveStateMsg();
            base.Open();
        }

        public UnionOperationInfo UnionOperationActivityInfo
        {
            get
            {
                return m_iMoudlePlay.LogicUnion.UnionOperationActivity.AllUnionOperationActivityInfo;
            }
        }

        public void RequestGetJoinRewardMsg(int activityId)
        {
            m_iMoudlePlay.LogicUnion.UnionOperationActivity.RequestGetJoinRewardMsg(activityId);
        }
        public void RequestApplyJoinMsg()
        {
            m_iMoudlePlay.LogicUnion.UnionOperationActivity.ApplyJoinMsg();
        }

        public void GotoActivity(UnionActivityData data)
        {
            m_iMoudlePlay.UnionBigActiviteLogic.GotoPage(data);
        }
        //打开详情
        public void OpenDetailTips(UnionActivityData data)
        {
            if (m_aActivetyTips == null)
            {
                m_aActivetyTips = new UiActivtyTipLogic(m_iMoudlePlay);
            }
            // Passes this window's own Close method as a delegate, together with para_2 of the
            // activity data.
            m_aActivetyTips.Open(data.para_2, Close, false);
        }

        public override void Close()
        {
            base.Close();
        }

    }
}
