/*
 * Models one dungeon: its definition looked up by DungeonId, the nodes added with AddNode, and the
 * events attached to those nodes. Events must already be in m_arrDungeonEvent before AddNode is
 * called, because a node picks up matching events only when it is created. Lines and DummyLinks
 * rebuild shared lists on each read, and DummyLinks excludes whatever indices Lines last stored,
 * so Lines should be read first. Setting DungeonId also refills the static theHappenValues
 * thresholds, which every instance shares and CDungeonNodeInfo reads.
 */
using System;
using System.Collections.Generic;
using RENLABEX.Data;
using UnityEngine;
using LiteExtra;

namespace RENLABEX.Game
{
    /// <summary>
    /// Describes a road line of the definition that is not in the active list, and records whether
    /// the queried node is its start.
    /// </summary>
    public class CDungeonDummyLineInfo
    {
        public int LineIndex = 0;
        public bool IsStarNode = true;
    }
    /// <summary>
    /// 地宫相关信息(相当于副本/关卡的数据结构)
    /// </summary>
    public class CDungeonInfo
    {
        private DungeonData m_aData;
        private int m_nId;
        private bool m_isOpen;
        public int DungeonId
        {
            get { return m_nId; }
            set 
            { 
                m_nId = value;
                // On a miss TryGetValue leaves m_aData null, and the static thresholds keep
                // whatever the last found dungeon set.
                if(AData<DungeonData>.Dict.TryGetValue(m_nId, out m_aData))
                {
                    GetTheHappenValues(m_aData);
                }
            }
        }

        public DungeonData aDungeonData
        {
            get
            {
                if (null == m_aData)
                {
                    AData<DungeonData>.Dict.TryGetValue(m_nId, out m_aData);
                }

                return m_aData;
            }
        }

        private int m_viewable_size = -1;
        /// <summary>
        /// 视野的大小
        /// </summary>
        public int GetViewableSize(int worldID)
        {
            // The first successful lookup is stored and returned on later calls without consulting
            // worldID again; a failed lookup keeps -1 and is retried on the next call.
            if(m_viewable_size == -1)
            {
                WorldDungeonData _WorldData = null;
                if (AData<WorldDungeonData>.Dict.TryGetValue(GetDungeonId(worldID), out _WorldData))
                {
                    m_viewable_size = _WorldData.viewable_size;
                }
            }

            return m_viewable_size;
        }

        private int GetDungeonId(int worldID)
        {
            // Returns the WorldId of the first node whose world entry has the given nWorldId, or
            // -1; each node's entry is read from the dictionary by indexer.
            for (int i = 0; i < m_ltNodes.Count; i++)
            {
                if (AData<WorldDungeonData>.Dict[m_ltNodes[i].WorldId].nWorldId == worldID)
                {
                    return m_ltNodes[i].WorldId;
                }
            }
            return -1;
        }
       
        public bool IsOpen
        {
            get { return m_isOpen; }
            set { m_isOpen = value; }
        }

        private List<CDungeonNodeInfo> m_ltNodes = new List<CDungeonNodeInfo>();
        /// <summary>
        /// 节点列表
        /// </summary>
        public List<CDungeonNodeInfo> Nodes
        {
            get { return m_ltNodes; }
        }

        private List<int> m_ltLinks = new List<int>();
        public List<CDungeonEvent> m_arrDungeonEvent = new List<CDungeonEvent>();
        /// <summary>
        /// 该关卡下有多少条连线被激活
        /// </summary>
        public List<int> Lines
        {
            get
            {
                // Every ordered pair of nodes is tested, including a node with itself, and the
                // first matching road line index for each pair is added; the same list instance is
                // cleared and returned on every read.
                m_ltLinks.Clear();
                for (int i = 0; i < m_ltNodes.Count; i++ )
                {
                    for(int j=0;j< m_ltNodes.Count; j++)
                    {
                        int index = CheckNewLine(m_ltNodes[i].Id, m_ltNodes[j].Id);
                        if (index >= 0)
                        {
                            m_ltLinks.Add(index);
                        }
                    }
                }
                return m_ltLinks;
            }
        }

        private List<CDungeonDummyLineInfo> m_ltDummyLinks = new List<CDungeonDummyLineInfo>();
        /// <summary>
        /// 该关卡下有多少条假选项
        /// </summary>
        public List<CDungeonDummyLineInfo> DummyLinks
        {
            get
            {
                // Each node's candidate lines are copied out at once because CheckIsDummyLine
                // clears and reuses one list on its next call.
                m_ltDummyLinks.Clear();
                for (int i = 0; i < m_ltNodes.Count; i++)
                {
                    List<CDungeonDummyLineInfo> lineInfoList = CheckIsDummyLine(m_ltNodes[i].Id);
                    if (lineInfoList != null)
                    {
                        for (int j = 0; j < lineInfoList.Count; j++)
                        {
                            m_ltDummyLinks.Add(lineInfoList[j]);
                        }
                    }
                }
                return m_ltDummyLinks;
            }
        }

        /// <summary>
        /// 给入口节点指定所连需要激活的线段Index
        /// </summary>
        /// <param name="nNodeId"></param>
        /// <returns></returns>
        private int CheckNewLine(int nNodeId, int nOther)
        {
            // Returns the index of the first road line whose IsActive accepts the node pair, or -1
            // when the definition, road or line array is missing.
            if (null == m_aData || null == m_aData.road || null == m_aData.road.line)
            {
                return -1;
            }
            for (int i = 0; i < m_aData.road.line.Length; i++)
            {
                if (m_aData.road.line[i].IsActive(nNodeId, nOther))
                {
                    return i;
                }
            }
            return -1;
        }

        private List<CDungeonDummyLineInfo> tmpCheckList;
        private List<CDungeonDummyLineInfo> CheckIsDummyLine(int nNodeId)
        {
            if (null == m_aData || null == m_aData.road || null == m_aData.road.line)
            {
                return null;
            }
            if (tmpCheckList == null)
            {
                tmpCheckList = new List<CDungeonDummyLineInfo>();
            }
            else
            {
                tmpCheckList.Clear();
            }
            for (int i = 0; i < m_aData.road.line.Length; i++)
            {
                // Lines stored by the last Lines read are skipped. A one-way line matches only at
                // its start node, so IsStarNode is always true there; a two-way line matches at
                // either end, and IsStarNode records which end.
                if (m_ltLinks == null || !m_ltLinks.Contains(i))
                {
                    if (m_aData.road.line[i].Type == RENLABEX.Data.E_DungeonLineType.OneWay)
                    {
                        if (m_aData.road.line[i].StartNode == nNodeId)
                        {
                            CDungeonDummyLineInfo dummyLineInfo = new CDungeonDummyLineInfo();
                            dummyLineInfo.LineIndex = i;
                            dummyLineInfo.IsStarNode = m_aData.road.line[i].StartNode == nNodeId;
                            tmpCheckList.Add(dummyLineInfo);
                        }
     
                    }
                    else if (m_aData.road.line[i].Type == RENLABEX.Data.E_DungeonLineType.TwoWay)
                    {
                        if (m_aData.road.line[i].StartNode == nNodeId || m_aData.road.line[i].EndNode == nNodeId)
                        {
                            CDungeonDummyLineInfo dummyLineInfo = new CDungeonDummyLineInfo();
                            dummyLineInfo.LineIndex = i;
                            dummyLineInfo.IsStarNode = m_aData.road.line[i].StartNode == nNodeId;
                            tmpCheckList.Add(dummyLineInfo);
                        }
                    }
                }
            }
            // The returned list is the shared tmpCheckList, valid only until the next call.
            return tmpCheckList;
        }

        /// <summary>
        /// 增加节点
        /// </summary>
        /// <param name="nNodeId">节点ID</param>
        /// <param name="nWorldId">节点所在世界ID</param>
        /// <param name="ltEvent">节点可触发的事件列表(前进之后)</param>
        public void AddNode(int nNodeId, int nWorldId, int ServerWorldId, IList<CDungeonEvent> ltEvent, ref CDungeonNodeInfo _myInfo)
        {
            CDungeonNodeInfo aNode = new CDungeonNodeInfo();
            aNode.Id = nNodeId;
            aNode.WorldId = nWorldId;
            aNode.ServerWorldId = ServerWorldId;
            _AddEvent(aNode, ltEvent);
            // The new node is handed back through the ref argument as well as stored in Nodes.
            _myInfo = aNode;

            m_ltNodes.Add(aNode);
        }

        /// <summary>
        /// 为节点添加事件
        /// </summary>
        /// <param name="aNode"></param>
        /// <param name="ltEvent"></param>
        public void _AddEvent(CDungeonNodeInfo aNode, IList<CDungeonEvent> ltEvent)
        {
            // Attaches every event in m_arrDungeonEvent whose NodeID equals the node id, in list
            // order; each AddEvent raises the node's update callback.
            for (int i = 0; i < m_arrDungeonEvent.Count; i++)
            {
                if (aNode.Id == m_arrDungeonEvent[i].NodeID)
                {
                    aNode.AddEvent(m_arrDungeonEvent[i]);
                }
            }
        }


        /// <summary>
        /// 获取节点
        /// </summary>
        /// <param name="nNodeId">节点ID</param>
        /// <returns>节点信息</returns>
        public CDungeonNodeInfo GetNode(int nNodeId)
        {
            // Linear search returning the first node with the id, or null.
            for (int i = 0; i < m_ltNodes.Count; i++)
            {
                if (m_ltNodes[i].Id == nNodeId)
                {
                    return m_ltNodes[i];
                }
            }
            return null;
        }

        public List<CDungeonNodeInfo> m_ltEnterNode = new List<CDungeonNodeInfo>();
        /// <summary>
        /// 获取所有地宫入口节点的信息
        /// </summary>
        /// <returns>地宫入口节点列表</returns>
        public List<CDungeonNodeInfo> EnterNodes
        {
            get
            {
                // A node counts as an entrance when its WorldId has a world entry marked IsPortal;
                // null nodes and nodes without an entry are skipped. The shared list is rebuilt on
                // each read.
                m_ltEnterNode.Clear();
                for (int i = 0; i < m_ltNodes.Count; i++)
                {
                    if (m_ltNodes[i] == null)
                        continue;

                    WorldDungeonData aData;
                    if (AData<WorldDungeonData>.Dict.TryGetValue(m_ltNodes[i].WorldId, out aData))
                    {
                        if (aData.IsPortal)
                        {
                            m_ltEnterNode.Add(m_ltNodes[i]);
                        }
                    }
                }
                return m_ltEnterNode;
            }
        }


        private int TheDungeonEventCount_Max = -1;
        public int DungeonEventCount_Max
        {
            get
            {
                return TheDungeonEventCount_Max;
            }
        }
        /// <summary>
        /// 触栗发生的阈值
        /// </summary>
        public static List<int> theHappenValues = new List<int>();

        CDungeonEvent GetTheHappyEvent(int _eventID)
        {
            // Searches the nodes in order, and each node's sorted Events, for the id; when nothing
            // matches, a fresh event with default fields is returned instead of null.
            CDungeonEvent _tmpEvent = new CDungeonEvent();
            bool isFind = false;
            for (int i = 0; i < m_ltNodes.Count; i++)
            {
                for (int j = 0; j < m_ltNodes[i].Events.Count; j++)
                {
                    if (m_ltNodes[i].Events[j].Id == _eventID)
                    {
                        _tmpEvent = m_ltNodes[i].Events[j];
                        isFind = true;
                        break;
                    }
                }
                if (isFind)
                {
                    break;
                }
            }
            return _tmpEvent;
        }

        void GetTheHappenValues(DungeonData _data)
        {
            // Thresholds are the nCurScore of each score event, in definition order: scores 10, 20
            // and 30 give the list [10, 20, 30] and a maximum event count of 3. Without score
            // events the list stays empty, and the total score and count keep their previous
            // values.
            theHappenValues.Clear();
            if (_data.arrScoreEvent != null)
            {
                for (int i = 0; i < _data.arrScoreEvent.Length; i++)
                {
                    theHappenValues.Add(_data.arrScoreEvent[i].nCurScore);
                }
                theFinilyValue = _data.score_totle;
                TheDungeonEventCount_Max = theHappenValues.Count;
            }
        }
        /// <summary>
        /// 地宫的最终分值
        /// </summary>
        public int theFinilyValue = -1;
    }
}
