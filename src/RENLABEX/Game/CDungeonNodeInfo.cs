/*
 * Represents one dungeon node: its ids and the events placed on it, kept in a list that Events
 * sorts in place by priority on every read. Adding or removing events raises EventNodeUpdate.
 * GetTheEventOccurProgress maps a score to a threshold from the static list that CDungeonInfo
 * fills.
 */
using System;
using System.Collections.Generic;
using RENLABEX.Data;

namespace RENLABEX.Game
{
    /// <summary>
    /// 地宫节点
    /// </summary>
    public class CDungeonNodeInfo
    {
        public int Id
        {
            get;
            set;
        }
        public int WorldId
        {
            get;
            set;
        }
        public int ServerWorldId
        {
            get;
            set;
        }
        /// <summary>
        /// 获取该节点事件的数量(进度条中的某个点)
        /// </summary>
        public List<CDungeonEvent> Events
        {
            get 
            {
                // Sorting changes the stored list, so after any read of Events, GetEvent and
                // GetTaskEvent see priority order instead of insertion order.
                m_ltEvent.Sort(new Comparison<CDungeonEvent>(OnCompare));
                return m_ltEvent;
            }
        }

        // 优先级(1为最高级,数值越大优先级越低)
        private int OnCompare(CDungeonEvent x, CDungeonEvent y)
        {
            // Lower priority values sort first, with ties broken by lower Id. Priorities 2 and 1
            // put the priority-1 event first; two priority-3 events with ids 7 and 5 come out as
            // 5, then 7.
            if (x.Data.priority == y.Data.priority)
            {
                return x.Id - y.Id;
            }

            return x.Data.priority - y.Data.priority;
        }

        public DelegateNodeUpdate EventNodeUpdate;

        public delegate void DelegateNodeUpdate();

        private List<CDungeonEvent> m_ltEvent = new List<CDungeonEvent>();

        /// <summary>
        /// 添加新事件
        /// </summary>
        /// <param name="aEvent">新事件</param>
        public void AddEvent(CDungeonEvent aEvent)
        {
            if (null != aEvent)
            {
                m_ltEvent.Add(aEvent);
                if (null != EventNodeUpdate)
                {
                    EventNodeUpdate();
                }
            }
        }

        /// <summary>
        /// 删除某事件(某经过点)
        /// </summary>
        /// <param name="nEvent">要删的事件ID</param>
        public void RemoveEvent(int nEvent)
        {
            for (int i = 0; i < m_ltEvent.Count; i++)
            {
                if (m_ltEvent[i].Id == nEvent)
                {
                    m_ltEvent.RemoveAt(i);
                    // Stepping back after RemoveAt keeps the element that shifted into slot i from
                    // being skipped, so every event with the id is removed. The callback fires
                    // even when nothing matched.
                    i--;
                }
            }
            if (null != EventNodeUpdate)
            {
                EventNodeUpdate();
            }
        }

        /// <summary>
        /// 获取事件
        /// </summary>
        /// <param name="nEvent">获取ID</param>
        /// <returns>该事件</returns>
        public CDungeonEvent GetEvent(int nEvent)
        {
            for (int i = 0; i < m_ltEvent.Count; i++)
            {
                if (m_ltEvent[i].Id == nEvent)
                {
                    return m_ltEvent[i];
                }
            }
            return null;
        }

        public CDungeonEvent GetTaskEvent()
        {
            if (m_ltEvent != null && m_ltEvent.Count > 0)
            {
                for (int i = 0; i < m_ltEvent.Count; i++)
                {
                    // Returns the first event, in current list order, whose definition has event
                    // type 100, or null.
                    if (m_ltEvent[i].Data.nEventType == 100)
                    {
                        return m_ltEvent[i];
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// 根据当前事件的分值实时获取触发该事件的临界点
        /// </summary>
        /// <param name="CurProgerss">当分值</param>
        public int GetTheEventOccurProgress(int CurProgerss)
        {
            int _EventOccurValue = -1;
            // Walks the thresholds, keeping the last one below the score, and stops at an exact
            // match or at the first larger value. With [10, 20, 30], a score of 25 gives 20, a
            // score of 20 gives 20, and a score of 5 gives -1.
            for (int k = 0; k < CDungeonInfo.theHappenValues.Count; k++)
            {
                if (CurProgerss == CDungeonInfo.theHappenValues[k])
                {
                    _EventOccurValue = CurProgerss;
                    break;
                }
                else if (CurProgerss > CDungeonInfo.theHappenValues[k])
                {
                    _EventOccurValue = CDungeonInfo.theHappenValues[k];
                }
                else if (CurProgerss < CDungeonInfo.theHappenValues[k])
                {
                    break;
                }
            }
            return _EventOccurValue;
        }
    }
}
