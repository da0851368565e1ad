/*
 * Shows the dragon vein pre-battle stage strip with a per-second countdown, plus a VS info panel
 * loaded under m_aVsInfoRoot. Init subscribes to the stage-change and points-rank events of
 * LogicDragonVein, and Release removes those subscriptions before releasing the VS panel.
 * ShowFinished draws the current stage, then creates the VS panel on first show. Each stage update
 * highlights the panel for the logic's stage, stores that panel's time label in m_uiCDLabel and
 * restarts the one-second timer that runs UpdateTime.
 */
using System;
using RENLABEX.Data;
using UnityEngine;
using RENLABEX.Game;

namespace RENLABEX.Ui
{
    [BomberUiPanelEditor]
    public class UiDragonVeinPreBattleStateDesigner : NGUIDesignerBase
    {    
        /// <summary>
        /// SetSelect greys the background and hides the time label and select object of any stage
        /// that is not current. Only uispBg is null-checked, so uilTime and uiobjSelect must be
        /// assigned.
        /// </summary>
        [Serializable]
        public class DragonVeinSingleStatePanle
        {
            public UILabel         uilTime;
            public RenlabexUISprite     uispBg;
            public GameObject      uiobjSelect;
            public void SetSelect(bool isSelect)
            {
                if( null != uispBg )
                {
                    uispBg.gray = !isSelect;
                }
                uilTime.SetObjectVisable(isSelect);
                uiobjSelect.SetObjectVisable(isSelect);
            }
        }

        [SerializeField][Tooltip("阶段总体")]private GameObject                     m_aUiPreBattleProcessObj;
        [SerializeField][Tooltip("集结")]    private DragonVeinSingleStatePanle     m_aUiOpen;
        [SerializeField][Tooltip("投票")]    private DragonVeinSingleStatePanle     m_aUiSelectLeader;
        [SerializeField][Tooltip("准备")]    private DragonVeinSingleStatePanle     m_aUiReady;
        [SerializeField][Tooltip("开战")]    private DragonVeinSingleStatePanle     m_aUiBattle;
        [SerializeField][Tooltip("公会对战VS信息的挂点")]private Transform            m_aVsInfoRoot;

        private UiDragonVeinVsInfoPanel m_aUiVsInfo;
        private UiDragonVeinPreBattleStateLogic m_uiLogic;
        /// <summary>
        /// This is the label of the current stage, and UpdateTime writes to it; it is null when no
        /// stage panel matches.
        /// </summary>
        private UILabel m_uiCDLabel;
        private TimeCallBack.Timer m_timer = new TimeCallBack.Timer();

        #region implemented abstract members of NGUIDesignerBase

        public override void Init()
        {
            base.Init();
            // A logic of another type leaves m_uiLogic null, so no events or clicks are wired.
            m_uiLogic = UiLogic as UiDragonVeinPreBattleStateLogic;
            if( null != m_uiLogic )
            {
                m_uiLogic.MoudlePlay.LogicDragonVein.EventDragonVeinPreBattleStageChange += HandelStageUpdate;
                m_uiLogic.MoudlePlay.LogicDragonVein.EventDragonVeinPointsRank += RefreshUnionVsInfo;
                // The vote stage and the ready stage both open the leader-selection window on
                // click.
                if (m_aUiSelectLeader!=null)
                {
                    ToolsForUI.AddClickEvent(m_aUiSelectLeader.uiobjSelect, OnClickOpenSelectLeaderPanel);
                }
                if (m_aUiReady!=null)
                {
                    ToolsForUI.AddClickEvent(m_aUiReady.uiobjSelect, OnClickOpenSelectLeaderPanel);
                }
            }
        }

        public override void Release()
        {
            if( null != m_uiLogic )
            {
               // These handlers must be removed here, or LogicDragonVein keeps calling into this
               // released designer.
               m_uiLogic.MoudlePlay.LogicDragonVein.EventDragonVeinPreBattleStageChange -= HandelStageUpdate;
               m_uiLogic.MoudlePlay.LogicDragonVein.EventDragonVeinPointsRank -= RefreshUnionVsInfo;
                if (m_aUiVsInfo != null)
                {
                    m_aUiVsInfo.Release();
                    m_uiLogic.RemovePanel(m_aUiVsInfo.gameObject);
                    m_aUiVsInfo = null;
                }
            }
            TimeCallBack.StopAllSelf(m_timer);
            base.Release();
        }

        public override void ShowFinished()
        {
            base.ShowFinished();
            // On first show this runs before the VS panel exists, so the Fighting branch of
            // HandelStageUpdate skips it; the panel is set up explicitly below instead.
            HandelStageUpdate(m_uiLogic.DragonVeinBattleStage, m_uiLogic.EndTime);
            if ( null == m_aUiVsInfo )
            {
                m_aUiVsInfo = AddVsInfoPanel();
            }
            if ( null != m_aUiVsInfo )
            {
                m_aUiVsInfo.SetUp();
            }
        }

        #endregion

        #region private

        private UiDragonVeinVsInfoPanel AddVsInfoPanel()
        {
            UiDragonVeinVsInfoPanel panel = null;
            var go = UiLogic.AddPanelWithPathAndLoacalData("Assets/Source_UI/UISource/Source_Prefab/package_ui_DragonVein_CourseWindow/ui_DragonVein_CourseVSWindow.prefab",
                                                            m_aVsInfoRoot);
            if (null == go)
            {
                return null;
            }
            panel = go.GetComponent<UiDragonVeinVsInfoPanel>();
            // An object lacking the component is removed again, so nothing stays under the root.
            if (null == panel)
            {
                UiLogic.RemovePanel(go);
                return null;
            }
            return panel;
        }

        /// <summary> 更新阶段状态 </summary>
        private void HandelStageUpdate(E_DragonVeinBattleStage stage, int cd)
        {
            // This is cleared first so that the previous stage's label stops being written to.
            m_uiCDLabel = null;
            if (m_uiLogic.DragonVeinBattleStage == E_DragonVeinBattleStage.Fighting && null != m_aUiVsInfo)
            {
                m_aUiVsInfo.SetUp();
            }
            // This relies on enum order: the strip shows for every stage up to and including
            // Battle.
            bool isShowPrebattle = m_uiLogic.DragonVeinBattleStage <= E_DragonVeinBattleStage.Battle;
            CTools.SetActive(m_aUiPreBattleProcessObj, isShowPrebattle);
            if (!isShowPrebattle)
            {
                return;
            }
            // Only the panel matching the stage is selected. For example, in Ready m_uiCDLabel
            // becomes m_aUiReady.uilTime and the other three panels turn grey.
            if (null != m_aUiOpen)
            {
                bool isSelect = m_uiLogic.DragonVeinBattleStage == E_DragonVeinBattleStage.Open;
                m_aUiOpen.SetSelect(isSelect);
                if (isSelect)
                {
                    m_uiCDLabel = m_aUiOpen.uilTime;
                }
            }
            if (null != m_aUiSelectLeader)
            {
                bool isSelect = m_uiLogic.DragonVeinBattleStage == E_DragonVeinBattleStage.SelectLeader;
                m_aUiSelectLeader.SetSelect(isSelect);
                if (isSelect)
                {
                    m_uiCDLabel = m_aUiSelectLeader.uilTime;
                }
            }
            if (null != m_aUiReady)
            {
                bool isSelect = m_uiLogic.DragonVeinBattleStage == E_DragonVeinBattleStage.Ready;
                m_aUiReady.SetSelect(isSelect);
                if (isSelect)
                {
                    m_uiCDLabel = m_aUiReady.uilTime;
                }
            }
            if (null != m_aUiBattle)
            {
                bool isSelect = m_uiLogic.DragonVeinBattleStage == E_DragonVeinBattleStage.Battle;
                m_aUiBattle.SetSelect(isSelect);
                if ( isSelect )
                {
                    m_uiCDLabel = m_aUiBattle.uilTime;
                }
            }
            // Battle restarts the timer even without a label, because UpdateTime must still raise
            // the final-seconds warning. The direct call fills the label at once instead of
            // waiting a second.
            if (m_uiCDLabel != null || m_uiLogic.DragonVeinBattleStage == E_DragonVeinBattleStage.Battle)
            {
                TimeCallBack.StopAllSelf(m_timer);
                UpdateTime(m_timer);
                TimeCallBack.BeginForNormalCallBack(m_timer, 1.0f, UpdateTime, TimeCallBack.E_Style.E_Style_Repeat);
            }
        }

        private void UpdateTime(object obj)
        {
            // For example, EndTime 50000 at tick 40000 leaves 10000, which is under 11000, so in
            // Battle the warning is requested.
            int overTime = m_uiLogic.EndTime - CTools.TickCount();
            if(overTime>0)
            {
                if (null != m_uiCDLabel)
                {
                    m_uiCDLabel.text = overTime.Get00_00TimeFormat();
                }
                // The IsShowing check keeps the warning from being requested again while the
                // countdown is already shown.
                if (overTime<11000 && m_uiLogic.DragonVeinBattleStage == E_DragonVeinBattleStage.Battle && !m_uiLogic.MoudlePlay.UICountDownLogic.IsShowing)
                {
                    m_uiLogic.SetDragonVeinCD(E_DragonVeinWarningCDType.E_DragonVeinWarningCDType_CDDown);
                }
            }
            else
            {
                // When time runs out, the timer stops and the label is pinned to 00:00 rather than
                // going negative.
                TimeCallBack.StopAllSelf(m_timer);
                if (null != m_uiCDLabel)
                {
                    m_uiCDLabel.text = "00:00";
                }
            }
        }

        /// <summary> 更新公会信息 </summary>
        private void RefreshUnionVsInfo(CDragonVeinPointsRankInfo info)
        {
            // The rank info is not passed on; the VS panel refreshes its kill labels itself.
            if (null != m_aUiVsInfo)
            {
                m_aUiVsInfo.SetUnionKillNumLabels();
            }
        }

        //打开选龙卫面板
        private void OnClickOpenSelectLeaderPanel(GameObject go){
            m_uiLogic.MoudlePlay.LogicDragonVein.UiDragonVeinSelectLeaderLogic.Open();
        }
        #endregion
    }
}
