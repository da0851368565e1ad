/*
 * Builds a ranked history window with two layouts: one for ELadderCamp, and one that ELadder3v3
 * and ELadder5v5 share. Init subscribes EventUpdateLadderHistory to the logic's event and calls it
 * once. The three toggle clicks only re-mark the current toggle and ask the logic for that mode's
 * history; the window is rebuilt only inside EventUpdateLadderHistory. Each rebuild first hands
 * back every child panel made last time. It then fills three lists through ToolsForUI.AddPanelList
 * with per-index callbacks: eight statistic rows, one row per new achievement id, and one row per
 * history record in reverse order. The logic's m_eType and aLadderPatternBase, read on each
 * rebuild, choose the layout and the model that the callbacks read.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace RENLABEX.Ui
{
    /// <summary>
    /// 排位战绩界面
    /// </summary>
    public class UiLadderCombatLogWindowDesigner : NGUIDesignerBase 
    {
        /// <summary>
        /// Each of the three toggles is optional: Init and SetLogicToggleTrue skip any that is
        /// null.
        /// </summary>
        [UnityEngine.SerializeField]
        [UnityEngine.Tooltip("3v3按钮")]
        private UIToggle m_uiToggle3v3;

        [UnityEngine.SerializeField]
        [UnityEngine.Tooltip("5v5按钮")]
        private UIToggle m_uiToggle5v5;

        [UnityEngine.SerializeField]
        [UnityEngine.Tooltip("10v10按钮")]
        private UIToggle m_uiToggle10v10;

        /// <summary>
        /// m_ui3v3 is shown for both ELadder3v3 and ELadder5v5, and m_uiCamp only for ELadderCamp.
        /// Every rebuild activates exactly one of the two.
        /// </summary>
        [UnityEngine.SerializeField]
        [UnityEngine.Tooltip("3v3 5v5界面")]
        private GameObject m_ui3v3;

        [UnityEngine.SerializeField]
        [UnityEngine.Tooltip("10v10界面")]
        private GameObject m_uiCamp;

        /// <summary>
        /// Parent table for the eight team-layout statistic rows. It is repositioned after the rows
        /// are added.
        /// </summary>
        [UnityEngine.SerializeField]
        [UnityEngine.Tooltip("33 55统计挂点")]
        private UITable m_uiLadderData3v3;

        [UnityEngine.SerializeField]
        [UnityEngine.Tooltip("10v10统计挂点")]
        private UITable m_uiLadderData10v10;

        /// <summary>
        /// Set up only in the team layout, from the team model.
        /// </summary>
        [UnityEngine.SerializeField]
        [UnityEngine.Tooltip("段位图标")]
        private UiLadderStagePanel m_aLadderStagePanel;

        /// <summary>
        /// Hidden in the camp layout, and in the team layout whenever nBestLadderGrade is 0.
        /// </summary>
        [UnityEngine.SerializeField]
        [UnityEngine.Tooltip("历史战绩段位图标")]
        private UiLadderStagePanel m_aLadderBeforeStagePanel;

        [UnityEngine.SerializeField]
        [UnityEngine.Tooltip("右边滑动面板view")]
        private UIScrollView m_aRecordView;

        [UnityEngine.SerializeField]
        [UnityEngine.Tooltip("右边滑动面板Table")]
        private UITable m_aRecordTable;

        /// <summary>
        /// Shared parent for the achievement rows in both layouts.
        /// </summary>
        [UnityEngine.SerializeField]
        [UnityEngine.Tooltip("左下table")]
        private UITable m_aLeftDownTable;

        /// <summary>
        /// Its sprite is chosen on every rebuild from the pattern template of the current mode.
        /// </summary>
        [UnityEngine.SerializeField]
        [UnityEngine.Tooltip("面板名称")]
        private RenlabexUISprite m_aUiTips;

        /// <summary>
        /// Drives the empty-achievement state in the team layout only. The camp layout always hides
        /// it.
        /// </summary>
        [UnityEngine.SerializeField]  
        [UnityEngine.Header("没有成就提示的开关(有段位版本)")]
        private GameObject m_uiNoHasAchiSwitch;

        /// <summary>
        /// Drives the empty-achievement state in the camp layout only. The team layout always hides
        /// it.
        /// </summary>
        [UnityEngine.SerializeField]
        [UnityEngine.Header("没有成就提示的开关(无段位版本)")]
        private GameObject m_uiNoHasAchiSwitchByNoLadderLevel;

        /// <summary>
        /// The same object as UiLogic, cast once in Init. Every handler below assumes Init has
        /// already run.
        /// </summary>
        private UiLadderCombatLogWindowLogic m_Logic;

        /// <summary>
        /// Only the model matching the current mode is refreshed on a rebuild, and the row
        /// callbacks read only that one.
        /// </summary>
        RENLABEX.Game.LanderCampModel m_aLanderCampModel;//围攻
        RENLABEX.Game.LadderTeamModel m_aLanderTeamModel;//3v3 和5v5

        /// <summary>
        /// Panels created by the last rebuild, kept so that ResetDataPanle can pass each one to
        /// m_Logic.RemovePanel before new ones are made.
        /// </summary>
        private List<UiLadderDataGropPanle> m_LadderDataGropPanles = new List<UiLadderDataGropPanle>();
        private List<UiLadderAchievementModelPanle> m_LadderAchievement = new List<UiLadderAchievementModelPanle>();
        private List<UiLadderRecordListModelPanle> m_LadderRecordList = new List<UiLadderRecordListModelPanle>();

        public override void Init()
        {
            // The cast throws InvalidCastException if UiLogic is a different logic type.
            m_Logic = (UiLadderCombatLogWindowLogic)UiLogic;
            // Subscribed before the first draw. Release removes the same handler.
            m_Logic.EventUpdateLadderHistory += EventUpdateLadderHistory;
            base.Init();

            if(m_uiToggle3v3 != null)
            {
                // startsActive is cleared so no toggle selects itself. The checked one is set from
                // m_Logic.m_eType by SetLogicToggleTrue.
                m_uiToggle3v3.startsActive = false;

                // onClick is assigned rather than added, so it replaces any earlier single handler
                // on that listener.
                UIEventListener.Get(m_uiToggle3v3.gameObject).onClick = Toggle3v3;
            }

            if (m_uiToggle5v5 != null)
            {
                m_uiToggle5v5.startsActive = false;

                UIEventListener.Get(m_uiToggle5v5.gameObject).onClick = Toggle5v5;
            }

            if (m_uiToggle10v10 != null)
            {
                m_uiToggle10v10.startsActive = false;

                UIEventListener.Get(m_uiToggle10v10.gameObject).onClick = Toggle10v10;
            }

            // The first draw uses whatever mode and data the logic holds when the window opens.
            EventUpdateLadderHistory();
        }

        /// <summary>
        /// Re-marks the toggle for the mode stored in m_Logic.m_eType, then requests camp history.
        /// The display changes only when EventUpdateLadderHistory runs.
        /// </summary>
        void Toggle10v10(GameObject go)
        {
            SetLogicToggleTrue();
            m_Logic.SendRequestLadderHistoryBattleMsg(ELadderType.ELadderCamp);
        }

        /// <summary>
        /// Same pattern as Toggle10v10, but for the 5v5 history.
        /// </summary>
        void Toggle5v5(GameObject go)
        {
            SetLogicToggleTrue();
            m_Logic.SendRequestLadderHistoryBattleMsg(ELadderType.ELadder5v5);
        }

        /// <summary>
        /// Same pattern as Toggle10v10, but for the 3v3 history.
        /// </summary>
        void Toggle3v3(GameObject go)
        {
            SetLogicToggleTrue();
            m_Logic.SendRequestLadderHistoryBattleMsg(ELadderType.ELadder3v3);
        }

        /// <summary>
        /// Checks the toggle that matches m_Logic.m_eType. ELadderNULL or any unlisted value leaves
        /// every toggle unchanged.
        /// </summary>
        void SetLogicToggleTrue()
        {
            switch (m_Logic.m_eType)
            {
                case ELadderType.ELadder3v3:
                    if(m_uiToggle3v3 != null)
                    {
                        m_uiToggle3v3.Set(true);
                    }
                break;
                case ELadderType.ELadder5v5:
                    if (m_uiToggle5v5 != null)
                    {
                        m_uiToggle5v5.Set(true);
                    }
                    break;
                case ELadderType.ELadderCamp:
                    if (m_uiToggle10v10 != null)
                    {
                        m_uiToggle10v10.Set(true);
                    }
                    break;
            }
        }

        /// <summary>
        /// 清除
        /// </summary>
        private void ResetDataPanle()
        {
            // Every panel goes back through m_Logic.RemovePanel before its list is cleared, so a
            // rebuild does not keep the previous rows.
            for (int i = 0; i < m_LadderDataGropPanles.Count; i++)
            {
                m_Logic.RemovePanel(m_LadderDataGropPanles[i].gameObject);
            }
            m_LadderDataGropPanles.Clear();

            for (int i = 0; i < m_LadderAchievement.Count; i++)
            {
                m_Logic.RemovePanel(m_LadderAchievement[i].gameObject);
            }
            m_LadderAchievement.Clear();

            for (int i = 0; i < m_LadderRecordList.Count; i++)
            {
                m_Logic.RemovePanel(m_LadderRecordList[i].gameObject);
            }
            m_LadderRecordList.Clear();
        }

        void EventUpdateLadderHistory()
        {
            // Reset must run first. The same lists are passed by ref to AddPanelList and would
            // otherwise still hold the old panels.
            ResetDataPanle();
            SetLogicToggleTrue();

            // 修改标题
            if (m_aUiTips != null)
            {
                // The pattern is looked up by m_eType, and its TemplatePattern.nIcon picks the
                // title sprite.
                SetIcon(m_aUiTips, m_Logic.iMoudlePlay.LogicLadder.GetLadderPattern(m_Logic.m_eType).TemplatePattern.nIcon);
            }

            if (m_Logic.m_eType == ELadderType.ELadderCamp)
            {
                m_uiCamp.SetActive(true);
                m_ui3v3.SetActive(false);

                // `as` yields null when the pattern base is another type. The checks on
                // m_aLanderCampModel below test for that null.
                m_aLanderCampModel = m_Logic.aLadderPatternBase as RENLABEX.Game.LanderCampModel;

                // Always eight rows. LadderData10v10 fills indices 0 to 7 from the camp season
                // parameters.
                ToolsForUI.AddPanelList(ref m_LadderDataGropPanles, m_Logic, 8, "Assets/Source_UI/UISource/Source_Prefab/package_ui_Rank_CombatLogWindow/CombatLogWindow_campDataModel.prefab", m_uiLadderData10v10.transform,
                    LadderData10v10);

                if (m_uiLadderData10v10 != null)
                {
                    m_uiLadderData10v10.Reposition();
                }

                // True when the model, its season parameters and the id list all exist. An empty
                // list still makes it true, so zero rows are added.
                bool hasAchieveDatas = m_aLanderCampModel != null && m_aLanderCampModel.LanderCampSeasonParam != null && m_aLanderCampModel.LanderCampSeasonParam.nNewAchievementIds != null;
                if (hasAchieveDatas)
                {
                    // One row per achievement id, filled in list order by LadderAchievement10v10.
                    ToolsForUI.AddPanelList(ref m_LadderAchievement, m_Logic, m_aLanderCampModel.LanderCampSeasonParam.nNewAchievementIds.Count, "Assets/Source_UI/UISource/Source_Prefab/package_ui_Rank_CombatLogWindow/CombatLog_AchievementModel.prefab", m_aLeftDownTable.transform,
                    LadderAchievement10v10);
                }

                if (m_uiNoHasAchiSwitch != null)
                {
                    m_uiNoHasAchiSwitch.SetActive(false);
                }

                if (m_uiNoHasAchiSwitchByNoLadderLevel != null)
                {
                    // Shown when the id list is missing or empty. The || short-circuits, so Count
                    // is read only when hasAchieveDatas is true. For example, an existing empty
                    // list gives false || true, which shows the hint.
                    m_uiNoHasAchiSwitchByNoLadderLevel.SetActive(!hasAchieveDatas || ((m_aLanderCampModel.LanderCampSeasonParam.nNewAchievementIds.Count <= 0)));
                }

                if (m_aLeftDownTable != null)
                {
                    m_aLeftDownTable.Reposition();
                }

                if (m_aLanderCampModel != null && m_aLanderCampModel.LanderCampSeasonParam.nHistoryRecords != null)
                {
                    // One row per history record. LadderRecord10v10 maps the indices in reverse,
                    // so the last record in the list becomes the first row.
                    ToolsForUI.AddPanelList(ref m_LadderRecordList, m_Logic, m_aLanderCampModel.LanderCampSeasonParam.nHistoryRecords.Count, "Assets/Source_UI/UISource/Source_Prefab/package_ui_Rank_CombatLogWindow/CombatLog_RecordModel.prefab", m_aRecordTable.transform,
                    LadderRecord10v10);
                }

                if (m_aRecordTable != null)
                {
                    m_aRecordTable.Reposition();
                }

                if (m_aRecordView != null)
                {
                    // The scroll view is reset after the table has been repositioned, so it works
                    // from the final row layout.
                    m_aRecordView.ResetPosition();
                }

                if (m_aLadderBeforeStagePanel != null)
                {
                    m_aLadderBeforeStagePanel.gameObject.SetActive(false);
                }
            }
            else
            {
                m_uiCamp.SetActive(false);
                m_ui3v3.SetActive(true);

                // A direct cast: a pattern base of another type throws here instead of giving null
                // as in the camp branch.
                m_aLanderTeamModel = (RENLABEX.Game.LadderTeamModel)m_Logic.aLadderPatternBase;

                // The same eight-row count as the camp layout but a different prefab.
                // LadderData3v3 picks the values by m_eType, so 3v3 and 5v5 differ only in rows 4
                // and 5.
                ToolsForUI.AddPanelList(ref m_LadderDataGropPanles, m_Logic, 8, "Assets/Source_UI/UISource/Source_Prefab/package_ui_Rank_CombatLogWindow/CombatLogWindow_RecordDataModel.prefab", m_uiLadderData3v3.transform,
                    LadderData3v3);

                if (m_uiLadderData3v3 != null)
                {
                    m_uiLadderData3v3.Reposition();
                }

                bool hasAchieveDatas = m_aLanderTeamModel != null && m_aLanderTeamModel.LadderInfo != null && m_aLanderTeamModel.LadderInfo.nNewAchievementIds != null;
                if (hasAchieveDatas)
                {
                    ToolsForUI.AddPanelList(ref m_LadderAchievement, m_Logic, m_aLanderTeamModel.LadderInfo.nNewAchievementIds.Count, "Assets/Source_UI/UISource/Source_Prefab/package_ui_Rank_CombatLogWindow/CombatLog_AchievementModel.prefab", m_aLeftDownTable.transform,
                    LadderAchievement3v3);
                }
                    
                if (m_uiNoHasAchiSwitch != null)
                {
                    // Mirrors the camp branch with the two hints swapped. For example, a null id
                    // list gives !false, which shows this hint, while the other hint is hidden
                    // below.
                    m_uiNoHasAchiSwitch.SetActive(!hasAchieveDatas || ((m_aLanderTeamModel.LadderInfo.nNewAchievementIds.Count <= 0)));
                }

                if (m_uiNoHasAchiSwitchByNoLadderLevel != null)
                {
                    m_uiNoHasAchiSwitchByNoLadderLevel.SetActive(false);
                }

                if (m_aLeftDownTable != null)
                {
                    m_aLeftDownTable.Reposition();
                }

                // Unlike the camp branch, LadderInfo is read here without checking the model or
                // LadderInfo first.
                if (m_aLanderTeamModel.LadderInfo.aHistoryRecords != null)
                {
                    ToolsForUI.AddPanelList(ref m_LadderRecordList, m_Logic, m_aLanderTeamModel.LadderInfo.aHistoryRecords.Count, "Assets/Source_UI/UISource/Source_Prefab/package_ui_Rank_CombatLogWindow/CombatLog_RecordModel.prefab", m_aRecordTable.transform,
                    LadderRecord3v3);
                }

                if (m_aRecordTable != null)
                {
                    m_aRecordTable.Reposition();
                }

                if (m_aRecordView != null)
                {
                    m_aRecordView.ResetPosition();
                }

                if(m_aLadderStagePanel != null)
                {
                    // The stage panel receives the whole team model together with the logic.
                    m_aLadderStagePanel.SetUp(m_aLanderTeamModel, m_Logic);
                }

                if(m_aLadderBeforeStagePanel != null)
                {
                    // Zero hides the best-grade panel and skips SetUp. Any other grade is shown,
                    // with 0 as the second SetUp argument and the base UiLogic as the third.
                    int nGrade = m_aLanderTeamModel.LadderInfo.nBestLadderGrade;//最好的排位大段位
                    m_aLadderBeforeStagePanel.gameObject.SetActive(nGrade!=0);
                    if (nGrade != 0)
                    {
                        m_aLadderBeforeStagePanel.SetUp(nGrade, 0, UiLogic);
                    }
                }
            }
        }

        /// <summary>
        /// Reverse index: with 5 records, nIndex 0 reads element 4 and nIndex 4 reads element 0.
        /// </summary>
        void LadderRecord10v10(UiLadderRecordListModelPanle aPanel , int nIndex)
        {
            aPanel.SetData(m_aLanderCampModel.LanderCampSeasonParam.nHistoryRecords[(m_aLanderCampModel.LanderCampSeasonParam.nHistoryRecords.Count - 1- nIndex)], m_Logic.m_eType);
        }

        void LadderAchievement10v10(UiLadderAchievementModelPanle aPanel,int nIndex)
        {
            // Ids are shown in the same order as the list.
            aPanel.SetData(m_aLanderCampModel.LanderCampSeasonParam.nNewAchievementIds[nIndex]);
        }

        void LadderData10v10(UiLadderDataGropPanle aPanel, int nIndex)
        {
            // The index picks which season figure to show. Each label is the text from
            // CTools.GetTextByStrID, then ':', then the number. Indices outside 0 to 7 leave the
            // panel untouched.
            switch (nIndex)
            {
                case 0:
                    aPanel.SetData(CTools.GetTextByStrID(90094068) + ":" + m_aLanderCampModel.LanderCampSeasonParam.nWinCount);
                break;
                case 1:
                    aPanel.SetData(CTools.GetTextByStrID(90094069) + ":" + m_aLanderCampModel.LanderCampSeasonParam.nSeasonPoint);
                break;
                case 2:
                    aPanel.SetData(CTools.GetTextByStrID(90094073) + ":" + m_aLanderCampModel.LanderCampSeasonParam.nTripleKillCount);
                break;
                case 3:
                    aPanel.SetData(CTools.GetTextByStrID(90094074) + ":" + m_aLanderCampModel.LanderCampSeasonParam.nPentaKillCount);
                break;
                case 4:
                    aPanel.SetData(CTools.GetTextByStrID(90094075) + ":" + m_aLanderCampModel.LanderCampSeasonParam.nLegendaryCount);
                break;
                case 5:
                    aPanel.SetData(CTools.GetTextByStrID(90094077) + ":" + m_aLanderCampModel.LanderCampSeasonParam.nMostPoint);
                break;
                case 6:
                    // Only rows 6 and 7 turn on the row button. Each passes its own award
                    // callback.
                    aPanel.SetData(CTools.GetTextByStrID(90094078) + ":" + m_aLanderCampModel.LanderCampSeasonParam.nSeasonAllPoint, true, OnClickSeasonAwark);
                break;
                case 7:
                    aPanel.SetData(CTools.GetTextByStrID(90094079) + ":" + m_aLanderCampModel.LanderCampSeasonParam.nWeekAllCount, true, OnClickWeekAwark);
                break;
            }
        }

        /// <summary>
        /// Passes SeasonOrWeek.eSeason to GoToCampLadderAward. The call is skipped while m_Logic is
        /// null.
        /// </summary>
        void OnClickSeasonAwark()
        {
            if(m_Logic != null)
            {
                m_Logic.GoToCampLadderAward(SeasonOrWeek.eSeason);
            }
        }

        /// <summary>
        /// Same as OnClickSeasonAwark, but passes SeasonOrWeek.eWeek.
        /// </summary>
        void OnClickWeekAwark()
        {
            if (m_Logic != null)
            {
                m_Logic.GoToCampLadderAward(SeasonOrWeek.eWeek);
            }
        }

        void LadderData3v3(UiLadderDataGropPanle aPanel,int nIndex)
        {
            // Only ELadder3v3 and ELadder5v5 fill rows. ELadderNULL and ELadderCamp leave the
            // panel untouched.
            switch (m_Logic.m_eType)
            {
                case ELadderType.ELadderNULL:
                break;
                case ELadderType.ELadder3v3:
                    switch (nIndex)
                    {
                        case 0:
                            aPanel.SetData(CTools.GetTextByStrID(90094068) + ":" + m_aLanderTeamModel.LadderInfo.nWinCount);
                        break;
                        case 1:
                            aPanel.SetData(CTools.GetTextByStrID(90094069) + ":" + m_aLanderTeamModel.LadderInfo.nSeasonPoint);
                        break;
                        case 2:
                            aPanel.SetData(CTools.GetTextByStrID(90094070) + ":" + m_aLanderTeamModel.LadderInfo.nWinMvpCount);
                        break;
                        case 3:
                            aPanel.SetData(CTools.GetTextByStrID(90094071) + ":" + m_aLanderTeamModel.LadderInfo.nFailMvpCount);
                        break;
                        case 4:
                            // Row 4 shows nDoubleKillCount for 3v3, while 5v5 shows
                            // nTripleKillCount at this index.
                            aPanel.SetData(CTools.GetTextByStrID(90094072) + ":" + m_aLanderTeamModel.LadderInfo.nDoubleKillCount);
                        break;
                        case 5:
                            aPanel.SetData(CTools.GetTextByStrID(90094073) + ":" + m_aLanderTeamModel.LadderInfo.nTripleKillCount);
                        break;
                        case 6:
                            aPanel.SetData(CTools.GetTextByStrID(90094075) + ":" + m_aLanderTeamModel.LadderInfo.nContinueWinCount);
                        break;
                        case 7:
                            aPanel.SetData(CTools.GetTextByStrID(90094076) + ":" + m_aLanderTeamModel.LadderInfo.nBePraiseCount);
                        break;
                    }
                break;
                case ELadderType.ELadder5v5:
                    switch (nIndex)
                    {
                        case 0:
                            aPanel.SetData(CTools.GetTextByStrID(90094068) + ":" + m_aLanderTeamModel.LadderInfo.nWinCount);
                    break;
                        case 1:
                            aPanel.SetData(CTools.GetTextByStrID(90094069) + ":" + m_aLanderTeamModel.LadderInfo.nSeasonPoint);
                        break;
                        case 2:
                            aPanel.SetData(CTools.GetTextByStrID(90094070) + ":" + m_aLanderTeamModel.LadderInfo.nWinMvpCount);
                        break;
                        case 3:
                            aPanel.SetData(CTools.GetTextByStrID(90094071) + ":" + m_aLanderTeamModel.LadderInfo.nFailMvpCount);
                        break;
                        case 4:
                            aPanel.SetData(CTools.GetTextByStrID(90094073) + ":" + m_aLanderTeamModel.LadderInfo.nTripleKillCount);
                        break;
                        case 5:
                            // Row 5 shows nFiveKillCount for 5v5, while 3v3 shows nTripleKillCount
                            // at this index.
                            aPanel.SetData(CTools.GetTextByStrID(90094074) + ":" + m_aLanderTeamModel.LadderInfo.nFiveKillCount);
                        break;
                        case 6:
                            aPanel.SetData(CTools.GetTextByStrID(90094075) + ":" + m_aLanderTeamModel.LadderInfo.nContinueWinCount);
                        break;
                        case 7:
                            aPanel.SetData(CTools.GetTextByStrID(90094076) + ":" + m_aLanderTeamModel.LadderInfo.nBePraiseCount);
                        break;
                    }
                break;
                case ELadderType.ELadderCamp:
                break;
            }
        }

        void LadderRecord3v3(UiLadderRecordListModelPanle aPanel,int nIndex)
        {
            // Same reverse mapping as LadderRecord10v10: index 0 reads the last element of
            // aHistoryRecords.
            aPanel.SetData(m_aLanderTeamModel.LadderInfo.aHistoryRecords[(m_aLanderTeamModel.LadderInfo.aHistoryRecords.Count-1-nIndex)], m_Logic.m_eType);
        }

        void LadderAchievement3v3(UiLadderAchievementModelPanle aPanel,int nIndex)
        {
            aPanel.SetData(m_aLanderTeamModel.LadderInfo.nNewAchievementIds[nIndex]);
        }

        public override void Release()
        {
            // Unsubscribes before base release, matching the subscription made in Init.
            m_Logic.EventUpdateLadderHistory-=EventUpdateLadderHistory;
            base.Release();
        }
    }
}
