/*
 * Logic for the ladder match-search window. Open(type) stores the mode. The parameterless Open
 * records the start tick, hooks the cancel and match-result events, both of which close the
 * window, and loads the prefab. Timer reports the milliseconds since opening, and Template reads
 * the mode's template on demand and is cleared on Close. CancelMatching only sends the request;
 * the window closes when the cancel result arrives.
 */
using RENLABEX.Game;

namespace RENLABEX.Ui
{
    public class UiLadderMatchingLogic : BomberUiLogicBase
    {
        public const string const_LadderMatch = "Assets/Source_UI/UISource/Source_Prefab/package_ui_Rank_GameSearchWindow/ui_Rank_GameSearchWindow.prefab";

        /// <summary>
        /// The tick taken at Open. Timer subtracts it, so opening at 5000 and reading at 12500
        /// gives 7500.
        /// </summary>
        private int m_nTime;

        private CMoudlePlay m_iMoudlePlay;

        private ELadderType m_eLadderType;
        private RENLABEX.Data.LadderTypeData m_LadderTypeDate;
      
        public int Timer
        {
            get
            {
               return  CTools.TickCount() - m_nTime;
            }
        }
        public CMoudlePlay MoudlePlay
        {
            get
            {
                return m_iMoudlePlay;
            }
        }
        public RENLABEX.Data.LadderTypeData Template
        {
            get
            {
                if (m_LadderTypeDate == null)
                {
                    // Cached until Close, so a reopen with another mode reads a fresh template.
                    m_LadderTypeDate = m_iMoudlePlay.LogicLadder.GetLadderPattern(m_eLadderType).TemplatePattern;
                }
                return m_LadderTypeDate;
            }
        }
        public UiLadderMatchingLogic(CMoudlePlay moudlePlay)
        {
            m_iMoudlePlay = moudlePlay;
        }

        public override void Open()
        {

            AddNeedResources(const_LadderMatch, BomberUiLogicBase.TUiResourceType.EUi, false);

            m_nTime = CTools.TickCount();

            // Hooked on each Open and removed in Close.
            m_iMoudlePlay.LogicLadder.EventCancelLanderMatch += CancelMatchingResult;
            m_iMoudlePlay.LogicLadder.EventLanderMatchResult += HandleLanderTeamMatchReesult;
            base.Open();
        }

        public void Open(ELadderType  type)
        {
            m_eLadderType = type;
            Open();
        }

        public override void Close()
        {
            m_iMoudlePlay.LogicLadder.EventCancelLanderMatch -= CancelMatchingResult;
            m_iMoudlePlay.LogicLadder.EventLanderMatchResult -= HandleLanderTeamMatchReesult;
            m_LadderTypeDate = null;
            base.Close();
        }
        void HandleLanderTeamMatchReesult()
        {
            Close();
        }
        void CancelMatchingResult(message.SCancelLanderMatchResultMsg603 msg)
        {
            Close();
        }

        #region 按钮事件

        /// <summary>
        /// 取消匹配
        /// </summary>
        public void CancelMatching()
        {
            // Only sends the cancel request. CancelMatchingResult closes the window once the reply
            // arrives.
            m_iMoudlePlay.LogicLadder.SendCCancelLanderMatchMsg();
        }
        #endregion


        /// <summary>
        /// ui界面窗口等级
        /// </summary>
        /// <returns></returns>
        public override E_UIWindow_Level UIWindowLevel()
        {
            return E_UIWindow_Level.E_UIWindow_Level_MainUI;
        }
    }

}
