/*
 * Keeps the left-side small task list in step with the task logic. InitLogic stores the
 * main-window logic, subscribes Setup and TaskDoingRefresh to its task events and builds the list.
 * _SetupPanel fills Cur_arrTasks (a pinned task first, or a dungeon progress placeholder plus
 * daily tasks while an open dungeon is active), sets the list control's cell count and refreshes
 * it. The list control then calls back through the interface methods to create, measure, place and
 * remove one panel per entry. After each rebuild TaskDoingRefresh marks the panel of the task
 * being done and plays its effects, with aUiSmallTaskDetialPanel and the two effect flags tracking
 * which panel holds them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using LiteCommon;

using RENLABEX.Data;
using RENLABEX.Game;
using RENLABEX.Net;

using UnityEngine;

namespace RENLABEX.Ui
{
    /// <summary> 小任务栏
    /// </summary>
    public class UiSmallTaskPanel : NGUIPanelBase, RENLABEXListNumControlComponents
    {
        /// <summary> UI多个item的显示列表
        /// </summary>
        public UITable m_uiTableTask;
        /// <summary> UI进度条
        /// </summary>
        public UIProgressBar m_uiProgressBarTask;

        /// <summary> item的base 高度
        /// </summary>
        [SerializeField]
        [HeaderAttribute("item的base 高度")]
        public int m_nBaseSpriteHight = 70;
        /// <summary>
        /// Scroll view that RefreshTable(object) resets to its start position after the table is
        /// repositioned.
        /// </summary>
        public UIScrollView m_uiScrollView;

        /// <summary>
        /// List control that asks this class for each cell through
        /// RENLABEXListNumControlComponents; Init binds it with SetUp(this).
        /// </summary>
        [SerializeField]
        [HeaderAttribute("任务列表")]
        public RENLABEXListNumControl m_uiListControl;

        /// <summary>
        /// Parent for the dungeon task-list panel that _SetupPanel creates while an open dungeon is
        /// active; when null, no such panel is added.
        /// </summary>
        [SerializeField]
        [HeaderAttribute("右边挂点")]
        public GameObject m_aHangingPoint;

        /// <summary>
        /// Set by InitLogic; Init, Release and most refresh paths dereference it, so InitLogic must
        /// run before them.
        /// </summary>
        UiMainWndLeftLogic m_uiMainWndLogic;
        /// <summary>
        /// Dungeon task-list panel under m_aHangingPoint, created once while in the dungeon and
        /// released and removed on leaving it.
        /// </summary>
        GameObject m_aHangingPointPanel;

        /// <summary>
        /// Set by DoNotMoveTheEffect; SetupObj compares entries against it by reference when
        /// building cells.
        /// </summary>
        CTaskInfo NotMoveCTaskInfo; //面板刷新后，通过CTaskInfo查找对应的panel，不让他移动
        /// <summary>
        /// Overwritten by TaskDoingRefresh and cleared by DoNotMoveTheEffect when a task is given;
        /// SetupObj selects the cell that matches it.
        /// </summary>
        CTaskInfo m_aLastTaskDo; //记住上次推动的任务防止刷新面板会闪

        /// <summary>
        /// TaskDoingUpFXKey goes with effect 91100229 and TaskDoingDownFXKey with 91100885; both
        /// are passed by ref to LoadUiEffect and RemoveUiEffect.
        /// </summary>
        bool TaskDoingUpFXKey;  //标记是否已经播放任务进行的特效
        bool TaskDoingDownFXKey;  //标记是否已经播放任务进行的特效
        /// <summary>
        /// Panel that currently holds the task-doing effects; RemoveTaskDoingFX removes them from
        /// this panel, so it must be updated before new effects load.
        /// </summary>
        UiSmallTaskDetialPanel aUiSmallTaskDetialPanel; //当前任务
        /// <summary>
        /// Id pinned to the top by TaskSetUp; zero means none, and _SetupPanel moves that task to
        /// index 0 on every rebuild while it is in the list.
        /// </summary>
        int SetUpID; //考虑活动任务置顶逻辑。。
        /// <summary>
        /// Entries actually shown, index-aligned with the cells: SetupObj(index) reads
        /// Cur_arrTasks[index].
        /// </summary>
        List<CTaskInfo> Cur_arrTasks;//关于任务进度特效
        /// <summary>
        /// Passed to UiDungeonProgressItemPanel.SetData for the dungeon placeholder row.
        /// </summary>
        float m_curProgress = 0;
        float m_nextProgress = 0;

        /// <summary>
        /// Set to true by SetupObj when it builds the dungeon placeholder row.
        /// </summary>
        private bool bTaskDungeon = false;

        /// <summary> 简单任务列表
        /// </summary>
        public void InitLogic(UiMainWndLeftLogic uiMainWndLogic)
        {

            // Must be stored before Init, which subscribes to task events through it.
            m_uiMainWndLogic = uiMainWndLogic;

            Init();

            // Builds the list once at start-up without waiting for a task update event.
            _SetupPanel();

            return ;
        }

        public override void Init()
        {
            // Registers this panel as the cell provider before any Refresh can ask for cells.
            m_uiListControl.SetUp(this);
            // Setup rebuilds only when the event reports a reorder; TaskDoingRefresh re-marks the
            // current task.
            m_uiMainWndLogic.MoudlePlay.LogicTask.EventTaskUpdate += Setup;
            m_uiMainWndLogic.MoudlePlay.LogicTask.EventTaskDoingRefresh += TaskDoingRefresh;
            base.Init();
        }

        public override void Release()
        {
            // Removes the same handlers Init added, so the task logic stops calling into a
            // released panel.
            m_uiMainWndLogic.MoudlePlay.LogicTask.EventTaskUpdate -= Setup;
            m_uiMainWndLogic.MoudlePlay.LogicTask.EventTaskDoingRefresh -= TaskDoingRefresh;
            base.Release();
        }

        private void OnSelfEnterScene()
        {
            base.OnSelfEnterScene();
            // Rebuilds after entering a scene, since the dungeon branch of _SetupPanel depends on
            // the current world and dungeon state.
            _SetupPanel();
        }

        /// <summary>
        /// 断线重连刷新
        /// </summary>
        public override void ReconnectRefresh()
        {
            // After reconnecting, the list is rebuilt and the task being done is marked again.
            base.ReconnectRefresh();
            _SetupPanel();
            TaskDoingRefresh(m_uiMainWndLogic.MoudlePlay.LogicTask.CurDoTask);
        }

        void ChangeTeamFollowState()
        {
            // Skips the refresh before InitLogic has run; following a team changes which lead-type
            // task TaskDoingRefresh selects.
            if (null != m_uiMainWndLogic)
                TaskDoingRefresh(m_uiMainWndLogic.MoudlePlay.LogicTask.CurDoTask);
        }


        public void OnUnionInvadeStateChange()
        {
            // A union invade state change triggers a full list rebuild.
            _SetupPanel();
        }

        void RemoveTaskDoingFX()
        {
            // Always clears, so callers remove both effects from the current holder.
            RemoveTaskDoingFX(true);
        }

        void RemoveTaskDoingFX(bool bClear)
        {
            // Does nothing unless bClear is set and a holder panel with an up-effect anchor
            // exists; both effects are removed from that anchor, with their flags passed by ref.
            if (bClear && aUiSmallTaskDetialPanel != null && aUiSmallTaskDetialPanel.m_objTaskDoingUpFX != null)
            {
                // 进行
                RemoveUiEffect(91100229, aUiSmallTaskDetialPanel.m_objTaskDoingUpFX.transform, ref TaskDoingUpFXKey);
                // 箭头
                RemoveUiEffect(91100885, aUiSmallTaskDetialPanel.m_objTaskDoingUpFX.transform, ref TaskDoingDownFXKey);
            }
        }

        void DoNotMoveTheEffect(CTaskInfo aTaskInfo)
        {
            // Stored before the null check, so passing null also clears the task that SetupObj
            // would otherwise match.
            NotMoveCTaskInfo = aTaskInfo;
            RemoveTaskDoingFX(true);
            // Null only clears the effects; SetUpSelectTaskDoing uses this to strip effects from a
            // panel.
            if (null == aTaskInfo)
                return;
            // Forgets the last pushed task so later rebuilds do not select it in place of
            // aTaskInfo.
            m_aLastTaskDo = null;
            if (null != m_uiListControl)
            {
                UiSmallTaskDetialPanel aUiSmallTaskDetialPanel = null;
                // Every used cell holding the same task object gets the arrow effect; the loop
                // does not stop at the first match.
                for (int i = 0; i < m_uiListControl.LtUsed.Count; ++i)
                {
                    aUiSmallTaskDetialPanel = m_uiListControl.LtUsed[i].GetComponent<UiSmallTaskDetialPanel>();
                    if (null == aUiSmallTaskDetialPanel)
                        continue;
                    if (aUiSmallTaskDetialPanel.TaskInfo == aTaskInfo)
                    {
                        DoNotMoveTheEffect(aUiSmallTaskDetialPanel, true);
                    }
                }

            }
        }

        //不需要移动了
        void DoNotMoveTheEffect(UiSmallTaskDetialPanel panel, bool key)
        {
            // Records the panel as the effect holder so the next RemoveTaskDoingFX clears from it.
            this.aUiSmallTaskDetialPanel = panel;
            if (null != panel.m_objTaskDoingUpFX)
            {
                // Only the arrow effect is loaded here; the progress effect comes from
                // SetUpSelectTaskDoing.
                LoadUiEffect(91100885, panel.m_objTaskDoingUpFX.transform, ref TaskDoingDownFXKey);
            }
        }

        //处理任务进行标志
        void TaskDoingRefresh(CTaskInfo aTaskInfo)
        {
            // Clears effects from the old holder before any cell is marked again.
            RemoveTaskDoingFX();
            // Remembered so cells built later by SetupObj can be matched against it.
            m_aLastTaskDo = aTaskInfo;
            if (null != m_uiListControl)
            {
                UiSmallTaskDetialPanel aUiSmallTaskDetialPanel = null;
                // Each used cell loses its auto tag, then is selected when IsSameTaskOrParent
                // matches it to m_aLastTaskDo; a lead-type cell is also selected whenever this
                // player is following a team.
                for (int i = 0; i < m_uiListControl.LtUsed.Count; ++i)
                {
                    aUiSmallTaskDetialPanel = m_uiListControl.LtUsed[i].GetComponent<UiSmallTaskDetialPanel>();
                    if (null == aUiSmallTaskDetialPanel)
                        continue;
                    aUiSmallTaskDetialPanel.SetAutoTaskTag(false);
                    // Cells without task data or prop data stay unselected.
                    if (null != aUiSmallTaskDetialPanel.TaskInfo && null != aUiSmallTaskDetialPanel.TaskInfo.aTaskData
                        && null != aUiSmallTaskDetialPanel.TaskInfo.aTaskData.propData)
                    {
                        // taskMark is read as E_SpecialTaskType; only E_SpecialTaskLead gets the
                        // team-follow rule.
                        E_SpecialTaskType aType = (E_SpecialTaskType)aUiSmallTaskDetialPanel.TaskInfo.aTaskData.propData.taskMark;
                        if (aType == E_SpecialTaskType.E_SpecialTaskLead)
                        {
                            if (m_uiMainWndLogic.MoudlePlay.TeamLogic.SelfIsFollow)
                            {
                                SetUpSelectTaskDoing(aUiSmallTaskDetialPanel);
                            }
                            else if (null != m_aLastTaskDo && CGameMaster.Instance.MoudlePlay.LogicTask.IsSameTaskOrParent(aUiSmallTaskDetialPanel.TaskInfo, m_aLastTaskDo))
                            {
                                SetUpSelectTaskDoing(aUiSmallTaskDetialPanel);
                            }
                        }
                        else
                        {
                            if (null != m_aLastTaskDo && CGameMaster.Instance.MoudlePlay.LogicTask.IsSameTaskOrParent(aUiSmallTaskDetialPanel.TaskInfo, m_aLastTaskDo))
                            {
                                SetUpSelectTaskDoing(aUiSmallTaskDetialPanel);
                            }
                        }
                    }
                }
            }
        }

        void SetUpSelectTaskDoing(UiSmallTaskDetialPanel panel)
        {
            // A null panel is ignored and the current effects stay where they are.
            if (null == panel)
                return;
            if (aUiSmallTaskDetialPanel != null)
            {
                // Clears effects from the previous holder before switching to the new one.
                DoNotMoveTheEffect((CTaskInfo)null);
            }
            this.aUiSmallTaskDetialPanel = panel;
            panel.SetSelectTaskPanel(true);
            // With the new panel now the holder, this clears NotMoveCTaskInfo and removes the
            // effects from it, so only the progress effect loaded below remains.
            DoNotMoveTheEffect((CTaskInfo)null);
            if (null != panel.m_objTaskDoingUpFX)
            {
                // 播放进行特效
                LoadUiEffect(91100229, panel.m_objTaskDoingUpFX.transform, ref TaskDoingUpFXKey);
            }
        }

        /// <summary>
        /// 更新，从任务数据事件调用
        /// </summary>
        void Setup(bool bReSorted)
        {
            // Updates that do not change the order skip the rebuild.
            if (false == bReSorted)
                return;
            _Setup();
            TaskDoingRefresh(m_uiMainWndLogic.MoudlePlay.LogicTask.CurDoTask);
        }


        /// <summary>
        /// Pins a task: stores its id in SetUpID and rebuilds with it first; zero or an id absent
        /// from the simple task list changes nothing.
        /// </summary>
        void TaskSetUp(int TaskID)
        {
            List<CTaskInfo> ltTaskShow = m_uiMainWndLogic.MoudlePlay.LogicTask.GetSimpleTaskList();
            if (TaskID != 0)
            {
                CTaskInfo FindTask = ltTaskShow.Find(p => p.nTaskId == TaskID);
                if (FindTask != null)
                {
                    SetUpID = TaskID;
                    ltTaskShow.Remove(FindTask);
                    ltTaskShow.Insert(0, FindTask);
                    _SetupPanel(ltTaskShow);
                    TaskDoingRefresh(m_uiMainWndLogic.MoudlePlay.LogicTask.CurDoTask);
                }
            }
        }

        void _Setup()
        {
            // Rebuilds from the simple task list held by the task logic.
            List<CTaskInfo> ltTaskShow = m_uiMainWndLogic.MoudlePlay.LogicTask.GetSimpleTaskList();
            //不改变排序，只改变值
            bool bChange = true;
            if (bChange)
            {
                _SetupPanel(ltTaskShow);
            }
        }

        /// <summary>
        /// A null argument fetches the simple task list from the task logic.
        /// </summary>
        void _SetupPanel(List<CTaskInfo> arrTasks = null)
        {
            if (null == arrTasks)
                arrTasks = m_uiMainWndLogic.MoudlePlay.LogicTask.GetSimpleTaskList();
            //活动任务置顶处理
            if (SetUpID != 0)
            {
                // Moves the pinned task to index 0, e.g. SetUpID 12 with ids [5, 12, 7] gives [12,
                // 5, 7]; a missing id leaves the order as is.
                CTaskInfo FindTask = arrTasks.Find(p => p.nTaskId == SetUpID);
                if (FindTask != null)
                {
                    arrTasks.Remove(FindTask);
                    arrTasks.Insert(0, FindTask);
                }
            }
            if (null != arrTasks)
            {
                // One list is reused across rebuilds and emptied first, so SetupObj never sees
                // stale entries.
                if (null == Cur_arrTasks)
                    Cur_arrTasks = new List<CTaskInfo>();

                Cur_arrTasks.Clear();
                // In an open dungeon whose world type is 2, the rows become a TaskDungeon
                // placeholder followed by the daily tasks, and arrTasks, pin included, is not
                // shown.
                if (null != m_uiMainWndLogic
                    && null != m_uiMainWndLogic.MoudlePlay.World
                     && null != m_uiMainWndLogic.MoudlePlay.World.DatWorldTemplate
                     && m_uiMainWndLogic.MoudlePlay.World.DatWorldTemplate.world_type == 2
                    && null != m_uiMainWndLogic.MoudlePlay.LogicDungeon.DungeonInfo
                     && m_uiMainWndLogic.MoudlePlay.LogicDungeon.DungeonInfo.IsOpen)
                {
                    // The placeholder sits at index 0, so SetupObj builds the progress row first.
                    Cur_arrTasks.Add(new TaskDungeon());
                    // The side panel is created once; later rebuilds inside the dungeon reuse it.
                    if (null != this.m_aHangingPoint && null == m_aHangingPointPanel)
                    {
                        // 任务列表
                        m_aHangingPointPanel = m_uiMainWndLogic.AddPanelWithPath(@"Assets/Source_UI/UISource/Source_Prefab/package_ui_mainLeftListwindow/mainLeftListwindow_DigongTaskModle_TaskList.prefab", this.m_aHangingPoint.transform);
                        if (null != m_aHangingPointPanel)
                        {
                            // Placed at the anchor's origin at unit scale.
                            m_aHangingPointPanel.transform.localPosition = Vector3.zero;
                            m_aHangingPointPanel.transform.localScale = Vector3.one;
                            UiSmallTaskRightPanel aDetailPanel = m_aHangingPointPanel.GetComponent<UiSmallTaskRightPanel>();
                            if (null != aDetailPanel)
                            {
                                // UiLogic is set before Init because the side panel's Init casts
                                // it to UiMainWndLeftLogic.
                                aDetailPanel.UiLogic = m_uiMainWndLogic;
                                aDetailPanel.Init();
                            }
                            else
                                m_uiMainWndLogic.RemovePanel(m_aHangingPointPanel);
                        }
                    }
                    // Daily tasks fill the rows after the placeholder.
                    CTaskListByType aa = m_uiMainWndLogic.MoudlePlay.LogicTask.GetTaskListByType(E_TaskType.E_TaskType_Dail);
                    Cur_arrTasks.AddRange(aa.ltTaskList);
                }
                else
                {
                    // Leaving the dungeon releases the side panel, which drops its task-update
                    // handler, before removing it.
                    if (null != m_aHangingPointPanel)
                    {
                        UiSmallTaskRightPanel aDetailPanel = m_aHangingPointPanel.GetComponent<UiSmallTaskRightPanel>();
                        if (null != aDetailPanel)
                        {
                            aDetailPanel.Release();
                        }
                        m_uiMainWndLogic.RemovePanel(m_aHangingPointPanel);
                        m_aHangingPointPanel = null;
                    }
                    // Outside the dungeon the rows are exactly arrTasks in its current order.
                    Cur_arrTasks.AddRange(arrTasks);
                }
                // Cells are rebuilt only while the list control is active in the hierarchy;
                // otherwise only Cur_arrTasks changes.
                if (null != m_uiListControl && m_uiListControl.gameObject.activeInHierarchy)
                {
                    m_uiListControl.CellCount = Cur_arrTasks.Count;
                    m_uiListControl.Refresh();
                }

            }
            // Marks the task being done on the freshly built cells.
            TaskDoingRefresh(CGameMaster.Instance.MoudlePlay.LogicTask.CurDoTask);
        }

        /// <summary>
        /// Called by world task panels when their task finishes; drops the first entry with the
        /// same id and refreshes without refetching from the task logic.
        /// </summary>
        void UpdateWorldTaskFinish(CTaskInfo aTaskInfo)
        {
            if (null != aTaskInfo && null != Cur_arrTasks && Cur_arrTasks.Count > 0)
            {
                for (int i = 0; i < Cur_arrTasks.Count; ++i)
                {
                    if (aTaskInfo.nTaskId == Cur_arrTasks[i].nTaskId)
                    {
                        Cur_arrTasks.RemoveAt(i);
                        break;
                    }
                }
            }
            // Refreshes even when no entry matched.
            RefreshTable();
        }


        void UpdateTask(CTaskInfo aTaskInfo)
        {
            if (null != Cur_arrTasks)
            {
                // Matched by reference; only a task still shown triggers a refresh of all cells.
                int ncount = Cur_arrTasks.IndexOf(aTaskInfo);
                if (ncount != -1 && null != m_uiListControl)
                {
                    m_uiListControl.Refresh();
                }
            }
        }

        public void RefreshAllTablePoint()
        {
            if (null != m_uiListControl)
            {
                m_uiListControl.Refresh();
            }
        }

        //刷新
        void RefreshTable()
        {
            m_uiListControl.Refresh();
        }

        //刷新
        void RefreshTable(object itarget)
        {
            // Stops callbacks this panel registered with TimeCallBack before laying out again.
            TimeCallBack.StopAllSelf(this);

            if (null != m_uiTableTask)
            {
                // Lays out the table first, then resets the scroll view to fit the new content.
                m_uiTableTask.Reposition();
            }

            if (m_uiScrollView != null)
            {
                m_uiScrollView.ResetPosition();
            }
        }

        void __RefreshUI()
        {
            UpdateTaskFinishCount();
        }
        void UpdateTaskFinishCount()
        {
        }



        #region 实现接口GCDListNumControlComponents


        /// <summary>
        /// Cell size is the background widget's size times its local scale, e.g. 300×70 at scale
        /// 1×1.2 gives 300×84; without a background it is the bounds of the widgets under the item,
        /// and zero without UiSmallTaskPanelParent.
        /// </summary>
        Vector2 RENLABEXListNumControlComponents.GetObjUiWidget(GameObject obj)
        {
            UiSmallTaskPanelParent aUiSmallTaskPanelParent = obj.GetComponent<UiSmallTaskPanelParent>();
            if (null == aUiSmallTaskPanelParent)
                return Vector2.zero;

            if (null != aUiSmallTaskPanelParent.m_uiBgSize)
            {
                return new Vector2(aUiSmallTaskPanelParent.m_uiBgSize.width * aUiSmallTaskPanelParent.m_uiBgSize.transform.localScale.x,
                    aUiSmallTaskPanelParent.m_uiBgSize.height * aUiSmallTaskPanelParent.m_uiBgSize.transform.localScale.y);
            }
            Bounds aBounds = NGUIMath.CalculateRelativeWidgetBounds(aUiSmallTaskPanelParent.transform);
            return new Vector2(aBounds.size.x, aBounds.size.y);
        }

        //具体的需要在不同的LTB下实现
        GameObject RENLABEXListNumControlComponents.SetupObj(int index)
        {
            // An index past the end or a null entry yields no cell.
            if (null == Cur_arrTasks || Cur_arrTasks.Count <= index)
                return null;

            CTaskInfo aTaskInfo = Cur_arrTasks[index];
            if (null == aTaskInfo)
                return null;

            GameObject aPanel = null;

            // Cells are taken from the list control by key (3 dungeon row, 1 ordinary task, 2
            // world task), and a prefab is instantiated only when Dequeue returns null.
            if (aTaskInfo is TaskDungeon)
            {
                bTaskDungeon = true;
                // 副本进度条
                aPanel = m_uiListControl.Dequeue(3);
                if (null == aPanel)
                {
                    aPanel = this.m_uiMainWndLogic.AddPanelWithPathAndLoacalData(@"Assets/Source_UI/UISource/Source_Prefab/package_ui_mainLeftListwindow/mainLeftListwindow_DigongTaskModle.prefab", this.m_uiTableTask.transform);
                }
                if (null != aPanel)
                {
                    UiDungeonProgressItemPanel aDetailPanel = aPanel.GetComponent<UiDungeonProgressItemPanel>();
                    if (null != aDetailPanel)
                    {
                        // Progress values come from m_curProgress and m_nextProgress.
                        aDetailPanel.SetData(m_curProgress, m_nextProgress, aTaskInfo as TaskDungeon);
                    }
                    else
                    {
                        // A panel without the expected component is removed and the cell is
                        // skipped.
                        m_uiMainWndLogic.RemovePanel(aPanel);
                        return null;
                    }
                }
            }
            else if (null != aTaskInfo.aTaskData && null != aTaskInfo.aTaskData.propData)
            {
                // Entries without task or prop data reach neither branch and return null.
                if (aTaskInfo.aTaskData.propData.eType != E_TaskType.WORLD)
                {
                    aPanel = m_uiListControl.Dequeue(1);
                    if (null == aPanel)
                    {
                        aPanel = m_uiMainWndLogic.AddPanelWithPathAndLoacalData(@"Assets/Source_UI/UISource/Source_Prefab/package_ui_mainLeftListwindow/mainLeftListwindow_task_TasklistModle.prefab", this.m_uiTableTask.transform);
                    }
                    if (null != aPanel)
                    {
                        UiSmallTaskDetialPanel aDetailPanel = aPanel.GetComponent<UiSmallTaskDetialPanel>();
                        if (null != aDetailPanel)
                        {
                            // The detail panel gets the logic, then UpdateTask as its change
                            // callback, then its task, before selection is decided.
                            aDetailPanel.UiLogic = m_uiMainWndLogic;
                            aDetailPanel.InitLogic(m_uiMainWndLogic);
                            aDetailPanel.EventUpdateTask = UpdateTask;
                            aDetailPanel.Setup(aTaskInfo);
                            // Priority: the NotMoveCTaskInfo task gets the arrow effect; else a
                            // task matching m_aLastTaskDo gets the progress effect; else a mark-4
                            // task gets it only when following or matching; every other task is
                            // deselected.
                            if (aTaskInfo == NotMoveCTaskInfo)
                            {
                                DoNotMoveTheEffect(aDetailPanel, true);
                                aDetailPanel.SetSelectTaskPanel(true);
                            }
                            else if (m_uiMainWndLogic.MoudlePlay.LogicTask.IsSameTaskOrParent(aTaskInfo, m_aLastTaskDo))
                            {
                                SetUpSelectTaskDoing(aDetailPanel);
                                aDetailPanel.SetSelectTaskPanel(true);
                            }
                            else if (aTaskInfo.aTaskData.propData.taskMark == 4)//统领任务
                            {
                                if (m_uiMainWndLogic.MoudlePlay.TeamLogic.SelfIsFollow)
                                {
                                    SetUpSelectTaskDoing(aDetailPanel);
                                    aDetailPanel.SetSelectTaskPanel(true);
                                }
                                else if (m_uiMainWndLogic.MoudlePlay.LogicTask.IsSameTaskOrParent(aTaskInfo, m_aLastTaskDo))
                                {
                                    SetUpSelectTaskDoing(aDetailPanel);
                                    aDetailPanel.SetSelectTaskPanel(true);
                                }
                                else
                                    aDetailPanel.SetSelectTaskPanel(false);
                            }
                            else
                                aDetailPanel.SetSelectTaskPanel(false);
                        }
                        else
                        {
                            BLog.E(@"Assets/Source_UI/UISource/Source_Prefab/package_ui_mainLeftListwindow/mainLeftListwindow_task_TasklistModle.prefabCan't Find <UiSmallTaskDetialPanel> Script");
                            m_uiMainWndLogic.RemovePanel(aPanel);
                            return null;
                        }
                    }
                }
                else
                {
                    aPanel = m_uiListControl.Dequeue(2);
                    if (null == aPanel)
                    {
                        aPanel = m_uiMainWndLogic.AddPanelWithPathAndLoacalData(@"Assets/Source_UI/UISource/Source_Prefab/package_ui_mainLeftListwindow/mainLeftListwindow_task_WorldTaskModle.prefab", this.m_uiTableTask.transform);
                    }
                    if (null != aPanel)
                    {
                        UiSmallWorldTaskPanel aDetailPanel = aPanel.GetComponent<UiSmallWorldTaskPanel>();
                        if (null != aDetailPanel)
                        {
                            // World task panels take the base UiLogic, not m_uiMainWndLogic.
                            aDetailPanel.UiLogic = base.UiLogic;
                            aDetailPanel.InitLogic(m_uiMainWndLogic);
                            aDetailPanel.Setup(aTaskInfo);
                            // Monitoring starts before the finish callback is assigned; a finish
                            // routes to UpdateWorldTaskFinish.
                            aDetailPanel.StartMonitorTaskChange();
                            aDetailPanel.EventWrorldTaskFinish = UpdateWorldTaskFinish;
                        }
                        else
                        {
                            m_uiMainWndLogic.RemovePanel(aPanel);
                            return null;
                        }
                    }
                }
            }
            // Also null when no panel could be created for the entry.
            return aPanel;
        }

        // 通过LTB
        void RENLABEXListNumControlComponents.RemoveObj(GameObject obj)
        {
            // Releases the item's own logic before its game object is removed through the base
            // UiLogic.
            UiSmallTaskPanelParent aUiSmallTaskPanelParent = obj.GetComponent<UiSmallTaskPanelParent>();
            if (null != aUiSmallTaskPanelParent)
            {
                aUiSmallTaskPanelParent.Release();
            }
            base.UiLogic.RemovePanel(obj);
        }

        Vector3 RENLABEXListNumControlComponents.GetPos(GameObject obj)
        {
            if (null == obj)
                return Vector3.zero;
            return obj.transform.localPosition;
        }

        int RENLABEXListNumControlComponents.GetObjUiType(GameObject obj)
        {
            // The item's small-task type as an int, or -1 when it lacks UiSmallTaskPanelParent.
            UiSmallTaskPanelParent aUiSmallTaskPanelParent = obj.GetComponent<UiSmallTaskPanelParent>();
            if (null != aUiSmallTaskPanelParent)
            {
                return (int)aUiSmallTaskPanelParent.GetSmallTaskType();
            }
            return -1;
        }

        /// <summary>
        /// Places the item, then sets SetPosTran to half the background's scaled height minus the
        /// background's local y, e.g. height 70, scale 1 and y -10 give 35 + 10 = 45.
        /// </summary>
        public void SetPos(GameObject obj, Vector3 pos)
        {
            UiSmallTaskPanelParent aUiSmallTaskPanelParent = obj.GetComponent<UiSmallTaskPanelParent>();
            if (null == aUiSmallTaskPanelParent || null == aUiSmallTaskPanelParent.m_uiBgSize)
            {
                obj.transform.localPosition = pos;
                return;
            }
            obj.transform.localPosition = pos;
            float fHeight = aUiSmallTaskPanelParent.m_uiBgSize.height * aUiSmallTaskPanelParent.m_uiBgSize.transform.localScale.y;
            float fBgY = aUiSmallTaskPanelParent.m_uiBgSize.transform.localPosition.y;
            if (null != aUiSmallTaskPanelParent.SetPosTran)
            {
                aUiSmallTaskPanelParent.SetPosTran.localPosition = new Vector3(0f, fHeight / 2f - fBgY);
            }
        }

        #endregion

        /// <summary> 副本进度条占位任务
        /// </summary>
        public class TaskDungeon : CTaskInfo
        {
        }
    }
}
