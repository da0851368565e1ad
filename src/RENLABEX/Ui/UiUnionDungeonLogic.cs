/*
 * Logic for the union dungeon main window, which opens only for a player who belongs to a union. A
 * first open queues the main window prefab and two panel prefabs before the base open. An open
 * while the window is already showing loads nothing. Instead it passes the current
 * m_aWorlddungeonGradeData to any EventRefilshDungeonGradeData subscriber, so assigning that field
 * and calling Open again refreshes a visible window.
 */
using RENLABEX.Data;
using RENLABEX.Engine;
using RENLABEX.Game;
using RENLABEX.Map;

namespace RENLABEX.Ui
{ 
    public class UiUnionDungeonLogic : BomberUiLogicBase
    {

        public delegate void DelegateRefilshDungeonGradeData(WorlddungeonGradeData aWorlddungeonGradeData);
        public delegate void DelegateSetToogle();

        public  const string const_strDesignerPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_UnionMemberWindow/ui_GuildDigong_MainWindow.prefab";
        public const string strItemPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_UnionMemberWindow/GuildBossMain_RewardModel.prefab";
        public const string GuildDigongMainWindow_leftListModel = "Assets/Source_UI/UISource/Source_Prefab/package_ui_UnionMemberWindow/GuildDigongMainWindow_leftListModel.prefab";
        CMoudlePlay m_aMoudlePlay;
        /// <summary>
        /// The grade data handed to refresh subscribers on a repeat open. It is whatever value was
        /// assigned last, and it may be null.
        /// </summary>
        public  WorlddungeonGradeData m_aWorlddungeonGradeData;
        public DelegateRefilshDungeonGradeData EventRefilshDungeonGradeData;
        public DelegateSetToogle EventSetToogle;
        public CMoudlePlay MoudlePlay { get { return m_aMoudlePlay; } }

        public UiUnionDungeonLogic(CMoudlePlay aMoudlePlay)
        {
            m_aMoudlePlay = aMoudlePlay;
        }

        public override void Open()
        {
            // Outside a union the call does nothing at all: it neither opens nor refreshes.
            if(!MoudlePlay.LogicUnion.InUnion())
            {
                return;
            }

            if (IsShowing)
            {
                // With no subscriber attached, a repeat open is simply a no-op.
                if (EventRefilshDungeonGradeData != null)
                {
                    EventRefilshDungeonGradeData(m_aWorlddungeonGradeData);
                }
                
                return;
            }

            AddNeedResources(const_strDesignerPath, TUiResourceType.EUi);
            AddNeedResources(strItemPath, TUiResourceType.EPanel);
            AddNeedResources(GuildDigongMainWindow_leftListModel, TUiResourceType.EPanel);

            base.Open();
        }
        public override void Close()
        {
            base.Close();
        }
    }
}
