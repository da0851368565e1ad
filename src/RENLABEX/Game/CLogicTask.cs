/*
 * Keeps the client's copy of the player's tasks in step with server messages and turns each task
 * state change into client effects. Create registers the network handlers. Task list messages then
 * pass either through _UpdateTask or through the full-refresh path into m_ltTaskList, which is
 * sorted by id, and into the category lists built by InitTaskListByType, while child tasks are
 * hung on their parents instead. Every applied task goes through PerformTask, which queues
 * dialogues, movies, guides, auto-run, phone notices and the totals panels, and listeners hear of
 * changes through the public Event delegates. Update tracks world-task areas, restarts an idle
 * Hexagrams parent and ticks the auto-task system. Release unregisters the same handlers and
 * clears the shared state, so it relies on Create having run first.
 */
using System;
using System.Collections.Generic;
using RENLABEX.Data;
using RENLABEX.Net;
using LiteCommon;
using message;
using RENLABEX.Engine;
using UnityEngine;
using System.Linq;
using RENLABEX.Game.Manager;
using LiteExtra;
using RENLABEX.Engine.Movie;
using RENLABEX.Ui;
using static TimeCallBack;

namespace RENLABEX.Game
{
    /// <summary>
    /// Task逻辑
    /// </summary>
    public class CLogicTask : CLogicBase
    {
        //------------------------
		// 任务系统
		//------------------------
        public DelegateTaskTrackUpdate  EventTaskTrackUpdate    = null;

        /// <summary>
        /// Owning module, given in the constructor. It supplies the world, UI, network and script
        /// objects, and it is passed on to every UI logic object this class creates lazily.
        /// </summary>
        private CMoudlePlay m_aMoudlePlay;

        /// <summary>
        /// Reads m_dictTrackTaskCount, which 429 messages fill and which PerformTask raises by one
        /// on a synced Submited task. An id with no entry, including one just cleared by a 651
        /// message, reports 0.
        /// </summary>
        public int GetTaskTrackCount(int nTaskId)//获取第taskIds完成次数
        {
            if (m_dictTrackTaskCount.ContainsKey(nTaskId))
            {
                return m_dictTrackTaskCount[nTaskId];
            }

            return 0;
        }

        /// <summary>
        /// A count of -1 adds one, starting from 1 when the task has no entry. Any other value
        /// replaces the stored count.
        /// </summary>
        private void UpdateTaskFinishTrack(int nTaskId,int nFinishCount,bool bBoardCast)//更新完成次数
        {
            // Example: with no entry for task 10, a -1 call stores 1. A second -1 call makes it 2.
            // A call with 5 then overwrites it with 5.
            if (-1 == nFinishCount)
            {
                if (m_dictTrackTaskCount.ContainsKey(nTaskId))
                    m_dictTrackTaskCount[nTaskId]++;
                else
                    m_dictTrackTaskCount[nTaskId] = 1;
            }
            else
            {
                m_dictTrackTaskCount[nTaskId] = nFinishCount;
            }

            // HandleTaskSubmitCount passes false and raises the event itself after the loop, so a
            // batch of counts produces one notification instead of one per task.
            if (bBoardCast)
            {
                if (EventTaskTrackUpdate != null)
                {
                    EventTaskTrackUpdate();
                }
            }
        }

        /// <summary>
        /// Task id to completion count. Entries are added by 429 messages and local increments and
        /// removed one at a time by 651 messages. Release leaves them in place.
        /// </summary>
        private Dictionary<int, int> m_dictTrackTaskCount = new Dictionary<int, int>();

        public delegate void DelegateTaskUpdate( bool bSortChange );
        public delegate void DelegateTaskSetUp( int TaskID );
        public delegate void DelegateTaskResult( FinishEffectModelInfo aFinishEffectModelInfo );
        public delegate void DelegateTaskDoingRefresh(CTaskInfo aTaskInfo);
        public delegate void DelegateRemoveTaskDoingFX();
        public delegate void DelegateNoticePhone(CTaskInfo taskInfo, E_TaskEventType eType);
        public delegate void DelegateRefreshPhoneTask(bool bIsNew);
        /// <summary>
        /// Called with true when a category list gained or lost an entry, which is the flag
        /// _UpdateTask returns and which the full-refresh path sets for any task.
        /// NotifyTaskListUpdate passes true unconditionally.
        /// </summary>
        public DelegateTaskUpdate EventTaskUpdate = null;
        /// <summary>
        /// Receives the id of the top-level ancestor when a newly received auto task is queued by
        /// PerformTask. A child whose ancestor chain is broken is not reported.
        /// </summary>
        public DelegateTaskSetUp EventTaskSetUp = null;
        /// <summary>
        /// Receives the finish effect model of a submitted task that is not hidden and has success
        /// event data with a finish effect.
        /// </summary>
        public DelegateTaskResult EventTaskResult = null;
        /// <summary>
        /// DoTask raises this for an in-progress or submittable task that has a trigger guide. In
        /// that case it pushes the guide and returns without queuing the task.
        /// </summary>
        public DelegateTaskDoingRefresh EventTaskDoingRefresh = null;
        public DelegateTaskDoingRefresh EventDoNotMoveTheEffect = null;
        public DelegateRemoveTaskDoingFX EventRemoveTaskDoingFX = null;
        /// <summary>
        /// Raised by PerformTask with the task and whether its trigger, success or fail event
        /// carries an active guide talk, right after the task is appended to m_ltTaskPhone.
        /// </summary>
        public DelegateNoticePhone EventNoticePhone = null;
        /// <summary>
        /// True is passed when a main task has just joined the pending phone list, either at once
        /// or when its delayed timer fires. False is passed when RemoveTask empties that list.
        /// </summary>
        public DelegateRefreshPhoneTask EventRefreshPhoneTask = null;
        /// <summary>
        /// Tasks that produced a phone notice. The same task can appear more than once if several
        /// of its events carry a guide talk.
        /// </summary>
        private List<CTaskInfo> m_ltTaskPhone = new List<CTaskInfo>();
        public List<CTaskInfo> ltTaskPhone { get { return m_ltTaskPhone; } }
        /// <summary>
        /// Master list of every held task, child tasks included. It is kept sorted by id through
        /// TaskCompareByID so that the Dichotomy lookups in _UpdateTask and the full refresh can
        /// find parents and existing entries.
        /// </summary>
        private List<CTaskInfo> m_ltTaskList = new List<CTaskInfo>();
        /// <summary>
        /// Category lists in the order set up by InitTaskListByType. They hold only top-level
        /// tasks, and a top-level task in CanAccept sits in CANACCEPT rather than in its own type's
        /// list.
        /// </summary>
        private List<CTaskListByType> m_ltTaskByType = new List<CTaskListByType>();

        /// <summary>
        /// 有任务movingTask，在之后的任务结果里使用（单线程）
        /// </summary>
        private CTaskInfo m_movingTask = null;

        private Queue<int> m_queueMovie = new Queue<int>();

        private Timer phoneTimer = new Timer();

        /// <summary>
        /// 持久任务 start
        /// </summary>
        private List<CTaskInfo> m_ltTaskInfoList = new List<CTaskInfo>();
        /// <summary>
        /// Exposes the live pending phone list, so callers see later additions and removals,
        /// including those made by delayed timers.
        /// </summary>
        public List<CTaskInfo> ltTaskInfoList { get { return m_ltTaskInfoList; } }
        #region Task operations

        /// <summary>
        /// Only HandleTaskListUpdate sets this, and nothing in this class sets it back to false, so
        /// it stays true across Release.
        /// </summary>
        public bool BHasTask { get; private set; }
        
        /// <summary>
        /// Returns the live list. A full refresh clears it and adds new CTaskListByType objects, so
        /// a category object held from before a full refresh no longer receives tasks.
        /// </summary>
        public List<CTaskListByType> TaskByType
        {
            get { return m_ltTaskByType; }
        }

        /// <summary>
        /// Only main, side and world tasks count. Child tasks are not in category lists, so they
        /// are never counted.
        /// </summary>
        public int TaskShowCount
        {
            get
            {
                if (m_ltTaskByType == null)
                {
                    return 0;
                }
                int nCount = 0;
                for (int i = 0; i < m_ltTaskByType.Count; i++)
                {
                    if (m_ltTaskByType[i] != null)
                    {
                        // Example: 2 MAIN, 1 SIDE, 3 DAILY and 4 CANACCEPT tasks give a count of
                        // 3. DAILY, CANACCEPT and the other categories are ignored.
                        if (m_ltTaskByType[i].eType == E_TaskType.MAIN || m_ltTaskByType[i].eType == E_TaskType.SIDE || m_ltTaskByType[i].eType == E_TaskType.WORLD)
                        {
                            if (m_ltTaskByType[i].ltTaskList != null)
                            {
                                nCount += m_ltTaskByType[i].ltTaskList.Count;
                            }
                        }
                    }
                }

                return nCount;
            }
        }

        private int m_nWorldTaskListIdx = 0;

        /// <summary>
        /// -1 means no starting step has been recorded. PerformTask records the first nProcessStep
        /// it sees on a Hexagrams or CareerTask parent that is not CanAccept, and the value is
        /// passed to the totals panel as its starting count.
        /// </summary>
        private int nInitHexagramsTaskCount = -1;
        private int nInitCareerTaskCount = -1;
        
        public UiTaskNoteInfoLogic UiTaskInfoLogic
        {
            get
            {
                // Created on first access with the owning module and then reused. Release does not
                // drop it.
                if (m_UiTaskInfoLogic == null)
                {
                    m_UiTaskInfoLogic = new UiTaskNoteInfoLogic(m_aMoudlePlay);
                }
                return m_UiTaskInfoLogic;
            }
        }

        private UiTaskNoteInfoLogic m_UiTaskInfoLogic;

        public UiTaskPhoneLogic UiTaskPhoneLogic
        {
            get
            {
                // Same lazy pattern as UiTaskInfoLogic: one instance per CLogicTask, created the
                // first time the property is read.
                if (m_uiTaskPhoneLogic == null)
                {
                    m_uiTaskPhoneLogic = new UiTaskPhoneLogic(m_aMoudlePlay);
                }
                return m_uiTaskPhoneLogic;
            }
        }

        private UiTaskPhoneLogic m_uiTaskPhoneLogic;
        
        /// <summary>
        /// Only stores the module. Create must run before any message handler or Release, since
        /// those use the projector and state controller that Create builds.
        /// </summary>
        public CLogicTask(CMoudlePlay aMoudlePlay)
        {
            m_aMoudlePlay = aMoudlePlay;
        }

        /// <summary>
        /// Rebuilds one empty list per category. The index of the world list is kept in
        /// m_nWorldTaskListIdx, so inserting a type ahead of WORLD moves that index.
        /// </summary>
        private void InitTaskListByType()
        {
            // Clearing drops every task from the category lists. The add order below sets the scan
            // order of GetTasksByNpcId, TaskShowCount and the unsorted start of GetSimpleTaskList.
            m_ltTaskByType.Clear();

            var taskListByType = new CTaskListByType();
            taskListByType.eType = E_TaskType.MAIN;
            m_ltTaskByType.Add(taskListByType);  

            taskListByType = new CTaskListByType();
            taskListByType.eType = E_TaskType.DAILY;
            m_ltTaskByType.Add(taskListByType);  

            taskListByType = new CTaskListByType();
            taskListByType.eType = E_TaskType.WORLD;
            m_ltTaskByType.Add(taskListByType); 
            // Example: MAIN is added at 0 and DAILY at 1, so after WORLD is added the count is 3
            // and the index is 2.
            m_nWorldTaskListIdx = m_ltTaskByType.Count - 1;

            taskListByType = new CTaskListByType();
            taskListByType.eType = E_TaskType.CAMP;
            m_ltTaskByType.Add(taskListByType); 

            taskListByType = new CTaskListByType();
            taskListByType.eType = E_TaskType.FAMILY;
            m_ltTaskByType.Add(taskListByType);

            taskListByType = new CTaskListByType();
            taskListByType.eType = E_TaskType.SUB_JOB;
            m_ltTaskByType.Add(taskListByType); 

            taskListByType = new CTaskListByType();
            taskListByType.eType = E_TaskType.TEACH;
            m_ltTaskByType.Add(taskListByType);

            taskListByType = new CTaskListByType();
            taskListByType.eType = E_TaskType.SIDE;
            m_ltTaskByType.Add(taskListByType); 

            taskListByType = new CTaskListByType();
            taskListByType.eType = E_TaskType.ASSIST;
            m_ltTaskByType.Add(taskListByType); 

            taskListByType = new CTaskListByType();
            taskListByType.eType = E_TaskType.CANACCEPT;
            m_ltTaskByType.Add(taskListByType);

            taskListByType = new CTaskListByType();
            taskListByType.eType = E_TaskType.DELEGATION;
            m_ltTaskByType.Add(taskListByType);

            taskListByType = new CTaskListByType();
            taskListByType.eType = E_TaskType.INSTANCE;
            m_ltTaskByType.Add(taskListByType);

            taskListByType = new CTaskListByType();
            taskListByType.eType = E_TaskType.DragonTeam;
            m_ltTaskByType.Add(taskListByType);

            taskListByType = new CTaskListByType();
            taskListByType.eType = E_TaskType.UnionDungeon;
            m_ltTaskByType.Add(taskListByType);
        }

        /// <summary>
        /// Idle countdown in seconds for restarting the Hexagrams parent in Update. PerformTask and
        /// Update reset it to const_fTouchTime.
        /// </summary>
        private float m_fTouchTime = 180f;
        private const float const_fTouchTime = 180f;

        /// <summary>
        /// 初始化
        /// </summary>
        public override void Create()
        {
            base.Create();

            // Both objects are created here and released and set to null in Release. The handlers
            // registered below use the state controller, so messages must not arrive before
            // Create.
            m_aProjector = new CLogicNavProJector(m_aMoudlePlay);
            m_aTaskStaeController = new CTaskStateController(m_aMoudlePlay);

            // 协议
            ATPackage.Instance.RegistResponseCallback<SAddNewTaskMsg411>(411, HandleNewTask);
            // Each registration here has a matching UnregistResponseCallBack in Release with the
            // same id and handler. A new handler needs both, or it stays attached after Release.
            ATPackage.Instance.RegistResponseCallback<SUpdateTaskListMsg324>(324, HandleTaskListUpdate);
            ATPackage.Instance.RegistResponseCallback<SGiveUpTaskResultMsg326>(326, HandlerGiveupTask);
            ATPackage.Instance.RegistResponseCallback<STaskFinishCountMsg429>(429, HandleTaskSubmitCount);
            ATPackage.Instance.RegistResponseCallback<SClearTaskFinishCountMsg651>(651, HandleTaskFinishClear);
            ATPackage.Instance.RegistResponseCallback<STaskAwardCountMsg1063>(1063, HandleCareerTaskInfo);
            ATPackage.Instance.RegistResponseCallback<SGiveTaskFailMsg1203>(1203, HandleTaskFailMsg);

            // The category lists must exist before the first 324 message arrives. A type with no
            // list here makes GetTaskListByType return null, and such tasks are then held only in
            // the master list.
            InitTaskListByType();

            // The movie end clears m_bPlayingMovie and the remembered m_movingTask.
            MoviePlayerManager.Instance.EvtOnEnd += OnTaskMovieEnd;
            // Moving the joystick cancels the queued auto task through OnJoyStick. The null check
            // covers modules without a joystick, and Release repeats the same check before
            // unsubscribing.
            if (m_aMoudlePlay.UIJoyStick != null)
            {
                m_aMoudlePlay.UIJoyStick.EventStartJoyStick += OnJoyStick;
            }
            
        }

        #endregion

        #region others

        public CTaskListByType GetTaskListByType(E_TaskType eType)
        {
            // Linear scan that returns the first list of that type. It returns null after Release
            // has cleared the lists or for a type InitTaskListByType does not add.
            for (int i = 0; i < m_ltTaskByType.Count; i++)
            {
                if (m_ltTaskByType[i].eType == eType)
                {
                    return m_ltTaskByType[i];
                }
            }

            return null;
        }

        /// <summary>
        /// Builds a new list on each call. Tasks without template or prop data are left out as well
        /// as hidden ones, and a missing category gives an empty list rather than null.
        /// </summary>
        public List<CTaskInfo> GetUnHiddenTaskListByType(E_TaskType eType)
        {
            List<CTaskInfo> unHiddenlist = new List<CTaskInfo>();
            CTaskListByType aTaskList = GetTaskListByType(eType);
            if (aTaskList != null && aTaskList.ltTaskList != null)
            {
                int nTaskListCount = aTaskList.ltTaskList.Count;
                for (int nIdx = 0; nIdx < nTaskListCount; nIdx++)
                {
                    CTaskInfo aTaskInfo = aTaskList.ltTaskList[nIdx];
                    if (aTaskInfo.aTaskData != null && aTaskInfo.aTaskData.propData != null)
                    {
                        if (!aTaskInfo.aTaskData.propData.bHidden)
                        {
                            unHiddenlist.Add(aTaskInfo);
                        }
                    }
                }
            }

            return unHiddenlist;
        }


        /// <summary>
        /// 释放
        /// </summary>
        public override void Release()
        {
            // Release relies on Create having run once before it: it calls Close and Release on
            // the controller and projector without null checks and then sets them to null.
            m_ltTaskList.Clear();
            m_ltTaskByType.Clear();

            m_ltTaskPhone.Clear();
            m_ltTaskInfoList.Clear();
            ATPackage.Instance.UnregistResponseCallBack<SAddNewTaskMsg411>(411, HandleNewTask);
            ATPackage.Instance.UnregistResponseCallBack<SUpdateTaskListMsg324>(324, HandleTaskListUpdate);
            ATPackage.Instance.UnregistResponseCallBack<STaskFinishCountMsg429>(429, HandleTaskSubmitCount);
            ATPackage.Instance.UnregistResponseCallBack<SGiveUpTaskResultMsg326>(326,HandlerGiveupTask);
            ATPackage.Instance.UnregistResponseCallBack<STaskAwardCountMsg1063>(1063, HandleCareerTaskInfo);
            ATPackage.Instance.UnregistResponseCallBack<SGiveTaskFailMsg1203>(1203, HandleTaskFailMsg);
            ATPackage.Instance.UnregistResponseCallBack<SClearTaskFinishCountMsg651>(651, HandleTaskFinishClear);

            MoviePlayerManager.Instance.EvtOnEnd -= OnTaskMovieEnd;
            if (m_aMoudlePlay.UIJoyStick != null)
            {
                m_aMoudlePlay.UIJoyStick.EventStartJoyStick -= OnJoyStick;
            }
            if (m_uiTaskLimitSurviceLogic != null)
            {
                m_uiTaskLimitSurviceLogic.Close();
                m_uiTaskLimitSurviceLogic = null;
            }
            if (m_uiTaskGrandTotalLogic != null)
            {
                m_uiTaskGrandTotalLogic.Close();
                m_uiTaskGrandTotalLogic = null;
                // The two starting counts are reset only in this branch, that is only when a
                // totals panel had been created.
                nInitHexagramsTaskCount = -1;
                nInitCareerTaskCount = -1;
            }
            if (m_ltTotalTaskRewards != null)
            {
                m_ltTotalTaskRewards.Clear();
                m_ltTotalTaskRewards = null;
            }

            m_aTaskStaeController.Close();
            m_aTaskStaeController = null;

            // Drops any auto task queued through the popup manager, so nothing keeps running
            // against the cleared lists.
            PopupManager.aPopupManager.RemoveAutoTask();

            m_aProjector.Release();
            m_aProjector = null;

            base.Release();
        }

        public CTaskInfo GetTaskInfoById(int nTaskId)
        {
            // Linear scan of the master list in id order. Child tasks are found too. The result is
            // null when the id is not held, which ends the parent walks that call this.
            if (m_ltTaskList == null) return null;
            for (int i = 0; i < m_ltTaskList.Count; ++i)
            {
                if (m_ltTaskList[i].nTaskId == nTaskId)
                {
                    return m_ltTaskList[i];
                }
            }

            return null;
        }
        /// <summary>
        /// Two tasks count as linked when either one is the end child of the other. GetEndChildTask
        /// follows first children and virtual subtasks.
        /// </summary>
        private bool _IsContantInVirtualChildList(CTaskInfo child, CTaskInfo parentTest)
        {
            // child 是 parentTest 的 所有"终端"子任务
            CTaskInfo taskEndChild = GetEndChildTask(child);
            // Example: parent P whose first child C is a leaf with no held virtual subtasks.
            // GetEndChildTask(P) returns C, so the pair (C, P) is linked in the second test below.
            if (taskEndChild != null && taskEndChild.nTaskId == parentTest.nTaskId)
            {
                return true;
            }

            // parentTest 是 child 的 所有"终端"子任务
            CTaskInfo taskEndParent = GetEndChildTask(parentTest);
            if (taskEndParent != null && taskEndParent.nTaskId == child.nTaskId)
            {
                return true;
            }

            return false;
        }
        /// <summary>
        /// Walks up the parent chain of child and returns true when parentTest is on it or is
        /// linked through an end child. The walk stops when a parent id is not found in the master
        /// list.
        /// </summary>
        private bool _IsContantInParentList(CTaskInfo child, CTaskInfo parentTest)
        {
            if (child == null || parentTest == null)
            {
                return false;
            }

            // A task always counts as linked to itself.
            if (child.nTaskId == parentTest.nTaskId)
            {
                return true;
            }

            if (_IsContantInVirtualChildList(child, parentTest))
            {
                return true;
            }
            
            // Recurses once per level of the parent chain. A top-level task has nParentTaskId 0,
            // and the lookup for that returns null unless a task with id 0 is held, which ends the
            // walk.
            return _IsContantInParentList(GetTaskInfoById(child.nParentTaskId), parentTest);
        }
        /// <summary>
        /// 是否是同一个任务或者是父子任务
        /// </summary>
        /// <param name="a"></param>
        /// <param name="b"></param>
        /// <returns></returns>
        public bool IsSameTaskOrParent(CTaskInfo a, CTaskInfo b)
        {
            // The relation is checked both ways because the walk goes only upward. Example: a is
            // child C and b is parent P. The first call reaches P by walking up from C. If the
            // arguments were swapped, the second call would find it instead.
            if (_IsContantInParentList(a, b))
            {
                return true;
            }
            if (_IsContantInParentList(b, a))
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// For a parent task, follows the first child down to a leaf. For a leaf task, returns the
        /// first virtual subtask that is held locally, or the task itself when there is none. A
        /// parent with no children returns null.
        /// </summary>
        public CTaskInfo GetEndChildTask(CTaskInfo aTask)
        {
            if (aTask == null)
            {
                return null;
            }
            // A parent task descends through its first child only. Other children are not
            // considered, so the result depends on the order in the parent's child list.
            if (aTask.IsParentTask)
            {
                var childs = aTask.GetChildTasks();
                if (childs != null && childs.Count > 0)
                {
                    // Recursion depth equals the nesting depth of first children.
                    return GetEndChildTask(childs[0]);
                }

                return null;
            }

            if (aTask.aTaskData != null)
            {
                int[] virtualsubtasklist = aTask.aTaskData.propData.virtualSubTaskList;
                if (virtualsubtasklist != null)
                {
                    int virtualsubtasklistLength = virtualsubtasklist.Length;
                    for (int nIdx = 0; nIdx < virtualsubtasklistLength; ++nIdx)
                    {
                        // Only virtual subtasks that the master list currently holds qualify. The
                        // first such id in array order is returned, and ids not held are skipped.
                        CTaskInfo childTask = m_aMoudlePlay.LogicTask.GetTaskInfoById(virtualsubtasklist[nIdx]);
                        if (childTask != null)
                            return childTask;
                    }
                }
            }

            return aTask;
        }

        public int GetNoReceiveTaskCountByNpcId(int nNpcId)
        {
            // Counts pending phone tasks whose trigger data names this NPC. An empty list gives 0.
            int count = 0;
            if (ltTaskInfoList != null && ltTaskInfoList.Count > 0)
            {
                for (int i = 0; i < ltTaskInfoList.Count; i++)
                {
                    if (ltTaskInfoList[i].aTaskData.triggerCondData.triggerTypeData.npcId == nNpcId)
                    {
                        count++;
                    }
                }

                return count;
            }

            return 0;
        }

        public CTaskInfo GetTaskInfoByTaskId(int nTaskId)
        {
            // Searches the pending phone list, not the master list, so it finds only tasks waiting
            // there. GetTaskInfoById is the lookup for held tasks.
            if (m_ltTaskInfoList == null) return null;
            for (int i = 0; i < m_ltTaskInfoList.Count; ++i)
            {
                if (m_ltTaskInfoList[i].nTaskId == nTaskId)
                {
                    return m_ltTaskInfoList[i];
                }
            }

            return null;
        }


        /// <summary>
        /// Child tasks live only in their parent, so they are never removed from category lists.
        /// For CANACCEPT, the task is also dropped from the phone pending list, and listeners are
        /// told once that list is empty.
        /// </summary>
        private void RemoveTask(CTaskInfo aTaskInfo, E_TaskType eTaskType)
        {
            if (aTaskInfo.nParentTaskId > 0)
            {
                return;
            }
            if (eTaskType == E_TaskType.CANACCEPT)
            {
                if (m_ltTaskInfoList != null && m_ltTaskInfoList.Count > 0)
                {
                    // Every entry with this id is removed. The i-- keeps the index on the element
                    // that moved into the freed slot. Example: ids [5, 7, 7, 9] with 7 removed. At
                    // i = 1 the list becomes [5, 7, 9], i goes back to 1, the second 7 is removed,
                    // and [5, 9] remains.
                    for (int i = 0;i < m_ltTaskInfoList.Count;i++)
                    {
                        if (m_ltTaskInfoList[i].nTaskId == aTaskInfo.nTaskId)
                        {
                            m_ltTaskInfoList.Remove(m_ltTaskInfoList[i]);
                            i--;
                        }
                    }

                    // The false event fires only when this call emptied a list that was not empty
                    // before it. A call that removed nothing leaves the count above zero.
                    if (m_ltTaskInfoList.Count == 0 && EventRefreshPhoneTask != null)
                    {
                        EventRefreshPhoneTask(false);
                    }
                        
                }
            }

            // The list is chosen by the eTaskType argument, not by the task's own type, so callers
            // can aim at CANACCEPT or the type list that matches the old status.
            var aTaskList = GetTaskListByType(eTaskType);
            if (aTaskList != null)
            {
                int nTaskListCount = aTaskList.ltTaskList.Count;
                for (int nIdx = 0; nIdx < nTaskListCount; nIdx++)
                {
                    // Matching is by reference, and only the first match is removed.
                    if (aTaskList.ltTaskList[nIdx] == aTaskInfo)
                    {
                        aTaskList.ltTaskList.RemoveAt(nIdx);
                        return;
                    }
                }
            }
        }

        /// <summary>
        /// Applies one server task record to the id-sorted master list and to the per-category
        /// lists. It returns true only when a category list gained or lost an entry, so that
        /// listeners know the order may have changed. Known tasks are updated in place, and tasks
        /// that are submitted, failed or back to None are dropped from both lists. Unknown tasks in
        /// one of those end states are ignored, and any other unknown task is created.
        /// </summary>
        private bool _UpdateTask(List<CTaskInfo> ltTaskList ,TaskInfo aTaskInfoMsg, bool bFirst)
        {
            bool bNeedSort = false;

            if (aTaskInfoMsg == null || ltTaskList == null)
            {
                return bNeedSort;
            }

            // aTmpInfo starts as a probe filled from the message for the id lookup. If the task is
            // found, it is replaced by the stored instance.
            CTaskInfo aTmpInfo = new CTaskInfo();
            aTmpInfo.nTaskId = aTaskInfoMsg.id;
            aTmpInfo.eTaskType = (E_TaskType)aTaskInfoMsg.taskType;
            aTmpInfo.nQuality = aTaskInfoMsg.taskQuality;

            // 任务对象已经存在
            int nIndex = Dichotomy.Find<CTaskInfo>(ltTaskList, aTmpInfo, TaskCompareByID.Instance);
            if (nIndex >= 0)
            {
                // A null entry at the found index skips the whole branch and falls through to the
                // creation path below with the probe.
                aTmpInfo = ltTaskList[nIndex];
                if (aTmpInfo != null)
                {
                    E_TaskStatus eOldStatus = aTmpInfo.eStatus;
                    // The message status is compared with the stored status from before Update.
                    // That comparison decides both removal and moves between lists.
                    E_TaskStatus eNewStatus = (E_TaskStatus)aTaskInfoMsg.state;

                    // The parent is looked up before Update runs, so the parent link read here is
                    // the one the task held before this message.
                    CTaskInfo aParentTask = null;
                    if (aTmpInfo.nParentTaskId > 0)
                    {
                        aParentTask = new CTaskInfo();
                        aParentTask.nTaskId = aTmpInfo.nParentTaskId;
                        int nParentTaskIndex = Dichotomy.Find<CTaskInfo>(ltTaskList, aParentTask, TaskCompareByID.Instance);
                        if (nParentTaskIndex >= 0)
                        {
                            aParentTask = ltTaskList[nParentTaskIndex];
                        }
                        else
                            aParentTask = null;
                    }
                    // 任务更新
                    aTmpInfo.Update(aTaskInfoMsg);
                    
                    // 完成或失败的任务直接删除
                    if (eNewStatus == E_TaskStatus.Submited || eNewStatus == E_TaskStatus.None || eNewStatus == E_TaskStatus.Fail)
                    {
                        // bHave is cleared on the stored instance itself, so any other holder of
                        // this reference sees the task as no longer held.
                        aTmpInfo.bHave = false;

                        if (aParentTask != null)
                        {
                            // A child of a held parent is detached from the parent's child list.
                            // Category lists are not touched, since children never enter them.
                            aParentTask.RemoveChildTask(aTmpInfo);
                        }
                        else
                        {
                            // While a task was CanAccept it sat in the CANACCEPT list rather than
                            // its own type list. The removal therefore has to target the list
                            // matching the old status, or the entry would be left behind.
                            E_TaskType aOldEType = E_TaskType.CANACCEPT;
                            if (eOldStatus != E_TaskStatus.CanAccept)
                            {
                                aOldEType = aTmpInfo.eTaskType;
                            }
                            RemoveTask(aTmpInfo, aOldEType);
                        }
                        // Removal happens after RemoveTask, and nIndex is still valid because
                        // RemoveTask never touches ltTaskList.
                        ltTaskList.RemoveAt(nIndex);
                        bNeedSort = true;
                    }
                    else
                    {
                        if (aParentTask == null)
                        {
                            if (eOldStatus != eNewStatus)
                            {
                                // A task leaving CanAccept moves from the CANACCEPT list to the
                                // front of its own type list. Changes between other statuses keep
                                // the task in the same list and need no re-sort.
                                if (eOldStatus == E_TaskStatus.CanAccept)
                                {
                                    RemoveTask(aTmpInfo, E_TaskType.CANACCEPT);
                                    // The task's own type is read after Update, so a type change
                                    // in the same message sends it to the new type's list.
                                    var aTaskListByType = GetTaskListByType(aTmpInfo.eTaskType);
                                    if (aTaskListByType != null)
                                    {
                                        aTaskListByType.ltTaskList.Insert(0, aTmpInfo);
                                        bNeedSort = true;
                                    }
                                }
                            }
                            else
                            {
                                bNeedSort = false;
                            }
                        }
                    }
                    // PerformTask also runs for tasks that were just removed. This is how the
                    // end-of-task dialogues, movies, scripts and effects are fired.
                    PerformTask(aTmpInfo, bFirst);

                    // Tasks that complete through a UI receive with taskCommitInterface equal to 1
                    // open the commit dialog as soon as they become submittable.
                    if (aTmpInfo.eStatus == E_TaskStatus.CanSubmit
                        && aTmpInfo.aTaskData.successCondData.successType.eSuccessType == E_TaskSuccessType.UI_RECEIVE
                        && aTmpInfo.aTaskData.successCondData.taskCommitInterface == 1)
                    {
                        // 自动提交
                        CCommitTask(aTmpInfo.nTaskId);
                    }            

                    // The found path returns here, so everything below handles only ids that the
                    // master list did not hold.
                    return bNeedSort;
                }
            }

            // 已完成或已失败的任务 过滤掉
			E_TaskStatus eTmpTaskStatus = (E_TaskStatus)aTaskInfoMsg.state;
            // Unknown tasks that are already finished, failed or None have nothing to show, so
            // they are not created at all.
            if (eTmpTaskStatus == E_TaskStatus.Submited || eTmpTaskStatus == E_TaskStatus.None || eTmpTaskStatus == E_TaskStatus.Fail)
            {
                return false;
            }


            // 任务对象不存在 需要创建
            CTaskInfo aTaskInfo = new CTaskInfo(aTaskInfoMsg);
            // 将任务按照稳定排序顺序插入到任务列表
            Dichotomy.Insert<CTaskInfo>(ltTaskList, aTaskInfo, TaskCompareByID.Instance);
            // Child tasks never go into a category list. They are reached only through their
            // parent's child list, which is why RemoveTask returns early for them.
            if (aTaskInfo.nParentTaskId > 0)
            {
                CTaskInfo aParentTask = new CTaskInfo();
                aParentTask.nTaskId = aTaskInfo.nParentTaskId;
                // The parent is looked up after the child is inserted. If the parent is not held
                // yet, AddChildTask is skipped here and the child is reachable only through the
                // master list.
                int nParentTaskIndex = Dichotomy.Find<CTaskInfo>(ltTaskList, aParentTask, TaskCompareByID.Instance);
                if (nParentTaskIndex >= 0)
                {
                    if (ltTaskList[nParentTaskIndex] != null)
                    {
                        ltTaskList[nParentTaskIndex].AddChildTask(aTaskInfo);
                    }
                }
                // A child only changes its parent's contents, not any category list, so no re-sort
                // is reported.
                bNeedSort = false;
            }
            else
            {
                CTaskListByType aTaskList = null;

                if (aTaskInfo.eStatus == E_TaskStatus.CanAccept)
                {
                    aTaskList = GetTaskListByType(E_TaskType.CANACCEPT);
                }
                else
                {
                    aTaskList = GetTaskListByType(aTaskInfo.eTaskType);
                }

                if (aTaskList != null)
                {
                    // New top-level tasks go to the front of their list. CanAccept tasks go into
                    // CANACCEPT whatever their own type is.
                    aTaskList.ltTaskList.Insert(0, aTaskInfo);
                    bNeedSort = true;
                }
            }
            
            // bFirst is true from HandleNewTask and false from incremental 324 updates, which
            // selects trigger-time effects or end-state effects in PerformTask.
            PerformTask(aTaskInfo, bFirst);

            return bNeedSort;
        }

        private bool UpdateTask(TaskInfo aTaskInfoMsg, bool bNewTask)
        {
            // Every path that applies a single task record goes through this wrapper into the
            // master list.
            return _UpdateTask(m_ltTaskList, aTaskInfoMsg, bNewTask);
        }

        /// <summary>
        /// Tasks in this message are all treated as new, so their trigger dialogues, movies and
        /// guides fire.
        /// </summary>
        private void HandleNewTask(SAddNewTaskMsg411 msg)
        {
            bool bSortChange = false;
            for (int nIdx = 0; nIdx < msg.taskInfos.Count; ++nIdx)
            {
                // OR-ing keeps the flag true once any task asked for a re-sort. Example: results
                // false, true, false give true.
                bSortChange |= UpdateTask(msg.taskInfos[nIdx], true);
            }
            // This re-sorts the shared NPC result list left by the last GetTasksByNpcId call,
            // using TaskCompare.
            m_ltTasksTmp.Sort(TaskCompare.Instance);

            if (m_aMoudlePlay != null && m_aMoudlePlay.World != null && m_aMoudlePlay.World.WorldRule != null)
            {
                // Passes false to the world rule, since new-task messages are never full
                // refreshes.
                m_aMoudlePlay.World.WorldRule.TaskUpdate(false);
            }

            if (EventTaskUpdate != null)
            {
                EventTaskUpdate(bSortChange);
            }

            // The state controller receives the raw message after listeners have seen the updated
            // lists.
            m_aTaskStaeController.HandleSAddNewTask(msg);

            // After any list change, the first in-progress or submittable task with a positive
            // navPripority gets the projector.
            StartUpdateNavPripority();

            // Each task message ends by asking the world to refresh its remaining time, which uses
            // m_aMoudlePlay.World without the null check made above.
            m_aMoudlePlay.World.SetTimeLeft();
        }

        /// <summary>
        /// Lets other code make listeners redraw with the sort flag set, without any message being
        /// applied.
        /// </summary>
        public void NotifyTaskListUpdate()
        {
            if (EventTaskUpdate != null)
            {
                EventTaskUpdate(true);
            }
        }

        private void OnJoyStick()
        {
            // Any joystick movement cancels the queued auto task, so manual control takes over
            // from auto-run.
            PopupManager.aPopupManager.RemoveAutoTask();
        }

        /// <summary>
        /// Handles the task list message. With allRefresh set, everything is rebuilt from the
        /// message. Otherwise each entry goes through UpdateTask as an incremental change.
        /// </summary>
        void HandleTaskListUpdate(SUpdateTaskListMsg324 msg)
        {
            // The ids held before a full refresh are kept so that only tasks the client had not
            // seen before are treated as new. On the first full refresh oldList is empty, so no
            // task counts as new and trigger events do not replay.
            List<int> oldList = new List<int>();

            if (msg.allRefresh)
            {
                // Ids are captured before the clear, so the comparison below is against the
                // client's state before this message.
                for (int i = 0; i < m_ltTaskList.Count;i++)
                {
                    oldList.Add(m_ltTaskList[i].nTaskId);
                }
                m_ltTaskList.Clear();
                // Rebuilding the category lists discards every entry, so all tasks have to be
                // re-added from the message below.
                InitTaskListByType();
            }

            bool bNeedSort = false;
            if (!msg.allRefresh)
            {
                for (int nIdx = 0; nIdx < msg.tasks.Count; ++nIdx)
                {
                    // Once one update has asked for a re-sort, the result stays true. Later
                    // entries are still applied but cannot clear it.
                    if (!bNeedSort)
                    {
                        bNeedSort = UpdateTask(msg.tasks[nIdx], false);
                    }
                    else
                    {
                        UpdateTask(msg.tasks[nIdx], false);
                    }
                }
            }
            else
            {
                // Unlike _UpdateTask, this path filters no status, so every entry in the message
                // is stored and passed to PerformTask, including Submited or Fail ones.
                for (int nIdx = 0; nIdx < msg.tasks.Count; ++nIdx)
                {
                    CTaskInfo aTaskInfo = new CTaskInfo(msg.tasks[nIdx]);
                    Dichotomy.Insert<CTaskInfo>(m_ltTaskList, aTaskInfo, TaskCompareByID.Instance);

                    bool bShow = false;
                    // Only tasks that were missing from a non-empty previous list are shown as
                    // new.
                    if (oldList.Count > 0 && !oldList.Contains(aTaskInfo.nTaskId))
                    {
                        bShow = true;
                    }
                    // As in _UpdateTask, a child is attached only if its parent was inserted
                    // earlier in this loop. Children are not put into category lists.
                    if (aTaskInfo.nParentTaskId > 0)
                    {
                        CTaskInfo aParentTask = new CTaskInfo();
                        aParentTask.nTaskId = aTaskInfo.nParentTaskId;
                        int nParentTaskIndex = Dichotomy.Find<CTaskInfo>(m_ltTaskList, aParentTask, TaskCompareByID.Instance);
                        if (nParentTaskIndex >= 0)
                        {
                            if (m_ltTaskList[nParentTaskIndex] != null)
                            {
                                m_ltTaskList[nParentTaskIndex].AddChildTask(aTaskInfo);
                            }
                        }
                    }
                    else
                    {
                        CTaskListByType aTaskList = null;

                        if (aTaskInfo.eStatus == E_TaskStatus.CanAccept)
                        {
                            aTaskList = GetTaskListByType(E_TaskType.CANACCEPT);
                            
                        }
                        else if (aTaskInfo.aTaskData != null && aTaskInfo.aTaskData.propData != null)
                        {
                            aTaskList = GetTaskListByType(aTaskInfo.eTaskType);
                            
                        }

                        if (aTaskList != null)
                        {
                            // In a full refresh, tasks are appended rather than placed at the
                            // front, unlike in the incremental path.
                            aTaskList.ltTaskList.Add(aTaskInfo);
                        }
                    }

                    // With bShow false, PerformTask runs its Submited and Fail branches for any
                    // entry in those states instead of the trigger effects.
                    PerformTask(aTaskInfo,bShow);
                    // Any stored task sets the flag, so only an empty full refresh reports no
                    // re-sort.
                    bNeedSort = true;
                }
            }

            if (m_aMoudlePlay != null && m_aMoudlePlay.World != null && m_aMoudlePlay.World.WorldRule != null)
            {
                // The world rule learns whether this was a full refresh, unlike HandleNewTask,
                // which passes false.
                m_aMoudlePlay.World.WorldRule.TaskUpdate(msg.allRefresh);
            }

            if (EventTaskUpdate != null)
            {
                EventTaskUpdate(bNeedSort);
            }
            if (EventTaskTrackUpdate != null)
            {
                EventTaskTrackUpdate();
            }
            // The state controller sees the message after both events have been raised.
            m_aTaskStaeController.HandleTaskUpdate(msg);

            StartUpdateNavPripority();

            // BHasTask becomes true after the first task list message, whether full or partial.
            BHasTask = true;

            m_aMoudlePlay.World.SetTimeLeft();
        }


        private void HandlerGiveupTask(SGiveUpTaskResultMsg326 obj)
        {
            // Giving up a Hexagrams task clears its starting count and its accumulated rewards
            // through ResetTaskCount, so the next run starts the totals again.
            TaskTemplate aData = AData<TaskTemplate>.Dict[obj.taskId];
            if (aData != null && aData.propData.taskMark==(int)E_SpecialTaskType.Hexagrams)
            {
                ResetTaskCount(E_SpecialTaskType.Hexagrams);
            }
            if (EventGiveupTaskResult != null)
            {
                EventGiveupTaskResult.Invoke();
            }
        }

        public delegate void DelegateGiveupTaskResult();
        /// <summary>
        /// Raised after every give-up result, whatever the task type.
        /// </summary>
        public DelegateGiveupTaskResult EventGiveupTaskResult = null;
            
        /// <summary>
        /// Created on the first reward message and reused for later ones.
        /// </summary>
        private UiCareerTaskLogic m_uiCareerTaskLogic = null;

        /// <summary>
        /// Type of the most recent reward message. PerformTask reads it to decide whether a
        /// Hexagrams totals panel may open.
        /// </summary>
        private E_SpecialTaskType m_eSpecialTaskType;
        public E_SpecialTaskType eSpecialTaskType { get { return m_eSpecialTaskType; } }
        /// <summary>
        /// Accumulated Hexagrams rewards. It is null until the first reward message and again after
        /// ResetTaskCount or Release.
        /// </summary>
        private List<CTaskRewardsInfo> m_ltTotalTaskRewards = null;

        /// <summary>
        /// Reward message for special tasks. Hexagrams rewards add up per item id across messages
        /// until ResetTaskCount clears them. Career rewards update or open the total panel.
        /// </summary>
        private void HandleCareerTaskInfo(STaskAwardCountMsg1063 obj)
        {
            if (m_uiCareerTaskLogic == null)
            {
                m_uiCareerTaskLogic = new UiCareerTaskLogic(m_aMoudlePlay);
            }

            // The type is stored before any panel work, so PerformTask sees it even when the
            // message carries no rewards.
            m_eSpecialTaskType = (E_SpecialTaskType)obj.taskType;
            if (m_ltTotalTaskRewards == null)
                m_ltTotalTaskRewards = new List<CTaskRewardsInfo>();

            List<CTaskRewardsInfo> rewardsInfo = null;
            if (obj.awardInfo != null)
            {
                rewardsInfo = new List<CTaskRewardsInfo>();
                CTaskRewardsInfo aNewInfo = null;
                CTaskRewardsInfo aRewardsInfo = null;
                for (int i = 0; i < obj.awardInfo.pair.Count; i++)
                {
                    // This per-message list goes to the reward popup. The totals below get
                    // separate objects, so the two lists do not share entries.
                    aNewInfo = new CTaskRewardsInfo(obj.awardInfo.pair[i]);
                    if (aNewInfo != null)
                    {
                        rewardsInfo.Add(aNewInfo);
                    }
                    if (obj.taskType == (int)E_SpecialTaskType.Hexagrams)
                    {
                        // Example: a pair with item 100 is stored as a new total. A later pair
                        // with item 100 and propVal 2 adds 2 to that entry's nItemCount instead of
                        // adding a second entry.
                        aRewardsInfo = IsExistRewardsItem(obj.awardInfo.pair[i].propId);
                        if (aRewardsInfo == null)
                        {
                            m_ltTotalTaskRewards.Add(new CTaskRewardsInfo(obj.awardInfo.pair[i]));
                        }
                        else
                        {
                            aRewardsInfo.nItemCount += obj.awardInfo.pair[i].propVal;
                        }
                    }
                    
                }
            }
            // The reward popup opens only when this message had at least one pair.
            if (rewardsInfo != null && rewardsInfo.Count > 0)
            {
                m_uiCareerTaskLogic.SetTaskInfo(obj.taskId,obj.TaskFinishCount);
                m_uiCareerTaskLogic.Open(m_eSpecialTaskType, rewardsInfo);
            }

            if (obj.taskType == (int)E_SpecialTaskType.CareerTask)
            {
                if (m_uiTaskGrandTotalLogic == null)
                {
                    m_uiTaskGrandTotalLogic = new UiTaskGrandTotalLogic(m_aMoudlePlay);
                }
                TaskTemplate model = AData<TaskTemplate>.Dict[obj.taskId];
                if (model != null)
                {
                    // The panel opens fresh when hidden or showing another special type. Otherwise
                    // the showing career panel is updated in place.
                    if (!m_uiTaskGrandTotalLogic.IsShowing || (m_uiTaskGrandTotalLogic.IsShowing && !m_uiTaskGrandTotalLogic.IsSameSpecialTaskType(E_SpecialTaskType.CareerTask)))
                    {
                        // nInitCareerTaskCount can still be -1 here if PerformTask has not seen a
                        // career parent since the last reset.
                        m_uiTaskGrandTotalLogic.Open(model, nInitCareerTaskCount, rewardsInfo, obj.TaskFinishCount);
                    }
                    else
                    {
                        m_uiTaskGrandTotalLogic.UpdateTaskGrandTotal(E_SpecialTaskType.CareerTask, obj.TaskFinishCount, rewardsInfo);
                    }
                }
                
            }
            if (m_eSpecialTaskType == E_SpecialTaskType.Hexagrams)
            {
                // At exactly 20 Hexagrams completions, friend requests are sent to the current
                // team.
                if (obj.TaskFinishCount == 20)
                {
                    var teamInfo = m_aMoudlePlay.TeamLogic.MyTeamInfo;
                    if (teamInfo != null)
                    {
                        m_aMoudlePlay.SocialLogic.SendAddFriend(teamInfo.ltMemberList);
                    }
                }
            }
        }

        private void HandleTaskFailMsg(SGiveTaskFailMsg1203 obj)
        {
            // Only Hexagrams tasks react. Other failures reported by this message change nothing
            // here.
            TaskTemplate model = AData<TaskTemplate>.Dict[obj.taskId];
            if (model != null && model.propData.taskMark == (int)E_SpecialTaskType.Hexagrams)
            {
                // This uses m_uiTaskGrandTotalLogic without creating it, so it relies on
                // PerformTask or the reward handler having created it first.
                if (!m_uiTaskGrandTotalLogic.IsShowing)
                {
                    // The panel gets the Hexagrams starting step and the running totals, together
                    // with the progress from the failure message.
                    m_uiTaskGrandTotalLogic.Open(model, nInitHexagramsTaskCount, m_ltTotalTaskRewards, obj.progress);
                }
                else
                {
                    // A panel showing another special type is left as it is.
                    if (m_uiTaskGrandTotalLogic.IsSameSpecialTaskType(E_SpecialTaskType.Hexagrams))
                    {
                        m_uiTaskGrandTotalLogic.UpdateTaskGrandTotal(E_SpecialTaskType.Hexagrams, obj.progress, m_ltTotalTaskRewards);
                    }
                }
            }
        }

        /// <summary>
        /// CareerTask resets only its starting count. Hexagrams also drops its accumulated rewards.
        /// Any other type changes nothing.
        /// </summary>
        public void ResetTaskCount(E_SpecialTaskType eTask)
        {
            switch (eTask)
            {
                case E_SpecialTaskType.CareerTask:
                    nInitCareerTaskCount = -1;
                    break;
                case E_SpecialTaskType.Hexagrams:
                    nInitHexagramsTaskCount = -1;
                    if (m_ltTotalTaskRewards != null)
                    {
                        m_ltTotalTaskRewards.Clear();
                        m_ltTotalTaskRewards = null;
                    }
                    break;
            } 
        }



        /// <summary>
        /// Returns the first totals entry for this item id, or null when there is none or the
        /// totals list is null.
        /// </summary>
        private CTaskRewardsInfo IsExistRewardsItem(int nItemId)
        {
            if (m_ltTotalTaskRewards != null)
            {
                for (int i = 0; i < m_ltTotalTaskRewards.Count; i++)
                {
                    if (m_ltTotalTaskRewards[i].nItemId == nItemId)
                        return m_ltTotalTaskRewards[i];
                }
            }
            return null;
        }

        private void StartUpdateNavPripority()
        {
            // Scans the master list in id order, so the lowest-id task that is in progress or
            // submittable and has a positive navPripority gets the projector. If none qualifies,
            // the projector is left as it was.
            if (m_ltTaskList != null)
            {
                TaskTemplate aData = null;
                for (int i = 0; i < m_ltTaskList.Count;i++)
                {
                    if (m_ltTaskList[i] != null)
                    {
                        var eStatus = m_ltTaskList[i].eStatus;
                        aData = m_ltTaskList[i].aTaskData;

                        if (eStatus == E_TaskStatus.Handing || eStatus == E_TaskStatus.CanSubmit)
                        {
                            if (aData != null && aData.successCondData != null && aData.successCondData.navPripority > 0)
                            {
                                if (m_aProjector != null)
                                {
                                    m_aProjector.SetProJector(true, m_ltTaskList[i]);
                                }
                                break;
                            }
                        }
                    }
                }
            }
        }

        private void HandleTaskSubmitCount(STaskFinishCountMsg429 msg)
        {
            // Counts are written with broadcasting off, so listeners hear of the batch once, just
            // below.
            for (int i = 0; i < msg.TaskFinishCount.Count; i++)
            {
                UpdateTaskFinishTrack(msg.TaskFinishCount[i].taskIds, msg.TaskFinishCount[i].counts, false);
            }

            if (EventTaskTrackUpdate != null)
            {
                EventTaskTrackUpdate();
            }
        }

        private void HandleTaskFinishClear(SClearTaskFinishCountMsg651 msg)
        {
            // Only the entry is removed. No event is raised, so listeners keep showing the old
            // count until another update.
            if (m_dictTrackTaskCount.ContainsKey(msg.taskId))
            {
                m_dictTrackTaskCount.Remove(msg.taskId);
            }
        }

        /// <summary>
        /// Shared buffer that GetTasksByNpcId returns. HandleNewTask re-sorts it in place.
        /// </summary>
        private List<CTaskInfo> m_ltTasksTmp = new List<CTaskInfo>();

        /// <summary>
        /// Fills and returns the shared m_ltTasksTmp and returns null when nothing matches. Callers
        /// must not hold the list, because the next call clears it.
        /// </summary>
        public List<CTaskInfo> GetTasksByNpcId(int nNpcId, bool bResort = false)
        {

            m_ltTasksTmp.Clear();

            int nTaskListCount = m_ltTaskByType.Count;
            // Every category is scanned, CANACCEPT included. Each top-level task contributes
            // whatever GetNpcTask returns for this NPC.
            for (int nIdx = 0; nIdx < nTaskListCount; nIdx++)
            {
                CTaskListByType aTaskList = m_ltTaskByType[nIdx];
                if (aTaskList != null)
                {
                    int nCount = aTaskList.ltTaskList.Count;
                    for (int nTask = 0; nTask < nCount; ++nTask)
                    {
                        List<CTaskInfo> ltTask = aTaskList.ltTaskList[nTask].GetNpcTask(nNpcId);
                        if (ltTask != null)
                        {
                            m_ltTasksTmp.AddRange(ltTask);
                        }
                    }
                }
            }

            if (bResort) 
                m_ltTasksTmp.Sort(TaskCompare.Instance);

            // An empty result gives null rather than the empty buffer.
            if (m_ltTasksTmp.Count > 0)
            {
                return m_ltTasksTmp;
            }
            return null;
        }

        // 1：可以提交 2：可以接取 3：进行中
        public int GetTaskIconType(int nNpcId, List<int> taskID = null)
        {
            List<CTaskInfo> tasktmp = null;
            // Without ids, the NPC's tasks from the category lists are used. With ids, tasks are
            // matched by template id from the master list.
            if(taskID == null)
                tasktmp = GetTasksByNpcId(nNpcId);
            else
                tasktmp = GetTasksByNpcId(taskID);
            int iconType = 0;
            if(tasktmp!=null)
            {
                // The first CanSubmit or CanAccept task ends the scan, while an in-progress task
                // sets 3 and the scan continues. Example: [Handing, CanAccept] gives 2,
                // [CanAccept, CanSubmit] gives 2, and [Handing with DirectSubmit] gives 1. No
                // match gives 0.
                for(int i =0;i<tasktmp.Count;i++)
                {
                    if(tasktmp[i]!=null)
                    {
                        if(tasktmp[i].eStatus == E_TaskStatus.CanSubmit)
                        {
                            iconType = 1;
                            break;
                        }
                        else if(tasktmp[i].eStatus == E_TaskStatus.CanAccept)
                        {
                            iconType = 2;
                            break;
                        }
                        else if(tasktmp[i].eStatus == E_TaskStatus.Handing)
                        {
                            if(tasktmp[i].aTaskData.successCondData.eTarget == E_TaskTarget.DirectSubmit)//如果任务是可直接提交的，不再显示进行中
                            {
                                iconType = 1;
                                break;
                            }
                            iconType = 3;
                        }
                        
                    }
                }
            }
            return iconType;
        }

        /// <summary>
        /// Ids are template ids compared with aTaskData.id, not task ids. For each id the first
        /// master-list match in id order is taken, unknown ids are skipped, and the result is empty
        /// rather than null.
        /// </summary>
        public List<CTaskInfo> GetTasksByNpcId(List<int> taskID)
        {
            List<CTaskInfo> listTask = new List<CTaskInfo>();
            for(int i =0;i<taskID.Count;i++)
            {
                for (int j =0;j < m_ltTaskList.Count;j++ )
                {
                    if (m_ltTaskList[j].aTaskData != null && taskID[i] == m_ltTaskList[j].aTaskData.id)
                    {
                        listTask.Add(m_ltTaskList[j]);
                        break;
                    }
                }
            }

            return listTask;
        }

        public bool HaveTask()
        {
            if (m_ltTaskList == null) return false;

            // True when any task is held, child tasks and CanAccept tasks included.
            return m_ltTaskList.Count > 0;
        }

        private List<CTaskInfo> m_ltTasksSimpleTmp = new List<CTaskInfo>();

        /// <summary>
        /// 获得简易任务列表，任务栏显示的任务
        /// </summary>
        /// <returns></returns>
        public List<CTaskInfo> GetSimpleTaskList()
        {
            // ToList below swaps this field for a new list that is then returned, so the next call
            // clears the list the previous caller received.
            m_ltTasksSimpleTmp.Clear();

            CWorldPlay aWorld = m_aMoudlePlay.World;
            if (aWorld != null && aWorld.DatWorldTemplate != null)
            {
                // The world type picks the source: instance worlds show the INSTANCE list, copy
                // instances show only the rule's current task, and every other world shows the
                // visible category tasks.
                E_WorldType eType = (E_WorldType)aWorld.DatWorldTemplate.world_type;
                if (eType == E_WorldType.E_World_MirrorInstance || eType == E_WorldType.E_World_Sample_Instance)
                {
                    var list = GetTaskListByType(E_TaskType.INSTANCE);
                    m_ltTasksSimpleTmp.AddRange(list.ltTaskList);
                }
                else if (eType == E_WorldType.E_World_Instance)
                {
                    // When the world rule is not a CopyWorldRule, this falls back to the INSTANCE
                    // list as in the other instance types.
                    var worldRule = m_aMoudlePlay.World.WorldRule as CopyWorldRule;
                    if (worldRule != null)
                    {
                        if (worldRule.CurTask != null)
                        {
                            m_ltTasksSimpleTmp.Add(worldRule.CurTask);
                        }
                    }
                    else
                    {
                        var list = GetTaskListByType(E_TaskType.INSTANCE);
                        m_ltTasksSimpleTmp.AddRange(list.ltTaskList);
                    }
                }
                else
                {
                    for (int i = 0; i < m_ltTaskByType.Count; i++)
                    {
                        CTaskListByType aTaskList = m_ltTaskByType[i];
                        // CANACCEPT is skipped, so tasks not yet accepted never reach the task bar
                        // from here. Hidden tasks and tasks without template data are left out
                        // too.
                        if (aTaskList != null && aTaskList.eType != E_TaskType.CANACCEPT)
                        {
                            for (int nIdx = 0; nIdx < aTaskList.ltTaskList.Count; nIdx++)
                            {
                                if (aTaskList.ltTaskList[nIdx] != null)
                                {
                                    if (aTaskList.ltTaskList[nIdx].aTaskData != null && !aTaskList.ltTaskList[nIdx].aTaskData.propData.bHidden)
                                    {
                                        m_ltTasksSimpleTmp.Add(aTaskList.ltTaskList[nIdx]);
                                    }
                                }
                            }
                        }
                    }
                }
            }

            // Each OrderBy is stable, so the last sort has the highest priority. World tasks come
            // first, then side tasks, then the listed ids, then the rest by type.
            m_ltTasksSimpleTmp = m_ltTasksSimpleTmp.OrderBy(p => p.eTaskType).ToList();
            m_ltTasksSimpleTmp = m_ltTasksSimpleTmp.OrderByDescending(p => p.nTaskId == 5002 || p.nTaskId == 2100 || p.nTaskId == 3001 || p.nTaskId == 4001 || p.nTaskId == 5002 || p.nTaskId == 5001).ToList();

            m_ltTasksSimpleTmp = m_ltTasksSimpleTmp.OrderByDescending(p => p.eTaskType == E_TaskType.SIDE).ToList();
            // Example: [DAILY a, WORLD b, SIDE c, MAIN d with id 2100] ends as b, c, d, a. The
            // world sort runs last and wins, then the side sort, then the listed ids, then the
            // type order.
            m_ltTasksSimpleTmp = m_ltTasksSimpleTmp.OrderByDescending(p => p.eTaskType == E_TaskType.WORLD).ToList();

            return m_ltTasksSimpleTmp;
        }

        public void AcceptTask(int nTaskId)
        {
            // The server replies through the task list handlers, and the local lists change only
            // when those messages arrive.
            CAcceptTaskMsg322 aTaskMsg = new CAcceptTaskMsg322();
            aTaskMsg.taskId = nTaskId;
            ATPackage.Instance.SendToServer(aTaskMsg, m_aMoudlePlay.Master.NetGame);

        }

        /// <summary>
        /// The defaults send item 0 and answer -1 for tasks that need no item or answer.
        /// </summary>
        public void SubmitTask(int nTaskId, int nSubmitItemId = 0, int nAnswer = -1)
        {
            CCommitTaskMsg327 aTaskMsg = new CCommitTaskMsg327();
            aTaskMsg.taskId = nTaskId;
            aTaskMsg.itemId = nSubmitItemId;
            aTaskMsg.answer = nAnswer;

            ATPackage.Instance.SendToServer(aTaskMsg, m_aMoudlePlay.Master.NetGame);
            
        }

        public void GiveUpTask(int nTaskId)
        {
            CGiveUpTaskMsg325 taskMsg = new CGiveUpTaskMsg325();
            taskMsg.taskId = nTaskId;

            // The result comes back as a 326 message, which HandlerGiveupTask handles.
            ATPackage.Instance.SendToServer(taskMsg, m_aMoudlePlay.Master.NetGame);
        }

        #endregion



        private bool m_bPlayingMovie = false;
        /// <summary>
        /// Set by PlayMovie and cleared on movie end. Movies that PerformTask queues directly do
        /// not set it.
        /// </summary>
        public bool PlayingMovie
        {
            get { return m_bPlayingMovie; }
        }

        private void PlayMovie(string strSourcePath)
        {
            // The player's movement and skills are stopped before the movie popup is queued.
            StopBehavior();

            PopupMovie aNewTask = new PopupMovie();

            aNewTask.MoviePath = strSourcePath;
            aNewTask.m_ePopupType = E_Popup.Movie;
            PopupManager.aPopupManager.AddTask(aNewTask);

            m_bPlayingMovie = true;
        }

        private void OnTaskMovieEnd()
        {
            m_bPlayingMovie = false;
            // Clearing m_movingTask here pairs with PerformTask setting it when it queues a movie.
            if (m_movingTask != null)
            {
                m_movingTask = null;
            }
        }


        #region task pursue

        /// <summary>
        /// 副本限时生存任务倒计时
        /// </summary>
        private UiTaskLimitSurviveLogic m_uiTaskLimitSurviceLogic = null;

        public UiTaskLimitSurviveLogic UiTaskLimitSurviveLogic
        {
            // Created by PerformTask for a timed wait task and set back to null when that task
            // ends or on Release, so it can be null.
            get { return m_uiTaskLimitSurviceLogic; }
        }

        private UiTaskGrandTotalLogic m_uiTaskGrandTotalLogic = null;
        public UiTaskGrandTotalLogic UiTaskGrandTotalLogic
        {
            // Created lazily by PerformTask or the reward handler. The fail handler uses it
            // without creating it.
            get { return m_uiTaskGrandTotalLogic; }
        }

        /// <summary>
        /// In-progress Hexagrams parent, watched by Update for idle restarts. It is cleared when
        /// that parent fails, ends or returns to CanAccept.
        /// </summary>
        private CTaskInfo m_aShiliuguaParent = null;
        /// <summary>
        /// In-progress CareerTask parent, set and cleared the same way as the Hexagrams parent.
        /// </summary>
        private CTaskInfo m_aZhiyeweituoParent = null;

        /// <summary>
        /// Runs every client-side effect for one task state. This covers follow NPCs, hard-wired
        /// task ids, completion counting, chapter popups, audio, dialogues, movies, guides,
        /// auto-run, phone notices, timed-task panels and the running totals for special tasks.
        /// bIsNew selects the trigger-time effects. When it is false, the Submited and Fail
        /// branches fire instead.
        /// </summary>
        private void PerformTask(CTaskInfo aTaskInfo, bool bIsNew)
        {
            if (aTaskInfo == null)
                return;

            // The follow NPC group is created the first time it is seen. It is removed only when
            // the group already exists and the task has ended or returned to CanAccept.
            if (aTaskInfo.aTaskData != null && aTaskInfo.aTaskData.triggerEventData != null && aTaskInfo.aTaskData.triggerEventData.HaveFollowNpc)
            {
                if (!m_aMoudlePlay.World.HaveTaskCreateNpcGroup(aTaskInfo.nTaskId))
                {
                    m_aMoudlePlay.World.AddClientNpcGroup(aTaskInfo.nTaskId);
                }
                else if (aTaskInfo.eStatus == E_TaskStatus.Fail || aTaskInfo.eStatus == E_TaskStatus.CanAccept || aTaskInfo.eStatus == E_TaskStatus.Submited)
                {
                    m_aMoudlePlay.World.RemoveNpcGroup();
                }
            }

            // These id checks run before the template-data check below, so they apply even to
            // tasks without template data.
            if (aTaskInfo.nTaskId == 32002)
            {
                if (bIsNew)
                {
                    m_aMoudlePlay.UIMainSkill.EventSkillEffect(91100392);
                }
            }

            if (aTaskInfo.nTaskId == 30129)
            {
                if (bIsNew)
                {
                    m_aMoudlePlay.UIMainSkill.EventPuGongEffect(91100392);
                }
            }
            // Each listed id passes itself to addTaskGod on every PerformTask call for that task,
            // whatever its status or bIsNew, so repeated updates call it again.
            if (aTaskInfo.nTaskId == 7000341)
            {
                AGodData.aAGodData.addTaskGod(7000341);
            }
            else if (aTaskInfo.nTaskId == 7000342)
            {
                AGodData.aAGodData.addTaskGod(7000342);
            }
            else if (aTaskInfo.nTaskId == 7000100)
            {
                AGodData.aAGodData.addTaskGod(7000100);
            }
            else if (aTaskInfo.nTaskId == 7000102)
            {
                AGodData.aAGodData.addTaskGod(7000102);
            }
            else if (aTaskInfo.nTaskId == 7000104)
            {
                AGodData.aAGodData.addTaskGod(7000104);
            }
            else if (aTaskInfo.nTaskId == 7000105)
            {
                AGodData.aAGodData.addTaskGod(7000105);
            }
            else if (aTaskInfo.nTaskId == 7000106)
            {
                AGodData.aAGodData.addTaskGod(7000106);
            }
            else if (aTaskInfo.nTaskId == 7000107)
            {
                AGodData.aAGodData.addTaskGod(7000107);
            }
            else if (aTaskInfo.nTaskId == 7000110)
            {
                AGodData.aAGodData.addTaskGod(7000110);
            }
            else if (aTaskInfo.nTaskId == 7000111)
            {
                AGodData.aAGodData.addTaskGod(7000111);
            }
            else if (aTaskInfo.nTaskId == 7000112)
            {
                AGodData.aAGodData.addTaskGod(7000112);
            }
            else if (aTaskInfo.nTaskId == 7000113)
            {
                AGodData.aAGodData.addTaskGod(7000113);
            }
            else if (aTaskInfo.nTaskId == 7000114)
            {
                AGodData.aAGodData.addTaskGod(7000114);
            }
            else if (aTaskInfo.nTaskId == 7000285)
            {
                AGodData.aAGodData.addTaskGod(7000285);
            }
            else if (aTaskInfo.nTaskId == 7000315)
            {
                AGodData.aAGodData.addTaskGod(7000315);
            }
            else if (aTaskInfo.nTaskId == 7000340)
            {
                AGodData.aAGodData.addTaskGod(7000340);
            }
            else if (aTaskInfo.nTaskId == 7000287)
            {
                AGodData.aAGodData.addTaskGod(7000287);
            }
            else if (aTaskInfo.nTaskId == 7000288)
            {
                AGodData.aAGodData.addTaskGod(7000288);
            }
            else if (aTaskInfo.nTaskId == 7000289)
            {
                AGodData.aAGodData.addTaskGod(7000289);
            }
            else if (aTaskInfo.nTaskId == 7000009)
            {
                AGodData.aAGodData.addTaskGod(7000009);
            }
            // The stored script for this task runs only once the task is Submited.
            if (aTaskInfo.nTaskId == 7000289)
            {
                //剧情最后一步脚本任务
                if (aTaskInfo.eStatus == E_TaskStatus.Submited)
                {
                    this.m_aMoudlePlay.LogicScript.TaskRunScript(AGodData.aAGodData.GodData7000289.ToArray());
                }
            }


			// Everything after this point reads aTaskData, so tasks without template data stop
			// here, once the NPC and id-specific handling above has run.
			if(aTaskInfo.aTaskData == null) {
				BLog.E("TaskInfo的TaskData为空任务ID为" + aTaskInfo.nTaskId);
				return;
			}

            // The completion count grows once each time a synced task is processed as Submited.
            if (aTaskInfo.eStatus == E_TaskStatus.Submited)
            {
                // Passing -1 adds one to the local completion count rather than setting it, and
                // the change is broadcast.
                if (aTaskInfo.aTaskData.propData != null && aTaskInfo.aTaskData.propData.bSyncFinishToClient)
                {
                    UpdateTaskFinishTrack(aTaskInfo.nTaskId, -1, true);
                }
            }

            //完成章节任务
            if (aTaskInfo.eStatus == E_TaskStatus.Submited &&
                   aTaskInfo.eTaskType == E_TaskType.SIDE &&
                   aTaskInfo.aTaskData.successEventData != null &&
                   aTaskInfo.aTaskData.successEventData.chapterInfo != null &&
                   aTaskInfo.aTaskData.successEventData.chapterInfo.eChapterStage == E_ChapterStage.END)
            {
                PopupChapter aNewTask = new PopupChapter();
                aNewTask.aTaskChapterInfo = aTaskInfo.aTaskData.successEventData.chapterInfo;
                aNewTask.m_ePopupType = E_Popup.Dialogue;
                PopupManager.aPopupManager.AddTask(aNewTask);
            }
            //领取章节任务
            if (bIsNew && aTaskInfo.eTaskType == E_TaskType.SIDE && aTaskInfo.aTaskData.propData != null && aTaskInfo.aTaskData.propData.chapterInfo != null
                && aTaskInfo.aTaskData.propData.chapterInfo.eChapterStage == E_ChapterStage.START)
            {
                PopupChapter aNewTask = new PopupChapter();
                aNewTask.aTaskChapterInfo = aTaskInfo.aTaskData.propData.chapterInfo;
                aNewTask.m_ePopupType = E_Popup.Dialogue;
                PopupManager.aPopupManager.AddTask(aNewTask);
            }


            // Trigger audio needs a new task and a non-zero audio id. Success audio below depends
            // only on the Submited status.
            if (bIsNew && aTaskInfo.aTaskData.triggerEventData != null && aTaskInfo.aTaskData.triggerEventData.audioId != 0)
            {
                CGameMaster.Instance.MoudlePlay.Master.AudioPlay.Play(aTaskInfo.aTaskData.triggerEventData.audioId, CLogicAudioPlay.AudioType.Effect, null);
            }
            if (aTaskInfo.eStatus == E_TaskStatus.Submited && aTaskInfo.aTaskData.successEventData.audioId != 0)
            {
                CGameMaster.Instance.MoudlePlay.Master.AudioPlay.Play(aTaskInfo.aTaskData.successEventData.audioId, CLogicAudioPlay.AudioType.Effect, null);
            }

            //任务对话处理
            UiNpcTalkLogic.E_TalkType eType = UiNpcTalkLogic.E_TalkType.None;
            // When bIsNew is true but there is no trigger event data, the else branch is skipped
            // too, so no success or fail dialogue is picked up.
            if (bIsNew && aTaskInfo.aTaskData.triggerEventData != null)
            {
                if (aTaskInfo.aTaskData.triggerEventData.storyContentList != null && aTaskInfo.aTaskData.triggerEventData.storyContentList.Length > 0)
                {
                    eType = UiNpcTalkLogic.E_TalkType.EventTrigger;
                }
            }
            else
            {
                if (aTaskInfo.eStatus == E_TaskStatus.Submited)
                {
                    if (aTaskInfo.aTaskData.successEventData != null && aTaskInfo.aTaskData.successEventData.talkContentList != null 
                        && aTaskInfo.aTaskData.successEventData.talkContentList.Length > 0)
                    {
                        eType = UiNpcTalkLogic.E_TalkType.EventSuccess;
                    }
                }
                else if (aTaskInfo.eStatus == E_TaskStatus.Fail)
                {
                    if (aTaskInfo.aTaskData.failEventData != null && aTaskInfo.aTaskData.failEventData.talkContentList != null
                        && aTaskInfo.aTaskData.failEventData.talkContentList.Length > 0)
                    {
                        eType = UiNpcTalkLogic.E_TalkType.EventFail;
                    }
                }
            }
            // Trigger dialogues are queued only for new tasks. Success and fail dialogues use the
            // small panel when useSmallPanel is greater than zero, and otherwise go through a
            // popup.
            if (eType != UiNpcTalkLogic.E_TalkType.None)
            {
                // The EventTrigger check repeats the bIsNew and trigger-data tests that chose this
                // type above.
                if(eType == UiNpcTalkLogic.E_TalkType.EventTrigger)
                {
                    if (bIsNew && aTaskInfo.aTaskData.triggerEventData != null)
                    {
                        if (aTaskInfo.aTaskData.triggerEventData.useSmallPanel > 0)
                        {
                            m_aMoudlePlay.NpcTalkSmallUi.Open(aTaskInfo.nTaskId, eType);
                        }
                        else
                        {
                            PopupDialogue aNewTask = new PopupDialogue();
                            aNewTask.nTaskId = aTaskInfo.nTaskId;
                            aNewTask.aTalkType = eType;
                            aNewTask.m_ePopupType = E_Popup.Dialogue;
                            PopupManager.aPopupManager.AddTask(aNewTask);
                        }
                    }
                }
                else if (aTaskInfo.eStatus == E_TaskStatus.Submited)
                {
                    if (aTaskInfo.aTaskData.successEventData.useSmallPanel > 0)
                    {                       
                        m_aMoudlePlay.NpcTalkSmallUi.Open(aTaskInfo.nTaskId, eType);
                    }
                    else
                    {
                        PopupDialogue aNewTask = new PopupDialogue();
                        aNewTask.nTaskId = aTaskInfo.nTaskId;
                        aNewTask.aTalkType = eType;
                        aNewTask.m_ePopupType = E_Popup.Dialogue;
                        PopupManager.aPopupManager.AddTask(aNewTask);
                    }

                }
                else if (aTaskInfo.eStatus == E_TaskStatus.Fail)
                {
                    // The Fail branch reads useSmallPanel from failEventData.
                    if (aTaskInfo.aTaskData.failEventData.useSmallPanel > 0)
                    {                      
                        m_aMoudlePlay.NpcTalkSmallUi.Open(aTaskInfo.nTaskId, eType);
                    }
                    else
                    {                    
                        PopupDialogue aNewTask = new PopupDialogue();
                        aNewTask.nTaskId = aTaskInfo.nTaskId;
                        aNewTask.aTalkType = eType;
                        aNewTask.m_ePopupType = E_Popup.Dialogue;
                        PopupManager.aPopupManager.AddTask(aNewTask);
                    }
                }
            }

            //播放动画处理
            if (bIsNew && aTaskInfo.aTaskData.triggerEventData != null)
            {
                var taskData = aTaskInfo.aTaskData;
                if (taskData.triggerEventData != null && taskData.triggerEventData.bPlay)
                {
                    // The task is remembered while its movie plays and cleared in OnTaskMovieEnd.
                    m_movingTask = aTaskInfo;

                    PopupMovie aNewTask = new PopupMovie();

                    aNewTask.MoviePath = taskData.triggerEventData.strScriptName;

                    aNewTask.m_ePopupType = E_Popup.Movie;
                    PopupManager.aPopupManager.AddTask(aNewTask);
                }
            }
            else
            {
                if (aTaskInfo.eStatus == E_TaskStatus.Submited)
                {
                    if (aTaskInfo.aTaskData.successEventData != null && aTaskInfo.aTaskData.successEventData.bPlay)
                    {
                        m_movingTask = aTaskInfo;

                        PopupMovie aNewTask = new PopupMovie();

                        aNewTask.MoviePath = aTaskInfo.aTaskData.successEventData.strScriptName;

                        aNewTask.m_ePopupType = E_Popup.Movie;
                        PopupManager.aPopupManager.AddTask(aNewTask);
                    }
                }
                else if (aTaskInfo.eStatus == E_TaskStatus.Fail)
                {
                    if (aTaskInfo.aTaskData.failEventData != null && aTaskInfo.aTaskData.failEventData.bPlay)
                    {
                        m_movingTask = aTaskInfo;

                        PopupMovie aNewTask = new PopupMovie();

                        aNewTask.MoviePath = aTaskInfo.aTaskData.failEventData.strScriptName;

                        aNewTask.m_ePopupType = E_Popup.Movie;
                        PopupManager.aPopupManager.AddTask(aNewTask);
                    }
                }
            }

            if (aTaskInfo.eStatus == E_TaskStatus.Handing)
            {
                // While a task is in progress, its trigger animation is preloaded.
                // preLoadAnimation must hold an integer SourceData id, since int.Parse throws on
                // any other text.
                if (aTaskInfo.aTaskData.triggerEventData != null && string.IsNullOrEmpty(aTaskInfo.aTaskData.triggerEventData.preLoadAnimation) == false)
                {
                    int nPreLoadID = int.Parse(aTaskInfo.aTaskData.triggerEventData.preLoadAnimation); 
                    SourceData aData;
                    if (AData<SourceData>.Dict.TryGetValue(nPreLoadID,out aData))
                    {
                        MoviePlayerManager.Instance.Preload(aData.SourcePath);
                    }
                }
            }

            // The three branches are tried in order and only one runs: the success guide of a
            // submitted task, then the trigger guide, then auto-run for a new auto task.
            if (aTaskInfo != null)
            {
                //接取,完成任务 显示引导
                if (aTaskInfo.eStatus == E_TaskStatus.Submited && !string.IsNullOrEmpty(aTaskInfo.aTaskData.successEventData.guideUIEnum))
                {
                    // CONSTRAINT guides always show. SEMICONSTRAINT guides show only for a newly
                    // received task, and WEAKCONSTRAINT guides are never pushed from here.
                    bool bPath = false;
                    switch (aTaskInfo.aTaskData.successEventData.EguideType)
                    {
                        case E_GuideType.CONSTRAINT:
                            bPath = true;
                            break;
                        case E_GuideType.SEMICONSTRAINT:
                            bPath = bIsNew;
                            break;
                        case E_GuideType.WEAKCONSTRAINT:
                            break;
                    }

                    if (bPath)
                    {
                        m_aMoudlePlay.UIGuideLogic.PushGuide(aTaskInfo.aTaskData.successEventData.guideUIEnum, aTaskInfo.aTaskData.successEventData.EguideType);
                    }
                }

                else if (aTaskInfo.aTaskData.triggerEventData != null && !string.IsNullOrEmpty(aTaskInfo.aTaskData.triggerEventData.guideUIEnum))
                {
                    // The trigger guide is pushed only while the task is being worked on, not once
                    // it can be accepted, submitted or has ended.
                    if (aTaskInfo.eStatus != E_TaskStatus.Submited &&
                        aTaskInfo.eStatus != E_TaskStatus.Fail &&
                        aTaskInfo.eStatus != E_TaskStatus.CanSubmit &&
                        aTaskInfo.eStatus != E_TaskStatus.CanAccept)
                    {
                        bool bgpath = false;
                        switch (aTaskInfo.aTaskData.triggerEventData.EguideType)
                        {
                            case E_GuideType.CONSTRAINT:
                                bgpath = true;
                                break;
                            case E_GuideType.SEMICONSTRAINT:
                                bgpath = bIsNew;
                                break;
                            case E_GuideType.WEAKCONSTRAINT:
                                break;
                        }
                        if (bgpath)
                            m_aMoudlePlay.UIGuideLogic.PushGuide(aTaskInfo.aTaskData.triggerEventData.guideUIEnum, aTaskInfo.aTaskData.triggerEventData.EguideType);
                    }
                }
                else if (bIsNew && aTaskInfo.aTaskData.successCondData != null && aTaskInfo.aTaskData.successCondData.Auto)
                {
                    bool bSkipAuto = false;
                    // A new main task is not queued for auto-run while another task is current and
                    // the player's pathfinding is at the User level, so it does not take over a
                    // path the player started.
                    if (aTaskInfo.eTaskType == E_TaskType.MAIN && CurDoTask != null && m_aMoudlePlay.World.SelfController.FindPathPara != null 
                        && m_aMoudlePlay.World.SelfController.FindPathPara.Level == E_FindPathLevel.User)
                    {
                        bSkipAuto = true;
                    }
                    if (!bSkipAuto)
                        PopupManager.aPopupManager.AddPopupTaskAuto(aTaskInfo);
                    if (!bSkipAuto && EventTaskSetUp != null)
                    {
                        // The set-up event always reports the top-level ancestor. For a child task
                        // the parent chain is walked until nParentTaskId is 0, and if any ancestor
                        // is missing from the master list nothing is reported.
                        if (aTaskInfo.IsParentTask || aTaskInfo.nParentTaskId == 0)
                        {
                            EventTaskSetUp(aTaskInfo.nTaskId);
                        }
                        else
                        {
                            CTaskInfo aTopTask = GetTaskInfoById(aTaskInfo.nParentTaskId);
                            while(aTopTask != null && aTopTask.nParentTaskId != 0)
                            {
                                aTopTask = GetTaskInfoById(aTopTask.nParentTaskId);
                            }

                            if (aTopTask != null)
                            {
                                EventTaskSetUp(aTopTask.nTaskId);
                            }
                        }
                    }
                }
                //提交任务，需要做 删除引导检查
                ClearTheTriggerGuide(aTaskInfo);
            }
            

            // 显示提交任务，播放成功的完成特效
            if (aTaskInfo.eStatus == E_TaskStatus.Submited &&
                aTaskInfo.aTaskData.propData != null && aTaskInfo.aTaskData.propData.bHidden == false &&
                EventTaskResult != null && aTaskInfo.aTaskData.successEventData != null &&
                aTaskInfo.aTaskData.successEventData.finishEffectModel != null)
            {
                EventTaskResult(aTaskInfo.aTaskData.successEventData.finishEffectModel);
            }

            // 只要是自动任务完成就删除
            if (!bIsNew)
            {
                if (aTaskInfo.eStatus == E_TaskStatus.CanAccept || aTaskInfo.eStatus == E_TaskStatus.Submited || aTaskInfo.eStatus == E_TaskStatus.Fail)
                {
                    if (CTaskAutoSystem.Instance.TaskDo == aTaskInfo)
                    {
                        PopupManager.aPopupManager.RemoveAutoTask();
                    }
                }
            }

            //接取,完成任务 NPC显示动作模型
            if (bIsNew && aTaskInfo.aTaskData != null && aTaskInfo.aTaskData.triggerEventData != null)
            {
                if (aTaskInfo.aTaskData.triggerEventData.showNPCParam != null && aTaskInfo.aTaskData.triggerEventData.showNPCParam.bAction)
                {
                    PopupNpcArchive aNew = new PopupNpcArchive();
                    aNew.aShowNPCParam = aTaskInfo.aTaskData.triggerEventData.showNPCParam;
                    aNew.m_ePopupType = E_Popup.Dialogue;
                    PopupManager.aPopupManager.AddTask(aNew);
                }
            }
            else
            {
                if (aTaskInfo.eStatus == E_TaskStatus.Submited)
                {
                    if (aTaskInfo.aTaskData != null && aTaskInfo.aTaskData.successEventData.showNPCParam != null && aTaskInfo.aTaskData.successEventData.showNPCParam.bAction)
                    {
                        PopupNpcArchive aNew = new PopupNpcArchive();
                        aNew.aShowNPCParam = aTaskInfo.aTaskData.successEventData.showNPCParam;
                        aNew.m_ePopupType = E_Popup.Dialogue;
                        PopupManager.aPopupManager.AddTask(aNew);
                    }
                }
                else if (aTaskInfo.eStatus == E_TaskStatus.Fail)
                {
                    if (aTaskInfo.aTaskData != null && aTaskInfo.aTaskData.failEventData.showNPCParam != null && aTaskInfo.aTaskData.failEventData.showNPCParam.bAction)
                    {
                        PopupNpcArchive aNew = new PopupNpcArchive();
                        aNew.aShowNPCParam = aTaskInfo.aTaskData.failEventData.showNPCParam;
                        aNew.m_ePopupType = E_Popup.Dialogue;
                        PopupManager.aPopupManager.AddTask(aNew);
                    }
                }
            }

            // 执行脚本ID
            if (bIsNew && aTaskInfo.aTaskData != null && aTaskInfo.aTaskData.triggerEventData != null)
            {
                if (aTaskInfo.aTaskData.triggerEventData.arrTriggerScript != null && aTaskInfo.aTaskData.triggerEventData.arrTriggerScript.Length > 0)
                {
                    m_aMoudlePlay.LogicScript.RunScript(aTaskInfo.aTaskData.triggerEventData.arrTriggerScript);
                }
            }
            else
            {
                if (aTaskInfo.eStatus == E_TaskStatus.Fail)
                {
                    if (aTaskInfo.aTaskData != null && aTaskInfo.aTaskData.failEventData.arrFailScript != null && aTaskInfo.aTaskData.failEventData.arrFailScript.Length > 0)
                    {
                        m_aMoudlePlay.LogicScript.RunScript(aTaskInfo.aTaskData.failEventData.arrFailScript);
                    }
                }
                else if (aTaskInfo.eStatus == E_TaskStatus.Submited)
                {
                    if (aTaskInfo.aTaskData != null && aTaskInfo.aTaskData.successEventData.arrSuccessScript != null && aTaskInfo.aTaskData.successEventData.arrSuccessScript.Length > 0)
                    {
                        m_aMoudlePlay.LogicScript.RunScript(aTaskInfo.aTaskData.successEventData.arrSuccessScript);
                    }
                }
            }
            // 任务电话指引
            E_TaskEventType eType1 = E_TaskEventType.None;
            if (bIsNew && aTaskInfo.aTaskData != null && aTaskInfo.aTaskData.triggerEventData != null)
            {
                if (aTaskInfo.aTaskData.triggerEventData.guideTalkModel != null && aTaskInfo.aTaskData.triggerEventData.guideTalkModel.bAction)
                {
                    eType1 = E_TaskEventType.Trigger;
                }
            }
            else
            {
                if (aTaskInfo.eStatus == E_TaskStatus.Submited && aTaskInfo.aTaskData != null && aTaskInfo.aTaskData.successEventData != null &&
                    aTaskInfo.aTaskData.successEventData.guideTalkModel != null && aTaskInfo.aTaskData.successEventData.guideTalkModel.bAction)
                {
                    eType1 = E_TaskEventType.Success;
                }
                if (aTaskInfo.eStatus == E_TaskStatus.Fail && aTaskInfo.aTaskData != null && aTaskInfo.aTaskData.failEventData != null &&
                    aTaskInfo.aTaskData.failEventData.guideTalkModel != null && aTaskInfo.aTaskData.failEventData.guideTalkModel.bAction)
                {
                    eType1 = E_TaskEventType.Fail;
                }
            }
            // Tasks with a phone notice are added to the phone list each time this event type
            // fires. Nothing in this class removes entries from it apart from Release.
            if (eType1 != E_TaskEventType.None)
            {
                m_ltTaskPhone.Add(aTaskInfo);
                if (EventNoticePhone != null)
                    EventNoticePhone(aTaskInfo, eType1);
            }


            // Main tasks with a phone alert and trigger conditions are added to the pending list,
            // each at most once. DisposeTaskInfo decides whether the effect and tween should play.
            if (aTaskInfo.eStatus == E_TaskStatus.CanAccept)
            {
                bool bFlag = true;
                // The whole pending list is scanned, so a task already there is skipped regardless
                // of where it sits.
                for (int i = 0; i < m_ltTaskInfoList.Count; i++ )
                {
                    if (m_ltTaskInfoList[i].nTaskId == aTaskInfo.nTaskId)
                        bFlag = false;
                }
                if (bFlag && aTaskInfo.eTaskType == E_TaskType.MAIN && aTaskInfo.aTaskData != null && aTaskInfo.aTaskData.propData != null
                    && aTaskInfo.aTaskData.propData.bPhoneAlert && aTaskInfo.aTaskData.triggerCondData != null)
                {
                    bool bRefreshPhoneTask = false;

                    // True means this role has no stored record of the task, so the effect and
                    // tween flag is set. A task already recorded is added at once with the flag
                    // cleared and raises no refresh event.
                    if (DisposeTaskInfo(aTaskInfo.nTaskId))
                    {  
                        m_bIsShowEffectAndTween = true;

                        // Without a consigner check the task joins the pending list at once. With
                        // one, joining waits for the task's create time.
                        if (!aTaskInfo.aTaskData.triggerCondData.consignerCheckBean.bCheck)
                        {
                            bRefreshPhoneTask = true;
                            m_ltTaskInfoList.Add(aTaskInfo);
                        }
                        else
                        {
                            // nTimes is the number of seconds until the task's create time. For
                            // example, a create time of 1000 and a server time of 940 give 60, so
                            // the task is added after a 60-second one-shot timer. A result of zero
                            // or less adds it at once.
                            int nTimes = aTaskInfo.nCreateTime - Convert.ToInt32(CGameMaster.Instance.CurServerTime);
                            if (nTimes <= 0)
                            {
                                bRefreshPhoneTask = true;
                                m_ltTaskInfoList.Add(aTaskInfo);
                            }
                            else
                            {                                
                                // Each delayed task gets its own timer, and the callback stops it
                                // after its single run.
                                Timer phoneTimer = new Timer();
                                // The callback captures aTaskInfo and adds it later, checking
                                // again so that a second update arriving before the timer
                                // fires does not add it twice.
                                DelegateNormalCallBack aCallBack = delegate(System.Object obj)
                                {
                                    phoneTimer.StopAllSelf();

                                    if (!m_ltTaskInfoList.Exists(t => t.nTaskId == aTaskInfo.nTaskId))
                                        m_ltTaskInfoList.Add(aTaskInfo);

                                    if (EventRefreshPhoneTask != null)
                                    {
                                        EventRefreshPhoneTask(true);
                                    }
                                };
                                // E_Style_Once fires the callback one time after nTimes.
                                phoneTimer.BeginForNormalCallBack(nTimes, aCallBack, E_Style.E_Style_Once);
                            }
                        }

                        if (bRefreshPhoneTask)
                        {
                            if (EventRefreshPhoneTask != null)
                            {
                                EventRefreshPhoneTask(true);
                            }
                        }
                    }
                    else
                    {
                        m_bIsShowEffectAndTween = false;

                        m_ltTaskInfoList.Add(aTaskInfo);
                    }
                }
            }

            // Wait-type tasks shown as KeepAlive or TIMEDCHALLENGE open the countdown panel once,
            // with waitCheckTime, while they are in progress.
            if (aTaskInfo.eStatus == E_TaskStatus.Handing)
            {
                if (aTaskInfo.aTaskData != null && aTaskInfo.aTaskData.successCondData != null && aTaskInfo.aTaskData.successCondData.eTarget == E_TaskTarget.Wait)
                {
                    if (aTaskInfo.aTaskData.successCondData.TaskWaitShowType == E_TaskWaitShowType.KeepAlive || aTaskInfo.aTaskData.successCondData.TaskWaitShowType == E_TaskWaitShowType.TIMEDCHALLENGE)
                    {
                        //显示限时任务
                        if (m_uiTaskLimitSurviceLogic == null)
                        {
                            m_uiTaskLimitSurviceLogic = new UiTaskLimitSurviveLogic();
                        }
                        // A panel already showing is left running, so a second timed task does not
                        // restart the countdown.
                        if (!m_uiTaskLimitSurviceLogic.IsShowing)
                        {
                           
                           m_uiTaskLimitSurviceLogic.Open(aTaskInfo.aTaskData.successCondData.waitCheckTime, aTaskInfo.aTaskData.successCondData.TaskWaitShowType);
                           
                        }
                    }
                }
            }
            // This check does not depend on the in-progress branch above, so the panel closes when
            // a timed wait task is submitted or fails.
            if (aTaskInfo.aTaskData != null && aTaskInfo.aTaskData.successCondData != null && aTaskInfo.aTaskData.successCondData.eTarget == E_TaskTarget.Wait)
            {
                if (aTaskInfo.aTaskData.successCondData.TaskWaitShowType == E_TaskWaitShowType.KeepAlive || aTaskInfo.aTaskData.successCondData.TaskWaitShowType == E_TaskWaitShowType.TIMEDCHALLENGE)
                {
                    //完成 或者 失败 收起控件
                   if (aTaskInfo.eStatus == E_TaskStatus.Submited || aTaskInfo.eStatus == E_TaskStatus.Fail)
                   {
                       if (m_uiTaskLimitSurviceLogic != null)
                       {
                           m_uiTaskLimitSurviceLogic.Close();
                           m_uiTaskLimitSurviceLogic = null;
                       }
                       if (!(this.m_aMoudlePlay == null || this.m_aMoudlePlay.UICommonNotice == null))
                       {
                           // Any running copy of the effect is removed first, and it is played
                           // again only on success, at a fixed offset for 2 seconds.
                           m_aMoudlePlay.UICommonNotice.RemoveEffectHelperListByID(91100947);
                           if (aTaskInfo.eStatus == E_TaskStatus.Submited)
                               m_aMoudlePlay.UICommonNotice.PlayEffect(91100947, 2.0f, new Vector3( 0f, 208f, 0f));//播放完成特效
                       }
                       
                   }
                }
            }



            // The in-progress parent of a Hexagrams or CareerTask task is remembered so that
            // Update can restart it after idle time. Either parent resets the idle timer to 180
            // seconds.
            if (aTaskInfo.IsParentTask && aTaskInfo.aTaskData.propData != null)
            {
                // taskMark selects the special type. A parent with neither mark leaves both
                // remembered parents untouched.
                int nTaskSpecialMark = aTaskInfo.aTaskData.propData.taskMark;
                if (nTaskSpecialMark == (int)E_SpecialTaskType.Hexagrams)
                {
                    //六界任务父
                    if (aTaskInfo.eStatus == E_TaskStatus.Fail || aTaskInfo.eStatus == E_TaskStatus.CanAccept || aTaskInfo.eStatus == E_TaskStatus.Submited)
                    {
                        m_aShiliuguaParent = null;
                    }
                    else if (aTaskInfo.eStatus == E_TaskStatus.Handing)
                    {
                        m_aShiliuguaParent = aTaskInfo;
                        m_fTouchTime = const_fTouchTime;
                    }
                }
                if (nTaskSpecialMark == (int)E_SpecialTaskType.CareerTask)
                {
                    //职业任务父
                    if (aTaskInfo.eStatus == E_TaskStatus.Fail || aTaskInfo.eStatus == E_TaskStatus.CanAccept || aTaskInfo.eStatus == E_TaskStatus.Submited)
                    {
                        m_aZhiyeweituoParent = null;
                    }
                    else if (aTaskInfo.eStatus == E_TaskStatus.Handing)
                    {
                        m_aZhiyeweituoParent = aTaskInfo;
                        m_fTouchTime = const_fTouchTime;
                    }
                }
            }


            // CanAccept parents are skipped, so neither the starting counts nor the totals panel
            // change for tasks not yet accepted.
            if (aTaskInfo.IsParentTask && aTaskInfo.aTaskData != null && aTaskInfo.aTaskData.propData != null && aTaskInfo.eStatus != E_TaskStatus.CanAccept)
            {
                E_SpecialTaskType eMark = (E_SpecialTaskType)aTaskInfo.aTaskData.propData.taskMark;
                if (eMark == E_SpecialTaskType.CareerTask || eMark == E_SpecialTaskType.Hexagrams)
                {
                    // The process step seen first is kept as the starting count for the total
                    // panel. It stays until ResetTaskCount or Release sets it back to -1.
                    if (nInitHexagramsTaskCount == -1 && eMark == E_SpecialTaskType.Hexagrams)
                    {
                        nInitHexagramsTaskCount = aTaskInfo.nProcessStep;
                    }
                    if (nInitCareerTaskCount == -1 && eMark == E_SpecialTaskType.CareerTask)
                    {
                        nInitCareerTaskCount = aTaskInfo.nProcessStep;
                    }

                    // initCount is set only when the panel is about to open or update, from the
                    // recorded Hexagrams starting step.
                    int initCount = 0;
                    if (m_uiTaskGrandTotalLogic == null)
                    {
                        m_uiTaskGrandTotalLogic = new UiTaskGrandTotalLogic(m_aMoudlePlay);
                    }
                    bool bFlag = false;
                    // This checks the type from the last reward message, not the mark of this
                    // task.
                    if (eSpecialTaskType == E_SpecialTaskType.Hexagrams)
                    {
                        if (aTaskInfo.eStatus == E_TaskStatus.Submited)
                        {
                            // For Hexagrams, the total panel opens on failure, when the step
                            // reaches one of maxTimesArr, or when the panel is already showing.
                            for (int i = 0; i < aTaskInfo.aTaskData.propData.maxTimesArr.Length; i++)
                            {
                                // Example: with maxTimesArr [10, 20] and nProcessStep 20, the step
                                // matches and the panel opens. With step 15 it opens only if a
                                // panel is already showing.
                                if (aTaskInfo.nProcessStep == aTaskInfo.aTaskData.propData.maxTimesArr[i])
                                {
                                    bFlag = true;
                                    break;
                                }
                            }

                            if (!bFlag && m_uiTaskGrandTotalLogic.IsShowing)
                            {
                                bFlag = true;
                            }

                        }
                        else if (aTaskInfo.eStatus == E_TaskStatus.Fail)
                        {
                            bFlag = true;
                        }

                        if (bFlag)
                        {
                            initCount = nInitHexagramsTaskCount;
                            // The panel opens fresh when hidden or showing another special type.
                            // Otherwise the showing Hexagrams panel is updated with the new step
                            // and totals.
                            if (!m_uiTaskGrandTotalLogic.IsShowing || (m_uiTaskGrandTotalLogic.IsShowing && !m_uiTaskGrandTotalLogic.IsSameSpecialTaskType(E_SpecialTaskType.Hexagrams)))
                            {
                                m_uiTaskGrandTotalLogic.Open(aTaskInfo.aTaskData, initCount, m_ltTotalTaskRewards, aTaskInfo.nProcessStep);
                            }
                            else
                            {
                                
                                m_uiTaskGrandTotalLogic.UpdateTaskGrandTotal(E_SpecialTaskType.Hexagrams, aTaskInfo.nProcessStep, m_ltTotalTaskRewards);
                            }

                        }
                    }
                }           
            }
        }

        private UiTaskDetialLogic m_aTaskDetial = null;

        /// <summary>
        /// Opens the task detail dialog. The commit message is sent only when the player confirms.
        /// </summary>
        private void CCommitTask(int taskId)
        {
            // The detail dialog is created once and reused for every automatic commit.
            if (m_aTaskDetial == null)
            {
                m_aTaskDetial = new UiTaskDetialLogic(m_aMoudlePlay);
            }

            // The closure captures taskId and sends through CGameMaster.Instance.NetGame, not
            // through the module's master as SubmitTask does.
            UiTaskDetialLogic.DelegateSure aDelegateSure = delegate
            {
                CCommitTaskMsg327 aTaskMsg = new CCommitTaskMsg327();
                aTaskMsg.taskId = taskId;

                ATPackage.Instance.SendToServer(aTaskMsg, CGameMaster.Instance.NetGame);
            };
            if (m_aTaskDetial != null)
            {
                // EventSure is replaced on each call, so confirming commits only the task most
                // recently opened.
                m_aTaskDetial.EventSure = aDelegateSure;
                m_aTaskDetial.Open(taskId);
            }
        }

        /// <summary>
        /// Mounts the player on a fixed mount in seat 1 unless already riding. The player dismounts
        /// on the next map change, and that handler unsubscribes itself.
        /// </summary>
        private void UseRideTmp()
        {
            if (m_aMoudlePlay.World.SelfController.RideActor)
                return;

            // The three RefValueType fields are reused as the ride control's arguments on each
            // call: driver sprite, mount id and seat.
            nDirverId.Assign(m_aMoudlePlay.World.Self.SpriteId);
            nMountId.Assign(15000011);
            nPosId.Assign(1);
            m_aMoudlePlay.World.SelfController.ApplyControl(CControllerBase.E_ControlType.UseRide, nDirverId, nMountId, nPosId);
            // Subscribing here pairs with the unsubscribe in UnUseRide, so the next map change
            // dismounts the player once.
            CGameMaster.Instance.MoudlePlay.EventChangingMap += OnChangeMap;
        }

        void OnChangeMap()
        {
            UnUseRide();
        }
        private void UnUseRide()
        {
            m_aMoudlePlay.World.SelfController.ApplyControl(CControllerBase.E_ControlType.LeaveRide);
            CGameMaster.Instance.MoudlePlay.EventChangingMap -= OnChangeMap;
        }

        private readonly int[] arr_LuotuoTasks = new int[0];

        private RefValueType<int> nDirverId = new RefValueType<int>();
        private RefValueType<int> nMountId = new RefValueType<int>();
        private RefValueType<int> nPosId = new RefValueType<int>();

        private float m_nRideSpeedBackup;

        /// <summary>
        /// Reflects only the last pending-phone decision in PerformTask: true when DisposeTaskInfo
        /// returned true, false when the task was already recorded.
        /// </summary>
        private bool m_bIsShowEffectAndTween = false;

        public bool IsShowEffectAndTween
        {
            get { return m_bIsShowEffectAndTween; }
        }
        /// <summary>
        /// Returns false when this role has already stored nKey under its local key. The key is the
        /// role id followed by the task id, and the value is a comma-separated list of ids.
        /// </summary>
        public bool DisposeTaskInfo(int nKey)
        {
           // The key is the role id text followed by the task id text. Example: role 12 and task
           // 345 give the key "12345".
           string str = LocalSettingHelper.GetString(m_aMoudlePlay.RoleInfo.RoleId.ToString() + nKey);
           if (!String.IsNullOrEmpty(str))
            {
                // Example: a stored value of "345," splits into "345" and an empty item. "345"
                // matches 345 first, so the method returns before reaching the empty item.
                string[] keys = str.Split(new Char[]{','});
                if (keys != null && keys.Length > 0)
                {
                    for (int i = 0; i < keys.Length; i++)
                    {
                        // Each list item must be an integer. The trailing comma that
                        // AddNewTaskInfo writes leaves an empty last item, and int.Parse throws on
                        // that.
                        if (int.Parse(keys[i]) == nKey)
                        {
                            return false;
                        }
                    }
                }
            }

            return true;
        }

        /// <summary>
        /// Appends the id and a comma to the role's stored list, so repeated calls add duplicates.
        /// </summary>
        public void AddNewTaskInfo(int nTaskValue)
        {
            string key = m_aMoudlePlay.RoleInfo.RoleId.ToString() + nTaskValue.ToString();
            string str = LocalSettingHelper.GetString(key);
            // Example: an empty stored value becomes "345,", and a second call makes it
            // "345,345,".
            str = str + nTaskValue.ToString() + ",";

            LocalSettingHelper.SetString(key, str);
        }

        #endregion



        #region 玩家任务系统
        /// <summary>
        /// 获取当前正在执行的任务
        /// </summary>
        public CTaskInfo CurDoTask
        {
            get
            {
                // Reads the auto-task system, so the current task is whatever was last queued
                // there.
                return CTaskAutoSystem.Instance.TaskDo;
            }
        }

        /// <summary>
        /// 做个任务.
        /// </summary>
        public void DoTask(CTaskInfo aTaskInfo)
        {
            // A player following a team leader cannot start tasks and gets a notice instead.
            if (CGameMaster.Instance.MoudlePlay.TeamLogic.IsFollowed)
            {
                CGameMaster.Instance.MoudlePlay.ShowNotice(90097597);
                return;
            }

            // Clicking the current task again while its guide behaviour is pathfinding does
            // nothing, so the path is not restarted.
            if (CTaskAutoSystem.Instance.TaskDo == aTaskInfo)
            {
                CPlayerSelfSprite selfsprite = m_aMoudlePlay.World.Self;
                if (selfsprite != null && CTaskAutoSystem.Instance.CurDoBehavior != null
                    && CTaskAutoSystem.Instance.CurDoBehavior is CTaskGuideBehavior
                    && selfsprite.MechStatus.CheckSecondaryStateActivated(CSpriteStatusMechanism.T_SpriteSecondaryStatus.E_FindingPath))
                {
                    return;
                }
            }

            if (CTaskAutoSystem.Instance == null || aTaskInfo == null)
            {
                return;
            }

            // An in-progress or submittable task with a trigger guide shows that guide and skips
            // auto-run. The test compares with an empty string rather than using IsNullOrEmpty.
            if (aTaskInfo.eStatus == E_TaskStatus.Handing || aTaskInfo.eStatus == E_TaskStatus.CanSubmit)
            {
                //点击进行中的任务不再寻路
                if ( aTaskInfo.aTaskData.triggerEventData.guideUIEnum != "")
                {
                   
                    m_aMoudlePlay.UIGuideLogic.PushGuide(aTaskInfo.aTaskData.triggerEventData.guideUIEnum, E_GuideType.SEMICONSTRAINT);
                    if (EventTaskDoingRefresh != null) EventTaskDoingRefresh(aTaskInfo);
                    return;
                }
            }

            // A guide still showing is closed before the task is queued for auto-run.
            if (m_aMoudlePlay.UIGuideLogic.IsShowing)
            {
                m_aMoudlePlay.UIGuideLogic.Close();
            }

            // The task is queued through the popup manager rather than started directly.
            PopupManager.aPopupManager.AddPopupTaskAuto(aTaskInfo);
            // With tracking logs on, a notice shows the popup manager's queue count.
            if (CCtrl.bShowTrackLog)
            {
                CGameMaster.Instance.UICommonNotice.ShowNotice(CTools.GetTextByStrID(90190203, PopupManager.aPopupManager.Count), 0);
            }
            
        }

        public void CancelDoTask()
        {
            // Same cancel path that joystick movement and Release use.
            PopupManager.aPopupManager.RemoveAutoTask();
        }

        private void StopBehavior()
        {
            // Without a player sprite there is nothing to stop, so PlayMovie just queues the
            // movie.
            if (m_aMoudlePlay.World.Self == null)
                return;

            m_aMoudlePlay.World.Self.Stop();
            (m_aMoudlePlay.World.Self.MechSkill as CSelfSkillMechanism).BreakUpSkillAndSeries(null);
        }

        public delegate void DelegateEnterWorldTaskArea(CTaskInfo aWorldTask);
        public delegate void DelegateExitWorldTaskArea(CTaskInfo aWorldTask);


        public DelegateEnterWorldTaskArea EventEnterWorldTaskArea = null;
        public DelegateExitWorldTaskArea EventExitWorldTaskArea = null;

        public CTaskInfo InAreaWorldTask
        {
            // The world task whose area holds the player, or null. Update sets and clears it.
            get { return m_aInAreaWorldTask; }
        }

        private CTaskInfo m_aInAreaWorldTask = null;
        private UiWorldTaskProcessLogic m_aWorldTaskProcessUi = null;
        /// <summary>
        /// Each frame this tracks which world-task area the player is in, restarts an idle
        /// Hexagrams parent task, and ticks the auto-task system.
        /// </summary>
        public override void Update(float fDeltaTime)
        {
            base.Update(fDeltaTime);




            // Nothing is tracked or ticked until the world and the player sprite exist and the
            // world has loaded.
            if (m_aMoudlePlay == null || m_aMoudlePlay.World == null || m_aMoudlePlay.World.Self == null || m_aMoudlePlay.World.IsWorldLoaded == false)
            {
                return;
            }
            Vector3 v3Role = m_aMoudlePlay.World.Self.Position;
            // Area checks use server coordinates, so the Unity position is converted first.
            v3Role = m_aMoudlePlay.World.GetServerPosByUnity(v3Role);
            // A tracked area task that is no longer in progress fires the exit event. The progress
            // UI is told the player left unless the task was submitted.
            if(m_aInAreaWorldTask != null && m_aInAreaWorldTask.eStatus != E_TaskStatus.Handing)
            {
                if (m_aInAreaWorldTask.eStatus != E_TaskStatus.Submited && m_aWorldTaskProcessUi != null)
                {
                    m_aWorldTaskProcessUi.LeaveArea();
                }
                if (EventExitWorldTaskArea != null)
                {
                    EventExitWorldTaskArea(m_aInAreaWorldTask);
                }
                m_aInAreaWorldTask = null;
            }
            // A tracked task still in progress is dropped when the player leaves its area. The
            // exit test passes 5f, while the entry test below passes 0f.
            if (m_aInAreaWorldTask != null && m_aInAreaWorldTask.aTaskData != null && 
                m_aInAreaWorldTask.aTaskData.successCondData != null && 
                !m_aInAreaWorldTask.aTaskData.successCondData.InTaskArea(m_aMoudlePlay.World.DatWorldTemplate.iId, v3Role, 5f))
            {
                if (EventExitWorldTaskArea != null)
                {
                    EventExitWorldTaskArea(m_aInAreaWorldTask);
                }
                m_aInAreaWorldTask = null;
            }
            // Only the first world task whose area contains the player is tracked.
            if (m_aInAreaWorldTask == null)
            {
                CTaskListByType aTaskList = GetTaskListByType(E_TaskType.WORLD);
                if (aTaskList != null && aTaskList.ltTaskList != null && aTaskList.ltTaskList.Count > 0)
                {
                    // Tasks are checked in list order. Incremental updates insert at the front, so
                    // the newest world task is tried first.
                    for (int i = 0; i < aTaskList.ltTaskList.Count; i++)
                    {
                        CTaskInfo aWorldTask = aTaskList.ltTaskList[i];
                        if (aWorldTask != null)
                        {
                            if (aWorldTask.aTaskData.successCondData.InTaskArea(m_aMoudlePlay.World.DatWorldTemplate.iId, v3Role, 0f))
                            {
                                m_aInAreaWorldTask = aWorldTask;

                                if (EventEnterWorldTaskArea != null)
                                {
                                    EventEnterWorldTaskArea(aWorldTask);
                                }
                                break;
                            }
                        }
                    }
                }
            }

            CTaskInfo aRedoParentTask = null;
            
            // Only the Hexagrams parent is restarted here. The CareerTask parent is remembered but
            // not used in Update.
            if (m_aShiliuguaParent != null)
            {
                aRedoParentTask = m_aShiliuguaParent;
            }
            if (aRedoParentTask != null)
            {
                // The countdown runs only when nothing is auto-running or the current behaviour is
                // a wait. Holding the primary mouse button or touch restarts it from 180 seconds.
                // When it reaches zero the parent task is run again.
                if (CTaskAutoSystem.Instance.CurDoBehavior == null || CTaskAutoSystem.Instance.CurDoBehavior is CTaskDoWaitBehavior)
                {
					if (Input.GetMouseButton(0))
                    {
                        m_fTouchTime = const_fTouchTime;
                    }
                    else
                    {
                        // The countdown uses Time.deltaTime rather than fDeltaTime. Example: 180
                        // seconds with no press and no other behaviour running reaches zero and
                        // calls DoTask on the parent.
                        m_fTouchTime -= Time.deltaTime;
                    }


                    if (m_fTouchTime <= 0)
                    {
                        m_fTouchTime = const_fTouchTime;
                        DoTask(aRedoParentTask);
                    }
                }
            }



            // The auto-task system is ticked only after the early return above, so it pauses while
            // no world is loaded.
            if (CTaskAutoSystem.Instance != null)
            {
                CTaskAutoSystem.Instance.Update();
            }
        }

        /// <summary>
        /// Opens the progress panel for the tracked area task and hooks its close event, so closing
        /// it while a task is still tracked reopens it.
        /// </summary>
        private void OpenCurWorldTaskUI()
        {
            if (m_aInAreaWorldTask != null)
            {
                if (m_aWorldTaskProcessUi == null)
                {
                    m_aWorldTaskProcessUi = new UiWorldTaskProcessLogic();
                }
                if (!m_aWorldTaskProcessUi.IsShowing)
                {
                    m_aWorldTaskProcessUi.OpenWithTask(m_aInAreaWorldTask);
                    m_aWorldTaskProcessUi.EventClose += OnWorldTaskUIClose;
                }
            }
        }

        private void OnWorldTaskUIClose()
        {
            OpenCurWorldTaskUI();
        }

        
        private bool _CanFindPath(CTaskInfo aTaskInfo)
        {
            if (aTaskInfo == null)
            {
                return false;
            }
            // A CanAccept task can pathfind only when it is received from an NPC.
            if (aTaskInfo.eStatus == E_TaskStatus.CanAccept)
            {
                if (aTaskInfo.aTaskData != null && aTaskInfo.aTaskData.triggerCondData != null &&
                    aTaskInfo.aTaskData.triggerCondData.triggerTypeData.eTaskTriggerType == E_TaskTriggerType.NPC_RECEIVE)
                {
                    return true;
                }
            }

            // An in-progress task can pathfind when its success condition has
            // findPathCheckBean.bFindPath set.
            if (aTaskInfo.eStatus == E_TaskStatus.Handing)
            {
                if (aTaskInfo.aTaskData != null && aTaskInfo.aTaskData.successCondData != null &&
                    aTaskInfo.aTaskData.successCondData.findPathCheckBean != null &&
                    aTaskInfo.aTaskData.successCondData.findPathCheckBean.bFindPath)
                {
                    return true;
                }
            }

            // A submittable task can pathfind when it is handed in to an NPC.
            if (aTaskInfo.eStatus == E_TaskStatus.CanSubmit)
            {
                if (aTaskInfo.aTaskData != null && aTaskInfo.aTaskData.successCondData.successType.eSuccessType == E_TaskSuccessType.NPC_RECEIVE)
                {
                    return true;
                }
            }

            return false;
        }

        public bool CanFindPath(CTaskInfo aTaskInfo)
        {
            if (_CanFindPath(aTaskInfo))
            {
                return true;
            }

            // Falls back to the children when the task itself cannot pathfind. aTaskInfo must not
            // be null here, because GetChildTasks is called on it.
            var childs = aTaskInfo.GetChildTasks();

            // A child that can pathfind is enough. Only direct children are checked, not
            // grandchildren.
            if (childs != null && childs.Count > 0)
            {
                int nCount = childs.Count;
                for (int nIdx = 0; nIdx < nCount; ++nIdx)
                {
                    if (_CanFindPath(childs[nIdx]))
                    {
                        return true;
                    }
                }
            }

            return false;
        }

        public void GetTaskSubmitCount(params int[] arrTasks)
        {
            CGetTaskFinishCountMsg428 msg = new CGetTaskFinishCountMsg428();

            // The server answers with a 429 message, which HandleTaskSubmitCount stores.
            msg.taskIds.AddRange(arrTasks);

            ATPackage.Instance.SendToServer(msg, m_aMoudlePlay.Master.NetGame);
        }

        public bool GetTaskNextPoint(CTaskInfo aTaskInfo, out Vector3 v3Target)
        {
            v3Target = Vector3.zero;


            return false;
        }

        /// <summary>
        /// Client-side NPC groups are dropped on reconnect. PerformTask creates them again when the
        /// task data arrives.
        /// </summary>
        public override void ReconnectSuccess()
        {
            if (m_aMoudlePlay != null)
            {
                // Runs before the base handler. The groups come back only when PerformTask next
                // sees tasks with follow NPCs.
                m_aMoudlePlay.World.RemoveNpcGroup();
            }
            base.ReconnectSuccess();
        }

        /// <summary>
        /// 任务相关的引导的处理
        /// </summary>
        /// <param name="aTaskInfo"></param>
        private void ClearTheTriggerGuide(CTaskInfo aTaskInfo)
        {
            // Once a task is submitted, its trigger guide is closed if it is the one running.
            // Otherwise only its pending point guide is removed.
            if (aTaskInfo != null
                && aTaskInfo.eStatus == E_TaskStatus.Submited
                && aTaskInfo.aTaskData.triggerEventData.BclearGuide
                && !string.IsNullOrEmpty(aTaskInfo.aTaskData.triggerEventData.guideUIEnum))
            {
                if (CGameMaster.Instance.MoudlePlay.UIGuideLogic.CurState == UiGuideLogic.State.Runing)
                {
                    // The running guide's token is matched as a substring of the task's guide enum
                    // text.
                    if (aTaskInfo.aTaskData.triggerEventData.guideUIEnum.Contains(CGameMaster.Instance.MoudlePlay.UIGuideLogic.GuideToken))
                    {
                        m_aMoudlePlay.UIGuideLogic.Close();
                    }
                    else
                    {
                        m_aMoudlePlay.UIGuideLogic.RemoveThePointGuideInfo(aTaskInfo.aTaskData.triggerEventData.guideUIEnum,
                                                                         aTaskInfo.aTaskData.triggerEventData.EguideType);
                    }
                }
            }
        }
        #endregion

        public delegate void DelegateTaskTrackUpdate();

        #region 导航系统
        /// <summary>
        /// Created in Create, released and set to null in Release. StartUpdateNavPripority checks
        /// it for null before use.
        /// </summary>
        public CLogicNavProJector m_aProjector = null;
        #endregion

        #region 任务状态控制
        /// <summary>
        /// Created in Create and closed in Release. Both task message handlers call it without a
        /// null check.
        /// </summary>
        public CTaskStateController m_aTaskStaeController = null;
        #endregion

        private class CTaskTalkHelper
        {
            public UiNpcTalkLogic.E_TalkType eTalkType;
            public int nTaskId;
        }
    }
}
