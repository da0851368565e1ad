/*
 * Shows the celebration points page: the current points, a recycling list of point tasks and a
 * recycling list of point rewards, all taken from CelebrationGradeInfo on the shared
 * UiFireworkCelebrationLogic. SetUp subscribes to the reward-success and info-refresh events of
 * LogicOperateActivity, then RefreshInfo installs both lists' cell factories and counts. Task
 * cells pass their link to GotoTask, which parses it and opens a UI by type. Reward cells pass
 * their id to GetReward, which only sends a request. When the success event arrives, each tracked
 * reward cell with the matching id is set up again with the returned data.
 */
using System;
using RENLABEX.Data;
using RENLABEX.Game;
using LiteCommon;
using UnityEngine;
using System.Collections.Generic;

namespace RENLABEX.Ui
{
    public class UiCelebrationGradePanel : UiCelebrationSubPanelBase
    {
        [SerializeField, Header("当前积分")]
        private UILabel m_uiGradeL;

        [SerializeField, Header("任务scrollview")]
        private UIScrollView m_uiTaskScrollView;

        [SerializeField, Header("任务无限列表挂点")]
        private RENLABEXListControl m_uiTaskViewTable;

        [SerializeField, Header("积分奖励scrollview")]
        private UIScrollView m_uiGradeRewardScrollView;

        [SerializeField, Header("积分奖励无限列表挂点")]
        private RENLABEXListControl m_uiGradeRewardViewTable;

        /// <summary>
        /// Re-read on every RefreshInfo. The cell factories index its LtCeleTaskInfo and
        /// LtCeleConfigInfo, so a cell index must stay below the matching count.
        /// </summary>
        private CLogicOperateActivity.CCelebrationGradeInfo theCurInfo;
        /// <summary>
        /// Appended on every cell setup, reused cells included, and emptied only in Release.
        /// </summary>
        private List<UiCelebrationGradeTaskItemPanel> m_ltGradeTask = new List<UiCelebrationGradeTaskItemPanel>();
        /// <summary>
        /// Searched by OnGetRewardSuccess to find the cells showing a given reward id.
        /// </summary>
        private List<UiCelebrationGradeRewardItemPanel> m_ltGradeReward = new List<UiCelebrationGradeRewardItemPanel>();
        public override void SetUp(UiFireworkCelebrationLogic aUiLogic)
        {
            base.SetUp(aUiLogic);
            if (m_aUiLogic == null)
            {
                BLog.E("UiFireworkCelebrationLogic is null!!!");
                return;
            }

            // Subscribed even when the grade data is null, because that check happens inside
            // RefreshInfo; Release removes both handlers.
            m_aUiLogic.m_iMoudlePlay.LogicOperateActivity.EventGetGradeRewardSuccess += OnGetRewardSuccess;
            m_aUiLogic.m_iMoudlePlay.LogicOperateActivity.EventCele5InfoRefresh += RefreshInfo;

            RefreshInfo();
        }

        /// <summary>
        /// Reuses a queued cell or loads the task prefab. GotoTask is assigned before SetUp, so the
        /// cell's goto button already has a target.
        /// </summary>
        private GameObject OnSetupTaskCell(int nIndex)
        {
            GameObject panelObj = null;
            if (m_uiTaskViewTable != null && m_uiTaskViewTable.CellQueue.Count > 0)
            {
                panelObj = m_uiTaskViewTable.CellQueue.Dequeue();
            }
            if (panelObj == null)
            {
                panelObj = m_aUiLogic.AddPanelWithPathAndLoacalData("Assets/Source_UI/UISource/Source_Prefab/package_ui_CelebrationWindow/CelebrationWindow_IntegralPageModel_left.prefab", m_uiTaskViewTable.transform);
            }
            if (panelObj != null)
            {
                UiCelebrationGradeTaskItemPanel thePanel = panelObj.GetComponent<UiCelebrationGradeTaskItemPanel>();
                thePanel.EventGotoTask = GotoTask;
                thePanel.UiLogic = m_aUiLogic;
                m_ltGradeTask.Add(thePanel);
                thePanel.SetUp(theCurInfo.LtCeleTaskInfo[nIndex]);
            }
            return panelObj;
        }
        /// <summary>
        /// Only the text before the first comma is used; it is split on the colon into a type and
        /// an optional value. For example, "12:3,5:1" gives type 12 and value 3, and "7" gives type
        /// 7 and value 0. A type of 0 or less opens nothing, and int.Parse throws on a part that is
        /// not a number.
        /// </summary>
        public void GotoTask(string link)
        {
            string[] str1 = link.Split(",".ToCharArray(),StringSplitOptions.RemoveEmptyEntries);
            string[] str2 = str1[0].Split(":".ToCharArray(),StringSplitOptions.RemoveEmptyEntries);
            int type =int.Parse(str2[0]);
            int value = 0;
            if (str2.Length>1)
            {
                value = int.Parse(str2[1]);
            }
            if (type > 0)
            {
                // Opens through CGameMaster.Instance rather than m_aUiLogic's module. Casting an
                // int to an enum does not check that the value is a defined member.
                CGameMaster.Instance.MoudlePlay.OpenUiForType((E_UIForType)type,value);
            }
        }
        /// <summary>
        /// Same reuse-or-instantiate pattern as the task list, but with the reward prefab and the
        /// GetReward callback.
        /// </summary>
        private GameObject OnSetupRewardCell(int nIndex)
        {
            GameObject panelObj = null;
            if (m_uiGradeRewardViewTable != null && m_uiGradeRewardViewTable.CellQueue.Count > 0)
            {
                panelObj = m_uiGradeRewardViewTable.CellQueue.Dequeue();
            }
            if (panelObj == null)
            {
                panelObj = m_aUiLogic.AddPanelWithPathAndLoacalData("Assets/Source_UI/UISource/Source_Prefab/package_ui_CelebrationWindow/CelebrationWindow_IntegralPageModel_Right.prefab", m_uiGradeRewardViewTable.transform);
            }
            if (panelObj != null)
            {
                UiCelebrationGradeRewardItemPanel thePanel = panelObj.GetComponent<UiCelebrationGradeRewardItemPanel>();
                thePanel.EventGetReward = GetReward;
                thePanel.UiLogic = m_aUiLogic;
                m_ltGradeReward.Add(thePanel);
                thePanel.SetUp(theCurInfo.LtCeleConfigInfo[nIndex]);
            }
            return panelObj;
        }

        /// <summary>
        /// Nothing changes locally; the cells are updated only in OnGetRewardSuccess.
        /// </summary>
        private void GetReward(int id)
        {
            m_aUiLogic.m_iMoudlePlay.LogicOperateActivity.RequestGradeRewardMsg(id);
        }

        /// <summary>
        /// Compares the returned id with every tracked panel. A panel whose data is null reports 0
        /// from GetGradeRewardId.
        /// </summary>
        private void OnGetRewardSuccess(message.Cele5ConfigInfo info)
        {
            for (int i = 0; i < m_ltGradeReward.Count; i++)
            {
                if (m_ltGradeReward[i].GetGradeRewardId() == info.id)
                {
                    m_ltGradeReward[i].SetUp(info);
                }
            }
        }

        /// <summary>
        /// A null grade info returns before any list is touched, leaving the previous display. Both
        /// factories are reassigned before RefreshCellCount on every refresh.
        /// </summary>
        protected override void RefreshInfo()
        {
            theCurInfo = m_aUiLogic.FireworkCelebrationInfo.CelebrationGradeInfo;
            if (theCurInfo == null)
            {
                BLog.E("庆典积分数据为空!!!");
                return;
            }
            //当前积分
            if (m_uiGradeL != null)
            {
                // CurrGrade is formatted into the localized text fetched by CTools.GetTextByStrID.
                m_uiGradeL.text = CTools.GetTextByStrID(90174979, theCurInfo.CurrGrade);
            }
            //积分任务
            if (m_uiTaskViewTable != null)
            {
                m_uiTaskViewTable.EventSetupObj = OnSetupTaskCell;
                m_uiTaskViewTable.RefreshCellCount(theCurInfo.LtCeleTaskInfo.Count);
                // The task list's own scroll view and m_uiTaskScrollView are both reset, while the
                // reward list resets only m_uiGradeRewardScrollView.
                m_uiTaskViewTable.m_uiScrollView.ResetPosition();
            }
            if (m_uiTaskScrollView != null)
            {
                m_uiTaskScrollView.ResetPosition();
            }

            //积分奖励
            if (m_uiGradeRewardViewTable != null)
            {
                m_uiGradeRewardViewTable.EventSetupObj = OnSetupRewardCell;
                m_uiGradeRewardViewTable.RefreshCellCount(theCurInfo.LtCeleConfigInfo.Count);
            }
            if (m_uiGradeRewardScrollView != null)
            {
                m_uiGradeRewardScrollView.ResetPosition();
            }
        }

        /// <summary>
        /// The lists are released with the base UiLogic property, while the handlers were added
        /// through m_aUiLogic.
        /// </summary>
        public override void Release()
        {
            if (m_aUiLogic != null)
            {
                m_aUiLogic.m_iMoudlePlay.LogicOperateActivity.EventGetGradeRewardSuccess -= OnGetRewardSuccess;
                m_aUiLogic.m_iMoudlePlay.LogicOperateActivity.EventCele5InfoRefresh -= RefreshInfo;
                m_ltGradeTask.Clear();
                m_ltGradeReward.Clear();
                if (m_uiTaskViewTable != null)
                {
                    m_uiTaskViewTable.Release(UiLogic);
                }
                if (m_uiGradeRewardViewTable != null)
                {
                    m_uiGradeRewardViewTable.Release(UiLogic);
                }
            }
            base.Release();
        }
    }
}
