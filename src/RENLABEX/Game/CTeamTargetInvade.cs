/*
 * Detail for an invade team target, filled from TeamInvadeInfo with the state, invade type and
 * instance model id. EventUpdate is raised after each message update and each state change.
 */
using RENLABEX.Game;
using UnityEngine;
using LiteExtra;
using LiteCommon;
using message;

namespace RENLABEX.Game
{
    public class CTeamTargetInvade : CTeamTargetDetialInfo
    {
        E_TeamInvadeState m_eState;
        E_InvadeType m_eType;
        int m_nInstanceId;

        public E_TeamInvadeState State
        {
            get { return m_eState; }
        }

        public E_InvadeType Type
        {
            get { return m_eType; }
        }

        public int InstanceId
        {
            get { return m_nInstanceId; }
        }

        public void UpdataByMsg(message.TeamInvadeInfo msg)
        {
            m_eState = (E_TeamInvadeState)msg.state;
            m_eType = (E_InvadeType)msg.invadeType;
            m_nInstanceId = msg.instanceModelId;

            if (EventUpdate != null)
                EventUpdate(this);
        }

        /// <summary>
        /// Swaps in the new state and returns the old one as int, raising EventUpdate with the new
        /// state already stored.
        /// </summary>
        public override int UpdateTargetState(int nState)
        {
            int nRetState = (int)m_eState;
            m_eState = (E_TeamInvadeState)nState;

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
