/*
 * Holds one dungeon event's id, node, score fields and progress array, and looks up its definition
 * lazily by id. Writing Progress, or the per-frame timer step in UpDate, raises DungeonEventUpData
 * so listeners can refresh. GetProgressDesc passes the current progress to the definition to build
 * display text.
 */
using System;
using RENLABEX.Data;
using UnityEngine;
using LiteExtra;

namespace RENLABEX.Game
{
    /// <summary>
    /// 地宫中事件类
    /// </summary>
    public class CDungeonEvent
    {
        /// <summary>
        /// 事件ID
        /// </summary>
        private int m_nId;

        private DungeonEventData m_aData;
        /// <summary>
        /// 事件数据
        /// </summary>
        public DungeonEventData Data
        {
            get 
            {
                // While the cached definition is null, the lookup is retried on every read. A
                // failed lookup logs an error each time, so a missing id costs one log line per
                // access.
                if (null == m_aData)
                {
                    AData<DungeonEventData>.Dict.TryGetValue(m_nId, out m_aData);
                }
                if (m_aData == null)
                {
                    Debug.LogError("地宫事件数据没用ID" + m_nId);
                }
                return m_aData; 
            }
        }
        /// <summary>
        /// 服务器通知地宫事件进行更新
        /// </summary>
        public Action DungeonEventUpData;
        /// <summary>
        /// 事件的进度
        /// </summary>
        private int[] m_arrProgress;

        /// <summary>
        /// 事件ID
        /// </summary>
        public int Id
        {
            get { return m_nId; }
            set { m_nId = value; }
        }
        /// <summary>
        /// 所在节点ID
        /// </summary>
        public int NodeID
        {
            get;
            set;
        }
        /// <summary>
        /// 该事件触发当前分值
        /// </summary>
        public int theEventOccurScore = -1;
        /// <summary>
        /// 事件给予分值
        /// </summary>
        public int EnevtPoint
        {
            get;
            set;
        }
        /// <summary>
        /// 事件列表进度
        /// </summary>
        public int[] Progress
        {
            get { return m_arrProgress; }
            set 
            { 
                m_arrProgress = value;
                // Only assigning the whole array raises the callback; changing its elements in
                // place does not.
                if (null != DungeonEventUpData)
                {
                    DungeonEventUpData();
                }
            }
        }
        /// <summary>
        /// 获取进度文字
        /// </summary>
        /// <returns>描述文本</returns>
        public String GetProgressDesc()
        {
            if (null == Data)
            {
                return "";
            }
            return Data.GetProgressDesc(Progress);
        }

        public void UpDate()
        {
            if(null != Data)            
            {
                if(Data.end_trigger != null && Data.end_trigger.Length > 0)
                {
                    // For events whose first end trigger is 4, Progress[0] accumulates elapsed
                    // milliseconds: at 60 frames per second Time.deltaTime is about 0.0167, so
                    // each frame adds 16.
                    if (Data.end_trigger[0] == 4)
                    {
                        if(Progress != null && Progress.Length > 0)
                        {
                            Progress[0] = Progress[0] + (int)(Time.deltaTime * 1000);
                            // The element write bypasses the Progress setter, so the update
                            // callback is raised here by hand.
                            if (null != DungeonEventUpData)
                            {
                                DungeonEventUpData();
                            }
                        }
                        else
                        {
                            // A null or empty progress array is replaced through the setter with a
                            // single zero, which also raises the callback; counting starts on the
                            // next frame.
                            Progress = new int[1] { 0 };
                        }
                    }
                }
            }
        }
    }
}
