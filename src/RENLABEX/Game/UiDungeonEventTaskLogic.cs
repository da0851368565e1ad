/*
 * Builds the dungeon's right-hand story-task panel. The two-argument Open collects matching events
 * from the given nodes and sorts them by priority, then id. Only when at least one event matches
 * does it store the state data and call the parameterless Open, which registers the window prefab
 * and two item prefabs before the base Open runs. Read-only properties expose the collected list
 * and state. GetDungeonEventNode maps an event id back to its node in the play module's current
 * dungeon, and GetTaskInfoState resolves an event's start mission through the task logic; both
 * return null when nothing is found.
 */
using RENLABEX.Data;
using System.Collections.Generic;
using RENLABEX.Ui;

namespace RENLABEX.Game
{
    //add 副本界面剧情信息
    /// <summary>
    /// 副本右侧剧情相关任务面板
    /// </summary>
    public class UiDungeonEventTaskLogic : BomberUiLogicBase
    {
        /// <summary>
        /// The window prefab is registered as TUiResourceType.EUi, while the list-item and
        /// reward-item prefabs below are registered as EPanel.
        /// </summary>
        private const string const_strDungeonEventTaskPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_Digong_DramaTaskWindow/ui_Digong_DramaTaskWindow.prefab";
        public const string const_strDungeonEventTaskListItemPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_Digong_DramaTaskWindow/DramaTask_tasklistModel.prefab";
        public const string const_strDungeonRewardsItemPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_commonItem/commonItem_SmallItemModel.prefab";

        /// <summary>
        /// Set only by the constructor and used by both lookup methods, which reach the dungeon
        /// through LogicDungeon and tasks through LogicTask.
        /// </summary>
        private CMoudlePlay m_iMoudlePlay;
        /// <summary>
        /// 副本模块
        /// </summary>
        public CMoudlePlay MoudlePlay
        {
            get
            {
                return m_iMoudlePlay;
            }
        }
        //副本剧情数据
        private List<CDungeonEvent> m_ltDungeonEvent = new List<CDungeonEvent>();
        //副本状态数据
        private DungeonEventData m_aDungeonEventData;
        /// <summary>
        /// The module is not null-checked here, so a null module surfaces later as an exception in
        /// GetDungeonEventNode or in GetTaskInfoState for a non-null event.
        /// </summary>
        public UiDungeonEventTaskLogic(CMoudlePlay iMoudlePlay)
        {
            this.m_iMoudlePlay = iMoudlePlay;
        }

        public override void Open()
        {
            // The resources are registered on every call, and the base Open runs only after all
            // three are listed.
            AddNeedResources(const_strDungeonEventTaskPath, TUiResourceType.EUi, false);
            AddNeedResources(const_strDungeonEventTaskListItemPath, TUiResourceType.EPanel, false);
            AddNeedResources(const_strDungeonRewardsItemPath, TUiResourceType.EPanel, false);
            base.Open();
        }
        /// <summary>
        /// 副本剧情数据
        /// </summary>
        public List<CDungeonEvent> ltDungeonEvent
        {
            get
            {
                return m_ltDungeonEvent;
            }
        }
        /// <summary>
        /// 副本剧情 状态 数据
        /// </summary>
        public DungeonEventData aDungeonEventData
        {
            get
            {
                return m_aDungeonEventData;
            }
        }
        /// <summary>
        /// 打开副本剧情 图标
        /// </summary>
        /// <param name="ltDungeonModeInfos">副本关卡数据</param>
        /// <param name="aDungeonEventData">副本状态数据</param>
        public void Open(List<CDungeonNodeInfo> ltDungeonModeInfos, DungeonEventData aDungeonEventData)
        {
            // Collects every story event (type 100) across all nodes. With no nodes or no matching
            // events the panel is never opened.
            if (ltDungeonModeInfos != null && ltDungeonModeInfos.Count > 0)
            {
                m_ltDungeonEvent.Clear();
                for (int iIndex = 0; iIndex < ltDungeonModeInfos.Count; iIndex++)
                {
                    if (ltDungeonModeInfos[iIndex].Events != null && ltDungeonModeInfos[iIndex].Events.Count > 0)
                    {
                        for (int iEventIndex = 0; iEventIndex < ltDungeonModeInfos[iIndex].Events.Count; iEventIndex++)
                        {
                            if (ltDungeonModeInfos[iIndex].Events[iEventIndex].Data.nEventType == 100)
                            {
                                // The list is cleared before collecting, so calling Open again
                                // rebuilds it without duplicates.
                                m_ltDungeonEvent.Add(ltDungeonModeInfos[iIndex].Events[iEventIndex]);
                            }
                        }
                    }
                }
                if (m_ltDungeonEvent != null && m_ltDungeonEvent.Count > 0)
                {
                    // The comparison puts lower priority values first and breaks ties by id, so
                    // the order is repeatable even though List.Sort is not stable.
                    m_ltDungeonEvent.Sort(SortDungeonEvent);//根据权重排序
                    // The state data is stored only when the panel actually opens. Otherwise the
                    // previous value is kept.
                    this.m_aDungeonEventData = aDungeonEventData;
                    // This calls the parameterless override, which registers the prefabs, not this
                    // overload.
                    Open();
                }
            }
        }
        /// <summary>
        /// 剧情事件排序 排序
        /// </summary>
        /// <param name="x"></param>
        /// <param name="y"></param>
        /// <returns></returns>
        private int SortDungeonEvent(CDungeonEvent x, CDungeonEvent y)
        {
            // Only 1, -1 or 0 is returned. For example, priorities 2 and 5 put the priority 2
            // event first, and equal priority 3 with ids 7 and 4 puts id 4 first.
            int sortnum = 1;
            if (x.Data.priority > y.Data.priority)
            {
                return sortnum;
            }
            else if (x.Data.priority < y.Data.priority)
            {
                return -sortnum;
            }
            else
            {
                if (x.Data.iId > y.Data.iId)
                {
                    return sortnum;
                }
                else if (x.Data.iId < y.Data.iId)
                {
                    return -sortnum;
                }else
                    return 0;
            }
        }
        /// <summary>
        /// 根据事件获得关卡
        /// </summary>
        /// <param name="nEventId"></param>
        /// <returns></returns>
        public CDungeonNodeInfo GetDungeonEventNode(int nEventId)
        {
            // The search runs over the play module's current dungeon info, not the nodes passed to
            // Open. It returns the first node in node order that holds an event whose Id equals
            // nEventId.
            if (m_iMoudlePlay.LogicDungeon.DungeonInfo != null && m_iMoudlePlay.LogicDungeon.DungeonInfo.Nodes != null && m_iMoudlePlay.LogicDungeon.DungeonInfo.Nodes.Count > 0)
            {
                for (int i = 0; i < m_iMoudlePlay.LogicDungeon.DungeonInfo.Nodes.Count; i++)
                {
                    if (m_iMoudlePlay.LogicDungeon.DungeonInfo.Nodes[i].Events != null && m_iMoudlePlay.LogicDungeon.DungeonInfo.Nodes[i].Events.Count > 0)
                    {
                        for (int j = 0; j < m_iMoudlePlay.LogicDungeon.DungeonInfo.Nodes[i].Events.Count; j++)
                        {
                            if (m_iMoudlePlay.LogicDungeon.DungeonInfo.Nodes[i].Events[j].Id == nEventId)
                            {
                                return m_iMoudlePlay.LogicDungeon.DungeonInfo.Nodes[i];
                            }
                        }
                    }
                }
            }
            // This is reached when the dungeon info or its nodes are missing or empty, or when no
            // event matches.
            return null;
        }
        /// <summary>
        /// 获得事件关联任务
        /// </summary>
        /// <param name="aDungeonEvent"></param>
        public CTaskInfo GetTaskInfoState(CDungeonEvent aDungeonEvent)
        {
            // A null event returns null without touching the task logic.
            if (aDungeonEvent != null)
            {
                // The task is found through the event data's start_mission id, so the result is
                // whatever GetTaskInfoById returns for that id.
                return this.m_iMoudlePlay.LogicTask.GetTaskInfoById(aDungeonEvent.Data.start_mission);
            }
            return null;
        }
        public override void Close()
        {
            // Nothing is reset here, so the event list and state data keep their last values after
            // the panel closes.
            base.Close();
        }
    }
}
