/*
 * Holds the client-side state of a personal dungeon: per-grade summaries, one dungeon's progress
 * and targets taken from server messages, its nodes with their events, and the config lines
 * between nodes. Config rows are looked up by id in the LiteExtra.AData tables and cached in
 * fields the first time they are found. AddNode attaches events from m_arrDungeonEvent by NodeId,
 * so that list must be filled before nodes are added. DummyLinks skips the line indices held in
 * m_ltLinks, which only Lines refills, so Lines has to be read first for that filter to match the
 * current nodes.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

using UnityEngine;

using RENLABEX.Data;

namespace RENLABEX.Game
{
    /// <summary>
    /// One event placed on a dungeon node, with its config row resolved from Id.
    /// </summary>
    public class CPersonalDungeonEvent
    {
        PersonalDungeonTargetData m_aData;

        public int Id { get; set; }
        public PersonalDungeonTargetData Data
        {
            get
            {
                // The lookup runs only while the cached row is null, so an Id missing from the
                // table repeats the lookup and the error log on every read.
                if (m_aData == null)
                    LiteExtra.AData<PersonalDungeonTargetData>.Dict.TryGetValue(Id, out m_aData);
                if (m_aData == null)
                    Debug.LogError("地宫事件数据没用ID" + Id);
                return m_aData;
            }
        }

        int[] m_arrProgress;
        /// <summary>
        /// Assigning Progress raises DungeonEventUpdata whenever a handler is attached, even for
        /// the same array; changing elements of the array in place raises nothing.
        /// </summary>
        public int[] Progress { get { return m_arrProgress; } set { m_arrProgress = value; if(DungeonEventUpdata!=null)DungeonEventUpdata(); } }

        /// <summary>
        /// A single delegate field: assigning with = replaces earlier handlers, while += chains
        /// them.
        /// </summary>
        public Action DungeonEventUpdata;
        /// <summary>
        /// Compared with CPersonalDungeonNodeInfo.Id in _AddEvent to decide which node receives
        /// this event.
        /// </summary>
        public int NodeId { get; set; }

        public int EventPoint { get; set; }

    } // end of class CPersonalDungeonEvent

	/// <summary>
	/// Node of the dungeon map that owns its events and raises EventNodeUpdate after each AddEvent
	/// or RemoveEvent.
	/// </summary>
	public class CPersonalDungeonNodeInfo
    {
        public int Id { get; set; }

        public int WorldId { get; set; }

        public int ServerWorldId { get; set; }

        public List<CPersonalDungeonEvent> Events { get; } = new List<CPersonalDungeonEvent>();

        public void AddEvent(CPersonalDungeonEvent aEvent)
        {
            // A null event is ignored and raises no update.
            if (aEvent != null)
            {
                Events.Add(aEvent);
                if (EventNodeUpdate != null)
                    EventNodeUpdate();
            }
        }

        /// <summary>删除该节点事件 服务器通过删除列表中事件的
        /// Index 来刷新列表数据的，所以删除之后列表下标的连
        /// 续性不能破坏</summary>
        public void RemoveEvent(int nEvent)
        {
            // After RemoveAt the index is stepped back, so an event right after a removed one
            // with the same Id is still checked.
            for (int i = 0; i < Events.Count; i++)
            {
                if (Events[i].Id == nEvent)
                {
                    Events.RemoveAt(i);
                    i--;
                }
            }
            // Raised even when no event matched, so listeners refresh after every call.
            if (EventNodeUpdate != null)
                EventNodeUpdate();
        }

        public CPersonalDungeonEvent GetEvent(int nEvent)
        {
            for (int i = 0; i < Events.Count; i++)
            {
                // Returns the first event with that Id, or null; later duplicates are never
                // reached.
                if (Events[i].Id == nEvent)
                    return Events[i];
            }

            return null;
        }

        public delegate void DelegateNodeUpdate();
        public DelegateNodeUpdate EventNodeUpdate;
    }

    /// <summary>
    /// One dungeon target with its server progress; TargetData reads the same
    /// PersonalDungeonTargetData table as CPersonalDungeonEvent.Data.
    /// </summary>
    public class CPersonalTargetInfo
    {
        PersonalDungeonTargetData m_targetData;

        public int TargetId { get; private set; }

        public int ProgressNum { get; private set; }

        public PersonalDungeonTargetData TargetData
        {
            get
            {
                // Unlike CPersonalDungeonEvent.Data, a missing row logs nothing and returns null.
                if (m_targetData == null)
                    LiteExtra.AData<PersonalDungeonTargetData>.Dict.TryGetValue(TargetId, out m_targetData);
                return m_targetData;
            }
        }

        public CPersonalTargetInfo(message.PersonalDungeonTargetInfo msg)
        {
            TargetId = msg.targetId;
            ProgressNum = msg.progressNum;
        }

        /// <summary>获得具体百分比的文本</summary>
        public string GetTargetTaskDes()
        {
            // TargetData must be found for TargetId, because its fields are read here without a
            // check.
            switch (TargetData.type)
            {
                // Types 1 to 3 insert ProgressNum into desc as argument {0}: desc "{0}%" with
                // ProgressNum 40 gives "40%". Any other type returns desc unchanged.
                case 1:
                case 2:
                case 3:
                    return String.Format(TargetData.desc, ProgressNum);
                default:
                    return TargetData.desc; ;
            }
        } //end of GetTargetTaskDes

    }//end of CPersonalTargetInfo class

public class CPersonalDungeonInfo
    {
        private List<CPersonalTargetInfo> m_targetInfo = new List<CPersonalTargetInfo>();

        private int m_nId;
        /// <summary>
        /// Setting the id looks up its model row immediately, so aDungeonData reflects the new
        /// dungeon.
        /// </summary>
        public int DungeonId { get { return m_nId; } set { m_nId = value; LiteExtra.AData<PersonalDungeonModelData>.Dict.TryGetValue(m_nId, out m_aData); } }

        private PersonalDungeonModelData m_aData;
        public PersonalDungeonModelData aDungeonData
        {
            get
            {
                if (m_aData == null)
                    LiteExtra.AData<PersonalDungeonModelData>.Dict.TryGetValue(m_nId, out m_aData);
                return m_aData;
            }
        }
        public List<CPersonalTargetInfo> TargetInfo { get { return m_targetInfo; } }
        public int DeadNum { get; private set; }
        public float ProgressNum { get; private set; }

        public void SetUp(message.PersonalDungeonModelInfo msg)
        {
            // DungeonId is set first, so that aDungeonData.score below belongs to the new model.
            DungeonId = msg.modelId;
            // Targets are rebuilt from scratch on each call; Nodes are left untouched by SetUp.
            m_targetInfo.Clear();
            DeadNum = msg.dieNum;
            // Progress as a fraction of the model score, capped at 1: progressNum 150 with score
            // 200 gives 0.75, and 250 gives 1.25, which is capped to 1. The 1f factor makes the
            // division floating point.
            ProgressNum = msg.progressNum * 1f / aDungeonData.score;
            ProgressNum = ProgressNum > 1 ? 1 : ProgressNum;
            for (int i = 0; i < msg.targetList.Count; i++)
            {
                m_targetInfo.Add(new CPersonalTargetInfo(msg.targetList[i]));
            }
        }

        List<CPersonalDungeonNodeInfo> m_ltNodes = new List<CPersonalDungeonNodeInfo>();
        public List<CPersonalDungeonNodeInfo> Nodes { get { return m_ltNodes; } }

        /// <summary>
        /// Reused buffer behind Lines; CheckIsDummyLine also reads it to skip lines that are
        /// already active.
        /// </summary>
        List<int> m_ltLinks = new List<int>();

        /// <summary>
        /// Tests every ordered pair of nodes, including each node paired with itself, and records
        /// the first config line active for that pair. An index appears twice if IsActive holds for
        /// both (a,b) and (b,a). The same list instance is returned on every read and is rebuilt
        /// each time.
        /// </summary>
        public List<int> Lines
        {
            get
            {
                m_ltLinks.Clear();
                for (int i = 0; i < m_ltNodes.Count; ++i)
                {
                    for (int j = 0; j < m_ltNodes.Count; j++)
                    {
                        int nIndex = CheckNewLine(m_ltNodes[i].Id, m_ltNodes[j].Id);
                        if (nIndex >= 0)
                            m_ltLinks.Add(nIndex);
                    }
                }

                return m_ltLinks;
            }
        }

        /// <summary>
        /// Returns the index of the first config line active between the two nodes, or -1. It reads
        /// m_aData directly, so it returns -1 until a model row has been cached.
        /// </summary>
        int CheckNewLine(int nNodeId, int nOther)
        {
            if (m_aData == null || m_aData.line == null)
                return -1;
            for (int i = 0; i < m_aData.line.Length; ++i)
            {
                if (m_aData.line[i].IsActive(nNodeId, nOther))
                    return i;
            }
            return -1;
        }

        List<CDungeonDummyLineInfo> m_ltDummyLinks = new List<CDungeonDummyLineInfo>();
        /// <summary>
        /// Collects, for each node, the config lines that touch it and are not in m_ltLinks. A
        /// two-way line between two present nodes therefore appears once for each end.
        /// </summary>
        public List<CDungeonDummyLineInfo> DummyLinks
        {
            get
            {
                m_ltDummyLinks.Clear();
                for (int i = 0; i < m_ltNodes.Count; ++i)
                {
                    // CheckIsDummyLine returns the shared tmpCheckList, so its items are copied
                    // out here before the next node clears that list.
                    List<CDungeonDummyLineInfo> ltResult = CheckIsDummyLine(m_ltNodes[i].Id);
                    if (ltResult != null)
                    {
                        for (int k = 0; k < ltResult.Count; k++)
                            m_ltDummyLinks.Add(ltResult[k]);
                    }
                }
                return m_ltDummyLinks;
            }
        }
        /// <summary>
        /// Scratch list reused by every CheckIsDummyLine call.
        /// </summary>
        List<CDungeonDummyLineInfo> tmpCheckList;
        List<CDungeonDummyLineInfo> CheckIsDummyLine(int nNodeId)
        {
            if (m_aData == null || m_aData.line == null)
                return null;
            if (tmpCheckList == null)
                tmpCheckList = new List<CDungeonDummyLineInfo>();
            else
                tmpCheckList.Clear();

            for (int i = 0; i < m_aData.line.Length; ++i)
            {
                //如果线被已访问，下一条
                if (m_ltLinks != null && m_ltLinks.Contains(i))
                    continue;
                //单向时只能是起点可以访问
                if (m_aData.line[i].Type == E_DungeonLineType.OneWay)
                {
                    if (m_aData.line[i].StartNode == nNodeId)
                    {
                        CDungeonDummyLineInfo aNewInfo = new CDungeonDummyLineInfo();
                        aNewInfo.LineIndex = i;
                        // Always true in this branch, because only the start node is accepted.
                        aNewInfo.IsStarNode = m_aData.line[i].StartNode == nNodeId;
                        tmpCheckList.Add(aNewInfo);
                    }
                }
                else if (m_aData.line[i].Type == E_DungeonLineType.TwoWay)
                {
                    if (m_aData.line[i].StartNode == nNodeId || m_aData.line[i].EndNode == nNodeId)
                    {
                        CDungeonDummyLineInfo aNewInfo = new CDungeonDummyLineInfo();
                        aNewInfo.LineIndex = i;
                        // True when the node is the line's start and false when it is the end.
                        aNewInfo.IsStarNode = m_aData.line[i].StartNode == nNodeId;
                        tmpCheckList.Add(aNewInfo);
                    }
                }
            }

            return tmpCheckList;
        }


        /// <summary>
        /// Returns the WorldId of the first node whose PersonalDungeonData row has an nWorldId
        /// equal to worldId, or -1 if no node matches.
        /// </summary>
        int GetDungeonId(int worldId)
        {
            for (int i = 0; i < m_ltNodes.Count; i++)
            {
                if (LiteExtra.AData<PersonalDungeonData>.Dict[m_ltNodes[i].WorldId].nWorldId == worldId)
                {
                    return m_ltNodes[i].WorldId;
                }
            }
            return -1;
        }
        /// <summary>增加的是新节点 </summary>
        public void AddNode(int nNodeId, int nWorldId, int ServerWorldId, IList<CPersonalDungeonEvent> ltEvent, ref CPersonalDungeonNodeInfo _myInfo)
        {
            CPersonalDungeonNodeInfo aNew = new CPersonalDungeonNodeInfo();
            aNew.Id = nNodeId;
            aNew.WorldId = nWorldId;
            aNew.ServerWorldId = ServerWorldId;
            _AddEvent(aNew, ltEvent);
            _myInfo = aNew;
            m_ltNodes.Add(aNew);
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
        /// Pool of known events. Nodes take their events from it by NodeId only when they are
        /// added, so events added later are not attached to existing nodes.
        /// </summary>
        public List<CPersonalDungeonEvent> m_arrDungeonEvent = new List<CPersonalDungeonEvent>();
        public void _AddEvent(CPersonalDungeonNodeInfo aNode, IList<CPersonalDungeonEvent> ltEvent)
        {
            // Each match goes through AddEvent, so EventNodeUpdate fires once per event; when
            // called from AddNode, the new node has no handler yet.
            for (int i = 0; i < m_arrDungeonEvent.Count; i++)
            {
                if (aNode.Id == m_arrDungeonEvent[i].NodeId)   //地宫内节点ID相等
                    aNode.AddEvent(m_arrDungeonEvent[i]);
            }
        }


        /// <summary>
        /// Returns the first node with that Id, or null.
        /// </summary>
        public CPersonalDungeonNodeInfo GetNode(int nNodeId)
        {
            for (int i = 0; i < m_ltNodes.Count; i++)
            {
                if (m_ltNodes[i].Id == nNodeId)
                    return m_ltNodes[i];
            }
            return null;
        }

        /// <summary>
        /// Searches nodes and their events in order and returns the first event with the id. When
        /// none matches, it returns a new empty event rather than null.
        /// </summary>
        private CPersonalDungeonEvent GetTheHappyEvent(int _eventID) //获取某个已经发生的事件
        {
            CPersonalDungeonEvent m_getEvent = new CPersonalDungeonEvent();
            bool isFind = false;
            for (int i = 0; i < m_ltNodes.Count; i++)
            {
                for (int j = 0; j < m_ltNodes[i].Events.Count; j++)
                {
                    if (m_ltNodes[i].Events[j].Id == _eventID)
                    {
                        m_getEvent = m_ltNodes[i].Events[j];
                        isFind = true;
                        break;
                    }
                }
                if (isFind)
                {
                    break;
                }
            }
            return m_getEvent;
        }
    }//end of class CPersonalDungeonInfo

    /// <summary>
    /// Per-grade summary: the constructor marks it locked with default values, and SetUp with a
    /// message fills it and unlocks it.
    /// </summary>
    public class CPersonalDungeonMainInfo
    {
        PersonalDungeonGradeData m_gradeData;

        public PersonalDungeonGradeData GradeData { get { return m_gradeData; } }

        public int GradeId { get; private set; }
        /// <summary>当前进度</summary>
        public float ProgressNum { get; private set; }
        public bool BFirstReward { get; private set; }
        public bool BIsCan { get; private set; }
        public bool BIsLock { get; private set; }
        public int DieNum { get; private set; }
        public int ModelId { get; private set; }

		public void SetUp(message.PersonalDungeonGradeInfo info)
        {
            GradeId = info.gradeId;
            BFirstReward = info.firestReward;
            BIsCan = info.isCan;
            DieNum = info.dieNum;
            ModelId = info.modelId;
            BIsLock = false;
			// A ModelId of 0 sets progress to 0 and skips the model lookup.
			if (ModelId == 0)
            {
                ProgressNum = 0;
                return;
            }
            PersonalDungeonModelData model = null;
            LiteExtra.AData<PersonalDungeonModelData>.Dict.TryGetValue(ModelId, out model);
            // If the model is missing, only an error is logged and ProgressNum keeps its previous
            // value.
            if (model != null)
            {
                // Same capped ratio as CPersonalDungeonInfo.SetUp: progressNum 90 with score 120
                // gives 0.75.
                ProgressNum = info.progressNum * 1f / model.score;
                ProgressNum = ProgressNum > 1 ? 1 : ProgressNum;
            }
            else
                LiteCommon.BLog.E("获取不到model数据 id:" + ModelId);
        }
        /// <summary>
        /// Changes only BFirstReward; every other field keeps its value.
        /// </summary>
        public void SetUp()
        {
            BFirstReward = true;
        }
        public CPersonalDungeonMainInfo(int gradeId)
        {
            GradeId = gradeId;
            BIsCan = false;
            BFirstReward = false;
            // Stays -1 until SetUp copies dieNum from a message.
            DieNum = -1;
            ProgressNum = 0;
            BIsLock = true;
            // When the grade id is missing, GradeData stays null and only an error is logged.
            if (!LiteExtra.AData<PersonalDungeonGradeData>.Dict.TryGetValue(gradeId, out m_gradeData))
            {
                LiteCommon.BLog.E("地宫grade数据为空，id:" + gradeId);
            }
        }

    }
}
