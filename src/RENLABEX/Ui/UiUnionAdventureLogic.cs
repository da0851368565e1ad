/*
 * Drives the union adventure pop-up. Each open loads one window prefab and hands off to the base
 * open. Open(int) stores a time value before opening, every Close clears it, and nLastTime reads
 * it back. SendHelpListMsg asks the union order module for the help list. FindPath walks the
 * player to the union's order NPC unless they are in the union teaching state.
 */
#region using

using RENLABEX.Game;
#endregion

namespace RENLABEX.Ui
{
    public class UiUnionAdventureLogic : BomberUiLogicBase
    {
        private const string const_StrUnionAdventurePath = @"Assets/Source_UI/UISource/Source_Prefab/package_ui_UnionImburseWindow/ui_UnionImburse_AdventureWindow.prefab";

        /// <summary>
        /// A window that is already showing is closed and reloaded rather than left as it is.
        /// </summary>
        public override void Open()
        {
            if (IsShowing)
            {
                Close();
            }
            AddNeedResources(const_StrUnionAdventurePath, TUiResourceType.EUi);
            base.Open();
        }

        private CMoudlePlay m_iMoudlePlay;
        public CMoudlePlay MoudlePlay
        {
            get
            {
                return m_iMoudlePlay;
            }
        }       

        public UiUnionAdventureLogic(CMoudlePlay iMoudlePlay)
        {
            m_iMoudlePlay = iMoudlePlay;
        }

        private int m_nLastTime = 0;
        /// <summary>
        /// Returns 0 when no time is stored. Otherwise it multiplies the stored value by 1000 and
        /// adds CTools.TickCount() at the moment of reading, so a stored 30 gives 30000 plus the
        /// current tick.
        /// </summary>
        public int nLastTime
        {
            get
            {
                if (m_nLastTime <= 0)
                    return 0;
                else return m_nLastTime * 1000 + CTools.TickCount();
            }
        }

        /// <summary>
        /// A showing window is closed before the seconds are set, because Close resets them to
        /// 0.
        /// </summary>
        public void Open(int nLastTime)
        {
            if (IsShowing)
            {
                Close();
            }
            m_nLastTime = nLastTime;
            Open();
        }

        public override void Close()
        {
            m_nLastTime = 0;
            base.Close();
        }
        public void SendHelpListMsg()
        {
            if (m_iMoudlePlay != null)
            {
                m_iMoudlePlay.LogicUnion.UnionOrder.SendGetUnionHelpList();
            }
        }

        public void FindPath()
        {
            if (m_iMoudlePlay != null)
            {
                // During union teaching the notice is shown and nothing else happens. Otherwise
                // pathing starts first, then this window and the union main frame are closed.
                if (m_iMoudlePlay.World.Self.isInUnionTeachingState)
                {
                    m_iMoudlePlay.ShowNotice(90095315);
                    return;
                }
                int npcId = Data.UnionConfigData.GetData().order_npc_id;
                m_iMoudlePlay.LogicUnion.FindPathInUnion(npcId);
                Close();
                CGameMaster.Instance.MoudlePlay.CloseUiMainFrameLogic(E_UIForType.UI_Union);
            }
        }

        public override E_UIWindow_Level UIWindowLevel()
        {
            return E_UIWindow_Level.E_UIWindow_Level_PopUI;
        }

    }
}
