/*
 * Logic for the waiting window shown once a camp ladder match is found. Open(msg) records the
 * mode, clears the cached template, and stores the configured wait length in milliseconds together
 * with the start tick. The parameterless Open then subscribes to the all-ready and cancel events,
 * and either one closes the window. The view reads ShowTime and StartTime for the wait, and
 * OnClickEnter sends the player's agreement.
 */
using message;

namespace RENLABEX.Ui
{
    /// <summary>
    /// 等待房间创建的
    /// </summary>
    public class UiLadderCampMatchLoadingLogic : BomberUiLogicBase
    {
        public const string const_strLadderCampMatchLoading = "Assets/Source_UI/UISource/Source_Prefab/package_ui_Rank_TipsWindow/ui_Rank_CampTipsWindow.prefab";

        private RENLABEX.Game.CMoudlePlay m_iMoudlePlay;
        /// <summary>
        /// Wait length in milliseconds: worldcopy_matchwaiting_time times 1000, so a configured 15
        /// gives 15000.
        /// </summary>
        private int m_nShowTime;
        /// <summary>
        /// The tick at which the wait began; ShowTime is measured from it.
        /// </summary>
        private int m_nStartTime;
        private ELadderType m_eLadderType;
        private RENLABEX.Data.LadderTypeData m_ladderTypeDate;


        public RENLABEX.Data.LadderTypeData LadderTypeTempLate
        {
            get
            {
                if (m_ladderTypeDate == null)
                {
                    // Cached until Open(msg) clears it, so a new match re-reads the template for
                    // its own mode.
                    m_ladderTypeDate = m_iMoudlePlay.LogicLadder.GetLadderPattern(m_eLadderType).TemplatePattern;
                }
                return m_ladderTypeDate;
            }
        }



        public RENLABEX.Game.CMoudlePlay MoudlePlay { get { return m_iMoudlePlay;} }
        public ELadderType LadderType { get { return m_eLadderType; } }

        public int ShowTime { get { return m_nShowTime; } }
        public int StartTime { get { return m_nStartTime; } }

        public UiLadderCampMatchLoadingLogic(RENLABEX.Game.CMoudlePlay moudlePlay)
        {
            m_iMoudlePlay = moudlePlay;
        }

        public override void Open()
        {
            m_iMoudlePlay.LogicLadder.EventLanderMatchAllSetout += HandleLanderMatchAllSetout;
            m_iMoudlePlay.LogicLadder.EventCancelLanderMatch += HandleCancelLanderMatch;
            AddNeedResources(const_strLadderCampMatchLoading, BomberUiLogicBase.TUiResourceType.EUi, false);
            base.Open();
        }

        public void Open(SsendLadderMatchSuccMsg627 msg)
        {
            // A window that is already shown ignores a further match message and keeps its
            // original mode and timer.
            if (IsShowing == false)
            {

                m_eLadderType = (ELadderType)msg.ladderType;
                m_ladderTypeDate = null;
                m_nShowTime = RENLABEX.Data.GameConfigData.Get().worldcopy_matchwaiting_time * 1000;
                m_nStartTime = CTools.TickCount();

                Open();
            }
        }

        public override void Close()
        {
            m_iMoudlePlay.LogicLadder.EventLanderMatchAllSetout -= HandleLanderMatchAllSetout;
            m_iMoudlePlay.LogicLadder.EventCancelLanderMatch -= HandleCancelLanderMatch;
            base.Close();
        }

        /// <summary>
        /// The back key cannot close this window. It closes only on the all-ready or cancel event.
        /// </summary>
        public override bool BackCanCloseUI()
        {
            return false;
        }

        private void HandleLanderMatchAllSetout()
        {
            Close();
        }

        private void HandleCancelLanderMatch(SCancelLanderMatchResultMsg603 msg)
        {
            Close();
        }
        #region 按钮点击

        public void OnClickEnter()
        {
           // Only sends the agreement. The window stays until the all-ready or cancel event
           // arrives.
           m_iMoudlePlay.LogicLadder.SendCAgreeLanderMatchMsg();
        }
        #endregion
    }
}
