/*
 * Drives the leader-election window in two phases. While voting, SetUi binds each candidate panel
 * to the entry of DragonVeinLeaderList at the same index, and m_timer counts down CDEndTime as
 * long as the stage is SelectLeader. When a candidate panel reports that its move animation has
 * finished, SetSelectLeaderDone switches to the result view and fills the king and guard result
 * panels and the skill texts; m_timer1 then counts down while the stage is Ready. Vote counts and
 * done state refresh through logic events that Init subscribes and Release removes, and Release
 * also stops both timers.
 */
using System;
using System.Collections.Generic;
using RENLABEX.Data;
using UnityEngine;
using RENLABEX.Game;

namespace RENLABEX.Ui
{
    [BomberUiPanelEditor]
	public class UiDragonVeinSelectLeaderDesigner :NGUIDesignerBase
	{
        [Serializable]
        public class DragonVeinKingSkillItemPanle
        {
            public UILabel  uilTitle;
            public UILabel  uilDescribe;
        }
        /// <summary>
        /// The first countdown panel shows during voting and the second after the result is in.
        /// Each is hidden by its own timer callback once the time or the stage ends.
        /// </summary>
        [SerializeField][Tooltip("竞选进行倒计时")] private UiCommonLabelPanel             m_uiSelectingCDPanel;
        [SerializeField][Tooltip("竞选完成倒计时")] private UiCommonLabelPanel             m_uiSelectDoneCDPanel;
        /// <summary>
        /// These candidate panels are paired with DragonVeinLeaderList by index in SetUi.
        /// </summary>
        [SerializeField][Tooltip("龙王竞选人")] private List<UiDragonVeinSelectLeaderPanel> m_lDragonVeinSelectLeaderPanelList;
        [SerializeField][Tooltip("竞选进行BG")] private GameObject                         m_uiSelectingObj;
        [SerializeField][Tooltip("竞选完成BG")] private GameObject                         m_uiSelectDoneObj;
        /// <summary>
        /// These are the result slots: slot 0 is reserved for the king, and later slots hold
        /// guards.
        /// </summary>
        [SerializeField][Tooltip("龙王龙卫信息")] private List<UiDragonVeinSelectLeaderDoneResultPanel>     m_lDragonVeinSelectLeaderDoneResultPanelList;
        [SerializeField][Tooltip("关闭按钮,竞选进行")] private GameObject                         m_aCloseBtn;
        [SerializeField][Tooltip("继续按钮,竞选完成")] private GameObject                         m_aContinueBtn;
        [SerializeField][Tooltip("龙王技能列表")] private List<DragonVeinKingSkillItemPanle>      m_lDragonVeinKingSkillItemPanleList;

        private UiCommonLabelPanel    m_uiCDPanel;
        private UiDragonVeinSelectLeaderLogic m_iUiLogic;
        /// <summary>
        /// This timer drives the voting countdown, while m_timer1 drives the result countdown, so
        /// either can be stopped without touching the other.
        /// </summary>
        private TimeCallBack.Timer m_timer = new TimeCallBack.Timer();
        private TimeCallBack.Timer m_timer1 = new TimeCallBack.Timer();

        public override void Init()
        {
            // UiLogic must be a UiDragonVeinSelectLeaderLogic, because the subscriptions below
            // dereference m_iUiLogic without a check.
            m_iUiLogic = UiLogic as UiDragonVeinSelectLeaderLogic;
            base.Init();
            ToolsForUI.AddClickEvent(m_aCloseBtn, OnClickCloseBtn);
            ToolsForUI.AddClickEvent(m_aContinueBtn, OnClickCloseBtn);
            m_iUiLogic.EventDragonVeinLeaderSelectDone += RefreshLeaderState;
            m_iUiLogic.MoudlePlay.LogicDragonVein.EventRefreshLeaderVote += RefreshLeaderVoteNum;
            // Every result panel starts hidden, and SetSelectLeaderDone shows only the slots it
            // fills.
            if(null != m_lDragonVeinSelectLeaderDoneResultPanelList)
            {
                for (int i = 0; i < m_lDragonVeinSelectLeaderDoneResultPanelList.Count; i++)
                {
                    m_lDragonVeinSelectLeaderDoneResultPanelList[i].SetObjectVisable(false);
                }
            }
        }

        public override void Release()
        {
            // 销毁计时器
            TimeCallBack.StopAllSelf(m_timer);
            TimeCallBack.StopAllSelf(m_timer1);
            m_uiCDPanel = null;
            // The handlers must be removed because the logic objects hold the delegates and would
            // otherwise call into this released window.
            m_iUiLogic.EventDragonVeinLeaderSelectDone -= RefreshLeaderState;
            m_iUiLogic.MoudlePlay.LogicDragonVein.EventRefreshLeaderVote -= RefreshLeaderVoteNum;
            if (null != m_lDragonVeinSelectLeaderPanelList)
            {
                // Child panels are released as well, skipping unset entries.
                for (int index = 0; index < m_lDragonVeinSelectLeaderPanelList.Count; ++index)
                {
                    if (null == m_lDragonVeinSelectLeaderPanelList[index])
                    {
                        continue;
                    }
                    m_lDragonVeinSelectLeaderPanelList[index].Release();
                }
            }
            if (null != m_lDragonVeinSelectLeaderDoneResultPanelList)
            {
                for (int index = 0; index < m_lDragonVeinSelectLeaderDoneResultPanelList.Count; ++index)
                {
                    if (null == m_lDragonVeinSelectLeaderDoneResultPanelList[index])
                    {
                        continue;
                    }
                    m_lDragonVeinSelectLeaderDoneResultPanelList[index].Release();
                }
            }
            base.Release();
        }

        /// <summary> 显示完成 </summary>
        public override void ShowFinished()
        {
            base.ShowFinished();
            SetUi();
        }

        /// <summary> 显示界面 </summary>
        void SetUi()
        {
            // Without candidate panels the window shows nothing and no countdown starts.
            if( null == m_lDragonVeinSelectLeaderPanelList)
            {
                return;
            }
            // 竞选者数据
            List<CDragonRoleInfo> leaderList = m_iUiLogic.DragonVeinBattleInfo.DragonVeinLeaderList;
            // While an animation is pending, the voting background stays up even if the election
            // is already decided. The result background waits until SetSelectLeaderDone runs.
            CTools.SetActive(m_uiSelectingObj, m_iUiLogic.ESelectState == E_SelectLeaderShowState.Selecting || m_iUiLogic.IsNeedShowAni);
            CTools.SetActive(m_uiSelectDoneObj, m_iUiLogic.ESelectState == E_SelectLeaderShowState.E_Selected && !m_iUiLogic.IsNeedShowAni);
            // Panels and leaders are paired by index. For example, 5 panels and 3 leaders show
            // panels 0 to 2 and hide 3 and 4; panels whose leader entry is null are hidden the
            // same way.
            for (int i = 0,count = m_lDragonVeinSelectLeaderPanelList.Count; i < count; ++i)
            {
                if(null == m_lDragonVeinSelectLeaderPanelList[i])
                {
                    continue;
                }
                CDragonRoleInfo info = null;
                if (i < leaderList.Count)
                {
                    info = leaderList[i];
                }
                if (null == info)
                {
                    m_lDragonVeinSelectLeaderPanelList[i].SetObjectVisable(false);
                    continue;
                }
                else
                {
                    m_lDragonVeinSelectLeaderPanelList[i].SetObjectVisable(true);
                }
                // The callbacks are assigned with = rather than +=, so calling SetUi again
                // replaces them instead of stacking duplicates.
                m_lDragonVeinSelectLeaderPanelList[i].UiLogic = UiLogic;
                m_lDragonVeinSelectLeaderPanelList[i].Init();
                // A finished move animation switches the window to the result view, and a vote by
                // the player refreshes every panel's vote button.
                m_lDragonVeinSelectLeaderPanelList[i].EventLeaderPanelMoveFinish = SetSelectLeaderDone;
                m_lDragonVeinSelectLeaderPanelList[i].EventSelfVoted = RefreshVoteButtonState;
                m_lDragonVeinSelectLeaderPanelList[i].SetData(info);
            }
            // This is applied after all panels have their data, and it also consumes the animation
            // flag.
            RefreshLeaderState();
            // The voting countdown panel is visible only in the SelectLeader stage.
            bool isSelecting = m_iUiLogic.DragonVeinBattleInfo.Stage == E_DragonVeinBattleStage.SelectLeader;
            m_uiSelectingCDPanel.SetObjectVisable(isSelecting);
            // The direct call fills the label at once, and the old timer is stopped before the new
            // repeating one starts.
            if (isSelecting)
            {
                OnSelectingTimeUpdate(null);
                TimeCallBack.StopAllSelf(m_timer);
                TimeCallBack.BeginForNormalCallBack(m_timer, 1.0f, OnSelectingTimeUpdate, TimeCallBack.E_Style.E_Style_Repeat);
            }
        }

        /// <summary> 设置竞选结束 </summary>
        private void SetSelectLeaderDone()
        {
            // This forces the result background regardless of the state checks used in SetUi.
            CTools.SetActive(m_uiSelectingObj, false);
            CTools.SetActive(m_uiSelectDoneObj, true);
            //设置技能描述
            if (null != m_lDragonVeinKingSkillItemPanleList && m_lDragonVeinKingSkillItemPanleList.Count >= 4)
            {
                SetDragonKingSkill(m_lDragonVeinKingSkillItemPanleList[0], 90098433, 90098434);
                SetDragonKingSkill(m_lDragonVeinKingSkillItemPanleList[1], 90098435, 90098436);
                SetDragonKingSkill(m_lDragonVeinKingSkillItemPanleList[2], 90098437, 90098438);
                SetDragonKingSkill(m_lDragonVeinKingSkillItemPanleList[3], 90098439, 90098440);
            }
            List<CDragonRoleInfo> leaderList = m_iUiLogic.DragonVeinBattleInfo.DragonVeinLeaderList;
            if (null != m_lDragonVeinSelectLeaderDoneResultPanelList)
            {
                bool isDragonKing = false;
                // The king always fills result slot 0. A guard fills slot i if the king appeared
                // earlier in the list, otherwise slot i+1, which keeps slot 0 free for the king.
                // For example, [guard, king, guard] puts the king in slot 0 and the guards in
                // slots 1 and 2.
                for (int i = 0; i < leaderList.Count; i++)
                {
                    CDragonRoleInfo info = leaderList[i];
                    if (null == info)
                    {
                        continue;
                    }
                    // Leaders beyond the number of result panels are dropped.
                    if (i >= m_lDragonVeinSelectLeaderDoneResultPanelList.Count)
                    {
                        break;
                    }
                    if(null == m_lDragonVeinSelectLeaderDoneResultPanelList[i])
                    {
                        continue;
                    }
                    if(info.Job == E_DragonVeinRoleJob.E_DRJ_KING)
                    {
                        isDragonKing = true;
                        m_lDragonVeinSelectLeaderDoneResultPanelList[0].SetObjectVisable(true);
                        m_lDragonVeinSelectLeaderDoneResultPanelList[0].UiLogic = UiLogic;
                        m_lDragonVeinSelectLeaderDoneResultPanelList[0].Init();
                        m_lDragonVeinSelectLeaderDoneResultPanelList[0].ShowLeaderInfo(info);
                    }
                    else if(info.Job == E_DragonVeinRoleJob.E_DRJ_GUARD)
                    {
                        int index = i;
                        if (!isDragonKing)
                        {
                            index = index + 1;
                        }
                        if (index < m_lDragonVeinSelectLeaderDoneResultPanelList.Count)
                        {
                            m_lDragonVeinSelectLeaderDoneResultPanelList[index].SetObjectVisable(true);
                            m_lDragonVeinSelectLeaderDoneResultPanelList[index].UiLogic = UiLogic;
                            m_lDragonVeinSelectLeaderDoneResultPanelList[index].Init();
                            m_lDragonVeinSelectLeaderDoneResultPanelList[index].ShowLeaderInfo(info);
                        }
                    }
                }
            }
            // This uses the same start pattern as the voting timer, but on the separate m_timer1.
            OnSelectDoneTimeUpdate(null);
            TimeCallBack.StopAllSelf(m_timer1);
            TimeCallBack.BeginForNormalCallBack(m_timer1, 1.0f, OnSelectDoneTimeUpdate, TimeCallBack.E_Style.E_Style_Repeat);
        }

        /// <summary> 点击关闭按钮 </summary>
        void OnClickCloseBtn(GameObject go)
        {
            if (null != m_iUiLogic)
            {
                m_iUiLogic.Close();
            }
        }

        /// <summary> 刷新投票数 </summary>
        private void RefreshLeaderVoteNum()
        {
            // This runs on LogicDragonVein's vote-refresh event. Each candidate panel refreshes
            // its own vote count, and empty entries are skipped.
            if (null == m_lDragonVeinSelectLeaderPanelList)
            {
                return;
            }
            for (int index = 0; index < m_lDragonVeinSelectLeaderPanelList.Count; ++index)
            {
                if (null == m_lDragonVeinSelectLeaderPanelList[index])
                {
                    continue;
                }
                m_lDragonVeinSelectLeaderPanelList[index].RefreshVoteCount();
            }
        }

        /// <summary> 刷新可投票状态 </summary>
        private void RefreshVoteButtonState()
        {
            // This is triggered through a candidate panel's EventSelfVoted, so one vote updates
            // the buttons of all candidates.
            if (null == m_lDragonVeinSelectLeaderPanelList)
            {
                return;
            }
            for (int index = 0; index < m_lDragonVeinSelectLeaderPanelList.Count; ++index)
            {
                if (null == m_lDragonVeinSelectLeaderPanelList[index])
                {
                    continue;
                }
                m_lDragonVeinSelectLeaderPanelList[index].RefreshVoteButtonState();
            }
        }

        /// <summary> 刷新选龙王状态 </summary>
        private void RefreshLeaderState()
        {
            if (null == m_lDragonVeinSelectLeaderPanelList)
            {
                return;
            }
            for (int i = 0; i < m_lDragonVeinSelectLeaderPanelList.Count; i++)
            {
                if(null == m_lDragonVeinSelectLeaderPanelList[i])
                {
                    continue;
                }
                // Each panel receives the animation flag, which is then cleared, so the animation
                // plays on this pass only and later refreshes pass false.
                m_lDragonVeinSelectLeaderPanelList[i].RefreshVoteDoneState(m_iUiLogic.IsNeedShowAni);
            }
            if(m_iUiLogic.IsNeedShowAni)
            {
                m_iUiLogic.IsNeedShowAni = false;
            }
        }

        /// <summary> 设置龙王技能 </summary>
        void SetDragonKingSkill(DragonVeinKingSkillItemPanle skillItem, int titleId, int describeId)
        {
            SetLabelText(skillItem.uilTitle, titleId);
            SetLabelText(skillItem.uilDescribe, describeId);
        }

        /// <summary> 倒计时 </summary>
        void OnSelectingTimeUpdate(object aTarget)
        {
            // Remaining time is CDEndTime minus the current tick. For example, CDEndTime 90000 at
            // tick 30000 leaves 60000 to format.
            int overTime = m_iUiLogic.DragonVeinBattleInfo.CDEndTime - CTools.TickCount();
            // The countdown also ends as soon as the stage leaves SelectLeader, even with time
            // left; it stops m_timer and hides the panel.
            if ( m_iUiLogic.DragonVeinBattleInfo.Stage == E_DragonVeinBattleStage.SelectLeader && overTime > 0)
            {
                m_uiSelectingCDPanel.SetObjectVisable(true);
                if (null != m_uiSelectingCDPanel)
                {
                    m_uiSelectingCDPanel.SetLabel(overTime.Get00_00TimeFormat());
                }
            }
            else
            {
                TimeCallBack.StopAllSelf(m_timer);
                m_uiSelectingCDPanel.SetObjectVisable(false);
            }
        }

        void OnSelectDoneTimeUpdate(object aTarget)
        {
            int overTime = m_iUiLogic.DragonVeinBattleInfo.CDEndTime - CTools.TickCount();
            // This mirrors the voting countdown but runs only while the stage is Ready, and it
            // stops m_timer1 otherwise.
            if (m_iUiLogic.DragonVeinBattleInfo.Stage == E_DragonVeinBattleStage.Ready && overTime > 0)
            {
                m_uiSelectDoneCDPanel.SetObjectVisable(true);
                if (null != m_uiSelectDoneCDPanel)
                {
                    m_uiSelectDoneCDPanel.SetLabel(overTime.Get00_00TimeFormat());
                }
            }
            else
            {
                TimeCallBack.StopAllSelf(m_timer1);
                m_uiSelectDoneCDPanel.SetObjectVisable(false);
            }
        }
	}
}
