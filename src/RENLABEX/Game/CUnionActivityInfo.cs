/*
 * Wraps one union activity received from the server. The constructor copies the message's id,
 * state and parameter strings, then looks the id up in the UnionActivityData table to attach that
 * activity's config row. The state and the joined count can be changed later through their
 * setters, and JoinedMax reads the joined count.
 */
using System;
using System.Collections.Generic;
using RENLABEX.Data;

namespace RENLABEX.Game
{
    /// <summary>
    ///     公会活动的数据信息类
    /// </summary>
    public class CUnionActivityInfo
    {
        private int m_nActiveId;
        private E_UnionActivityState m_nState;
        private List<string> m_ltActiveParams;
        private UnionActivityData m_activityData;
        private int m_Count_CurHaveJoined;
        public bool IsViewed;

        public CUnionActivityInfo(message.UnionActivityInfo msg)
        {
            m_nActiveId = msg.activeId;
            // The cast keeps any integer, even one with no named E_UnionActivityState member.
            m_nState = (E_UnionActivityState)msg.state;

            if (m_ltActiveParams == null)
            {
                m_ltActiveParams = new List<string>();
            }

            // Copies the strings into this object's own list, so adding to or clearing
            // ActiveParams does not change the message's list.
            for (int i = 0; i < msg.mParams.Count; i++)
            {
                m_ltActiveParams.Add(msg.mParams[i]);
            }


            {
                UnionActivityData unionActivityData = null;
                // TryGetValue leaves the out value null when the id has no row, so ActivityData
                // returns null for activities missing from the table and callers must check it.
                LiteExtra.AData<RENLABEX.Data.UnionActivityData>.Dict.TryGetValue(m_nActiveId, out unionActivityData);
                if (unionActivityData != null)
                {
                    m_activityData = unionActivityData;
                }
            }
        }

        /// <summary>
        ///     获取活动ID
        /// </summary>
        public Int32 ActiveId
        {
            get { return m_nActiveId; }
        }

        /// <summary>
        ///     获取活动当前状态
        /// </summary>
        public E_UnionActivityState ActiveState
        {
            get { return m_nState; }
            set { m_nState = value; }
        }

        /// <summary>
        ///     获取活动参数
        /// </summary>
        public List<string> ActiveParams
        {
            get { return m_ltActiveParams; }
        }

        public UnionActivityData ActivityData
        {
            get { return m_activityData; }
        }

        public int Count_CurHaveJoined
        {
            get { return m_Count_CurHaveJoined; }
            set { m_Count_CurHaveJoined = value; }
        }

        public bool JoinedMax()
        {
            // One join is the limit: a count of 0 gives false, and 1 or more gives true. The count
            // starts at 0 until a caller sets Count_CurHaveJoined.
            if (m_Count_CurHaveJoined >= 1)
            {
                return true;
            }
            return false;
        }
    }
}
