/*
 * Backs a task settlement window that shows a special task's progress and its rewards, split into
 * currency and item lists. Open(taskData, ...) sets the task, starting count, progress and a type
 * read from the template's taskMark, then splits the rewards and opens only when some reward
 * exists. UpdateTaskGrandTotal refreshes progress and rewards for the same type and raises
 * EventRefreshTaskTotalInfo. DoTask finds the activity matching the task type and sends the
 * player's own character toward its NPC. Close resets all state, including the module's task count
 * for that type.
 */
using RENLABEX.Game;
using LiteExtra;
using System.Collections.Generic;
using RENLABEX.Data;
using message;

namespace RENLABEX.Ui
{
    /// <summary>
    /// Pairs an index with a count of rewards that can be claimed.
    /// </summary>
    public class CTaskReardIndex
    {
        public int nIndex;
        public int nCanGetRewardCount;

        public CTaskReardIndex(int _nIndex, int _nCount)
        {
            nIndex = _nIndex;
            nCanGetRewardCount = _nCount;
        }
    }

    public class UiTaskGrandTotalLogic : BomberUiLogicBase
    {
        const string const_StrTaskGrandTitalPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_Task_ShiLiuGuaWindow/ui_Task_TaskSettlementTipsWindow.prefab";
        public const string const_StrTaskGrandTitalItemPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_Task_ShiLiuGuaWindow/TaskSettlementTipsWindow_GetItemModel.prefab";

        public const string const_StrTaskGrandTitalCurrencyItemPanel = "Assets/Source_UI/UISource/Source_Prefab/package_ui_Task_ShiLiuGuaWindow/TaskSettlementTipsWindow_GetEconomicModel.prefab";
        #region    delegate

        public delegate void DelegateRefreshTaskTotalInfo(E_SpecialTaskType eType);

        #endregion

        #region  private 
        E_SpecialTaskType m_eSpecialTaskType;
        CMoudlePlay m_iMoudlePlay;
        List<CTaskRewardsInfo> m_ltCurrencyRewardList;
        List<CTaskRewardsInfo> m_ltItemRewardList;

        /// <summary>
        /// Finish count given at open; unlike m_nProgressStep, UpdateTaskGrandTotal does not change
        /// it.
        /// </summary>
        int m_nInitCount;
        /// <summary>
        /// Set from nCareerTaskCount, which defaults to -1, and replaced by the finish count on
        /// each matching update.
        /// </summary>
        int m_nProgressStep;

        TaskTemplate m_aTaskData;
        #endregion

        #region  field
        public DelegateRefreshTaskTotalInfo EventRefreshTaskTotalInfo;

        public E_SpecialTaskType eSpecialTaskType { get { return m_eSpecialTaskType; } }
        public CMoudlePlay MoudlePlay { get { return m_iMoudlePlay; } }

        public UiTaskGrandTotalLogic(CMoudlePlay iMoudlePlay)
        {
            m_iMoudlePlay = iMoudlePlay;
        }
        public List<CTaskRewardsInfo> ltCurrencyRewardList { get { return m_ltCurrencyRewardList; } }
        public List<CTaskRewardsInfo> ltItemRewardList { get { return m_ltItemRewardList; } }

        //任务初始完成数量
        public int nInitTaskFinishCount { get { return m_nInitCount; } }
        public int nProgressStep { get { return m_nProgressStep; } }
        public TaskTemplate aTaskData
        {
            get { return m_aTaskData; }
        }
        #endregion

        #region  public
        public bool IsSameSpecialTaskType(E_SpecialTaskType eType)
        {
            return m_eSpecialTaskType == eType ? true : false;
        }

        /// <summary>
        /// Reopening a showing window goes through Close, which clears rewards and resets the type.
        /// For that reason Open(taskData, ...) runs its own Close before setting state and calls
        /// this only afterwards.
        /// </summary>
        public override void Open()
        {
            if (IsShowing)
            {
                Close();
            }
            AddNeedResources(const_StrTaskGrandTitalPath, TUiResourceType.EUi);
            AddNeedResources(const_StrTaskGrandTitalItemPath, TUiResourceType.EPanel);
            AddNeedResources(const_StrTaskGrandTitalCurrencyItemPanel, TUiResourceType.EPanel);
            base.Open();
        }

        //刷新当前任务进度及奖励
        public void UpdateTaskGrandTotal(E_SpecialTaskType eType, int nTaskFinishCount, List<CTaskRewardsInfo> ltRewards)
        {
            if (m_eSpecialTaskType == eType)
            {
                m_nProgressStep = nTaskFinishCount;
                SetRewards(ltRewards);
                if (EventRefreshTaskTotalInfo != null)
                {
                    EventRefreshTaskTotalInfo(eType);
                }
            }
        }

        public void Open(TaskTemplate aTaskData, int nInitCount, List<CTaskRewardsInfo> ltRewards, int nCareerTaskCount = -1)
        {
            // With null task data or propData nothing is replaced, and the check below decides on
            // whatever rewards are still held. After a Close those lists are empty, so the window
            // does not open.
            if (aTaskData != null && aTaskData.propData != null)
            {
                if (IsShowing)
                {
                    Close();
                }
                m_aTaskData = aTaskData;
                m_nInitCount = nInitCount;
                m_nProgressStep = nCareerTaskCount;
                // taskMark is cast straight to E_SpecialTaskType.
                m_eSpecialTaskType = (E_SpecialTaskType)(aTaskData.propData.taskMark);
                SetRewards(ltRewards);
            }
            // A task with no rewards, or only rewards without item data, leaves both lists empty,
            // and the window stays closed.
            if ((m_ltCurrencyRewardList != null && m_ltCurrencyRewardList.Count > 0) || (m_ltItemRewardList != null && m_ltItemRewardList.Count > 0))
            {
                Open();
            }
        }

        /// <summary>
        /// Clears and reuses the two lists, copying each reward into the currency list when its
        /// item type is 0 or 100 and into the item list otherwise. For example, rewards (A, 5) with
        /// type 0 and (B, 2) with type 3 give currency [A×5] and items [B×2]. Entries whose item
        /// data is null are dropped.
        /// </summary>
        private void SetRewards(List<CTaskRewardsInfo> ltRewards)
        {
            if (m_ltCurrencyRewardList == null)
            {
                m_ltCurrencyRewardList = new List<CTaskRewardsInfo>();
            }
            else
            {
                m_ltCurrencyRewardList.Clear();
            }

            if (m_ltItemRewardList == null)
            {
                m_ltItemRewardList = new List<CTaskRewardsInfo>();
            }
            else
            {
                m_ltItemRewardList.Clear();
            }

            if (ltRewards != null)
            {
                for (int i = 0; i < ltRewards.Count; i++)
                {
                    ItemBaseData aItemData = AData<ItemBaseData>.Dict[ltRewards[i].nItemId];
                    if (aItemData != null)
                    {
                        if (aItemData.type == 0 || aItemData.type == 100)
                        {
                            m_ltCurrencyRewardList.Add(new CTaskRewardsInfo(ltRewards[i].nItemId, ltRewards[i].nItemCount));
                            continue;
                        }
                        else
                        {
                            m_ltItemRewardList.Add(new CTaskRewardsInfo(ltRewards[i].nItemId, ltRewards[i].nItemCount));
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Returns the first currency reward with this item id, or null when there is none or no
        /// list exists.
        /// </summary>
        private CTaskRewardsInfo IsExistCurrency(int nItemId)
        {
            if (m_ltCurrencyRewardList != null)
            {
                for (int i = 0; i < m_ltCurrencyRewardList.Count; i++)
                {
                    if (m_ltCurrencyRewardList[i].nItemId == nItemId)
                    {
                        return m_ltCurrencyRewardList[i];
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Does nothing when the module or its system activity info is missing.
        /// </summary>
        public void DoTask()
        {
            if (m_iMoudlePlay != null && m_iMoudlePlay.LogicActivity.aSysActivityInfo != null)
            {
                CActivityInfo aActivity = null;
                List<CActivityInfo> ltActivity = m_iMoudlePlay.LogicActivity.aSysActivityInfo.ltActivityInfo;
                if (ltActivity != null)
                {
                    for (int i = 0; i < ltActivity.Count; i++)
                    {
                        // Career tasks match function_id 24 and hexagram tasks match 25. Any other
                        // type matches nothing and ends in the log below.
                        if (m_eSpecialTaskType == E_SpecialTaskType.CareerTask)
                        {
                            if (ltActivity[i].aActiveData != null && ltActivity[i].aActiveData.function_id == 24)
                            {
                                aActivity = ltActivity[i];
                                break;
                            }
                            continue;
                        }
                        if (m_eSpecialTaskType == E_SpecialTaskType.Hexagrams)
                        {
                            if (ltActivity[i].aActiveData != null && ltActivity[i].aActiveData.function_id == 25)
                            {
                                aActivity = ltActivity[i];
                                break;
                            }
                            continue;
                        }
                    }
                }

                if (aActivity != null && aActivity.aActiveData != null)
                {
                    // Only the first close-jump entry is used, so the activity needs at least one.
                    // nPara1 and nPara2 go to the find-path request, and nPara2 is also stored as
                    // the activity's NPC id.
                    closeJump closeJump = aActivity.aActiveData.arrCloseJumps[0];
                    CNpcFindPath tNpcFindPath = new CNpcFindPath(closeJump.nPara1, E_FindPathLevel.User, closeJump.nPara2, 0);

                    m_iMoudlePlay.LogicActivity.NpcId = closeJump.nPara2;
                    m_iMoudlePlay.World.SelfController.ApplyControl(CControllerBase.E_ControlType.FindPath, tNpcFindPath);

                    Close();
                }
                else
                {
                    LiteCommon.BLog.E("活动信息 is null");
                }
            }
        }

        /// <summary>
        /// The lists are cleared but kept, so SetRewards can reuse them.
        /// </summary>
        public override void Close()
        {
            if (m_ltCurrencyRewardList != null)
            {
                m_ltCurrencyRewardList.Clear();
            }

            if (m_ltItemRewardList != null)
            {
                m_ltItemRewardList.Clear();
            }

            if (m_iMoudlePlay != null)
            {
                // Runs before the type is reset to None below, so the module resets the count for
                // the type that was shown.
                m_iMoudlePlay.LogicTask.ResetTaskCount(m_eSpecialTaskType);
            }

            // Subscribers are dropped on every close, so views must subscribe again after each
            // open.
            EventRefreshTaskTotalInfo = null;
            m_nInitCount = 0;
            m_nProgressStep = 0;
            m_aTaskData = null;
            m_eSpecialTaskType = E_SpecialTaskType.None;
            base.Close();
        }
        #endregion
    }
}
