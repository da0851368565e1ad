/*
 * Backs the union war versus record window. Open subscribes to the battle info refresh and then
 * immediately requests the history record; Close unsubscribes. Replies from the union war logic
 * are passed on with their record type through EventRefreshBattleInfo. The view sets that callback
 * and learns from the type whether current or history records arrived.
 */
using System.Collections.Generic;
using RENLABEX.Data;
using RENLABEX.Game;

namespace RENLABEX.Ui
{
    public class UiUnionWarDisplayVsRecordLogic : BomberUiLogicBase
    {
        public const string const_strDesignerPath = ConstPathCommon.const_UI_Path_PreFabs + "/package_ui_UnionBattlefieldWindow/ui_UnionBattlefieldSurfaceWindow.prefab";
        public const string const_strPanelItemPath = ConstPathCommon.const_UI_Path_PreFabs + "/package_ui_UnionBattlefieldWindow/BattlefieldSurfaceWindow_listmodel.prefab";

        public CMoudlePlay m_iMoudlePlay;

        public UiUnionWarDisplayVsRecordLogic(CMoudlePlay aMoudlePlay)
        {
            m_iMoudlePlay = aMoudlePlay;
        }

        /// <summary>
        /// Read live from the union war logic on each access, not cached here.
        /// </summary>
        public List<UnionWarVSInfo> UnionWarBattleListInfos
        {
            get
            {
                return m_iMoudlePlay.LogicUnionWar.UnionWarBattleListInfos;
            }
        }

        public delegate void DelegateRefreshBattleInfo(List<UnionWarVSInfo> infos, E_UnionWarVsRecordType vsRecordtype);
        public DelegateRefreshBattleInfo EventRefreshBattleInfo;
        
        public override void Open()
        {
            // Returning early while showing keeps the handler from being added twice and stops a
            // second history request.
            if (IsShowing)
            {
                return;
            }
            AddNeedResources(const_strDesignerPath, TUiResourceType.EUi);
            AddNeedResources(const_strPanelItemPath, TUiResourceType.EPanel);
            m_iMoudlePlay.LogicUnionWar.EventUnionWarRefreshBattleInfo += OnRefreshBattleInfo;
            GetHistoryVsRecord();
            base.Open();
        }

        public override void Close()
        {
            m_iMoudlePlay.LogicUnionWar.EventUnionWarRefreshBattleInfo -= OnRefreshBattleInfo;
            base.Close();
        }

        private void OnRefreshBattleInfo(List<UnionWarVSInfo> infos, E_UnionWarVsRecordType vsRecordtype)
        {
            if (EventRefreshBattleInfo != null)
            {
                EventRefreshBattleInfo(infos, vsRecordtype);
            }
        }

        /// <summary>
        /// Only sends the request. The result comes back through EventRefreshBattleInfo tagged as
        /// the current record.
        /// </summary>
        public void GetRecentVsRecord()
        {
            m_iMoudlePlay.LogicUnionWar.SendRequestUnionBattleFightMsg(E_UnionWarVsRecordType.CurrentRecord);
        }

        public void GetHistoryVsRecord()
        {
            m_iMoudlePlay.LogicUnionWar.SendRequestUnionBattleFightMsg(E_UnionWarVsRecordType.HistoryRecord);
        }
    }    
}
