/*
 * Single popup queue shared through aPopupManager. AddTask inserts a popup into a list kept in
 * descending m_ePopupType order, and it preempts the current popup only when the new one has a
 * strictly higher type. Update drops finished popups, starts the first unfinished one in list
 * order when nothing is current, and ticks the current one, so a paused popup resumes once higher
 * ones finish. Auto-pathing popups have their own entry point that first stops any earlier auto
 * popup, and Release stops and clears everything.
 */
using System.Collections.Generic;

namespace RENLABEX.Game.Manager
{

    /// <summary>
    /// 弹出窗口管理器
    /// --切场景后  弹出窗口 放在堆栈里，切回来时  再执行;
    /// --聊天（NPC对话）剧情 空岛天气 约法三章 
    /// </summary>
    public class PopupManager
    {
        private static PopupManager m_aPopupManager;
        public static PopupManager aPopupManager
        {
            get
            {
                if (m_aPopupManager == null)
                {
                    m_aPopupManager = new PopupManager();
                }
                return m_aPopupManager;
            }
        }

        public void Release()
        {
            for (int i = 0; i < m_PopupList.Count; i++)
            {
                // Only Runing or Pausing popups have opened UI to close; Pending and Finish ones
                // are dropped without hooks.
                if (m_PopupList[i].Status != PopupBase.E_STATUS.Pending && m_PopupList[i].Status != PopupBase.E_STATUS.Finish)
                {
                    m_PopupList[i].StopRun();
                }
            }
            m_PopupList.Clear();
            m_CurTask = null;
        }
        /// <summary>
        /// 增加弹出任务
        /// </summary>
        /// <param name="aPopupBase"></param>
        public void AddTask(PopupBase aPopupBase)
        {
            if (aPopupBase == null)
                return;
            m_PopupList.Add(aPopupBase);
            // The list is already sorted before each add, so one pass of PopupSort is enough to
            // place the new popup.
            PopupSort();
            if (m_CurTask !=null)
            {
                // Equal types never preempt: a new popup of the current popup's type waits behind
                // it.
                if (aPopupBase.m_ePopupType > m_CurTask.m_ePopupType)//新任务优先级高
                {
                    //暂停当前任务
                    m_CurTask.PauseRun();
                    // Clearing it lets StartPlay below start the first unfinished popup in list
                    // order; the paused one resumes later through StartRun, which calls Resume.
                    m_CurTask = null;
                }
            }
            if(m_CurTask==null)//当前没任务，播放
            {
                StartPlay();
            }

        }
        //开始播放
        void StartPlay()
        {
            if (m_PopupList.Count >0)
            {
                for (int i = 0; i < m_PopupList.Count; i++)
                {
                    if (m_PopupList[i] != null)
                    {
                        if (m_PopupList[i].Status != PopupBase.E_STATUS.Finish)
                        {
                            // StartRun calls Start for a Pending popup and Resume for one paused
                            // by preemption.
                            m_CurTask = m_PopupList[i];
                            m_CurTask.StartRun();
                            break;
                        }
                    }

                }
            }

        }
        /// <summary>
        /// 按优先级排序
        /// </summary>
        void PopupSort()
        {
            // One backward bubble pass: the new last element moves up past every smaller type and
            // stops below an equal one, so equal types keep arrival order. Example: types 3,1,1
            // plus a new 2 swap at the last two positions, giving 3,2,1,1.
            for (int i = m_PopupList.Count-1; i >0; i--)
            {
                if (m_PopupList[i].m_ePopupType>m_PopupList[i-1].m_ePopupType)
                {
                    PopupBase aautotask = m_PopupList[i];
                    m_PopupList[i] = m_PopupList[i - 1];
                    m_PopupList[i - 1] = aautotask;
                }
            }

        }
        /// <summary>
        /// 判断是否 已经有等待弹出任务
        /// </summary>
        /// <param name="ePopupType"></param>
        /// <returns></returns>
        public PopupBase IsTxistFight(E_Popup ePopupType)
        {
            if (m_PopupList !=null)
            {
                for (int i = 0; i < m_PopupList.Count; i++)
                {
                    // Returns the first popup of the type in any status, including a finished one
                    // not yet removed.
                    if (m_PopupList[i].m_ePopupType == ePopupType)
                        return m_PopupList[i];
                }
            }
            return null;
        }

        /// <summary>
        /// 删除 已结束任务
        /// </summary>
        void _RemoveFinishTask()
        {
            // Walking backward keeps RemoveAt from shifting unvisited entries; removing the
            // current popup clears m_CurTask so the next StartPlay can choose.
            for (int i = m_PopupList.Count - 1; i >= 0; i--)
            {
                if (m_PopupList[i].Status == PopupBase.E_STATUS.Finish)
                {
                    if (m_PopupList[i] == m_CurTask)
                    {
                        m_CurTask = null;
                    }
                    m_PopupList.RemoveAt(i);
                }
            }

        }

        #region 删除 自动任务
       
        /// <summary>
        /// 添加 自动寻路任务
        /// </summary>
        /// <param name="aCTaskInfo"></param>
        public void AddPopupTaskAuto(CTaskInfo aCTaskInfo)
        {
            // No auto-pathing popup is queued while the team logic reports IsFollowed.
            if (CGameMaster.Instance.MoudlePlay.TeamLogic.IsFollowed)
            {
                return;
            }
            // Earlier auto popups are stopped first; they stay in the list as Finish until Update
            // removes them.
            _RemoveAutoTask();
            PopupTaskAuto aPopupTaskAuto = new PopupTaskAuto();
            aPopupTaskAuto.m_ePopupType = E_Popup.AutoTask;
            aPopupTaskAuto.aCTaskInfo = aCTaskInfo;
            AddTask(aPopupTaskAuto);
        }

        /// <summary>
        /// 删除 自动任务
        /// </summary>
        void _RemoveAutoTask()
        {
            for (int i = 0; i < m_PopupList.Count; i++)
            {
                PopupTaskAuto aPopupTaskAuto = m_PopupList[i] as PopupTaskAuto;
                if (aPopupTaskAuto != null)
                {
                    if (aPopupTaskAuto.Status != PopupBase.E_STATUS.Finish)
                    {
                        aPopupTaskAuto.StopRun();
                    }

                    // No new popup is started here; the next Update picks one.
                    if (m_CurTask == aPopupTaskAuto)
                    {
                        m_CurTask = null;
                    }
                }
            }
        }
        /// <summary>
        /// 移除 当前自动任务
        /// </summary>
        public void RemoveAutoTask()
        {
            _RemoveAutoTask();
        }
        #endregion

        public void Update()
        {
            if (m_PopupList.Count>0)
            {
                // Finished popups are purged before the null check, so a popup that has just
                // finished is replaced on the same call.
                _RemoveFinishTask();
                if (m_CurTask==null)
                {
                    StartPlay();
                }
            }
            if (m_CurTask !=null)
            {
                m_CurTask.Update();
            }
        }

        #region 队列执行内容

        /// <summary>
        /// 弹出任务队列
        /// </summary>
        List<PopupBase> m_PopupList = new System.Collections.Generic.List<PopupBase>();
        /// <summary>
        /// Only StartPlay assigns it; null means nothing is playing.
        /// </summary>
        PopupBase m_CurTask;//当前任务
        /// <summary>
        /// 正在执行任务
        /// </summary>
        public int Count
        {
            get
            {
                if (m_PopupList == null)
                    return 0;
                // Counts every popup not yet Finish, including Pending and paused ones.
                int iCount = 0;
                for (int i = 0; i < m_PopupList.Count; i++)
                {
                    if (m_PopupList[i].Status != PopupBase.E_STATUS.Finish)
                    {
                        iCount++;
                    }
                }
                   
                return iCount;
            }
        }
        #endregion
    }
}
