/*
 * Drives the ladder battle history window. Open(eType) keeps a single subscription to history
 * updates and requests history for the mode, skipping the request when that mode is already
 * loaded. When an update arrives and the mode's pattern has game parameters, that pattern becomes
 * current, the window opens if it is not already shown, and EventUpdateLadderHistory fires.
 * Otherwise a notice with the mode name is shown. Close goes through Release, which resets the
 * mode to None and drops the subscription.
 */
using System;
using RENLABEX.Game;
using message;

namespace RENLABEX.Ui
{
    /// <summary>
    /// 竞技场战报
    /// </summary>
    public class UiLadderCombatLogWindowLogic : BomberUiLogicBase
    {
        public UiLadderCombatLogWindowLogic(CMoudlePlay iMoudlePlay)
        {
            m_iMoudlePlay = iMoudlePlay;
        }
        private const string strMainUi = "Assets/Source_UI/UISource/Source_Prefab/package_ui_Rank_CombatLogWindow/ui_Rank_CombatLogWindow.prefab";

        public const string strRecordModel = "Assets/Source_UI/UISource/Source_Prefab/package_ui_Rank_CombatLogWindow/CombatLog_RecordModel.prefab";
        public const string strRecordDataModel = "Assets/Source_UI/UISource/Source_Prefab/package_ui_Rank_CombatLogWindow/CombatLogWindow_RecordDataModel.prefab";
        public const string strCampDataModel = "Assets/Source_UI/UISource/Source_Prefab/package_ui_Rank_CombatLogWindow/CombatLogWindow_campDataModel.prefab";
        public const string strAchievementModel = "Assets/Source_UI/UISource/Source_Prefab/package_ui_Rank_CombatLogWindow/CombatLog_AchievementModel.prefab";

        private LadderPatternBase m_aLadderPatternBase;
        public LadderPatternBase aLadderPatternBase { get { return m_aLadderPatternBase; } }

        private CMoudlePlay m_iMoudlePlay;

        public CMoudlePlay iMoudlePlay { get { return m_iMoudlePlay; } }


        public delegate void DelegateUpdateLadderHistoryBattle();
        public DelegateUpdateLadderHistoryBattle EventUpdateLadderHistory;

        /// <summary>
        /// The mode whose history is loaded. It is set only by a successful update and reset to
        /// None by Release, so the first request after Close is never skipped.
        /// </summary>
        public ELadderType m_eType;

        UiAchievementPopDetailsLogic m_aAchiLogic;


        #region 网络

        public void SendRequestLadderHistoryBattleMsg(ELadderType Type)
        {
            // A mode that is already loaded is not requested again.
            if (Type == m_eType)
            {
                return;
            }
            m_iMoudlePlay.LogicLadder.SendRequestLadderHistoryBattleMsg(Type);
        }
        #endregion

        public override void Open()
        {
            if (!IsShowing)
            {
                AddNeedResources(strMainUi, BomberUiLogicBase.TUiResourceType.EUi, false);
                AddNeedResources(strRecordModel, BomberUiLogicBase.TUiResourceType.EPanel, false);
                AddNeedResources(strRecordDataModel, BomberUiLogicBase.TUiResourceType.EPanel, false);
                AddNeedResources(strCampDataModel, BomberUiLogicBase.TUiResourceType.EPanel, false);

                AddNeedResources(strAchievementModel, BomberUiLogicBase.TUiResourceType.EPanel, false);
                AddNeedResources("Assets/Source_UI/UISource/Source_Prefab/package_ui_Rank_StarModel/Star_Model.prefab", BomberUiLogicBase.TUiResourceType.EPanel, false);

                // The pattern is re-read for m_eType each time the window actually opens.
                m_aLadderPatternBase = m_iMoudlePlay.LogicLadder.GetLadderPattern(m_eType);

                
                base.Open();
            }
        }

        public void Open(ELadderType eType)
        {

            // Removing before adding keeps a single subscription even when Open(eType) is called
            // repeatedly.
            m_iMoudlePlay.LogicLadder.EventUpdateLadderHistoryBattle -= UpdateLadderHistoryBattle;
            m_iMoudlePlay.LogicLadder.EventUpdateLadderHistoryBattle += UpdateLadderHistoryBattle;

            SendRequestLadderHistoryBattleMsg(eType);

        }

        void UpdateLadderHistoryBattle(ELadderType Type)
        {
            LadderPatternBase aPattern = m_iMoudlePlay.LogicLadder.GetLadderPattern(Type);
            // Only a pattern with game parameters counts as carrying history data.
            if (aPattern != null && aPattern.HasGameParam)
            {
                this.m_aLadderPatternBase = aPattern;
                m_eType = Type;
                // A window that is already shown only refreshes its listeners.
                if (IsShowing)
                {
                    if(EventUpdateLadderHistory!=null)
                        EventUpdateLadderHistory();
                    return;
                }
                // Open re-reads the pattern for the m_eType set above, and the listeners are then
                // notified.
                Open();
                if(EventUpdateLadderHistory!=null)
                EventUpdateLadderHistory();
            }
            else
            {
                // The notice is built from text id 90094545 and the mode's template name, when a
                // template exists.
                if (aPattern != null && aPattern.TemplatePattern != null)
                {
                    m_iMoudlePlay.ShowNotice(CTools.GetTextByStrID(90094545, new object[] { aPattern.TemplatePattern.nName }));
                }
                // When the window is not shown, Close runs Release so the update handler is
                // removed. A window that is shown stays open with the data it already had.
                if (!IsShowing)
                {
                    Close();
                }
            }

        }

       


        #region 按钮点击事件
       

        public void OnRecentItemClick(AchievementModel achiModel)
        {
            if (achiModel == null)
            {
                return;
            }



            // Builds the achievement from its id and finish time and opens its details view.
            m_iMoudlePlay.LogicAchievement.OpenAchievementDetails(
                 AchievementPlant.CreateAchievement(achiModel.nId, m_iMoudlePlay.LogicAchievement, true, achiModel.strFinishTime), true, true);


        }

        public void GoToCampLadderAward(SeasonOrWeek eType)
        {
            // Always routes to the 10v10 camp ladder reward window for the given season or week.
            m_iMoudlePlay.LogicLadder.ClickBtnToWindow(ELanderBtnType.Reward, ELadderType.Ladder_10v10,
                eType);
           
        }

        #endregion

        private void Release()
        {
            m_eType = ELadderType.None;
            m_aLadderPatternBase = null;
           
            m_iMoudlePlay.LogicLadder.EventUpdateLadderHistoryBattle -= UpdateLadderHistoryBattle;

        }

        public override void Close()
        {
            Release();
            base.Close();
        }
    }
}
