/*
 * Holds a client-side task record and the comparers used to order task lists. CTaskInfo is built
 * from a message.TaskInfo and refreshed by Update. Its static TaskTemplate is looked up in
 * AData<TaskTemplate>.Dict on every aTaskData read. A task can own child tasks, and it raises
 * EventUpdate after an Update and after a child is added or removed. IsNpcOwner and GetNpcTask
 * match tasks to an NPC according to task status. _GetText builds the target text by substituting
 * placeholders. TaskCompare ranks tasks by category and by specific task ids, and TaskCompareByID
 * orders by ascending id.
 */
using RENLABEX.Data;
using RENLABEX.Net;
using LiteExtra;
using System;
using System.Collections.Generic;
using message;
using UnityEngine;

namespace RENLABEX.Game
{
    /// <summary>
    /// Category comparer where a negative result puts a first. Each step tests one property and
    /// decides only when exactly one of the two tasks has it; otherwise the next step runs. The
    /// order is WORLD, SIDE, ids 2100, 3001, 4001, 5001, 5002, 5003, then ParallelAchieve that
    /// cannot be given up, DELEGATION that can, and INSTANCE. Tasks alike on every step compare 0.
    /// </summary>
    class TaskCompare : IComparer<CTaskInfo>
    {
        /// <summary>
        /// Orders higher nQuality first, then ascending nTaskId. Example: qualities 3 and 1 give 1
        /// - 3 = -2, so the quality-3 task comes first. A null on either side compares 0.
        /// </summary>
        private int CompareBase(CTaskInfo a, CTaskInfo b)
        {
            if (a == null || b == null)
            {
                return 0;
            }

            if (a.nQuality == b.nQuality)
            {
                return a.nTaskId - b.nTaskId;
            }

            return b.nQuality - a.nQuality;
        }

        public int Compare(CTaskInfo a, CTaskInfo b)
        {
            // With nBigger -1, the task that has the tested property sorts first. For example, a
            // WORLD and b MAIN returns -1, and the reversed pair returns 1.
            int nBigger = -1;

            //a is world, b is not
            bool bIsWorldA = a.eTaskType == E_TaskType.WORLD;
            bool bIsWorldB = b.eTaskType == E_TaskType.WORLD;
            if (bIsWorldA != bIsWorldB)
            {
                if (bIsWorldA) return nBigger;
                if (bIsWorldB) return -nBigger;
            }

            //a is side, b is not
            bIsWorldA = a.eTaskType == E_TaskType.SIDE;
            bIsWorldB = b.eTaskType == E_TaskType.SIDE;
            if (bIsWorldA != bIsWorldB)
            {
                if (bIsWorldA) return nBigger;
                if (bIsWorldB) return -nBigger;
            }

            //a is guide, b is not
            bIsWorldA = a.nTaskId == 2100;
            bIsWorldB = b.nTaskId == 2100;
            if (bIsWorldA != bIsWorldB)
            {
                if (bIsWorldA) return nBigger;
                if (bIsWorldB) return -nBigger;
            }

            //判断是否是运职主线任务
            bIsWorldA = a.nTaskId == 3001;
            bIsWorldB = b.nTaskId == 3001;
            if (bIsWorldA != bIsWorldB)
            {
                if (bIsWorldA) return nBigger;
                if (bIsWorldB) return -nBigger;
            }

            //判断是否是试炼主线任务
            bIsWorldA = a.nTaskId == 4001;
            bIsWorldB = b.nTaskId == 4001;
            if (bIsWorldA != bIsWorldB)
            {
                if (bIsWorldA) return nBigger;
                if (bIsWorldB) return -nBigger;
            }

            //判断是否是七星殿任务
            bIsWorldA = a.nTaskId == 5001;
            bIsWorldB = b.nTaskId == 5001;
            if (bIsWorldA != bIsWorldB)
            {
                if (bIsWorldA) return nBigger;
                if (bIsWorldB) return -nBigger;
            }

            //判断是否是七星殿大殿任务
            bIsWorldA = a.nTaskId == 5002;
            bIsWorldB = b.nTaskId == 5002;
            if (bIsWorldA != bIsWorldB)
            {
                if (bIsWorldA) return nBigger;
                if (bIsWorldB) return -nBigger;
            }

            //判断是否是七星殿观阁任务
            bIsWorldA = a.nTaskId == 5003;
            bIsWorldB = b.nTaskId == 5003;
            if (bIsWorldA != bIsWorldB)
            {
                if (bIsWorldA) return nBigger;
                if (bIsWorldB) return -nBigger;
            }

            TaskTemplate aTaskDataA = null, aTaskDataB = null;
            bool bCanGiveupA = false, bCanGiveupB = false;

            // Templates are read only when a ParallelAchieve task is involved. A task with
            // nParentTaskId above 0 takes its parent's template when the parent exists, so
            // bCanGiveup comes from the parent. A missing template or propData on either side ends
            // the comparison as equal.
            if (a.eTaskType == E_TaskType.ParallelAchieve || b.eTaskType == E_TaskType.ParallelAchieve)
            {
                aTaskDataA = a.aTaskData;
                aTaskDataB = b.aTaskData;

                if (a.nParentTaskId > 0)
                {
                    TaskTemplate aData = null;
                    AData<TaskTemplate>.Dict.TryGetValue(a.nParentTaskId, out aData);
                    if (aData != null)
                    {
                        aTaskDataA = aData;
                    }
                }

                if (b.nParentTaskId > 0)
                {
                    TaskTemplate aData = null;
                    AData<TaskTemplate>.Dict.TryGetValue(b.nParentTaskId, out aData);
                    if (aData != null)
                    {
                        aTaskDataB = aData;
                    }
                }

                if (aTaskDataA == null ||
                aTaskDataA.propData == null)
                {
                    return 0;
                }
                if (aTaskDataB == null ||
                    aTaskDataB.propData == null)
                {
                    return 0;
                }
                TaskProp aTaskPropA = aTaskDataA.propData;
                TaskProp aTaskPropB = aTaskDataB.propData;
                bCanGiveupA = aTaskPropA.bCanGiveup;
                bCanGiveupB = aTaskPropB.bCanGiveup;
            }

            bIsWorldA = a.eTaskType == E_TaskType.ParallelAchieve && !bCanGiveupA;
            bIsWorldB = b.eTaskType == E_TaskType.ParallelAchieve && !bCanGiveupB;
            if (bIsWorldA != bIsWorldB)
            {
                if (bIsWorldA) return nBigger;
                if (bIsWorldB) return -nBigger;
            }

            // bCanGiveupA and bCanGiveupB stay false unless a ParallelAchieve task is in the pair.
            // Two DELEGATION tasks alone are therefore never separated by this step.
            bIsWorldA = a.eTaskType == E_TaskType.DELEGATION && bCanGiveupA;
            bIsWorldB = b.eTaskType == E_TaskType.DELEGATION && bCanGiveupB;
            if (bIsWorldA != bIsWorldB)
            {
                if (bIsWorldA) return nBigger;
                if (bIsWorldB) return -nBigger;
            }

            bIsWorldA = a.eTaskType == E_TaskType.INSTANCE;
            bIsWorldB = b.eTaskType == E_TaskType.INSTANCE;
            if (bIsWorldA != bIsWorldB)
            {
                if (bIsWorldA) return nBigger;
                if (bIsWorldB) return -nBigger;
            }

            return 0;
        }

        private bool IsContain(int nTaskId)
        {
            if (arrTask != null)
            {
                for (int i = 0; i < arrTask.Length; i++)
                {
                    if (arrTask[i] == nTaskId)
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        private int[] arrTask = new int[] { 2001, 3001, 4001, 5001, 5002, 5003 };
        /// <summary>
        /// Shared instance. Compare reads no instance state, so one object serves every sort.
        /// </summary>
        public static TaskCompare Instance = new TaskCompare();
    }

    class TaskCompareByID : IComparer<CTaskInfo>
    {
        public int Compare(CTaskInfo a, CTaskInfo b)
        {
            // Ascending by nTaskId, from the sign of the difference.
            return a.nTaskId - b.nTaskId;
        }

        public static TaskCompareByID Instance = new TaskCompareByID();
    }

    public class CTaskInfo
    {
        public DelegateUpdate EventUpdate;

        private TaskTemplate _aTaskData;
        /// <summary>
        /// Looks the template up by nTaskId on every read and does not cache it across reads. Ids
        /// with no template give null, so every caller below checks for null before using it.
        /// </summary>
        public TaskTemplate aTaskData
        {
            get
            {
                if (_aTaskData == null)
                {
                    _aTaskData = null;
                }
                AData<TaskTemplate>.Dict.TryGetValue(nTaskId, out _aTaskData);
                return _aTaskData;
            }
        }
        /// <summary>
        /// True only when a template exists and its successCondData.navPripority is positive.
        /// </summary>
        public bool bOpenProjector
        {
            get
            {
                return aTaskData != null && aTaskData.successCondData != null &&
                    aTaskData.successCondData.navPripority > 0;
            }
        }

        public int nTaskId;
        public int nParentTaskId;

        /// <summary>
        /// The value -1 means not yet computed. GetNpcGroup fills it, and Update resets it to -1
        /// because status and template data may have changed.
        /// </summary>
        private int nNpcGroup = -1;

        public bool bHave = true;

        public E_TaskStatus eStatus;
        public int nQuality;
        public int nProcessStep;
        public int nCreateTime;
        public int nEndTime;
        public int nLevel;
        public E_TaskType eTaskType = E_TaskType.None;

        public CTaskInfo()
        {
        }

        /// <summary>
        /// Identity fields (id, parent, type, quality) are set only here, and Update refreshes the
        /// rest. EventUpdate has no subscribers yet, so this Update call raises nothing.
        /// </summary>
        public CTaskInfo(message.TaskInfo aTaskInfo)
        {
            nTaskId = aTaskInfo.id;
            nParentTaskId = aTaskInfo.parentId;
            eTaskType = (E_TaskType)aTaskInfo.taskType;
            nQuality = aTaskInfo.taskQuality;
            this.Update(aTaskInfo);
        }

        /// <summary>
        /// Computed at most once per Update. It is the template's successType.groupId, or 0 when
        /// any link in that chain is missing, so callers never see -1.
        /// </summary>
        public int GetNpcGroup()
        {
            if (nNpcGroup == -1)
            {
                if (aTaskData != null && aTaskData.successCondData != null && aTaskData.successCondData.successType != null)
                {
                    nNpcGroup = aTaskData.successCondData.successType.groupId;
                }
                else
                {
                    nNpcGroup = 0;
                }
            }
            return nNpcGroup;
        }

        public void Update(message.TaskInfo aTaskInfo)
        {
            eStatus = (E_TaskStatus)aTaskInfo.state;
            nProcessStep = aTaskInfo.progress;
            nCreateTime = aTaskInfo.createTime;
            // Turns the remaining time into an absolute tick: lastTime * 1000 plus the current
            // TickCount. For example, lastTime 60 at tick 5,000 gives 65,000.
            nEndTime = aTaskInfo.lastTime * 1000 + CTools.TickCount();
            nLevel = aTaskInfo.level;
            nNpcGroup = -1;

            if (EventUpdate != null)
            {
                EventUpdate();
            }
        }

        private List<CTaskInfo> m_ltChildTasks;
        public List<CTaskInfo> GetChildTasks()
        {
            return m_ltChildTasks;
        }


        private string m_strTarget;
        public string GetChildTaskTarget()
        {
            if (m_ltChildTasks != null && m_ltChildTasks.Count > 0)
            {
                for (int i = 0; i < m_ltChildTasks.Count; i++)
                {
                    return m_ltChildTasks[i]._GetText() + "\n";
                }
            }
            return null;
        }

        /// <summary>
        /// Creates the child list on first use. Duplicates are not checked, so the same child can
        /// be added more than once.
        /// </summary>
        public void AddChildTask(CTaskInfo aChildTask)
        {
            if (m_ltChildTasks == null)
            {
                m_ltChildTasks = new List<CTaskInfo>();
            }
            m_ltChildTasks.Add(aChildTask);
            if (EventUpdate != null)
            {
                EventUpdate();
            }
        }

        /// <summary>
        /// Removes only the first child that is the same object (reference equality), and raises
        /// EventUpdate only when something was removed. A null list or an absent child is a no-op.
        /// </summary>
        public void RemoveChildTask(CTaskInfo aChildTask)
        {
            if (m_ltChildTasks == null)
            {
                return;
            }

            for (int i = 0; i < m_ltChildTasks.Count; i++)
            {
                if (m_ltChildTasks[i] == aChildTask)
                {
                    m_ltChildTasks.RemoveAt(i);
                    if (EventUpdate != null)
                    {
                        EventUpdate();
                    }
                    return;
                }
            }
        }

        /// <summary>
        /// Result buffer shared by every GetNpcTask call on this task.
        /// </summary>
        List<CTaskInfo> m_ltTaskNpcTmp = new List<CTaskInfo>();
        /// <summary>
        /// Returns this task first, then matching direct children in list order. The list returned
        /// is m_ltTaskNpcTmp itself, cleared and refilled on the next call, and the method returns
        /// null when nothing matches.
        /// </summary>
        public List<CTaskInfo> GetNpcTask(int nNpcId)
        {
            m_ltTaskNpcTmp.Clear();
            if (IsNpcOwner(nNpcId))
            {
                m_ltTaskNpcTmp.Add(this);
            }
            if (m_ltChildTasks != null)
            {
                for (int i = 0; i < m_ltChildTasks.Count; i++)
                {
                    if (m_ltChildTasks[i].IsNpcOwner(nNpcId))
                    {
                        m_ltTaskNpcTmp.Add(m_ltChildTasks[i]);
                    }
                }
            }
            if (m_ltTaskNpcTmp.Count > 0)
            {
                return m_ltTaskNpcTmp;
            }
            return null;
        }

        /// <summary>
        /// Ownership depends on status. CanAccept matches the trigger NPC, and Handing or CanSubmit
        /// matches the success NPC. Any other status, or missing template data, gives false. Both
        /// trigger and success data must exist even though each branch reads only one of them.
        /// </summary>
        public bool IsNpcOwner(int nNpcId)
        {
            if (aTaskData == null || aTaskData.triggerCondData == null 
                || aTaskData.successCondData == null)
            {
                return false;
            }
            if (eStatus == E_TaskStatus.CanAccept)
            {
                if (aTaskData.triggerCondData.triggerTypeData == null)
                {
                    return false;
                }
                return aTaskData.triggerCondData.triggerTypeData.npcId == nNpcId;
            }
            else if (eStatus == E_TaskStatus.Handing || eStatus == E_TaskStatus.CanSubmit)
            {
                if (aTaskData.successCondData.successType == null)
                {
                    return false;
                }
                return aTaskData.successCondData.successType.npcId == nNpcId;
            }

            return false;
        }

        /// <summary>
        /// A task counts as a parent when its template's propData has a positive subRandomTimes.
        /// </summary>
        public bool IsParentTask
        {
            get
            {
                return aTaskData != null && aTaskData.propData != null && aTaskData.propData.subRandomTimes > 0;
            }
        }

        /// <summary>
        /// Builder reused by _GetText, which empties it by setting Length to 0 at the start of each
        /// call.
        /// </summary>
        private System.Text.StringBuilder sb = new System.Text.StringBuilder();

        /// <summary>
        /// Returns one color tag for CanSubmit or Submited and another for every other status.
        /// </summary>
        private string GetColorCodeByStatus()
        {
            if (eStatus == E_TaskStatus.CanSubmit || eStatus == E_TaskStatus.Submited)
            {
                return "[23cb56]";
            }
            else
            {
                return "[e8e659]";
            }
        }

        /// <summary>
        /// Returns an empty string without full template data. CanAccept tasks show
        /// preTargetDefineTxt, and all others show GetTaskTargetDesc(). {color} becomes the status
        /// tag, {/color} becomes [-], and #current becomes nProcessStep. For example, "#current/5"
        /// at step 2 becomes "2/5".
        /// </summary>
        private string _GetText()
        {
            if (aTaskData == null || aTaskData.triggerCondData == null || aTaskData.successCondData == null)
            {
                return "";
            }
            sb.Length = 0;
            // This reads successCondData after the same null check made on triggerCondData.
            sb.Append(eStatus == E_TaskStatus.CanAccept ? aTaskData.successCondData.preTargetDefineTxt : aTaskData.successCondData.GetTaskTargetDesc());
            sb.Replace("{color}", GetColorCodeByStatus());
            sb.Replace("{/color}", "[-]");
            sb.Replace("#current", nProcessStep.ToString());
            return sb.ToString();
        }

        public string GetTarget()
        {
            // Keeps the latest text in m_strTarget as well as returning it.
            m_strTarget = _GetText();
            return m_strTarget;
        }

        public delegate void DelegateUpdate();
    }
}
