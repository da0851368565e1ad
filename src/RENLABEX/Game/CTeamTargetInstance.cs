/*
 * Detail for an instance team target, filled from TeamInstanceInfo with the state, instance model
 * id, matched time and remaining entry time. Both the message update and UpdateTargetState raise
 * EventUpdate after storing the new values.
 */
using RENLABEX.Game;
using UnityEngine;
using LiteExtra;
 
namespace RENLABEX.Game
{
    public class CTeamTargetInstance : CTeamTargetDetialInfo
    {
        E_TeamInstanceState m_eState;
        int m_nInstanceId;
        int m_nMatchedTime;
        int m_nLeftTime;

        public E_TeamInstanceState State
        {
            get { return m_eState; }
        }

        public int InstanceId
        {
            get { return m_nInstanceId; }
        }

        public int MatchedTime
        {
            get { return m_nMatchedTime; }
        }

        public int LeftTime
        {
            get { return m_nLeftTime; }
        }

        public void UpdataByMsg(message.TeamInstanceInfo msg)
        {
            m_eState = (E_TeamInstanceState)msg.state;
            m_nInstanceId = msg.instanceModelId;
            m_nMatchedTime = msg.matchLastTime;
            m_nLeftTime = msg.remainEnterTime;

            if (EventUpdate != null)
                EventUpdate(this);
        }

        /// <summary>
        /// Stores the new state and returns the old one as int, so listeners already see the new
        /// state. Example: with state 1, UpdateTargetState(2) returns 1 and GetState then returns
        /// 2.
        /// </summary>
        public override int UpdateTargetState(int nState)
        {
            int nRetState = (int)m_eState;
            m_eState = (E_TeamInstanceState)nState;

            if (EventUpdate != null)
                EventUpdate(this);

            return nRetState;
        }

        public override int GetState()
        {
            return (int)m_eState;
        }
    }
}
