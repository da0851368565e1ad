/*
 * Builds and orders the invite-friends task list. GetBaseTaskListData fills CInviteFriendsInfo's
 * list once, with one CInvitationTaskInfo per row of the Invite table; each task starts not
 * achieved, with progress 0 and priority 1. SetTaskInfo then overwrites a task with server values,
 * looks its table row up again and recomputes priority from the state. SortTaskList puts achieved
 * tasks first, then unachieved, then received, and breaks ties by the table's sort value, so it
 * gives the intended order only after the states are applied.
 */
using System;
using System.Collections.Generic;

using LiteExtra;
using RENLABEX.Data;
using LiteCommon;

namespace RENLABEX.Game
{
    /// <summary>
    /// 邀请好友数据
    /// </summary>
    public class CInviteFriendsInfo
    {
        /// <summary>
        /// 已邀请人数
        /// </summary>
        public int InvitationNum;

        /// <summary>
        /// 是否已领取每日奖励
        /// </summary>
        public bool BisGetDailyReward;

        /// <summary>
        /// 邀请奖励状态
        /// </summary>
        public bool InviteRewardState;

        /// <summary>
        /// 邀请码
        /// </summary>
        public string InviteCode = "";

        /// <summary>
        /// 邀请任务列表
        /// </summary>
        public List<CInvitationTaskInfo> LtInvitationTaskInfo = new List<CInvitationTaskInfo>();

        /// <summary>
        /// 先按优先级、再按表中排序值排列任务
        /// </summary>
        public void SortTaskList()
        {
            // List.Sort is not stable, so tasks equal in both priority and sort value may end up
            // in any order.
            LtInvitationTaskInfo.Sort((a, b) =>
            {
                int result = a.priority.CompareTo(b.priority);
                if (result != 0)
                {
                    return result;
                }
                // The tie-break reads the task's Invite row through InviteTaskData, which the
                // constructor and SetTaskInfo leave null when the id has no row.
                return a.InviteTaskData.sort.CompareTo(b.InviteTaskData.sort);
            });
        }

        /// <summary>
        /// 按Invite表构建基础任务列表
        /// </summary>
        public void GetBaseTaskListData()
        {
            // Any existing entry makes this a no-op, so repeated calls do not duplicate tasks; an
            // empty table leaves the list empty and the next call tries again.
            if (LtInvitationTaskInfo.Count > 0)
            {
                return;
            }

            if (AData<InviteData>.Dict.Count > 0)
            {
                foreach (KeyValuePair<int, InviteData> pair in AData<InviteData>.Dict)
                {
                    // Null rows are skipped, and the task is built from the row's iId, not from
                    // the dictionary key.
                    if (pair.Value != null)
                    {
                        LtInvitationTaskInfo.Add(new CInvitationTaskInfo(pair.Value.iId));
                    }
                }
            }
        }
    }

    /// <summary>
    /// 以  id ： taskId 为关键词某一任务条的具体参数
    /// </summary>
    public class CInvitationTaskInfo
    {
        /// <summary>
        /// state 不显示在界面上的枚举数据
        /// <list type="number">
        ///       <item> Unachieve 任务未达成 </item>
        ///       <item> Achieve 任务已经达成 </item>
        ///       <item> AlreadyReceived 领取并且完成</item>
        /// </list>
        /// </summary>
        public enum E_BtnState
        {
            Unachieve = 0,
            Achieve = 1,
            AlreadyReceived = 2,
            NOT_COMPLETE = Unachieve,
            COMPLETE = Achieve,
            RECEIVE = AlreadyReceived,
        }

        /// <summary>
        /// InviteData表中的id
        /// </summary>
        public int taskId;

	    /// <summary>
	    /// 任务完成的进度
	    /// </summary>
        public int progress;

	    /// <summary>
	    /// 该任务的状态
	    /// </summary>
        public E_BtnState state;

        /// <summary>
        /// 优先级
        /// </summary>
        public int priority;

        private InviteData inviteTaskData;
        /// <summary>
        /// Invite 表中的  taskId  具体数据
        /// </summary>
        public InviteData InviteTaskData
        {
            get
            {
                return inviteTaskData;
            }
        }

        /// <summary>
        /// 通过Id对之进行簇式初始化
        /// </summary>
        /// <param name="taskId"></param>
        public CInvitationTaskInfo(int taskId)
        {
            this.taskId = taskId;
            // On a missed lookup TryGetValue leaves inviteTaskData null; the error is logged and
            // construction carries on.
            if (!AData<InviteData>.Dict.TryGetValue(taskId, out inviteTaskData))
            {
                BLog.E("Invite表中不存在该条数据  id:" + taskId);
            }
            progress = 0;
            state = E_BtnState.Unachieve;

            SetPriorityByState(state);
        }

        /// <summary>
        /// 解析构造类
        /// </summary>
        /// <param name="msg">InvitationTaskInfomation</param>
        public void SetTaskInfo(message.InvitationTaskInfo msg)
        {
            taskId = msg.taskId;
            if (!AData<InviteData>.Dict.TryGetValue(taskId, out inviteTaskData))
            {
                BLog.E("Invite表中不存在该条数据  id:" + taskId);
            }
            progress = msg.progress;
            // The server's integer is cast without a check; a value outside 0–2 matches no case in
            // SetPriorityByState, so priority keeps its previous value.
            state = (E_BtnState)msg.state;

            SetPriorityByState(state);
        }

        /// <summary>
        /// 设置优先级
        /// </summary>
        /// <param name="state"></param>
        private void SetPriorityByState(E_BtnState state)
        {
            // The priority is the first sort key: Achieve 0 sorts first, Unachieve 1 next and
            // AlreadyReceived 2 last.
            switch(state)
            {
                case E_BtnState.Achieve:
                    priority = 0;
                    break;
                case E_BtnState.Unachieve:
                    priority = 1;
                    break;
                case E_BtnState.AlreadyReceived:
                    priority = 2;
                    break;
            }
        }
    }
}
